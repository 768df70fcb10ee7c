using Newtonsoft.Json;
using System.Collections.Generic;

namespace MemViewer
{
    /// <summary>
    /// One tax rate: its letter and its value in hundredths of a percent (2300 is 23%). A value of
    /// 10000 or more marks the exempt rate.
    /// </summary>
    public class TPtuList_items
    {
        public string id { get; set; }

        public int wart { get; set; }
    }

    public class TNettoVatPtu
    {
        public string idStPTU { get; set; }

        public long netto { get; set; }

        public long vat { get; set; }
    }

    public class TPrzelicznikWaluty_item
    {
        public float kurs { get; set; }

        public string waluta { get; set; }

        public long wart { get; set; }
    }

    /// <summary>
    /// Printed content: text lines, bar codes and graphic (2D) codes. Each accepts one string or
    /// an array.
    /// </summary>
    public class TZawartoscWydruku
    {
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> tekst { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> kodKreskowy { get; set; }

        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> kodGraficzny { get; set; }
    }

    /// <summary>
    /// RSA is the signature as hex text.
    /// </summary>
    public class TPodpis
    {
        public string RSA { get; set; }

        public string SHA { get; set; }
    }

    /// <summary>
    /// Discount (negative wart) or surcharge (positive wart) on one receipt item.
    /// </summary>
    public class TTowarRabatNarzut
    {
        public string nazwa { get; set; }

        public string opis { get; set; }

        public long wart { get; set; }
    }

    public class TAdres
    {
        public string ulica { get; set; }

        public string nrDomu { get; set; }

        public string nrLokalu { get; set; }

        public string kodPocztowy { get; set; }

        public string miejscowosc { get; set; }

        public string poczta { get; set; }
    }
}
