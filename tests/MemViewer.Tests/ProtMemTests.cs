/*
 * Checks that a day file of JPK documents survives the printer's CP852 encoding and that
 * JpkFileObject.RepackJPK turns it into one jpkContent per document. Dokumenty builds each
 * document from a row of Rodzaje, and DzienNaDysku round-trips their joined array through a temp
 * file. The test then deserializes the array, repacks each file object and compares every item
 * with the values its builder put in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ProtMem;
using Xunit;

namespace MemViewer.Tests
{
    public class ProtMemTests
    {
        // kind, its number key, its date key
        static readonly string[][] Rodzaje =
        {
            new[] { "paragon", "nrDok", "zakSprzed" }, new[] { "paragAnul", "nrDok", "zakSprzed" },
            new[] { "faktura", "nrDok", "zakSprzed" }, new[] { "faAnul", "nrDok", "zakSprzed" },
            new[] { "rapDob", "nrRap", "zakRap" }, new[] { "rapFisk", "nrDok", "zakRap" },
            new[] { "wydrNiefisk", "nrDok", "zak" }, new[] { "zdarzenie", "nrRapDob", "dataCzas" },
            new[] { "paragon", "nrDok", "zakSprzed" }
        };

        const string Podmiot = "\"podmiot1\":{\"NIP\":\"1234567890\",\"nrUnik\":\"ABC12345678\"}";

        // One document of each kind, the last an e-receipt; document i has JPKID 101+i, number
        // 11+i, closed at 09:i UTC and 10:i local.
        static List<string> Dokumenty()
        {
            var docs = new List<string>();
            for (int i = 0; i < Rodzaje.Length; i++)
            {
                // D2 keeps the minute two digits wide, so document 7 closes at "09:07".
                string pola = "\"JPKID\":" + (101 + i) + ",\"" + Rodzaje[i][1] + "\":" + (11 + i) + ",\"" + Rodzaje[i][2]
                    + "\":\"2024-03-05T09:" + i.ToString("D2") + ":00Z\",\"dataLocal\":\"2024-03-05T10:" + i.ToString("D2") + ":00\"";
                // Only the first document carries an item, and its name has non-ASCII letters that
                // must survive the CP852 round trip.
                if (i == 0)
                    pola += ",\"pozycja\":[{\"towar\":{\"nazwa\":\"Łódka\",\"idStPTU\":\"A\",\"brutto\":1230}}]";
                // A JSON key starting with a digit, read back later through the _05 property.
                if (i == 7)
                    pola += ",\"typ\":{\"05\":{\"info\":\"Awaria\"}}";
                pola += ",\"podpis\":{\"RSA\":\"0AFF\",\"SHA\":\"00\"}";
                // Indexes 0 to 7 use the JPK wrapper with a content array; index 8 puts the
                // receipt straight under "dokument" with its own header version.
                if (i < 8)
                    docs.Add("{\"JPK\":{\"naglowek\":{\"wersja\":\"JPK_KASA_v2-0\"}," + Podmiot + ",\"content\":[{\"" + Rodzaje[i][0] + "\":{" + pola + "}}]}}");
                else
                    docs.Add("{\"dokument\":{\"naglowek\":{\"wersja\":\"JPK_KASA_PARAGON_v2-0\"}," + Podmiot + ",\"paragon\":{" + pola + "}}}");
            }
            return docs;
        }

        // Writes the day file as the printer does (CP852) and reads it back as the program does.
        static string DzienNaDysku(string tekst)
        {
            string path = Path.GetTempFileName();
            // Reading with the same code page is what brings the letters back; a character missing
            // from CP852 would come back changed.
            File.WriteAllText(path, tekst, Encoding.GetEncoding("CP852"));
            string wynik = File.ReadAllText(path, Encoding.GetEncoding("CP852"));
            File.Delete(path);
            return wynik;
        }

        [Fact]
        public void DayFileGivesOneFilledContentPerDocument()
        {
            string dzien = DzienNaDysku("[" + string.Join(",", Dokumenty()) + "]");

            // SelectMany keeps file order, so item i must come from document i.
            var items = JsonConvert.DeserializeObject<List<JpkFileObject>>(dzien).SelectMany(j => j.RepackJPK()).ToList();

            Assert.Equal(Rodzaje.Length, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // The property named after the kind must be filled on item i; for index 8 that is
                // paragon.
                Assert.NotNull(typeof(jpkContent).GetProperty(Rodzaje[i][0]).GetValue(items[i]));
                Assert.Equal(101 + i, items[i].JPKID);
                Assert.Equal(11 + i, items[i].Numer);
                // DateTime equality compares ticks, so this shows the UTC time stays 09:i and the
                // local time stays 10:i, neither shifted by the reader.
                Assert.Equal(new DateTime(2024, 3, 5, 9, i, 0, DateTimeKind.Utc), items[i].DATA);
                Assert.Equal(new DateTime(2024, 3, 5, 10, i, 0), items[i].DATALOCAL);
            }
            Assert.Equal("Łódka", items[0].paragon.pozycja[0].towar.nazwa);
            Assert.Equal("Awaria", items[7].zdarzenie.typ._05.info);
        }
    }
}
