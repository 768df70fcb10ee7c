/*
 * Sets up the main window and handles a memory dump loaded from a .bin file, plus printing, saving
 * and debug views of the shared rich text output. The dump loader checks the first byte, inverts
 * the whole buffer when it starts with 0xFF, then writes each memory region (Event, KeyExtension,
 * Extension, Daily, Journal) as its own file under fiskalDirPath. It finishes by calling
 * loadFromFiles, which reads those files back. The constructor creates the wait window, the
 * renderers that all write into rtfOutput, and the command builder bound to Protocol. It then
 * loads the config and, if OverrideLoadFileBin is set, switches the form into offline dump mode
 * through setReadBinFile. On closing, the form stops the worker thread, disconnects, saves the
 * config and exits.
 */
using FMStructs;
using FMStructs.Events;
using Newtonsoft.Json;
using RichTextBoxPrintCtrl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// Splits a chosen dump file into one file per memory region, then reloads from those
        /// files. Each region is written only after its range check passes. A failing check returns
        /// at once, so region files written before it stay on disk and loadFromFiles is not called.
        /// </summary>
        private void btnLoadFiskMemBin_Click(object sender, EventArgs e)
        {
            var dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Filter = " BIN| *.bin;*.binary";
            if (dlgOpenFile.ShowDialog() != DialogResult.OK)
                return;
            Byte[] fileBytes = File.ReadAllBytes(dlgOpenFile.FileName);
            // An empty file is rejected, and so is any file whose first byte is neither 0x00 nor
            // 0xFF; no other byte is checked.
            if (fileBytes.Length == 0 || (fileBytes[0] != 0 && fileBytes[0] != 0xFF))
            {
                SetStatusLabel("Niepoprawny plik .bin");
                return;
            }
            // A dump starting with 0xFF is bit-inverted in place, so its first byte becomes 0x00;
            // for example 0xA5 becomes 0x5A.
            if (fileBytes[0] == 0xFF)
            {
                for (int i = 0; i < fileBytes.Length; ++i)
                {
                    fileBytes[i] = (byte)(fileBytes[i] ^ 0xFF);
                }
            }
 
            // The file must be strictly longer than the region's end offset (Adres + Zakres). For
            // example, with Adres 0x1000 and Zakres 0x200, a file of exactly 0x1200 bytes is
            // rejected here. Journal below uses >= instead, so it may end exactly at the end of
            // the file.
            if (fileBytes.Length > (Memory.Event.Adres + Memory.Event.Zakres))
            {
                // The file name is appended to fiskalDirPath with no separator, so that path must
                // already end with one for the file to land inside the directory.
                string targetFile_path = fiskalDirPath + Memory.Event.Filename;
                System.IO.Directory.CreateDirectory(fiskalDirPath);
                // Adres and Zakres are cast to int to serve as the offset and count into
                // fileBytes; any earlier file of the same name is replaced.
                WriteAllBytes(targetFile_path, fileBytes, (int)Memory.Event.Adres, (int)Memory.Event.Zakres);
            } else
            {
                SetStatusLabel("Niepoprawny plik .bin (Event - Out of range)");
                return;
            }

            if (fileBytes.Length > (Memory.KeyExtension.Adres + Memory.KeyExtension.Zakres))
            {
                string targetFile_path = fiskalDirPath + Memory.KeyExtension.Filename;
                System.IO.Directory.CreateDirectory(fiskalDirPath);
                WriteAllBytes(targetFile_path, fileBytes, (int)Memory.KeyExtension.Adres, (int)Memory.KeyExtension.Zakres);
            } else
            {
                SetStatusLabel("Niepoprawny plik .bin (KeyExtension - Out of range)");
                return;
            }

            if (fileBytes.Length > (Memory.Extension.Adres + Memory.Extension.Zakres))
            {
                string targetFile_path = fiskalDirPath + Memory.Extension.Filename;
                System.IO.Directory.CreateDirectory(fiskalDirPath);
                WriteAllBytes(targetFile_path, fileBytes, (int)Memory.Extension.Adres, (int)Memory.Extension.Zakres);
            } else
            {
                SetStatusLabel("Niepoprawny plik .bin (Extension - Out of range)");
                return;
            }

            if (fileBytes.Length > (Memory.Daily.Adres + Memory.Daily.Zakres))
            {
                string targetFile_path = fiskalDirPath + Memory.Daily.Filename;
                System.IO.Directory.CreateDirectory(fiskalDirPath);
                WriteAllBytes(targetFile_path, fileBytes, (int)Memory.Daily.Adres, (int)Memory.Daily.Zakres);
            } else
            {
                SetStatusLabel("Niepoprawny plik .bin (Daily - Out of range)");
                return;
            }

            // Unlike the four checks above, this one uses >=, so a dump whose last byte is the
            // last Journal byte is accepted.
            if (fileBytes.Length >= (Memory.Journal.Adres + Memory.Journal.Zakres))
            {
                string targetFile_path = fiskalDirPath + Memory.Journal.Filename;
                System.IO.Directory.CreateDirectory(fiskalDirPath);
                WriteAllBytes(targetFile_path, fileBytes, (int)Memory.Journal.Adres, (int)Memory.Journal.Zakres);
            } else
            {
                SetStatusLabel("Niepoprawny plik .bin (Journal - Out of range)");
                return;
            }
            // Drops the reference to the dump buffer before parsing starts; the region files now
            // hold the data.
            fileBytes = new byte[] { };
            // loadFromFiles parses the region files just written, and its result only chooses
            // which status text is shown.
            if (loadFromFiles() == true)
            {
                SetStatusLabel("Plik Wczytano poprawnie");
            } else
            {
                SetStatusLabel("Błąd otwarcia pliku - nie próbować odczytu danych");
            }
        }
        
        /// <summary>
        /// Opens the file in append mode, which creates it if it is missing, and writes a single
        /// byte. The stream is opened and closed again on every call.
        /// </summary>
        public static void AppendByte(string path, byte value)
        {
            using (var stream = new FileStream(path, FileMode.Append))
            {
                stream.WriteByte(value);
            }
        }

        /// <summary>
        /// Writes bytes[index] through bytes[index + length - 1] to a new or truncated file. For
        /// example, index 256 and length 64 write bytes 256 to 319. FileStream.Write throws if
        /// index + length runs past the end of the array.
        /// </summary>
        public static void WriteAllBytes(string path, byte[] bytes, int index, int length)
        {
            using(var stream = new FileStream(path, FileMode.Create))
            {
                stream.Write(bytes, index, length);
            }
        }

        private string nazwaDrukarki = "";
        private string modelDrukarki = "";
        private string czasZrzutu = "";
        private string SDLabel = "";

        private string pchrDirPath = "";
        private string fmDirPath = "";
        /// <summary>
        /// The TCP port is kept as text and starts at "6090" until the config sets another value.
        /// </summary>
        private string PortTcp = "6090";

        private string connectStep = "";
        private bool AskForFilesPCHR = true;

        /// <summary>
        /// This single protocol instance is handed by ref to the command builder in the constructor
        /// and disconnected when the form closes.
        /// </summary>
        private Upos.Protocol Protocol = new Upos.Protocol();
        /// <summary>
        /// Connection type starts as "RS".
        /// </summary>
        private string rodzajPolaczenia = "RS";
        private string IP = "";

        public List<long> CurrentJpkID = new List<long>();

        /// <summary>
        /// The order of steps matters. The renderers and the command builder need rtfOutput and
        /// Protocol to exist, and the form's size limits are taken from its size before loadConfig
        /// runs.
        /// </summary>
        public GlowneOkno()
        {
            InitializeComponent();
            // The wait window is shown once so CzekajV2Reposition can place it, then hidden until
            // it is needed.
            _CzekajV2 = new oknoCzekajV2();
            _CzekajV2.StopButtonClick += CzekajStopButtonClick;
            _CzekajV2.Show();
            CzekajV2Reposition();
            _CzekajV2.Hide();
            wlascicielKomunikatow = this;

            InitRS();
            SetPobierzButton();
            SetPobierzOffButton();

            // Picks the first connection entry and the fifth speed entry as defaults; these
            // indexes assume the combo boxes already hold at least that many items.
            cboConnection.SelectedIndex = 0;
            cboRsSpeed.SelectedIndex = 4;

            // The TCP and offline groups are moved onto the RS group's location, so all three
            // occupy the same place on the form.
            grpConnectTCP.Location = grpConnectRS.Location;
            grpOffline.Location = grpConnectRS.Location;

            // All three renderers write into the same rtfOutput control, so each one's output
            // appends to or replaces whatever the others left there.
            op = new OperacjeNaLini(rtfOutput);
            fmPokaz = new FMWizualizacja(rtfOutput);
            protPokaz = new ProtWizualizacja(rtfOutput, true);

            CmdBuilder = new Upos.CommandBuilder(ref Protocol);

            printDocument.BeginPrint += printDocument_BeginPrint;
            printDocument.PrintPage += printDocument_PrintPage;

            // The fiscal and protocol tabs start disabled; setReadBinFile enables the fiscal tab
            // in dump mode.
            fiskTabEnabled(false);
            protTabEnabled(false);

            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            version = version.Split('.')[0] + "." + version.Split('.')[1] + "." + version.Split('.')[2];
            Text = "Lanmezo-Upos MemoryViewer ver." + version;

            grpSzukaj.Enabled = false;


            rtfOutput.Clear();
            // The size is captured before loadConfig, so the limits set below use the designer
            // size and not any size the config might apply.
            int width = this.Size.Width;
            int height = this.Size.Height;
            loadConfig();
            // When the config asks for it, the form skips the device connection and works only
            // from dump files.
            if (OverrideLoadFileBin)
            {
                setReadBinFile();
            }
            // Width is locked to its starting value, while height may grow from its starting value
            // up to 1080.
            this.MaximumSize = new Size(width, 1080);
            this.MinimumSize = new Size(width, height);
        }

        /// <summary>
        /// Switches the form into offline dump mode. It disables both connection groups and sets
        /// the placeholder printer name "FromFMFile". It then points fmDirPath at the application
        /// folder plus subpathFM, enables the fiscal tab and reveals the .bin load button.
        /// </summary>
        private void setReadBinFile()
        {
            grpConnectRS.Enabled = false;
            grpConnectTCP.Enabled = false;
            SetStatusLabel("Tryb odczytu zrzutu pamięci");
            nazwaDrukarki = "FromFMFile";
            isOffline = true;
            fmDirPath = AppDomain.CurrentDomain.BaseDirectory + subpathFM;
            fiskTabEnabled(true);
            btnLoadFiskMemBin.Visible = true;
        }
        
        private void button_debug_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pressing Enter in the debug text box runs the same handler as clicking the search
        /// button.
        /// </summary>
        private void textBox_debug_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnSzukaj.PerformClick();
            }
        }

        private void findAndShow(int jpkid)
        {
        }

        /// <summary>
        /// Writes every field of an invoice to rtfOutput as labelled lines. Optional parts
        /// (currency conversions, PTU rates, items, item descriptions, discount, advance payment,
        /// signature) are skipped when null. nabywca, podsum and podsum.sumaNetto are read without
        /// checks, so they must not be null.
        /// </summary>
        private void printFakturaDebug(TDaneFaktury f)
        {
            rtfOutput.AppendText("Faktura JPKID: " + f.JPKID.ToString() + Environment.NewLine);
            rtfOutput.AppendText("PamiecChr " + f.pamiecChr.ToString() + Environment.NewLine);
            rtfOutput.AppendText("Grafika " + f.grafika.ToString() + Environment.NewLine);
            rtfOutput.AppendText("Nabywca:" + Environment.NewLine);
            rtfOutput.AppendText(f.nabywca.nazwaNab + Environment.NewLine);
            rtfOutput.AppendText(f.nabywca.adresNab + Environment.NewLine);
            rtfOutput.AppendText(f.nabywca.NIP + Environment.NewLine);
            rtfOutput.AppendText("nrFaPC " + f.nrFaPC + Environment.NewLine);
            rtfOutput.AppendText("nrDok " + f.nrDok.ToString() + Environment.NewLine);
            rtfOutput.AppendText("nrKasy " + f.nrKasy + Environment.NewLine);
            rtfOutput.AppendText("kasjer " + f.kasjer + Environment.NewLine);
            rtfOutput.AppendText("zakSprzed " + f.zakSprzed.ToString() + Environment.NewLine);
            rtfOutput.AppendText("Podsumowanie:" + Environment.NewLine);
            rtfOutput.AppendText("Opust " + f.podsum.sumaOpust.ToString() + Environment.NewLine);
            rtfOutput.AppendText("Brutto " + f.podsum.sumaBrutto.ToString() + Environment.NewLine);
            rtfOutput.AppendText("Suma NO " + f.podsum.sumaNO.ToString() + Environment.NewLine);
            foreach (TNettoVatPtu stNetVat in f.podsum.sumaNetto)
            {
                rtfOutput.AppendText("Stawka " + stNetVat.idStPTU + Environment.NewLine);
                rtfOutput.AppendText("netto " + stNetVat.netto.ToString() + Environment.NewLine);
                rtfOutput.AppendText("vat " + stNetVat.vat.ToString() + Environment.NewLine);
            }
            if (f.przelicz != null)
            {
                foreach (TPrzelicznikWaluty_item przeliczWal in f.przelicz)
                {
                    rtfOutput.AppendText("--------------------" + Environment.NewLine);
                    rtfOutput.AppendText("Przeliczenie Waluty:" + Environment.NewLine);
                    rtfOutput.AppendText("kurs " + przeliczWal.kurs.ToString() + Environment.NewLine);
                    rtfOutput.AppendText("waluta " + przeliczWal.waluta + Environment.NewLine);
                    rtfOutput.AppendText("wartość " + przeliczWal.wart.ToString() + Environment.NewLine);
                    rtfOutput.AppendText("--------------------" + Environment.NewLine);
                }
            }
            if (f.stPTU != null)
            {
                rtfOutput.AppendText("Stawki PTU:" + Environment.NewLine);
                rtfOutput.AppendText("--------------------" + Environment.NewLine);
                foreach (TPtuList_items stPTU in f.stPTU)
                {
                    rtfOutput.AppendText("Stawka " + stPTU.id + Environment.NewLine);
                    rtfOutput.AppendText("wartośc " + stPTU.wart + Environment.NewLine);
                }
                rtfOutput.AppendText("--------------------" + Environment.NewLine);
            }
            rtfOutput.AppendText("waluta " + f.waluta + Environment.NewLine);
            if (f.towar != null)
            {
                foreach (TFakturaTowar towar in f.towar)
                {
                    // Item line layout: name, quantity, unit, " * ", unit gross price, then gross
                    // value.
                    rtfOutput.AppendText(towar.nazwa + "      " + towar.ilosc + "  " + towar.jm + " * " + towar.cenaBrutto.ToString() + "    " + towar.brutto.ToString() + Environment.NewLine);

                    if (towar.opis != null)
                    {
                        foreach (TZawartoscWydruku z in towar.opis)
                        {
                            if (z.tekst != null)
                            {
                                foreach (string str in z.tekst)
                                {
                                    rtfOutput.AppendText(str + Environment.NewLine);
                                }
                            }
                            if (z.kodKreskowy != null)
                            {
                                foreach (string str in z.kodKreskowy)
                                {
                                    rtfOutput.AppendText("Kod kreskowy: " + str + Environment.NewLine);
                                }
                            }
                            if (z.kodGraficzny != null)
                            {
                                foreach (string str in z.kodGraficzny)
                                {
                                    rtfOutput.AppendText("Kod QR: " + str + Environment.NewLine);
                                }
                            }
                        }
                    }

                    if (towar.rabat != null)
                    {
                        rtfOutput.AppendText(towar.rabat.nazwa + " " + towar.rabat.opis + " " + towar.rabat.wart.ToString() + Environment.NewLine);
                    }
                    rtfOutput.AppendText("PTU: " + towar.idStPTU + " netto: " + towar.netto.ToString() + " vat: " + towar.vat.ToString() + Environment.NewLine);
                }
            }
            if (f.zaliczka != null)
            {
                rtfOutput.AppendText("Zaliczka: " + Environment.NewLine);
                rtfOutput.AppendText("zalPod " + f.zaliczka.zalPod.ToString() + Environment.NewLine);
                rtfOutput.AppendText("zalZapl " + f.zaliczka.zalZapl.ToString() + Environment.NewLine);
            }
            rtfOutput.AppendText("metodaKasowa " + f.metKas.ToString() + Environment.NewLine);
            rtfOutput.AppendText("samofakturowanie " + f.samofakt.ToString() + Environment.NewLine);
            rtfOutput.AppendText("odwrObc " + f.odwrObc.ToString() + Environment.NewLine);
            rtfOutput.AppendText("zwoln " + f.zwoln.ToString() + Environment.NewLine);
            // Fields that only matter when a flag is set (podstZw, danePrzedst, daneTTrojstr,
            // opisTInn) are printed only when that flag is true.
            if (f.zwoln == true)
                rtfOutput.AppendText("podstZw " + f.podstZw + Environment.NewLine);
            rtfOutput.AppendText("Egzekucja " + f.egzek.ToString() + Environment.NewLine);
            rtfOutput.AppendText("daneOrg " + f.daneOrg + Environment.NewLine);
            rtfOutput.AppendText("daneDluz " + f.daneDluz + Environment.NewLine);
            rtfOutput.AppendText("przedst " + f.przedst.ToString() + Environment.NewLine);
            if (f.przedst == true)
                rtfOutput.AppendText("danePrzedst " + f.danePrzedst + Environment.NewLine);
            rtfOutput.AppendText("srTransp " + f.srTransp.ToString() + Environment.NewLine);
            rtfOutput.AppendText("dataDop " + f.dataDop + Environment.NewLine);
            rtfOutput.AppendText("przebPoj " + f.przebPoj + Environment.NewLine);
            rtfOutput.AppendText("godzRob " + f.godzRob.ToString() + Environment.NewLine);
            rtfOutput.AppendText("transTrojstr " + f.transTrojstr.ToString() + Environment.NewLine);
            if (f.transTrojstr == true)
                rtfOutput.AppendText("daneTTrojstr " + f.daneTTrojstr + Environment.NewLine);
            rtfOutput.AppendText("uslTuryst " + f.uslTuryst.ToString() + Environment.NewLine);
            rtfOutput.AppendText("towInne " + f.towInne.ToString() + Environment.NewLine);
            if (f.towInne == true)
                rtfOutput.AppendText("opisTInn " + Environment.NewLine + f.opisTInn + Environment.NewLine);

            if (f.podpis != null)
            {
                rtfOutput.AppendText("==================================" + Environment.NewLine);
                rtfOutput.AppendText("Podpis: " + Environment.NewLine);
                rtfOutput.AppendText("RSA " + f.podpis.RSA + Environment.NewLine);
                rtfOutput.AppendText("SHA " + f.podpis.SHA + Environment.NewLine);
            }
        }

        /// <summary>
        /// Printing goes ahead only if both the page setup dialog and the print dialog are
        /// confirmed; cancelling either one prints nothing.
        /// </summary>
        private void button_drukuj_Click(object sender, EventArgs e)
        {
            if (pageSetupDialog.ShowDialog() == DialogResult.OK)
            {
                if (printDialog.ShowDialog()
                    == DialogResult.OK)
                    printDocument.Print();
            }
        }

        /// <summary>
        /// Resets the print position so each new print job starts from the first character of
        /// rtfOutput.
        /// </summary>
        private void printDocument_BeginPrint(object sender,
            System.Drawing.Printing.PrintEventArgs e)
        {
            checkPrint = 0;
        }

        /// <summary>
        /// Prints as much text as fits on one page, starting at checkPrint, and stores the returned
        /// value as the next start position. For example, with 5000 characters and a first page
        /// ending at 2100, HasMorePages is true and the next page starts at 2100. The job stops
        /// once the position reaches TextLength.
        /// </summary>
        private void printDocument_PrintPage(object sender,
            System.Drawing.Printing.PrintPageEventArgs e)
        {
            checkPrint = rtfOutput.Print(checkPrint,
                rtfOutput.TextLength, e);
            if (checkPrint < rtfOutput.TextLength)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
        }

        private void btnZapisz_Click(object sender, EventArgs e)
        {
            // When signature errors are present, saving is blocked on every tab except the first
            // one of the mode's tab control (online or OFFLINE), and the failing JPKIDs are listed instead.
            if (RSAError == true && (isOffline ? tabMemoryTypeOff : tabMemoryType).SelectedIndex != 0)
            {
                string displayString = "Błąd podpisu dokumentów w pamięci chronionej" + Environment.NewLine;
                foreach (long jpkid in protPokaz.JpkidFailedRSACheck)
                {
                    displayString += "Jpkid: " + jpkid.ToString() + Environment.NewLine;
                }
                MessageBox.Show(displayString);
                return;
            }
            //Otwieramy dialog zapisu pliku
            SaveFileDialog sfDialog = new SaveFileDialog();
            sfDialog.FileName = "wizualizacja";
            sfDialog.DefaultExt = "*.rtf";
            sfDialog.Filter = "Plik RTF|*.rtf";
            // The text is saved as RTF, keeping its formatting, and only when a non-empty file
            // name was confirmed.
            if (sfDialog.ShowDialog() == DialogResult.OK
                && sfDialog.FileName.Length > 0)
            {
                //Zapisujemy do pliku
                rtfOutput.SaveFile(sfDialog.FileName,
                    RichTextBoxStreamType.RichText);
            }
        }

        private void btnSzukaj_Click(object sender, EventArgs e)
        {
        }

        private void showContent(jpkContent content)
        {
        }

        /// <summary>
        /// Sorting can only be changed while list mode is checked.
        /// </summary>
        private void chkLista_CheckedChanged(object sender, EventArgs e)
        {
            chkSort.Enabled = chkLista.Checked;
        }

        /// <summary>
        /// Reloads the region files; the success result is ignored here.
        /// </summary>
        private void btnBin_Click(object sender, EventArgs e)
        {
            loadFromFiles();
        }

        /// <summary>
        /// The branches are independent ifs rather than else-ifs, so more than one can run. For
        /// example, with "Eventy" chosen, empty text and loaded daily records, the record list is
        /// printed first. Output is then cleared, and the full event report replaces it.
        /// </summary>
        private void btnSzukajBin_Click(object sender, EventArgs e)
        {
            if (txtBin.Text == "" && rekordyDobowe.Count > 0)
            {
                rtfOutput.Clear();
                foreach (NFMDailyRecord rd in rekordyDobowe)
                {
                    rtfOutput.AppendText("Rekord Dobowy nr " + rd.iNumber);
                    rtfOutput.AppendText(Environment.NewLine);
                }
            }
            if (cboSzukajBin.Text == "Nr Dokumentu")
            {
                // Text that is not a number in 0 to 65535 fails the parse, and output is left
                // unchanged.
                ushort numerDok = 0;
                if (ushort.TryParse(txtBin.Text, out numerDok))
                {
                    if (rekordyDobowe.Exists(x => x.iNumber == numerDok))
                    {
                        rtfOutput.Clear();
                        // Find cannot return null here because Exists has just confirmed a
                        // matching record.
                        fmPokaz.RekordDobowy(rekordyDobowe.Find(x => x.iNumber == numerDok), GetListEvent);
                    }
                }
            }
            if (cboSzukajBin.Text == "Eventy" && txtBin.Text == "")
            {
                rtfOutput.Clear();
                fmPokaz.RaportZdarzen(GetListEvent, -1);
            }
            if (cboSzukajBin.Text == "Eventy" && txtBin.Text != "")
            {
                rtfOutput.Clear();
                int typEventu = 0;
                // If the text does not parse, typEventu stays 0, so the report is filtered to
                // events of type 0.
                int.TryParse(txtBin.Text, out typEventu);
                fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iType == typEventu));
            }
            if (cboSzukajBin.Text == "KTime Convert Date")
            {
                // The text is taken as a KTime seconds count and shown as a zero-padded
                // year-month-day; non-numeric or negative text leaves output unchanged.
                uint sekundy = 0;
                if (uint.TryParse(txtBin.Text, out sekundy))
                {
                    rtfOutput.Clear();
                    KTime ktime = new KTime(sekundy);
                    rtfOutput.AppendText(ktime.year.ToString("D4") + "-" + ktime.month.ToString("D2") + "-" + ktime.day.ToString("D2"));
                }
            }
            if (cboSzukajBin.Text == "KTime Convert DateTime")
            {
                uint sekundy = 0;
                if (uint.TryParse(txtBin.Text, out sekundy))
                {
                    rtfOutput.Clear();
                    KTime ktime = new KTime(sekundy);
                    // Same conversion as the date branch, with the hour and minute added as HH:mm.
                    rtfOutput.AppendText(ktime.year.ToString("D4") + "-" + ktime.month.ToString("D2") + "-" + ktime.day.ToString("D2") + " " + ktime.hour.ToString("D2") + ":" + ktime.minute.ToString("D2"));
                }
            }
        }

        /// <summary>
        /// Writes every daily record field on its own line. aSign is shown as hex pairs with no
        /// spaces, so {0x0A, 0xFF} becomes "0AFF". aCurrency bytes are shown as characters, and the
        /// other array fields are listed as decimal values separated by spaces.
        /// </summary>
        private void RekordDobowyDebug(NFMDailyRecord dR)
        {
            rtfOutput.AppendText("Rekord Dobowy nr " + dR.iNumber.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iReserved " + dR.iReserved.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iFeatures " + dR.iFeatures.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iDateFirst " + dR.iDateFirst.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iDateLast " + dR.iDateLast.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iDateEntry " + dR.iDateEntry.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iDatePrint " + dR.iDatePrint.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("aSign ");
            for (int i = 0; i < dR.aSign.Length; ++i)
            {
                rtfOutput.AppendText(dR.aSign[i].ToString("X2"));
            }

            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("aCurrency ");
            for (int i = 0; i < dR.aCurrency.Length; ++i)
            {
                rtfOutput.AppendText(((char)dR.aCurrency[i]).ToString());
            }
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("pAssociatedVAT " + dR.pAssociatedVAT.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iDBChanges " + dR.iDBChanges.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iLTPrintouts " + dR.iLTPrintouts.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iNetR100 ");
            for (int i = 0; i < dR.iNetR100.Length; ++i)
            {
                rtfOutput.AppendText(dR.iNetR100[i].ToString() + " ");
            }
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iFreeR100 " + dR.iFreeR100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iNetI100 ");
            for (int i = 0; i < dR.iNetI100.Length; ++i)
            {
                rtfOutput.AppendText(dR.iNetI100[i].ToString() + " ");
            }
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iFreeI100 " + dR.iFreeI100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iTaxR100 ");
            for (int i = 0; i < dR.iTaxR100.Length; ++i)
            {
                rtfOutput.AppendText(dR.iTaxR100[i].ToString() + " ");
            }
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iTaxSumR100 " + dR.iTaxSumR100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iTaxI100 ");
            for (int i = 0; i < dR.iTaxI100.Length; ++i)
            {
                rtfOutput.AppendText(dR.iTaxI100[i].ToString() + " ");
            }
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iTaxSumI100 " + dR.iTaxSumI100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCountR " + dR.iCountR.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCountI " + dR.iCountI.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCanCountR " + dR.iCanCountR.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCanCountI " + dR.iCanCountI.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iGrossFree100 " + dR.iGrossFree100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iGrossSumR100 " + dR.iGrossSumR100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iGrossSumI100 " + dR.iGrossSumI100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCanGrossR100 " + dR.iCanGrossR100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
            rtfOutput.AppendText("iCanGrossI100 " + dR.iCanGrossI100.ToString());
            rtfOutput.AppendText(Environment.NewLine);
        }

        private void GlowneOkno_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An alive worker thread is interrupted. Thread.Interrupt only takes effect once that
            // thread blocks, waits or sleeps; the field is then cleared whether or not the thread
            // has ended.
            if (_watek != null)
            {
                if (_watek.IsAlive)
                {
                    _watek.Interrupt();
                }
                _watek = null;
            }
            StopCzekaj();
            Thread.Sleep(10);
            // Only the RS interface is passed to Disconnect here.
            Protocol.Disconnect(Upos.Protocol.Interface.RS);

            // The config is saved after the connection is closed and before the application exits.
            saveConfig();
            // Application.Exit closes every open form, including the hidden wait window, which
            // would otherwise keep the application running. Exit raises FormClosing again, which
            // must not run this handler a second time.
            FormClosing -= GlowneOkno_FormClosing;
            Application.Exit();
        }

        /// <summary>
        /// Changing the memory tab refreshes the fetch button for the new tab and clears the
        /// output.
        /// </summary>
        private void tabMemoryType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPobierzButton();
            op.Clear();
        }

        /// <summary>
        /// Same as the online tab handler, but for the offline tab control.
        /// </summary>
        private void tabMemoryTypeOff_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPobierzOffButton();
            op.Clear();
        }
    }
}
