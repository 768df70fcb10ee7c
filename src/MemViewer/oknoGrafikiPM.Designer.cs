namespace ProgramNadzorujacy
{
    partial class oknoGrafikiPM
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
            this.flpGrafiki = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flpGrafiki
            // 
            this.flpGrafiki.AutoScroll = true;
            this.flpGrafiki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpGrafiki.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpGrafiki.Name = "flpGrafiki";
            this.flpGrafiki.TabIndex = 0;
            this.flpGrafiki.WrapContents = false;
            // 
            // oknoGrafikiPM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Controls.Add(this.flpGrafiki);
            this.MinimizeBox = false;
            this.Name = "oknoGrafikiPM";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grafiki";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flpGrafiki;
    }
}
