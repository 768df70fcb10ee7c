using System;

namespace MemViewer
{
    /// <summary>
    /// One element of a JPK document's content: exactly one document kind is set. JPKID, Numer,
    /// DATA and DATALOCAL are not read from the JSON; ProtMem.JpkFileObject.RepackJPK copies them
    /// from the document that is set.
    /// </summary>
    public class jpkContent
    {
        public TDaneParagonu paragon { get; set; }

        public TDaneParagonuAnulowanego paragAnul { get; set; }

        public TDaneFaktury faktura { get; set; }

        public TDaneFakturyAnulowanej faAnul { get; set; }

        public TDaneRaportuDobowego rapDob { get; set; }

        public TDaneRaportuFiskalizacji rapFisk { get; set; }

        public TDaneWydrukuNiefiskalnego wydrNiefisk { get; set; }

        public TDaneZdarzenia zdarzenie { get; set; }

        public long JPKID { get; set; }

        /// <summary>
        /// The document number (nrDok); for a daily report its report number and for an event the
        /// number of its daily report, so both give the fiscal day.
        /// </summary>
        public int Numer { get; set; }

        /// <summary>
        /// When the document was closed, as stored (UTC).
        /// </summary>
        public DateTime DATA { get; set; }

        /// <summary>
        /// The same moment in the printer's local time; MinValue when the document has none.
        /// </summary>
        public DateTime DATALOCAL { get; set; }
    }
}
