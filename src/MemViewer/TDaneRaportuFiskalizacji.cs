/*
 * JSON data model for a record with a date, a list of TPtuList_items, a string list and a counter.
 * Most of its other fields are plain strings, followed by dates and a signature object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneRaportuFiskalizacji
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int nrDok { get; set; }

        public int DayNo { get; set; }

        public DateTime dataFisk { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }

        /// <summary>
        /// A lone JSON string becomes a one-element list, so readers can always iterate katKasy
        /// when it is present.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<String> katKasy { get; set; }

        public int licznikParag { get; set; }

        public String model { get; set; }

        public String typWlasn { get; set; }

        public String sposobUzytk { get; set; }

        public String firmwareID { get; set; }

        public String sumaZm { get; set; }

        public String kodUS { get; set; }

        public String serwis { get; set; }

        public String serwID { get; set; }

        public String serwName { get; set; }

        public String waluta { get; set; }


        public String nrKasy { get; set; }

        public String kasjer { get; set; }

        public DateTime zakRap { get; set; }

        public DateTime dataLocal { get; set; }

        public TPodpis podpis { get; set; }
    }
}
