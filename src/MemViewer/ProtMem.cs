using MemViewer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ProtMem
{
    /// <summary>
    /// One entry of the protected memory listing: a file or folder under /pmUposDir/pchr on the
    /// printer's SD card. The printer lists an entry as three lines: "f" or "d" followed at once by
    /// the device path, the size in bytes, and the date (yyyy-MM-dd HH:mm:ss). The kinds come from
    /// the path under pchr: .json and .index files in dziennik/ (the day files
    /// &lt;nrUnik&gt;_&lt;DDDD&gt; and globalindex.json), *.bmp the graphics, certs/ the PEM
    /// certificates and cloud/ the files waiting to be sent.
    /// </summary>
    public class SDFile
    {
        private const string katalogPchr = "/pmUposDir/pchr";

        private string sciezka;

        /// <summary>
        /// An entry of the printer's listing. The date is not used.
        /// </summary>
        public SDFile(string typeAndPath, string size, string date)
        {
            IsDirectory = typeAndPath.StartsWith("d");
            sciezka = typeAndPath.Substring(1);
            int rozmiar;
            int.TryParse(size, out rozmiar);
            AsciiLength = rozmiar;
        }

        /// <summary>
        /// An entry built from a local folder in the listing's form; its file is already on disk,
        /// so it starts loaded.
        /// </summary>
        public SDFile(string typeAndPath, int size, DateTime lastWrite) : this(typeAndPath, "", "")
        {
            AsciiLength = size;
            IsLoaded = true;
        }

        /// <summary>
        /// Size in bytes as listed.
        /// </summary>
        public int AsciiLength { get; private set; }

        public bool IsDirectory { get; private set; }

        public bool IsFile
        {
            get { return !IsDirectory; }
        }

        public bool IsLoaded { get; set; }

        public bool ToBeLoaded { get; set; }

        public bool IsLocal { get; set; }

        /// <summary>
        /// Only entries under pchr are taken.
        /// </summary>
        public bool IsAllowed
        {
            get { return sciezka.StartsWith(katalogPchr); }
        }

        /// <summary>
        /// The path under pchr, starting with '/'; "" for pchr itself.
        /// </summary>
        public string LocalPath
        {
            get { return sciezka.Substring(katalogPchr.Length); }
        }

        public string LocalName
        {
            get { return sciezka.Substring(sciezka.LastIndexOf('/') + 1); }
        }

        /// <summary>
        /// Asks the printer for this file; spaces in the path are sent as '~'.
        /// </summary>
        public string DownloadCommand
        {
            get { return "ESC MFB LeB " + sciezka.Replace(' ', '~') + " ESC MFE"; }
        }

        public bool IsIndex
        {
            get { return IsFile && LocalPath.StartsWith("/dziennik/") && LocalPath.EndsWith(".index"); }
        }

        public bool IsJson
        {
            get { return IsFile && LocalPath.StartsWith("/dziennik/") && LocalPath.EndsWith(".json"); }
        }

        public bool IsGraphic
        {
            get { return IsFile && LocalPath.EndsWith(".bmp"); }
        }

        public bool IsCerts
        {
            get { return IsFile && LocalPath.StartsWith("/certs/"); }
        }

        public bool IsCloud
        {
            get { return IsFile && LocalPath.StartsWith("/cloud/"); }
        }

        /// <summary>
        /// The DDDD of a day file named &lt;nrUnik&gt;_&lt;DDDD&gt;.json or .index; 0 for other
        /// entries.
        /// </summary>
        public int FiscalDay
        {
            get
            {
                int dzien = 0;
                int podkreslnik = LocalName.LastIndexOf('_');
                int kropka = LocalName.LastIndexOf('.');
                if ((IsJson || IsIndex) && podkreslnik != -1)
                    int.TryParse(LocalName.Substring(podkreslnik + 1, kropka - podkreslnik - 1), out dzien);
                return dzien;
            }
        }
    }

    /// <summary>
    /// One entry of dziennik/globalindex.json: a closed fiscal day.
    /// </summary>
    public class GlobalIndexFile
    {
        public GlobalIndex Doba { get; set; }
    }

    /// <summary>
    /// The day's number and the JPKIDs and times (UTC) of its first and last documents.
    /// </summary>
    public class GlobalIndex
    {
        public int DayNo { get; set; }

        public long JPKIDFrom { get; set; }

        public long JPKIDTo { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }
    }

    /// <summary>
    /// One entry of a day's .index file, which lists the documents of the day's .json.
    /// </summary>
    public class JsonIndexFile
    {
        public JsonIndexDokument Dokument { get; set; }
    }

    /// <summary>
    /// type holds a JsonIndexType value. beg_pos and end_pos are character offsets in the day's
    /// .json read as CP852, end exclusive; time is the document's time in seconds since
    /// 1970-01-01 UTC.
    /// </summary>
    public class JsonIndexDokument
    {
        public long JPKID { get; set; }

        public int type { get; set; }

        public int beg_pos { get; set; }

        public int end_pos { get; set; }

        public long time { get; set; }

        [JsonIgnore]
        public DateTime GetDateTime
        {
            get { return DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime; }
        }
    }

    public enum JsonIndexType
    {
        NEJ_DFI_TYPE_NOT_DEFINED = 0,
        NEJ_DFI_TYPE_RECEIPT = 1,
        NEJ_DFI_TYPE_RECEIPT_CANC = 2,
        NEJ_DFI_TYPE_INVOICE = 3,
        NEJ_DFI_TYPE_INVOICE_CANC = 4,
        NEJ_DFI_TYPE_DAY_REP = 5,
        NEJ_DFI_TYPE_FISC_REP = 6,
        NEJ_DFI_TYPE_NONFISC = 7,
        NEJ_DFI_TYPE_EVENT = 8
    }

    /// <summary>
    /// What a protected memory report asks for: a range (days, dates, JPKIDs or document numbers),
    /// a document type, an event type (-1 all) and an optional search by rate, name or NIP.
    /// </summary>
    public class Request
    {
        public enum RequestType
        {
            allRange,
            byFiscalDay,
            byDate,
            byJpkId,
            byDokNr
        }

        public enum AdvancedSearch
        {
            none,
            searchRates,
            searchNames,
            searchNip
        }

        /// <summary>
        /// searchRate -1 and empty texts search nothing.
        /// </summary>
        public class AdvancedParams
        {
            public int searchRate = -1;
            public string searchName = "";
            public string searchNIP = "";
        }

        public RequestType Type;
        public JsonIndexType JsonType;
        public int EventType = -1;
        public int FiskalDayStart;
        public int FiskalDayEnd;
        public int DocNrFrom;
        public int DocNrTo;
        public long JPKIDFrom;
        public long JPKIDTo;
        public DateTime StartDate;
        public DateTime EndDate;
        public AdvancedSearch advSearch;
        public AdvancedParams advParams = new AdvancedParams();
    }

    /// <summary>
    /// One element of a day's .json: a JPK document {"JPK":{naglowek, podmiot1, content:[…]}}
    /// or an e-receipt {"dokument":{naglowek, podmiot1, paragon}}.
    /// </summary>
    public class JpkFileObject
    {
        public JpkDokument JPK { get; set; }

        public JpkEParagon dokument { get; set; }

        /// <summary>
        /// The element's documents, each with JPKID, Numer, DATA and DATALOCAL taken from it.
        /// </summary>
        public IEnumerable<jpkContent> RepackJPK()
        {
            List<jpkContent> lista = new List<jpkContent>();
            if (JPK != null && JPK.content != null)
                lista.AddRange(JPK.content);
            if (dokument != null && dokument.paragon != null)
                lista.Add(new jpkContent { paragon = dokument.paragon });
            foreach (jpkContent c in lista)
            {
                if (c.paragon != null)
                    Uzupelnij(c, c.paragon.JPKID, c.paragon.nrDok, c.paragon.zakSprzed, c.paragon.dataLocal);
                else if (c.paragAnul != null)
                    Uzupelnij(c, c.paragAnul.JPKID, c.paragAnul.nrDok, c.paragAnul.zakSprzed, c.paragAnul.dataLocal);
                else if (c.faktura != null)
                    Uzupelnij(c, c.faktura.JPKID, c.faktura.nrDok, c.faktura.zakSprzed, c.faktura.dataLocal);
                else if (c.faAnul != null)
                    Uzupelnij(c, c.faAnul.JPKID, c.faAnul.nrDok, c.faAnul.zakSprzed, c.faAnul.dataLocal);
                else if (c.rapDob != null)
                    Uzupelnij(c, c.rapDob.JPKID, c.rapDob.nrRap, c.rapDob.zakRap, c.rapDob.dataLocal);
                else if (c.rapFisk != null)
                    Uzupelnij(c, c.rapFisk.JPKID, c.rapFisk.nrDok, c.rapFisk.zakRap, c.rapFisk.dataLocal);
                else if (c.wydrNiefisk != null)
                    Uzupelnij(c, c.wydrNiefisk.JPKID, c.wydrNiefisk.nrDok, c.wydrNiefisk.zak, c.wydrNiefisk.dataLocal);
                else if (c.zdarzenie != null)
                    Uzupelnij(c, c.zdarzenie.JPKID, c.zdarzenie.nrRapDob, c.zdarzenie.dataCzas, c.zdarzenie.dataLocal);
            }
            return lista;
        }

        private static void Uzupelnij(jpkContent c, long jpkid, int numer, DateTime data, DateTime dataLocal)
        {
            c.JPKID = jpkid;
            c.Numer = numer;
            c.DATA = data;
            c.DATALOCAL = dataLocal;
        }
    }

    public class JpkDokument
    {
        [JsonConverter(typeof(SingleOrArrayConverter<jpkContent>))]
        public List<jpkContent> content { get; set; }
    }

    public class JpkEParagon
    {
        public TDaneParagonu paragon { get; set; }
    }
}
