namespace MemViewer
{
    partial class oknoSkroty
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
            this.pnlDaty = new System.Windows.Forms.Panel();
            this.lblDataOd = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblDataDo = new System.Windows.Forms.Label();
            this.dtpKoniec = new System.Windows.Forms.DateTimePicker();
            this.grpDokumenty = new System.Windows.Forms.GroupBox();
            this.chkParagon = new System.Windows.Forms.CheckBox();
            this.chkFaktura = new System.Windows.Forms.CheckBox();
            this.chkParAnul = new System.Windows.Forms.CheckBox();
            this.chkFaAnul = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.pnlDaty.SuspendLayout();
            this.grpDokumenty.SuspendLayout();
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
            this.cboZakres.Items.AddRange(new object[] {
            "Wszystkie",
            "Daty"});
            this.cboZakres.Location = new System.Drawing.Point(100, 12);
            this.cboZakres.Name = "cboZakres";
            this.cboZakres.Size = new System.Drawing.Size(248, 21);
            this.cboZakres.TabIndex = 1;
            this.cboZakres.SelectedIndexChanged += new System.EventHandler(this.cboZakres_SelectedIndexChanged);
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
            this.pnlDaty.TabIndex = 2;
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
            // grpDokumenty
            // 
            this.grpDokumenty.Controls.Add(this.chkParagon);
            this.grpDokumenty.Controls.Add(this.chkFaktura);
            this.grpDokumenty.Controls.Add(this.chkParAnul);
            this.grpDokumenty.Controls.Add(this.chkFaAnul);
            this.grpDokumenty.Location = new System.Drawing.Point(12, 74);
            this.grpDokumenty.Name = "grpDokumenty";
            this.grpDokumenty.Size = new System.Drawing.Size(336, 70);
            this.grpDokumenty.TabIndex = 3;
            this.grpDokumenty.TabStop = false;
            this.grpDokumenty.Text = "Dokumenty";
            // 
            // chkParagon
            // 
            this.chkParagon.AutoSize = true;
            this.chkParagon.Checked = true;
            this.chkParagon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkParagon.Location = new System.Drawing.Point(10, 20);
            this.chkParagon.Name = "chkParagon";
            this.chkParagon.Size = new System.Drawing.Size(72, 17);
            this.chkParagon.TabIndex = 0;
            this.chkParagon.Text = "Paragony";
            this.chkParagon.UseVisualStyleBackColor = true;
            // 
            // chkFaktura
            // 
            this.chkFaktura.AutoSize = true;
            this.chkFaktura.Checked = true;
            this.chkFaktura.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFaktura.Location = new System.Drawing.Point(170, 20);
            this.chkFaktura.Name = "chkFaktura";
            this.chkFaktura.Size = new System.Drawing.Size(63, 17);
            this.chkFaktura.TabIndex = 1;
            this.chkFaktura.Text = "Faktury";
            this.chkFaktura.UseVisualStyleBackColor = true;
            // 
            // chkParAnul
            // 
            this.chkParAnul.AutoSize = true;
            this.chkParAnul.Checked = true;
            this.chkParAnul.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkParAnul.Location = new System.Drawing.Point(10, 44);
            this.chkParAnul.Name = "chkParAnul";
            this.chkParAnul.Size = new System.Drawing.Size(128, 17);
            this.chkParAnul.TabIndex = 2;
            this.chkParAnul.Text = "Paragony anulowane";
            this.chkParAnul.UseVisualStyleBackColor = true;
            // 
            // chkFaAnul
            // 
            this.chkFaAnul.AutoSize = true;
            this.chkFaAnul.Checked = true;
            this.chkFaAnul.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFaAnul.Location = new System.Drawing.Point(170, 44);
            this.chkFaAnul.Name = "chkFaAnul";
            this.chkFaAnul.Size = new System.Drawing.Size(119, 17);
            this.chkFaAnul.TabIndex = 3;
            this.chkFaAnul.Text = "Faktury anulowane";
            this.chkFaAnul.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(192, 156);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(273, 156);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 5;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // oknoSkroty
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(360, 191);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpDokumenty);
            this.Controls.Add(this.pnlDaty);
            this.Controls.Add(this.cboZakres);
            this.Controls.Add(this.lblZakres);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "oknoSkroty";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Skróty Dokumentów";
            this.pnlDaty.ResumeLayout(false);
            this.pnlDaty.PerformLayout();
            this.grpDokumenty.ResumeLayout(false);
            this.grpDokumenty.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblZakres;
        private System.Windows.Forms.ComboBox cboZakres;
        private System.Windows.Forms.Panel pnlDaty;
        private System.Windows.Forms.Label lblDataOd;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label lblDataDo;
        private System.Windows.Forms.DateTimePicker dtpKoniec;
        private System.Windows.Forms.GroupBox grpDokumenty;
        private System.Windows.Forms.CheckBox chkParagon;
        private System.Windows.Forms.CheckBox chkFaktura;
        private System.Windows.Forms.CheckBox chkParAnul;
        private System.Windows.Forms.CheckBox chkFaAnul;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
