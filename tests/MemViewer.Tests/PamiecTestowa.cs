/*
 * Writes to disk the memory files a test printer would hold, in the layouts the program reads.
 * ZapiszFM builds the five fiscal memory areas and, when given a dump time, a printerId.bin whose
 * checksum covers them. ZapiszPM writes the pchr tree, where Dzien signs every document with the
 * shared RSA key and records its character range in a day index. Drukarka combines both with the
 * certificate and a settings file. Key and certificate are made once per test run, so every
 * signature written here checks against Certyfikat.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DamienG.Security.Cryptography;

namespace MemViewer.Tests
{
    /// <summary>
    /// One printer's memories as the printer keeps them: the five fiscal memory areas with
    /// printerId.bin, and the SD card's pchr tree of signed day files, indexes and data files.
    /// </summary>
    internal static class PamiecTestowa
    {
        public const string Numer = "ABC12345678";
        /// <summary>
        /// A fresh 2048-bit key is made each run, so signatures written here are valid only against
        /// this run's Certyfikat.
        /// </summary>
        public static readonly RSACryptoServiceProvider Klucz = new RSACryptoServiceProvider(2048);
        /// <summary>
        /// The certificate is built around Klucz, which ties the signatures Dzien writes to it.
        /// </summary>
        public static readonly byte[] Certyfikat = CertificatesTests.TestCertificate(Klucz, "Drukarka testowa");
        /// <summary>
        /// Code page 852 is single-byte, so a character offset into a day file is also its byte
        /// offset.
        /// </summary>
        static readonly Encoding CP852 = Encoding.GetEncoding(852);

        /// <summary>
        /// The order matches the list in ZapiszFM, which is written out by position.
        /// </summary>
        public static readonly string[] Obszary = { "daily.bin", "events.bin", "extensions.bin", "ejEntry.bin", "keyData.bin" };

        /// <summary>The area files; with printerId.bin when a dump time is given.</summary>
        public static void ZapiszFM(string folder, string czasZrzutu = null, string wersja = "4.01")
        {
            Directory.CreateDirectory(folder);
            // The areas are three daily records for days 1 to 3, three events, three 1024-byte
            // extension records, four 32-byte ejEntry records for days 1 to 4 at noon, and an
            // empty 1024-byte keyData.
            var pliki = new List<byte[]>
            {
                Zlacz(Rekord.DobowyRekord(1, new DateTime(2021, 1, 1, 22, 0, 0), 10000, 2200, 3).Dane,
                    Rekord.DobowyRekord(2, new DateTime(2021, 1, 2, 22, 0, 0), 20000, 4600, 4).Dane,
                    Rekord.DobowyRekord(3, new DateTime(2021, 1, 3, 19, 0, 0), 1000, 230, 1).Dane),
                Zlacz(Rekord.Zdarzenie(1, 1, new DateTime(2021, 1, 1, 8, 0, 0)).Txt(7, wersja)
                        .U32(23, 0x0D0C0B0A).Txt(27, Numer).Txt(43, "FAB-001").Dane,
                    Rekord.Zdarzenie(7, 1, new DateTime(2021, 1, 1, 8, 1, 0)).U16(7, 2300).U16(9, 800).Dane,
                    Rekord.Zdarzenie(16, 3, new DateTime(2021, 1, 3, 20, 0, 0)).Dane),
                Zlacz(new Rekord(1024).U8(0, 2).Txt(1, "SKLEP\nU JANA").U8(1001, 1).U8(1002, 2).Dane,
                    new Rekord(1024).U8(0, 3).Txt(1, "Kraków").Txt(65, "30-001").Txt(73, "Długa").Txt(137, "5").Txt(169, "Kraków").Dane,
                    new Rekord(1024).U8(0, 1).Txt(1, "5260250274").Txt(17, "0001").Txt(49, "KASJER 1").Dane),
                Zlacz(Enumerable.Range(1, 4).Select(t => new Rekord(32).U8(0, (byte)t).U32(1, Rekord.Czas(new DateTime(2021, 1, t, 12, 0, 0))).Dane).ToArray()),
                new byte[1024]
            };
            for (int i = 0; i < Obszary.Length; i++)
                File.WriteAllBytes(Path.Combine(folder, Obszary[i]), pliki[i]);
            if (czasZrzutu != null)
            {
                // The CRC-32 runs over all five areas joined in Obszary order, exactly the bytes
                // written above.
                byte[] crc = new Crc32().ComputeHash(pliki.SelectMany(p => p).ToArray());
                // The hash bytes are reversed before BitConverter reads them as an Int32. X2 gives
                // at least two hex digits with no padding to eight, so a CRC of 0x0000ABCD is
                // written as ABCD.
                File.WriteAllText(Path.Combine(folder, "printerId.bin"), Numer + ";" + czasZrzutu + ";MODEL-1;"
                    + BitConverter.ToInt32(crc.Reverse().ToArray(), 0).ToString("X2"));
            }
        }

        static byte[] Zlacz(params byte[][] rekordy)
        {
            // Records are joined in the order given, with nothing between them.
            return rekordy.SelectMany(r => r).ToArray();
        }

        // kind, JPKID, index type, fields; day 1 holds one document of each kind (the
        // fiscalisation report listed as a receipt, as the program looks for it), day 2 one receipt.
        static readonly object[][] Dzien1 =
        {
            new object[] { "rapFisk", 1, 1, "\"nrDok\":1,\"zakRap\":\"2024-03-05T08:00:00Z\",\"model\":\"MODEL-1\",\"katKasy\":[\"A\"]" },
            new object[] { "paragon", 2, 1, "\"nrDok\":2,\"zakSprzed\":\"2024-03-05T09:00:00Z\",\"dataLocal\":\"2024-03-05T10:00:00\","
                + "\"grafikaWNaglowku\":\"logo.bmp\",\"pozycja\":[{\"towar\":{\"nazwa\":\"Chleb\",\"ilosc\":\"2\",\"jm\":\"szt\",\"cena\":450,"
                + "\"brutto\":900,\"idStPTU\":\"B\"}}],\"podsum\":{\"sumaBrutto\":900,\"waluta\":\"PLN\"},\"stopka\":{\"kodKreskowy\":\"5901234123457\"}" },
            new object[] { "faktura", 3, 3, "\"nrDok\":3,\"nrFaPC\":\"FV/1/2024\",\"zakSprzed\":\"2024-03-05T11:00:00Z\",\"nabywca\":{\"nazwaNab\":\"Firma\","
                + "\"adresNab\":\"Warszawa\",\"NIP\":\"5260001234\"},\"towar\":{\"nazwa\":\"Usługa\",\"ilosc\":\"1\",\"jm\":\"h\",\"brutto\":12300,"
                + "\"idStPTU\":\"A\"},\"podsum\":{\"sumaBrutto\":12300},\"waluta\":\"PLN\"" },
            new object[] { "paragAnul", 4, 2, "\"nrDok\":4,\"zakSprzed\":\"2024-03-05T12:00:00Z\",\"pozycja\":{\"towar\":{\"nazwa\":\"Mleko\",\"ilosc\":\"1\","
                + "\"jm\":\"l\",\"cena\":350,\"brutto\":350,\"idStPTU\":\"C\"}},\"podsum\":{\"sumaBrutto\":350,\"waluta\":\"PLN\"}" },
            new object[] { "faAnul", 5, 4, "\"nrDok\":5,\"nrFaPC\":\"FV/2/2024\",\"zakSprzed\":\"2024-03-05T13:00:00Z\",\"nabywca\":{\"nazwaNab\":\"X\","
                + "\"adresNab\":\"Y\",\"NIP\":\"1\"},\"podsum\":{\"sumaBrutto\":500}" },
            new object[] { "wydrNiefisk", 6, 7, "\"nrDok\":6,\"zak\":\"2024-03-05T14:00:00Z\",\"zawart\":{\"tekst\":\"Bon\"}" },
            new object[] { "zdarzenie", 7, 8, "\"nrRapDob\":1,\"dataCzas\":\"2024-03-05T15:00:00Z\",\"typ\":{\"05\":{\"info\":\"Awaria\"}}" },
            new object[] { "rapDob", 8, 5, "\"nrRap\":1,\"zakRap\":\"2024-03-05T20:00:00Z\",\"podatekNal\":230,\"sprzedBrutto\":1230,\"waluta\":\"PLN\"" }
        };

        static readonly object[][] Dzien2 =
        {
            new object[] { "paragon", 9, 1, "\"nrDok\":9,\"zakSprzed\":\"2024-03-06T09:00:00Z\",\"pozycja\":[{\"towar\":{\"nazwa\":\"Kawa\",\"ilosc\":\"1\","
                + "\"jm\":\"szt\",\"cena\":1500,\"brutto\":1500,\"idStPTU\":\"A\"}}],\"podsum\":{\"sumaBrutto\":1500,\"waluta\":\"PLN\"}" }
        };

        /// <summary>The pchr tree; the document whose JPKID is podrobiony is changed after signing.</summary>
        public static void ZapiszPM(string pchr, long podrobiony = 0)
        {
            Directory.CreateDirectory(pchr + "/dziennik");
            Directory.CreateDirectory(pchr + "/daneini");
            Directory.CreateDirectory(pchr + "/grafika");
            File.WriteAllText(pchr + "/seryjny.dat", Numer);
            // podrobiony is passed to both days, so a JPKID in either day can be forged.
            Dzien(pchr, 1, Dzien1, podrobiony);
            Dzien(pchr, 2, Dzien2, podrobiony);
            // The global index covers only day 1, JPKIDs 1 to 8, so day 2 can only be found
            // through its own index.
            File.WriteAllText(pchr + "/dziennik/globalindex.json", "[{\"Doba\":{\"DayNo\":1,\"JPKIDFrom\":1,\"JPKIDTo\":8,"
                + "\"DateFrom\":\"2024-03-05T08:00:00Z\",\"DateTo\":\"2024-03-05T20:00:00Z\"}}]");
            File.WriteAllText(pchr + "/daneini/harmonogram.dat", "Wysyłka 1: 06:00\nWysyłka 2: 18:00\n");
            File.WriteAllText(pchr + "/daneini/nieudane.dat", "2024-03-05 18:00;JPKID 7;brak połączenia\n");
            File.WriteAllText(pchr + "/daneini/historia.dat", "2024-03-05 06:00 wysłano 8 dokumentów\n");
            // The 8 by 8 bitmap is the logo.bmp that the day 1 receipt names in grafikaWNaglowku.
            using (var logo = new Bitmap(8, 8))
                logo.Save(pchr + "/grafika/logo.bmp", ImageFormat.Bmp);
        }

        static void Dzien(string pchr, int doba, object[][] dokumenty, long podrobiony)
        {
            var json = new StringBuilder("[");
            var indeks = new List<string>();
            foreach (object[] d in dokumenty)
            {
                string pola = "\"JPKID\":" + d[1] + "," + d[3];
                string niepodpisany = Element((string)d[0], pola);
                // The signature covers the SHA-256 of the CP852 bytes of the element without
                // podpis. RSACryptoServiceProvider.SignHash uses PKCS#1 v1.5, and the result is
                // written as uppercase hex.
                string rsa = string.Concat(Klucz.SignHash(SHA256.Create().ComputeHash(CP852.GetBytes(niepodpisany)),
                    CryptoConfig.MapNameToOID("SHA256")).Select(b => b.ToString("X2")));
                // Forging after signing puts a 1 in front of the nrDok value, so nrDok 2 becomes
                // 12 and the stored element no longer matches its signature.
                if ((int)d[1] == podrobiony)
                    pola = pola.Replace("\"nrDok\":", "\"nrDok\":1");
                // A length above 1 means an element already follows the opening bracket.
                if (json.Length > 1)
                    json.Append(",");
                // poczatek is taken after the comma, so beg_pos points at the element's opening
                // brace, and a day's first element starts at 1.
                int poczatek = json.Length;
                json.Append(Element((string)d[0], pola + ",\"podpis\":{\"RSA\":\"" + rsa + "\",\"SHA\":\"\"}"));
                // end_pos is one past the element's last character. time adds 86400 per day after
                // the first and 60 per JPKID, so JPKID 9 on day 2 gets 1709629200 + 86400 + 540.
                indeks.Add("{\"Dokument\":{\"JPKID\":" + d[1] + ",\"type\":" + d[2] + ",\"beg_pos\":" + poczatek + ",\"end_pos\":"
                    + json.Length + ",\"time\":" + (1709629200 + 86400 * (doba - 1) + 60 * (int)d[1]) + "}}");
            }
            json.Append("]");
            // D4 pads the day number, so day 1 becomes ABC12345678_0001.
            string nazwa = pchr + "/dziennik/" + Numer + "_" + doba.ToString("D4");
            // The day file is written in CP852 to match the signed bytes, while the index goes out
            // in WriteAllText's default UTF-8.
            File.WriteAllText(nazwa + ".json", json.ToString(), CP852);
            File.WriteAllText(nazwa + ".index", "[" + string.Join(",", indeks) + "]");
        }

        static string Element(string rodzaj, string pola)
        {
            // Each document gets its own JPK envelope with a fixed header and subject, and a
            // content array holding one object keyed by its kind.
            return "{\"JPK\":{\"naglowek\":{\"wersja\":\"JPK_KASA_v1-0\"},\"podmiot1\":{\"NIP\":\"5260250274\",\"nrUnik\":\"" + Numer
                + "\"},\"content\":[{\"" + rodzaj + "\":{" + pola + "}}]}}";
        }

        /// <summary>What the printer stand-in plays: both memories, its certificate and its settings.</summary>
        public static string Drukarka()
        {
            // The folder is left in place for the caller, since nothing here deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "drukarka" + Guid.NewGuid().ToString("N"));
            // No dump time is given, so this folder gets no printerId.bin.
            ZapiszFM(folder);
            // The pchr tree under this folder has no forged document.
            ZapiszPM(folder + "/pchr");
            File.WriteAllBytes(folder + "/certyfikat.der", Certyfikat);
            File.WriteAllText(folder + "/drukarka.txt", "wersja=MODEL-1;PL;01;4.01\nnumer=" + Numer + "\nstrona=16\nkasa=0001\nkasjer=KASJER 1\netykieta=0001\n");
            return folder;
        }
    }
}
