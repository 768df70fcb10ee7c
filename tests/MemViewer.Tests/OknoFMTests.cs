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
            okno.Kliknij(przycisk);
            return okno.Tekst;
        }

        string ZMenu(string przycisk, int pozycja)
        {
            okno.Kliknij(przycisk);
            okno.Wybierz("cmsRodzajRaportu", pozycja);
            return okno.Tekst;
        }

        [Fact]
        public void FolderFromDiskGivesEveryReport()
        {
            okno.Wywolaj("LoadFilesFromDiscFM", fisk);
            Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnOffZdarzeniaFM").Enabled);

            okno.Odpowiedz<oknoRaportyZdarzen>();
            okno.Odpowiedz<oknoPchrSelect>();
            okno.Odpowiedz<oknoRaportMiesieczny>();
            okno.Odpowiedz<oknoSkroty>();
            Assert.Contains("RAPORT ZDARZEŃ", Raport("btnOffZdarzeniaFM"));
            Assert.Contains("RAPORT FISKALNY DOBOWY", Raport("btnOffDoboweFM"));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY OKRESOWY", Raport("btnOffSumaryczneFM"));
            Assert.Contains("RAPORT FISKALNY OKRESOWY", Raport("btnOffSzczegoloweFM"));
            Assert.Contains("RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", ZMenu("btnOffRozliczeniowyFM", 0));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY OKRESOWY ROZLICZENIOWY", ZMenu("btnOffRozliczeniowyFM", 1));
            Assert.Contains("RAPORT FISKALNY MIESIECZNY", ZMenu("btnOffMiesiecznyFM", 0));
            Assert.Contains("ŁĄCZNY RAPORT FISKALNY MIESIECZNY", ZMenu("btnOffMiesiecznyFM", 1));
            Assert.Contains("SKRÓTY DOKUMENTÓW SPRZEDAŻY", Raport("btnOffSkrotyFM"));
            Assert.Equal("", okno.Komunikat);
        }
    }
}
