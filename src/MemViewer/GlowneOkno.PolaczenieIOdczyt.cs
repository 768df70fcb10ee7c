/*
 * Handles the main window's connection, its reads from the printer, and its loads from disk.
 * Connecting and reading run on a worker thread in _watek, and every control change goes back
 * through Invoke. A fiscal memory read requests each area in pieces of porcjaFM until a shorter
 * reply arrives and writes each area to its own file. It then stores a CRC32 of all area files in
 * the id file and calls loadFromFiles. A protected memory read lists the printer's files,
 * optionally reuses a local copy, reloads what differs, and reads the global index before enabling
 * its tab. The offline loads take a folder instead and enable the offline tabs only when loading
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using ProtMem;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// How many leading bytes of the reply frame Odczytaj_zDF drops before the text.
        /// </summary>
        private static class Odczytaj_zDF_Type
        {
            public const int ASCII = 4;
        }

        /// <summary>
        /// The largest piece of a fiscal memory area asked for at once; a shorter answer ends the
        /// written part of the area.
        /// </summary>
        private const int porcjaFM = 0x8000;

        /// <summary>
        /// Mono sets a menu's SourceControl only for a right click, so the button that opens a
        /// shared menu is kept in its Tag, which the ItemClicked handlers read.
        /// </summary>
        private void PokazMenu(ContextMenuStrip menu, Control przycisk, System.Drawing.Point p)
        {
            // Tag is set before Show, so the ItemClicked handler already finds the button when an
            // item is chosen.
            menu.Tag = przycisk;
            menu.Show(przycisk, p);
        }

        #region Pasek stanu
        private void NaWatkuUI(MethodInvoker akcja)
        {
            // Invoke is synchronous, so a worker thread waits here until the UI thread has applied
            // the change.
            if (statusStrip.InvokeRequired)
                statusStrip.Invoke(akcja);
            else
                akcja();
        }

        private void SetStatusLabel(string text)
        {
            NaWatkuUI(() => StatusLabel.Text = text);
        }

        private void SetProgressBarMin(int value)
        {
            NaWatkuUI(() => progressBar.Minimum = value);
        }

        private void SetProgressBarMax(int value)
        {
            NaWatkuUI(() => progressBar.Maximum = value);
        }

        private void SetProgressBarCurrent(int value)
        {
            // The value is clamped because ProgressBar.Value throws outside Minimum..Maximum; with
            // 0..100, a value of 130 becomes 100.
            NaWatkuUI(() => progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(value, progressBar.Maximum)));
        }
        #endregion

        #region Połączenie
        private void cboConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 RS232, 1 ETHERNET, 2 OFFLINE. This also runs from the constructor, before
            // op exists.
            grpConnectRS.Visible = cboConnection.SelectedIndex == 0;
            grpConnectTCP.Visible = cboConnection.SelectedIndex == 1;
            isOffline = cboConnection.SelectedIndex == 2;
            grpOffline.Visible = isOffline;
            if (op != null)
                op.Clear();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // The connection kind and baud rate are set before Polacz, so the connect routine uses
            // them.
            rodzajPolaczenia = "RS";
            Protocol.SetBaudRate(cboRsSpeed.Text);
            Polacz(btnConnectRS, btnDisconnectRS, btnPobierzRS);
        }

        private void btnConnectTCP_Click(object sender, EventArgs e)
        {
            rodzajPolaczenia = "TCP";
            // The address is trimmed to drop stray spaces before it is used to connect.
            IP = txtIP.Text.Trim();
            Protocol.SetTcpPort(PortTcp);
            Polacz(btnConnectTCP, btnDisconnectTCP, btnPobierzTCP);
        }

        /// <summary>
        /// Connects on a worker thread, so the wait window's stop button stays usable, then sets
        /// the group's buttons from the result.
        /// </summary>
        private void Polacz(Button connect, Button disconnect, Button pobierz)
        {
            // Nothing starts while another operation is busy.
            if (!notBusy())
                return;
            _watek = new Thread(() =>
            {
                bool polaczono = ConnectWithWait();
                // The thread body runs on the worker, so the buttons are set through Invoke. The
                // connection type combo stays locked while connected.
                Invoke(new MethodInvoker(() =>
                {
                    connect.Enabled = !polaczono;
                    disconnect.Enabled = polaczono;
                    pobierz.Enabled = polaczono;
                    cboConnection.Enabled = !polaczono;
                }));
            });
            _watek.Start();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            Rozlacz();
        }

        private void btnDisconnectTCP_Click(object sender, EventArgs e)
        {
            Rozlacz();
        }

        private void Rozlacz()
        {
            // Resets both connection groups to their disconnected state and disables the fiscal
            // and protected memory tabs.
            Protocol.Disconnect(Upos.Protocol.Interface.MODE_PRIM);
            Step = ConnectionStep.NotConnected;
            btnConnectRS.Enabled = true;
            btnConnectTCP.Enabled = true;
            btnDisconnectRS.Enabled = false;
            btnDisconnectTCP.Enabled = false;
            btnPobierzRS.Enabled = false;
            btnPobierzTCP.Enabled = false;
            cboConnection.Enabled = true;
            fiskTabEnabled(false);
            protTabEnabled(false);
        }

        private void btnScanLan_Click(object sender, EventArgs e)
        {
            var okno = new Simple_Tool.oknoScanLan("OK", "Anuluj");
            okno.NazwaOkna = "Drukarki w sieci";
            okno.TcpPort = PortTcp;
            okno.Err_portOpen = "Błąd wyszukiwania drukarek, port UDP:";
            okno.Err_printerSelect = "Nie wybrano drukarki";
            okno.Err_tcp = "Nie podano portu TCP";
            // Only an OK result copies the chosen printer's address and TCP port.
            if (okno.ShowDialog() == DialogResult.OK)
            {
                txtIP.Text = okno.IP;
                PortTcp = okno.TcpPort;
            }
        }

        /// <summary>
        /// The 'LG' reply is the printer's date and time as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private bool parsujCzasDrukarki(string odpowiedz)
        {
            // Any other layout fails, and TryParseExact then leaves czasDrukarki at
            // DateTime.MinValue.
            return DateTime.TryParseExact(odpowiedz.Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out czasDrukarki);
        }

        /// <summary>
        /// certData is replaced only by a certificate that loads and that the built-in roots
        /// issued.
        /// </summary>
        private bool ValidateCertificate(byte[] rawCertificate, ref string message)
        {
            var certyfikaty = new Telviro.Certification.Certificates();
            if (certyfikaty.LoadCertificate(rawCertificate) && certyfikaty.Validate())
            {
                certData = certyfikaty;
                return true;
            }
            // When loading or validation fails, certData keeps its old value and the reason is
            // appended to message.
            message += Environment.NewLine + certyfikaty.ErrorInfo;
            return false;
        }
        #endregion

        #region Odczyt z drukarki
        private void btnPobierz_Click(object sender, EventArgs e)
        {
            Pobierz();
        }

        private void btnPobierzTCP_Click(object sender, EventArgs e)
        {
            Pobierz();
        }

        /// <summary>
        /// Tab 0 reads the fiscal memory, tab 1 the protected memory.
        /// </summary>
        private void Pobierz()
        {
            if (!notBusy())
                return;
            // The tab is read here on the UI thread, before the worker starts.
            int zakladka = tabMemoryType.SelectedIndex;
            op.Clear();
            _watek = new Thread(() =>
            {
                StartCzekaj(false);
                if (zakladka == 0)
                    PobierzFM();
                else
                    PobierzPM();
                StopCzekaj();
            });
            _watek.Start();
        }

        private void PobierzFM()
        {
            // Areas are read in enum order. The first failed area stops the read, so neither the
            // id file nor loadFromFiles is reached.
            foreach (Memory.Types typ in Enum.GetValues(typeof(Memory.Types)))
            {
                if (!getFMDump(typ))
                {
                    SetStatusLabel("Błąd odczytu pamięci fiskalnej");
                    return;
                }
            }
            int crc;
            filesCRC32(out crc);
            // The id line is name;time;model;CRC, with the CRC in hex; "X2" pads only to at least
            // two digits, so a full value prints all of its digits.
            File.WriteAllText(fiskalDirPath + Memory.Id.Filename, nazwaDrukarki + ";" + czasDrukarki.ToString("yyyy-MM-dd HH:mm:ss")
                + ";" + modelDrukarki + ";" + crc.ToString("X2"));
            loadFromFiles();
        }

        /// <summary>
        /// Reads the written part of one area into fiskalDirPath, piece by piece.
        /// </summary>
        private bool getFMDump(Memory.Types typ)
        {
            string plik = PlikObszaru(typ);
            List<byte> dane = new List<byte>();
            SetStatusLabel("Odczyt " + plik);
            byte[] odpowiedz;
            do
            {
                // The offset is the byte count read so far, so each request continues where the
                // last one ended. An area of 0x14000 bytes takes replies of 0x8000, 0x8000 and
                // 0x4000, and the loop stops after the third.
                odpowiedz = OdczytajBin_zDF("ESC MFB ( F M " + (int)typ + " LF " + dane.Count + " LF " + porcjaFM + " ESC MFE");
                if (odpowiedz == null)
                    return false;
                dane.AddRange(odpowiedz);
            } while (odpowiedz.Length == porcjaFM);
            // The file is written only after the whole area arrives, so a failed read writes
            // nothing for that area.
            Directory.CreateDirectory(fiskalDirPath);
            File.WriteAllBytes(fiskalDirPath + plik, dane.ToArray());
            return true;
        }

        private static string PlikObszaru(Memory.Types typ)
        {
            switch (typ)
            {
                case Memory.Types.DailyRecords:
                    return Memory.Daily.Filename;
                case Memory.Types.EventRecords:
                    return Memory.Event.Filename;
                case Memory.Types.ExtensionRecords:
                    return Memory.Extension.Filename;
                case Memory.Types.JournalEntries:
                    return Memory.Journal.Filename;
                default:
                    // The key extension file is also returned for any enum value not listed above.
                    return Memory.KeyExtension.Filename;
            }
        }

        /// <summary>
        /// The CRC32 of the five area files one after another, as printerId.bin stores it.
        /// </summary>
        private bool filesCRC32(out int crc)
        {
            crc = 0;
            List<byte> dane = new List<byte>();
            try
            {
                // The files are concatenated in the same enum order used by PobierzFM. If any file
                // is unreadable, the method returns false with crc left at 0.
                foreach (Memory.Types typ in Enum.GetValues(typeof(Memory.Types)))
                    dane.AddRange(File.ReadAllBytes(fiskalDirPath + PlikObszaru(typ)));
            }
            catch
            {
                return false;
            }
            // The bytes returned by CRC32 are reversed before BitConverter reads them as an int.
            crc = BitConverter.ToInt32(CRC32(dane.ToArray(), 0, dane.Count).Reverse().ToArray(), 0);
            return true;
        }

        private void PobierzPM()
        {
            if (!getProtMemList())
            {
                SetStatusLabel("Błąd odczytu listy plików pamięci chronionej");
                return;
            }
            string loadTime = "";
            // The local copy is used when it checks out and either no prompt is configured or the
            // user answers Yes.
            if (checkLocalFilesProt(ref loadTime) && (!AskForFilesPCHR
                || UIThredMsgYesNo("Użyć lokalnej kopii pamięci chronionej z " + loadTime + "?", "Pamięć chroniona") == DialogResult.Yes))
            {
                listLocalProtFiles(true);
                checkLocalFileSizeDifferences();
            }
            // The serial number and the global index are needed for every view.
            foreach (SDFile f in protFiles)
                if (!f.IsLoaded && (f.LocalPath.EndsWith("/seryjny.dat") || f.LocalPath.EndsWith("/globalindex.json")))
                    f.ToBeLoaded = true;
            // If the reload fails, the load flags are cleared so that no file stays marked for the
            // next attempt.
            if (!reLoadLocalDifferences())
            {
                clearToBeLoadedFlags();
                return;
            }
            string globalIndex = protDirPath + "dziennik/globalindex.json";
            // A missing global index gives an empty list instead of an error.
            protGlobalIndex = File.Exists(globalIndex)
                ? JsonConvert.DeserializeObject<List<GlobalIndexFile>>(File.ReadAllText(globalIndex))
                : new List<GlobalIndexFile>();
            // A failure here only sets the status; the read still finishes and enables the tab.
            if (!getUnfinshedDay(getLastDayFromGlobal()))
                SetStatusLabel("Błąd odczytu indeksu bieżącej doby");
            protPokaz.NumerUnikatowy = nazwaDrukarki;
            protPokaz.TypDrukarki = modelDrukarki;
            // This runs on the worker thread, so the tab is enabled through Invoke.
            tabMemoryType.Invoke(new MethodInvoker(() => protTabEnabled(true)));
        }
        #endregion

        #region Odczyt z dysku
        private void LoadFilesFromDiscFM()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Wybierz folder pamięci fiskalnej";
            if (dialog.ShowDialog() == DialogResult.OK)
                LoadFilesFromDiscFM(dialog.SelectedPath);
        }

        private void LoadFilesFromDiscFM(string folder)
        {
            isOffline = true;
            // The folder gets a trailing '/', because file names are appended to it directly. The
            // tab is enabled only when loadFromFiles succeeds.
            fmDirPath = folder + "/";
            fiscOffTabEnabled(loadFromFiles());
        }

        private void LoadFilesFromDisc()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Wybierz folder pamięci chronionej (pchr)";
            if (dialog.ShowDialog() == DialogResult.OK)
                LoadFilesFromDisc(dialog.SelectedPath);
        }

        private void LoadFilesFromDisc(string folder)
        {
            isOffline = true;
            pchrDirPath = folder + "/";
            // && short-circuits, so each check runs only after the previous one succeeded, and the
            // tab is enabled only when all three pass.
            protOffTabEnabled(loadOffLocalFiles() && checkOffLocalFilesProt() && getOffGlobalIndex());
        }
        #endregion
    }
}
