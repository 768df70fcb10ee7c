using System;
using System.Text;
using FMStructs;
using FMStructs.Events;
using FMStructs.Extensions;
using FMStructs.Journal;
using Xunit;

namespace MemViewer.Tests
{
    /// <summary>
    /// Lays out a record's bytes at given offsets, little-endian, as the printer writes them.
    /// </summary>
    internal class Rekord
    {
        public readonly byte[] Dane;

        public Rekord(int rozmiar) { Dane = new byte[rozmiar]; }

        public Rekord U8(int o, byte v) { Dane[o] = v; return this; }
        public Rekord U16(int o, ushort v) { BitConverter.GetBytes(v).CopyTo(Dane, o); return this; }
        public Rekord U32(int o, uint v) { BitConverter.GetBytes(v).CopyTo(Dane, o); return this; }
        public Rekord U64(int o, ulong v) { BitConverter.GetBytes(v).CopyTo(Dane, o); return this; }
        public Rekord Txt(int o, string s) { Encoding.GetEncoding(852).GetBytes(s).CopyTo(Dane, o); return this; }
        public T Jako<T>() where T : struct { return FM.Deserialize<T>(Dane); }

        public static uint Czas(DateTime d) { var k = new KTime(0); k.set_date(d); return k.getTime(); }

        /// <summary>
        /// A daily report with receipts in rate A only, and its three marker bytes.
        /// </summary>
        public static NFMDailyRecord Dobowy(ushort nr, DateTime druk, ulong netA, ulong ptuA, uint paragony)
        {
            return DobowyRekord(nr, druk, netA, ptuA, paragony).Jako<NFMDailyRecord>();
        }

        public static Rekord DobowyRekord(ushort nr, DateTime druk, ulong netA, ulong ptuA, uint paragony)
        {
            return new Rekord(1024).U8(0, 0xDD).U8(0xFF, 0xAA).U8(0x1FF, 0x55).U16(2, nr).U32(20, Czas(druk))
                .U32(40, paragony).U64(56, netA).U64(120, ptuA).U64(176, ptuA).U64(184, netA + ptuA);
        }

        public static Rekord Zdarzenie(byte typ, ushort doba, DateTime data)
        {
            return new Rekord(64).U8(0, typ).U16(1, doba).U32(3, Czas(data));
        }
    }

    public class FMStructsTests
    {
        static string S(byte[] b) { return Encoding.GetEncoding(852).GetString(b).Split('\0')[0]; }

        [Fact]
        public void DailyRecordFieldsAtTheirOffsets()
        {
            var b = new Rekord(1024).U8(0, 0xDD).U16(2, 42).U32(4, 3).U32(8, 100).U32(12, 200).U32(16, 300).U32(20, 400)
                .Txt(24, "PLN").U32(28, 2).U32(32, 5).U32(36, 6).U32(40, 7).U32(44, 8).U32(48, 9).U32(52, 10)
                .U64(56, 1000).U64(104, 1006).U64(112, 11).U64(120, 230).U64(176, 299).U64(184, 1299).U64(192, 12)
                .U8(255, 0xAA).U64(256, 2000).U64(312, 13).U64(320, 460).U64(376, 460).U64(384, 2460).U64(392, 14)
                .U64(400, 24).U8(511, 0x55).U8(512, 0xAB).U8(767, 0xCD);
            var d = b.Jako<NFMDailyRecord>();

            Assert.Equal(1024, System.Runtime.InteropServices.Marshal.SizeOf(typeof(NFMDailyRecord)));
            Assert.Equal(new object[] { 42, 3u, 100u, 200u, 300u, 400u, 2u, 5u, 6u, 7u, 8u, 9u, 10u },
                new object[] { (int)d.iNumber, d.iFeatures, d.iDateFirst, d.iDateLast, d.iDateEntry, d.iDatePrint,
                    d.pAssociatedVAT, d.iDBChanges, d.iLTPrintouts, d.iCountR, d.iCountI, d.iCanCountR, d.iCanCountI });
            Assert.Equal("PLN", S(d.aCurrency));
            Assert.Equal(new ulong[] { 1000, 0, 0, 0, 0, 0, 1006 }, d.iNetR100);
            Assert.Equal(new ulong[] { 11, 230, 299, 1299, 12 }, new[] { d.iFreeR100, d.iTaxR100[0], d.iTaxSumR100, d.iGrossSumR100, d.iCanGrossR100 });
            Assert.Equal(new ulong[] { 2000, 13, 460, 460, 2460, 14, 24 }, new[] { d.iNetI100[0], d.iFreeI100, d.iTaxI100[0], d.iTaxSumI100, d.iGrossSumI100, d.iCanGrossI100, d.iGrossFree100 });
            Assert.Equal(256, d.aSign.Length);
            Assert.Equal(0xAB, d.aSign[0]);
            Assert.Equal(0xCD, d.aSign[255]);
        }

