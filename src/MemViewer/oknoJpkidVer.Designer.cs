namespace ExtForms
{
    partial class oknoJpkidVer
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
            this.grpJpkid = new System.Windows.Forms.GroupBox();
            this.lblJpkid = new System.Windows.Forms.Label();
            this.txtJpkid = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.grpJpkid.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpJpkid
            // 
            this.grpJpkid.Controls.Add(this.lblJpkid);
            this.grpJpkid.Controls.Add(this.txtJpkid);
            this.grpJpkid.Location = new System.Drawing.Point(12, 12);
            this.grpJpkid.Name = "grpJpkid";
            this.grpJpkid.Size = new System.Drawing.Size(236, 50);
            this.grpJpkid.TabIndex = 0;
            this.grpJpkid.TabStop = false;
            // 
            // lblJpkid
            // 
            this.lblJpkid.AutoSize = true;
            this.lblJpkid.Location = new System.Drawing.Point(10, 22);
            this.lblJpkid.Name = "lblJpkid";
            this.lblJpkid.Size = new System.Drawing.Size(37, 13);
            this.lblJpkid.TabIndex = 0;
            this.lblJpkid.Text = "JPKID";
            // 
            // txtJpkid
            // 
            this.txtJpkid.Location = new System.Drawing.Point(70, 19);
            this.txtJpkid.Name = "txtJpkid";
            this.txtJpkid.Size = new System.Drawing.Size(156, 20);
            this.txtJpkid.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(92, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(173, 72);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 2;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // oknoJpkidVer
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(260, 107);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpJpkid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "oknoJpkidVer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "JPKID";
            this.grpJpkid.ResumeLayout(false);
            this.grpJpkid.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpJpkid;
        private System.Windows.Forms.Label lblJpkid;
        private System.Windows.Forms.TextBox txtJpkid;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
