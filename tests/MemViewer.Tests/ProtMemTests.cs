using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
                string pola = "\"JPKID\":" + (101 + i) + ",\"" + Rodzaje[i][1] + "\":" + (11 + i) + ",\"" + Rodzaje[i][2]
                    + "\":\"2024-03-05T09:" + i.ToString("D2") + ":00Z\",\"dataLocal\":\"2024-03-05T10:" + i.ToString("D2") + ":00\"";
                if (i == 0)
                    pola += ",\"pozycja\":[{\"towar\":{\"nazwa\":\"Łódka\",\"idStPTU\":\"A\",\"brutto\":1230}}]";
                if (i == 7)
                    pola += ",\"typ\":{\"05\":{\"info\":\"Awaria\"}}";
                pola += ",\"podpis\":{\"RSA\":\"0AFF\",\"SHA\":\"00\"}";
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
            File.WriteAllText(path, tekst, Encoding.GetEncoding("CP852"));
            string wynik = File.ReadAllText(path, Encoding.GetEncoding("CP852"));
            File.Delete(path);
            return wynik;
        }

        [Fact]
        public void DayFileGivesOneFilledContentPerDocument()
        {
            string dzien = DzienNaDysku("[" + string.Join(",", Dokumenty()) + "]");

            var items = JsonConvert.DeserializeObject<List<JpkFileObject>>(dzien).SelectMany(j => j.RepackJPK()).ToList();

            Assert.Equal(Rodzaje.Length, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                Assert.NotNull(typeof(jpkContent).GetProperty(Rodzaje[i][0]).GetValue(items[i]));
                Assert.Equal(101 + i, items[i].JPKID);
                Assert.Equal(11 + i, items[i].Numer);
                Assert.Equal(new DateTime(2024, 3, 5, 9, i, 0, DateTimeKind.Utc), items[i].DATA);
                Assert.Equal(new DateTime(2024, 3, 5, 10, i, 0), items[i].DATALOCAL);
            }
            Assert.Equal("Łódka", items[0].paragon.pozycja[0].towar.nazwa);
            Assert.Equal("Awaria", items[7].zdarzenie.typ._05.info);
        }

        [Fact]
        public void IndexCutsOutEachDocumentForTheSignatureCheck()
        {
            List<string> docs = Dokumenty();
            string dzien = "[" + string.Join(",", docs) + "]";
            var index = new StringBuilder("[");
            for (int i = 0; i < docs.Count; i++)
            {
                int beg = dzien.IndexOf(docs[i]);
                index.Append((i > 0 ? "," : "") + "{\"Dokument\":{\"JPKID\":" + (101 + i) + ",\"type\":" + (i < 8 ? i + 1 : 1)
                    + ",\"beg_pos\":" + beg + ",\"end_pos\":" + (beg + docs[i].Length) + ",\"time\":" + (1709629200 + i * 60) + "}}");
            }
            dzien = DzienNaDysku(dzien);

            var indeksy = JsonConvert.DeserializeObject<List<JsonIndexFile>>(index.Append("]").ToString());

            Assert.Equal(docs.Count, indeksy.Count);
            Assert.Equal((int)JsonIndexType.NEJ_DFI_TYPE_EVENT, indeksy[7].Dokument.type);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 1, 0, DateTimeKind.Utc), indeksy[1].Dokument.GetDateTime);
            foreach (JsonIndexFile jif in indeksy.Take(7))
            {
                string doc = dzien.Remove(jif.Dokument.end_pos).Remove(0, jif.Dokument.beg_pos);
                Assert.Equal(jif.Dokument.JPKID, (long)JObject.Parse(doc).SelectToken("JPK.content[0].*.JPKID"));
                Assert.True(JsonShaCalculator.SetJson(doc));
                Assert.False(JsonShaCalculator.IsSkip());
                Assert.NotNull(JsonShaCalculator.GetSHA256());
                Assert.Equal(new byte[] { 0x0A, 0xFF }, JsonShaCalculator.GetJsonRSA());
            }
        }

        [Fact]
        public void ListingEntryAndLocalFileAreClassifiedAlike()
        {
            string[] wpisy =
            {
                "d/pmUposDir/pchr", "d/pmUposDir/pchr/dziennik", "f/pmUposDir/pchr/dziennik/ABC12345678_0007.json",
                "f/pmUposDir/pchr/dziennik/ABC12345678_0007.index", "f/pmUposDir/pchr/dziennik/globalindex.json",
                "f/pmUposDir/pchr/seryjny.dat", "f/pmUposDir/pchr/daneini/harmonogram.dat", "f/pmUposDir/pchr/grafika/logo 1.bmp",
                "f/pmUposDir/pchr/certs/c1.pem", "f/pmUposDir/pchr/cloud/ABC12345678_0007.json", "f/pmUposDir/sys/x.dat"
            };
            Func<SDFile, string> opis = f => string.Join(";", f.IsDirectory, f.IsFile, f.IsIndex, f.IsJson, f.IsGraphic,
                f.IsCerts, f.IsCloud, f.IsAllowed, f.FiscalDay, f.LocalName, f.AsciiLength);
            var online = wpisy.Select(w => new SDFile(w, "1234", "2024-03-05 10:00:00")).ToList();
            var offline = wpisy.Select(w => new SDFile(w, 1234, DateTime.Now)).ToList();

            Assert.Equal(online.Select(opis), offline.Select(opis));
            Assert.Equal(new[] { "True;False;False;False;False;False;False;True;0;pchr;1234",
                "True;False;False;False;False;False;False;True;0;dziennik;1234",
                "False;True;False;True;False;False;False;True;7;ABC12345678_0007.json;1234",
                "False;True;True;False;False;False;False;True;7;ABC12345678_0007.index;1234",
                "False;True;False;True;False;False;False;True;0;globalindex.json;1234",
                "False;True;False;False;False;False;False;True;0;seryjny.dat;1234",
                "False;True;False;False;False;False;False;True;0;harmonogram.dat;1234",
                "False;True;False;False;True;False;False;True;0;logo 1.bmp;1234",
                "False;True;False;False;False;True;False;True;0;c1.pem;1234",
                "False;True;False;False;False;False;True;True;0;ABC12345678_0007.json;1234",
                "False;True;False;False;False;False;False;False;0;x.dat;1234" }, online.Select(opis));
            Assert.Equal("", online[0].LocalPath);
            Assert.Equal("/dziennik/ABC12345678_0007.json", offline[2].LocalPath);
            Assert.Equal("ESC MFB LeB /pmUposDir/pchr/grafika/logo~1.bmp ESC MFE", online[7].DownloadCommand);
            Assert.All(offline, f => Assert.True(f.IsLoaded));
            Assert.DoesNotContain(online, f => f.IsLoaded);
        }
    }
}
