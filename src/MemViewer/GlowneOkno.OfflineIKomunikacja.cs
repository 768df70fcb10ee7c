/*
 * Holds two parts of the main window: offline checking of saved printer data and the command
 * channel to a fiscal printer. Offline, a printer certificate is loaded from a .cer file, and
 * signed JSON document dumps are checked against it by slicing each document out of the JSON text
 * with character offsets from a companion .index file; the results are then reported or handed to
 * the viewer. Most offline memory buttons just forward to the online handlers. Online, a text
 * command is turned into bytes, sent over RS or TCP through Protocol and read back as a framed
 * reply, with retries and UI-thread messages. Connect runs a fixed chain of queries and ends by
 * downloading the certificate in chunks. State shared here includes Step, NoRetry, the single
 * worker thread _watek and Protocol's response buffer, which the binary readers take right after a
 * text read.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Upos;
using Telviro.Certification;
using System.Security.Cryptography;
using Encoding = System.Text.Encoding;
using Newtonsoft.Json;
using ProtMem;
using System.Reflection;
using System.Linq;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        private void btnOffLoadCert_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Wczytaj Certyfikat Drukarki";
            dialog.Filter = "Certyfikat |*.cer;*.CER";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            txtOffCertPath.Text = dialog.FileName;

            // The text box is filled before validation and cleared again on failure. The verify
            // and visualise handlers test only that this box is non-empty, so it is left set only
            // when the certificate passed.
            byte[] rawCertificate = File.ReadAllBytes(dialog.FileName);
            string error = string.Empty;
            if(!ValidateCertificate(rawCertificate, ref error))
            {
                txtOffCertPath.Text = string.Empty;
                UIThreadMsg(error);
                return;
            }
            // certData is read straight after a successful ValidateCertificate call, so it
            // describes the file just loaded. At most one leading space is dropped from the
            // display name.
            string certForInfo = certData.SignedFor;
            if (certForInfo[0] == ' ')
                certForInfo = certForInfo.Substring(1);
            UIThreadMsg("Wczytano Certyfikat dla: " + certForInfo); 
            LoadFromDiscEnabled(true);
        }

        private void LoadFromDiscEnabled(bool enabled)
        {
            btnLoadFilesFromDisc.Enabled = enabled;
        }

        private void btnOffVerifyJSON_Click(object sender, EventArgs e)
        {
            // Verification reads the certificate again from this path for every document, so a
            // certificate must have been accepted first.
            if (txtOffCertPath.Text == string.Empty)
            {
                UIThreadMsg("Nie wczytano Certyfikatu Drukarki");
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Wczytaj JSON do weryfikacji";
            dialog.Filter = "JSON |*.json;*.JSON";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // The index file must share the JSON file's base name. For example "C:\d\dump.json"
            // gives "C:\d\dump.index".
            int index = dialog.FileName.LastIndexOf('.');
            if(index == -1)
            {
                UIThreadMsg("Niepoprawny format nazwy pliku");
                return;
            }
            string indexPath = dialog.FileName.Substring(0, index) + ".index";
            if (!File.Exists(indexPath))
            {
                UIThreadMsg("Brak towarzyszącego pliku indeksowego");
                return;
            }

            op.Clear();


            // Both files are decoded as CP852. The index offsets are applied to the decoded
            // string, so the JSON must be decoded with the same code page the offsets were counted
            // in.
            string jsonString = File.ReadAllText(dialog.FileName, Encoding.GetEncoding("CP852"));
            string indexString = File.ReadAllText(indexPath, Encoding.GetEncoding("CP852"));

            
            List<JsonIndexFile> indexFile = new List<JsonIndexFile>();

            // This parse only rejects an unreadable index with a message. VerifyOfflineJsons
            // parses the index text again on its own.
            try
            {
                indexFile = JsonConvert.DeserializeObject<List<JsonIndexFile>>(indexString);
            }
            catch
            {
                UIThreadMsg("Błąd wczytania pliku");
                return;
            }

            int docsVerified;
            List<long> failedJpkid = VerifyOfflineJsons(indexString, jsonString, out docsVerified);

            if (failedJpkid.Count == 0)
            {
                if (docsVerified > 0)
                    UIThreadMsg("Zweryfikowano poprawnie " + docsVerified.ToString() + " znalezionych dokumentów");
                else
                    UIThreadMsg("Nie znaleziono dokumentów do weryfikacji");
            }
            else
            {
                // Builds a report of failed over checked documents, followed by one JPKID per
                // line. For example, 2 failures out of 5 give "Niepoprawnie zweryfikowano 2/5
                // ...", then "JPKID:" padded to that line's length, then the two IDs.
                string info1 = "Niepoprawnie zweryfikowano " + failedJpkid.Count.ToString() + "/" + docsVerified.ToString() + " znalezionych dokumentów" + Environment.NewLine;
                string info2 = "JPKID:".PadRight(info1.Length) + Environment.NewLine;
                string info3 = string.Empty;
                foreach (long l in failedJpkid)
                {
                    info3 += l.ToString() + Environment.NewLine;
                }
                UIThreadMsg(info1 + info2 + info3);
            }
        }

        /// <summary>
        /// Checks the RSA signature of each document listed in the index and returns the JPKIDs
        /// that failed. docsVerified counts documents that were parsed and not marked as skipped.
        /// An index that cannot be parsed leaves the list empty, so nothing is checked and zero is
        /// returned.
        /// </summary>
        List<long> VerifyOfflineJsons(string indexText, string jsonText, out int docsVerified)
        {
            List<long> failedJpkid = new List<long>();
            docsVerified = 0;
            List<JsonIndexFile> indexes = new List<JsonIndexFile>();

            try
            {
                indexes = JsonConvert.DeserializeObject<List<JsonIndexFile>>(indexText);
            }
            catch{ }

            foreach(JsonIndexFile jif in indexes)
            {
                // The positions are character offsets into jsonText. Each document is taken as the
                // half-open range from beg to end.
                int beg = jif.Dokument.beg_pos;
                int end = jif.Dokument.end_pos;
                // An entry whose end is not below the text length stops the whole run with a
                // message. The failures gathered up to that point are still returned.
                if (jsonText.Length > end)
                {
                    // Remove(end) keeps the first end characters, then Remove(0, beg) drops the
                    // first beg characters. For example, beg = 10 and end = 250 leave the 240
                    // characters at positions 10 to 249.
                    string content = jsonText.Remove(end);
                    content = content.Remove(0, beg);
                    try
                    {
                        byte[] sha256 = null;
                        byte[] rsa = null;
                        byte[] x5c = File.ReadAllBytes(txtOffCertPath.Text);
                        // JsonShaCalculator keeps state between calls. SetJson must come first,
                        // because IsSkip, IsEParagon and the hash and signature getters all read
                        // the document it loaded.
                        if (JsonShaCalculator.SetJson(content))
                        {
                            // Skipped documents are neither counted nor reported as failures.
                            if (JsonShaCalculator.IsSkip())
                                continue;
                            docsVerified++;
                            // For e-receipts the hashed data is rebuilt as a JWS body and header.
                            // SetX5C must run between the two so the header can carry the
                            // certificate bytes.
                            if (JsonShaCalculator.IsEParagon())
                            {
                                JsonShaCalculator.PrepareJwsBody();
                                JsonShaCalculator.SetX5C(x5c);
                                JsonShaCalculator.PrepareJwsHeader();
                            }
                            sha256 = JsonShaCalculator.GetSHA256();
                            rsa = JsonShaCalculator.GetJsonRSA();
                        }
                        // A missing signature counts as a failure. This also covers content that
                        // SetJson rejected, since rsa then stays null.
                        if (rsa == null)
                            failedJpkid.Add(jif.Dokument.JPKID);
                        else if (JsonShaCalculator.IsEParagon())
                        {//EParagon ma odmienne dane do weryfikacji Rsa
                            if (!certData.VerifySignatureRSA(sha256, rsa, x5c))
                                failedJpkid.Add(jif.Dokument.JPKID);
                        }
                        else if (!certData.VerifySignatureRSA(sha256, rsa))
                            failedJpkid.Add(jif.Dokument.JPKID);
                    }
                    catch
                    {
                        failedJpkid.Add(jif.Dokument.JPKID);
                    }
                }
                else
                {
                    UIThreadMsg("Błąd Wczytania Pliku do Weryfikacji");
                    return failedJpkid;
                }
            }
            return failedJpkid;
        }

        private void btnOffWizualizeJSON_Click(object sender, EventArgs e)
        {
            if (txtOffCertPath.Text == string.Empty)
            {
                UIThreadMsg("Nie wczytano Certyfikatu Drukarki");
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Wczytaj JSON do prezentacji";
            dialog.Filter = "JSON |*.json;*.JSON";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            int index = dialog.FileName.LastIndexOf('.');
            if (index == -1)
            {
                UIThreadMsg("Niepoprawny format nazwy pliku");
                return;
            }
            string indexPath = dialog.FileName.Substring(0, index) + ".index";
            if (!File.Exists(indexPath))
            {
                UIThreadMsg("Brak towarzyszącego pliku indeksowego");
                return;
            }

            op.Clear();

            string jsonString = File.ReadAllText(dialog.FileName, Encoding.GetEncoding("CP852"));
            string indexString = File.ReadAllText(indexPath, Encoding.GetEncoding("CP852"));

            
            List<JsonIndexFile> indexFile = new List<JsonIndexFile>();
            List<JpkFileObject> jpkDokumenty = new List<JpkFileObject>();

            try
            {
                indexFile = JsonConvert.DeserializeObject<List<JsonIndexFile>>(indexString);
                // The JSON must deserialize as a list of JpkFileObject. Either file failing to
                // parse aborts the display.
                jpkDokumenty = JsonConvert.DeserializeObject<List<JpkFileObject>>(jsonString);
            }
            catch
            {
                UIThreadMsg("Błąd wczytania pliku");
                return;
            }

            List<jpkContent> jpk = new List<jpkContent>();
            foreach (JpkFileObject j in jpkDokumenty)
            {
                // RepackJPK turns each file object into any number of jpkContent records. These
                // are flattened into one list for the viewer.
                jpk.AddRange(j.RepackJPK());
            }

            if (jpk.Count > 0)
            {
                int docsVerified;
                // The failed JPKIDs are set on the viewer before Content is called, so that the
                // displayed documents can be marked by their signature result.
                List<long> failedJpkid = VerifyOfflineJsons(indexString, jsonString, out docsVerified);

                protPokaz.JpkidFailedRSACheck = failedJpkid;
                protPokaz.Content(jpk);
            }
            else
            {
                UIThreadMsg("Brak poprawnych danych w podanym pliku");
            }
        }

        /// <summary>
        /// Same display as above but without the certificate check. No certificate and no .index
        /// file are needed.
        /// </summary>
        private void btnOffWizualizeJSONNoVer_Click(object sender, EventArgs e)
        {

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Wczytaj JSON do prezentacji";
            dialog.Filter = "JSON |*.json;*.JSON";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            if (dialog.FileName.LastIndexOf('.') == -1)
            {
                UIThreadMsg("Niepoprawny format nazwy pliku");
                return;
            }

            op.Clear();

            string jsonString = File.ReadAllText(dialog.FileName, Encoding.GetEncoding("CP852"));

            List<JpkFileObject> jpkDokumenty = new List<JpkFileObject>();

            try
            {
                jpkDokumenty = JsonConvert.DeserializeObject<List<JpkFileObject>>(jsonString);
            }
            catch
            {
                UIThreadMsg("Błąd wczytania pliku");
                return;
            }

            List<jpkContent> jpk = new List<jpkContent>();
            foreach (JpkFileObject j in jpkDokumenty)
            {
                jpk.AddRange(j.RepackJPK());
            }

            if (jpk.Count > 0)
            {
                protPokaz.Content(jpk);
            }
            else
            {
                UIThreadMsg("Brak poprawnych danych w podanym pliku");
            }
        }

        private void btnLoadFilesFromDisc_Click(object sender, EventArgs e)
        {
            // Tab 0 loads fiscal memory files and tab 1 the other memory type. Any other tab index
            // does nothing.
            switch (tabMemoryTypeOff.SelectedIndex)
            {
                case 0:
                    LoadFilesFromDiscFM();
                    break;
                case 1:
                    LoadFilesFromDisc();
                    break;
            }
        }

        /// <summary>
        /// The offline buttons reuse the online handlers, so they act on whatever data those
        /// handlers read from.
        /// </summary>
        private void btnOffVerifyJpkid_Click(object sender, EventArgs e)
        {
            btnVerifyJpkid_Click(sender, e);
        }

        private void btnOffByJpkidPM_Click(object sender, EventArgs e)
        {
            btnByJpkidPM_Click(sender, e);
        }

        private void btnOffNieudanePM_Click(object sender, EventArgs e)
        {
            btnNieudanePM_Click(sender, e);
        }

        private void btnOffGrafikaPM_Click(object sender, EventArgs e)
        {
            btnGrafikaPM_Click(sender, e);
        }

        private void btnOffHarmonogramPM_Click(object sender, EventArgs e)
        {
            btnHarmonogramPM_Click(sender, e);
        }

        private void btnOffNiefiskPM_Click(object sender, EventArgs e)
        {
            btnNiefiskPM_Click(sender, e);
        }

        private void btnOffWydrukPM_Click(object sender, EventArgs e)
        {

        }

        private void btnOffFakturaAnulPM_Click(object sender, EventArgs e)
        {
            btnFakturaAnulPM_Click(sender,e);
        }

        private void btnOffParagonAnulPM_Click(object sender, EventArgs e)
        {
            btnParagonAnulPM_Click(sender, e);
        }

        private void btnOffFakturaPM_Click(object sender, EventArgs e)
        {
            btnFakturaPM_Click(sender, e);
        }

        private void btnOffParagonPM_Click(object sender, EventArgs e)
        {
            btnParagonPM_Click(sender, e);
        }

        private void btnOffDobowyPM_Click(object sender, EventArgs e)
        {
            btnDobowyPM_Click(sender, e);
        }

        private void btnOffRapFiskPM_Click(object sender, EventArgs e)
        {
            btnRapFiskPM_Click(sender, e);
        }

        private void btnOffProtLoadAll_Click(object sender, EventArgs e)
        {

        }

        private void btnOffZdarzeniaPM_Click(object sender, EventArgs e)
        {
            btnZdarzeniaPM_Click(sender,e);
        }

        /// <summary>
        /// Turns the offline buttons for the second memory type on or off together. btnOffWydrukPM
        /// is not among them.
        /// </summary>
        private void protOffTabEnabled(bool enabled)
        {
            btnOffZdarzeniaPM.Enabled = enabled;
            btnOffRapFiskPM.Enabled = enabled;
            btnOffDobowyPM.Enabled = enabled;
            btnOffParagonPM.Enabled = enabled;
            btnOffFakturaPM.Enabled = enabled;
            btnOffParagonAnulPM.Enabled = enabled;
            btnOffFakturaAnulPM.Enabled = enabled;
            btnOffNiefiskPM.Enabled = enabled;
            btnOffHarmonogramPM.Enabled = enabled;
            btnOffGrafikaPM.Enabled = enabled;
            btnOffNieudanePM.Enabled = enabled;
            btnOffByJpkidPM.Enabled = enabled;
            btnOffVerifyJpkid.Enabled = enabled;

        }

        private void btnOffZdarzeniaFM_Click(object sender, EventArgs e)
        {
            btnZdarzenia_Click(sender, e);
        }

        private void btnOffSkrotyFM_Click(object sender, EventArgs e)
        {
            btnSkroty_Click(sender, e);
        }

        private void btnOffMiesiecznyFM_Click(object sender, EventArgs e)
        {
            btnMiesieczny_Click(sender, e);
        }

        private void btnOffRozliczeniowyFM_Click(object sender, EventArgs e)
        {
            btnRozliczeniowy_Click(sender, e);
        }

        private void btnOffSzczegoloweFM_Click(object sender, EventArgs e)
        {
            btnSzczegolowe_Click(sender, e);
        }

        private void btnOffSumaryczneFM_Click(object sender, EventArgs e)
        {
            btnSumaryczne_Click(sender, e);
        }

        private void btnOffDoboweFM_Click(object sender, EventArgs e)
        {
            btnDobowe_Click(sender, e);
        }

        /// <summary>
        /// Does the same for the offline fiscal memory buttons.
        /// </summary>
        private void fiscOffTabEnabled(bool enabled)
        {
            btnOffZdarzeniaFM.Enabled = enabled;
            btnOffSkrotyFM.Enabled = enabled;
            btnOffDoboweFM.Enabled = enabled;
            btnOffSumaryczneFM.Enabled = enabled;
            btnOffSzczegoloweFM.Enabled = enabled;
            btnOffRozliczeniowyFM.Enabled = enabled;
            btnOffMiesiecznyFM.Enabled = enabled;
        }

        #region zmienne paczki
        string unikFolder
        {
            get
            {
                // Adds a trailing separator only when the name is set, so an empty printer name
                // leaves no empty folder level in the path.
                if (nazwaDrukarki != "")
                    return nazwaDrukarki + "/";
                else return nazwaDrukarki;
            }
        }
        /// <summary>
        /// Uses the same rule as unikFolder. An empty SDLabel adds no folder level, so with
        /// nazwaDrukarki "ABC" and no label, subpathProt is subfolderName + "ABC/" +
        /// protFolderName.
        /// </summary>
        string labelFolder
        {
            get
            {
                if (SDLabel != "")
                    return SDLabel + "/";
                else return SDLabel;
            }
        }
        /// <summary>
        /// nazwaDrukarki is read each time this is evaluated. Connect therefore sets the printer
        /// name before it builds fmDirPath from this path.
        /// </summary>
        string subpathFM
        {
            get
            {
                return subfolderName + unikFolder + fmFolderName;
            }
        }
        string subpathProt
        {
            get
            {
                return subfolderName + unikFolder + labelFolder + protFolderName;
            }
        }
        string protDirPath
        {
            get
            {
                return pchrDirPath;
            }
        }
        string fiskalDirPath
        {
            get
            {
                return fmDirPath;
            }
        }

        #region Communication
        private string GetNazwaPolaczenia()
        {
            string selectedCom = "";
            // The combo box is read on its own thread because this can run on the worker thread
            // started by wyslijDoDF.
            if (cboComList.InvokeRequired)
                cboComList.Invoke(new MethodInvoker(delegate
                {
                    selectedCom = cboComList.Text;
                }));
            else
                selectedCom = cboComList.Text;
            // An RS connection with a selected port uses that port and TCP uses IP. Every other
            // case, including RS with nothing selected, falls back to "COM1".
            if (GetRodzajPolaczenia() == "RS" && selectedCom != "")
            {
                return selectedCom;
            }
            else if (GetRodzajPolaczenia() == "TCP")
            {
                return IP;
            }
            else
                return "COM1";
        }

        private string GetRodzajPolaczenia()
        {
            return rodzajPolaczenia;
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs one command on a background thread with the wait window shown. The reply is
        /// discarded and any error reaches the user through the UI message that Odczytaj_zDF
        /// raises.
        /// </summary>
        private void wyslijDoDF(string rozkaz)
        {
            if (!notBusy())
                return;

            _watek = new Thread(() =>
            {
                StartCzekaj();

                Odczytaj_zDF(rozkaz);

                StopCzekaj();
            }
                );
            _watek.Start();
        }

        private string Odczytaj_zDF(string Rozkaz, int remove = Odczytaj_zDF_Type.ASCII)
        {


            // The text command is parsed into the byte frame that the byte[] overload sends.
            byte[] polecenieDF = Protocol.ParseCommand(Rozkaz, true);
            return Odczytaj_zDF(polecenieDF, remove);
        }

        private string Odczytaj_zDF(byte[] Rozkaz, int remove = Odczytaj_zDF_Type.ASCII)
        {
            int attempts;
            string uiMsg = null;
            string response = "ERROR";
            // Only one attempt is made while not connected or when SetNoRetry was called just
            // before. Otherwise up to reTryMaxAttempts attempts are made, stopping at the first
            // reply that is not "ERROR".
            if (Step == ConnectionStep.NotConnected || NoRetry)
                attempts = 1;
            else
                attempts = reTryMaxAttempts;
            for (int i = 0; i < attempts; i++)
            {
                // The message is reset on each attempt, so only the last failed attempt's message
                // is shown, and nothing is shown after a success.
                uiMsg = null;
                response = priv_Odczytaj_zDF(Rozkaz, ref uiMsg, remove);
                if (response != "ERROR")
                    break;
            }
            if (uiMsg != null)
                UIThreadMsg(uiMsg);

            // NoRetry is cleared after every call, so SetNoRetry affects only the next command.
            NoRetry = false;
            return response;
        }

        private void SetNoRetry()
        {
            NoRetry = true;
        }

        /// <summary>
        /// Performs one full exchange: connect, send, wait for the first reply byte while polling
        /// printer presence, then read the rest of the frame and disconnect. It returns the reply
        /// text without its first remove characters, "OK" for a bare acknowledgement or "ERROR". On
        /// "ERROR", uiMsg carries the reason.
        /// </summary>
        private string priv_Odczytaj_zDF(byte[] Rozkaz, ref string uiMsg, int remove = Odczytaj_zDF_Type.ASCII)
        {
            Upos.Protocol.Result result = Upos.Protocol.Result.FAILED;
            if (string.IsNullOrWhiteSpace(GetRodzajPolaczenia()) || string.IsNullOrWhiteSpace(GetNazwaPolaczenia()))
            {
                StopCzekaj();
                UIThreadMsg("Nie wybrano drukarki !");
                return "ERROR";
            }
            result = Protocol.Connect(GetRodzajPolaczenia(), GetNazwaPolaczenia());
            if (result == Upos.Protocol.OK)
            {
                result = Protocol.Send(Rozkaz, Upos.Protocol.Interface.MODE_PRIM);
                if (result == Upos.Protocol.OK)
                {
                    AddToConnectionLog(Rozkaz, TransmisionDirection.Program); 
                    Protocol.ClearBuffer();
                    // The buffer starts at 4 bytes: the first reply byte plus a 3-byte header that
                    // is read when the reply begins with ESC.
                    Protocol.ResizeBuffer(4);
                    // Polls for the first reply byte. After each miss the status command is logged
                    // and presence is checked, and the loop ends on a byte received,
                    // MAX_READ_ATTEMPTS misses, printer absent or the paper status bit set.
                    for (int i = 0; ; ++i)
                    {
                        result = Protocol.Recive(0, 1, Upos.Protocol.Interface.MODE_PRIM, null ,false);
                        if (result == Upos.Protocol.OK)
                        {
                            // This branch applies only after at least one presence check, when the
                            // reply byte is 0 and the presence reply starts with something other
                            // than ESC or 0.
                            if (i > 0 && Protocol.GetResponse()[0] == 0 && Protocol.GetCheckPresenceResponse()[0] != Protocol.ESC && Protocol.GetCheckPresenceResponse()[0] != 0x00)
                            {
                                Protocol.CopyByteFromPresenceResponce();//kopia bajtu odpowiedś zamienia ramki danych ESC~NAK na ESC~SOH
                            }
                            break;
                        }
                        if (i >= Protocol.MAX_READ_ATTEMPTS)
                        {
                            result = Upos.Protocol.Result.FAIL_TIMEOUT;
                            break;
                        }
                        AddToConnectionLog(Protocol.CommandStatus, TransmisionDirection.Program);
                        if (Protocol.CheckPresence(Upos.Protocol.Interface.MODE_PRIM))
                        {
                            AddToConnectionLog(Protocol.GetCheckPresenceResponse(), TransmisionDirection.Printer);
                            if (Protocol.GetStatusBitPaper())
                            {

                                result = Upos.Protocol.Result.PAPER_ERROR;
                                break;
                            }
                        }
                        else
                        {
                            result = Upos.Protocol.Result.NOT_PRESENT;
                            break;
                        }
                    }

                    if (result == Upos.Protocol.OK)
                    {
                        // An ACK reply commits the command, a NAK asks for the error to be
                        // fetched, and ESC means a data frame follows. Any other first byte is
                        // treated as unknown.
                        switch (Protocol.GetResponse()[0])
                        {
                            case Protocol.ACK:
                                result = Upos.Protocol.Result.ANSWER_COMMIT;
                                break;
                            case Protocol.NAK:
                                result = Upos.Protocol.Result.ANSWER_REPEAT;
                                break;
                            case Protocol.ESC:
                                break;
                            default:
                                result = Upos.Protocol.Result.FAIL_UNKNOWNBYTE;
                                break;
                        }
                        if (result == Upos.Protocol.OK)
                        {
                            result = Protocol.Recive(1, 3, Upos.Protocol.Interface.MODE_PRIM, null, false);
                            if (result == Upos.Protocol.OK)
                            {
                                if (Protocol.GetResponse()[1] != 0x72) //'r'
                                    result = Upos.Protocol.Result.FAIL_UNKNOWNBYTE;
                                else
                                {
                                    // Bytes 2 and 3 give the payload length, high byte first. For
                                    // example, 0x01 0x2C gives n = 300, so the buffer grows to 304
                                    // and 300 bytes are read starting at offset 4.
                                    int n = Protocol.GetResponse()[2] * 256 + Protocol.GetResponse()[3];
                                    Protocol.ResizeBuffer(4 + n);
                                    result = Protocol.Recive(4, n, Upos.Protocol.Interface.MODE_PRIM, null, false);
                                }
                            }
                        }
                    }
                }
            }
            // The reset and disconnect run after every path, so each command opens and closes its
            // own connection.
            Protocol.ResetMaxAttempts();
            Protocol.Disconnect(Upos.Protocol.Interface.MODE_PRIM);
            switch (result)
            {
                case Upos.Protocol.Result.OK:
                    AddToConnectionLog(Protocol.GetResponse(), TransmisionDirection.Printer);
                    // The whole response text, header included, is cut by remove characters.
                    // Callers choose remove through Odczytaj_zDF_Type.
                    return Protocol.GetStringResponse(true).Substring(remove);
                //to odnosi się do skryptu wysyłanego z interfejsu, nie jestem pewien czy konieczne
                //ale oryginalnie skrypt wysyłany z interfejsu, zwracał kod 2 Result.OK (G) a nowy odpowiednio zwraca ACK (6)
                //Nie używając starego interfejsu nie zwracam już kodu G. Dla getB, setB lub setBRemove to problem
                //więc dostosowuje obsługę do nowego zakończenia poprzez zwrócenie napisu OK zakończone przez ACK
                case Upos.Protocol.Result.ANSWER_COMMIT:
                    AddToConnectionLog(Protocol.ACK, TransmisionDirection.Printer);
                    return "OK";

                default:
                    //zwraca inny rezultat niż warunek sukcesu ?
                    StopCzekaj();
                    switch (result)
                    {
                        case Upos.Protocol.Result.ANSWER_REPEAT:
                            AddToConnectionLog(Protocol.NAK, TransmisionDirection.Printer);
                            AddToConnectionLog(Protocol.CommandError, TransmisionDirection.Program);
                            // After a NAK the error query is sent and its reply text, minus its
                            // first 4 characters, becomes the message. If that query fails, no
                            // message is set.
                            if (Protocol.SendCommand(Protocol.CommandError, Upos.Protocol.Interface.MODE_PRIM, "") == Upos.Protocol.OK)
                            {
                                AddToConnectionLog(Protocol.GetResponse(), TransmisionDirection.Printer);
                                uiMsg = "Wystąpił błąd: \n" + Protocol.GetStringResponse(true).Substring(4) + "!";
                            }
                            break;
                        case Upos.Protocol.Result.NOT_PRESENT:
                        case Upos.Protocol.Result.FAIL_TIMEOUT:
                            uiMsg = "Brak Połączenia z Drukarką Fiskalną";
                            break;
                        case Upos.Protocol.Result.FAILED:
                        case Upos.Protocol.Result.FAIL_UNKNOWN:
                            uiMsg = "Brak Połączenia z Drukarką Fiskalną";
                            break;
                        case Upos.Protocol.Result.PARAMETER_ERROR:
                            uiMsg = "Pole adres IP zawiera niedozwolone znaki lub nie wybrano drukarki !";
                            break;
                        case Upos.Protocol.Result.FAIL_UNKNOWNBYTE:
                            // Shows the first two bytes of the buffer in hex. In the ESC case the
                            // second byte is the one that failed the 0x72 check.
                            uiMsg = "Unknown Byte Recived: 0x" + Protocol.GetResponse()[0].ToString("X2") + " 0x" + Protocol.GetResponse()[1].ToString("X2");
                            break;
                        case Upos.Protocol.Result.FAIL_OPEN_PORT:
                            uiMsg = "Błąd otwarcia portu: " + GetNazwaPolaczenia() + " !";
                            break;
                        case Upos.Protocol.Result.PAPER_ERROR:
                            uiMsg = "Brak papieru w drukarce";
                            break;
                    }
                    return "ERROR";
            }
        }

        private byte[] OdczytajBin_zDF(string Rozkaz, int remove = Odczytaj_zDF_Type.ASCII)
        {
            byte[] Bin = null;
            // The text read is only used to detect "ERROR". The raw bytes are then taken from
            // Protocol's response buffer, which still holds this reply, and the first remove bytes
            // are dropped. The result is null on failure.
            if (Odczytaj_zDF(Rozkaz, Odczytaj_zDF_Type.ASCII) != "ERROR")
            {
                Bin = Protocol.GetResponse();
                Bin = Bin.SubArray(remove, Bin.Length - remove);
            }
            return Bin;
        }
        private byte[] OdczytajBin_zDF(byte[] Rozkaz, int remove = Odczytaj_zDF_Type.ASCII)
        {
            byte[] Bin = null;
            if (Odczytaj_zDF(Rozkaz, Odczytaj_zDF_Type.ASCII) != "ERROR")
            {
                Bin = Protocol.GetResponse();
                Bin = Bin.SubArray(remove, Bin.Length - remove);
            }
            return Bin;
        }

        /// <summary>
        /// Only one worker thread may run at a time. A click made while it is alive is refused with
        /// a message box.
        /// </summary>
        private bool notBusy()
        {
            if (_watek != null && _watek.IsAlive)
            {
                MessageBox.Show("Operacja w toku, proszę poczekać na zakończenie ...");
                return false;
            }
            return true;
        }

        private byte[] CRC32(byte[] rozkaz, int offset, int count)
        {
            var crc32 = new DamienG.Security.Cryptography.Crc32();
            return crc32.ComputeHash(rozkaz, offset, count);
        }

        /// <summary>
        /// Computes the CRC with the default polynomial and a seed of 0, then flips every byte of
        /// the result with XOR 0xff.
        /// </summary>
        private byte[] CRC32df(byte[] rozkaz, int offset, int count)
        {
            var crc32 = new DamienG.Security.Cryptography.Crc32(DamienG.Security.Cryptography.Crc32.DefaultPolynomial, 0);
            byte[] suma = crc32.ComputeHash(rozkaz, offset, count);
            for (int i = 0; i < suma.Length; i++)
            {
                suma[i] = (byte)(suma[i] ^ 0xff);
            }
            return suma;
        }

        public void StartCzekaj(bool stopButton = false)
        {
            // Each change is marshalled to the wait window's thread with a blocking Invoke, so
            // these methods can be called from the worker thread.
            _CzekajV2.Invoke(new MethodInvoker(() =>
            {
                _CzekajV2.ShowStopButton = stopButton;
            }));
            _CzekajV2.Invoke(new MethodInvoker(() =>
            {
                _CzekajV2.Show();
            }));

        }

        public void StopCzekaj()
        {
            _CzekajV2.Invoke(new MethodInvoker(() =>
            {
                _CzekajV2.Hide();
            }));
        }

        public void SetCzekajStopButton(bool value)
        {
            _CzekajV2.Invoke(new MethodInvoker(() =>
            {
                _CzekajV2.ShowStopButton = value;
            }));
        }
        public bool GetCzekajStopButton()
        {
            bool value = false;
            // Invoke blocks until the delegate has run, so value holds the window's setting when
            // it is returned.
            _CzekajV2.Invoke(new MethodInvoker(() =>
            {
                value = _CzekajV2.ShowStopButton;
            }));
            return value;
        }

        #region Uwaga tutaj
        public void CzekajV2Reposition()
        {
            _CzekajV2.Label1 = "Operacja w toku";
            _CzekajV2.Label2 = "proszę poczekać na zakończenie ...";
            // Centres the wait window over this form using fixed offsets.
            var czjLoc = this.Location;
            czjLoc.X = czjLoc.X + (Width / 2) - 147;
            czjLoc.Y = czjLoc.Y + (Height / 2) - 35 - 75;
            _CzekajV2.Location = czjLoc;
        }
        #endregion

        /// <summary>
        /// Stopping from the wait window drops the protocol connection at once, hides the window
        /// and then calls Rozlacz.
        /// </summary>
        public void CzekajStopButtonClick(object sender, EventArgs e)
        {
            ForceDisconnect();
            Rozlacz();
        }

        private void ForceDisconnect()
        {
            Protocol.Disconnect(Upos.Protocol.Interface.MODE_PRIM);
            StopCzekaj();
        }


        public void UIThreadMsg(string text)
        {
            // Message boxes are always shown on the form's thread and owned by
            // wlascicielKomunikatow. The call blocks the caller until the box is closed.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(wlascicielKomunikatow, text);
                }));
                return;
            }
            MessageBox.Show(wlascicielKomunikatow, text);
        }

        public DialogResult UIThredMsgYesNo(string text, string tittle)
        {
            // Invoke is synchronous, so result is overwritten by the user's choice before it is
            // returned.
            DialogResult result = DialogResult.Ignore;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    result = MessageBox.Show(wlascicielKomunikatow, text, tittle, MessageBoxButtons.YesNo);
                }));
            }
            else
                result = MessageBox.Show(wlascicielKomunikatow, text, tittle, MessageBoxButtons.YesNo);
            return result;
        }

        private void InitRS()
        {
            cboComList.Items.Clear();
            this.cboComList.Items.AddRange(Protocol.GetAvailableComPorts());
        }

        private bool ConnectWithWait()
        {
            // The wait window wraps the whole Connect sequence. A message box is shown here only
            // when errorMsg is non-empty.
            StartCzekaj();
            string errorMsg = "";
            bool result = Connect(ref errorMsg);
            StopCzekaj();
            if (!result)
            {
                if (errorMsg != "")
                    MessageBox.Show(wlascicielKomunikatow, errorMsg);
            }
            return result;
        }

        /// <summary>
        /// Runs four printer queries in a fixed order, then loads the certificate. Any query
        /// returning "ERROR" ends the sequence with false. connectStep records the last step passed
        /// and its reply, and Step changes only at the certificate stage.
        /// </summary>
        private bool Connect(ref string errorMsg)
        {
            string nowaKonsola = "Połączono z drukarką: ";
            string responce = "";

            responce = Odczytaj_zDF("ESC + v");
            if (responce != "ERROR")
            {
                if (responce.Contains(';'))
                {
                    // The version reply is split on ';'. The first field is the model, and a
                    // fourth field starting with '4' sets the KTime printer type to "V2".
                    string[] versionFields = responce.Trim().Split(';');
                    modelDrukarki = versionFields[0];
                    if (versionFields[3][0] == '4')
                    {
                        KTime.setPrinterType("V2");
                    }
                }
            }
            else
            {
                return false;
            }
            connectStep = "Connect() #2" + Environment.NewLine + "Last Odp: " + responce;

            responce = Odczytaj_zDF("ESC MFB 'LP' ESC MFE");
            if (responce != "ERROR")
            {
                // The first line of the reply becomes the printer name. It is shown in the connect
                // message and, through unikFolder, becomes a folder level of fmDirPath.
                string[] nameSplitResponce = responce.Trim().Split('\n');
                nowaKonsola += nameSplitResponce[0];
                nazwaDrukarki = nameSplitResponce[0];
                fmDirPath = AppDomain.CurrentDomain.BaseDirectory + subpathFM;
            }
            else
            {
                return false;
            }
            connectStep = "Connect() #3" + Environment.NewLine + "Last Odp: " + responce;

            responce = Odczytaj_zDF("ESC MFB 'LG' ESC MFE");
            if (responce != "ERROR")
            {
                // The clock reply must parse, or the connection attempt fails.
                if (!parsujCzasDrukarki(responce))
                    return false;
            }
            else
            {
                return false;
            }
            connectStep = "Connect() #4" + Environment.NewLine + "Last Odp: " + responce;

            responce = Odczytaj_zDF("ESC MFB %r ESC MFB1 code_page ESC MFE");
            if (responce != "ERROR")
            {
                // Maps the printer's code page number to the encoding Protocol uses for text: 16
                // and any unknown value give CP852, 19 gives MAZOVIA and 18 gives 8859-2.
                switch (responce)
                {
                    case "16":
                        Protocol.SetCodePage("CP852");
                        break;
                    case "19":
                        Protocol.SetCodePage("MAZOVIA");
                        break;
                    case "18":
                        Protocol.SetCodePage("8859-2");
                        break;
                    default:
                        Protocol.SetCodePage("CP852");
                        break;
                }
            }
            else
            {
                return false;
            }
            connectStep = "Connect() #5" + Environment.NewLine + "Last Odp: " + responce;

            
            string info = "";
            if (LoadCertificate(ref info))
            {
                // Step becomes Validated only when the certificate loads or the check is
                // overridden. Later commands then get full retries.
                Step = ConnectionStep.Validated;
                StopCzekaj();
                UIThreadMsg(nowaKonsola + info);
                return true;
            }
            else
            {
                StopCzekaj();
                UIThreadMsg(info);
                Step = ConnectionStep.NotConnected;
                return false;
            }
            
        }

        /// <summary>
        /// Downloads the printer certificate and validates it. The first query returns a length,
        /// after which the body is requested in pieces of at most 128 bytes. Any failed read or
        /// wrong total adds a message and returns false.
        /// </summary>
        private bool LoadCertificate(ref string message)
        {
            if (OverrideCertVer)
                return true;
            string command = "ESC MFB ( C E 03 ESC MFE";
            List<byte> buffer = new List<byte>();
            byte[] response;
            int bufferlenght;
            int reminderlenght;

            response = OdczytajBin_zDF(command);
            if (response == null)
            {
                message += Environment.NewLine;
                message += "Nie udało się pobrać certyfikatu drukarki";
                return false;
            }
            // Reversing the bytes and reading an Int16 on a little-endian host takes the last two
            // reply bytes as a big-endian number. For example, a reply ending 0x01 0x81 gives 385,
            // which becomes 384 after the decrement.
            bufferlenght = BitConverter.ToInt16(response.Reverse().ToArray(), 0);
            bufferlenght--; //offset, pierwszy bajt określa wersję certyfikatu 0-64 bajty, 1-128 bajtów
            reminderlenght = bufferlenght;

            // With 384 bytes remaining, three requests of 128 are made. With 300, the requests are
            // 128, 128 and 44.
            while (reminderlenght > 0)
            {
                int buflen;
                if (reminderlenght > 128)
                    buflen = 128;
                else
                    buflen = reminderlenght;
                command = "ESC MFB ( C F " + buflen.ToString() + " ESC MFE";

                response = OdczytajBin_zDF(command);
                if (response != null)
                    buffer.AddRange(response);
                else
                {
                    message += Environment.NewLine;
                    message += "Nie udało się pobrać certyfikatu drukarki";
                    return false;
                }

                reminderlenght -= buflen;
            }
            // Each chunk's reply is appended whole, so a chunk longer or shorter than requested
            // makes the total differ and the load fails.
            if (buffer.Count != bufferlenght)
            {
                message += Environment.NewLine;
                message += "Nie udało się pobrać certyfikatu drukarki";
                return false;
            }
            return ValidateCertificate(buffer.ToArray(), ref message);
        }
    }
}
