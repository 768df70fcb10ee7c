namespace ProgramNadzorujacy
{
    partial class oknoHarmonogram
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
            this.txtHarmonogram = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtHarmonogram
            // 
            this.txtHarmonogram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHarmonogram.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtHarmonogram.Multiline = true;
            this.txtHarmonogram.Name = "txtHarmonogram";
            this.txtHarmonogram.ReadOnly = true;
            this.txtHarmonogram.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtHarmonogram.TabIndex = 0;
            this.txtHarmonogram.WordWrap = false;
            // 
            // oknoHarmonogram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.txtHarmonogram);
            this.MinimizeBox = false;
            this.Name = "oknoHarmonogram";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Harmonogram";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtHarmonogram;
    }
}
