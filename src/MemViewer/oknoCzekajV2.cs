using System;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// The "please wait" window. The main window creates it once and shows and hides it through
    /// Invoke, so it has no close box: closing it would destroy the handle those calls need.
    /// </summary>
    public partial class oknoCzekajV2 : Form
    {
        public event EventHandler StopButtonClick;

        // Kept apart from btnStop.Visible, which reads false while the window is hidden.
        private bool showStopButton;

        public bool ShowStopButton
        {
            get
            {
                return showStopButton;
            }
            set
            {
                showStopButton = value;
                btnStop.Visible = value;
            }
        }

        public string Label1
        {
            set
            {
                label1.Text = value;
            }
        }

        public string Label2
        {
            set
            {
                label2.Text = value;
            }
        }

        public oknoCzekajV2()
        {
            InitializeComponent();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (StopButtonClick != null)
            {
                StopButtonClick(this, e);
            }
        }
    }
}
