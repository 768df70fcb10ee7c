using System.Windows.Forms;

namespace ProgramNadzorujacy
{
    /// <summary>
    /// Shows the lines of daneini/harmonogram.dat, the sending schedule. The caller creates and
    /// shows it on its worker thread, so it only uses its own controls.
    /// </summary>
    public partial class oknoHarmonogram : Form
    {
        private string[] harmonogram = new string[0];

        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public string[] Harmonogram
        {
            get
            {
                return harmonogram;
            }
            set
            {
                harmonogram = value;
                txtHarmonogram.Lines = value;
            }
        }

        public oknoHarmonogram()
        {
            InitializeComponent();
        }
    }
}
