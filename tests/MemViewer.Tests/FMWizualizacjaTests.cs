/*
 * Checks the text reports FMWizualizacja writes into a RichTextBox by looking for whole 64-column
 * lines in box.Lines. The constructor resets the static header data shared by all instances, then
 * builds four events: a fiscalization with firmware, checksum and serial payload, two rate changes
 * and an end of fiscal mode. Dobowe adds three daily reports placed around the second rate change.
 * S and W rebuild the expected centered and left-right lines, so any change of column layout fails
 * a test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using FMStructs;
using FMStructs.Events;
using FMStructs.Journal;
using Xunit;

namespace MemViewer.Tests
{
    public class FMWizualizacjaTests
    {
        readonly RichTextBox box = new RichTextBox();
        readonly FMWizualizacja wiz;
        readonly List<NFMEventRecord> zdarzenia;

        public FMWizualizacjaTests()
        {
            wiz = new FMWizualizacja(box) { NumerUnikatowy = "ABC12345678", TypDrukarki = "MODEL-X" };
            // NaglowekData is static, so the name list is cleared before refilling; lines added by
            // earlier tests would otherwise stay.
            var n = FMWizualizacja.NaglowekData.Nazwa;
            n.Clear();
            n.Add(new FMWizualizacja.NaglowekData.LiniaNazwy { linia = "SKLEP", format = 1 });
            n.Add(new FMWizualizacja.NaglowekData.LiniaNazwy { linia = "U JANA", format = 2 });
            FMWizualizacja.NaglowekData.ulica = "Długa";
            FMWizualizacja.NaglowekData.nrBudynku = "5";
            FMWizualizacja.NaglowekData.nrLokalu = "";
            FMWizualizacja.NaglowekData.kodPocztowy = "30-001";
            FMWizualizacja.NaglowekData.miejscowosc = FMWizualizacja.NaglowekData.poczta = "Kraków";
            FMWizualizacja.NaglowekData.NIP = "5260250274";
            FMWizualizacja.NaglowekData.set = true;

            // Rate changes hold one ushort per rate from offset 7 in hundredths of a percent, so
            // 2200 is 22.00% for A; offset 19 is rate G, printed as "zw" for the value written
            // there.
            zdarzenia = new List<NFMEventRecord> {
                Rekord.Zdarzenie(1, 1, new DateTime(2021, 1, 1, 8, 0, 0)).Txt(7, "4.01").U32(23, 0x0D0C0B0A)
                    .Txt(27, "ABC12345678").Txt(43, "FAB-001").Jako<NFMEventRecord>(),
                Rekord.Zdarzenie(7, 1, new DateTime(2021, 1, 1, 8, 1, 0)).U16(7, 2200).U16(9, 800).Jako<NFMEventRecord>(),
                Rekord.Zdarzenie(7, 2, new DateTime(2021, 1, 2, 9, 0, 0)).U16(7, 2300).U16(9, 800).U16(19, 0xFFFE).Jako<NFMEventRecord>(),
                Rekord.Zdarzenie(16, 3, new DateTime(2021, 1, 3, 20, 0, 0)).Jako<NFMEventRecord>() };
        }

        static string Z(decimal d) { return d.ToString("0.00"); }

        /// <summary>
        /// Left padding is (64 − length) / 2, so "SKLEP" gets 29 spaces; the right side is not
        /// padded.
        /// </summary>
        static string S(string t) { return new string(' ', (64 - t.Length) / 2) + t; }

        static string W(string lewo, string prawo) { return lewo + new string(' ', 64 - lewo.Length - prawo.Length) + prawo; }

        List<NFMDailyRecord> Dobowe()
        {
            return new List<NFMDailyRecord> {
                Rekord.Dobowy(1, new DateTime(2021, 1, 1, 22, 0, 0), 10000, 2200, 3),
                Rekord.Dobowy(2, new DateTime(2021, 1, 2, 22, 0, 0), 20000, 4600, 4),
                Rekord.Dobowy(3, new DateTime(2021, 1, 3, 19, 0, 0), 1000, 230, 1) };
        }

        void Zawiera(params string[] linie)
        {
            foreach (var l in linie)
                Assert.Contains(l, box.Lines);
        }

        [Fact]
        public void EventReportShowsPayloadAndRatesBeforeFromAllEvents()
        {
            wiz.allEvents = zdarzenia;
            // Only the day-2 change is passed in, but allEvents holds the day-1 change, so the
            // report shows each rate before and after: 22.00% to 23.00% for A.
            wiz.RaportZdarzen(zdarzenia.FindAll(e => e.iDate > zdarzenia[1].iDate && e.iType == 7), 7);

            Zawiera(S("SKLEP"), new string(' ', 58) + "U JANA", S("Długa 5"),
                S("30-001 Kraków"), S("NIP 5260250274"), W("Numer unikatowy", "ABC12345678"),
                S("Zmiana stawek PTU"), W("Data", "2021-01-02 09:00"), W("Doba", "2"),
                W("PTU A", Z(22) + "% -> " + Z(23) + "%"), W("PTU G", Z(0) + "% -> zw"), W("Liczba zdarzeń", "1"));
        }

        [Fact]
        public void DailyReportShowsItsAmountsUnderTheRatesInForce()
        {
            // Report 1 is printed before the day-2 change, so it falls under 22%; 10000 hundredths
            // of net and 2200 of tax give 100.00, 22.00 and gross 122.00.
            wiz.RekordDobowy(Dobowe()[0], zdarzenia);

            Zawiera(W("Numer raportu", "1"), W("Data raportu", "2021-01-01 22:00"), W("Netto A " + Z(22) + "%", Z(100)),
                W("PTU A " + Z(22) + "%", Z(22)), W("Brutto A " + Z(22) + "%", Z(122)), W("Liczba paragonów", "3"),
                W("ŁĄCZNA NALEŻNOŚĆ", Z(122)));
            Assert.DoesNotContain(box.Lines, l => l.StartsWith("Netto B"));
        }

        [Fact]
        public void SummaryReportTotalsThePeriod()
        {
            // Reports 2 and 3 sum to net 20000 + 1000 = 21000 (210.00) and tax 4600 + 230 = 4830
            // (48.30) with 4 + 1 = 5 receipts, under the 23% in force after day 2's change.
            wiz.RaportSumaryczny(Dobowe().GetRange(1, 2), zdarzenia, true, "ŁĄCZNY RAPORT ROZLICZENIOWY", "#K1");

            Zawiera(W("Numer kasy", "#K1"), S("ŁĄCZNY RAPORT ROZLICZENIOWY"), W("Od raportu nr", "2"),
                W("Do raportu nr", "3"), W("Od dnia", "2021-01-02 22:00"), W("Do dnia", "2021-01-03 19:00"),
                W("Fiskalizacja", "2021-01-01 08:00"), W("Zakończenie trybu fiskalnego", "2021-01-03 20:00"),
                W("Netto A " + Z(23) + "%", Z(210)), W("PTU A " + Z(23) + "%", Z(48.30m)), W("Liczba paragonów", "5"),
                W("Zmiana stawek PTU", "2021-01-02 09:00"), W("PTU A", Z(22) + "% -> " + Z(23) + "%"));
            Assert.DoesNotContain(box.Lines, l => l.StartsWith("Numer raportu"));

            box.Clear();
            // With the flag false and only report 1, neither the till number line nor the end of
            // fiscal mode appears, while the fiscalization date still does.
            wiz.RaportSumaryczny(Dobowe().GetRange(0, 1), zdarzenia, false, "MIESIĘCZNY", "");
            Assert.DoesNotContain(box.Lines, l => l.StartsWith("Numer kasy") || l.StartsWith("Zakończenie trybu"));
            Zawiera(W("Fiskalizacja", "2021-01-01 08:00"));
        }

        [Fact]
        public void DigestsOneLineEachAndCount()
        {
            var skroty = new List<NFMJournal> {
                new Rekord(32).U8(0, 1).U32(1, Rekord.Czas(new DateTime(2021, 5, 6, 7, 8, 0))).Jako<NFMJournal>(),
                new Rekord(32).U8(0, 4).U32(1, Rekord.Czas(new DateTime(2021, 5, 7, 10, 0, 0))).Jako<NFMJournal>() };
            // Journal entries hold a type byte at 0 and a time at 1; type 1 prints as Paragon and
            // 4 as Faktura anulowana, one line each.
            wiz.SkrotyDokumentow(skroty);

            Zawiera(W("Paragon", "2021-05-06 07:08"), W("Faktura anulowana", "2021-05-07 10:00"), W("Liczba dokumentów", "2"));
        }

        [Fact]
        public void ReportFromAWorkerThreadReachesTheBox()
        {
            var forma = new Form();
            forma.Controls.Add(box);
            // Creating the handle ties the box to this thread, so the report written from the
            // worker has to reach it across threads.
            forma.CreateControl();
            Assert.NotEqual(IntPtr.Zero, box.Handle);
            var watek = new Thread(() => wiz.RaportZdarzen(zdarzenia));
            watek.Start();
            // Messages are pumped until the worker ends instead of joining it, so anything sent to
            // the box's thread is processed meanwhile.
            while (watek.IsAlive)
                Application.DoEvents();

            // The checksum is stored as bytes 0A 0B 0C 0D and printed in that byte order.
            Zawiera(W("Liczba zdarzeń", "4"), W("Suma kontrolna", "0A0B0C0D"));
            forma.Dispose();
        }
    }
}
