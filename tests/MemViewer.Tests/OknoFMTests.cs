/*
 * Runs the fiscal memory jobs and the configuration through the main window. OknoFMTests writes a
 * memory folder to a fresh temp path for each test, loads it with LoadFilesFromDiscFM, answers the
 * option dialogs ahead, then runs each report and reads the window's text; it also saves a report
 * as RTF and drives the print handlers page by page. OknoKonfiguracjaTests checks that the config
 * is read at start and written back on close, and that a .bin dump is split by area addresses and
 * loaded while malformed dumps are refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MemViewer.Tests
{
    /// <summary>The fiscal memory jobs through the main window, from folders on disk.</summary>
    public class OknoFMTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test instance's folder apart.
        /// </summary>
        readonly string fisk = Path.Combine(Path.GetTempPath(), "fisk" + Guid.NewGuid().ToString("N"));
        readonly OknoGlowne okno;

        public OknoFMTests()
        {
            PamiecTestowa.ZapiszFM(fisk, "2021-01-31 12:00:00");
            okno = new OknoGlowne();
            okno.Na(() => OknoGlowne.Kontrolka<ComboBox>(okno.Okno, "cboConnection").SelectedIndex = 2);
        }

        public void Dispose()
        {
            okno.Dispose();
            Directory.Delete(fisk, true);
        }

        string Raport(string przycisk)
        {
            // The window's text after the click is the report that button produced.
            okno.Kliknij(przycisk);
            return okno.Tekst;
        }

        string ZMenu(string przycisk, int pozycja)
        {
            okno.Kliknij(przycisk);
            // Buttons with a report menu need an item picked; the item chosen selects the report
            // variant.
            okno.Wybierz("cmsRodzajRaportu", pozycja);
            return okno.Tekst;
        }

        [Fact]
        public void FolderFromDiskGivesEveryReport()
        {
            okno.Wywolaj("LoadFilesFromDiscFM", fisk);
            // Loading turns on the offline report buttons, checked here through btnOffZdarzeniaFM.
            Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnOffZdarzeniaFM").Enabled);

            // one type, listed under the name the report prints for it
            string typ = null;
            okno.Odpowiedz<oknoRaportyZdarzen>(f =>
            {
                var typy = OknoGlowne.Kontrolka<ComboBox>(f, "cboTyp");
                // Type 16 is chosen, and its item text "16 - name" gives the name the report must
                // print; no fiscalization line appears since only that type is listed.
                typy.SelectedIndex = 16;
                typ = (string)typy.SelectedItem;
            });
            // The remaining dialogs are answered without changes so each report runs through.
            okno.Odpowiedz<oknoPchrSelect>();
            okno.Odpowiedz<oknoRaportMiesieczny>();
            okno.Odpowiedz<oknoSkroty>();
            string zdarzenia = Raport("btnOffZdarzeniaFM");
            Assert.Contains("RAPORT ZDARZEŃ", zdarzenia);
            Assert.Contains("Długa 5", zdarzenia);
            Assert.Contains("30-001 Kraków", zdarzenia);
            Assert.StartsWith("16 - ", typ);
            Assert.Contains(typ.Substring(5), zdarzenia);
            Assert.DoesNotContain("Fiskalizacja", zdarzenia);
            Assert.Contains("RAPORT FISKALNY DOBOWY", Raport("btnOffDoboweFM"));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY OKRESOWY", Raport("btnOffSumaryczneFM"));
            Assert.Contains("RAPORT FISKALNY OKRESOWY", Raport("btnOffSzczegoloweFM"));
            Assert.Contains("RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", ZMenu("btnOffRozliczeniowyFM", 0));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", ZMenu("btnOffRozliczeniowyFM", 1));
            Assert.Contains("RAPORT FISKALNY MIESIECZNY", ZMenu("btnOffMiesiecznyFM", 0));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY MIESIECZNY", ZMenu("btnOffMiesiecznyFM", 1));
            Assert.Contains("SKRÓTY DOKUMENTÓW SPRZEDAŻY", Raport("btnOffSkrotyFM"));
            // An empty Komunikat means no message was raised during all of these reports.
            Assert.Equal("", okno.Komunikat);

            // a firmware version with no '.' names no printer type, and the memory loads as well
            PamiecTestowa.ZapiszFM(fisk + "/bez", "2021-01-31 12:00:00", "401");
            okno.Wywolaj("LoadFilesFromDiscFM", fisk + "/bez");
            Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnOffZdarzeniaFM").Enabled);
        }

        [Fact]
        public void ReportIsSavedAsRtfAndPrintedPageByPage()
        {
            okno.Wywolaj("LoadFilesFromDiscFM", fisk);
            okno.Odpowiedz<oknoPchrSelect>();
            string raport = Raport("btnOffDoboweFM");

            // The queued path answers the save dialog.
            okno.Pliki.Enqueue(fisk + "/raport.rtf");
            okno.Kliknij("btnZapisz");
            var zapisany = new RichTextBox();
            zapisany.LoadFile(fisk + "/raport.rtf", RichTextBoxStreamType.RichText);
            // (Mono's RTF writer mangles letters outside its code page, so the lines are compared)
            Assert.Equal(raport.Split('\n')[0], zapisany.Lines[0]);
            Assert.Contains("RAPORT FISKALNY DOBOWY", zapisany.Text);

            int strony = 0;
            bool dalej = true;
            // BeginPrint first, then PrintPage on a 400 × 300 bitmap until HasMorePages is false,
            // capped at 100 pages against an endless loop.
            okno.Wywolaj("printDocument_BeginPrint", null, new System.Drawing.Printing.PrintEventArgs());
            using (var bitmapa = new System.Drawing.Bitmap(400, 300))
            using (var grafika = System.Drawing.Graphics.FromImage(bitmapa))
                while (dalej && strony < 100)
                {
                    var strona = new System.Drawing.Printing.PrintPageEventArgs(grafika, new System.Drawing.Rectangle(20, 20, 360, 260),
                        new System.Drawing.Rectangle(0, 0, 400, 300), new System.Drawing.Printing.PageSettings());
                    okno.Wywolaj("printDocument_PrintPage", null, strona);
                    dalej = strona.HasMorePages;
                    strony++;
                }
            int linie = raport.Split('\n').Length;
            // The report needs at least two such pages and never more pages than lines; checkPrint
            // ends equal to the report length, so every character was printed.
            Assert.InRange(strony, 2, linie);
            Assert.Equal(raport.Length, (int)okno.Pole("checkPrint"));
        }
    }
}

namespace MemViewer.Tests
{
    /// <summary>The window's start, its config, and the whole fiscal memory .bin dump mode.</summary>
    public class OknoKonfiguracjaTests
    {
        [Fact]
        public void ConfigIsReadAtStartAndWrittenOnClose()
        {
            using (var okno = new OknoGlowne("ConnectionType=ETH\nConnectionName=10.0.0.7 ; komentarz\nBaud=57600\nAskForFilesPCHR=0\nOverrideCertVer=1\n"))
            {
                okno.Na(() =>
                {
                    Assert.Equal("ETHERNET", OknoGlowne.Kontrolka<ComboBox>(okno.Okno, "cboConnection").Text);
                    // The ConnectionName value keeps its text up to ';', trailing space included.
                    Assert.Equal("10.0.0.7 ", OknoGlowne.Kontrolka<TextBox>(okno.Okno, "txtIP").Text);
                    Assert.Equal("57600", OknoGlowne.Kontrolka<ComboBox>(okno.Okno, "cboRsSpeed").Text);
                    Assert.True(OknoGlowne.Kontrolka<GroupBox>(okno.Okno, "grpConnectTCP").Visible);
                    OknoGlowne.Kontrolka<TextBox>(okno.Okno, "txtIP").Text = "127.0.0.1";
                });
            }
            // On close, keys are written back with their comment after "; " and the IP typed into
            // txtIP replaces the loaded one, while keys given without a comment keep their plain
            // form.
            string[] config = File.ReadAllLines(OknoGlowne.Katalog + "config");
            Assert.Contains("ConnectionType=ETH; RS/ETH connection type", config);
            Assert.Contains("ConnectionName=127.0.0.1; COM/IP ", config);
            Assert.Contains("AskForFilesPCHR=0", config);
            Assert.Contains("OverrideCertVer=1", config);
        }

        [Fact]
        public void BinDumpIsSplitIntoAreasAndLoaded()
        {
            string fisk = Path.Combine(Path.GetTempPath(), "fisk" + Guid.NewGuid().ToString("N"));
            string bin = fisk + ".bin";
            PamiecTestowa.ZapiszFM(fisk);
            // The dump reaches the end of the journal area, and each area file is copied at its
            // address, in the same order as PamiecTestowa.Obszary.
            byte[] zrzut = new byte[Memory.Journal.Adres + Memory.Journal.Zakres];
            uint[] adresy = { Memory.Daily.Adres, Memory.Event.Adres, Memory.Extension.Adres, Memory.Journal.Adres, Memory.KeyExtension.Adres };
            for (int i = 0; i < adresy.Length; i++)
                File.ReadAllBytes(Path.Combine(fisk, PamiecTestowa.Obszary[i])).CopyTo(zrzut, adresy[i]);
            // stored inverted, as a dump starting with 0xFF is
            for (int i = 0; i < zrzut.Length; i++)
                zrzut[i] ^= 0xFF;
            File.WriteAllBytes(bin, zrzut);
            zrzut = null;
            try
            {
                using (var okno = new OknoGlowne("OverrideLoadFileBin=1\n"))
                {
                    var status = OknoGlowne.Kontrolka<StatusStrip>(okno.Okno, "statusStrip").Items[0];
                    // Empty, two-byte and 1024 zero-byte files are each refused; the last fails at
                    // the event area as out of range.
                    foreach (var zly in new[] { new byte[0], new byte[] { 0x12, 0 }, new byte[1024] })
                    {
                        File.WriteAllBytes(fisk + ".zly.bin", zly);
                        okno.Pliki.Enqueue(fisk + ".zly.bin");
                        okno.Kliknij("btnLoadFiskMemBin");
                        Assert.StartsWith("Niepoprawny plik .bin", status.Text);
                    }
                    Assert.Equal("Niepoprawny plik .bin (Event - Out of range)", status.Text);

                    okno.Pliki.Enqueue(bin);
                    okno.Kliknij("btnLoadFiskMemBin");
                    // With the real dump the status reports success, and a summary report carries
                    // the cashier from the memory.
                    Assert.Equal("Plik Wczytano poprawnie", status.Text);
                    okno.Odpowiedz<oknoPchrSelect>();
                    okno.Kliknij("btnSumaryczneFM");
                    Assert.Contains("#0001 KASJER 1", okno.Tekst);
                    Assert.Equal("", okno.Komunikat);
                }
            }
            finally
            {
                // The dump, the bad file and the folder are removed even when an assertion fails.
                File.Delete(bin);
                File.Delete(fisk + ".zly.bin");
                Directory.Delete(fisk, true);
            }
        }
    }
}
