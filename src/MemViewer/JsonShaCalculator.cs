/*
 * Computes the SHA-256 digest that a fiscal document's signature covers, from one JSON document
 * held in static state. SetJson parses the text and clears everything left from the previous
 * document, then GetSHA256 picks a hashing path from the document's root key and version. For JPK
 * documents the hashing path also decodes the hex RSA signature, which GetJsonRSA returns
 * afterwards. For eParagon documents the caller must run PrepareJwsBody, SetX5C and
 * PrepareJwsHeader after SetJson and before GetSHA256, because that digest covers the JWS signing
 * input those calls build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace MemViewer
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;   
    

    internal static class JsonShaCalculator
    {
        /// <summary>
        /// Values read from the eParagon document by PrepareJwsBody and used by PrepareJwsHeader to
        /// build the correlation id; they stay empty for other documents.
        /// </summary>
        private static string nrUnik = string.Empty;
        private static string jpkMetaCzas = string.Empty;
        
        /// <summary>
        /// Parsed document and its raw text; CalculateSHA256_jpk_v1_0 hashes the raw text, not the
        /// parsed tree.
        /// </summary>
        private static JObject json = null;
        private static string jsonStr = string.Empty;
        /// <summary>
        /// Signature bytes decoded from the document's hex RSA field, filled as a side effect of
        /// GetSHA256 or PrepareJwsBody; null before that or when the hex has an odd length.
        /// </summary>
        private static byte[] jsonRsa = null;

        private static string x5c = string.Empty;
        private static string eParagonMF = string.Empty;

        /// <summary>
        /// JWS header object plus the base64url header and body; CalculateSHA256_jpk_paragon_v2_0
        /// hashes jws_h and jws_b joined by a dot.
        /// </summary>
        private static JObject jsonJwsH = null;
        private static string jws_h = string.Empty;
        private static string jws_b = string.Empty;

        private const string VersionJPK_2_0 = "JPK_KASA_v2-0";
        private const string VersionJPK_3_0 = "JPK_KASA_v3-0";
        private const string VersionJPK_PARAGON_2_0 = "JPK_KASA_PARAGON_v2-0";

        /// <summary>
        /// Kind of document found in the first content entry, as chosen by GetJsonDocType;
        /// Undefined makes the v3 hash return null.
        /// </summary>
        private enum DocType
        {
            Rec,
            RecCanc,
            Invoice,
            InvoiceCanc,
            DailyReport,
            NonFiscal,
            Fiscalization,
            Undefined
        };

        public static bool IsJsonSet()
        {
            return json != null ? true : false;
        }

        /// <summary>
        /// Returns false, with all state cleared, when the text fails to load as a JSON object. On
        /// success the previous document's derived values are gone as well, so every Prepare call
        /// and SetX5C must come after SetJson.
        /// </summary>
        public static bool SetJson(string jsonString)
        {
            clear();
            try 
            {
                jsonStr = jsonString;
                using (JsonTextReader reader = new JsonTextReader(new StringReader(jsonString)))
                {
                    // Keeps date-like strings as plain strings; otherwise Json.NET would turn them
                    // into dates, and the (string) casts and the re-serialised body would no
                    // longer carry the source text.
                    reader.DateParseHandling = DateParseHandling.None;
                    json = JObject.Load(reader);
                }
            }
            catch 
            { 
                clear();
                return false;
            }
            return true;
        }

        public static byte[] GetJsonRSA()
        {
            return jsonRsa;
        }

        /// <summary>
        /// True when the first content entry has a zdarzenie member. It needs a loaded document,
        /// since json is indexed without a null check.
        /// </summary>
        public static bool IsSkip()
        {
            if (json["JPK"] != null && json["JPK"]["content"] != null && json["JPK"]["content"][0] != null && json["JPK"]["content"][0]["zdarzenie"] != null)
            {
                return true;
            }
            return false;
        }

        public static bool IsEParagon()
        {
            if (json["dokument"] != null && (string)json["dokument"]["naglowek"]["wersja"] == VersionJPK_PARAGON_2_0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A JPK root with version v3-0 uses the field-concatenation hash, and a JPK root with any
        /// other version uses the raw-text hash. A dokument root of the eParagon version uses the
        /// JWS hash, and anything else gives null.
        /// </summary>
        public static byte[] GetSHA256()
        {
            if (json["JPK"] != null)
            {
                if ((string)json["JPK"]["naglowek"]["wersja"] == VersionJPK_3_0)
                {
                    return CalculateSHA256_jpk_v3_0();
                }
                else
                {
                    return CalculateSHA256_jpk_v1_0();
                }
            }
            else if (json["dokument"] != null && (string)json["dokument"]["naglowek"]["wersja"] == VersionJPK_PARAGON_2_0)
            {
                return CalculateSHA256_jpk_paragon_v2_0();
            }

            return null;
        }

        /// <summary>
        /// Does nothing unless the document is an eParagon. The four values are read before
        /// removeRedundantAttributes, because that call deletes the signature and the eParagon
        /// member they come from.
        /// </summary>
        public static void PrepareJwsBody()
        {
            if (!IsEParagon())
            {
                return;
            }
            eParagonMF = (string)json["dokument"]["paragon"]["eParagon.mf.gov.pl"];
            nrUnik = (string)json["dokument"]["podmiot1"]["nrUnik"];
            jpkMetaCzas = (string)json["dokument"]["paragon"]["zakSprzed"];
            jsonRsa = GetTextBytes((string)json["dokument"]["paragon"]["podpis"]["RSA"]);

            removeRedundantAttributes();

            // The body is the whole remaining document in compact form, taken as UTF-8 and
            // base64url-encoded.
            jws_b = ToBase64URL(json.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// Turns PEM text into the bare base64 string that the x5c header entry carries. Call it
        /// after SetJson, which clears x5c.
        /// </summary>
        public static void SetX5C(byte[] rawCertificate)
        {
            string data = Encoding.ASCII.GetString(rawCertificate);

            if (data.Contains("-----BEGIN CERTIFICATE-----"))
            {
                // The removal goes by position, so the begin marker has to sit at the very start
                // of the data.
                data = data.Remove(0, 29);
            }
            // Base64 has no '-', so the first dash left is the start of the end marker, and
            // everything from there on is cut.
            int x = data.IndexOf('-');
            if (x != -1)
            {
                data = data.Remove(x);
            }
            // Only CRLF line breaks are removed; lone LF breaks would stay inside the value.
            data = data.Replace("\r\n", "");
            x5c = data;
        }

        /// <summary>
        /// Needs PrepareJwsBody and SetX5C first, because the header embeds x5c, nrUnik, the
        /// sale-end time and the eParagon value. Example: nrUnik X1 and time T give the
        /// correlationId DFD.X1.T, which is then compacted and base64url-encoded into jpkmetadata.
        /// </summary>
        public static void PrepareJwsHeader()
        {
            JObject jsonMetaData = new JObject();

            string correlationId = "DFD." + nrUnik + "." + jpkMetaCzas;
            jsonMetaData.Add("correlationId", correlationId);
            jsonMetaData.Add("compression", "NONE");

            string jpkmetadata_b = ToBase64URL(jsonMetaData.ToString(Newtonsoft.Json.Formatting.None));

            jsonJwsH = new JObject();

            jsonJwsH.Add("x5c", new JArray(x5c));
            jsonJwsH.Add("alg", "RS256");
            jsonJwsH.Add("jpkmetadata", jpkmetadata_b);
            jsonJwsH.Add("eParagon.mf.gov.pl", eParagonMF);

            // The members are serialised in the order they were added above, and that order fixes
            // the header bytes and therefore the digest.
            jws_h = ToBase64URL(jsonJwsH.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>
        /// Resets every static field so that values from one document never carry over to the next.
        /// </summary>
        private static void clear()
        {
            nrUnik = string.Empty;
            jpkMetaCzas = string.Empty;
            json = null;
            jsonStr = string.Empty;
            jsonRsa = null;
            eParagonMF = string.Empty;
            x5c = string.Empty;
            jsonJwsH = null;
            jws_h = string.Empty;
            jws_b = string.Empty;
        }

        /// <summary>
        /// Hashes the document's raw text with the signature cut off, encoded in CP852. Returns
        /// null when the first content entry holds no known document or when that document lacks
        /// podpis.RSA.
        /// </summary>
        private static byte[] CalculateSHA256_jpk_v1_0()
        {
            JObject jsonDoc = GetJsonDoc((JObject)json["JPK"]["content"][0]);
            if (jsonDoc == null)
            {
                return null;
            }
            if (jsonDoc["podpis"] == null)
            {
                return null;
            }
            if (jsonDoc["podpis"]["RSA"] == null)
            {
                return null;
            }
            jsonRsa = GetTextBytes((string)jsonDoc["podpis"]["RSA"]);
            
            // Cuts at the last podpis key, then back to the comma before it. It then closes the
            // document, the content entry, the content array, the JPK object and the root with
            // }}]}}, which matches the text only when podpis is the document's last member. If no
            // podpis key is found, the whole text is hashed.
            int x = jsonStr.LastIndexOf("\"podpis\":");
            if (x != -1)
            {
                jsonStr = jsonStr.Remove(x);
                x = jsonStr.LastIndexOf(',');
                jsonStr = jsonStr.Remove(x);
                jsonStr += "}}]}}";
            }
            return ComputeSHA256((Encoding.GetEncoding("CP852").GetBytes(jsonStr)));
        }

        /// <summary>
        /// Hashes a concatenation rather than the JSON: NIP and nrUnik, then the fields of that
        /// document type, uppercased and encoded in CP852. Example: NIP 111, nrUnik ab1 and a
        /// receipt with nrDok 12, sumaBrutto 5.00 and zakSprzed t give 111AB1125.00T.
        /// </summary>
        private static byte[] CalculateSHA256_jpk_v3_0()
        {
            JObject jsonDoc = GetJsonDoc((JObject)json["JPK"]["content"][0]);
            DocType jsonDocType = GetJsonDocType((JObject)json["JPK"]["content"][0]);

            if (jsonDoc == null)
            {
                return null;
            }
            string hashBase = string.Empty;
            jsonRsa = GetTextBytes((string)jsonDoc["podpis"]["RSA"]);

            hashBase += (string)json["JPK"]["podmiot1"]["NIP"];
            hashBase += (string)json["JPK"]["podmiot1"]["nrUnik"];
            try
            {
                switch (jsonDocType)
                {
                    case DocType.Rec:
                    case DocType.RecCanc:
                    case DocType.Invoice:
                    case DocType.InvoiceCanc:
                        hashBase += (string)jsonDoc["nrDok"];
                        // sumaBrutto is optional and is left out when absent. Other missing fields
                        // add nothing, because casting a null token gives null and concatenating
                        // null adds an empty string. A member that is an object or an array makes
                        // the cast throw, and the catch turns that into null.
                        if (jsonDoc["podsum"] != null && jsonDoc["podsum"]["sumaBrutto"] != null)
                        {
                            hashBase += (string)jsonDoc["podsum"]["sumaBrutto"];
                        }
                        hashBase += (string)jsonDoc["zakSprzed"];
                        break;
                    case DocType.Fiscalization:
                        hashBase += (string)jsonDoc["dataFisk"];
                        hashBase += (string)jsonDoc["sumaZm"];
                        hashBase += (string)jsonDoc["serwID"];
                        break;
                    case DocType.DailyReport:
                        hashBase += (string)jsonDoc["sprzedBrutto"];
                        hashBase += (string)jsonDoc["podatekNal"];
                        hashBase += (string)jsonDoc["zakRap"];
                        break;
                    case DocType.NonFiscal:
                        hashBase += (string)jsonDoc["nrDok"];
                        hashBase += (string)jsonDoc["zak"];
                        break;
                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
            return ComputeSHA256(Encoding.GetEncoding("CP852").GetBytes(hashBase.ToUpper()));
        }

        /// <summary>
        /// Returns the first document object present in the content entry, checking keys in the
        /// same order as GetJsonDocType so that the document and its type agree. Returns null when
        /// none of the seven keys is present.
        /// </summary>
        private static JObject GetJsonDoc(JObject contentZero)
        {
            if (contentZero["faktura"] != null)
            {
                return (JObject)contentZero["faktura"];
            }
            else if (contentZero["faAnul"] != null)
            {
                return (JObject)contentZero["faAnul"];
            }
            else if (contentZero["paragon"] != null)
            {
                return (JObject)contentZero["paragon"];
            }
            else if (contentZero["paragAnul"] != null)
            {
                return (JObject)contentZero["paragAnul"];
            }
            else if (contentZero["rapDob"] != null)
            {
                return (JObject)contentZero["rapDob"];
            }
            else if (contentZero["rapFisk"] != null)
            {
                return (JObject)contentZero["rapFisk"];
            }
            else if (contentZero["wydrNiefisk"] != null)
            {
                return (JObject)contentZero["wydrNiefisk"];
            }
            return null;
        }

        private static DocType GetJsonDocType(JObject contentZero)
        {
            if (contentZero["faktura"] != null)
            {
                return DocType.Invoice;
            }
            else if (contentZero["faAnul"] != null)
            {
                return DocType.InvoiceCanc;
            }
            else if (contentZero["paragon"] != null)
            {
                return DocType.Rec;
            }
            else if (contentZero["paragAnul"] != null)
            {
                return DocType.RecCanc;
            }
            else if (contentZero["rapDob"] != null)
            {
                return DocType.DailyReport;
            }
            else if (contentZero["rapFisk"] != null)
            {
                return DocType.Fiscalization;
            }
            else if (contentZero["wydrNiefisk"] != null)
            {
                return DocType.NonFiscal;
            }

            return DocType.Undefined;
        }

        /// <summary>
        /// The JWS signing input is the header and body joined by a dot. If the Prepare calls are
        /// skipped, both parts are empty and the digest covers a lone dot.
        /// </summary>
        private static byte[] CalculateSHA256_jpk_paragon_v2_0()
        {
            string data = jws_h + "." + jws_b;
            return ComputeSHA256(Encoding.GetEncoding("CP852").GetBytes(data));
        }

        /// <summary>
        /// Removes from paragon the members left out of the signed body, including the signature
        /// and the eParagon value that goes into the header. Each removal is guarded, so absent
        /// members cause no error, and members not listed here stay.
        /// </summary>
        private static void removeRedundantAttributes()
        {
            if (!IsEParagon())
            {
                return;
            }
            JObject oJPK = (JObject)json["dokument"]["paragon"];

            if (oJPK["dataLocal"] != null)
            {
                oJPK.Property("dataLocal").Remove();
            }
            if (oJPK["DayNo"] != null)
            {
                oJPK.Property("DayNo").Remove();
            }
            if (oJPK["grafikaWNaglowku"] != null)
            {
                oJPK.Property("grafikaWNaglowku").Remove();
            }
            if (oJPK["stopka"] != null)
            {
                oJPK.Property("stopka").Remove();
            }
            // For each line item, only the zaliczka member of its towar object is dropped.
            if (oJPK["pozycja"] != null)
            {
                JArray pozycje = (JArray)oJPK["pozycja"];
                for (int i = 0; i < pozycje.Count; i++)
                {
                    if (pozycje[i]["towar"] != null)
                    {
                        JObject towar = (JObject)pozycje[i]["towar"];
                        if (towar["zaliczka"] != null)
                        {
                            towar.Property("zaliczka").Remove();
                        }
                    }
                }
            }
            if (oJPK["podpis"] != null)
            {
                oJPK.Property("podpis").Remove();
            }
            if (oJPK["eParagon.mf.gov.pl"] != null)
            {
                oJPK.Property("eParagon.mf.gov.pl").Remove();
            }
            if (oJPK["eDocRepoNo"] != null)
            {
                oJPK.Property("eDocRepoNo").Remove();
            }
            if (oJPK["eDocClientId"] != null)
            {
                oJPK.Property("eDocClientId").Remove();
            }
            if (oJPK["eDocClientIdType"] != null)
            {
                oJPK.Property("eDocClientIdType").Remove();
            }
            if (oJPK["daneDodatkowe"] != null)
            {
                oJPK.Property("daneDodatkowe").Remove();
            }
            if (oJPK["kodLoteryjny"] != null)
            {
                oJPK.Property("kodLoteryjny").Remove();
            }
        }

        /// <summary>
        /// Decodes a hex string two characters at a time: for example, 0aFF gives the bytes 0A and
        /// FF. An odd length gives null, and a pair that fails to parse becomes 0 instead of
        /// raising an error.
        /// </summary>
        private static byte[] GetTextBytes(string stringData)
        {
            List<byte> newByteArr = new List<byte>();
            if (stringData.Length % 2 == 0)
            {
                for (int i = 0; i < stringData.Length; i += 2)
                {
                    Byte c = 0;
                    Byte.TryParse("" + stringData[i] + stringData[i + 1], System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out c);
                    newByteArr.Add(c);
                }
            }
            else
            {
                return null;
            }
            return newByteArr.ToArray();
        }

        private static byte[] ComputeSHA256(byte[] data)
        {
            SHA256Managed sha = new SHA256Managed();
            return sha.ComputeHash(data);
        }

        private static string ToBase64URL(string data)
        {
            return ToBase64URL(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Base64url without padding: the bytes FB FF encode as +/8= in standard base64 and come
        /// out as -_8.
        /// </summary>
        private static string ToBase64URL(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
