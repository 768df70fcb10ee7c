/*
 * JSON data model for a record whose content is a list of TZawartoscWydruku entries, plus document
 * numbers, dates, strings and a signature.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneWydrukuNiefiskalnego
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }

        public int nrDok { get; set; }

        public int DayNo { get; set; }

        /// <summary>
        /// zawart accepts one entry or an array; a malformed value yields an empty list.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<TZawartoscWydruku>))]
        public List<TZawartoscWydruku> zawart { get; set; }

        public DateTime zak { get; set; }

        public DateTime dataLocal { get; set; }

        public String nrKasy { get; set; }

        public String kasjer { get; set; }

        public TPodpis podpis { get; set; }
    }
}
