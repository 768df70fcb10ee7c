/*
 * Handles signature verification for a single document number (JPKID) in the main window. The
 * button handler asks for the number and uses the global day index to find which fiscal days may
 * hold it. It then starts a worker thread that requests those days' data and calls
 * VerifySingleJPK. VerifySingleJPK finds the document's JSON text through the day's index file,
 * then gets a SHA-256 value from JsonShaCalculator and, through certData, the hash carried inside
 * the RSA signature. Both hashes go back through ref parameters captured by the thread delegate,
 * and are formatted into 32-character lines with MultiLine before being shown.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExtForms;
using FMStructs;
using FMStructs.Journal;
using Newtonsoft.Json;
using ProtMem;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// Only files already marked as loaded in protFiles are read, so the caller must have
        /// requested the matching days first. The two ref arrays keep their incoming values unless
        /// the document is found and processed.
        /// </summary>
        private void VerifySingleJPK(long JpkIdToVerify, ref byte[] CalculatedHash, ref byte[] HashFromRSA)
        {
            var protData = protFiles;
            
            var jsonFiles = new List<SDFile>();
            foreach (var theFile in protData)
            {
                if (theFile.IsLoaded && theFile.IsJson)
                {
                    jsonFiles.Add(theFile);
                }
            }

            foreach (var jsonDayFile in jsonFiles)
            {
                int currentTheFileDay = jsonDayFile.FiscalDay;
                var indexRead = true;

                // The day file's whole text is read in CP852 because the index positions are
                // character offsets into this same text.
                var fileData = File.ReadAllText(protDirPath + jsonDayFile.LocalPath, Encoding.GetEncoding("CP852"));

                // A day file whose index file for the same fiscal day is missing or not loaded is
                // skipped.
                if (protData.Exists(f => f.IsIndex && f.IsLoaded && f.FiscalDay == currentTheFileDay))
                {
                    #region read and process
                    List<JsonIndexFile> jsonIndex = new List<JsonIndexFile>();
                    try
                    {
                        var indexFile = protData.Find(f => f.IsIndex && f.IsLoaded && f.FiscalDay == currentTheFileDay);
                        jsonIndex = JsonConvert.DeserializeObject<List<JsonIndexFile>>(File.ReadAllText(protDirPath + indexFile.LocalPath, Encoding.GetEncoding("CP852")));
                    }
                    catch
                    {
                        // A failed read or parse of the index only sets this flag, and this day
                        // then reports a load error in the status bar.
                        indexRead = false;
                    }

                    if (indexRead)
                    {
                        //very naive way to search index entries, but currently is sufficient... maybe in future optimisation needed
                        foreach (var jsonEntry in jsonIndex)
                        {
                            // When the JPKID matches, this loop is always left afterwards, either
                            // through one of the early breaks or through the break at the end. The
                            // outer loop then continues with the next day file.
                            if (jsonEntry.Dokument.JPKID == JpkIdToVerify)
                            {
                                int beginning_position = jsonEntry.Dokument.beg_pos;
                                int terminating_position = jsonEntry.Dokument.end_pos;

                                if (fileData.Length > terminating_position)
                                {
                                    // The two Remove calls keep characters from beg_pos up to, but
                                    // not including, end_pos; example: beg_pos 10 and end_pos 25
                                    // keep the 15 characters at 10 to 24.
                                    string documentJson = fileData.Remove(terminating_position);
                                    documentJson = documentJson.Remove(0, beginning_position);
                                    try
                                    {
                                        byte[] calculatedSha = null;
                                        byte[] rsaSignature = null;
                                        List<SDFile> certFiles = null;
                                        var certPaths = new List<string>();

                                        // Any early break inside this block only leaves the index
                                        // loop, so the ref hashes stay as they were for this day.
                                        if (JsonShaCalculator.SetJson(documentJson))
                                        {
                                            if (JsonShaCalculator.IsSkip())
                                            {
                                                break;
                                            }

                                            if (JsonShaCalculator.IsEParagon())
                                            {
                                                certFiles = protData.FindAll(chr => chr.IsCerts && chr.IsFile && chr.IsLoaded);
                                                if (certFiles.Count == 0)
                                                {
                                                    break;
                                                }

                                                for (int i = 0; i < certFiles.Count; i++)
                                                {
                                                    certPaths.Add(certFiles[i].LocalPath);
                                                }

                                                // certPaths is tested again after this call, so an
                                                // empty list at this point ends processing of this
                                                // document for this day.
                                                certData.CheckCertsWithHistoric(certPaths, protDirPath);
                                                if (certPaths.Count == 0)
                                                {
                                                    break;
                                                }

                                                // The first certificate is placed in the JWS header
                                                // (x5c) before the hash is taken, because the header
                                                // is part of the hashed data.
                                                byte[] firstCert = File.ReadAllBytes(protDirPath + certPaths[0]);
                                                JsonShaCalculator.PrepareJwsBody();
                                                JsonShaCalculator.SetX5C(firstCert);
                                                JsonShaCalculator.PrepareJwsHeader();
                                            }

                                            calculatedSha = JsonShaCalculator.GetSHA256();
                                            rsaSignature = JsonShaCalculator.GetJsonRSA();
                                        }

                                        if (rsaSignature == null)
                                        {
                                            break;
                                        }

                                        if (JsonShaCalculator.IsEParagon())
                                        {
                                            byte[] certBytes = File.ReadAllBytes(protDirPath + certPaths[0]);
                                            // If the first certificate does not match, every later
                                            // certificate is tried in turn. Its x5c is written
                                            // into the header and the SHA is recomputed, because a
                                            // different header changes the hash. The loop stops at
                                            // the first match; if none matches, certBytes and
                                            // calculatedSha hold the last certificate's values.
                                            if (!certData.VerifySignatureRSA(calculatedSha, rsaSignature, certBytes))
                                            {
                                                for (int n = 1; n < certPaths.Count; n++)
                                                {
                                                    certBytes = File.ReadAllBytes(protDirPath + certPaths[n]);
                                                    JsonShaCalculator.SetX5C(certBytes);
                                                    JsonShaCalculator.PrepareJwsHeader();
                                                    calculatedSha = JsonShaCalculator.GetSHA256();
                                                    if (certData.VerifySignatureRSA(calculatedSha, rsaSignature, certBytes))
                                                    {
                                                        break;
                                                    }
                                                }
                                            }

                                            CalculatedHash = calculatedSha;
                                            // Reversing, taking 32 bytes from the start and
                                            // reversing back keeps the last 32 bytes of the
                                            // decrypted block in their original order. That is the
                                            // length of a SHA-256 digest; example: a 256-byte
                                            // block yields bytes 224 to 255.
                                            HashFromRSA = certData.DecryptRSA(rsaSignature, certBytes);
                                            Array.Reverse(HashFromRSA);
                                            HashFromRSA = Extensions.SubArray(HashFromRSA, 0, 32);
                                            Array.Reverse(HashFromRSA);
                                        }
                                        else
                                        {
                                            certData.VerifySignatureRSA(calculatedSha, rsaSignature);
                                            CalculatedHash = calculatedSha;
                                            // This path decrypts the signature without certificate
                                            // bytes and trims the result to its last 32 bytes in
                                            // the same way.
                                            HashFromRSA = certData.DecryptRSAHistoric(rsaSignature);
                                            Array.Reverse(HashFromRSA);
                                            HashFromRSA = Extensions.SubArray(HashFromRSA, 0, 32);
                                            Array.Reverse(HashFromRSA);
                                        }
                                    }
                                    catch
                                    {
                                        // A hash that could not be recovered is not shown.
                                        HashFromRSA = null;
                                        SetStatusLabel("Błąd weryfikacji podpisu");
                                    }
                                    
                                }
                                else
                                {
                                    SetStatusLabel("Błąd Wczytania Pliku do Weryfikacji");
                                }

                                break;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        SetStatusLabel("Błąd Wczytania Pliku do Weryfikacji");
                    }
                }
                
            }
        }
        
        /// <summary>
        /// Runs only when notBusy allows it. The lookup and verification run on _watek so the form
        /// stays responsive, and the result reaches the user through UIThreadMsg.
        /// </summary>
        private void btnVerifyJpkid_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var jpkidDialog = new oknoJpkidVer();
                jpkidDialog.NazwaOkna = "Weryfikacja Podpisu";
                jpkidDialog.GroupName = "";
                jpkidDialog.Label = "JPKID";
                
                List<int> indeksy = new List<int>();
                if (jpkidDialog.ShowDialog() == DialogResult.OK)
                {
                    if (jpkidDialog.JPKID <= 0)
                    {
                        MessageBox.Show(wlascicielKomunikatow, "Błędny Numer JPKID");
                        return;
                    }

                    op.Clear();
                    // Clears the output and the RSA error flag before a new verification, so state
                    // from an earlier run does not carry over.
                    protPokaz.enounteredRSAError = false;

                    Request requestData = new Request();
                    requestData.JsonType = JsonIndexType.NEJ_DFI_TYPE_NOT_DEFINED;
                    long jpkIdFrom = jpkidDialog.JPKID;
                    long jpkIdTo = jpkidDialog.JPKID;
                    requestData.Type = Request.RequestType.byJpkId;
                    requestData.JPKIDFrom = jpkIdFrom;
                    requestData.JPKIDTo = jpkIdTo;

                    // A day is selected when its JPKID range overlaps the requested one. Example:
                    // with day ranges 1-100, 101-200 and 201-300 and JPKID 150, the second day is
                    // added. The third fails the test, and its upper bound 300 exceeds 150, so the
                    // loop stops there. This early stop assumes the global index lists days in
                    // ascending JPKID order.
                    foreach (var gFile in protGlobalIndex)
                    {
                        if ((jpkIdFrom >= gFile.Doba.JPKIDFrom && jpkIdFrom <= gFile.Doba.JPKIDTo)
                            || (jpkIdTo >= gFile.Doba.JPKIDFrom && jpkIdTo <= gFile.Doba.JPKIDTo)
                            || (gFile.Doba.JPKIDFrom >= jpkIdFrom && gFile.Doba.JPKIDTo <= jpkIdTo))
                        {
                            indeksy.Add(gFile.Doba.DayNo);
                        }
                        else
                        {
                            if (gFile.Doba.JPKIDTo > jpkIdTo)
                            {
                                break;
                            }
                        }
                    }

                    // A hash that verification never assigns is not displayed.
                    byte[] calcHash = null;
                    byte[] rsaHash = null;

                    if (indeksy.Count > 0)
                    {
                        // The delegate captures calcHash and rsaHash, so the values
                        // VerifySingleJPK writes through its ref parameters can be read right
                        // after the call on the same thread. requestProtData must run first
                        // because VerifySingleJPK only reads day files that are loaded.
                        _watek = new Thread(delegate ()
                        {
                            requestProtData(indeksy, requestData);
                            VerifySingleJPK(jpkidDialog.JPKID, 
                                ref calcHash, 
                                ref rsaHash);
                            string calculatedHashMsg =
                                "";

                            calculatedHashMsg += "Wyliczone SHA dokumentu:" + Environment.NewLine;
                            if (calcHash != null)
                            {
                                foreach (var line in MultiLine(FMWizualizacja.GetBinaryString(calcHash, 0,
                                    calcHash.Length), 32))
                                {
                                    calculatedHashMsg += line + Environment.NewLine;
                                }
                            }

                            calculatedHashMsg +=
                                Environment.NewLine;

                            calculatedHashMsg += "SHA odszyfrowane z RSA:" + Environment.NewLine;
                            if (rsaHash != null)
                            {
                                foreach (var line in MultiLine(FMWizualizacja.GetBinaryString(rsaHash, 0,
                                    rsaHash.Length), 32))
                                {
                                    calculatedHashMsg += line + Environment.NewLine;
                                }
                            }

                            UIThreadMsg(calculatedHashMsg);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        MessageBox.Show("Brak danych w podanym zakresie");
                    }
                }
            }
        }
        
        /// <summary>
        /// Parses a hex string two characters at a time; example: "0AFF" gives {0x0A, 0xFF}. An odd
        /// length returns null, an empty string gives an empty array, and a pair that fails to
        /// parse adds 0 because TryParse sets its out value to 0 on failure.
        /// </summary>
        public byte[] GetTextBytes(string stringData)
        {
            var bytes = new List<byte>();
            if (stringData.Length % 2 == 0)
            {
                for (int i = 0; i < stringData.Length; i+= 2)
                {
                    byte x = 0;
                    byte.TryParse(""+ "" + stringData[i] + stringData[i+1], 
                        System.Globalization.NumberStyles.HexNumber, 
                        System.Globalization.CultureInfo.CurrentCulture, 
                        out x);
                    bytes.Add(x);
                }
            }
            else
            {
                return null;
            }
            return bytes.ToArray();
        }
        
        /// <summary>
        /// Splits text into consecutive pieces of maxLineLength characters, with the last piece
        /// holding the rest; example: a 70-character string with a length of 32 gives pieces of 32,
        /// 32 and 6 characters.
        /// </summary>
        public List<string> MultiLine(string text, int maxLineLength)
        {
            return text
                .Select((c, i) => new {Char = c, Index = i})
                .GroupBy(o => o.Index / maxLineLength)
                .Select(g => new string(g.Select(o => o.Char).ToArray())).ToList();
        }

        enum ConnectionStep { NotConnected, Validated, TimedOut, Connected }
        public enum TransmisionDirection { Unknown, Program, Printer, None }
    }
}
