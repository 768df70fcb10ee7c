/*
 * JSON data model with a name, a description, an amount and a per-rate list whose items pair an
 * idStPTU string with an int value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MemViewer
{
    public class TFakturaRabNarz
    {
        public string nazwa { get; set; }

        public string opis { get; set; }

        public long wart { get; set; }

        /// <summary>
        /// The list accepts one jpkWartStPTU or an array. Unlike wartWgPTU in TParagonRabatNarzut,
        /// it is written back as an array.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<jpkWartStPTU>))]
        public List<jpkWartStPTU> wartStPTU { get; set; }
    }

    public class jpkWartStPTU
    {
        public string idStPTU { get; set; }

        public int wartStPTU { get; set; }
    }
}
