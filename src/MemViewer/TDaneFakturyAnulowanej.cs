/*
 * Data model that Newtonsoft.Json fills from one JSON record of identifiers, dates, strings,
 * nested objects and lists. Each List property carries SingleOrArrayConverter, so the JSON may
 * hold one object or an array there.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{

    public class TDaneFakturyAnulowanej
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }

        public string grafikaNaFakturze { get; set; }

        public jpkNabywca nabywca { get; set; }

        public string nrFaPC { get; set; }

        public int nrDok { get; set; }

        public int DayNo { get; set; }

        public string nrKasy { get; set; }

        public string kasjer { get; set; }

        public DateTime zakSprzed { get; set; }

        public DateTime dataLocal { get; set; }

        public jpkPodsumowanieFa podsum { get; set; }

        /// <summary>
        /// If a key is missing from the JSON, the converter is not called and the list stays null.
        /// Only a present but unreadable value becomes an empty list.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<TPrzelicznikWaluty_item>))]
        public List<TPrzelicznikWaluty_item> przelicz { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }

        public string waluta { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TFakturaTowar>))]
        public List<TFakturaTowar> towar { get; set; }

        public TFakturaZaliczka zaliczka { get; set; }

        public TPodpis podpis { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> stopka { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TFormaPlatnosci_item>))]
        public List<TFormaPlatnosci_item> platnosc { get; set; }

        public string wersjaKasaJPK { get; set; }

        /// <summary>
        /// nabywca and podsum are created up front so they are non-null even when the JSON omits
        /// them. Other object properties such as zaliczka and podpis stay null when absent.
        /// </summary>
        public TDaneFakturyAnulowanej()
        {
            this.nabywca = new jpkNabywca();
            this.podsum = new jpkPodsumowanieFa();
        }
    }
}
