using System;
using System.Linq;
using System.Windows.Forms;
using ExtForms;
using ProgramNadzorujacy;
using Xunit;

namespace MemViewer.Tests
{
    public class DialogTests
    {
        static T Kontrolka<T>(Form f, string nazwa) where T : Control
        {
            return (T)f.Controls.Find(nazwa, true)[0];
        }

        // The Zakres of every choice in the range list, in order.
        static string[] Zakresy(Form f, Func<string> zakres)
        {
            var cbo = Kontrolka<ComboBox>(f, "cboZakres");
            return Enumerable.Range(0, cbo.Items.Count).Select(i => { cbo.SelectedIndex = i; return zakres(); }).ToArray();
        }

        [Fact]
        public void RangeChoicesGiveTheZakresTheCallersSwitchOn()
        {
            var dobowe = new oknoPchrSelect();
            Assert.Equal(new[] { "all", "numery", "daty" }, Zakresy(dobowe, () => dobowe.Zakres));
            var paragony = new oknoPchrSelect(true, true);
            Assert.Equal(new[] { "all", "numery", "daty", "jpkid" }, Zakresy(paragony, () => paragony.Zakres));
            paragony.SetForJPKIDOnly();
            Assert.Equal(new[] { "jpkid" }, Zakresy(paragony, () => paragony.Zakres));

            var zdarzeniaFM = new oknoRaportyZdarzen();
            Assert.Equal(new[] { "all", "numery", "daty" }, Zakresy(zdarzeniaFM, () => zdarzeniaFM.Zakres));
            var zdarzeniaPM = new oknoRaportyZdarzen(true);
            Assert.Equal(new[] { "all", "numery", "daty", "jpkid" }, Zakresy(zdarzeniaPM, () => zdarzeniaPM.Zakres));

            var skroty = new oknoSkroty();
            Assert.Equal(new[] { "all", "daty" }, Zakresy(skroty, () => skroty.Zakres));
        }

        [Fact]
        public void EventTypeIsMinusOneForAllElseTheChosenCode()
        {
            var fm = new oknoRaportyZdarzen();
            var typy = Kontrolka<ComboBox>(fm, "cboTyp");
            Assert.Equal(-1, fm.EventType);
            Assert.Equal(30, typy.Items.Count);
            typy.SelectedIndex = 29;
            Assert.Equal(29, fm.EventType);

            // The protected memory offers only the codes SwitchDataBy filters on; 14 is the
            // fiscalisation report the PM caller treats apart.
            var pm = new oknoRaportyZdarzen(true);
            typy = Kontrolka<ComboBox>(pm, "cboTyp");
            Assert.Equal(22, typy.Items.Count);
            typy.SelectedItem = "14 - raport fiskalizacji";
            Assert.Equal(14, pm.EventType);
        }

        [Fact]
        public void DateRangeRunsFromTheStartDayToTheEndOfTheEndDay()
        {
            var f = new oknoPchrSelect();
            Kontrolka<DateTimePicker>(f, "dtpStart").Value = new DateTime(2021, 3, 1, 15, 30, 0);
            Kontrolka<DateTimePicker>(f, "dtpKoniec").Value = new DateTime(2021, 3, 5, 8, 0, 0);
            Assert.Equal(new DateTime(2021, 3, 1), f.DataStart);
            Assert.Equal(new DateTime(2021, 3, 5, 23, 59, 59), f.DataKoniec);
        }

        [Fact]
        public void SearchChoiceGivesTheIndexAndRateSwitchDataByReads()
        {
            var f = new oknoPchrSelect(true, true);
            f.Wyszukiwanie = true;
            Assert.Equal(-1, f.SzukajSelectedIndex);
            Kontrolka<RadioButton>(f, "rbStawka").Checked = true;
            Kontrolka<ComboBox>(f, "cboStawka").SelectedItem = "ND";
            Assert.Equal(0, f.SzukajSelectedIndex);
            Assert.Equal(7, f.SzukajStawkaId);
            Kontrolka<RadioButton>(f, "rbNazwa").Checked = true;
            Assert.Equal(1, f.SzukajSelectedIndex);
            Kontrolka<RadioButton>(f, "rbNIP").Checked = true;
            Assert.Equal(2, f.SzukajSelectedIndex);
        }

        [Fact]
        public void MonthsRunUpToTheDumpTime()
        {
            var f = new oknoRaportMiesieczny("2021-03-15 10:20:00");
            Assert.Equal(new DateTime(2021, 3, 1), f.selectedMonth);
            Assert.Equal(new DateTime(2021, 3, 15, 10, 20, 0), Kontrolka<DateTimePicker>(f, "dtpMiesiac").MaxDate);
        }

        [Fact]
        public void WydrukRefusesBadNumbersOnlyWhenRequired()
        {
            var f = new oknoWydruk();
            Assert.Equal("", f.Sprawdz());

            f.NrRequired = true;
            Assert.Equal("Błędny numer doby", f.Sprawdz());
            Kontrolka<TextBox>(f, "txtNrDoby").Text = "12";
            Assert.Equal("Błędny numer początkowy", f.Sprawdz());
            Kontrolka<TextBox>(f, "txtNrStart").Text = "0";
            Assert.Equal("Błędny numer początkowy", f.Sprawdz());
            Kontrolka<TextBox>(f, "txtNrStart").Text = "5";
            Assert.Equal("", f.Sprawdz());
            Kontrolka<TextBox>(f, "txtNrKoniec").Text = "4";
            Assert.Equal("Błędny numer końcowy", f.Sprawdz());
            Kontrolka<TextBox>(f, "txtNrKoniec").Text = "9";
            Assert.Equal("", f.Sprawdz());

            // A hidden field is not checked.
            f.DobaVisible = false;
            Kontrolka<TextBox>(f, "txtNrDoby").Text = "";
            Assert.Equal("", f.Sprawdz());
        }

        [Fact]
        public void JpkidIsTheNumberAboveZeroElseZero()
        {
            var f = new oknoJpkidVer();
            var pole = Kontrolka<TextBox>(f, "txtJpkid");
            pole.Text = "123456789012";
            Assert.Equal(123456789012L, f.JPKID);
            foreach (string zle in new[] { "", "0", "-5", "12a" })
            {
                pole.Text = zle;
                Assert.Equal(0L, f.JPKID);
            }
        }
    }
}
