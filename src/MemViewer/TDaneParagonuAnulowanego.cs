/*
 * JSON data model for a record that has the same fields and nested types as TDaneParagonu, without
 * the three eDoc strings and IsEDoc. Its list properties accept a lone object or an array through
 * SingleOrArrayConverter; a missing key leaves the list null, and an unreadable value gives an
 * empty list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneParagonuAnulowanego
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }

        public int nrDok { get; set; }

        public int DayNo { get; set; }

        /// <summary>
        /// TPozycja also reaches TParagonRabatNarzut.wartWgPTU, so that nested list keeps its
        /// single-or-array shape when serialized back.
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

        public string wersjaKasaJPK { get; set; }
    }
}
