/*
 * JSON data model for a record with start and end dates, counters and totals. Its two TTotDobowe
 * blocks each hold a gross sum, a tax sum, a per-rate list and a further amount.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneRaportuDobowego
    {

        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public int nrDok { get; set; }

        public int nrRap { get; set; }

        public DateTime rozpSprzed { get; set; }

        public DateTime zakSprzed { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }

        /// <summary>
        /// sprzedPar and sprzedFV share the TTotDobowe shape, so the same code can read both
        /// blocks.
        /// </summary>
        public TTotDobowe sprzedPar { get; set; }

        public TTotDobowe sprzedFV { get; set; }

        public long podatekNal { get; set; }

        public long sprzedBrutto { get; set; }

        public long sprzedNO { get; set; }

        public string waluta { get; set; }

        public int sytAwaryjne { get; set; }

        public int zdarzProgramL { get; set; }

        public int zdarzProgramO { get; set; }

        public int zmBazyTow { get; set; }

        public int liczbaPar { get; set; }

        public int liczbaFa { get; set; }

        public int liczbaParAnul { get; set; }

        public long wartParAnul { get; set; }

        public int liczbaFaAnul { get; set; }

        public long wartFaAnul { get; set; }

        public int dokNiefisk { get; set; }

        public DateTime zakRap { get; set; }

        public DateTime dataLocal { get; set; }

        public string nrKasy { get; set; }

        public string kasjer { get; set; }

        /// <summary>
        /// stPTUzm is a single string, unlike the stPTU list above.
        /// </summary>
        public string stPTUzm { get; set; }

        public TPodpis podpis { get; set; }

        public int grafika { get; set; }

        public string grafikaWNaglowku { get; set; }
    }

    public class TTotDobowe
    {
        public long sumaBrutto { get; set; }

        public long sumaPod { get; set; }

        /// <summary>
        /// Per-rate entries accept a lone object or an array. An unreadable value gives an empty
        /// list, and a missing key leaves it null.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<TNettoVatPtu>))]
        public List<TNettoVatPtu> wartWgPTU { get; set; }

        public long sprzedNO { get; set; }
    }
}
