using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// Range and event type for an event report. The callers switch on Zakres and parse the
    /// number fields themselves, so the fields are returned as entered.
    /// </summary>
    public partial class oknoRaportyZdarzen : Form
    {
        // Event types of the fiscal memory records (byte 0 of a record, 1..29).
        private static readonly int[] TypyFM = Enumerable.Range(1, 29).ToArray();

        // The codes SwitchDataBy.Filter.EventTypes selects in the protected memory.
        private static readonly int[] TypyPM = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 14, 16, 17, 18, 19, 20, 21, 22, 23, 24, 27 };

        // Protected memory names where the event's payload (TDaneZdarzenia.cs) or the program says
        // what it is; the other types show their number only. The fiscal memory list takes the
        // names its report prints.
        private static readonly Dictionary<int, string> NazwyTypow = new Dictionary<int, string>
        {
            { 7, "zmiana stawek PTU" }, { 8, "zmiana czasu" }, { 9, "zmiana waluty" },
            { 11, "zmiana konfiguracji" }, { 14, "raport fiskalizacji" }, { 16, "zakończenie trybu fiskalnego" },
            { 17, "zmiana oprogramowania" }, { 20, "zmiana pamięci chronionej" }, { 21, "serwis" },
            { 24, "zmiana klucza" }, { 27, "zmiana adresu" }
        };

        private List<string> zakresy = new List<string>();
        private List<int> typy = new List<int>();

        /// <summary>
        /// "all", "numery" (fiscal day numbers), "daty", or "jpkid" in the protected memory. The
        /// numbers and the JPKIDs are typed into the same two fields.
        /// </summary>
        public string Zakres
        {
            get
            {
                return zakresy[cboZakres.SelectedIndex];
            }
        }

        /// <summary>
        /// -1 for every type.
        /// </summary>
        public int EventType
        {
            get
            {
                return typy[cboTyp.SelectedIndex];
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

        public oknoRaportyZdarzen() : this(false)
        {
        }

        /// <summary>
        /// pamiecChroniona adds the JPKID range and offers the protected memory's event types.
        /// </summary>
        public oknoRaportyZdarzen(bool pamiecChroniona)
        {
            InitializeComponent();
            DodajZakres("Wszystkie", "all");
            DodajZakres("Numery dób", "numery");
            DodajZakres("Daty", "daty");
            if (pamiecChroniona)
            {
                DodajZakres("Numery JPKID", "jpkid");
            }
            cboZakres.SelectedIndex = 0;

            typy.Add(-1);
            cboTyp.Items.Add("Wszystkie");
            foreach (int typ in pamiecChroniona ? TypyPM : TypyFM)
            {
                typy.Add(typ);
                if (!pamiecChroniona)
                    cboTyp.Items.Add(typ + " - " + FMWizualizacja.NazwaZdarzenia(typ));
                else
                    cboTyp.Items.Add(NazwyTypow.ContainsKey(typ) ? typ + " - " + NazwyTypow[typ] : typ.ToString());
            }
            cboTyp.SelectedIndex = 0;
        }

        private void DodajZakres(string nazwa, string zakres)
        {
            cboZakres.Items.Add(nazwa);
            zakresy.Add(zakres);
        }

        private void cboZakres_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlNumery.Visible = Zakres == "numery" || Zakres == "jpkid";
            pnlDaty.Visible = Zakres == "daty";
        }
    }
}
