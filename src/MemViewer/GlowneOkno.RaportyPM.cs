/*
 * Lets the user pick, view and print documents held in the device's protected memory, and checks
 * the RSA signatures of the JSON documents already downloaded from it. Each report button follows
 * the same path: it shows a range dialog, lets SwitchDataBy.PchrSelect turn the choice into a list
 * of indexes and a request, then starts requestProtData on a new thread stored in _watek. Menu
 * handlers download missing SDFile entries from protFiles and open viewer windows on the local
 * copies under protDirPath. VerifyLoadedJsons writes its list of failed JPKIDs to
 * protPokaz.JpkidFailedRSACheck, and btnWydrukPM_Click reads that list before printing. Each
 * handler that starts work first checks notBusy().
 */
using ProgramNadzorujacy;
using ProtMem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telviro.Certification;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// Opens the range dialog for daily reports and, on OK, starts a background request for the
        /// indexes it yields. The other report buttons below repeat this sequence and differ only
        /// in dialog settings and in the JsonType they put into the request.
        /// </summary>
        private void btnDobowyPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                {
                    var f = new oknoPchrSelect(true);
                    List<int> indeksy = new List<int>();
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Clearing the output and resetting enounteredRSAError lets a new search
                        // start without the previous search's signature failures.
                        // btnWydrukPM_Click reads this flag to decide whether to refuse printing.
                        op.Clear();
                        protPokaz.enounteredRSAError = false;
                        ProtMem.Request requestData = new ProtMem.Request();
                        // The JsonType is the only field set here; every other field of the
                        // request is left to PchrSelect, which receives it by ref.
                        requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_DAY_REP;
                        string Status = string.Empty;
                        // PchrSelect gets the dialog and protGlobalIndex and hands back three
                        // results through ref: the matching indexes, the filled request and a
                        // status text. An empty index list means nothing matched the chosen range.
                        SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                        // The status is shown whether or not anything was found, so any text
                        // PchrSelect set still reaches the user.
                        SetStatusLabel(Status);
                        if (indeksy.Count > 0)
                        {
                            // The new thread replaces the reference in the shared _watek field.
                            // The lambda captures indeksy and requestData, so these locals must
                            // not be changed after Start.
                            _watek = new Thread(() =>
                            {
                                requestProtData(indeksy, requestData);
                            });
                            _watek.Start();
                        }
                        else
                        {
                            // This handler calls MessageBox.Show directly, while the other report
                            // handlers send the same text through UIThreadMsg.
                            MessageBox.Show("Brak danych w podanym zakresie");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Receipt search: the same flow as the daily report, but the dialog uses the two-argument
        /// constructor, its own title and range label, and has Wyszukiwanie switched on.
        /// </summary>
        private void btnParagonPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Paragony";
                f.LabelZakres = "Zakres Paragonów";
                f.Wyszukiwanie = true;

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_RECEIPT;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }
                }
            }
        }

        /// <summary>
        /// Invoice search, identical to the receipt handler except for the labels and the
        /// NEJ_DFI_TYPE_INVOICE request type.
        /// </summary>
        private void btnFakturaPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Faktury";
                f.LabelZakres = "Zakres Faktur";
                f.Wyszukiwanie = true;

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_INVOICE;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }
                }
            }
        }

        /// <summary>
        /// Cancelled-receipt search; it reuses the receipt range label and asks for
        /// NEJ_DFI_TYPE_RECEIPT_CANC.
        /// </summary>
        private void btnParagonAnulPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Paragony Anulowane";
                f.LabelZakres = "Zakres Paragonów";
                f.Wyszukiwanie = true;

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_RECEIPT_CANC;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }
                }
            }
        }

        /// <summary>
        /// Cancelled-invoice search; it reuses the invoice range label and asks for
        /// NEJ_DFI_TYPE_INVOICE_CANC.
        /// </summary>
        private void btnFakturaAnulPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Faktury Anulowane";
                f.LabelZakres = "Zakres Faktur";
                f.Wyszukiwanie = true;

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_INVOICE_CANC;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }
                }
            }
        }

        /// <summary>
        /// Search for non-fiscal documents. Unlike the receipt and invoice handlers, it does not
        /// set Wyszukiwanie on the dialog.
        /// </summary>
        private void btnNiefiskPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Niefiskalne";
                f.LabelZakres = "Zakres Dokumentów";

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_NONFISC;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }

                }
            }
        }

        /// <summary>
        /// Search by JPKID. SetForJPKIDOnly configures the dialog, and the request type stays
        /// NEJ_DFI_TYPE_NOT_DEFINED, so what gets selected depends only on what PchrSelect reads
        /// from the dialog.
        /// </summary>
        private void btnByJpkidPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                var f = new oknoPchrSelect(true, true);
                f.NazwaOkna = "Szukaj JPKID";
                f.SetForJPKIDOnly();

                List<int> indeksy = new List<int>();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    op.Clear();
                    protPokaz.enounteredRSAError = false;
                    ProtMem.Request requestData = new ProtMem.Request();
                    requestData.JsonType = ProtMem.JsonIndexType.NEJ_DFI_TYPE_NOT_DEFINED;
                    string Status = string.Empty;
                    SwitchDataBy.PchrSelect(f, protGlobalIndex, ref indeksy, ref requestData, ref Status);

                    SetStatusLabel(Status);
                    if (indeksy.Count > 0)
                    {
                        _watek = new Thread(() =>
                        {
                            requestProtData(indeksy, requestData);
                        });
                        _watek.Start();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych w podanym zakresie");
                    }
                }
            }
        }

        /// <summary>
        /// Prints the documents of the current search (CurrentJpkID) with printNewEJ, unless the
        /// last verification marked any of them as badly signed.
        /// </summary>
        private void btnWydrukPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                List<long> jpkids = new List<long>();
                // Documents in JpkidFailedRSACheck are collected into msg, and the rest into
                // jpkids. The printout is the whole output, so a search that shows a badly signed
                // document is not printed; msg lists those documents instead.
                if (protPokaz.enounteredRSAError)
                {
                    string msg = "Błędnie podpisane dokumenty" + Environment.NewLine;
                    foreach (long i in CurrentJpkID)
                    {
                        if (protPokaz.JpkidFailedRSACheck.Contains(i))
                        {
                            msg = msg + "Jpkid: " + i + Environment.NewLine;
                        }
                        else
                        {
                            jpkids.Add(i);
                        }
                    }
                    UIThreadMsg(msg);
                    return;
                }
                // An empty CurrentJpkID list means no search has produced documents yet, so the
                // user gets a message and printNewEJ is never called. A false result from
                // printNewEJ is reported as a print error.
                if (CurrentJpkID.Count > 0)
                {
                    if (!printNewEJ(CurrentJpkID))
                    {
                        UIThreadMsg("Błąd wydruku");
                    }
                }
                else
                    UIThreadMsg("Nie wybrano żadnych dokumentów");
            }
        }

        /// <summary>
        /// Asks the device to stop the printout that is running. A false result from stopPrint is
        /// shown to the user as a message.
        /// </summary>
        private void btnStopWydrukPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                if (!stopPrint())
                {
                    UIThreadMsg("Błąd zatrzymania wydruku");
                }
            }
        }

        /// <summary>
        /// Routes the print context menu by the exact text of the clicked item. An item whose text
        /// matches none of these literals does nothing, so menu texts and these strings must be
        /// changed together.
        /// </summary>
        private void cmsWydruk_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // SourceControl is the control the menu was opened over, and only clicks made over
            // btnWydrukPM are handled. Names are compared rather than references.
            var control = (sender as ContextMenuStrip).SourceControl;
            string option = e.ClickedItem.Text;
            if (control.Name == btnWydrukPM.Name)
            {
                if (option == "Wydruk Paragonu")
                {
                    Wydruk_Paragon();
                }
                if (option == "Wydruk Faktury")
                {
                    Wydruk_Faktura();
                }
                if (option == "Wydruk Raportu Dobowego")
                {
                    Wydruk_Dobowy();
                }
                if (option == "Wydruk Całej Doby")
                {
                    Wydruk_Doba();
                }
                if (option == "Bieżące Wyszukanie")
                {
                    Wydruk_Current();
                }
                if (option == "Ręczny Zakres JPKID")
                {
                    Wydruk_Range();
                }
            }
        }

        /// <summary>
        /// Builds the print command for a range of receipts from the dialog's day and number fields
        /// and passes it to wyslijDoDF. For example, NrDoby "12", NrStart "5" and NrKoniec "8" give
        /// "ESC MFB HER12 LF 5 LF 8 ESC MFE ".
        /// </summary>
        private void Wydruk_Paragon()
        {
            var f = new oknoWydruk();
            f.NazwaOkna = "Wydruk Paragonu";
            f.GrpNumery = "Numery Paragonów";
            f.NrRequired = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                string cmd = "ESC MFB HER" + f.NrDoby + " LF " + f.NrStart;
                // When the end number is left empty, the second LF part is dropped and the command
                // names only the start document. With the same day and start, this gives "ESC MFB
                // HER12 LF 5 ESC MFE ".
                if (f.NrKoniec != "")
                {
                    cmd += " LF " + f.NrKoniec;
                }
                cmd += " ESC MFE ";
                wyslijDoDF(cmd);
            }
        }

        /// <summary>
        /// Same command layout as Wydruk_Paragon, with HEI instead of HER after the MFB prefix.
        /// </summary>
        private void Wydruk_Faktura()
        {
            var f = new oknoWydruk();
            f.NazwaOkna = "Wydruk Faktury";
            f.GrpNumery = "Numery Faktur";
            f.NrRequired = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                string cmd = "ESC MFB HEI" + f.NrDoby + " LF " + f.NrStart;
                if (f.NrKoniec != "")
                {
                    cmd += " LF " + f.NrKoniec;
                }
                cmd += " ESC MFE ";
                wyslijDoDF(cmd);
            }
        }

        /// <summary>
        /// The dialog hides the number fields and does not require them, so the command carries
        /// only the day number, for example "ESC MFB HEZ12 ESC MFE ".
        /// </summary>
        private void Wydruk_Dobowy()
        {
            var f = new oknoWydruk();
            f.NazwaOkna = "Wydruk Raportu Dobowego";
            f.NumeryVisible = false;
            f.EmptyVisible = true;
            f.NrRequired = false;
            if (f.ShowDialog() == DialogResult.OK)
            {
                wyslijDoDF("ESC MFB HEZ" + f.NrDoby + " ESC MFE ");
            }
        }

        /// <summary>
        /// Works the same way as Wydruk_Dobowy, but the prefix is HEA.
        /// </summary>
        private void Wydruk_Doba()
        {
            var f = new oknoWydruk();
            f.NazwaOkna = "Wydruk Całej Doby";
            f.NumeryVisible = false;
            f.EmptyVisible = true;
            f.NrRequired = false;
            if (f.ShowDialog() == DialogResult.OK)
            {
                wyslijDoDF("ESC MFB HEA" + f.NrDoby + " ESC MFE ");
            }
        }

        /// <summary>
        /// Prints CurrentJpkID the same way as btnWydrukPM_Click but does not check
        /// enounteredRSAError first. Its messages go through MessageBox.Show with
        /// wlascicielKomunikatow as the owner window.
        /// </summary>
        private void Wydruk_Current()
        {
            if (CurrentJpkID.Count > 0)
            {
                if (!printNewEJ(CurrentJpkID))
                {
                    MessageBox.Show(wlascicielKomunikatow, "Błąd wydruku");
                }
            }
            else
                MessageBox.Show(wlascicielKomunikatow, "Nie wybrano żadnych dokumentów");
        }

        /// <summary>
        /// Sets up the dialog to show only the number fields and to require them, then shows it.
        /// The dialog's result and values are not read afterwards.
        /// </summary>
        private void Wydruk_Range()
        {
            var f = new oknoWydruk();
            f.NazwaOkna = "Wydruk Zakresu JPKID";
            f.DobaVisible = false;
            f.NumeryVisible = true;
            f.EmptyVisible = false;
            f.NrRequired = true;
            f.ShowDialog();
        }

        /// <summary>
        /// Turns on the RS and TCP download and disconnect buttons, then calls listLocalProtFiles
        /// with false.
        /// </summary>
        private void btnProtDebug_Click(object sender, EventArgs e)
        {
            btnPobierzRS.Enabled = true;
            btnPobierzTCP.Enabled = true;
            btnDisconnectRS.Enabled = true;
            btnDisconnectTCP.Enabled = true;
            listLocalProtFiles(false);
        }

        private void btnDumpProtec_Click(object sender, EventArgs e)
        {
        }

        private void btnProtLoadAll_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// On a background thread, downloads harmonogram.dat if protFiles lists it and it isn't
        /// loaded yet, then shows its lines in oknoHarmonogram.
        /// </summary>
        private void btnHarmonogramPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                _watek = new Thread(() =>
                {
                    {
                        // Find returns the first entry whose LocalName contains the text. If there
                        // is no such entry, or it is already loaded, nothing is downloaded and the
                        // existing local file is used.
                        var f = protFiles.Find((sd) => { return sd.LocalName.Contains("harmonogram.dat"); });
                        if (f != null && f.IsLoaded == false)
                        {
                            StartCzekaj(false);
                            downloadProtMData(f);
                            StopCzekaj();
                        }
                    }
                    // The existence check runs even when no download took place, so a file left
                    // from an earlier download is still shown.
                    if (File.Exists(protDirPath + "daneini//harmonogram.dat"))
                    {
                        var f = new oknoHarmonogram();
                        f.NazwaOkna = "Harmonogram Wysyłki";
                        f.Harmonogram = File.ReadAllLines(protDirPath + "daneini//harmonogram.dat");
                        // An existing but empty file opens no window and shows no message.
                        if (f.Harmonogram.Length > 0)
                        {
                            f.ShowDialog();
                        }
                    }
                    else
                    {
                        UIThreadMsg("Błąd odczytu harmonogramu");
                    }

                });
                _watek.Start();
            }
        }

        /// <summary>
        /// Downloads every graphic file that isn't loaded yet, then opens oknoGrafikiPM with the
        /// local paths of the loaded ones. This handler runs on the calling thread, not on _watek.
        /// </summary>
        private void btnGrafikaPM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                // The results of downloadProtMData are not checked. A file whose download failed
                // stays not loaded and is simply left out by the second loop.
                foreach (SDFile f in protFiles)
                {
                    if (f.IsGraphic && !f.IsLoaded)
                    {
                        downloadProtMData(f);
                    }
                }
                var grafiki = new List<string>();
                // Only files with IsLoaded set are passed to the viewer. If none exist, including
                // when every download failed, the user gets a message instead.
                foreach (SDFile f in protFiles)
                {
                    if (f.IsGraphic && f.IsLoaded)
                    {
                        grafiki.Add(f.LocalPath);
                    }
                }
                if (grafiki.Count > 0)
                {
                    var f = new oknoGrafikiPM(grafiki.ToArray(), protDirPath);
                    f.NazwaOkna = "Grafiki w Pamieci Chronionej";
                    f.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Brak grafik zapisanych w pamięci chronionej");
                }
            }
        }

        /// <summary>
        /// Refills the shared cmsWysylki menu with the two shipment items and opens it below the
        /// button.
        /// </summary>
        private void btnNieudanePM_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                cmsWysylki.Items.Clear();
                cmsWysylki.Items.Add("Historia");
                cmsWysylki.Items.Add("Nieudane");
                // The minimum width keeps the menu about as wide as the button. For example, a
                // 120-pixel button gives a width of at least 118.
                cmsWysylki.MinimumSize = new Size(btnNieudanePM.Width - 2, 0);

                // The menu opens 10 pixels below the vertical middle of the button, 1 pixel in
                // from its left edge.
                Point openMenuPosition = new Point(1, btnNieudanePM.Height / 2 + 10);

                if (cmsWysylki.Width > btnNieudanePM.Width)
                {
                    // A menu wider than the button is moved left by half the difference so it sits
                    // centred. For example, a 100-pixel button and a 140-pixel menu give X = 1 -
                    // 20 = -19.
                    openMenuPosition.X -= (cmsWysylki.Width - btnNieudanePM.Width) / 2;
                }

                // In offline mode the menu is anchored to btnOffNieudanePM, even though the size
                // and position were computed from btnNieudanePM.
                if (isOffline)
                {
                    PokazMenu(cmsWysylki, btnOffNieudanePM, openMenuPosition);
                }
                else
                    PokazMenu(cmsWysylki, btnNieudanePM, openMenuPosition);
            }
        }

        /// <summary>
        /// One menu, cmsWysylki, serves two buttons with different item sets. Its Tag tells
        /// which set was shown, so item texts must match the ones added in the opening handlers.
        /// </summary>
        private void cmsWysylki_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var control = (Control)(sender as ContextMenuStrip).Tag;
            string option = e.ClickedItem.Text;
            if (control.Name == btnNieudanePM.Name || control.Name == btnOffNieudanePM.Name)
            {
                if (option == "Nieudane")
                {
                    WysylkiNieudane();
                }
                if (option == "Historia")
                {
                    WysylkiHistoria();
                }
            }
            // This second set of items belongs to the menu opened by btnProtLoadAll_Click. Its
            // texts must stay the same as the ones that handler adds.
            if (control.Name == btnProtLoadAll.Name)
            {
                if (option == "Cała Pamięć")
                {
                    LoadAll();
                }
                if (option == "Pliki JSON")
                {
                    LoadJsons();
                }
                if (option == "Pliki do Wysyłki")
                {
                    LoadCloud();
                }
            }
        }

        /// <summary>
        /// On a background thread, downloads nieudane.dat if it is listed and not loaded, then
        /// shows its lines in oknoNieudane.
        /// </summary>
        private void WysylkiNieudane()
        {
            if (notBusy())
            {
                _watek = new Thread(() =>
                {
                    {
                        var f = protFiles.Find((sd) => { return sd.LocalName.Contains(@"nieudane.dat"); });
                        if (f != null && f.IsLoaded == false)
                        {
                            StartCzekaj(false);
                            downloadProtMData(f);
                            StopCzekaj();
                        }
                    }
                    if (File.Exists(protDirPath + @"daneini/nieudane.dat"))
                    {
                        var f = new oknoNieudane();
                        f.NazwaOkna = "Nieudane Wysłki";
                        f.nieudaneWysylki = File.ReadAllLines(protDirPath + @"daneini/nieudane.dat");
                        // LoadData is called after nieudaneWysylki is assigned, so the window
                        // works on the lines just read.
                        f.LoadData();
                        f.ShowDialog();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych o wysyłce");
                    }

                });
                _watek.Start();
            }
        }

        /// <summary>
        /// Same pattern as WysylkiNieudane, but with historia.dat, and the lines are shown in
        /// oknoRtf as they are, with no extra load step.
        /// </summary>
        private void WysylkiHistoria()
        {
            if (notBusy())
            {
                _watek = new Thread(() =>
                {
                    {
                        var f = protFiles.Find((sd) => { return sd.LocalName.Contains(@"historia.dat"); });
                        if (f != null && f.IsLoaded == false)
                        {
                            StartCzekaj(false);
                            downloadProtMData(f);
                            StopCzekaj();
                        }
                    }
                    if (File.Exists(protDirPath + @"daneini/historia.dat"))
                    {
                        var f = new oknoRtf();
                        f.NazwaOkna = "Historia Wysyłek";
                        f.Lines = File.ReadAllLines(protDirPath + @"daneini/historia.dat");
                        f.ShowDialog();
                    }
                    else
                    {
                        UIThreadMsg("Brak danych o wysyłce");
                    }

                });
                _watek.Start();
            }
        }

        /// <summary>
        /// Refills cmsWysylki with the three download choices and opens it under btnProtLoadAll.
        /// The size and centring work the same way as in btnNieudanePM_Click.
        /// </summary>
        private void btnProtLoadAll_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                cmsWysylki.Items.Clear();
                cmsWysylki.Items.Add("Cała Pamięć");
                cmsWysylki.Items.Add("Pliki JSON");
                cmsWysylki.Items.Add("Pliki do Wysyłki");
                cmsWysylki.MinimumSize = new Size(btnProtLoadAll.Width - 2, 0);

                Point openMenuPosition = new Point(1, btnProtLoadAll.Height / 2 + 10);

                if (cmsWysylki.Width > btnProtLoadAll.Width)
                {
                    openMenuPosition.X -= (cmsWysylki.Width - btnProtLoadAll.Width) / 2;
                }

                PokazMenu(cmsWysylki, btnProtLoadAll, openMenuPosition);
            }
        }

        /// <summary>
        /// On a background thread, downloads every file entry that isn't loaded yet and isn't
        /// marked IsCloud. The JSON and cloud variants below differ only in this filter.
        /// </summary>
        private void LoadAll()
        {
            if (protFiles == null)
                return;

            _watek = new Thread(() =>
            {
                // Exists runs first so that, when nothing is left to download, the user gets a
                // message and no wait indicator is shown.
                if (protFiles.Exists((sd) => { return sd.IsFile && !sd.IsLoaded && !sd.IsCloud; }))
                {
                    StartCzekaj(false);
                    foreach (SDFile f in protFiles)
                    {
                        if (f.IsFile && !f.IsLoaded && !f.IsCloud)
                        {
                            // Each file gets a second attempt. If that also fails, the status
                            // label is set and break stops the loop, so the files after it stay
                            // not loaded. StopCzekaj still runs after the break.
                            if (!downloadProtMData(f))
                            {
                                if (!downloadProtMData(f))
                                {
                                    SetStatusLabel("Błąd Zrzutu Pamięci Chronionej");
                                    break;
                                }
                            }
                        }
                    }
                    StopCzekaj();
                }
                else
                {
                    UIThreadMsg("Pliki już zrzucone");
                }
            });
            _watek.Start();
        }

        /// <summary>
        /// Same as LoadAll, but only for entries marked IsJson. These are the files
        /// VerifyLoadedJsons reads.
        /// </summary>
        private void LoadJsons()
        {
            if (protFiles == null)
                return;

            _watek = new Thread(() =>
            {
                if (protFiles.Exists((sd) => { return sd.IsFile && !sd.IsLoaded && sd.IsJson; }))
                {
                    StartCzekaj(false);
                    foreach (SDFile f in protFiles)
                    {
                        if (f.IsFile && !f.IsLoaded && f.IsJson)
                        {
                            if (!downloadProtMData(f))
                            {
                                if (!downloadProtMData(f))
                                {
                                    SetStatusLabel("Błąd Zrzutu Pamięci Chronionej");
                                    break;
                                }
                            }
                        }
                    }
                    StopCzekaj();
                }
                else
                {
                    UIThreadMsg("Pliki już zrzucone");
                }
            });
            _watek.Start();
        }

        /// <summary>
        /// Same as LoadAll, but only for entries marked IsCloud, which LoadAll leaves out.
        /// </summary>
        private void LoadCloud()
        {
            if (protFiles == null)
                return;

            _watek = new Thread(() =>
            {
                if (protFiles.Exists((sd) => { return sd.IsFile && !sd.IsLoaded && sd.IsCloud; }))
                {
                    StartCzekaj(false);
                    foreach (SDFile f in protFiles)
                    {
                        if (f.IsFile && !f.IsLoaded && f.IsCloud)
                        {
                            if (!downloadProtMData(f))
                            {
                                if (!downloadProtMData(f))
                                {
                                    SetStatusLabel("Błąd Zrzutu Pamięci Chronionej");
                                    break;
                                }
                            }
                        }
                    }
                    StopCzekaj();
                }
                else
                {
                    UIThreadMsg("Pliki już zrzucone");
                }
            });
            _watek.Start();
        }

        /// <summary>
        /// Returns the day number of the last entry in protGlobalIndex, or 0 when the index is
        /// empty. For example, entries for days 40, 41 and 42 give 42.
        /// </summary>
        private int getLastDayFromGlobal()
        {
            if (protGlobalIndex.Count > 0)
            {
                return protGlobalIndex[protGlobalIndex.Count - 1].Doba.DayNo;
            }
            return 0;
        }

        /// <summary>
        /// Checks the RSA signature of every document inside each loaded JSON file and collects the
        /// JPKIDs that fail. For each JSON file it needs a loaded index file with the same
        /// FiscalDay, which gives each document's character range. eParagon documents are checked
        /// against certificates downloaded from protected memory. Other documents are checked
        /// against the key held by certData, which can switch to historic keys. At the end,
        /// RSAError and protPokaz.JpkidFailedRSACheck are replaced with the result of this run.
        /// </summary>
        private void VerifyLoadedJsons()
        {
            List<SDFile> protJsons = new List<SDFile>();
            List<long> JpkidError = new List<long>();

            // Only files already marked as loaded are checked; nothing is downloaded at this
            // stage.
            foreach (SDFile f in protFiles)
            {
                if (f.IsLoaded && f.IsJson)
                {
                    protJsons.Add(f);
                }
            }

            foreach (SDFile f in protJsons)
            {
                int fiscalDay = f.FiscalDay;
                bool inJsonRead = true;
                // The whole JSON file is read as CP852 text, so beg_pos and end_pos from the index
                // are treated as character positions in this decoded string.
                string jsonsDanetxt = File.ReadAllText(protDirPath + f.LocalPath, Encoding.GetEncoding("CP852"));
                // A JSON file with no loaded index for its fiscal day is skipped without a
                // message, and none of its documents are added to JpkidError.
                if (protFiles.Exists((sd) => { return sd.IsIndex && sd.IsLoaded && sd.FiscalDay == fiscalDay; }))
                {
                    List<JsonIndexFile> inJsonIndex = new List<JsonIndexFile>();
                    try
                    {
                        SDFile indexFile = protFiles.Find((sd) => { return sd.IsIndex && sd.IsLoaded && sd.FiscalDay == fiscalDay; });
                        // The index file is parsed as a list of JsonIndexFile entries with
                        // Newtonsoft.Json. Any exception while finding, reading or parsing it is
                        // caught and clears inJsonRead.
                        inJsonIndex = Newtonsoft.Json.JsonConvert.DeserializeObject<List<JsonIndexFile>>(File.ReadAllText(protDirPath + indexFile.LocalPath, Encoding.GetEncoding("CP852")));
                    }
                    catch
                    {
                        inJsonRead = false;
                    }
                    if (inJsonRead)
                    {
                        // certFromListNo remembers which certificate last verified an eParagon in
                        // this file, so the next document tries that one first. It starts at 0
                        // again for each JSON file.
                        int certFromListNo = 0;
                        foreach (JsonIndexFile jif in inJsonIndex)
                        {
                            int beg = jif.Dokument.beg_pos;
                            int end = jif.Dokument.end_pos;
                            // Entries whose end_pos is not smaller than the text length are
                            // skipped and not counted as failures.
                            if (jsonsDanetxt.Length > end)
                            {
                                // Remove(end) keeps the first end characters and Remove(0, beg)
                                // then drops the first beg. For example, beg 10 and end 25 leave
                                // the characters at positions 10 to 24, 15 in total.
                                string inJson = jsonsDanetxt.Remove(end);
                                inJson = inJson.Remove(0, beg);
                                try
                                {
                                    byte[] sHA256 = null;
                                    byte[] sJsonRSA = null;
                                    List<SDFile> inCertsList = null;
                                    List<string> certsCheckList = new List<string>();
                                    // If SetJson returns false, no hash or signature is computed,
                                    // so sJsonRSA stays null and the document is recorded as
                                    // failed below.
                                    if (JsonShaCalculator.SetJson(inJson))
                                    {
                                        // Documents that the calculator marks as skip are left out
                                        // of checking and not counted as failures.
                                        if (JsonShaCalculator.IsSkip())
                                        {
                                            continue;
                                        }
                                        // For eParagon, any certificate files not yet downloaded
                                        // are fetched first. A document with no loaded certificate
                                        // at all fails.
                                        if (JsonShaCalculator.IsEParagon())
                                        {
                                            foreach (SDFile file in protFiles)
                                            {
                                                if (file.IsCerts && file.IsFile && !file.IsLoaded)
                                                {
                                                    downloadProtMData(file);
                                                }
                                            }
                                            inCertsList = protFiles.FindAll((chr) => { return chr.IsCerts && chr.IsFile && chr.IsLoaded; });
                                            if (inCertsList.Count == 0)
                                            {
                                                JpkidError.Add(jif.Dokument.JPKID);
                                                continue;
                                            }
                                            for (int i = 0; i < inCertsList.Count; i++)
                                            {
                                                certsCheckList.Add(inCertsList[i].LocalPath);
                                            }
                                            // CheckCertsWithHistoric receives the list of paths,
                                            // and the code then uses the same list as the set of
                                            // usable certificates. If the list is empty
                                            // afterwards, the document fails.
                                            certData.CheckCertsWithHistoric(certsCheckList, protDirPath);
                                            if (certsCheckList.Count == 0)
                                            {
                                                JpkidError.Add(jif.Dokument.JPKID);
                                                continue;
                                            }
                                            // If the remembered index is past the end of this
                                            // document's list, it falls back to the first
                                            // certificate.
                                            if (certsCheckList.Count <= certFromListNo)
                                            {
                                                certFromListNo = 0;
                                            }
                                            byte[] bCerts = File.ReadAllBytes(protDirPath + certsCheckList[certFromListNo]);
                                            // The JWS body and header are rebuilt with the chosen
                                            // certificate set as x5c. GetSHA256 below is then
                                            // computed over this header, so the hash depends on
                                            // the certificate.
                                            JsonShaCalculator.PrepareJwsBody();
                                            JsonShaCalculator.SetX5C(bCerts);
                                            JsonShaCalculator.PrepareJwsHeader();
                                        }
                                        sHA256 = JsonShaCalculator.GetSHA256();
                                        sJsonRSA = JsonShaCalculator.GetJsonRSA();
                                    }
                                    // A missing signature means the calculator could not produce
                                    // one, and the document fails.
                                    if (sJsonRSA == null)
                                    {
                                        JpkidError.Add(jif.Dokument.JPKID);
                                        continue;
                                    }
                                    else
                                    {
                                        if (JsonShaCalculator.IsEParagon())
                                        {
                                            // The first check uses the same certificate the hash
                                            // was computed with. Only if it fails are the other
                                            // certificates in the list tried.
                                            byte[] bCerts = File.ReadAllBytes(protDirPath + certsCheckList[certFromListNo]);
                                            if (!certData.VerifySignatureRSA(sHA256, sJsonRSA, bCerts))
                                            {
                                                bool foundCert = false;
                                                for (int i = 0; i < certsCheckList.Count; i++)
                                                {
                                                    if (i != certFromListNo)
                                                    {
                                                        bCerts = File.ReadAllBytes(protDirPath + certsCheckList[i]);
                                                        // Because the header contains x5c, the header and
                                                        // SHA-256 are rebuilt for each candidate certificate
                                                        // before it is checked.
                                                        JsonShaCalculator.SetX5C(bCerts);
                                                        JsonShaCalculator.PrepareJwsHeader();
                                                        sHA256 = JsonShaCalculator.GetSHA256();
                                                        if (certData.VerifySignatureRSA(sHA256, sJsonRSA, bCerts))
                                                        {
                                                            foundCert = true;
                                                            // The certificate that worked is remembered, so
                                                            // later documents in this file try it first. For
                                                            // example, if the first check with index 0 fails and
                                                            // index 2 succeeds, the next document starts with
                                                            // index 2.
                                                            certFromListNo = i;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!foundCert)
                                                {
                                                    JpkidError.Add(jif.Dokument.JPKID);
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Non-eParagon documents are checked with the key
                                            // certData currently holds. Only a failure leads to
                                            // the historic-key handling below.
                                            if (!certData.VerifySignatureRSA(sHA256, sJsonRSA))
                                            {
                                                bool foundPubKey = false;
                                                // The historic-key branch runs only when historic
                                                // certificates are not already set and ErrorInfo is
                                                // empty. Otherwise foundPubKey stays false and the
                                                // document fails.
                                                if (!certData.IsHistoricCertsSet() && certData.ErrorInfo == "")
                                                {
                                                    // When offline, or when the user answers No,
                                                    // certData is switched to historic certificates
                                                    // without downloading anything. foundPubKey stays
                                                    // false, so this document still fails.
                                                    if (isOffline)
                                                    {
                                                        certData.SetCertToHistoric();
                                                    }
                                                    else if (UIThredMsgYesNo("Błąd weryfikacji podpisu.\nCzy pobrać historyczne klucze?", "") == DialogResult.No)
                                                    {
                                                        certData.SetCertToHistoric();
                                                    }
                                                    else
                                                    {
                                                        bool setupSuccessful = false;
                                                        // After a Yes, the stored historic certificates are
                                                        // cleared, any certificate files not yet downloaded
                                                        // are fetched, and a key is added from each loaded
                                                        // certificate.
                                                        certData.ClearHistoricCerts();
                                                        foreach (SDFile file in protFiles)
                                                        {
                                                            if (file.IsCerts && file.IsFile && !file.IsLoaded)
                                                            {
                                                                downloadProtMData(file);
                                                            }
                                                        }
                                                        inCertsList = protFiles.FindAll((chr) => { return chr.IsCerts && chr.IsFile && chr.IsLoaded; });
                                                        if (inCertsList.Count > 0)
                                                        {
                                                            foreach (SDFile file in inCertsList)
                                                            {
                                                                string path = file.LocalPath;
                                                                byte[] publickeyCert = File.ReadAllBytes(protDirPath + path);
                                                                // setupSuccessful becomes true if at least one
                                                                // certificate or the key extensions load. For
                                                                // example, three certificates where only the second
                                                                // gives a key still count as success.
                                                                setupSuccessful |= certData.AddHistoricKeyFromCertificate(publickeyCert);
                                                            }
                                                        }
                                                        // Key extensions are loaded into certData only when
                                                        // GetAndParseKeyExtensions succeeds, and their
                                                        // result also counts towards setupSuccessful.
                                                        if (GetAndParseKeyExtensions())
                                                        {
                                                            setupSuccessful |= LoadKeyExtensionsIntoCertData();
                                                        }

                                                        // Only after a successful setup is certData switched
                                                        // to historic, duplicates removed and the signature
                                                        // checked again. That check decides foundPubKey.
                                                        if (setupSuccessful)
                                                        {
                                                            certData.SetCertToHistoric();
                                                            certData.RemoveHistoricDupicates();
                                                            foundPubKey = certData.VerifySignatureRSA(sHA256, sJsonRSA);
                                                        }
                                                        else
                                                        {
                                                            UIThreadMsg("Błąd zrzutu kluczy historycznych");
                                                        }
                                                    }
                                                }
                                                // Any error text left in certData is shown on the
                                                // status label, on every path through this failure
                                                // branch.
                                                if (certData.ErrorInfo != "")
                                                {
                                                    SetStatusLabel(certData.ErrorInfo);
                                                }
                                                if (!foundPubKey)
                                                {
                                                    JpkidError.Add(jif.Dokument.JPKID);
                                                }
                                            } // VerifySignatureRSA
                                        } // IsEParagon()
                                    } // sJsonRSA == null
                                }
                                catch
                                {
                                    // Any exception while checking a single document marks only
                                    // that document as failed, and the loop moves on to the next
                                    // entry.
                                    JpkidError.Add(jif.Dokument.JPKID);
                                    continue;
                                }
                            }
                        } // foreach json
                    }
                    else
                    {
                        // A JSON file whose index could not be read shows this status and none of
                        // its documents are checked.
                        SetStatusLabel("Błąd Wczytania Pliku do Weryfikacji");
                    } // inJsonRead == false
                }
            }
            // RSAError becomes true when at least one JPKID failed and false otherwise, so a run
            // that fails nothing clears an earlier error.
            if (JpkidError.Count > 0)
            {
                RSAError = true;
            }
            else
            {
                RSAError = false;
            }
            // The new list replaces the earlier one, and btnWydrukPM_Click compares CurrentJpkID
            // against it.
            protPokaz.JpkidFailedRSACheck = JpkidError;
        }
    }
}