        [Fact]
        public void EventAndItsPayloads()
        {
            var e = Rekord.Zdarzenie(1, 7, new DateTime(2021, 3, 4, 5, 6, 7)).Txt(7, "4.01").U32(23, 0x0D0C0B0A)
                .Txt(27, "ABC12345678").Txt(43, "FAB-001").Jako<NFMEventRecord>();
            Assert.Equal(64, System.Runtime.InteropServices.Marshal.SizeOf(typeof(NFMEventRecord)));
            Assert.Equal(1, e.iType);
            Assert.Equal(7, e.iFiscalDay);
            Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), new KTime(e.iDate).Data);

            var f = FM.Deserialize<EVT_Fiscal>(e.aData);
            Assert.Equal("4.01", S(f.aFwVersion));
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D }, f.aFwChecksum);
            Assert.Equal("ABC12345678", S(f.aUniqueNr));
            Assert.Equal("FAB-001", S(f.aFactoryNr));

            var stawki = FM.Deserialize<EVT_VatRates>(new Rekord(57).U16(0, 2300).U16(12, 0xFFFE).Dane);
            Assert.Equal(new ushort[] { 2300, 0, 0, 0, 0, 0, 0xFFFE }, stawki.aRates);
            var waluta = FM.Deserialize<EVT_Currency>(new Rekord(57).Txt(0, "EUR").U32(4, 99).Dane);
            Assert.Equal("EUR", S(waluta.aCurrency));
            Assert.Equal(99u, waluta.iDateFrom);
        }

        [Fact]
        public void ExtensionsKeysAndJournal()
        {
            var ext = new Rekord(1024).U8(0, 3).Txt(1, "Kraków").Txt(65, "30-001").Txt(73, "Długa").Txt(137, "5")
                .Txt(153, "2a").Txt(169, "Kraków 1").Jako<NFMExtension>();
            Assert.Equal(3, ext.iType);
            var adres = FM.Deserialize<EXT_HeaderStreet>(ext.aData);
            Assert.Equal(new[] { "Kraków", "30-001", "Długa", "5", "2a", "Kraków 1" }, new[] {
                S(adres.szLocality), S(adres.szZipCode),
                S(adres.szStreet), S(adres.szHouse),
                S(adres.szUnit), S(adres.szPost) });

            var nazwa = FM.Deserialize<EXT_HeaderName>(new Rekord(1023).Txt(0, "SKLEP\nU Jana").U8(1001, 2).Dane);
            Assert.Equal("SKLEP\nU Jana", S(nazwa.aName));
            Assert.Equal(2, nazwa.aJustify[1]);

            var fisk = FM.Deserialize<EXT_FiscalData>(new Rekord(1023).Txt(0, "5260250274").Txt(16, "K001").Txt(48, "Anna").Dane);
            Assert.Equal("5260250274 K001 Anna", S(fisk.szNip) + " " + S(fisk.szPosId) + " " + S(fisk.szCashierId));

            var klucz = new Rekord(1024).U8(0, 2).U32(1, 270).U8(5, 0x30).U8(274, 0x01).Jako<NFMSpecialKeyExtension>();
            Assert.Equal(new object[] { (byte)2, 270u, (byte)0x30, (byte)0x01 }, new object[] { klucz.iType, klucz.iKeySize, klucz.aKey[0], klucz.aKey[269] });

            var skrot = new Rekord(32).U8(0, 4).U32(1, 12345).U8(31, 0xEE).Jako<NFMJournal>();
            Assert.Equal(new object[] { (byte)4, 12345u, (byte)0xEE }, new object[] { skrot.iType, skrot.iDate, skrot.aDigest[26] });
        }

        [Fact]
        public void TooFewBytesAreRefused()
        {
            Assert.Throws<ArgumentException>(() => FM.Deserialize<NFMEventRecord>(new byte[63]));
        }

        [Fact]
        public void KTimeCountsSecondsFrom2000()
        {
            var k = new KTime(662774400);
            Assert.Equal(new[] { 2021, 1, 1, 0, 0, 0 }, new[] { k.year, k.month, k.day, k.hour, k.minute, k.second });

            Assert.True(k.set_date(new DateTime(2024, 2, 29, 23, 59, 58)));
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 58), new KTime(k.getTime()).Data);

            Assert.False(k.set_date(new DateTime(1999, 12, 31, 23, 59, 59)));
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 58), k.Data);
        }
    }
}
