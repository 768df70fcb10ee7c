using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ProgramNadzorujacy
{
    /// <summary>
    /// Shows each graphic stored in the protected memory under its path.
    /// </summary>
    public partial class oknoGrafikiPM : Form
    {
        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// localPaths are relative to protDirPath, as SDFile.LocalPath gives them.
        /// </summary>
        public oknoGrafikiPM(string[] localPaths, string protDirPath)
        {
            InitializeComponent();
            foreach (string sciezka in localPaths)
            {
                var opis = new Label();
                opis.AutoSize = true;
                opis.Text = sciezka;
                var obraz = new PictureBox();
                obraz.SizeMode = PictureBoxSizeMode.AutoSize;
                // Read into memory, so the file stays free while the window is open.
                obraz.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(protDirPath + sciezka)));
                flpGrafiki.Controls.Add(opis);
                flpGrafiki.Controls.Add(obraz);
            }
        }
    }
}
