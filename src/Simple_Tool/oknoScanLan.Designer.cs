namespace Simple_Tool
{
    partial class oknoScanLan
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
            this.dgvDrukarki = new System.Windows.Forms.DataGridView();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.txtPortTcp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDetectPort = new System.Windows.Forms.TextBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnOK2 = new System.Windows.Forms.Button();
            this.btnDebug = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrukarki)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvDrukarki
            // 
            this.dgvDrukarki.AllowUserToAddRows = false;
            this.dgvDrukarki.AllowUserToDeleteRows = false;
            this.dgvDrukarki.AllowUserToResizeColumns = false;
            this.dgvDrukarki.AllowUserToResizeRows = false;
            this.dgvDrukarki.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDrukarki.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvDrukarki.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvDrukarki.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDrukarki.Location = new System.Drawing.Point(12, 32);
            this.dgvDrukarki.Name = "dgvDrukarki";
            this.dgvDrukarki.ReadOnly = true;
            this.dgvDrukarki.RowHeadersVisible = false;
            this.dgvDrukarki.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDrukarki.ShowCellErrors = false;
            this.dgvDrukarki.ShowCellToolTips = false;
            this.dgvDrukarki.ShowEditingIcon = false;
            this.dgvDrukarki.ShowRowErrors = false;
            this.dgvDrukarki.Size = new System.Drawing.Size(820, 196);
            this.dgvDrukarki.TabIndex = 2;
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(422, 234);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(122, 23);
            this.btnAnuluj.TabIndex = 22;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // txtPortTcp
            // 
            this.txtPortTcp.Location = new System.Drawing.Point(353, 5);
            this.txtPortTcp.MaxLength = 6;
            this.txtPortTcp.Name = "txtPortTcp";
            this.txtPortTcp.Size = new System.Drawing.Size(41, 20);
            this.txtPortTcp.TabIndex = 26;
            this.txtPortTcp.Text = "6090";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(192, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 13);
            this.label4.TabIndex = 25;
            this.label4.Text = "Numer port TCP do komunikacji:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Numer port UDP detekcji:";
            // 
            // txtDetectPort
            // 
            this.txtDetectPort.Location = new System.Drawing.Point(140, 5);
            this.txtDetectPort.MaxLength = 6;
            this.txtDetectPort.Name = "txtDetectPort";
            this.txtDetectPort.Size = new System.Drawing.Size(41, 20);
            this.txtDetectPort.TabIndex = 24;
            this.txtDetectPort.Text = "6000";
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(415, 3);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(122, 23);
            this.btnScan.TabIndex = 27;
            this.btnScan.Text = "Szukaj Drukarki";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnOK2
            // 
            this.btnOK2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK2.Location = new System.Drawing.Point(294, 234);
            this.btnOK2.Name = "btnOK2";
            this.btnOK2.Size = new System.Drawing.Size(122, 23);
            this.btnOK2.TabIndex = 28;
            this.btnOK2.Text = "OK";
            this.btnOK2.UseVisualStyleBackColor = true;
            this.btnOK2.Click += new System.EventHandler(this.btnOK2_Click);
            // 
            // btnDebug
            // 
            this.btnDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDebug.Location = new System.Drawing.Point(12, 234);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(75, 23);
            this.btnDebug.TabIndex = 29;
            this.btnDebug.Text = "debug";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Visible = false;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // oknoScanLan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 261);
            this.Controls.Add(this.btnDebug);
            this.Controls.Add(this.btnOK2);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.txtPortTcp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDetectPort);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.dgvDrukarki);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(860, 1080);
            this.MinimizeBox = false;
            this.Name = "oknoScanLan";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ScanLan";
            this.Load += new System.EventHandler(this.oknoScanLan_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrukarki)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvDrukarki;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.TextBox txtPortTcp;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDetectPort;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnOK2;
        private System.Windows.Forms.Button btnDebug;
    }
}
