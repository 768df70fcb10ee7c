/*
 * Describes one invoice as it is read from JSON with Newtonsoft.Json, with the buyer, summary,
 * currency conversions, tax rates, goods lines, advance payment, annotations, signature, footer
 * and payment forms. Each list member carries SingleOrArrayConverter, so the JSON may hold either
 * one object or an array there. The constructor creates the buyer and the summary up front; every
 * other reference member stays null when the JSON leaves it out. The helper types below serve only
 * as parts of this record.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    /// <summary>
    /// Invoice record. It has the cancelled invoice's layout plus the invoice annotations (cash
    /// method, self-billing, reverse charge, exemption and the other flags with their texts).
    /// </summary>
    public class TDaneFaktury
    {
        /// <summary>
        /// ProtMem.JpkFileObject.RepackJPK copies this value into jpkContent.JPKID when this
        /// invoice is the document that is set.
        /// </summary>
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }

        public string grafikaNaFakturze { get; set; }

        public jpkNabywca nabywca { get; set; }

        public string nrFaPC { get; set; }

        /// <summary>
        /// The integer document number, which jpkContent.Numer takes over; nrFaPC beside it is a
        /// separate text number.
        /// </summary>
        public int nrDok { get; set; }

        public int DayNo { get; set; }

        public string nrKasy { get; set; }

        public string kasjer { get; set; }

        public DateTime zakSprzed { get; set; }

        public DateTime dataLocal { get; set; }

        public jpkPodsumowanieFa podsum { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPrzelicznikWaluty_item>))]
        public List<TPrzelicznikWaluty_item> przelicz { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }

        public string waluta { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TFakturaTowar>))]
        public List<TFakturaTowar> towar { get; set; }

        public TFakturaZaliczka zaliczka { get; set; }

        /// <summary>
        /// Several flags here come with a text member that holds their details: zwoln with podstZw,
        /// egzek with daneOrg and daneDluz, przedst with danePrzedst, transTrojstr with
        /// daneTTrojstr and towInne with opisTInn.
        /// </summary>
        public bool metKas { get; set; }

        public bool samofakt { get; set; }

        public bool odwrObc { get; set; }

        public bool zwoln { get; set; }

        public string podstZw { get; set; }

        public bool egzek { get; set; }

        public string daneOrg { get; set; }

        public string daneDluz { get; set; }

        public bool przedst { get; set; }

        public string danePrzedst { get; set; }

        public bool srTransp { get; set; }

        public string dataDop { get; set; }

        public string przebPoj { get; set; }

        public int godzRob { get; set; }

        public bool transTrojstr { get; set; }

        public string daneTTrojstr { get; set; }

        public bool uslTuryst { get; set; }

        public bool towInne { get; set; }

        public string opisTInn { get; set; }

        public TPodpis podpis { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> stopka { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TFormaPlatnosci_item>))]
        public List<TFormaPlatnosci_item> platnosc { get; set; }

        public string wersjaKasaJPK { get; set; }

        /// <summary>
        /// Code that reads nabywca or podsum needs no null check after construction: if the JSON
        /// omits them, they remain empty objects whose strings are null and whose numbers are zero.
        /// </summary>
        public TDaneFaktury()
        {
            this.nabywca = new jpkNabywca();
            this.podsum = new jpkPodsumowanieFa();
        }
    }

    public class jpkNabywca
    {
        public string nazwaNab { get; set; }

        public string adresNab { get; set; }

        public string NIP { get; set; }
    }

    public class jpkPodsumowanieFa
    {
        public long sumaOpust { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TNettoVatPtu>))]
        public List<TNettoVatPtu> sumaNetto { get; set; }

        public long sumaPod { get; set; }

        public long sumaNO { get; set; }

        public long sumaBrutto { get; set; }
    }

    public class TFakturaTowar
    {
        public string nazwa { get; set; }

        /// <summary>
        /// Kept as text, as on the receipt item.
        /// </summary>
        public string ilosc { get; set; }

        public string jm { get; set; }

        public long cenaBrutto { get; set; }

        /// <summary>
        /// Each line has gross, net and VAT amounts as whole numbers, plus the gross unit price.
        /// </summary>
        public long brutto { get; set; }

        public long netto { get; set; }

        public long vat { get; set; }

        public string idStPTU { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> opis { get; set; }

        public TFakturaRabNarz rabat { get; set; }
    }

    public class TFakturaZaliczka
    {
        public long zalPod { get; set; }

        public long zalZapl { get; set; }
    }
}
