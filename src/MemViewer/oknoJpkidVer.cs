using System.Windows.Forms;

namespace ExtForms
{
    /// <summary>
    /// Asks for one JPKID.
    /// </summary>
    public partial class oknoJpkidVer : Form
    {
        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public string GroupName
        {
            set
            {
                grpJpkid.Text = value;
            }
        }

        public string Label
        {
            set
            {
                lblJpkid.Text = value;
            }
        }

        /// <summary>
        /// The number entered when it is above 0, otherwise 0, which the caller refuses.
        /// </summary>
        public long JPKID
        {
            get
            {
                long jpkid;
                if (long.TryParse(txtJpkid.Text, out jpkid) && jpkid > 0)
                    return jpkid;
                return 0;
            }
        }

        public oknoJpkidVer()
        {
            InitializeComponent();
        }
    }
}
