/*
 * JSON data model for a record with dates, a counter and a typ object. In typ, the JSON key names
 * the variant: each key from "01" to "21" maps to its own property, so after reading, only the
 * properties whose keys appeared are non-null. Nine keys share TTypZdarzenia00, which carries just
 * an info string. The other twelve have their own classes, which add fields such as a rate list, a
 * time, strings, an int mode, an address or scheduling attributes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MemViewer
{
    public class TDaneZdarzenia
    {
        public long JPKID { get; set; }

        public int pamiecChr { get; set; }

        public DateTime dataCzas { get; set; }

        public DateTime dataLocal { get; set; }

        public int nrRapDob { get; set; }

        public TTypZdarzenia typ { get; set; }
    }

    /// <summary>
    /// JsonProperty maps the numeric keys because C# identifiers cannot start with a digit. Code
    /// reading this object must check each property for null to find which key was present.
    /// </summary>
    public class TTypZdarzenia
    {
        [JsonProperty("01")]
        public TTypZdarzenia00 _01 { get; set; }
        [JsonProperty("02")]
        public TTypZdarzenia00 _02 { get; set; }
        [JsonProperty("03")]
        public TTypZdarzenia00 _03 { get; set; }
        [JsonProperty("04")]
        public TTypZdarzenia00 _04 { get; set; }
        [JsonProperty("05")]
        public TTypZdarzenia00 _05 { get; set; }
        [JsonProperty("06")]
        public TTypZdarzenia00 _06 { get; set; }
        [JsonProperty("07")]
        public TTypZdarzenia07 _07 { get; set; }
        [JsonProperty("08")]
        public TTypZdarzenia08 _08 { get; set; }
        [JsonProperty("09")]
        public TTypZdarzenia09 _09 { get; set; }
        [JsonProperty("10")]
        public TTypZdarzenia10 _10 { get; set; }
        [JsonProperty("11")]
        public TTypZdarzenia00 _11 { get; set; }
        [JsonProperty("12")]
        public TTypZdarzenia00 _12 { get; set; }
        [JsonProperty("13")]
        public TTypZdarzenia13 _13 { get; set; }
        [JsonProperty("14")]
        public TTypZdarzenia14 _14 { get; set; }
        [JsonProperty("15")]
        public TTypZdarzenia15 _15 { get; set; }
        [JsonProperty("16")]
        public TTypZdarzenia16 _16 { get; set; }
        [JsonProperty("17")]
        public TTypZdarzenia17 _17 { get; set; }
        [JsonProperty("18")]
        public TTypZdarzenia18 _18 { get; set; }
        [JsonProperty("19")]
        public TTypZdarzenia19 _19 { get; set; }
        [JsonProperty("20")]
        public TTypZdarzenia00 _20 { get; set; }
        [JsonProperty("21")]
        public TTypZdarzenia21 _21 { get; set; }
    }

    /// <summary>
    /// Shared by keys 01 to 06, 11, 12 and 20, which only carry info.
    /// </summary>
    public class TTypZdarzenia00
    {
        public String info { get; set; }
    }

    public class TTypZdarzenia07
    {
        public String info { get; set; }

        /// <summary>
        /// The rate list accepts a lone object or an array, as in the record classes.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<TPtuList_items>))]
        public List<TPtuList_items> stPTU { get; set; }
    }

    public class TTypZdarzenia08
    {
        public String info { get; set; }

        public DateTime czasZm { get; set; }
    }

    public class TTypZdarzenia09
    {
        public String info { get; set; }

        public String walutaZm { get; set; }
    }

    public class TTypZdarzenia10
    {
        public String info { get; set; }

        public String konfigZm { get; set; }

        public String konfigTyp { get; set; }
    }

    public class TTypZdarzenia13
    {
        public String info { get; set; }

        public String firmwareId { get; set; }

        public String sumaZm { get; set; }
    }

    public class TTypZdarzenia14
    {
        public String info { get; set; }

        public int tryb { get; set; }
    }

    public class TTypZdarzenia15
    {
        public String info { get; set; }

        public String pamZm { get; set; }
    }


    public class TTypZdarzenia16
    {
        public String info { get; set; }

        public String serwID { get; set; }
    }

    public class TTypZdarzenia17
    {
        public String info { get; set; }

        public String noweZr { get; set; }
    }

    public class TTypZdarzenia18
    {
        public String info { get; set; }

        /// <summary>
        /// The address arrives as a nested TAdres object, not as a string.
        /// </summary>
        public TAdres adresZm { get; set; }
    }

    public class TTypZdarzenia19
    {
        public String info { get; set; }

        public String kluczZm { get; set; }

        public String kluczTyp { get; set; }
    }

    public class TTypZdarzenia21
    {
        public String info { get; set; }

        /// <summary>
        /// Only key 21 carries a nested object of three scheduling fields.
        /// </summary>
        public TAtrybutyHarmonogramu atrybuty { get; set; }
    }

    public class TAtrybutyHarmonogramu
    {
        /// <summary>
        /// These are plain int and string values taken as given, with no range check.
        /// </summary>
        public int sendFreqEventHub { get; set; }
        public int checkFreqWebApi { get; set; }
        public string shippmentType { get; set; }
    }
}
