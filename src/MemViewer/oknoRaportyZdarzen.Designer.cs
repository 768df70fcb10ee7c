namespace MemViewer
{
    partial class oknoRaportyZdarzen
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblZakres = new System.Windows.Forms.Label();
            this.cboZakres = new System.Windows.Forms.ComboBox();
            this.pnlNumery = new System.Windows.Forms.Panel();
            this.lblNrOd = new System.Windows.Forms.Label();
            this.txtStart = new System.Windows.Forms.TextBox();
            this.lblNrDo = new System.Windows.Forms.Label();
            this.txtKoniec = new System.Windows.Forms.TextBox();
            this.pnlDaty = new System.Windows.Forms.Panel();
            this.lblDataOd = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblDataDo = new System.Windows.Forms.Label();
            this.dtpKoniec = new System.Windows.Forms.DateTimePicker();
            this.lblTyp = new System.Windows.Forms.Label();
            this.cboTyp = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.pnlNumery.SuspendLayout();
            this.pnlDaty.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblZakres
            // 
            this.lblZakres.AutoSize = true;
            this.lblZakres.Location = new System.Drawing.Point(12, 15);
            this.lblZakres.Name = "lblZakres";
            this.lblZakres.Size = new System.Drawing.Size(40, 13);
            this.lblZakres.TabIndex = 0;
            this.lblZakres.Text = "Zakres";
            // 
            // cboZakres
            // 
            this.cboZakres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZakres.Location = new System.Drawing.Point(100, 12);
            this.cboZakres.Name = "cboZakres";
            this.cboZakres.Size = new System.Drawing.Size(248, 21);
            this.cboZakres.TabIndex = 1;
            this.cboZakres.SelectedIndexChanged += new System.EventHandler(this.cboZakres_SelectedIndexChanged);
            // 
            // pnlNumery
            // 
            this.pnlNumery.Controls.Add(this.lblNrOd);
            this.pnlNumery.Controls.Add(this.txtStart);
            this.pnlNumery.Controls.Add(this.lblNrDo);
            this.pnlNumery.Controls.Add(this.txtKoniec);
            this.pnlNumery.Location = new System.Drawing.Point(12, 40);
            this.pnlNumery.Name = "pnlNumery";
            this.pnlNumery.Size = new System.Drawing.Size(336, 28);
            this.pnlNumery.TabIndex = 2;
            this.pnlNumery.Visible = false;
            // 
            // lblNrOd
            // 
            this.lblNrOd.AutoSize = true;
            this.lblNrOd.Location = new System.Drawing.Point(65, 7);
            this.lblNrOd.Name = "lblNrOd";
            this.lblNrOd.Size = new System.Drawing.Size(19, 13);
            this.lblNrOd.TabIndex = 0;
            this.lblNrOd.Text = "od";
            // 
            // txtStart
            // 
            this.txtStart.Location = new System.Drawing.Point(88, 4);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(100, 20);
            this.txtStart.TabIndex = 1;
            // 
            // lblNrDo
            // 
            this.lblNrDo.AutoSize = true;
            this.lblNrDo.Location = new System.Drawing.Point(209, 7);
            this.lblNrDo.Name = "lblNrDo";
            this.lblNrDo.Size = new System.Drawing.Size(19, 13);
            this.lblNrDo.TabIndex = 2;
            this.lblNrDo.Text = "do";
            // 
            // txtKoniec
            // 
            this.txtKoniec.Location = new System.Drawing.Point(236, 4);
            this.txtKoniec.Name = "txtKoniec";
            this.txtKoniec.Size = new System.Drawing.Size(100, 20);
            this.txtKoniec.TabIndex = 3;
            // 
            // pnlDaty
            // 
            this.pnlDaty.Controls.Add(this.lblDataOd);
            this.pnlDaty.Controls.Add(this.dtpStart);
            this.pnlDaty.Controls.Add(this.lblDataDo);
            this.pnlDaty.Controls.Add(this.dtpKoniec);
            this.pnlDaty.Location = new System.Drawing.Point(12, 40);
            this.pnlDaty.Name = "pnlDaty";
            this.pnlDaty.Size = new System.Drawing.Size(336, 28);
            this.pnlDaty.TabIndex = 3;
            this.pnlDaty.Visible = false;
            // 
            // lblDataOd
            // 
            this.lblDataOd.AutoSize = true;
            this.lblDataOd.Location = new System.Drawing.Point(65, 7);
            this.lblDataOd.Name = "lblDataOd";
            this.lblDataOd.Size = new System.Drawing.Size(19, 13);
            this.lblDataOd.TabIndex = 0;
            this.lblDataOd.Text = "od";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(88, 4);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(100, 20);
            this.dtpStart.TabIndex = 1;
            // 
            // lblDataDo
            // 
            this.lblDataDo.AutoSize = true;
            this.lblDataDo.Location = new System.Drawing.Point(209, 7);
            this.lblDataDo.Name = "lblDataDo";
            this.lblDataDo.Size = new System.Drawing.Size(19, 13);
            this.lblDataDo.TabIndex = 2;
            this.lblDataDo.Text = "do";
            // 
            // dtpKoniec
            // 
            this.dtpKoniec.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKoniec.Location = new System.Drawing.Point(236, 4);
            this.dtpKoniec.Name = "dtpKoniec";
            this.dtpKoniec.Size = new System.Drawing.Size(100, 20);
            this.dtpKoniec.TabIndex = 3;
            // 
            // lblTyp
            // 
            this.lblTyp.AutoSize = true;
            this.lblTyp.Location = new System.Drawing.Point(12, 81);
            this.lblTyp.Name = "lblTyp";
            this.lblTyp.Size = new System.Drawing.Size(75, 13);
            this.lblTyp.TabIndex = 4;
            this.lblTyp.Text = "Typ zdarzenia";
            // 
            // cboTyp
            // 
            this.cboTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTyp.Location = new System.Drawing.Point(100, 78);
            this.cboTyp.Name = "cboTyp";
            this.cboTyp.Size = new System.Drawing.Size(248, 21);
            this.cboTyp.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(192, 115);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(273, 115);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 7;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // oknoRaportyZdarzen
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboTyp);
            this.Controls.Add(this.lblTyp);
            this.Controls.Add(this.pnlDaty);
            this.Controls.Add(this.pnlNumery);
            this.Controls.Add(this.cboZakres);
            this.Controls.Add(this.lblZakres);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "oknoRaportyZdarzen";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Raporty Zdarzeń";
            this.pnlNumery.ResumeLayout(false);
            this.pnlNumery.PerformLayout();
            this.pnlDaty.ResumeLayout(false);
            this.pnlDaty.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblZakres;
        private System.Windows.Forms.ComboBox cboZakres;
        private System.Windows.Forms.Panel pnlNumery;
        private System.Windows.Forms.Label lblNrOd;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.Label lblNrDo;
        private System.Windows.Forms.TextBox txtKoniec;
        private System.Windows.Forms.Panel pnlDaty;
        private System.Windows.Forms.Label lblDataOd;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label lblDataDo;
        private System.Windows.Forms.DateTimePicker dtpKoniec;
        private System.Windows.Forms.Label lblTyp;
        private System.Windows.Forms.ComboBox cboTyp;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
