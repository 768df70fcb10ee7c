using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// Range of daily reports or documents, and in search mode one of the searches
    /// SwitchDataBy.PchrSelect reads. The callers parse the number fields themselves, so the fields
    /// are returned as entered.
    /// </summary>
    public partial class oknoPchrSelect : Form
    {
        private List<string> zakresy = new List<string>();
        private bool wyszukiwanie;

        public string NazwaOkna
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public string LabelZakres
        {
            set
            {
                grpZakres.Text = value;
            }
        }

        /// <summary>
        /// Shows the search group below the range, growing the window by its height.
        /// </summary>
        public bool Wyszukiwanie
        {
            get
            {
                return wyszukiwanie;
            }
            set
            {
                if (value != wyszukiwanie)
                {
                    int wysokosc = grpSzukaj.Bottom - grpZakres.Bottom;
                    ClientSize = new Size(ClientSize.Width, ClientSize.Height + (value ? wysokosc : -wysokosc));
                }
                wyszukiwanie = value;
                grpSzukaj.Visible = value;
            }
        }

        /// <summary>
        /// "all", "numery", "daty", or "jpkid" in the protected memory. The numbers and the JPKIDs
        /// are typed into the same two fields.
        /// </summary>
        public string Zakres
        {
            get
            {
                return zakresy[cboZakres.SelectedIndex];
            }
        }

        public string NrStart
        {
            get
            {
                return txtStart.Text;
            }
        }

        public string NrKoniec
        {
            get
            {
                return txtKoniec.Text;
            }
        }

        public DateTime DataStart
        {
            get
            {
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

        public string JpkIdStart
        {
            get
            {
                return txtStart.Text;
            }
        }

        public string JpkIdKoniec
        {
            get
            {
                return txtKoniec.Text;
            }
        }

        /// <summary>
        /// 0 VAT rate, 1 name, 2 NIP, -1 no search.
        /// </summary>
        public int SzukajSelectedIndex
        {
            get
            {
                if (rbStawka.Checked)
                    return 0;
                if (rbNazwa.Checked)
                    return 1;
                if (rbNIP.Checked)
                    return 2;
                return -1;
            }
        }

        /// <summary>
        /// 0..6 for the rates A..G, 7 for ND, as SwitchDataBy.Filter.Rates reads it.
        /// </summary>
        public int SzukajStawkaId
        {
            get
            {
                return cboStawka.SelectedIndex;
            }
        }

        public string SzukajNazwa
        {
            get
            {
                return txtNazwa.Text;
            }
        }

        public string SzukajNIP
        {
            get
            {
                return txtNIP.Text;
            }
        }

        public oknoPchrSelect() : this(false, false)
        {
        }

        public oknoPchrSelect(bool pamiecChroniona) : this(pamiecChroniona, false)
        {
        }

        /// <summary>
        /// pamiecChroniona adds the JPKID range; dokumenty names the numbers document numbers
        /// instead of fiscal day numbers.
        /// </summary>
        public oknoPchrSelect(bool pamiecChroniona, bool dokumenty)
        {
            InitializeComponent();
            DodajZakres("Wszystkie", "all");
            DodajZakres(dokumenty ? "Numery dokumentów" : "Numery dób", "numery");
            DodajZakres("Daty", "daty");
            if (pamiecChroniona)
            {
                DodajZakres("Numery JPKID", "jpkid");
            }
            cboZakres.SelectedIndex = 0;
            cboStawka.SelectedIndex = 0;
        }

        /// <summary>
        /// Leaves the JPKID range as the only choice.
        /// </summary>
        public void SetForJPKIDOnly()
        {
            cboZakres.Items.Clear();
            zakresy.Clear();
            DodajZakres("Numery JPKID", "jpkid");
            cboZakres.SelectedIndex = 0;
        }

        private void DodajZakres(string nazwa, string zakres)
        {
            cboZakres.Items.Add(nazwa);
            zakresy.Add(zakres);
        }

        private void cboZakres_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboZakres.SelectedIndex < 0)
                return;
            pnlNumery.Visible = Zakres == "numery" || Zakres == "jpkid";
            pnlDaty.Visible = Zakres == "daty";
        }
    }
}
