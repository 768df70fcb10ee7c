/*
 * Holds the state and handlers of the main window, which turns records read from memory into
 * reports. Lists of daily, event, extension, journal and key extension records are exposed through
 * get-only properties. The event, daily, summary and detailed report buttons each check the
 * relevant list and show a range dialog, then filter the list on a new worker thread and hand the
 * result to fmPokaz. Filtering covers all records, an inclusive number range or an inclusive date
 * range built with KTime, and UIThreadMsg reports empty results or input that does not parse. Each
 * button handler first asks notBusy. The monthly and settlement buttons instead fill the shared
 * cmsRodzajRaportu menu, and cmsRodzajRaportu_ItemClicked dispatches to full or summary report
 * methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;


using static Telviro.Certification.Certificates;
using System.Net.Sockets;
using FMStructs.Journal;
using System.Collections.Generic;
using FMStructs;
using FMStructs.Events;
using FMStructs.Extensions;
using ProtMem;
using System.Threading;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// Backing list for GetListDaily; the handlers below only read it, through Count, Exists
        /// and FindAll, and filter by iNumber or iDatePrint.
        /// </summary>
        List<NFMDailyRecord> rekordyDobowe;
        /// <summary>
        /// Backing list for GetListEvent; event reports filter it by iType, iFiscalDay or iDate,
        /// and the daily reports pass it whole alongside the daily records.
        /// </summary>
        List<NFMEventRecord> rekordyEventow;
        List<NFMExtension> rekordyExtension;
        List<NFMJournal> rekordyJournal;
        List<NFMSpecialKeyExtension> rekordyKeyExtensions;

        /// <summary>
        /// Lista do wizualizacji dobowych
        /// </summary>
        public List<NFMDailyRecord> GetListDaily
        {
            // Returns the field itself, so callers see the live list; FindAll in the handlers
            // builds new lists, but Count and Exists always inspect the current contents.
            get { return rekordyDobowe; }
        }
        /// <summary>
        /// Lista do wizualizacji zdarzeń
        /// </summary>
        public List<FMStructs.Events.NFMEventRecord> GetListEvent
        {
            get { return rekordyEventow; }
        }
        /// <summary>
        /// Lista do wizualizacji rozszerzeń dobowych
        /// </summary>
        public List<NFMExtension> GetListExtension
        {
            get { return rekordyExtension; }
        }
        /// <summary>
        /// Lista do wizualizacji rekordów dziennika
        /// </summary>
        public List<NFMJournal> GetListJournal
        {
            get { return rekordyJournal; }
        }
        /// <summary>
        /// Lista do wizualizacji rekordów rozszerzeń zapisu specjalnego archiwum
        /// </summary>
        public List<NFMSpecialKeyExtension> GetListKeyExtension
        {
            get { return rekordyKeyExtensions; }
        }

        int checkPrint;

        IWin32Window wlascicielKomunikatow;
        /// <summary>
        /// Obiekt do zatwierdzania nadanych ID utrzymany z okna przy wykonywaniu wydruków.
        /// </summary>
        OperacjeNaLini op;
        /// <summary>
        /// Report renderer shared by all report handlers; its methods are called from worker
        /// threads, and allEvents is set on it before an event report runs.
        /// </summary>
        FMWizualizacja fmPokaz;

        /// <summary>
        /// Designer-style control fields; the controls prefixed Off and the tabMemoryTypeOff pages
        /// repeat the names of the online controls for the offline tabs.
        /// </summary>
        private IContainer components;
        private Button button_debug;
        private TextBox textBox_debug;
        private Button button_drukuj;
        private RichTextBoxPrintCtrl.PrintCtrl rtfOutput;
        private PrintDialog printDialog;
        private PrintDocument printDocument;
        private PageSetupDialog pageSetupDialog;
        private Button btnZapisz;
        private GroupBox grpSzukaj;
        private Button btnSzukaj;
        private ComboBox cboSzukaj;
        private CheckBox chkSort;
        private CheckBox chkLista;
        private Button btnBin;
        private GroupBox grpSzukajBin;
        private CheckBox checkBox1;
        private Button btnSzukajBin;
        private ComboBox cboSzukajBin;
        private TextBox txtBin;
        private GroupBox grpDebugOld;
        private GroupBox grpConnectRS;
        private Label label_speed;
        private Label label5;
        private Button btnDisconnectRS;
        private ComboBox cboComList;
        private Button btnConnectRS;
        private Label label6;
        private ComboBox cboRsSpeed;
        private Button btnPobierzRS;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel StatusLabel;
        private ToolStripProgressBar progressBar;
        private TabControl tabMemoryType;
        private TabPage tabFM;
        private TabPage tabProtec;
        private Button btnSumaryczneFM;
        private Button btnDoboweFM;
        private Button btnZdarzeniaFM;
        private Button btnSzczegoloweFM;
        private ContextMenuStrip cmsRodzajRaportu;
        private Button btnRozliczeniowyFM;
        private Button btnMiesiecznyFM;
        private Button btnSkrotyFM;
        private Button btnProtDebug;
        private Button btnZdarzeniaPM;
        private Button btnDumpProtec;
        private Button btnProtLoadAll;
        private Button btnRapFiskPM;
        private Button btnDobowyPM;
        private Button btnFakturaPM;
        private Button btnParagonPM;
        private Button btnFakturaAnulPM;
        private Button btnParagonAnulPM;
        private Button btnWydrukPM;
        private ContextMenuStrip cmsWydruk;
        private Button btnNiefiskPM;
        private Label label1;
        private ComboBox cboConnection;
        private GroupBox grpConnectTCP;
        private Button btnPobierzTCP;
        private Label label3;
        private Button btnDisconnectTCP;
        private Button btnConnectTCP;
        private TextBox txtIP;
        private Button btnScanLan;
        private Button btnHarmonogramPM;
        private Button btnGrafikaPM;
        private Button btnNieudanePM;
        private Button btnByJpkidPM;
        private Button btnVerifyJpkid;
        private ContextMenuStrip cmsWysylki;
        private Button btnLoadFiskMemBin;
        private GroupBox grpOffline;
        private TextBox txtOffCertPath;
        private Button btnOffLoadCert;
        private Button btnOffVerifyJSON;
        private Button btnOffWizualizeJSON;
        private Button btnOffWizualizeJSONNoVer;
        private Button btnDebug;
        private Button btnLoadFilesFromDisc;
        private Button btnStopWydrukPM;
        private TabControl tabMemoryTypeOff;
        private TabPage tabOffFM;
        private TabPage tabOffProtec;
        private Button btnOffVerifyJpkid;
        private Button btnOffByJpkidPM;
        private Button btnOffNieudanePM;
        private Button btnOffGrafikaPM;
        private Button btnOffHarmonogramPM;
        private Button btnOffNiefiskPM;
        private Button btnOffWydrukPM;
        private Button btnOffFakturaAnulPM;
        private Button btnOffParagonAnulPM;
        private Button btnOffFakturaPM;
        private Button btnOffParagonPM;
        private Button btnOffDobowyPM;
        private Button btnOffRapFiskPM;
        private Button btnOffProtLoadAll;
        private Button btnOffZdarzeniaPM;
        private Button btnOffSkrotyFM;
        private Button btnOffMiesiecznyFM;
        private Button btnOffRozliczeniowyFM;
        private Button btnOffSzczegoloweFM;
        private Button btnOffSumaryczneFM;
        private Button btnOffDoboweFM;
        private Button btnOffZdarzeniaFM;

        private DateTime czasDrukarki;
        /// <summary>
        /// Folder names end with a separator so they can be joined directly to a base path.
        /// </summary>
        public const string fmFolderName = "fisk/";
        public const string protFolderName = "pchr/";
        public const string subfolderName = "MemData/";
        /// <summary>
        /// Chooses where the report header's register number comes from: GetCashRegisterNumber when
        /// true, a command sent through Odczytaj_zDF when false.
        /// </summary>
        public bool isOffline;
        private Telviro.Certification.Certificates certData;
        private bool OverrideSlowLoadPCHR;
        private bool OverrideLoadFileBin;
        private bool LogConnection;
        private ConnectionStep Step;
        private const int reTryMaxAttempts = 7;
        private bool NoRetry;
        private Upos.CommandBuilder CmdBuilder;
        private oknoCzekajV2 _CzekajV2;
        /// <summary>
        /// Each report handler assigns a new worker thread here just before starting it, so the
        /// field only refers to the most recently started one.
        /// </summary>
        private Thread _watek;
        private bool OverrideCertVer;
        private List<SDFile> protFiles;
        private List<GlobalIndexFile> protGlobalIndex;
        private ProtWizualizacja protPokaz;
        private bool RSAError;


        #region Obsługa interfejsu

        /// <summary>
        /// Włącza lub wyłącza kontrolki zakładki obsługi nośników fmNvram.bin i FiskMem.bin
        /// </summary>
        /// <param name="enabled">false wyłącza kontrolki zakładki</param>
        private void fiskTabEnabled(bool enabled)
        {
            // Only the direct children of tabFM are visited; in WinForms a disabled container also
            // disables the controls nested inside it, so this covers grouped controls too.
            foreach (Control c in this.tabFM.Controls)
            {
                c.Enabled = enabled;
            }
        }

        #endregion

        #region pozostałe obsługa

        /// <summary>
        /// Builds an event report: it checks that events exist, asks oknoRaportyZdarzen for a range
        /// (all, fiscal day numbers or dates) and an event type, where -1 means every type, then
        /// filters and renders on a worker thread.
        /// </summary>
        void btnZdarzenia_Click(object sender, EventArgs e)
        {
            oknoRaportyZdarzen raporty;
            // Every button handler is gated by notBusy, so a click while other work is running
            // does nothing.
            if (notBusy())
            {
                // Checked before any dialog opens, so an empty list never reaches the range
                // dialog.
                if (GetListEvent.Count == 0)
                {
                    UIThreadMsg("Brak Zapisanych Zdarzeń");
                    return;
                }

                raporty = new oknoRaportyZdarzen();
                if (raporty.ShowDialog() == DialogResult.OK)
                {
                    // The output box is cleared here on the UI thread before the worker starts, so
                    // the new report never lands after old text.
                    rtfOutput.Clear();
                    // Every branch of the switch returns, and a Zakres value other than "all",
                    // "numery" or "daty" makes the thread end without output or message.
                    _watek = new Thread(() =>
                    {
                        // The full list is assigned before filtering, so the renderer can still
                        // reach every event even when RaportZdarzen gets only a subset.
                        fmPokaz.allEvents = GetListEvent;
                        switch (raporty.Zakres)
                        {
                            case "all":
                                // With type -1 the whole list is rendered and
                                // checkZdarzeniaBeforeFiscalization is not consulted.
                                if (raporty.EventType == -1)
                                {
                                    StartCzekaj(false);
                                    fmPokaz.RaportZdarzen(GetListEvent, -1);
                                    StopCzekaj();
                                    return;
                                }

                                // Both conditions must hold. For example, if type 7 occurs exactly
                                // once, Exists is true but checkZdarzeniaBeforeFiscalization
                                // returns false, so the "Brak Zdarzeń wybranego typu" message is
                                // shown instead of a report.
                                if (GetListEvent.Exists(ev => ev.iType == raporty.EventType) && checkZdarzeniaBeforeFiscalization(raporty.EventType))
                                {
                                    StartCzekaj(false);
                                    fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iType == raporty.EventType), raporty.EventType);
                                    StopCzekaj();
                                    return;
                                }
                                else
                                {
                                    UIThreadMsg("Brak Zdarzeń wybranego typu");
                                    return;
                                }
                            // The fiscal day range is inclusive at both ends: start 5 and koniec
                            // 10 select days 5 through 10, while start greater than koniec matches
                            // nothing and leads to the "brak" message.
                            case "numery":
                                int start = 0;
                                int koniec = 0;
                                // Both numbers must parse; if either field is empty or not an
                                // integer, the user gets "Błędne numery dób" and nothing is
                                // rendered.
                                if (int.TryParse(raporty.NrStart, out start) && int.TryParse(raporty.NrKoniec, out koniec))
                                {
                                    // As in the "all" case, type -1 filters only by day range and
                                    // skips checkZdarzeniaBeforeFiscalization.
                                    if (raporty.EventType == -1)
                                    {
                                        if (GetListEvent.Exists(ev => ev.iFiscalDay >= start && ev.iFiscalDay <= koniec))
                                        {
                                            StartCzekaj(false);
                                            fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iFiscalDay >= start && ev.iFiscalDay <= koniec), raporty.EventType);
                                            StopCzekaj();
                                            return;
                                        }
                                        else
                                        {
                                            UIThreadMsg("Brak Zdarzeń wybranego typu w wybranym zakresie");
                                            return;
                                        }
                                    }

                                    // The same filter runs twice, once in Exists and once in
                                    // FindAll, so the list is scanned twice when a match is found.
                                    if (GetListEvent.Exists(ev => ev.iFiscalDay >= start && ev.iFiscalDay <= koniec && ev.iType == raporty.EventType) && checkZdarzeniaBeforeFiscalization(raporty.EventType))
                                    {
                                        StartCzekaj(false);
                                        fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iFiscalDay >= start && ev.iFiscalDay <= koniec && ev.iType == raporty.EventType), raporty.EventType);
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak Zdarzeń wybranego typu w wybranym zakresie");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędne numery dób");
                                    return;
                                }
                            // Dates are turned into KTime values through set_date and compared
                            // with getTime against iDate, inclusive at both ends.
                            case "daty":
                                KTime KTStart = new KTime(0);
                                KTime KTKoniec = new KTime(0);
                                // Each set_date result decides validity; if either date fails to
                                // convert, "Błędny zakres dat" is shown.
                                if (KTStart.set_date(raporty.DataStart) && KTKoniec.set_date(raporty.DataKoniec))
                                {
                                    if (raporty.EventType == -1)
                                    {
                                        // getTime is called inside the predicate, once per event
                                        // checked, rather than being computed once before the
                                        // scan.
                                        if (GetListEvent.Exists(ev => ev.iDate >= KTStart.getTime() && ev.iDate <= KTKoniec.getTime()))
                                        {
                                            StartCzekaj(false);
                                            fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iDate >= KTStart.getTime() && ev.iDate <= KTKoniec.getTime()), raporty.EventType);
                                            StopCzekaj();
                                            return;
                                        }
                                        else
                                        {
                                            UIThreadMsg("Brak Zdarzeń wybranego typu w wybranym zakresie");
                                            return;
                                        }
                                    }

                                    if (GetListEvent.Exists(ev => ev.iDate >= KTStart.getTime() && ev.iDate <= KTKoniec.getTime() && ev.iType == raporty.EventType) && checkZdarzeniaBeforeFiscalization(raporty.EventType))
                                    {
                                        StartCzekaj(false);
                                        fmPokaz.RaportZdarzen(GetListEvent.FindAll(ev => ev.iDate >= KTStart.getTime() && ev.iDate <= KTKoniec.getTime() && ev.iType == raporty.EventType), raporty.EventType);
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak Zdarzeń wybranego typu w wybranym zakresie");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędny zakres dat");
                                    return;
                                }
                        }
                    });
                    _watek.Start();
                }
            }
        }

        /// <summary>
        /// Returns false only when eventType is one of the six listed values and exactly one event
        /// of that type is in the list; every other case, including zero or several such events,
        /// returns true. Example: two events of type 20 give true, one gives false.
        /// </summary>
        bool checkZdarzeniaBeforeFiscalization(int eventType)
        {
            if (eventType == 27 || eventType == 7 ||
                eventType == 17 || eventType == 20 || eventType == 24 || eventType == 26)
            {
                if (GetListEvent.Count(ev => ev.iType == eventType) == 1)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Builds the daily record report. The dialog picks all records, an inclusive iNumber range
        /// or an inclusive iDatePrint range, and the full event list is always passed along with
        /// the chosen daily records.
        /// </summary>
        void btnDobowe_Click(object sender, EventArgs e)
        {
            oknoPchrSelect raporty;
            if (notBusy())
            {
                try
                {
                    // The try covers the work done on this thread: the count check, the dialog and
                    // starting the worker; on an exception the status label is set and StopCzekaj
                    // is called.
                    if (GetListDaily.Count == 0)
                    {
                        UIThreadMsg("Brak Zapisanych Raportów Dobowych");
                        return;
                    }

                    raporty = new oknoPchrSelect();
                    // Appends the record count to the dialog title, so 120 daily records give a
                    // title ending in ": Znaleziono 120".
                    raporty.NazwaOkna += ": Znaleziono " + GetListDaily.Count;
                    if (raporty.ShowDialog() == DialogResult.OK)
                    {
                        rtfOutput.Clear();
                        _watek = new Thread(() =>
                        {
                            switch (raporty.Zakres)
                            {
                                // "all" renders every daily record without an Exists check,
                                // because the list is known to be non-empty from the check above.
                                case "all":
                                    StartCzekaj(false);
                                    fmPokaz.RekordyDobowe(GetListDaily, GetListEvent);
                                    StopCzekaj();
                                    return;
                                case "numery":
                                    int start = 0;
                                    int koniec = 0;
                                    if (int.TryParse(raporty.NrStart, out start) && int.TryParse(raporty.NrKoniec, out koniec))
                                    {
                                        // Inclusive iNumber range; the Exists check lets the user
                                        // get a message instead of an empty report.
                                        if (GetListDaily.Exists(dR => dR.iNumber >= start && dR.iNumber <= koniec))
                                        {
                                            StartCzekaj(false);
                                            fmPokaz.RekordyDobowe(GetListDaily.FindAll(dR => dR.iNumber >= start && dR.iNumber <= koniec), GetListEvent);
                                            StopCzekaj();
                                            return;
                                        }
                                        else
                                        {
                                            UIThreadMsg("Brak zapisanych Raportów Dobowych o podanych numerach");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        UIThreadMsg("Błędne numery dób");
                                        return;
                                    }
                                case "daty":
                                    KTime KTStart = new KTime(0);
                                    KTime KTKoniec = new KTime(0);
                                    if (KTStart.set_date(raporty.DataStart) && KTKoniec.set_date(raporty.DataKoniec))
                                    {
                                        // Inclusive range on iDatePrint, the record's print date,
                                        // compared with the KTime values from the dialog.
                                        if (GetListDaily.Exists(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()))
                                        {
                                            StartCzekaj(false);
                                            fmPokaz.RekordyDobowe(GetListDaily.FindAll(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()), GetListEvent);
                                            StopCzekaj();
                                            return;
                                        }
                                        else
                                        {
                                            UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        UIThreadMsg("Błędny zakres dat");
                                        return;
                                    }
                            }
                        });
                        _watek.Start();
                    }
                }
                catch
                {
                    SetStatusLabel("Błąd Przetwarzania Danych");
                    StopCzekaj();
                }
            }
        }

        /// <summary>
        /// Builds the summary report from daily records, with the same three ranges as the daily
        /// report, reusing oknoPchrSelect with its title and range label changed.
        /// </summary>
        void btnSumaryczne_Click(object sender, EventArgs e)
        {
            oknoPchrSelect sumaryczne;
            if (notBusy())
            {
                if (GetListDaily.Count == 0)
                {
                    UIThreadMsg("Brak Zapisanych Raportów Dobowych");
                    return;
                }

                sumaryczne = new oknoPchrSelect();
                sumaryczne.NazwaOkna = "Raport Sumaryczny";
                sumaryczne.LabelZakres = "Zakres raportu";
                if (sumaryczne.ShowDialog() == DialogResult.OK)
                {
                    rtfOutput.Clear();
                    _watek = new Thread(() =>
                    {
                        switch (sumaryczne.Zakres)
                        {
                            case "all":
                                StartCzekaj(false);
                                // Only the "all" range builds a register number header; the number
                                // and date ranges pass an empty string as the header instead.
                                string strNrKasy = "";
                                if (this.isOffline)
                                {
                                    strNrKasy = GetCashRegisterNumber();
                                }
                                else
                                {
                                    // Online, the number is read from the device with a fixed
                                    // command string in ASCII mode; offline it comes from
                                    // GetCashRegisterNumber.
                                    strNrKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
                                }
                                // Newlines in the returned number become spaces and a '#' is
                                // prefixed, so "AB\n12" becomes "#AB 12".
                                fmPokaz.RaportSumaryczny(GetListDaily, GetListEvent, "#" + strNrKasy.Replace('\n', ' '));
                                StopCzekaj();
                                return;
                            case "numery":
                                int start = 0;
                                int koniec = 0;
                                if (int.TryParse(sumaryczne.NrStart, out start) && int.TryParse(sumaryczne.NrKoniec, out koniec))
                                {
                                    if (GetListDaily.Exists(dR => dR.iNumber >= start && dR.iNumber <= koniec))
                                    {
                                        StartCzekaj(false);
                                        // An empty header is passed here, unlike the "all" case.
                                        fmPokaz.RaportSumaryczny(GetListDaily.FindAll(dR => dR.iNumber >= start && dR.iNumber <= koniec), GetListEvent, "");
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak zapisanych Raportów Dobowych o podanych numerach");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędne numery dób");
                                    return;
                                }
                            case "daty":
                                KTime KTStart = new KTime(0);
                                KTime KTKoniec = new KTime(0);
                                if (KTStart.set_date(sumaryczne.DataStart) && KTKoniec.set_date(sumaryczne.DataKoniec))
                                {
                                    if (GetListDaily.Exists(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()))
                                    {
                                        StartCzekaj(false);
                                        fmPokaz.RaportSumaryczny(GetListDaily.FindAll(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()), GetListEvent, "");
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędny zakres dat");
                                    return;
                                }
                        }
                    });
                    _watek.Start();
                }
            }
        }

        /// <summary>
        /// Builds the detailed report; unlike the summary report, it fetches the register number
        /// header for all three ranges.
        /// </summary>
        void btnSzczegolowe_Click(object sender, EventArgs e)
        {
            oknoPchrSelect szczegolowe;
            if (notBusy())
            {
                if (GetListDaily.Count == 0)
                {
                    UIThreadMsg("Brak Zapisanych Raportów Dobowych");
                    return;
                }

                szczegolowe = new oknoPchrSelect();
                szczegolowe.NazwaOkna = "Raport Szczegółowy";
                szczegolowe.LabelZakres = "Zakres raportu";
                if (szczegolowe.ShowDialog() == DialogResult.OK)
                {
                    rtfOutput.Clear();
                    _watek = new Thread(() =>
                    {
                        switch (szczegolowe.Zakres)
                        {
                            case "all":
                                StartCzekaj(false);
                                string strNrKasy = "";
                                if (this.isOffline)
                                {
                                    strNrKasy = GetCashRegisterNumber();
                                }
                                else
                                {
                                    strNrKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
                                }
                                fmPokaz.RaportSzczegolowy(GetListDaily, GetListEvent, "#" + strNrKasy.Replace('\n', ' '));
                                StopCzekaj();
                                return;
                            case "numery":
                                int start = 0;
                                int koniec = 0;
                                if (int.TryParse(szczegolowe.NrStart, out start) && int.TryParse(szczegolowe.NrKoniec, out koniec))
                                {
                                    if (GetListDaily.Exists(dR => dR.iNumber >= start && dR.iNumber <= koniec))
                                    {
                                        StartCzekaj(false);
                                        // strNrKasy is declared in the "all" section but its scope
                                        // is the whole switch block, so it can be used here; it
                                        // must be assigned again in this section before use
                                        // because the assignment in "all" does not run on this
                                        // path.
                                        strNrKasy = "";
                                        if (this.isOffline)
                                        {
                                            strNrKasy = GetCashRegisterNumber();
                                        }
                                        else
                                        {
                                            strNrKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
                                        }
                                        fmPokaz.RaportSzczegolowy(GetListDaily.FindAll(dR => dR.iNumber >= start && dR.iNumber <= koniec), GetListEvent, "#" + strNrKasy.Replace('\n', ' '));
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak zapisanych Raportów Dobowych o podanych numerach");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędne numery dób");
                                    return;
                                }
                            case "daty":
                                KTime KTStart = new KTime(0);
                                KTime KTKoniec = new KTime(0);
                                if (KTStart.set_date(szczegolowe.DataStart) && KTKoniec.set_date(szczegolowe.DataKoniec))
                                {
                                    if (GetListDaily.Exists(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()))
                                    {
                                        StartCzekaj(false);
                                        strNrKasy = "";
                                        if (this.isOffline)
                                        {
                                            strNrKasy = GetCashRegisterNumber();
                                        }
                                        else
                                        {
                                            strNrKasy = Odczytaj_zDF("ESC MFB L o ESC MFE", Odczytaj_zDF_Type.ASCII);
                                        }
                                        fmPokaz.RaportSzczegolowy(GetListDaily.FindAll(dR => dR.iDatePrint >= KTStart.getTime() && dR.iDatePrint <= KTKoniec.getTime()), GetListEvent, "#" + strNrKasy.Replace('\n', ' '));
                                        StopCzekaj();
                                        return;
                                    }
                                    else
                                    {
                                        UIThreadMsg("Brak zapisanych Raportów Dobowych w wybranym zakresie");
                                        return;
                                    }
                                }
                                else
                                {
                                    UIThreadMsg("Błędny zakres dat");
                                    return;
                                }
                        }
                    });
                    _watek.Start();
                }
            }
        }

        void btnMiesieczny_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                // The context menu is shared with the settlement button, so its items are rebuilt
                // on every click.
                cmsRodzajRaportu.Items.Clear();
                cmsRodzajRaportu.Items.Add("Raport Pełny");
                cmsRodzajRaportu.Items.Add("Raport Sumaryczny");
                // The menu is kept at least as wide as the button minus 2 pixels.
                cmsRodzajRaportu.MinimumSize = new Size(btnMiesiecznyFM.Width - 2, 0);
                // The menu opens 10 pixels below the button's vertical middle; when the menu is
                // wider than the button, X moves left by half the excess to center it. Example:
                // button 150 wide and 40 high, menu 200 wide, giving p = (-24, 30).
                Point p = new Point(1, btnMiesiecznyFM.Height / 2 + 10);
                if (cmsRodzajRaportu.Width > btnMiesiecznyFM.Width)
                {
                    p.X -= (cmsRodzajRaportu.Width - btnMiesiecznyFM.Width) / 2;
                }

                PokazMenu(cmsRodzajRaportu, btnMiesiecznyFM, p);
            }
        }
        void btnRozliczeniowy_Click(object sender, EventArgs e)
        {
            if (notBusy())
            {
                // The menu is offered only when at least one event with iType 16 exists; otherwise
                // the user gets the "Nie zamknięto trybu fiskalnego na urządzeniu" message.
                if (GetListEvent.Exists(ev => ev.iType == 16))
                {
                    cmsRodzajRaportu.Items.Clear();
                    cmsRodzajRaportu.Items.Add("Raport Pełny");
                    cmsRodzajRaportu.Items.Add("Raport Sumaryczny");
                    cmsRodzajRaportu.MinimumSize = new Size(btnRozliczeniowyFM.Width - 2, 0);
                    Point p = new Point(1, (btnRozliczeniowyFM.Height / 2 + 10));
                    if (cmsRodzajRaportu.Width > btnRozliczeniowyFM.Width)
                    {
                        p.X -= (cmsRodzajRaportu.Width - btnRozliczeniowyFM.Width) / 2;
                    }

                    PokazMenu(cmsRodzajRaportu, btnRozliczeniowyFM, p);
                }
                else
                {
                    UIThreadMsg("Nie zamknięto trybu fiskalnego na urządzeniu");
                }
            }
        }

        /// <summary>
        /// Routes a choice from the shared report-type menu to the matching full or summary method
        /// of the settlement or monthly report.
        /// </summary>
        void cmsRodzajRaportu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The button that opened the shared menu is found through its Tag and compared
            // by control name, and the item is matched by its exact text, so renaming a button or
            // a menu item changes which report runs.
            Control c = (Control)(sender as ContextMenuStrip).Tag;
            // A menu item text that matches neither entry, or a source control that is neither
            // button, leads to no action.
            string selected = e.ClickedItem.Text;
            if (c.Name == btnRozliczeniowyFM.Name)
            {
                if (selected == "Raport Pełny")
                    RaportRozliczeniowyPelny();
                if (selected == "Raport Sumaryczny")
                    RaportRozliczeniowySumaryczny();
                return;
            }
            if (c.Name == btnMiesiecznyFM.Name)
            {
                if (selected == "Raport Pełny")
                    RaportMiesiecznyPelny();
                if (selected == "Raport Sumaryczny")
                    RaportMiesiecznySumaryczny();
                return;
            }

        }
        #endregion
    }
}
