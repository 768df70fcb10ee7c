/*
 * Content picks one renderer for each document, chosen by the first non-null field of jpkContent.
 * Each renderer writes a header (graphic path, date, print number, centred title), then the
 * document's body, then a footer (register and time, unique number and JPKID). Renderers write
 * only through Linia, Wiersze and Zawartosc, and these call Czerwony before every write. The
 * per-document czerwony flag therefore colours every line of a document that failed the check.
 * Content sets that flag before a document is rendered and clears it afterwards.
 */
using CurrencyConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace MemViewer
{
    /// <summary>
    /// Shows protected memory documents in the output box as the printer printed them, 64 columns
    /// wide. Every line goes through OperacjeNaLini, so Content may run on any thread. Codes are
    /// written as "Kod kreskowy: …", "Kod graficzny: …" and "Kod Loteryjny: …" lines and a graphic
    /// as its /pmUposDir/pchr/grafika/… path without ".bmp": the lines the reprint (printNewEJ)
    /// turns back into printer commands.
    /// </summary>
    public class ProtWizualizacja
    {
        /// <summary>
        /// Naglowek adds the graphic's file name, without ".bmp", to this prefix, so "logo.bmp" is
        /// shown as /pmUposDir/pchr/grafika/logo.
        /// </summary>
        private const string katalogGrafik = "/pmUposDir/pchr/grafika/";

        private OperacjeNaLini op;
        /// <summary>
        /// kolory is fixed for the viewer's lifetime, while czerwony is reset for each document and
        /// read by Czerwony before each write.
        /// </summary>
        private bool kolory;
        private bool czerwony;

        public string NumerUnikatowy { get; set; } = "";

        public string TypDrukarki { get; set; } = "";

        /// <summary>
        /// Set by Content when it shows a document listed in JpkidFailedRSACheck.
        /// </summary>
        public bool enounteredRSAError { get; set; }

        /// <summary>
        /// Content searches this list once per document with Contains, so a long list costs a
        /// linear scan per document.
        /// </summary>
        public List<long> JpkidFailedRSACheck { get; set; } = new List<long>();

        /// <summary>
        /// kolory: draw documents that failed the signature check in red; without it they are only
        /// followed by the "DOKUMENT NIEZWERYFIKOWANY" lines.
        /// </summary>
        public ProtWizualizacja(RichTextBox output, bool kolory)
        {
            op = new OperacjeNaLini(output);
            this.kolory = kolory;
        }

        /// <summary>
        /// Appends the documents in list order; the caller clears the box.
        /// </summary>
        public void Content(List<jpkContent> lista)
        {
            foreach (jpkContent c in lista)
            {
                bool blad = JpkidFailedRSACheck.Contains(c.JPKID);
                if (blad)
                    enounteredRSAError = true;
                // Red is used only when the document failed and colours were asked for; otherwise
                // blad still reaches DocVerFlag below.
                czerwony = blad && kolory;
                // Only the first non-null document field is shown. An element with none of them
                // gets only the verification flag and the separator.
                if (c.paragon != null)
                    Paragon(c, c.paragon, c.paragon.IsEDoc() ? "E-PARAGON FISKALNY" : "PARAGON FISKALNY");
                else if (c.paragAnul != null)
                    Paragon(c, Przepisz<TDaneParagonu>(c.paragAnul), "PARAGON ANULOWANY");
                else if (c.faktura != null)
                    Faktura(c, c.faktura, "FAKTURA " + c.faktura.nrFaPC);
                else if (c.faAnul != null)
                    Faktura(c, Przepisz<TDaneFaktury>(c.faAnul), "FAKTURA ANULOWANA " + c.faAnul.nrFaPC);
                else if (c.rapDob != null)
                    RaportDobowy(c, c.rapDob);
                else if (c.rapFisk != null)
                    RaportFiskalny(c, c.rapFisk);
                else if (c.wydrNiefisk != null)
                    Niefiskalny(c, c.wydrNiefisk);
                else if (c.zdarzenie != null)
                    Zdarzenie(c, c.zdarzenie);
                // The colour is set again before the flag, so the flag's lines match the
                // document's colour.
                Czerwony();
                op.DocVerFlag(blad);
                // The flag is cleared and black restored before the separator, so the '=' line and
                // the next document start uncoloured.
                czerwony = false;
                op.SetColorBlack();
                op.BreakLine('=');
            }
        }

        private void Paragon(jpkContent c, TDaneParagonu p, string tytul)
        {
            Naglowek(c, p.grafikaWNaglowku, p.nrDok, tytul);
            foreach (TPozycja poz in Lista(p.pozycja))
            {
                if (poz.towar != null)
                {
                    TParagonTowar t = poz.towar;
                    // Left side is the item name; right side is quantity with unit, "x" unit
                    // price, line total and rate id.
                    Linia(t.nazwa, t.ilosc + t.jm + " x" + op.Zlote(t.cena) + " " + op.Zlote(t.brutto) + " " + t.idStPTU);
                    Zawartosc(t.opis);
                    if (t.rabat != null)
                        Linia("  " + t.rabat.nazwa, op.Zlote(t.rabat.wart));
                }
                if (poz.zal != null)
                    Linia("Zaliczka " + poz.zal.opis, op.Zlote(poz.zal.wart) + " " + poz.zal.idStPtu);
                // A receipt-level discount may have no name, so an empty left side keeps LewoPrawo
                // from getting null.
                if (poz.rabat != null)
                    Linia(poz.rabat.nazwa ?? "", op.Zlote(poz.rabat.wart));
            }
            // A dash line filling the full line width separates the items from the totals.
            Linia(new string('-', op.MaxDlugoscLini));
            foreach (TBruttoVatPtu s in Lista(p.podsum.sumaNetto))
            {
                Linia("Sprzedaż opodatkowana " + s.idStPTU, op.Zlote(s.brutto));
                // The rate percentage is looked up by id in the receipt's own rate list; an id not
                // found there leaves it empty.
                Linia("Kwota PTU " + s.idStPTU + " " + Stawka(s.idStPTU, p.stPTU), op.Zlote(s.vat));
            }
            Linia("Suma PTU", op.Zlote(p.podsum.sumaPod));
            // The total is laid out with LewoPrawo first, so the one-string overload can print it
            // bold.
            Linia(op.LewoPrawo("SUMA " + p.podsum.waluta, op.Zlote(p.podsum.sumaBrutto)), true);
            Platnosci(p.platnosc);
            if (p.NIP != null)
                Linia("NIP nabywcy", p.NIP);
            if (p.IsEDoc())
            {
                Linia("Klient " + p.eDocClientIdType, p.eDocClientId ?? "");
                Linia("Nr w repozytorium", p.eDocRepoNo ?? "");
            }
            Zawartosc(p.stopka);
            // Written in the "Kod Loteryjny: …" form so a reprint can turn it back into a printer
            // command.
            if (!string.IsNullOrEmpty(p.kodLoteryjny))
                Linia("Kod Loteryjny: " + p.kodLoteryjny);
            Stopka(c, "Kasa " + p.nrKasy + " " + p.kasjer);
        }

        private void Faktura(jpkContent c, TDaneFaktury f, string tytul)
        {
            Naglowek(c, f.grafikaWNaglowku, f.nrDok, tytul);
            Linia("Nabywca:");
            // Wiersze wraps the buyer's name and address at the line width instead of cutting
            // them.
            Wiersze(f.nabywca.nazwaNab);
            Wiersze(f.nabywca.adresNab);
            Linia("NIP: " + f.nabywca.NIP);
            Linia(new string('-', op.MaxDlugoscLini));
            foreach (TFakturaTowar t in Lista(f.towar))
            {
                Linia(t.nazwa, t.ilosc + t.jm + " x" + op.Zlote(t.cenaBrutto) + " " + op.Zlote(t.brutto) + " " + t.idStPTU);
                Zawartosc(t.opis);
                if (t.rabat != null)
                    Linia("  " + t.rabat.nazwa, op.Zlote(t.rabat.wart));
            }
            Linia(new string('-', op.MaxDlugoscLini));
            foreach (TNettoVatPtu s in Lista(f.podsum.sumaNetto))
                Linia("PTU " + s.idStPTU + " " + Stawka(s.idStPTU, f.stPTU), "netto " + op.Zlote(s.netto) + " VAT " + op.Zlote(s.vat));
            Linia("Suma PTU", op.Zlote(f.podsum.sumaPod));
            Linia(op.LewoPrawo("DO ZAPŁATY " + f.waluta, op.Zlote(f.podsum.sumaBrutto)), true);
            // Amounts are in hundredths, so sumaBrutto 12345 is converted to words as 123.45. Any
            // currency but "EUR" is spelled as PLN.
            Wiersze("Słownie: " + PolishCurrencyConverter.ConvertToWords(f.podsum.sumaBrutto / 100m,
                f.waluta == "EUR" ? PolishCurrencyConverter.CurrencyType.EUR : PolishCurrencyConverter.CurrencyType.PLN));
            Platnosci(f.platnosc);
            Zawartosc(f.stopka);
            Stopka(c, "Kasa " + f.nrKasy + " " + f.kasjer);
        }

        private void RaportDobowy(jpkContent c, TDaneRaportuDobowego r)
        {
            Naglowek(c, r.grafikaWNaglowku, r.nrDok, "RAPORT DOBOWY FISKALNY");
            Linia("Raport dobowy nr", r.nrRap.ToString());
            Linia("Sprzedaż od", op.DataIGodzinaLocal(r.rozpSprzed));
            Linia("Sprzedaż do", op.DataIGodzinaLocal(r.zakSprzed));
            // Each rate of the report's rate table is printed as its id and percentage.
            foreach (TPtuList_items s in Lista(r.stPTU))
                Linia("PTU " + s.id, Stawka(s.wart));
            // Sprzedaz prints nothing for a null totals block, so a day without invoices shows no
            // "Faktury" section.
            Sprzedaz("Paragony", r.sprzedPar);
            Sprzedaz("Faktury", r.sprzedFV);
            Linia("Łączna kwota PTU", op.Zlote(r.podatekNal));
            Linia(op.LewoPrawo("ŁĄCZNA SPRZEDAŻ BRUTTO " + r.waluta, op.Zlote(r.sprzedBrutto)), true);
            Linia("Liczba paragonów", r.liczbaPar.ToString());
            Linia("Liczba faktur", r.liczbaFa.ToString());
            Linia("Paragony anulowane " + r.liczbaParAnul, op.Zlote(r.wartParAnul));
            Linia("Faktury anulowane " + r.liczbaFaAnul, op.Zlote(r.wartFaAnul));
            Linia("Dokumenty niefiskalne", r.dokNiefisk.ToString());
            Stopka(c, "Kasa " + r.nrKasy + " " + r.kasjer);
        }

        private void Sprzedaz(string tytul, TTotDobowe t)
        {
            if (t == null)
                return;
            Linia(tytul + ":");
            foreach (TNettoVatPtu s in Lista(t.wartWgPTU))
                Linia("  PTU " + s.idStPTU, "netto " + op.Zlote(s.netto) + " VAT " + op.Zlote(s.vat));
            Linia("  Suma PTU", op.Zlote(t.sumaPod));
            Linia("  Sprzedaż brutto", op.Zlote(t.sumaBrutto));
        }

        private void RaportFiskalny(jpkContent c, TDaneRaportuFiskalizacji r)
        {
            Naglowek(c, null, r.nrDok, "RAPORT FISKALIZACJI");
            // The fields are label/value pairs; the loop below steps by two, so the array must
            // keep an even length. Null values print as empty.
            string[] pola =
            {
                "Data fiskalizacji", op.DataIGodzinaLocal(r.dataFisk), "Model", r.model, "Oprogramowanie", r.firmwareID,
                "Suma kontrolna", r.sumaZm, "Kod urzędu skarbowego", r.kodUS, "Własność", r.typWlasn,
                "Sposób użytkowania", r.sposobUzytk, "Kategoria kasy", string.Join(", ", Lista(r.katKasy)),
                "Licznik paragonów", r.licznikParag.ToString(), "Serwis", r.serwID + " " + r.serwName, "Waluta", r.waluta
            };
            for (int i = 0; i < pola.Length; i += 2)
                Linia(pola[i], pola[i + 1] ?? "");
            foreach (TPtuList_items s in Lista(r.stPTU))
                Linia("PTU " + s.id, Stawka(s.wart));
            Stopka(c, "Kasa " + r.nrKasy + " " + r.kasjer);
        }

        private void Niefiskalny(jpkContent c, TDaneWydrukuNiefiskalnego w)
        {
            Naglowek(c, w.grafikaWNaglowku, w.nrDok, "NIEFISKALNY");
            Zawartosc(w.zawart);
            Stopka(c, "Kasa " + w.nrKasy + " " + w.kasjer);
        }

        /// <summary>
        /// The event's code is the key of its payload in "typ"; every field of the payload is shown.
        /// </summary>
        private void Zdarzenie(jpkContent c, TDaneZdarzenia z)
        {
            // Each event payload is a property of TTypZdarzenia, and normally only one of them is
            // set. The heading uses the property name without its first character.
            foreach (PropertyInfo p in typeof(TTypZdarzenia).GetProperties())
            {
                object dane = p.GetValue(z.typ);
                if (dane == null)
                    continue;
                Linia(op.DoSrodka("ZDARZENIE " + p.Name.Substring(1)), true);
                Pola(dane);
            }
            // Events carry no register or cashier, so their footer names the day report number.
            Stopka(c, "Raport dobowy nr " + z.nrRapDob);
        }

        private void Pola(object dane)
        {
            // Nulls are skipped. Rate lists are printed as rates, and dates are shown in local
            // time. Strings and primitives are printed as "name: value". Any other value is walked
            // recursively, so nested objects are flattened into lines.
            foreach (PropertyInfo p in dane.GetType().GetProperties())
            {
                object v = p.GetValue(dane);
                if (v == null)
                    continue;
                if (v is List<TPtuList_items>)
                {
                    foreach (TPtuList_items s in (List<TPtuList_items>)v)
                        Linia("PTU " + s.id, Stawka(s.wart));
                }
                else if (v is DateTime)
                    Wiersze(p.Name + ": " + op.DataIGodzinaLocal((DateTime)v));
                else if (v is string || v.GetType().IsPrimitive)
                    Wiersze(p.Name + ": " + v);
                else
                    Pola(v);
            }
        }

        private void Naglowek(jpkContent c, string grafika, int nrDok, string tytul)
        {
            // The graphic is written as a path line, in the form the reprint turns back into a
            // graphic command.
            if (!string.IsNullOrEmpty(grafika))
                Linia(katalogGrafik + grafika.Replace(".bmp", ""));
            // Date on the left, print number on the right, then the title centred and bold.
            Linia(op.Data(Czas(c)), "nr wydr. " + nrDok);
            Linia(op.DoSrodka(tytul), true);
        }

        private void Stopka(jpkContent c, string lewo)
        {
            // The time comes from Czas, so it is the same moment as the header date, shown with
            // the hour.
            Linia(lewo, op.DataIGodzina(Czas(c)));
            Linia(NumerUnikatowy, "JPKID: " + c.JPKID);
        }

        private void Platnosci(List<TFormaPlatnosci_item> platnosci)
        {
            foreach (TFormaPlatnosci_item pl in Lista(platnosci))
                Linia(pl.reszta ? "Reszta" : pl.nazwa ?? pl.forma, op.Zlote(pl.wart));
        }

        private void Zawartosc(List<TZawartoscWydruku> zawartosc)
        {
            foreach (TZawartoscWydruku z in Lista(zawartosc))
            {
                foreach (string t in Lista(z.tekst))
                {
                    // The colour is applied before every text line, because HtmlLine bypasses
                    // Linia.
                    Czerwony();
                    op.HtmlLine(t);
                }
                foreach (string k in Lista(z.kodKreskowy))
                    Linia("Kod kreskowy: " + k);
                foreach (string k in Lista(z.kodGraficzny))
                    Linia("Kod graficzny: " + k);
            }
        }

        private DateTime Czas(jpkContent c)
        {
            // DATALOCAL left at its default MinValue means no local time was recorded. The UTC
            // DATA is then converted to this machine's local time.
            return c.DATALOCAL != DateTime.MinValue ? c.DATALOCAL : c.DATA.ToLocalTime();
        }

        private string Stawka(string id, List<TPtuList_items> stawki)
        {
            TPtuList_items s = Lista(stawki).Find(x => x.id == id);
            return s == null ? "" : Stawka(s.wart);
        }

        private static string Stawka(int wart)
        {
            // Rates are in hundredths of a percent: 2300 gives "23.00%", with the current
            // culture's decimal separator, and 10000 or more gives "zw.".
            return wart >= 10000 ? "zw." : (wart / 100m).ToString("0.00") + "%";
        }

        private void Czerwony()
        {
            // Only red is set here; black is restored once per document in Content.
            if (czerwony)
                op.SetColorRed();
        }

        private void Linia(string linia, bool bold = false)
        {
            Czerwony();
            op.Line(linia, bold);
        }

        private void Linia(string lewo, string prawo)
        {
            Linia(op.LewoPrawo(lewo, prawo));
        }

        private void Wiersze(string tekst)
        {
            Czerwony();
            op.MultiLine(tekst, op.MaxDlugoscLini);
        }

        /// <summary>
        /// Lets every loop run on lists that are absent from the JSON without a null check.
        /// </summary>
        private static List<T> Lista<T>(List<T> lista)
        {
            return lista ?? new List<T>();
        }

        /// <summary>
        /// The cancelled receipt and invoice have the receipt's and invoice's layout, so they are
        /// copied into those classes to be shown the same way.
        /// </summary>
        private static T Przepisz<T>(object dokument)
        {
            // The source is serialised to a JObject without null members and then read back as T.
            // Members are matched by JSON name, members T lacks are dropped, and members absent
            // from the source keep T's defaults.
            return JObject.FromObject(dokument, new JsonSerializer { NullValueHandling = NullValueHandling.Ignore }).ToObject<T>();
        }
    }
}
