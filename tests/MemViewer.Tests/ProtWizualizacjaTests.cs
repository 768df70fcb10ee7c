/*
 * Renders JPK content through ProtWizualizacja into a RichTextBox and compares the visible lines,
 * then checks that OperacjeNaLini turns those lines back into printer command strings. Pokaz wraps
 * content elements in a minimal JPK envelope, repacks it and collapses padding, so the expected
 * strings hold only words and amounts. The tests cover a receipt, an invoice, the other document
 * kinds, a document listed as failing its RSA check, and the code, graphic and magnified-line
 * commands.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using ProtMem;
using Xunit;

namespace MemViewer.Tests
{
    public class ProtWizualizacjaTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test starts with an empty box.
        /// </summary>
        readonly RichTextBox box = new RichTextBox();
        readonly ProtWizualizacja pw;

        public ProtWizualizacjaTests()
        {
            // The expected amounts use '.' as the decimal mark, such as 4.50, which depends on
            // this culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // NumerUnikatowy is printed before the JPKID in each document's footer line.
            pw = new ProtWizualizacja(box, true) { NumerUnikatowy = "ABC12345678" };
        }

        // Shows the content elements of one JPK document (JSON with ' quotes); returns the lines
        // with their padding collapsed.
        string[] Pokaz(string content)
        {
            // Json.NET accepts single-quoted JSON, so the tests can write content without
            // escaping.
            var jpk = JsonConvert.DeserializeObject<JpkFileObject>("{'JPK':{'content':[" + content + "]}}");
            pw.Content(jpk.RepackJPK().ToList());
            // Lines are never wider than 64 characters, the width of the separator rows.
            Assert.All(box.Lines, l => Assert.True(l.Length <= 64));
            // Collapsing runs of spaces lets the tests ignore column alignment; a padded item row
            // reads "Chleb 2szt x4.50 9.00 B".
            return box.Lines.Select(l => Regex.Replace(l.Trim(), " +", " ")).ToArray();
        }

        [Fact]
        public void ReceiptShowsItemsVatTotalPaymentsAndCodes()
        {
            // Amounts are in hundredths: cena 450 shows as 4.50, rate 2300 as 23.00% and the
            // discount -100 as -1.00. The payment marked reszta shows as "Reszta 3.01", and the
            // graphic name loses its .bmp under the printer's graphics path.
            string[] lines = Pokaz("{'paragon':{'JPKID':501,'nrDok':42,'grafikaWNaglowku':'logo.bmp','zakSprzed':'2024-03-05T09:00:00Z',"
                + "'dataLocal':'2024-03-05T10:00:00','pozycja':[{'towar':{'nazwa':'Chleb','ilosc':'2','jm':'szt','cena':450,'brutto':900,"
                + "'idStPTU':'B','rabat':{'nazwa':'Rabat','wart':-100}}},{'towar':{'nazwa':'Piwo','ilosc':'1','jm':'szt','cena':399,"
                + "'brutto':399,'idStPTU':'A'}}],'stPTU':[{'id':'A','wart':2300},{'id':'B','wart':800}],'podsum':{'sumaNetto':"
                + "[{'idStPTU':'A','brutto':399,'vat':75},{'idStPTU':'B','brutto':800,'vat':59}],'sumaPod':134,'sumaBrutto':1199,"
                + "'waluta':'PLN'},'platnosc':[{'forma':'Gotówka','wart':1500},{'reszta':true,'forma':'Gotówka','wart':301}],"
                + "'stopka':{'tekst':'Dziękujemy','kodKreskowy':'5901234123457'},'kodLoteryjny':'AB12CD34','nrKasy':'K1','kasjer':'Jan'}}");

            // The cashier line shows dataLocal 10:00, not the 09:00 UTC close. A full '=' row and
            // an empty line end the document.
            Assert.Equal(new[]
            {
                "/pmUposDir/pchr/grafika/logo", "2024-03-05 nr wydr. 42", "PARAGON FISKALNY",
                "Chleb 2szt x4.50 9.00 B", "Rabat -1.00", "Piwo 1szt x3.99 3.99 A", new string('-', 64),
                "Sprzedaż opodatkowana A 3.99", "Kwota PTU A 23.00% 0.75", "Sprzedaż opodatkowana B 8.00",
                "Kwota PTU B 8.00% 0.59", "Suma PTU 1.34", "SUMA PLN 11.99", "Gotówka 15.00", "Reszta 3.01",
                "Dziękujemy", "Kod kreskowy: 5901234123457", "Kod Loteryjny: AB12CD34", "Kasa K1 Jan 2024-03-05 10:00",
                "ABC12345678 JPKID: 501", new string('=', 64), ""
            }, lines);
            // No JPKIDs were listed as failing, so the flag stays false.
            Assert.False(pw.enounteredRSAError);
        }

        [Fact]
        public void InvoiceShowsBuyerVatAndTotalInWordsInItsCurrency()
        {
            // Here stPTU, sumaNetto and towar are single objects, not arrays, and waluta EUR sets
            // both the payable line and the currency words: 12300 hundredths gives 123.00 and "sto
            // dwadzieścia trzy euro / zero centów".
            string[] lines = Pokaz("{'faktura':{'JPKID':502,'nrDok':43,'nrFaPC':'FV/1/2024','nabywca':{'nazwaNab':'Firma Sp. z o.o.',"
                + "'adresNab':'ul. Długa 1, 00-001 Warszawa','NIP':'5260001234'},'towar':{'nazwa':'Usługa','ilosc':'1','jm':'h',"
                + "'cenaBrutto':12300,'brutto':12300,'netto':10000,'vat':2300,'idStPTU':'A'},'stPTU':{'id':'A','wart':2300},"
                + "'podsum':{'sumaNetto':{'idStPTU':'A','netto':10000,'vat':2300},'sumaPod':2300,'sumaBrutto':12300},'waluta':'EUR'}}");

            Assert.Equal(new[] { "FAKTURA FV/1/2024", "Nabywca:", "Firma Sp. z o.o.", "ul. Długa 1, 00-001 Warszawa", "NIP: 5260001234" },
                lines.Skip(1).Take(5));
            Assert.Contains("Usługa 1h x123.00 123.00 A", lines);
            Assert.Contains("PTU A 23.00% netto 100.00 VAT 23.00", lines);
            Assert.Contains("DO ZAPŁATY EUR 123.00", lines);
            Assert.Contains("Słownie: sto dwadzieścia trzy euro / zero centów", lines);
        }

        /// <summary>
        /// Each case gives a content element, its title line and one data line. The eDoc fields
        /// turn a receipt into an e-receipt. katKasy is joined with ", ". The HTML in tekst is
        /// reduced to text. The zdarzenie type key and the changed-address fields appear as "name:
        /// value".
        /// </summary>
        [Theory]
        [InlineData("{'paragon':{'JPKID':505,'eDocClientId':'jan@example.pl','eDocClientIdType':'email','eDocRepoNo':'R-1',"
            + "'podsum':{'sumaBrutto':100,'waluta':'PLN'}}}", "E-PARAGON FISKALNY", "Klient email jan@example.pl")]
        [InlineData("{'rapDob':{'JPKID':506,'nrRap':7,'sprzedPar':{'wartWgPTU':{'idStPTU':'A','netto':1000,'vat':230},'sumaPod':230,"
            + "'sumaBrutto':1230},'podatekNal':230,'sprzedBrutto':1230,'waluta':'PLN'}}", "RAPORT DOBOWY FISKALNY", "PTU A netto 10.00 VAT 2.30")]
        [InlineData("{'rapFisk':{'JPKID':507,'model':'M88','katKasy':['A','B']}}", "RAPORT FISKALIZACJI", "Kategoria kasy A, B")]
        [InlineData("{'wydrNiefisk':{'JPKID':508,'zawart':{'tekst':['<p style=\"text-align:center\">Bon</p>',"
            + "'<p><b style=\"text-align:right\">Stopka</b></p>'],'kodGraficzny':'QR1'}}}",
            "NIEFISKALNY", "Kod graficzny: QR1")]
        [InlineData("{'zdarzenie':{'JPKID':509,'nrRapDob':7,'typ':{'18':{'info':'Zmiana adresu','adresZm':{'ulica':'Polna'}}}}}",
            "ZDARZENIE 18", "ulica: Polna")]
        public void EachOtherKindShowsItsTitleAndData(string content, string tytul, string linia)
        {
            string[] lines = Pokaz(content);

            Assert.Contains(tytul, lines);
            Assert.Contains(linia, lines);
            // Every case has a JPKID from 505 to 509, so the footer prefix is enough.
            Assert.Contains(lines, l => l.StartsWith("ABC12345678 JPKID: 50"));
        }

        [Fact]
        public void FailedDocumentIsMarkedRedAndSetsTheFlag()
        {
            // Only 601 is listed; 602 is the control.
            pw.JpkidFailedRSACheck = new System.Collections.Generic.List<long> { 601 };

            string[] lines = Pokaz("{'wydrNiefisk':{'JPKID':601}},{'wydrNiefisk':{'JPKID':602}}");

            Assert.True(pw.enounteredRSAError);
            // The marker sits two lines after the failed document's footer, and appears once, so
            // 602 gets none.
            Assert.Equal(System.Array.IndexOf(lines, "ABC12345678 JPKID: 601") + 2, System.Array.IndexOf(lines, "DOKUMENT NIEZWERYFIKOWANY"));
            Assert.Single(lines, "DOKUMENT NIEZWERYFIKOWANY");
            // The failed document's title is drawn in dark red, while the later one keeps its
            // normal colour.
            box.Select(box.Text.IndexOf("NIEFISKALNY"), 1);
            Assert.Equal(Color.DarkRed, box.SelectionColor);
            box.Select(box.Text.LastIndexOf("NIEFISKALNY"), 1);
            Assert.NotEqual(Color.DarkRed, box.SelectionColor);
        }

        [Fact]
        public void CodeAndGraphicLinesTurnBackIntoThePrinterCommandValues()
        {
            // The barcode value has a space, which the printer lines write as '~'.
            Pokaz("{'wydrNiefisk':{'JPKID':701,'grafikaWNaglowku':'logo.bmp','zawart':{'kodKreskowy':'590 123'}}}");

            var printer = new OperacjeNaLini(box).ConvertRichTextBoxToPrinterLines();

            // as printNewEJ reads them: the code after ": ", the graphic path from the first '/'
            string kod = printer.Single(l => l.Contains("Kod~kreskowy:"));
            // The code is read as everything two characters past the first ':', so the
            // "Kod~kreskowy:" label must keep a single colon before it.
            Assert.Equal("590~123", kod.Substring(kod.IndexOf(':') + 2).Trim());
            string grafika = printer.Single(l => l.Contains("pmUpos"));
            // The line keeps the path from its first '/', and the extension dropped on screen is
            // added back.
            Assert.Equal("/pmUposDir/pchr/grafika/logo.bmp", grafika.Substring(grafika.IndexOf('/')).Trim() + ".bmp");

            // a magnified row ends back at the normal size, as the next row starts from it
            box.Clear();
            var op = new OperacjeNaLini(box);
            // A bold line at size 24 gives the \B1\M2 prefix, and its \B0\M1 suffix returns to
            // normal, so "maly" needs no prefix of its own.
            op.Line("DUZY", true, 24f);
            op.Line("maly");
            Assert.Equal(new[] { "\\B1\\M2DUZY\\B0\\M1", "maly" }, op.ConvertRichTextBoxToPrinterLines().Take(2));
        }
    }
}
