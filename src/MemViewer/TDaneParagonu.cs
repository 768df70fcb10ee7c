/*
 * JSON data model for one document record, together with the nested types it uses: TPozycja
 * entries, summaries, packaging, totals, payment items and a block with port fields.
 * TDaneParagonuAnulowanego reuses these nested types. Every list accepts a lone object or an array
 * through SingleOrArrayConverter; one property uses SingleOrArrayCollectionConverter and so keeps
 * its input shape when written back. Amounts are mostly long, with a few int fields and a float
 * rate. IsEDoc is the only behaviour: it reports whether any of the three eDoc strings has
 * content.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneParagonu
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }


        public int nrDok { get; set; }

        public int DayNo { get; set; }

        /// <summary>
        /// Each TPozycja may fill any mix of towar, zal and rabat. Consumers must handle nulls in
        /// all three.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<TPozycja>))]
        public List<TPozycja> pozycja { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }

        public jpkPodsumowaniePa podsum { get; set; }

        public jpkOpakowanie opak { get; set; }

        public jpkTotalPa total { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPrzelicznikWaluty_item>))]
        public List<TPrzelicznikWaluty_item> przelicz { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TFormaPlatnosci_item>))]
        public List<TFormaPlatnosci_item> platnosc { get; set; }

        public jpkWolnoclPa blockWolnocl { get; set; }

        public int nrParag { get; set; }

        public string nrKasy { get; set; }

        public DateTime zakSprzed { get; set; }

        public DateTime dataLocal { get; set; }

        public string NIP { get; set; }

        public string kasjer { get; set; }

        public TPodpis podpis { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> stopka { get; set; }

        public string kodLoteryjny { get; set; }

        public string eDocClientId { get; set; }
        public string eDocClientIdType { get; set; }
        public string eDocRepoNo { get; set; }

        public string wersjaKasaJPK { get; set; }

        /// <summary>
        /// Returns true as soon as one eDoc string is non-null and non-empty. For example,
        /// eDocClientId null, eDocClientIdType "" and eDocRepoNo "7" gives true. A whitespace-only
        /// string also counts as set.
        /// </summary>
        public bool IsEDoc()
        {
            if (this.eDocClientId != null && this.eDocClientId != string.Empty)
            {
                return true;
            }
            if (this.eDocClientIdType != null && this.eDocClientIdType != string.Empty)
            {
                return true;
            }
            if (this.eDocRepoNo != null && this.eDocRepoNo != string.Empty)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Nothing here enforces that exactly one of the three properties is set.
    /// </summary>
    public class TPozycja
    {
        public TParagonTowar towar { get; set; }

        public TParagonZaliczka zal { get; set; }

        public TParagonRabatNarzut rabat { get; set; }
    }

    public class TParagonTowar
    {
        public long brutto { get; set; }

        public long cena { get; set; }

        public string idStPTU { get; set; }

        /// <summary>
        /// The quantity is kept as raw text and is not parsed into a number.
        /// </summary>
        public string ilosc { get; set; }

        public string jm { get; set; }

        public string nazwa { get; set; }

        public bool oper { get; set; }

        public long netto { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> opis { get; set; }

        public long oplata { get; set; }

        public TTowarRabatNarzut rabat { get; set; }

        public long zaliczka { get; set; }
    }

    public class TParagonZaliczka
    {
        public bool oper { get; set; }

        public string opis { get; set; }

        public long suma { get; set; }

        public string idStPtu { get; set; }

        public long wart { get; set; }
    }

    public class TParagonRabatNarzut
    {
        public string nazwa { get; set; }

        public bool oper { get; set; }

        public string opis { get; set; }

        public long wart { get; set; }

        /// <summary>
        /// This is the only property that uses SingleOrArrayCollectionConverter. A wartWgPTU read
        /// from a lone object is serialized back as a lone object, not an array.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayCollectionConverter<jpkWartStPTU>))]
        public SingleOrArrayCollection<jpkWartStPTU> wartWgPTU { get; set; }
    }

    public class jpkPodsumowaniePa
    {
        public long sumaOpust { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TBruttoVatPtu>))]
        public List<TBruttoVatPtu> sumaNetto { get; set; }

        public long sumaPod { get; set; }

        public long sprzedNO { get; set; }

        public long sumaBrutto { get; set; }

        public string waluta { get; set; }
    }

    /// <summary>
    /// Here idStPTU is a whole TPtuList_items object, whereas TBruttoVatPtu and jpkWartStPTU hold
    /// it as a string.
    /// </summary>
    public class TNettoVatPtuRD_item
    {
        public TPtuList_items idStPTU { get; set; }

        public long netto { get; set; }

        public long vat { get; set; }
    }

    public class TBruttoVatPtu
    {
        public string idStPTU { get; set; }

        public long brutto { get; set; }

        public long vat { get; set; }
    }

    public class jpkOpakowanie
    {
        [JsonConverter(typeof(SingleOrArrayConverter<TOpakowanie>))]
        public List<TOpakowanie> daneOpak { get; set; }

        public long wart { get; set; }
    }

    public class TOpakowanie
    {
        /// <summary>
        /// Unlike the long amounts elsewhere, these are int. A value outside the int range makes
        /// conversion throw, and SingleOrArrayConverter on daneOpak then yields an empty list.
        /// </summary>
        public int cena { get; set; }

        public int ilosc { get; set; }

        public string nazwa { get; set; }
    }

    public class jpkTotalPa
    {

        public long bezpl { get; set; }

        public long zaplZwrot { get; set; }
    }

    public class TFormaPlatnosci_item
    {
        public bool reszta { get; set; }

        /// <summary>
        /// A float keeps only about seven significant digits, so longer rates from the JSON are
        /// rounded.
        /// </summary>
        public float kursWal { get; set; }

        public string nazwa { get; set; }

        public string waluta { get; set; }

        public string forma { get; set; }

        public long wart { get; set; }

        public long wartWaluty { get; set; }
    }

    public class jpkWolnoclPa
    {
        public string portDoc { get; set; }

        /// <summary>
        /// A lone JSON string here becomes a one-element list.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> portPrzesiadk { get; set; }
    }
}
