/*
 * Checks that fiscal memory record structs are read from raw bytes at the expected offsets, and
 * that KTime converts between its seconds count and DateTime. Rekord builds a zero-filled buffer,
 * its chained writers put integers and code page 852 text at byte offsets, and Jako hands the
 * buffer to FM.Deserialize. Czas turns a DateTime into the stored time value through KTime. Dobowy
 * and Zdarzenie build the daily and event records that the report tests reuse.
 */
using System;
using System.Text;
using FMStructs;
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

        /// <summary>
        /// Each writer returns this, so a record is built as one chain and ended with Jako.
        /// </summary>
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
            // Besides the markers at 0, 0xFF and 0x1FF, fills number (2), print time (20),
            // paragony count (40), rate A net (56), rate A tax (120), tax sum (176) and gross sum
            // (184); gross is net plus tax, so 10000 and 2200 give 12200.
            return new Rekord(1024).U8(0, 0xDD).U8(0xFF, 0xAA).U8(0x1FF, 0x55).U16(2, nr).U32(20, Czas(druk))
                .U32(40, paragony).U64(56, netA).U64(120, ptuA).U64(176, ptuA).U64(184, netA + ptuA);
        }

        public static Rekord Zdarzenie(byte typ, ushort doba, DateTime data)
        {
            // An event record is 64 bytes: type byte at 0, day number at 1, time at 3; the tests
            // write their payload from offset 7 on.
            return new Rekord(64).U8(0, typ).U16(1, doba).U32(3, Czas(data));
        }
    }

    public class FMStructsTests
    {
        /// <summary>
        /// Decodes code page 852 and keeps only what comes before the first NUL, since a fixed-size
        /// text field is zero-padded.
        /// </summary>
        static string S(byte[] b) { return Encoding.GetEncoding(852).GetString(b).Split('\0')[0]; }

        [Fact]
        public void DailyRecordFieldsAtTheirOffsets()
        {
            // Every value differs, so a field read from a wrong offset would fail; the second
            // block of amounts sits 200 bytes after the first (56 to 256, 120 to 320, 176 to 376).
            var b = new Rekord(1024).U8(0, 0xDD).U16(2, 42).U32(4, 3).U32(8, 100).U32(12, 200).U32(16, 300).U32(20, 400)
                .Txt(24, "PLN").U32(28, 2).U32(32, 5).U32(36, 6).U32(40, 7).U32(44, 8).U32(48, 9).U32(52, 10)
                .U64(56, 1000).U64(104, 1006).U64(112, 11).U64(120, 230).U64(176, 299).U64(184, 1299).U64(192, 12)
                .U8(255, 0xAA).U64(256, 2000).U64(312, 13).U64(320, 460).U64(376, 460).U64(384, 2460).U64(392, 14)
                .U64(400, 24).U8(511, 0x55).U8(512, 0xAB).U8(767, 0xCD);
            var d = b.Jako<NFMDailyRecord>();

            Assert.Equal(1024, System.Runtime.InteropServices.Marshal.SizeOf(typeof(NFMDailyRecord)));
            // Boxed values are compared with Equals, so types must match: iNumber is cast to int
            // to meet the int literal 42, the rest are uint.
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
        public void KTimeCountsSecondsFrom2000()
        {
            // 662774400 seconds are 7671 days of 86400 seconds, the 21 years from the start of
            // 2000 with their 6 leap days.
            var k = new KTime(662774400);
            Assert.Equal(new DateTime(2021, 1, 1), k.Data);

            // a date before 2000 is refused and leaves the time as it was
            Assert.False(k.set_date(new DateTime(1999, 12, 31, 23, 59, 59)));
            Assert.Equal(new DateTime(2021, 1, 1), k.Data);
        }
    }
}
