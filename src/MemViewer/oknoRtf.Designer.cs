namespace ProgramNadzorujacy
{
    partial class oknoRtf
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
            this.rtbTekst = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbTekst
            // 
            this.rtbTekst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbTekst.Font = new System.Drawing.Font("Courier New", 9F);
            this.rtbTekst.Name = "rtbTekst";
            this.rtbTekst.ReadOnly = true;
            this.rtbTekst.TabIndex = 0;
            this.rtbTekst.WordWrap = false;
            // 
            // oknoRtf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.rtbTekst);
            this.MinimizeBox = false;
            this.Name = "oknoRtf";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Podgląd";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox rtbTekst;
    }
}
