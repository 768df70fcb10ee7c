/*
 * Drives the protected memory jobs of the main window against a pchr tree that PamiecTestowa
 * writes to a fresh temporary folder, with the document of JPKID 2 forged. xUnit creates the class
 * once per test, so each test gets its own folder and window, and Dispose closes the window before
 * deleting the folder. Answers for dialogs are registered before the click that opens them, file
 * dialogs take queued paths, and message boxes are checked through Komunikat. Loading goes through
 * the private LoadFilesFromDisc, after which the view buttons are enabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExtForms;
using ProgramNadzorujacy;
using Xunit;

namespace MemViewer.Tests
{
    /// <summary>The protected memory jobs through the main window, from a pchr folder on disk.</summary>
    public class OknoPMTests : IDisposable
    {
        /// <summary>
        /// The N-format Guid keeps each test's folder apart from every other one.
        /// </summary>
        readonly string pchr = Path.Combine(Path.GetTempPath(), "pchr" + Guid.NewGuid().ToString("N"));
        readonly OknoGlowne okno;

        public OknoPMTests()
        {
            // 2 is the JPKID whose document is changed after signing, which the verification tests
            // look for.
            PamiecTestowa.ZapiszPM(pchr, 2);
            okno = new OknoGlowne();
            okno.Na(() => OknoGlowne.Kontrolka<ComboBox>(okno.Okno, "cboConnection").SelectedIndex = 2);
            okno.Na(() => Kontrolka<TabControl>("tabMemoryTypeOff").SelectedIndex = 1);
        }

        public void Dispose()
        {
            okno.Dispose();
            Directory.Delete(pchr, true);
        }

        T Kontrolka<T>(string nazwa)
        {
            return OknoGlowne.Kontrolka<T>(okno.Okno, nazwa);
        }

        string Widok(string przycisk)
        {
            // Kliknij waits for the button's work to end, so the text read here is the finished
            // view.
            okno.Kliknij(przycisk);
            return okno.Tekst;
        }

        /// <summary>What the program holds once a printer certificate has been accepted.</summary>
        void CertyfikatPrzyjety()
        {
            // The .cer file lands beside the pchr folder in the temporary directory and is named
            // after that folder.
            string plik = pchr + "/../" + Path.GetFileName(pchr) + ".cer";
            File.WriteAllBytes(plik, PamiecTestowa.Certyfikat);
            // The certificate object is set directly and the path box is filled, so the window
            // holds both as if it had loaded them itself.
            okno.CertyfikatPrzyjety();
            okno.Na(() => Kontrolka<TextBox>("txtOffCertPath").Text = plik);
        }

        [Fact]
        public void FolderFromDiskGivesEveryView()
        {
            okno.Wywolaj("LoadFilesFromDisc", pchr);
            Assert.True(Kontrolka<Button>("btnOffZdarzeniaPM").Enabled);

            // Registered without a setter, these answers confirm the dialogs unchanged for every
            // view that follows.
            okno.Odpowiedz<oknoRaportyZdarzen>();
            okno.Odpowiedz<oknoPchrSelect>();
            Assert.Contains("ZDARZENIE", Widok("btnOffZdarzeniaPM"));
            Assert.Contains("RAPORT FISKALIZACJI", Widok("btnOffRapFiskPM"));
            Assert.Contains("RAPORT DOBOWY FISKALNY", Widok("btnOffDobowyPM"));
            Assert.Contains("PARAGON FISKALNY", Widok("btnOffParagonPM"));
            // the day past the global index (day 2) is read from its own index
            Assert.Contains("Kawa", okno.Tekst);
            Assert.Contains("FAKTURA FV/1/2024", Widok("btnOffFakturaPM"));
            Assert.Contains("PARAGON ANULOWANY", Widok("btnOffParagonAnulPM"));
            // Mleko appears only in the cancelled receipt, so this checks that view's item list.
            Assert.Contains("Mleko", okno.Tekst);
            Assert.Contains("FAKTURA ANULOWANA", Widok("btnOffFakturaAnulPM"));
            Assert.Contains("NIEFISKALNY", Widok("btnOffNiefiskPM"));

            // This replaces the plain answer for oknoPchrSelect. The lower-case "kawa" must still
            // find the item Kawa and leave out Chleb.
            okno.Odpowiedz<oknoPchrSelect>(f =>
            {
                OknoGlowne.Kontrolka<RadioButton>(f, "rbNazwa").Checked = true;
                OknoGlowne.Kontrolka<TextBox>(f, "txtNazwa").Text = "kawa";
            });
            string szukane = Widok("btnOffParagonPM");
            Assert.Contains("Kawa", szukane);
            Assert.DoesNotContain("Chleb", szukane);

            // A JPKID range of 3 to 4 must include both ends and stop before 5.
            okno.Odpowiedz<oknoPchrSelect>(f =>
            {
                OknoGlowne.Kontrolka<TextBox>(f, "txtStart").Text = "3";
                OknoGlowne.Kontrolka<TextBox>(f, "txtKoniec").Text = "4";
            });
            string poJpkid = Widok("btnOffByJpkidPM");
            Assert.Contains("JPKID: 3", poJpkid);
            Assert.Contains("JPKID: 4", poJpkid);
            Assert.DoesNotContain("JPKID: 5", poJpkid);
            // No message box appeared during any of the views above.
            Assert.Equal("", okno.Komunikat);

            string harmonogram = null, grafiki = null, nieudane = null, historia = null;
            // Each answer copies what its form shows into a local before confirming. That is why
            // the asserts come only after all the clicks.
            okno.Odpowiedz<oknoHarmonogram>(f => harmonogram = string.Join("\n", f.Harmonogram));
            okno.Odpowiedz<oknoGrafikiPM>(f => grafiki = string.Join(" ", OknoGlowne.Kontrolka<FlowLayoutPanel>(f, "flpGrafiki").Controls.Cast<Control>().Select(c => c.Text)));
            okno.Odpowiedz<oknoNieudane>(f => nieudane = string.Join("\n", OknoGlowne.Kontrolka<ListBox>(f, "lstNieudane").Items.Cast<object>()));
            okno.Odpowiedz<oknoRtf>(f => historia = OknoGlowne.Kontrolka<RichTextBox>(f, "rtbTekst").Text);
            okno.Kliknij("btnOffHarmonogramPM");
            okno.Kliknij("btnOffGrafikaPM");
            okno.Kliknij("btnOffNieudanePM");
            okno.Wybierz("cmsWysylki", 1);
            okno.Kliknij("btnOffNieudanePM");
            okno.Wybierz("cmsWysylki", 0);
            // The expected texts are those ZapiszPM writes into harmonogram.dat, nieudane.dat and
            // historia.dat, plus the logo.bmp it puts into grafika.
            Assert.Contains("Wysyłka 2: 18:00", harmonogram);
            Assert.Contains("grafika/logo.bmp", grafiki);
            Assert.Contains("brak połączenia", nieudane);
            Assert.Contains("wysłano 8 dokumentów", historia);
        }

        [Fact]
        public void ForgedDocumentIsMarkedAndSavingRefused()
        {
            okno.Wywolaj("LoadFilesFromDisc", pchr);
            CertyfikatPrzyjety();
            okno.Odpowiedz<oknoPchrSelect>();
            string widok = Widok("btnOffParagonPM");
            string[] linie = widok.Split('\n');
            // The marker sits two lines below the forged document's JPKID line, and exactly one
            // marker may appear.
            int nieZweryfikowany = Array.FindIndex(linie, l => l.Contains("DOKUMENT NIEZWERYFIKOWANY"));
            Assert.Contains("JPKID: 2", linie[nieZweryfikowany - 2]);
            Assert.Single(linie, l => l.Contains("DOKUMENT NIEZWERYFIKOWANY"));

            // Na is used without Czekaj because the refusal is a modal message box inside the
            // click, so it has been recorded before Na returns.
            okno.Na(() => Kontrolka<Button>("btnZapisz").PerformClick());
            Assert.Contains("Błąd podpisu dokumentów w pamięci chronionej" + Environment.NewLine + "Jpkid: 2", okno.Komunikat);

            okno.Komunikaty.Clear();
            okno.Odpowiedz<oknoJpkidVer>(f => OknoGlowne.Kontrolka<TextBox>(f, "txtJpkid").Text = "3");
            okno.Kliknij("btnOffVerifyJpkid");
            string[] sha = okno.Komunikat.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Wyliczone SHA dokumentu:", sha[0]);
            Assert.Equal(sha[1] + sha[2], sha[5] + sha[6]);
            Assert.NotEqual(new string('0', 32), sha[1]);

            okno.Komunikaty.Clear();
            okno.Odpowiedz<oknoJpkidVer>(f => OknoGlowne.Kontrolka<TextBox>(f, "txtJpkid").Text = "2");
            okno.Kliknij("btnOffVerifyJpkid");
            sha = okno.Komunikat.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // For the forged JPKID 2 the same two joined pairs must differ.
            Assert.NotEqual(sha[1] + sha[2], sha[5] + sha[6]);
        }

        [Fact]
        public void OneDayFileIsVerifiedAndShown()
        {
            // Day 1's file, named from the serial number and the four-digit day number as Dzien
            // writes it.
            string json = pchr + "/dziennik/" + PamiecTestowa.Numer + "_0001.json";
            okno.Pliki.Enqueue(json);
            okno.Kliknij("btnOffWizualizeJSONNoVer");
            Assert.Contains("FAKTURA FV/1/2024", okno.Tekst);
            Assert.DoesNotContain("NIEZWERYFIKOWANY", okno.Tekst);

            // Nothing is queued now, so this click must end at the message before any file dialog
            // waits for a path.
            okno.Kliknij("btnOffVerifyJSON");
            Assert.Equal("Nie wczytano Certyfikatu Drukarki", okno.Komunikat);

            CertyfikatPrzyjety();
            okno.Komunikaty.Clear();
            okno.Pliki.Enqueue(json);
            okno.Kliknij("btnOffVerifyJSON");
            Assert.StartsWith("Niepoprawnie zweryfikowano 1/7 znalezionych dokumentów", okno.Komunikat);
            // The failing document's JPKID, 2, is the last line of the message.
            Assert.EndsWith(Environment.NewLine + "2" + Environment.NewLine, okno.Komunikat);

            okno.Pliki.Enqueue(json);
            okno.Kliknij("btnOffWizualizeJSON");
            // With verification on, the same file now marks exactly one document.
            Assert.Single(okno.Tekst.Split('\n'), l => l.Contains("DOKUMENT NIEZWERYFIKOWANY"));
        }

        [Fact]
        public void PrinterCertificateNotFromTheRootsIsRefused()
        {
            // This certificate is the one the tests made themselves, not one issued under the
            // program's roots.
            string plik = pchr + ".cer";
            File.WriteAllBytes(plik, PamiecTestowa.Certyfikat);
            okno.Pliki.Enqueue(plik);
            okno.Kliknij("btnOffLoadCert");
            // Kliknij has waited for the load, so the file can be removed before the asserts.
            File.Delete(plik);
            Assert.Contains("Niezgodne certyfikaty", okno.Komunikat);
            Assert.Equal("", Kontrolka<TextBox>("txtOffCertPath").Text);
            Assert.False(Kontrolka<Button>("btnLoadFilesFromDisc").Enabled);
        }

        [Fact]
        public void MissingSerialNumberOrDayIndexIsReported()
        {
            // Without seryjny.dat the folder is refused and the view buttons stay disabled.
            File.Delete(pchr + "/seryjny.dat");
            okno.Wywolaj("LoadFilesFromDisc", pchr);
            Assert.Equal("Brak pliku seryjny.dat", okno.Komunikat);
            Assert.False(Kontrolka<Button>("btnOffZdarzeniaPM").Enabled);

            File.WriteAllText(pchr + "/seryjny.dat", PamiecTestowa.Numer);
            // Removing the index of every day lets the folder load but leaves the receipt search
            // with nothing to read.
            foreach (string plik in Directory.GetFiles(pchr + "/dziennik", "*.index"))
                File.Delete(plik);
            okno.Komunikaty.Clear();
            okno.Wywolaj("LoadFilesFromDisc", pchr);
            okno.Odpowiedz<oknoPchrSelect>();
            okno.Kliknij("btnOffParagonPM");
            Assert.Equal("Brak wybranego typu dokumentów w podanym zakresie!", okno.Komunikat);
            // The status strip names day 1's index, which could not be read.
            Assert.Equal("Błąd odczytu " + PamiecTestowa.Numer + "_0001.index", Kontrolka<StatusStrip>("statusStrip").Items[0].Text);
        }
    }
}
