using System;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// Month of a monthly report, up to the month of the fiscal memory dump.
    /// </summary>
    public partial class oknoRaportMiesieczny : Form
    {
        /// <summary>
        /// The first day of the chosen month.
        /// </summary>
        public DateTime selectedMonth
        {
            get
            {
                return new DateTime(dtpMiesiac.Value.Year, dtpMiesiac.Value.Month, 1);
            }
        }

        /// <summary>
        /// czasZrzutu is the dump time as printerId.bin holds it; text that is not a date (no
        /// printerId.bin) leaves the months up to today.
        /// </summary>
        public oknoRaportMiesieczny(string czasZrzutu)
        {
            InitializeComponent();
            DateTime koniec;
            if (!DateTime.TryParse(czasZrzutu, out koniec))
            {
                koniec = DateTime.Now;
            }
            // The fiscal memory's time starts in 2000.
            dtpMiesiac.MinDate = new DateTime(2000, 1, 1);
            dtpMiesiac.MaxDate = koniec;
            dtpMiesiac.Value = koniec;
        }
    }
}
