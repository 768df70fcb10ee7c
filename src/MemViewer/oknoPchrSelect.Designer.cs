namespace MemViewer
{
    partial class oknoPchrSelect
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
            this.grpZakres = new System.Windows.Forms.GroupBox();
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
            this.grpSzukaj = new System.Windows.Forms.GroupBox();
            this.rbBrak = new System.Windows.Forms.RadioButton();
            this.rbStawka = new System.Windows.Forms.RadioButton();
            this.cboStawka = new System.Windows.Forms.ComboBox();
            this.rbNazwa = new System.Windows.Forms.RadioButton();
            this.txtNazwa = new System.Windows.Forms.TextBox();
            this.rbNIP = new System.Windows.Forms.RadioButton();
            this.txtNIP = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.grpZakres.SuspendLayout();
            this.pnlNumery.SuspendLayout();
            this.pnlDaty.SuspendLayout();
            this.grpSzukaj.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpZakres
            // 
            this.grpZakres.Controls.Add(this.cboZakres);
            this.grpZakres.Controls.Add(this.pnlNumery);
            this.grpZakres.Controls.Add(this.pnlDaty);
            this.grpZakres.Location = new System.Drawing.Point(12, 12);
            this.grpZakres.Name = "grpZakres";
            this.grpZakres.Size = new System.Drawing.Size(360, 80);
            this.grpZakres.TabIndex = 0;
            this.grpZakres.TabStop = false;
            this.grpZakres.Text = "Zakres";
            // 
            // cboZakres
            // 
            this.cboZakres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZakres.Location = new System.Drawing.Point(10, 19);
            this.cboZakres.Name = "cboZakres";
            this.cboZakres.Size = new System.Drawing.Size(340, 21);
            this.cboZakres.TabIndex = 0;
            this.cboZakres.SelectedIndexChanged += new System.EventHandler(this.cboZakres_SelectedIndexChanged);
            // 
            // pnlNumery
            // 
            this.pnlNumery.Controls.Add(this.lblNrOd);
            this.pnlNumery.Controls.Add(this.txtStart);
            this.pnlNumery.Controls.Add(this.lblNrDo);
            this.pnlNumery.Controls.Add(this.txtKoniec);
            this.pnlNumery.Location = new System.Drawing.Point(10, 46);
            this.pnlNumery.Name = "pnlNumery";
            this.pnlNumery.Size = new System.Drawing.Size(340, 28);
            this.pnlNumery.TabIndex = 1;
            this.pnlNumery.Visible = false;
            // 
            // lblNrOd
            // 
            this.lblNrOd.AutoSize = true;
            this.lblNrOd.Location = new System.Drawing.Point(0, 7);
            this.lblNrOd.Name = "lblNrOd";
            this.lblNrOd.Size = new System.Drawing.Size(19, 13);
            this.lblNrOd.TabIndex = 0;
            this.lblNrOd.Text = "od";
            // 
            // txtStart
            // 
            this.txtStart.Location = new System.Drawing.Point(24, 4);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(130, 20);
            this.txtStart.TabIndex = 1;
            // 
            // lblNrDo
            // 
            this.lblNrDo.AutoSize = true;
            this.lblNrDo.Location = new System.Drawing.Point(186, 7);
            this.lblNrDo.Name = "lblNrDo";
            this.lblNrDo.Size = new System.Drawing.Size(19, 13);
            this.lblNrDo.TabIndex = 2;
            this.lblNrDo.Text = "do";
            // 
            // txtKoniec
            // 
            this.txtKoniec.Location = new System.Drawing.Point(210, 4);
            this.txtKoniec.Name = "txtKoniec";
            this.txtKoniec.Size = new System.Drawing.Size(130, 20);
            this.txtKoniec.TabIndex = 3;
            // 
            // pnlDaty
            // 
            this.pnlDaty.Controls.Add(this.lblDataOd);
            this.pnlDaty.Controls.Add(this.dtpStart);
            this.pnlDaty.Controls.Add(this.lblDataDo);
            this.pnlDaty.Controls.Add(this.dtpKoniec);
            this.pnlDaty.Location = new System.Drawing.Point(10, 46);
            this.pnlDaty.Name = "pnlDaty";
            this.pnlDaty.Size = new System.Drawing.Size(340, 28);
            this.pnlDaty.TabIndex = 2;
            this.pnlDaty.Visible = false;
            // 
            // lblDataOd
            // 
            this.lblDataOd.AutoSize = true;
            this.lblDataOd.Location = new System.Drawing.Point(0, 7);
            this.lblDataOd.Name = "lblDataOd";
            this.lblDataOd.Size = new System.Drawing.Size(19, 13);
            this.lblDataOd.TabIndex = 0;
            this.lblDataOd.Text = "od";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(24, 4);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(130, 20);
            this.dtpStart.TabIndex = 1;
            // 
            // lblDataDo
            // 
            this.lblDataDo.AutoSize = true;
            this.lblDataDo.Location = new System.Drawing.Point(186, 7);
            this.lblDataDo.Name = "lblDataDo";
            this.lblDataDo.Size = new System.Drawing.Size(19, 13);
            this.lblDataDo.TabIndex = 2;
            this.lblDataDo.Text = "do";
            // 
            // dtpKoniec
            // 
            this.dtpKoniec.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpKoniec.Location = new System.Drawing.Point(210, 4);
            this.dtpKoniec.Name = "dtpKoniec";
            this.dtpKoniec.Size = new System.Drawing.Size(130, 20);
            this.dtpKoniec.TabIndex = 3;
            // 
            // grpSzukaj
            // 
            this.grpSzukaj.Controls.Add(this.rbBrak);
            this.grpSzukaj.Controls.Add(this.rbStawka);
            this.grpSzukaj.Controls.Add(this.cboStawka);
            this.grpSzukaj.Controls.Add(this.rbNazwa);
            this.grpSzukaj.Controls.Add(this.txtNazwa);
            this.grpSzukaj.Controls.Add(this.rbNIP);
            this.grpSzukaj.Controls.Add(this.txtNIP);
            this.grpSzukaj.Location = new System.Drawing.Point(12, 98);
            this.grpSzukaj.Name = "grpSzukaj";
            this.grpSzukaj.Size = new System.Drawing.Size(360, 128);
            this.grpSzukaj.TabIndex = 1;
            this.grpSzukaj.TabStop = false;
            this.grpSzukaj.Text = "Wyszukiwanie";
            this.grpSzukaj.Visible = false;
            // 
            // rbBrak
            // 
            this.rbBrak.AutoSize = true;
            this.rbBrak.Checked = true;
            this.rbBrak.Location = new System.Drawing.Point(10, 20);
            this.rbBrak.Name = "rbBrak";
            this.rbBrak.Size = new System.Drawing.Size(110, 17);
            this.rbBrak.TabIndex = 0;
            this.rbBrak.TabStop = true;
            this.rbBrak.Text = "Bez wyszukiwania";
            this.rbBrak.UseVisualStyleBackColor = true;
            // 
            // rbStawka
            // 
            this.rbStawka.AutoSize = true;
            this.rbStawka.Location = new System.Drawing.Point(10, 46);
            this.rbStawka.Name = "rbStawka";
            this.rbStawka.Size = new System.Drawing.Size(80, 17);
            this.rbStawka.TabIndex = 1;
            this.rbStawka.Text = "Stawka VAT";
            this.rbStawka.UseVisualStyleBackColor = true;
            // 
            // cboStawka
            // 
            this.cboStawka.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStawka.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "ND"});
            this.cboStawka.Location = new System.Drawing.Point(130, 45);
            this.cboStawka.Name = "cboStawka";
            this.cboStawka.Size = new System.Drawing.Size(60, 21);
            this.cboStawka.TabIndex = 2;
            // 
            // rbNazwa
            // 
            this.rbNazwa.AutoSize = true;
            this.rbNazwa.Location = new System.Drawing.Point(10, 73);
            this.rbNazwa.Name = "rbNazwa";
            this.rbNazwa.Size = new System.Drawing.Size(90, 17);
            this.rbNazwa.TabIndex = 3;
            this.rbNazwa.Text = "Nazwa towaru";
            this.rbNazwa.UseVisualStyleBackColor = true;
            // 
            // txtNazwa
            // 
            this.txtNazwa.Location = new System.Drawing.Point(130, 72);
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.Size = new System.Drawing.Size(220, 20);
            this.txtNazwa.TabIndex = 4;
            // 
            // rbNIP
            // 
            this.rbNIP.AutoSize = true;
            this.rbNIP.Location = new System.Drawing.Point(10, 100);
            this.rbNIP.Name = "rbNIP";
            this.rbNIP.Size = new System.Drawing.Size(85, 17);
            this.rbNIP.TabIndex = 5;
            this.rbNIP.Text = "NIP nabywcy";
            this.rbNIP.UseVisualStyleBackColor = true;
            // 
            // txtNIP
            // 
            this.txtNIP.Location = new System.Drawing.Point(130, 99);
            this.txtNIP.Name = "txtNIP";
            this.txtNIP.Size = new System.Drawing.Size(220, 20);
            this.txtNIP.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 102);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(297, 102);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 3;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // oknoPchrSelect
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(384, 135);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpSzukaj);
            this.Controls.Add(this.grpZakres);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "oknoPchrSelect";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Raporty Dobowe";
            this.grpZakres.ResumeLayout(false);
            this.pnlNumery.ResumeLayout(false);
            this.pnlNumery.PerformLayout();
            this.pnlDaty.ResumeLayout(false);
            this.pnlDaty.PerformLayout();
            this.grpSzukaj.ResumeLayout(false);
            this.grpSzukaj.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpZakres;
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
        private System.Windows.Forms.GroupBox grpSzukaj;
        private System.Windows.Forms.RadioButton rbBrak;
        private System.Windows.Forms.RadioButton rbStawka;
        private System.Windows.Forms.ComboBox cboStawka;
        private System.Windows.Forms.RadioButton rbNazwa;
        private System.Windows.Forms.TextBox txtNazwa;
        private System.Windows.Forms.RadioButton rbNIP;
        private System.Windows.Forms.TextBox txtNIP;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
