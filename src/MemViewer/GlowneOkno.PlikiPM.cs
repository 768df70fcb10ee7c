/*
 * Keeps a local copy of a fiscal printer's protected memory and works with it. Over the printer
 * link it lists the files, downloads them frame by frame with a CRC check into a local folder, and
 * keeps that folder in step with the printer. A separate offline path builds the same file list
 * from a folder on disk and reads the global index without the printer. Both paths share the
 * protFiles list of SDFile entries, whose IsLoaded, IsLocal and ToBeLoaded flags carry state
 * between calls: listing creates the entries, local checks mark which ones need a download, and
 * the loaders clear the flags. User actions turn a range of fiscal days into index and JSON
 * downloads on a worker thread, filter the documents by type and pass them to the display, and the
 * shown content can be sent back to the printer line by line.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using ProtMem;
using NewEJViewer;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        #region PCHR methods

        /// <summary>
        /// Downloads one printer file into the local copy and returns whether it arrived whole. The
        /// first reply carries the opening data. Each later request returns either a continuation
        /// frame or a closing frame that holds the CRC. The loop runs until the file is saved, a
        /// reply is missing, or an unexpected code arrives. With an empty path the file goes under
        /// the application folder; otherwise it goes under path plus protFolderName. On success
        /// ToBeLoaded is cleared, so the batch loaders do not fetch the file again.
        /// </summary>
        private bool downloadProtMData(SDFile SDFile, string path = "")
        {
            // Entries that the SDFile marks as not allowed are refused before any printer traffic.
            if (!SDFile.IsAllowed)
                return false;
            List<byte> sdBytesContent = new List<byte>();

            SetProgressBarMin(0);
            // The bar counts received bytes against the declared AsciiLength, so it reaches the
            // end only when the printer sends exactly that many bytes.
            SetProgressBarMax(SDFile.AsciiLength);
            SetProgressBarCurrent(0);
            SetStatusLabel("Odczyt " + SDFile.LocalName);

            // The reply to this command is discarded; only the download command's reply feeds the
            // content.
            Odczytaj_zDF("ESC MFB LeI ESC MFE", Odczytaj_zDF_Type.ASCII);
            byte[] odpowiedzByte = OdczytajBin_zDF(SDFile.DownloadCommand, 7);

            // A null first reply skips the loop, and the method then returns whatever IsLoaded the
            // entry already had.
            if (odpowiedzByte != null)
            {
                // The first frame keeps everything except its last three bytes, so a 40-byte reply
                // adds 37 bytes.
                sdBytesContent.AddRange(odpowiedzByte.SubArray(0, odpowiedzByte.Length - 3)); // bez kropek i kodu rozkazu

                SetProgressBarCurrent(sdBytesContent.Count);

                do
                {
                    // Declared fresh on each pass; every failing branch sets it, so the check
                    // after the switch leaves the loop.
                    bool problem_break = false;
                    odpowiedzByte = OdczytajBin_zDF("ESC MFB LeC ESC MFE", 4);
                    if (odpowiedzByte == null)
                    {
                        problem_break = true;
                        // A missing reply ends the loop with IsLoaded still false, so the method
                        // returns false and nothing is written.
                        break;
                    }
                    // The first three characters of the frame pick the branch.
                    string result_code = analizaRamkiSD(odpowiedzByte);
                    switch (result_code)
                    {
                        case "LeC":
                            // Continuation frames lose three leading and three trailing bytes, so
                            // a 100-byte frame adds the 94 bytes that start at index 3.
                            odpowiedzByte = odpowiedzByte.SubArray(3, odpowiedzByte.Length - 6); // bez kropek i kodu rozkazu
                            sdBytesContent.AddRange(odpowiedzByte);
                            SetProgressBarCurrent(sdBytesContent.Count);
                            break;
                        case "LeE":
                            // Both sides become strings of four bytes: bytes 3 to 6 of the closing
                            // frame, and the first four bytes of CRC32df over everything
                            // collected. Only equal strings let the file be saved.
                            string crc = FMWizualizacja.GetBinaryString(odpowiedzByte, 3, 4);
                            string localCrc = FMWizualizacja.GetBinaryString(CRC32df(sdBytesContent.ToArray(), 0, sdBytesContent.Count), 0, 4);
                            if (crc == localCrc)
                            {
                                if (path != "")
                                {
                                    // If writing under the given path throws, the same bytes go to
                                    // the default folder under the application directory instead.
                                    try
                                    {
                                        File.WriteAllBytes(path + protFolderName + SDFile.LocalPath, sdBytesContent.ToArray());
                                    }
                                    catch
                                    {
                                        File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + subpathProt + SDFile.LocalPath, sdBytesContent.ToArray());
                                    }
                                }
                                else
                                {
                                    File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + subpathProt + SDFile.LocalPath, sdBytesContent.ToArray());
                                }
                                // Setting IsLoaded is what ends the loop at the check below.
                                SDFile.IsLoaded = true;
                            }
                            else
                            {
                                // On a CRC mismatch the collected bytes are dropped and the entry
                                // stays unloaded.
                                problem_break = true;
                            }
                            break;
                        default:
                            problem_break = true;
                            break;
                    }
                    if (problem_break || SDFile.IsLoaded == true)
                        break;
                    // With OverrideSlowLoadPCHR set, each continuation frame is followed by a
                    // half-second pause before the next request.
                    if (OverrideSlowLoadPCHR)
                        Thread.Sleep(500);
                } while (true);
            }

            // The bar is reset on every exit, whether the download worked or not.
            SetProgressBarCurrent(0);

            if (SDFile.IsLoaded == true)
                SDFile.ToBeLoaded = false;

            return SDFile.IsLoaded;
        }

        /// <summary>
        /// Returns the three-character frame code at the start of a reply; a reply shorter than
        /// three characters makes Substring throw.
        /// </summary>
        private string analizaRamkiSD(string Odpowiedz) { return Odpowiedz.Substring(0, 3); }
        private string analizaRamkiSD(byte[] Odpowiedz)
        {
            // Code page 28591 (ISO-8859-1) maps every byte to the character of the same value, so
            // the code letters survive whatever the other bytes are.
            string SD_Odpowiedz = Encoding.GetEncoding(28591).GetString(Odpowiedz); // for the correct ASCII values
            return analizaRamkiSD(SD_Odpowiedz);
        }

        /// <summary>
        /// Builds protFiles from the printer's listing and records the printer label. Each file
        /// arrives as a group of three lines. A first listing command returns the opening batch,
        /// and a follow-up command is repeated for more batches until a closing code arrives. The
        /// method returns true only when that closing code is seen. An error, an empty reply, an
        /// unexpected code or a malformed batch makes it return false, and the entries already
        /// added stay in protFiles.
        /// </summary>
        private bool getProtMemList()
        {
            StartCzekaj(false);
            string odp = Odczytaj_zDF("ESC MFB LeI ESC MFE", Odczytaj_zDF_Type.ASCII);
            if (odp != "ERROR" && odp != "")
            {
                {
                    // The label comes from the second line of the info reply, with the EJ_ prefix
                    // removed and characters that are invalid in paths stripped.
                    SDLabel = odp.Split('\n')[1].Replace("EJ_", "");
                    SDLabel = RemovePathInvalidCharacters(SDLabel);

                    pchrDirPath = AppDomain.CurrentDomain.BaseDirectory + subpathProt;
                }

                odp = Odczytaj_zDF("ESC MFB LeLB T ESC MFE", 7);
                if (odp != "ERROR" && odp != "")
                {
                    string[] elements = odp.Split('\n');
                    // A reply that ends in a newline splits into 3n+1 parts with an empty last
                    // part, so this check accepts only whole triples: 7 parts give two files,
                    // while 8 parts reject the batch.
                    if ((elements.Length - 1) % 3 == 0)
                    {
                        protFiles = new List<SDFile>();
                        for (int i = 0; i < elements.Length - 1; i += 3)
                        {
                            protFiles.Add(new SDFile(
                                elements[i],
                                elements[i + 1],
                                elements[i + 2]));
                        }
                        // second part
                        bool abort;
                        do
                        {
                            // abort starts true on each pass and only a processed batch reaches
                            // the line that clears it, so a continue in the other branches ends
                            // the loop through the while condition.
                            abort = true;
                            odp = Odczytaj_zDF("ESC MFB LeLC ESC MFE", Odczytaj_zDF_Type.ASCII);
                            if (odp == "ERROR" || odp == "")
                                break;
                            string SDcmd = analizaRamkiSD(odp);
                            switch (SDcmd)
                            {
                                case "LeL":
                                    // The three-character code is dropped before splitting, and
                                    // the rest follows the same triple rule as the first batch.
                                    odp = odp.Substring(3, odp.Length - 3);  // regardles of last line
                                    elements = odp.Split('\n');
                                    if ((elements.Length - 1) % 3 == 0)
                                    {
                                        for (int i = 0; i < elements.Length - 1; i += 3)
                                        {
                                            protFiles.Add(new SDFile(
                                                elements[i],
                                                elements[i + 1],
                                                elements[i + 2]));
                                        }
                                    }
                                    else
                                        continue;
                                    break;
                                // This code marks the end of the listing and is the only way the
                                // method returns true.
                                case "LeN":
                                    StopCzekaj();
                                    return true;
                                default:
                                    continue;
                            };
                            abort = false;
                        } while (!abort);
                    }
                }
            }
            StopCzekaj();
            return false;
        }

        /// <summary>
        /// Checks whether the local copy belongs to the connected printer. First the directory
        /// entries from protFiles are created locally. The copy counts as valid when the serial
        /// file listed in protFiles and local.dat both exist, and the serial file's text equals
        /// nazwaDrukarki. The display then gets the number and model, and loadTime receives the
        /// content of local.dat. A mismatch deletes every local file under the folder and returns
        /// false. Missing files also return false, but nothing is deleted.
        /// </summary>
        private bool checkLocalFilesProt(ref string loadTime)
        {
            try
            {
                foreach (SDFile SD in protFiles)
                {
                    // Errors while creating directories are swallowed, so the serial check below
                    // still runs.
                    if (SD.IsDirectory && !Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + subpathProt + @SD.LocalPath))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + subpathProt + @SD.LocalPath);
                }
            }
            catch
            {
            }
            if (protFiles == null)
                return false;
            if (!protFiles.Exists(f => f.LocalPath.Contains(@"seryjny.dat")))
                return false;
            // The first entry whose path contains the serial file name is used.
            SDFile sFile = protFiles.Find(f => f.LocalPath.Contains(@"seryjny.dat"));
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + subpathProt + @sFile.LocalPath))
                return false;
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + subpathProt + "local.dat"))
                return false;

            string nr_fiskalny = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + subpathProt + sFile.LocalPath);
            // The comparison is exact, so an extra newline or space in the stored file counts as a
            // mismatch.
            if (nr_fiskalny == nazwaDrukarki)
            {
                string loadTime_local = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + subpathProt + "local.dat");
                protPokaz.NumerUnikatowy = nr_fiskalny;
                protPokaz.TypDrukarki = modelDrukarki;
                // loadTime is written only on a match; every other path leaves the caller's value
                // unchanged.
                loadTime = loadTime_local;
                return true;
            }
            try
            {
                // The local files belong to a different printer, so they are removed. The caller
                // then treats the copy as absent, and downloads into the directories made above.
                foreach (string plik in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + subpathProt, "*", SearchOption.AllDirectories))
                    File.Delete(plik); // skasuj lokalne pliki bo nie pasuja na drukarce
            }
            catch (Exception ex)
            {
                // A failed deletion is reported and logged, but the result is still false.
                SetStatusLabel("Błąd dostępu do plików lokalnych");
                File.AppendAllText("debugLog", DateTime.Now.ToString()
                           + Environment.NewLine + ex.ToString() + Environment.NewLine);
            }
            return false;
        }

        // list files for work only or for first time snapshoot
        private bool listLocalProtFiles(bool snapshot = false)
        {
            // Marks unloaded file entries whose path exists in the local folder as loaded. With
            // snapshot set they are also marked IsLocal, and that flag is what
            // checkLocalFileSizeDifferences uses. The tab is enabled on success and disabled when
            // the folder cannot be read.
            bool success = true;
            try
            {
                string[] filePaths = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + subpathProt,
                                         "*", SearchOption.AllDirectories);
                for (int i=0; i<filePaths.Length; i++)
                    filePaths[i] = "/" + filePaths[i].Replace(AppDomain.CurrentDomain.BaseDirectory + subpathProt, "").Replace('\\', '/');
                for (int i= 0; i < protFiles.Count; i++)
                    if (!protFiles[i].IsLoaded && protFiles[i].IsFile) {
                        for (int j = 0; j < filePaths.Length; j++)
                        {
                            if (protFiles[i].LocalPath == filePaths[j])
                            {
                                protFiles[i].IsLoaded = true;
                                if (snapshot == false)
                                    break;
                                else
                                    protFiles[i].IsLocal = true;
                                break;
                            }
                        }
                    }
            }
            catch
            {
                success = false;
            }
            if (success)
            {
                // Invoke runs the tab update on the UI thread, because this method can run on a
                // worker thread.
                tabMemoryType.Invoke((MethodInvoker)delegate // when called outside of UI main thread
                {
                    protTabEnabled(true);
                });
                return true;
            }
            else
            {
                tabMemoryType.Invoke((MethodInvoker)delegate {
                    protTabEnabled(false);
                });
                SetStatusLabel("Błąd odczytu lokalnych plików pamięci chronionej");
                return false;
            }
        }

        private bool checkLocalFileSizeDifferences()
        {
            // Flags each IsLocal entry whose local file length differs from AsciiLength as
            // ToBeLoaded. It returns whether any entry is flagged, counting flags set before this
            // call. For example, a local file of 1000 bytes against an AsciiLength of 1024 is
            // flagged, while equal sizes are not flagged even if the content differs.
            List<byte> localByteContent = new List<byte>();
            for (int p = 0; p < protFiles.Count; p++)
            {
                if (protFiles[p].IsLocal)
                {
                    localByteContent = new List<byte>();
                    // If a local file has gone missing since the snapshot, ReadAllBytes throws out
                    // of this method.
                    localByteContent.AddRange(File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory
                        + subpathProt + protFiles[p].LocalPath));

                    if (localByteContent.Count != protFiles[p].AsciiLength)
                        protFiles[p].ToBeLoaded = true;
                }
            }
            return protFiles.Exists(SD => SD.ToBeLoaded == true);
        }

        private bool reLoadLocalDifferences()
        {
            // Downloads each flagged file entry in turn and stops at the first failure. When every
            // download works, it writes the load time to local.dat. The time used is the stored
            // printer time. When that is still DateTime.MinValue, a fresh printer query is parsed
            // instead; if that query fails, the minimum value itself is written.
            bool allItemsLoaded = true;
            foreach (SDFile SD in protFiles)
            {
                if (SD.IsFile && SD.ToBeLoaded) {
                    // IsLoaded is cleared first because downloadProtMData uses it as its loop exit
                    // flag; a stale true would stop the download after the first continuation
                    // frame without writing the file.
                    SD.IsLoaded = false;
                    if (!downloadProtMData(SD))
                    {
                        allItemsLoaded = false;
                        break;
                    }
                }
            }
            if (allItemsLoaded)
            {
                DateTime dateToUse = czasDrukarki;
                if(dateToUse == DateTime.MinValue)
                {
                    string odp = Odczytaj_zDF("ESC MFB 'LG' ESC MFE", Odczytaj_zDF_Type.ASCII);
                    if (odp != "ERROR" && odp != "")
                    {
                        if (parsujCzasDrukarki(odp))
                            dateToUse = czasDrukarki;
                    }
                }
                // Every field is zero-padded to two digits except the four-digit year, so day 5
                // and minute 7 appear as 05 and 07 in the day-month-year hour:minute stamp.
                string loadTime = dateToUse.Day.ToString("D2") + "-" + dateToUse.Month.ToString("D2") + "-" +
                    dateToUse.Year.ToString("D4") + " " + dateToUse.Hour.ToString("D2") + ":" + dateToUse.Minute.ToString("D2");
                    
                // The folder is created in case no download created it, so that writing local.dat
                // does not fail on a missing directory.
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + subpathProt);
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + subpathProt + "local.dat", loadTime);
                return true;
            }
            SetStatusLabel("Błąd odczytu pamięci chronionej");
            return false;
        }

        private void clearToBeLoadedFlags()
        {
            // Clears the pending flag on every entry, so LoadProtIndexes and LoadProtJson do not
            // also download files that earlier checks marked.
            for (int p = 0; p < protFiles.Count; p++)
            {
                if (protFiles[p].ToBeLoaded)
                    protFiles[p].ToBeLoaded = false;
            }
        }

        private bool getUnfinshedDay(int lastDay)
        {
            // Adds a global-index entry for the first index file, in list order, that belongs to a
            // day after lastDay, and downloads that file first. The entry covers the day with the
            // JPK id and time of the first and last document in the index. It returns true when no
            // such day exists, and false when the download, the parsing or an empty index stops
            // it. For example, lastDay 120 with an index for day 121 appends an entry with DayNo
            // 121.
            if (protFiles.Exists(sdf => sdf.IsIndex && sdf.FiscalDay > lastDay))
            {
                SDFile sdfile = protFiles.Find(sdf => sdf.IsIndex && sdf.FiscalDay > lastDay);
                if (downloadProtMData(sdfile))
                {
                    List<JsonIndexFile> indeksy = new List<JsonIndexFile>();
                    try
                    {
                        indeksy = JsonConvert.DeserializeObject<List<JsonIndexFile>>(File.ReadAllText(
                            AppDomain.CurrentDomain.BaseDirectory + subpathProt + sdfile.LocalPath));
                        if (indeksy.Count == 0)  // Pusty plik
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                    GlobalIndexFile gindex = new GlobalIndexFile();
                    gindex.Doba = new GlobalIndex();
                    gindex.Doba.DayNo = sdfile.FiscalDay;
                    gindex.Doba.JPKIDFrom = indeksy[0].Dokument.JPKID;
                    gindex.Doba.DateFrom = indeksy[0].Dokument.GetDateTime;
                    gindex.Doba.JPKIDTo = indeksy[indeksy.Count - 1].Dokument.JPKID;
                    gindex.Doba.DateTo = indeksy[indeksy.Count - 1].Dokument.GetDateTime;
                    // Only one day is added per call, even when several later days exist.
                    protGlobalIndex.Add(gindex);
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        private bool getOffUnfinshedDay(int lastDay)
        {
            // Offline counterpart of getUnfinshedDay: it reads the index file straight from
            // protDirPath without downloading, then builds the same one-day entry with the same
            // return rules.
            if (protFiles.Exists(sdf => sdf.IsIndex && sdf.FiscalDay > lastDay))
            {
                SDFile sdfile = protFiles.Find(sdf => sdf.IsIndex && sdf.FiscalDay > lastDay);

                List<JsonIndexFile> indeksy = new List<JsonIndexFile>();

                try
                {
                    indeksy = JsonConvert.DeserializeObject<List<JsonIndexFile>>(File.ReadAllText(protDirPath + @sdfile.LocalPath));
                    if (indeksy.Count == 0)  // Pusty plik
                        return false;
                }
                catch
                {
                    return false;
                }
                GlobalIndexFile gindex = new GlobalIndexFile();
                gindex.Doba = new GlobalIndex();
                gindex.Doba.DayNo = sdfile.FiscalDay;
                gindex.Doba.JPKIDFrom = indeksy[0].Dokument.JPKID;
                gindex.Doba.DateFrom = indeksy[0].Dokument.GetDateTime;
                gindex.Doba.JPKIDTo = indeksy[indeksy.Count - 1].Dokument.JPKID;
                gindex.Doba.DateTo = indeksy[indeksy.Count - 1].Dokument.GetDateTime;
                protGlobalIndex.Add(gindex);
                return true;

            }
            return true;
        }

        private bool loadOffLocalFiles()
        {
            // Rebuilds protFiles from the folder at protDirPath for offline use. The root and each
            // subdirectory become entries with a path under d/pmUposDir/pchr and a fixed size of
            // 8192. Each file becomes an entry under f/pmUposDir/pchr with its real length.
            // Entries that the SDFile type does not allow are removed at the end.
            protFiles = new List<SDFile>();
            try
            {
                int fileSize = 8192;
                string subPartToErase = @"d/pmUposDir/pchr";
                FileInfo fileInfo = new FileInfo(protDirPath);
                protFiles.Add(new SDFile(subPartToErase, fileSize, fileInfo.LastWriteTime));

                string[] subDirPaths = Directory.GetDirectories(protDirPath,
                                         "*", SearchOption.AllDirectories);
                for (int i = 0; i < subDirPaths.Length; i++)
                {
                    // The subdirectory becomes a slash path relative to protDirPath and then gets
                    // the prefix, so folder\dziennik becomes d/pmUposDir/pchr/dziennik.
                    subDirPaths[i] = "/" + subDirPaths[i].Replace(protDirPath, "").Replace('\\', '/');
                    fileInfo = new FileInfo(protDirPath + subDirPaths[i]);
                    subDirPaths[i] = subDirPaths[i].Insert(0, subPartToErase);
                    protFiles.Add(new SDFile(subDirPaths[i], fileSize, fileInfo.LastWriteTime));
                }

                string[] filePaths = Directory.GetFiles(protDirPath, "*", SearchOption.AllDirectories);
                for (int i = 0; i < filePaths.Length; i++)
                {
                    filePaths[i] = "/" + filePaths[i].Replace(protDirPath ,"").Replace('\\', '/');
                    fileInfo = new FileInfo(protDirPath + filePaths[i]);
                    filePaths[i] = filePaths[i].Insert(0, @"f/pmUposDir/pchr");
                    // The file length is cast to int for the SDFile size.
                    protFiles.Add(new SDFile(filePaths[i], (int)fileInfo.Length, fileInfo.LastWriteTime));
                }
            }
            catch (Exception ex)
            {
                // Any file system error abandons the list; it is shown to the user, set in the
                // status bar and appended to debugLog.
                UIThreadMsg("Błąd odczytu pamięci chronionej z lokalnego folderu");
                SetStatusLabel("Błąd odczytu pamięci chronionej");
                File.AppendAllText("debugLog", DateTime.Now.ToString()
                           + Environment.NewLine + ex.ToString() + Environment.NewLine);
                return false;
            }

            protFiles = protFiles.FindAll(chr => (chr.IsAllowed == true));
            return true;
        }

        private bool checkOffLocalFilesProt()
        {
            // Offline check that the serial file is in the list and on disk. Its content becomes
            // both the display number and nazwaDrukarki, together with a fixed printer type, so
            // later code treats the offline folder as that printer.
            if (!protFiles.Exists(f => f.LocalPath.Contains(@"seryjny.dat")))
            {
                UIThreadMsg("Brak pliku seryjny.dat");
                SetStatusLabel("Brak pliku seryjny.dat");
                return false;
            }
                
            SDFile sFile = protFiles.Find(f => f.LocalPath.Contains(@"seryjny.dat"));
            if (!File.Exists(protDirPath + @sFile.LocalPath))
            {
                UIThreadMsg("Brak pliku seryjny.dat");
                SetStatusLabel("Brak pliku seryjny.dat");
                return false;
            }

            string nr_fiskalny = File.ReadAllText(protDirPath + @sFile.LocalPath);
            protPokaz.NumerUnikatowy = nr_fiskalny;
            nazwaDrukarki = nr_fiskalny;
            protPokaz.TypDrukarki = "88";
            
            return true;
        }

        private bool getOffGlobalIndex()
        {
            // Loads the global index for offline use. When globalindex.json is present it is
            // deserialized, and if the last recorded day is not 0, one later day is added from its
            // index file. Without that file, the index is built from the first index file found. A
            // missing global file with no usable index file is turned into an exception, so both
            // failures share the same report. Afterwards DateFrom is cleared for every day except
            // day 1.
            try
            {
                protGlobalIndex = new List<GlobalIndexFile>();
                if (File.Exists(protDirPath + @"dziennik//globalindex.json"))
                {
                    string index = File.ReadAllText(protDirPath + @"dziennik/globalindex.json");
                    protGlobalIndex = JsonConvert.DeserializeObject<List<GlobalIndexFile>>(index);
                    // The result of getOffUnfinshedDay is ignored here, so a failed extra day
                    // still counts as success.
                    if (getLastDayFromGlobal() != 0)
                        getOffUnfinshedDay(getLastDayFromGlobal());
                    SetStatusLabel("Wczytano indeks globalny pamięci chronionej");
                }
                else if (getOffUnfinshedDay(0))
                    SetStatusLabel("Wczytano indeks globalny pamięci chronionej");
                else
                    throw new FileNotFoundException();

                foreach (var dayIndex in protGlobalIndex)
                {
                    if (dayIndex.Doba.DayNo == 1)
                        continue;
                    dayIndex.Doba.DateFrom = default(DateTime);
                }
            }
            catch (Exception ex)
            {
                UIThreadMsg("Błąd odczytu indeksu globalnego");
                SetStatusLabel("Błąd odczytu indeksu globalnego");
                File.AppendAllText("debugLog", DateTime.Now.ToString()
                           + Environment.NewLine + ex.ToString() + Environment.NewLine);
                return false;
            }
            return true;
        }

        #endregion
        private bool printNewEJ(List<long> jpkid)
        {
            #region  Wydrukuj na głównej drukarce

            // Prints the content shown in op on the main printer: a start command, one command per
            // printer line, then the closing command. Barcode-type lines become barcode commands,
            // lines containing pmUpos become graphics commands, and all other lines are printed as
            // text. It returns true only when the start, every line and the closing command all
            // get non-error replies. An empty jpkid list skips printing and returns false.
            if (jpkid.Count > 0)
            {
                bool jobPrinted = true;
                string cmd = @"ESC MFB HEB ESC MFE";  // reset dla psznyczki
                string odp = Odczytaj_zDF(cmd, Odczytaj_zDF_Type.ASCII);
                if (odp != "ERROR" && odp != "")
                {
                    int wydrukowano = 0;
                    bool printCorrectly = true;
                    List<string> PrintersLines = op.ConvertRichTextBoxToPrinterLines();
                    SetProgressBarMin(0);
                    SetProgressBarCurrent(0);
                    // Progress is counted in printer lines.
                    SetProgressBarMax(PrintersLines.Count);
                    foreach (string printLine in PrintersLines)
                    {
                        if (printLine.Contains("Kod~kreskowy:") || 
                            printLine.Contains("Kod~graficzny:")
                            || printLine.Contains("Kod~Loteryjny:"))  // czyli w nowym EJ znajdzie się swój kod graficzny 
                        {
                            if (printLine.Contains("Kod~Loteryjny:"))
                            {
                                // A lottery code gets an extra text line printed before the
                                // barcode itself, and the reply to that line is not checked.
                                cmd = @"ESC MFB HEL'" + "\n~~~~~~~~~~~~~~~~~~~~~~~~~KOD~LOTERYJNY ESC MFE";
                                odp = Odczytaj_zDF(cmd, Odczytaj_zDF_Type.ASCII);
                            };
                            // The value starts two characters after the first colon, which skips
                            // the colon and the following space: "Kod~kreskowy: 12345" gives
                            // "12345".
                            string barcodeValue = printLine.Substring(printLine.IndexOf(':') + 2).Trim();
                            cmd = @"ESC MFB qB " + barcodeValue + @" ESC MFE";
                        }
                        else if(printLine.Contains("pmUpos"))
                        {
                            // The path runs from the first slash to the end of the line and gets
                            // .bmp appended, so "logo /pmUpos/logo" becomes "/pmUpos/logo.bmp".
                            string logoPath = printLine.Substring(printLine.IndexOf('/')).Trim();
                            cmd = @"ESC MFB HEG " + logoPath + ".bmp ESC MFE";
                        }
                        else
                            cmd = @"ESC MFB HEL'" + printLine + @" ESC MFE";

                        SetNoRetry();

                        odp = Odczytaj_zDF(cmd, Odczytaj_zDF_Type.ASCII);
                        if (odp == "ERROR" || odp == "")
                        {
                            printCorrectly = false;
                            break;
                        }
                        // The post-increment passes the count from before this line, so the bar
                        // lags one line behind; after the first line it shows 0.
                        SetProgressBarCurrent(wydrukowano++);
                        // DoEvents lets the form handle pending messages between lines while this
                        // loop occupies the calling thread.
                        Application.DoEvents();
                    }
                    // The closing command is sent only after all lines succeed; after a failure
                    // this method sends no closing command, while stopPrint sends that command on
                    // its own.
                    if(printCorrectly == true)
                    {
                        cmd = @"ESC MFB HEE ESC MFE"; // zakonczenie wydruku
                        odp = Odczytaj_zDF(cmd, Odczytaj_zDF_Type.ASCII);
                        if (odp == "ERROR" || odp == "")
                            jobPrinted = false;
                    }
                    else
                        jobPrinted = false;
                }
                else
                    jobPrinted = false;
                SetProgressBarCurrent(0);

                return jobPrinted;
            }
            #endregion 
            return false;
        }

        private bool stopPrint()
        {
            // Sends the closing print command on its own and reports whether the printer answered
            // without an error or an empty reply.
            string cmd = @"ESC MFB HEE ESC MFE"; // zakonczenie wydruku
            string odp = Odczytaj_zDF(cmd, Odczytaj_zDF_Type.ASCII);
            if (odp == "ERROR" || odp == "")
              return false;
            return true;
        }

        private void DebugLog(string logEntry)
        {
            // The log file name is relative, so it is resolved against the process's current
            // directory rather than the application folder.
            File.AppendAllText("debugLog", DateTime.Now.ToString() + Environment.NewLine +
            logEntry + Environment.NewLine);
        }

        private void protTabEnabled(bool enabled)
        {
            // Only the direct children of the tab are toggled; nested controls follow their
            // parent's Enabled state.
            foreach (Control c in tabProtec.Controls)
                c.Enabled = enabled;
        }

        private void btnZdarzeniaPM_Click(object sender, EventArgs e)
        {
            // Asks for an event range in a dialog, turns it into a list of fiscal days from the
            // global index, and starts the download and display on a worker thread. The request is
            // typed as events, and the dialog's event type drives the filtering that follows.
            if (notBusy())
            {
                List<int> indeksy = new List<int>();
                oknoRaportyZdarzen okno = new oknoRaportyZdarzen(true);
                if (okno.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    // request from global index
                    Request requestData = new Request();
                    requestData.JsonType = JsonIndexType.NEJ_DFI_TYPE_EVENT;
                    requestData.EventType = okno.EventType;
                    string displayInfo = "";
                    // SwitchDataBy.Zdarzenia fills the day list, completes the request and sets
                    // the text for the status bar.
                    SwitchDataBy.Zdarzenia(okno, protGlobalIndex, ref indeksy, ref requestData, ref displayInfo);
                    SetStatusLabel(displayInfo);
                    if (indeksy.Count > 0)
                    {
                        // The thread is kept in _watek, and the lambda captures indeksy and
                        // requestData, which are not changed after the start.
                        _watek = new Thread(() => requestProtData(indeksy, requestData));
                        _watek.Start();
                    }
                    else
                        MessageBox.Show("Brak danych w podanym zakresie");
                }
            }
        }

        private void requestProtData(List<int> listaIndeksow, Request requestData)
        {
            // Runs on the worker thread: it shows the wait state around the request and opens a
            // message box only for a non-empty result, because an empty result means the status
            // bar already shows the outcome.
            StartCzekaj(false);
            string retStatus = handleProtRequest(listaIndeksow, requestData);
            StopCzekaj();
            Thread.Sleep(5);
            if (retStatus != "")
                MessageBox.Show(retStatus);
        }

        // This assumes list of FiscalDays is only in ascending order
        private string handleProtRequest(List<int> listaIndeksow, Request requestData)
        {
            // Works in two passes over the requested days. First the index files are fetched and
            // read. A day is kept when it holds a document of the requested type, and the JPK ids
            // of those documents are collected in index order. Next, only the kept days' JSON
            // files are fetched and their documents unpacked, and for each collected id the first
            // unpacked document with that id is taken. The result is filtered again by the request
            // and handed to protPokaz. The returned text is a message for the user, and it is
            // empty when there is none.
            if (!LoadProtIndexes(listaIndeksow))
            {
                SetStatusLabel(@"Błąd pobierania indeksów");
                return "";
            }

            List<JsonIndexFile> jJsonList = new List<JsonIndexFile>();
            List<int> indeksyWybrane = new List<int>();
            List<long> JPKIDList = new List<long>();
            foreach (int idx in listaIndeksow)
            {
                try
                {
                    // A day without an index entry gives null here, and the resulting exception is
                    // caught below as a read error for that day.
                    SDFile sdIndex = protFiles.Find(sd => sd.IsIndex && sd.FiscalDay == idx);
                    jJsonList = JsonConvert.DeserializeObject<List<JsonIndexFile>>(File.ReadAllText(
                        protDirPath + sdIndex.LocalPath));

                    // Event requests also accept receipt documents, and the NOT_DEFINED type
                    // accepts every document; a fiscal-report request goes to the else branch,
                    // which collects receipt documents.
                    if (requestData.EventType != (int)NEJType.EventTypeInternal.FiscalReport)
                    {
                        if ((jJsonList.Exists(iJ => iJ.Dokument.type == (int)requestData.JsonType) ||
                            requestData.JsonType == JsonIndexType.NEJ_DFI_TYPE_NOT_DEFINED) 
                            ||
                            (requestData.JsonType == JsonIndexType.NEJ_DFI_TYPE_EVENT && jJsonList.Exists(iJ => iJ.Dokument.type == (int)JsonIndexType.NEJ_DFI_TYPE_RECEIPT))
                            )
                        {
                            indeksyWybrane.Add(idx);  // we only add JSON's that contain requested data 
                            foreach (JsonIndexFile jJ in jJsonList)
                                if (jJ.Dokument.type == (int)requestData.JsonType ||
                                    requestData.JsonType == JsonIndexType.NEJ_DFI_TYPE_NOT_DEFINED
                                    || 
                                    (requestData.JsonType == JsonIndexType.NEJ_DFI_TYPE_EVENT && jJ.Dokument.type == (int)JsonIndexType.NEJ_DFI_TYPE_RECEIPT)
                                    )
                                    JPKIDList.Add(jJ.Dokument.JPKID);
                        }
                        
                    }
                    else if(jJsonList.Exists(iJ => iJ.Dokument.type == (int)JsonIndexType.NEJ_DFI_TYPE_RECEIPT))  
                    {
                        indeksyWybrane.Add(idx);  // we only add JSON's that contain requested data 
                        foreach (JsonIndexFile jJ in jJsonList)
                            if (jJ.Dokument.type == (int)JsonIndexType.NEJ_DFI_TYPE_RECEIPT)
                                JPKIDList.Add(jJ.Dokument.JPKID);
                    }
                }
                catch (Exception ex)
                {
                    SetStatusLabel(@"Błąd odczytu " + nazwaDrukarki + "_" + idx.ToString("D4") + ".index");
                    File.AppendAllText("debugLog", DateTime.Now.ToString()
                           + Environment.NewLine + ex.ToString() + Environment.NewLine);
                }
            }
            if(indeksyWybrane.Count == 0)
                return @"Brak wybranego typu dokumentów w podanym zakresie!";

            if (!LoadProtJson(indeksyWybrane))
            {
                SetStatusLabel(@"Błąd pobierania .json");
                return "";
            }

            List<jpkContent> allLoadedContent = new List<jpkContent>();
            foreach (int idx in indeksyWybrane)
            {
                try
                {
                    SDFile sdJson = protFiles.Find(sd => sd.IsJson && sd.FiscalDay == idx);
                    List<JpkFileObject> jpkDokumenty = JsonConvert.DeserializeObject<List<JpkFileObject>>(File.ReadAllText(
                        protDirPath + sdJson.LocalPath, Encoding.GetEncoding("CP852")));
                    foreach (JpkFileObject JFO in jpkDokumenty)
                        allLoadedContent.AddRange(JFO.RepackJPK());
                }
                catch (Exception ex)
                {
                    SetStatusLabel(@"Błąd odczytu " + nazwaDrukarki + "_" + idx.ToString("D4") + ".json");
                    File.AppendAllText("debugLog", DateTime.Now.ToString()
                       + Environment.NewLine + ex.ToString() + Environment.NewLine);
                }
            }

            List<jpkContent> outJPK = new List<jpkContent>();

            // The output follows the order of JPKIDList; ids with no unpacked document are
            // dropped, and an id listed twice adds the same document twice.
            foreach(long id in JPKIDList)
            {
                if (allLoadedContent.Exists(c => c.JPKID == id))
                {
                    outJPK.Add(allLoadedContent.Find(c => c.JPKID == id));
                }
            }

            SwitchDataBy.Filter.Content(ref requestData, ref outJPK);
            if (outJPK.Count > 0)
            {
                VerifyLoadedJsons();
                CurrentJpkID = new List<long>();
                foreach (jpkContent jpkI in outJPK)
                {
                    // An id of 0 is not kept in CurrentJpkID.
                    if (jpkI.JPKID != 0)
                        CurrentJpkID.Add(jpkI.JPKID);
                }
                protPokaz.Content(outJPK);
            }
            else
                return "Brak danych w podanym zakresie";
            return "";
        }

        // utrata asynchronicznosci 
        private bool LoadProtIndexes(List<int> lista)
        {
            // Flags the unloaded index file of each requested day. It then downloads every flagged
            // entry in protFiles in list order, including entries flagged earlier by other steps,
            // and stops at the first failure. It returns true when nothing is flagged.
            foreach (int idx in lista)
            {
                if (protFiles.Exists(f => f.IsIndex && f.FiscalDay == idx && !f.IsLoaded))
                    protFiles.Find(f => f.IsIndex && f.FiscalDay == idx && !f.IsLoaded).ToBeLoaded = true;
            }
            if(protFiles.Count(f => f.ToBeLoaded) > 0)
            {
                StartCzekaj(false);
                bool allLoaded = true;
                foreach (SDFile SD in protFiles)
                {
                    if (SD.ToBeLoaded)
                    {
                        if (!downloadProtMData(SD))
                        {
                            allLoaded = false;
                            break;
                        }
                    }
                }
                StopCzekaj();
                return allLoaded;
            }
            return true;
        }

        private bool LoadProtJson(List<int> lista)
        {
            // Same flow as LoadProtIndexes, but for the days' JSON document files.
            foreach (int idx in lista)
            {
                if (protFiles.Exists(f => f.IsJson && f.FiscalDay == idx && !f.IsLoaded))
                    protFiles.Find(f => f.IsJson && f.FiscalDay == idx && !f.IsLoaded).ToBeLoaded = true;
            }
            if (protFiles.Count(f => f.ToBeLoaded) > 0)
            {
                StartCzekaj(false);
                bool allLoaded = true;
                foreach (SDFile SD in protFiles)
                {
                    if (SD.ToBeLoaded)
                    {
                        if (!downloadProtMData(SD))
                        {
                            allLoaded = false;
                            break;
                        }
                    }
                }
                StopCzekaj();
                return allLoaded;
            }
            return true;
        }

        private void btnRapFiskPM_Click(object sender, EventArgs e)
        {
            // Requests the fiscal reports over a fixed range of the global index. Both the start
            // and the end are 1, so only day 1 can be selected.
            if (notBusy())
            {
                List<int> indeksy = new List<int>();
                int fDayFrom = 1;
                int fDayTo = 1;

                op.Clear();
                protPokaz.enounteredRSAError = false;
                // request from global index
                Request requestData = new Request();
                requestData.JsonType = JsonIndexType.NEJ_DFI_TYPE_FISC_REP;
                requestData.Type = Request.RequestType.allRange;
                requestData.EventType = (int)NEJType.EventTypeInternal.FiscalReport;
                // The loop stops at the first day past the range, which relies on protGlobalIndex
                // being sorted by DayNo.
                foreach (GlobalIndexFile gI in protGlobalIndex)
                {
                    if (gI.Doba.DayNo >= fDayFrom && gI.Doba.DayNo <= fDayTo)
                        indeksy.Add(gI.Doba.DayNo);
                    else if (gI.Doba.DayNo > fDayTo)
                        break;
                }
                if (indeksy.Count > 0)
                {
                    // The request runs on a worker thread kept in _watek, the same way as for
                    // events.
                    _watek = new Thread(() => requestProtData(indeksy, requestData));
                    _watek.Start();
                }
                else
                    MessageBox.Show("Brak danych w podanym zakresie");
            }
        }

    }
}
