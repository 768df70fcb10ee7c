/*
 * Shows a dialog for a date range choice and four document-type flags, with getters that read the
 * controls at the moment they are called. Choosing the second combo entry shows the date panel. OK
 * and Anuluj close the dialog through their DialogResult.
 */
using System;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// Range and document types of the sales document digests.
    /// </summary>
    public partial class oknoSkroty : Form
    {
        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// "all" or "daty".
        /// </summary>
        public string Zakres
        {
            // Index 1 is "Daty". Index 0, and -1 when nothing is selected, give "all".
            get
            {
                return cboZakres.SelectedIndex == 1 ? "daty" : "all";
            }
        }

        public DateTime DataStart
        {
            get
            {
                // The time of day is dropped, so the start is midnight of the picked day.
                return dtpStart.Value.Date;
            }
        }

        public DateTime DataKoniec
        {
            get
            {
                return dtpKoniec.Value.KoniecDnia();
            }
        }

        public bool GetParagon
        {
            get
            {
                return chkParagon.Checked;
            }
        }

        public bool GetFaktura
        {
            get
            {
                return chkFaktura.Checked;
            }
        }

        public bool GetParAnul
        {
            get
            {
                return chkParAnul.Checked;
            }
        }

        public bool GetFaAnul
        {
            get
            {
                return chkFaAnul.Checked;
            }
        }

        public oknoSkroty()
        {
            InitializeComponent();
            // Setting the index fires SelectedIndexChanged, which keeps the date panel hidden for
            // "Wszystkie".
            cboZakres.SelectedIndex = 0;
        }

        private void cboZakres_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on each change, including the one from the constructor, so the panel is visible
            // only while "Daty" is chosen.
            pnlDaty.Visible = Zakres == "daty";
        }
    }
}
