using System.Windows.Forms;

namespace ProgramNadzorujacy
{
    /// <summary>
    /// Lists the lines of daneini/nieudane.dat, the sends that failed, one entry a line. The
    /// caller creates and shows it on its worker thread.
    /// </summary>
    public partial class oknoNieudane : Form
    {
        public string[] nieudaneWysylki = new string[0];

        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public oknoNieudane()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list from nieudaneWysylki.
        /// </summary>
        public void LoadData()
        {
            lstNieudane.Items.Clear();
            lstNieudane.Items.AddRange(nieudaneWysylki);
        }
    }
}
