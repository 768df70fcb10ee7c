/*
 * Checks the print dialog's number validation: Sprawdz returns an empty string when the fields
 * pass and otherwise the message for the first failing field, checking the day number, then the
 * start number, then the end number, and only while NrRequired is set.
 */
using System.Windows.Forms;
using ProgramNadzorujacy;
using Xunit;

namespace MemViewer.Tests
{
    public class DialogTests
    {
        [Fact]
        public void WydrukRefusesBadNumbersOnlyWhenRequired()
        {
            var f = new oknoWydruk();
            Assert.Equal("", f.Sprawdz());

            f.NrRequired = true;
            Assert.Equal("Błędny numer doby", f.Sprawdz());
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrDoby").Text = "12";
            Assert.Equal("Błędny numer początkowy", f.Sprawdz());
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrStart").Text = "0";
            // Zero is refused like an empty start number; with start 5 an empty end number passes,
            // while an end of 4, below the start, fails.
            Assert.Equal("Błędny numer początkowy", f.Sprawdz());
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrStart").Text = "5";
            Assert.Equal("", f.Sprawdz());
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrKoniec").Text = "4";
            Assert.Equal("Błędny numer końcowy", f.Sprawdz());
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrKoniec").Text = "9";
            Assert.Equal("", f.Sprawdz());

            // A hidden field is not checked.
            f.DobaVisible = false;
            OknoGlowne.Kontrolka<TextBox>(f, "txtNrDoby").Text = "";
            Assert.Equal("", f.Sprawdz());
        }
    }
}
