using System.Windows.Forms;

namespace ProgramNadzorujacy
{
    /// <summary>
    /// Shows lines of text read-only; the sending history (daneini/historia.dat) uses it. The
    /// caller creates and shows it on its worker thread.
    /// </summary>
    public partial class oknoRtf : Form
    {
        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public string[] Lines
        {
            set
            {
                rtbTekst.Lines = value;
            }
        }

        public oknoRtf()
        {
            InitializeComponent();
        }
    }
}
