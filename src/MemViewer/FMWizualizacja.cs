/*
 * Turns deserialized fiscal memory records into text reports in a RichTextBox. Reports do not
 * write lines directly: Linia, Kreska and Wiersz collect them in bufor, and Wypisz sends them to
 * the box in blocks, or just before a bold title. Each public report starts with Naglowek, which
 * clears bufor and prints the header from NaglowekData and the identity fields. Then come the
 * report's sections, and a final Wypisz. VAT rate labels come from the last rates event at or
 * before a given time. Period reports fold their daily records into one record with Zsumuj and
 * print it through the same Kwoty used for a single day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FMStructs;
using FMStructs.Events;
using FMStructs.Extensions;
using FMStructs.Journal;

namespace MemViewer
{
    /// <summary>
    /// Shows the fiscal memory records as reports, 64 columns wide like a printout. Every report
    /// appends to the box (the callers clear it) and may run on a worker thread: the line helpers
    /// invoke on the box's thread when needed.
    /// </summary>
    public class FMWizualizacja
    {
        /// <summary>
        /// These codes are the iType values of events that get special handling here, and they
        /// match their positions in nazwyZdarzen.
        /// </summary>
        const byte ZD_FISKALIZACJA = 1;
        const byte ZD_STAWKI = 7;
        const byte ZD_KONIEC = 16;
        const byte ZD_WALUTA = 17;
        const byte ZD_OPROGRAMOWANIE = 24;

        /// <summary>
        /// Event names by type 1..29. Types 7, 17, 20, 24, 26 and 27 are also written once at
        /// fiscalisation with the starting value.
        /// </summary>
        static readonly string[] nazwyZdarzen = { "", "Fiskalizacja", "Zerowanie pamięci operacyjnej",
            "Zmiana daty i czasu", "Przegląd techniczny", "Naprawa", "Otwarcie obudowy", "Zmiana stawek PTU",
            "Błąd pamięci fiskalnej", "Błąd pamięci chronionej", "Zmiana konfiguracji", "Zanik zasilania",
            "Awaryjne zamknięcie doby", "Wejście w tryb serwisowy", "Wyjście z trybu serwisowego",
            "Zmiana trybu pracy", "Zakończenie trybu fiskalnego", "Zmiana waluty ewidencyjnej",
            "Przejście w tryb tylko do odczytu", "Zmiana serwisu", "Zmiana adresu miejsca użytkowania",
            "Zmiana harmonogramu wysyłek", "Błąd połączenia z repozytorium", "Zmiana danych podatnika",
            "Zmiana oprogramowania", "Zmiana nagłówka", "Wymiana pamięci chronionej", "Zmiana klucza",
            "Zmiana certyfikatu", "Zmiana numeru kasy" };

        /// <summary>
        /// This is indexed directly by a journal iType, so it covers types 0..6; index 0 is an
        /// unused blank.
        /// </summary>
        static readonly string[] nazwySkrotow = { "", "Paragon", "Faktura", "Paragon anulowany",
            "Faktura anulowana", "Raport dobowy", "Wydruk niefiskalny" };

        /// <summary>
        /// Gives the letter of rate i in the 7-element arrays: index 0 is A and index 6 is G.
        /// </summary>
        const string litery = "ABCDEFG";

        /// <summary>
        /// Formats the text (width MaxDlugoscLini, centring, amounts, dates) and writes it to the
        /// box given to the constructor.
        /// </summary>
        OperacjeNaLini op;
        /// <summary>
        /// Holds lines not yet in the box. Naglowek clears it, so anything left over from an
        /// earlier report is dropped; Wypisz empties it into the box.
        /// </summary>
        List<string> bufor = new List<string>();

        /// <summary>
        /// These are printed by Naglowek on every report. GetDFId and GetFactoryNr return matching
        /// values from the fiscalisation event.
        /// </summary>
        public string NumerUnikatowy = "";
        public string NumerFabryczny = "";
        public string sumaZm = "";
        public string TypDrukarki = "";
        public string fwVerAtFiscal = "";
        public List<NFMExtension> extensions;
        public List<NFMSpecialKeyExtension> keyExtensions;
        /// <summary>
        /// Every event, so that an event report of a filtered list can show the state before each
        /// change. Without it the given list is used.
        /// </summary>
        public List<NFMEventRecord> allEvents;
        public bool OverridePar19 { get; set; }

        /// <summary>
        /// The report header, filled by the fiscal memory parser from the extensions.
        /// </summary>
        public static class NaglowekData
        {
            /// <summary>
            /// Name lines are printed in list order, each aligned by its format.
            /// </summary>
            public static List<LiniaNazwy> Nazwa = new List<LiniaNazwy>();
            /// <summary>
            /// The address fields are printed only when set is true. miejscowosc is skipped when it
            /// equals poczta, because poczta already appears on the postcode line.
            /// </summary>
            public static string miejscowosc = "";
            public static string kodPocztowy = "";
            public static string ulica = "";
            public static string nrBudynku = "";
            public static string nrLokalu = "";
            public static string poczta = "";
            public static string NIP = "";
            /// <summary>
            /// True when the address and the NIP were found; only then are they shown.
            /// </summary>
            public static bool set;

            public class LiniaNazwy
            {
                public string linia;
                /// <summary>
                /// 0 left, 1 centre, 2 right.
                /// </summary>
                public byte format;
            }
        }

        /// <summary>
        /// All report output goes to this box through the OperacjeNaLini helper.
        /// </summary>
        public FMWizualizacja(RichTextBox output)
        {
            op = new OperacjeNaLini(output);
        }

        /// <summary>
        /// The text before the first zero byte, in code page 852.
        /// </summary>
        public static string GetString(byte[] dane)
        {
            // IndexOf gives -1 when there is no zero byte, and then the whole array is decoded.
            // For example, bytes 41 42 00 43 give "AB".
            int koniec = Array.IndexOf(dane, (byte)0);
            return Encoding.GetEncoding("CP852").GetString(dane, 0, koniec < 0 ? dane.Length : koniec);
        }

        public static string GetBinaryString(byte[] array, int index, int len)
        {
            return OperacjeNaLini.GetBinaryString(array, index, len);
        }

        public string GetDFId(List<NFMEventRecord> events)
        {
            return Fiskalizacja(events, f => GetString(f.aUniqueNr));
        }

        public string GetFactoryNr(List<NFMEventRecord> events)
        {
            return Fiskalizacja(events, f => GetString(f.aFactoryNr));
        }

        public string GetFwVerAtFiscal(List<NFMEventRecord> events)
        {
            return Fiskalizacja(events, f => GetString(f.aFwVersion));
        }

        public string GetSumZm(List<NFMEventRecord> events)
        {
            // The checksum is four raw bytes, not zero-terminated text, so it is formatted as
            // binary instead of being decoded.
            return Fiskalizacja(events, f => GetBinaryString(f.aFwChecksum, 0, 4));
        }

        /// <summary>
        /// A field of the first fiscalisation event; "" when the printer was never fiscalised.
        /// </summary>
        static string Fiskalizacja(List<NFMEventRecord> events, Func<EVT_Fiscal, string> pole)
        {
            // Find returns a default record with a null aData when nothing matches. For that
            // reason the existence check comes first, and only the first fiscalisation event is
            // ever read.
            if (!events.Exists(e => e.iType == ZD_FISKALIZACJA))
                return "";
            return pole(FM.Deserialize<EVT_Fiscal>(events.Find(e => e.iType == ZD_FISKALIZACJA).aData));
        }

        /// <summary>
        /// When eventType is not -1, the name of that type is printed under the title to mark the
        /// filter. The events themselves are printed in list order.
        /// </summary>
        public void RaportZdarzen(List<NFMEventRecord> events, int eventType = -1)
        {
            Naglowek("");
            Tytul("RAPORT ZDARZEŃ");
            if (eventType != -1)
                Linia(op.DoSrodka(NazwaZdarzenia(eventType)));
            foreach (var ev in events)
            {
                Kreska('-');
                Linia(NazwaZdarzenia(ev.iType));
                Wiersz("Data", Data(ev.iDate));
                Wiersz("Doba", ev.iFiscalDay.ToString());
                // allEvents is used when it is set, so a filtered list still finds the earlier
                // rates or currency event that it might not contain itself.
                TrescZdarzenia(ev, allEvents ?? events);
            }
            Kreska('-');
            Wiersz("Liczba zdarzeń", events.Count.ToString());
            Wypisz();
        }

        public void RekordDobowy(NFMDailyRecord record, List<NFMEventRecord> events)
        {
            Naglowek("");
            Dobowy(record, events);
            Wypisz();
        }

        /// <summary>
        /// Prints each daily report in list order, followed by their count.
        /// </summary>
        public void RekordyDobowe(List<NFMDailyRecord> daily, List<NFMEventRecord> events)
        {
            Naglowek("");
            foreach (var d in daily)
                Dobowy(d, events);
            Kreska('=');
            Wiersz("Liczba raportów dobowych", daily.Count.ToString());
            Wypisz();
        }

        /// <summary>
        /// Uses okresowy true, so the fiscalisation and end-of-fiscal-mode dates are shown.
        /// </summary>
        public void RaportSumaryczny(List<NFMDailyRecord> daily, List<NFMEventRecord> events, string nrKasy)
        {
            RaportSumaryczny(daily, events, true, "ŁĄCZNY RAPORT FISKALNY OKRESOWY", nrKasy);
        }

        /// <summary>
        /// The totals of the given daily reports. okresowy (settlement or period) adds the dates of
        /// fiscalisation and of the end of fiscal mode; false is the monthly report.
        /// </summary>
        public void RaportSumaryczny(List<NFMDailyRecord> daily, List<NFMEventRecord> events, bool okresowy, string tytul, string nrKasy)
        {
            Okres(daily, events, okresowy, tytul, nrKasy);
            // The rates are taken at the latest print date in the period, so the total lines carry
            // the labels in force at its end. daily must not be empty, because Min and Max throw
            // InvalidOperationException on an empty sequence.
            Kwoty(Zsumuj(daily), Stawki(events, daily.Max(d => d.iDatePrint)));
            ZdarzeniaOkresu(daily, events);
            Wypisz();
        }

        public void RaportSzczegolowy(List<NFMDailyRecord> daily, List<NFMEventRecord> events, string nrKasy)
        {
            RaportSzczegolowy(daily, events, true, "RAPORT FISKALNY OKRESOWY", "ŁĄCZNY RAPORT FISKALNY OKRESOWY", nrKasy);
        }

        /// <summary>
        /// Each daily report, then their totals under tytulLaczny.
        /// </summary>
        public void RaportSzczegolowy(List<NFMDailyRecord> daily, List<NFMEventRecord> events, bool okresowy, string tytul, string tytulLaczny, string nrKasy)
        {
            // Same layout as RaportSumaryczny, with each daily report inserted between the period
            // header and the totals.
            Okres(daily, events, okresowy, tytul, nrKasy);
            foreach (var d in daily)
                Dobowy(d, events);
            Kreska('=');
            Tytul(tytulLaczny);
            Kwoty(Zsumuj(daily), Stawki(events, daily.Max(d => d.iDatePrint)));
            ZdarzeniaOkresu(daily, events);
            Wypisz();
        }

        /// <summary>
        /// Prints one row per digest, with the document kind and date; aDigest itself is not
        /// printed.
        /// </summary>
        public void SkrotyDokumentow(List<NFMJournal> journal)
        {
            Naglowek("");
            Tytul("SKRÓTY DOKUMENTÓW SPRZEDAŻY");
            Kreska('-');
            foreach (var s in journal)
                Wiersz(nazwySkrotow[s.iType], Data(s.iDate));
            Kreska('-');
            Wiersz("Liczba dokumentów", journal.Count.ToString());
            Wypisz();
        }

        /// <summary>
        /// Every report must start here, because this is where bufor is cleared. Name lines with
        /// format 1 are centred, format 2 right-aligned, and any other value is left as it stands.
        /// An empty nrKasy omits the register row.
        /// </summary>
        void Naglowek(string nrKasy)
        {
            bufor.Clear();
            foreach (var l in NaglowekData.Nazwa)
                Linia(l.format == 1 ? op.DoSrodka(l.linia) : l.format == 2 ? op.DoPrawa(l.linia) : l.linia);
            if (NaglowekData.set)
            {
                if (NaglowekData.miejscowosc != NaglowekData.poczta)
                    Linia(op.DoSrodka(NaglowekData.miejscowosc));
                // The unit is appended after a '/' only when it is non-empty, so building 5 and
                // unit 3 give "5/3" and building 5 alone gives "5".
                Linia(op.DoSrodka(NaglowekData.ulica + " " + NaglowekData.nrBudynku + (NaglowekData.nrLokalu != "" ? "/" + NaglowekData.nrLokalu : "")));
                Linia(op.DoSrodka(NaglowekData.kodPocztowy + " " + NaglowekData.poczta));
                Linia(op.DoSrodka("NIP " + NaglowekData.NIP));
            }
            Kreska('-');
            Wiersz("Numer unikatowy", NumerUnikatowy);
            Wiersz("Numer fabryczny", NumerFabryczny);
            Wiersz("Typ drukarki", TypDrukarki);
            if (nrKasy != "")
                Wiersz("Numer kasy", nrKasy);
        }

        /// <summary>
        /// The range is taken from Min and Max of iNumber and of iDatePrint separately, so daily
        /// need not be sorted.
        /// </summary>
        void Okres(List<NFMDailyRecord> daily, List<NFMEventRecord> events, bool okresowy, string tytul, string nrKasy)
        {
            Naglowek(nrKasy);
            Kreska('=');
            Tytul(tytul);
            Wiersz("Od raportu nr", daily.Min(d => d.iNumber).ToString());
            Wiersz("Do raportu nr", daily.Max(d => d.iNumber).ToString());
            Wiersz("Od dnia", Data(daily.Min(d => d.iDatePrint)));
            Wiersz("Do dnia", Data(daily.Max(d => d.iDatePrint)));
            Wiersz("Liczba raportów dobowych", daily.Count.ToString());
            if (okresowy)
            {
                // This searches the whole events list, not just the period, so every fiscalisation
                // and end-of-fiscal-mode event is listed.
                foreach (var e in events.FindAll(e => e.iType == ZD_FISKALIZACJA || e.iType == ZD_KONIEC))
                    Wiersz(NazwaZdarzenia(e.iType), Data(e.iDate));
            }
        }

        /// <summary>
        /// The rate labels are those in force at this report's own print time.
        /// </summary>
        void Dobowy(NFMDailyRecord d, List<NFMEventRecord> events)
        {
            Kreska('=');
            Linia(op.DoSrodka("RAPORT FISKALNY DOBOWY"));
            Wiersz("Numer raportu", d.iNumber.ToString());
            Wiersz("Data raportu", Data(d.iDatePrint));
            Wiersz("Początek sprzedaży", Data(d.iDateFirst));
            Wiersz("Koniec sprzedaży", Data(d.iDateLast));
            Wiersz("Waluta", GetString(d.aCurrency));
            Kwoty(d, Stawki(events, d.iDatePrint));
        }

        /// <summary>
        /// Prints receipts, then invoices, then the combined figures. The same method serves a
        /// single day and the Zsumuj total.
        /// </summary>
        void Kwoty(NFMDailyRecord d, ushort[] stawki)
        {
            Sprzedaz("PARAGONY", stawki, d.iNetR100, d.iTaxR100, d.iFreeR100, d.iTaxSumR100, d.iGrossSumR100);
            Wiersz("Liczba paragonów", d.iCountR.ToString());
            Wiersz("Paragony anulowane", d.iCanCountR.ToString());
            Wiersz("Wartość anulowanych paragonów", op.Zlote(d.iCanGrossR100));
            Sprzedaz("FAKTURY", stawki, d.iNetI100, d.iTaxI100, d.iFreeI100, d.iTaxSumI100, d.iGrossSumI100);
            Wiersz("Liczba faktur", d.iCountI.ToString());
            Wiersz("Faktury anulowane", d.iCanCountI.ToString());
            Wiersz("Wartość anulowanych faktur", op.Zlote(d.iCanGrossI100));
            Kreska('-');
            Wiersz("Sprzedaż NO łącznie", op.Zlote(d.iGrossFree100));
            // The total due adds gross receipts and gross invoices, both in grosze, before Zlote
            // formats the sum; for example, 12345 + 500 is passed as 12845.
            Wiersz("ŁĄCZNA NALEŻNOŚĆ", op.Zlote(d.iGrossSumR100 + d.iGrossSumI100));
            Wiersz("Zmiany w bazie towarowej", d.iDBChanges.ToString());
            Wiersz("Wydruki niefiskalne", d.iLTPrintouts.ToString());
        }

        /// <summary>
        /// Net, VAT and gross of each rate that has sales, then the totals.
        /// </summary>
        void Sprzedaz(string tytul, ushort[] stawki, ulong[] netto, ulong[] ptu, ulong wolne, ulong ptuSuma, ulong brutto)
        {
            Kreska('-');
            Linia(tytul);
            for (int i = 0; i < 7; i++)
            {
                // A rate with zero net and zero VAT is skipped, but the three total rows are
                // always printed.
                if (netto[i] == 0 && ptu[i] == 0)
                    continue;
                // With no rates event, the label is just the letter ("Netto A"); otherwise it
                // includes the rate, such as "Netto A 23.00%".
                string stawka = stawki == null ? "" : " " + Stawka(stawki[i]);
                Wiersz("Netto " + litery[i] + stawka, op.Zlote(netto[i]));
                Wiersz("PTU " + litery[i] + stawka, op.Zlote(ptu[i]));
                // Gross per rate is computed here as net plus VAT; it is not read from the record.
                Wiersz("Brutto " + litery[i] + stawka, op.Zlote(netto[i] + ptu[i]));
            }
            Wiersz("Sprzedaż NO", op.Zlote(wolne));
            Wiersz("PTU łącznie", op.Zlote(ptuSuma));
            Wiersz("Brutto łącznie", op.Zlote(brutto));
        }

        /// <summary>
        /// A default struct has null arrays, so the four rate arrays are allocated first. Dates,
        /// number, currency and markers are left at their defaults. Kwoty reads only the fields
        /// summed here, which is why the result can be printed like a single day.
        /// </summary>
        static NFMDailyRecord Zsumuj(List<NFMDailyRecord> daily)
        {
            var s = new NFMDailyRecord { iNetR100 = new ulong[7], iTaxR100 = new ulong[7], iNetI100 = new ulong[7], iTaxI100 = new ulong[7] };
            foreach (var d in daily)
            {
                for (int i = 0; i < 7; i++)
                {
                    s.iNetR100[i] += d.iNetR100[i];
                    s.iTaxR100[i] += d.iTaxR100[i];
                    s.iNetI100[i] += d.iNetI100[i];
                    s.iTaxI100[i] += d.iTaxI100[i];
                }
                s.iFreeR100 += d.iFreeR100;
                s.iFreeI100 += d.iFreeI100;
                s.iTaxSumR100 += d.iTaxSumR100;
                s.iTaxSumI100 += d.iTaxSumI100;
                s.iGrossSumR100 += d.iGrossSumR100;
                s.iGrossSumI100 += d.iGrossSumI100;
                s.iCanGrossR100 += d.iCanGrossR100;
                s.iCanGrossI100 += d.iCanGrossI100;
                s.iGrossFree100 += d.iGrossFree100;
                s.iCountR += d.iCountR;
                s.iCountI += d.iCountI;
                s.iCanCountR += d.iCanCountR;
                s.iCanCountI += d.iCanCountI;
                s.iDBChanges += d.iDBChanges;
                s.iLTPrintouts += d.iLTPrintouts;
            }
            return s;
        }

        /// <summary>
        /// Events of the period's fiscal days that changed the rates, the currency or the fiscal
        /// state.
        /// </summary>
        void ZdarzeniaOkresu(List<NFMDailyRecord> daily, List<NFMEventRecord> events)
        {
            // Events are matched by fiscal day number, inclusive. For example, reports 10..12 take
            // the events of days 10, 11 and 12. When none match, the whole section is omitted.
            int od = daily.Min(d => d.iNumber);
            int doNr = daily.Max(d => d.iNumber);
            var zdarzenia = events.FindAll(e => e.iFiscalDay >= od && e.iFiscalDay <= doNr &&
                (e.iType == ZD_FISKALIZACJA || e.iType == ZD_STAWKI || e.iType == ZD_KONIEC || e.iType == ZD_WALUTA));
            if (zdarzenia.Count == 0)
                return;
            Kreska('-');
            Tytul("ZDARZENIA W OKRESIE");
            foreach (var e in zdarzenia)
            {
                Wiersz(NazwaZdarzenia(e.iType), Data(e.iDate));
                // The list passed here is the given events list, so the previous value is looked
                // up in that list and not in allEvents.
                TrescZdarzenia(e, events);
            }
        }

        /// <summary>
        /// What the event's payload says; a change of rates or currency also shows the value
        /// before it, from the last such event earlier in wszystkie.
        /// </summary>
        void TrescZdarzenia(NFMEventRecord ev, List<NFMEventRecord> wszystkie)
        {
            // Types with no case here print only the rows the caller already wrote.
            switch (ev.iType)
            {
                case ZD_FISKALIZACJA:
                // The firmware change shares the fiscalisation layout but prints only its version
                // and checksum, the two fields its payload carries.
                case ZD_OPROGRAMOWANIE:
                    var f = FM.Deserialize<EVT_Fiscal>(ev.aData);
                    if (ev.iType == ZD_FISKALIZACJA)
                    {
                        Wiersz("Numer unikatowy", GetString(f.aUniqueNr));
                        Wiersz("Numer fabryczny", GetString(f.aFactoryNr));
                    }
                    Wiersz("Wersja oprogramowania", GetString(f.aFwVersion));
                    Wiersz("Suma kontrolna", GetBinaryString(f.aFwChecksum, 0, 4));
                    break;
                case ZD_STAWKI:
                    var stawki = FM.Deserialize<EVT_VatRates>(ev.aData).aRates;
                    var przed = Poprzednie(wszystkie, ev);
                    // stare is null when there is no earlier rates event, and then only the new
                    // rate is printed. Otherwise a row reads old -> new, such as "8.00% ->
                    // 23.00%".
                    var stare = przed.aData == null ? null : FM.Deserialize<EVT_VatRates>(przed.aData).aRates;
                    for (int i = 0; i < 7; i++)
                        Wiersz("PTU " + litery[i], (stare != null ? Stawka(stare[i]) + " -> " : "") + Stawka(stawki[i]));
                    break;
                case ZD_WALUTA:
                    var waluta = FM.Deserialize<EVT_Currency>(ev.aData);
                    var poprzednia = Poprzednie(wszystkie, ev);
                    if (poprzednia.aData != null)
                        Wiersz("Poprzednia waluta", GetString(FM.Deserialize<EVT_Currency>(poprzednia.aData).aCurrency));
                    Wiersz("Nowa waluta", GetString(waluta.aCurrency));
                    Wiersz("Obowiązuje od", Data(waluta.iDateFrom));
                    break;
            }
        }

        /// <summary>
        /// The last event of the same type before ev; aData is null when there is none.
        /// </summary>
        static NFMEventRecord Poprzednie(List<NFMEventRecord> wszystkie, NFMEventRecord ev)
        {
            // The comparison is strict, so an event with the same KTime as ev does not count.
            // Among the earlier ones, the last in list order is taken.
            return wszystkie.FindLast(e => e.iType == ev.iType && e.iDate < ev.iDate);
        }

        /// <summary>
        /// The rates of the last rates event at or before czas; null when there is none.
        /// </summary>
        static ushort[] Stawki(List<NFMEventRecord> events, uint czas)
        {
            // The comparison is inclusive, so a rates change stamped exactly at the print time
            // already applies to that report.
            var e = events.FindLast(z => z.iType == ZD_STAWKI && z.iDate <= czas);
            return e.aData == null ? null : FM.Deserialize<EVT_VatRates>(e.aData).aRates;
        }

        static string Stawka(ushort stawka)
        {
            if (stawka == 0xFFFE)
                return "zw";
            if (stawka == 0xFFFF)
                return "nieaktywna";
            // The value is in hundredths of a percent: 2300 / 100 is 23, formatted "0.00" with the
            // current culture's decimal separator, then "%". The two markers above are checked
            // first.
            return (stawka / 100m).ToString("0.00") + "%";
        }

        internal static string NazwaZdarzenia(int typ)
        {
            // A type outside 1..the table's last index gets a generic name, so unknown types still
            // print.
            return typ > 0 && typ < nazwyZdarzen.Length ? nazwyZdarzen[typ] : "Zdarzenie typu " + typ;
        }

        string Data(uint czas)
        {
            // KTime turns the stored value into the date that op formats.
            return op.DataIGodzina(new KTime(czas).Data);
        }

        /// <summary>
        /// Only the report titles are bold: under Mono each bold line costs time that grows with
        /// the text, so the lines of each record stay plain.
        /// </summary>
        void Tytul(string tytul)
        {
            // The pending plain lines are flushed first so they appear above the title; the title
            // is then written on its own in bold.
            Wypisz();
            op.Line(op.DoSrodka(tytul), true);
        }

        /// <summary>
        /// Lines reach the box in blocks of up to 500: under Mono every append to a shown box costs
        /// milliseconds, and a very long one more than its lines appended one by one.
        /// </summary>
        void Linia(string linia)
        {
            bufor.Add(linia);
            // The buffer is flushed when it reaches 500 lines, so a block never grows past that.
            if (bufor.Count == 500)
                Wypisz();
        }

        void Kreska(char znak)
        {
            // The separator line fills the whole report width.
            Linia(new string(znak, op.MaxDlugoscLini));
        }

        void Wypisz()
        {
            // Calling this with an empty buffer writes nothing. Otherwise the buffer goes out as
            // one append joined by newlines, and is then emptied.
            if (bufor.Count > 0)
                op.Line(string.Join(Environment.NewLine, bufor));
            bufor.Clear();
        }

        void Wiersz(string lewo, string prawo)
        {
            // The label goes on the left and the value on the right of one report-width line.
            Linia(op.LewoPrawo(lewo, prawo));
        }
    }
}
