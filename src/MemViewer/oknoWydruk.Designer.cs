namespace ProgramNadzorujacy
{
    partial class oknoWydruk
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
            this.grpDoba = new System.Windows.Forms.GroupBox();
            this.lblNrDoby = new System.Windows.Forms.Label();
            this.txtNrDoby = new System.Windows.Forms.TextBox();
            this.grpNumery = new System.Windows.Forms.GroupBox();
            this.lblOd = new System.Windows.Forms.Label();
            this.txtNrStart = new System.Windows.Forms.TextBox();
            this.lblDo = new System.Windows.Forms.Label();
            this.txtNrKoniec = new System.Windows.Forms.TextBox();
            this.lblPuste = new System.Windows.Forms.Label();
            this.lblEmpty = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.grpDoba.SuspendLayout();
            this.grpNumery.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDoba
            // 
            this.grpDoba.Controls.Add(this.lblNrDoby);
            this.grpDoba.Controls.Add(this.txtNrDoby);
            this.grpDoba.Location = new System.Drawing.Point(12, 12);
            this.grpDoba.Name = "grpDoba";
            this.grpDoba.Size = new System.Drawing.Size(306, 50);
            this.grpDoba.TabIndex = 0;
            this.grpDoba.TabStop = false;
            this.grpDoba.Text = "Doba";
            // 
            // lblNrDoby
            // 
            this.lblNrDoby.AutoSize = true;
            this.lblNrDoby.Location = new System.Drawing.Point(10, 22);
            this.lblNrDoby.Name = "lblNrDoby";
            this.lblNrDoby.Size = new System.Drawing.Size(64, 13);
            this.lblNrDoby.TabIndex = 0;
            this.lblNrDoby.Text = "Numer doby";
            // 
            // txtNrDoby
            // 
            this.txtNrDoby.Location = new System.Drawing.Point(100, 19);
            this.txtNrDoby.Name = "txtNrDoby";
            this.txtNrDoby.Size = new System.Drawing.Size(80, 20);
            this.txtNrDoby.TabIndex = 1;
            // 
            // grpNumery
            // 
            this.grpNumery.Controls.Add(this.lblOd);
            this.grpNumery.Controls.Add(this.txtNrStart);
            this.grpNumery.Controls.Add(this.lblDo);
            this.grpNumery.Controls.Add(this.txtNrKoniec);
            this.grpNumery.Controls.Add(this.lblPuste);
            this.grpNumery.Location = new System.Drawing.Point(12, 68);
            this.grpNumery.Name = "grpNumery";
            this.grpNumery.Size = new System.Drawing.Size(306, 76);
            this.grpNumery.TabIndex = 1;
            this.grpNumery.TabStop = false;
            this.grpNumery.Text = "Numery dokumentów";
            // 
            // lblOd
            // 
            this.lblOd.AutoSize = true;
            this.lblOd.Location = new System.Drawing.Point(10, 22);
            this.lblOd.Name = "lblOd";
            this.lblOd.Size = new System.Drawing.Size(19, 13);
            this.lblOd.TabIndex = 0;
            this.lblOd.Text = "od";
            // 
            // txtNrStart
            // 
            this.txtNrStart.Location = new System.Drawing.Point(100, 19);
            this.txtNrStart.Name = "txtNrStart";
            this.txtNrStart.Size = new System.Drawing.Size(80, 20);
            this.txtNrStart.TabIndex = 1;
            // 
            // lblDo
            // 
            this.lblDo.AutoSize = true;
            this.lblDo.Location = new System.Drawing.Point(10, 48);
            this.lblDo.Name = "lblDo";
            this.lblDo.Size = new System.Drawing.Size(19, 13);
            this.lblDo.TabIndex = 2;
            this.lblDo.Text = "do";
            // 
            // txtNrKoniec
            // 
            this.txtNrKoniec.Location = new System.Drawing.Point(100, 45);
            this.txtNrKoniec.Name = "txtNrKoniec";
            this.txtNrKoniec.Size = new System.Drawing.Size(80, 20);
            this.txtNrKoniec.TabIndex = 3;
            // 
            // lblPuste
            // 
            this.lblPuste.AutoSize = true;
            this.lblPuste.Location = new System.Drawing.Point(186, 48);
            this.lblPuste.Name = "lblPuste";
            this.lblPuste.Size = new System.Drawing.Size(112, 13);
            this.lblPuste.TabIndex = 4;
            this.lblPuste.Text = "puste: jeden dokument";
            // 
            // lblEmpty
            // 
            this.lblEmpty.AutoSize = true;
            this.lblEmpty.Location = new System.Drawing.Point(22, 90);
            this.lblEmpty.Name = "lblEmpty";
            this.lblEmpty.Size = new System.Drawing.Size(200, 13);
            this.lblEmpty.TabIndex = 2;
            this.lblEmpty.Text = "Wydruk nie wymaga numerów dokumentów";
            this.lblEmpty.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(162, 156);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(243, 156);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 4;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // oknoWydruk
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(330, 191);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblEmpty);
            this.Controls.Add(this.grpNumery);
            this.Controls.Add(this.grpDoba);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "oknoWydruk";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wydruk";
            this.grpDoba.ResumeLayout(false);
            this.grpDoba.PerformLayout();
            this.grpNumery.ResumeLayout(false);
            this.grpNumery.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpDoba;
        private System.Windows.Forms.Label lblNrDoby;
        private System.Windows.Forms.TextBox txtNrDoby;
        private System.Windows.Forms.GroupBox grpNumery;
        private System.Windows.Forms.Label lblOd;
        private System.Windows.Forms.TextBox txtNrStart;
        private System.Windows.Forms.Label lblDo;
        private System.Windows.Forms.TextBox txtNrKoniec;
        private System.Windows.Forms.Label lblPuste;
        private System.Windows.Forms.Label lblEmpty;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
