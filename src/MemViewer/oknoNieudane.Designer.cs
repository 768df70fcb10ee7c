namespace ProgramNadzorujacy
{
    partial class oknoNieudane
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
            this.lstNieudane = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lstNieudane
            // 
            this.lstNieudane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstNieudane.Font = new System.Drawing.Font("Courier New", 9F);
            this.lstNieudane.HorizontalScrollbar = true;
            this.lstNieudane.IntegralHeight = false;
            this.lstNieudane.Name = "lstNieudane";
            this.lstNieudane.TabIndex = 0;
            // 
            // oknoNieudane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.lstNieudane);
            this.MinimizeBox = false;
            this.Name = "oknoNieudane";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nieudane Wysyłki";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox lstNieudane;
    }
}
