using System;
using System.Windows.Forms;

namespace ProgramNadzorujacy
{
    /// <summary>
    /// Day number and document numbers for a reprint command. With NrRequired the shown fields
    /// are checked before the window closes with OK.
    /// </summary>
    public partial class oknoWydruk : Form
    {
        public bool NrRequired;

        // Kept apart from the controls' Visible, which reads false while the window is hidden.
        private bool numeryVisible = true;
        private bool dobaVisible = true;

        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public string GrpNumery
        {
            set
            {
                grpNumery.Text = value;
            }
        }

        public bool NumeryVisible
        {
            set
            {
                numeryVisible = value;
                grpNumery.Visible = value;
            }
        }

        /// <summary>
        /// Shows, in place of the numbers, that the printout needs none.
        /// </summary>
        public bool EmptyVisible
        {
            set
            {
                lblEmpty.Visible = value;
            }
        }

        public bool DobaVisible
        {
            set
            {
                dobaVisible = value;
                grpDoba.Visible = value;
            }
        }

        // The values go into the command text, where a space would split them.
        public string NrDoby
        {
            get
            {
                return txtNrDoby.Text.Trim();
            }
        }

        public string NrStart
        {
            get
            {
                return txtNrStart.Text.Trim();
            }
        }

        /// <summary>
        /// Empty for a single document.
        /// </summary>
        public string NrKoniec
        {
            get
            {
                return txtNrKoniec.Text.Trim();
            }
        }

        public oknoWydruk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The reason the fields are refused, or "" when they pass: with NrRequired the shown day
        /// number and first number must be numbers above 0, and a last number, when given, must
        /// not be below the first.
        /// </summary>
        internal string Sprawdz()
        {
            if (!NrRequired)
                return "";
            int doba, start, koniec;
            if (dobaVisible && !(int.TryParse(NrDoby, out doba) && doba > 0))
                return "Błędny numer doby";
            if (numeryVisible)
            {
                if (!(int.TryParse(NrStart, out start) && start > 0))
                    return "Błędny numer początkowy";
                if (NrKoniec != "" && !(int.TryParse(NrKoniec, out koniec) && koniec >= start))
                    return "Błędny numer końcowy";
            }
            return "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string blad = Sprawdz();
            if (blad != "")
            {
                MessageBox.Show(this, blad);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
