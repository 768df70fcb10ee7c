namespace MemViewer
{
    partial class GlowneOkno
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlowneOkno));
            this.button_debug = new System.Windows.Forms.Button();
            this.textBox_debug = new System.Windows.Forms.TextBox();
            this.button_drukuj = new System.Windows.Forms.Button();
            this.rtfOutput = new RichTextBoxPrintCtrl.PrintCtrl();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.btnZapisz = new System.Windows.Forms.Button();
            this.grpSzukaj = new System.Windows.Forms.GroupBox();
            this.chkLista = new System.Windows.Forms.CheckBox();
            this.chkSort = new System.Windows.Forms.CheckBox();
            this.btnSzukaj = new System.Windows.Forms.Button();
            this.cboSzukaj = new System.Windows.Forms.ComboBox();
            this.btnBin = new System.Windows.Forms.Button();
            this.grpSzukajBin = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnSzukajBin = new System.Windows.Forms.Button();
            this.cboSzukajBin = new System.Windows.Forms.ComboBox();
            this.txtBin = new System.Windows.Forms.TextBox();
            this.grpDebugOld = new System.Windows.Forms.GroupBox();
            this.btnDumpProtec = new System.Windows.Forms.Button();
            this.btnProtDebug = new System.Windows.Forms.Button();
            this.grpConnectRS = new System.Windows.Forms.GroupBox();
            this.btnPobierzRS = new System.Windows.Forms.Button();
            this.label_speed = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnDisconnectRS = new System.Windows.Forms.Button();
            this.cboComList = new System.Windows.Forms.ComboBox();
            this.btnConnectRS = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cboRsSpeed = new System.Windows.Forms.ComboBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tabMemoryType = new System.Windows.Forms.TabControl();
            this.tabFM = new System.Windows.Forms.TabPage();
            this.btnLoadFiskMemBin = new System.Windows.Forms.Button();
            this.btnSkrotyFM = new System.Windows.Forms.Button();
            this.btnMiesiecznyFM = new System.Windows.Forms.Button();
            this.btnRozliczeniowyFM = new System.Windows.Forms.Button();
            this.btnSzczegoloweFM = new System.Windows.Forms.Button();
            this.btnSumaryczneFM = new System.Windows.Forms.Button();
            this.btnDoboweFM = new System.Windows.Forms.Button();
            this.btnZdarzeniaFM = new System.Windows.Forms.Button();
            this.tabProtec = new System.Windows.Forms.TabPage();
            this.btnStopWydrukPM = new System.Windows.Forms.Button();
            this.btnVerifyJpkid = new System.Windows.Forms.Button();
            this.btnByJpkidPM = new System.Windows.Forms.Button();
            this.btnNieudanePM = new System.Windows.Forms.Button();
            this.btnGrafikaPM = new System.Windows.Forms.Button();
            this.btnHarmonogramPM = new System.Windows.Forms.Button();
            this.btnNiefiskPM = new System.Windows.Forms.Button();
            this.btnWydrukPM = new System.Windows.Forms.Button();
            this.btnFakturaAnulPM = new System.Windows.Forms.Button();
            this.btnParagonAnulPM = new System.Windows.Forms.Button();
            this.btnFakturaPM = new System.Windows.Forms.Button();
            this.btnParagonPM = new System.Windows.Forms.Button();
            this.btnDobowyPM = new System.Windows.Forms.Button();
            this.btnRapFiskPM = new System.Windows.Forms.Button();
            this.btnProtLoadAll = new System.Windows.Forms.Button();
            this.btnZdarzeniaPM = new System.Windows.Forms.Button();
            this.cmsRodzajRaportu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsWydruk = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cboConnection = new System.Windows.Forms.ComboBox();
            this.grpConnectTCP = new System.Windows.Forms.GroupBox();
            this.btnScanLan = new System.Windows.Forms.Button();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.btnPobierzTCP = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDisconnectTCP = new System.Windows.Forms.Button();
            this.btnConnectTCP = new System.Windows.Forms.Button();
            this.cmsWysylki = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grpOffline = new System.Windows.Forms.GroupBox();
            this.tabMemoryTypeOff = new System.Windows.Forms.TabControl();
            this.tabOffFM = new System.Windows.Forms.TabPage();
            this.btnOffSkrotyFM = new System.Windows.Forms.Button();
            this.btnOffMiesiecznyFM = new System.Windows.Forms.Button();
            this.btnOffRozliczeniowyFM = new System.Windows.Forms.Button();
            this.btnOffSzczegoloweFM = new System.Windows.Forms.Button();
            this.btnOffSumaryczneFM = new System.Windows.Forms.Button();
            this.btnOffDoboweFM = new System.Windows.Forms.Button();
            this.btnOffZdarzeniaFM = new System.Windows.Forms.Button();
            this.tabOffProtec = new System.Windows.Forms.TabPage();
            this.btnOffVerifyJpkid = new System.Windows.Forms.Button();
            this.btnOffByJpkidPM = new System.Windows.Forms.Button();
            this.btnOffNieudanePM = new System.Windows.Forms.Button();
            this.btnOffGrafikaPM = new System.Windows.Forms.Button();
            this.btnOffHarmonogramPM = new System.Windows.Forms.Button();
            this.btnOffNiefiskPM = new System.Windows.Forms.Button();
            this.btnOffWydrukPM = new System.Windows.Forms.Button();
            this.btnOffFakturaAnulPM = new System.Windows.Forms.Button();
            this.btnOffParagonAnulPM = new System.Windows.Forms.Button();
            this.btnOffFakturaPM = new System.Windows.Forms.Button();
            this.btnOffParagonPM = new System.Windows.Forms.Button();
            this.btnOffDobowyPM = new System.Windows.Forms.Button();
            this.btnOffRapFiskPM = new System.Windows.Forms.Button();
            this.btnOffProtLoadAll = new System.Windows.Forms.Button();
            this.btnOffZdarzeniaPM = new System.Windows.Forms.Button();
            this.btnLoadFilesFromDisc = new System.Windows.Forms.Button();
            this.txtOffCertPath = new System.Windows.Forms.TextBox();
            this.btnOffLoadCert = new System.Windows.Forms.Button();
            this.btnOffVerifyJSON = new System.Windows.Forms.Button();
            this.btnOffWizualizeJSON = new System.Windows.Forms.Button();
            this.btnOffWizualizeJSONNoVer = new System.Windows.Forms.Button();
            this.btnDebug = new System.Windows.Forms.Button();
            this.grpSzukaj.SuspendLayout();
            this.grpSzukajBin.SuspendLayout();
            this.grpDebugOld.SuspendLayout();
            this.grpConnectRS.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tabMemoryType.SuspendLayout();
            this.tabFM.SuspendLayout();
            this.tabProtec.SuspendLayout();
            this.grpConnectTCP.SuspendLayout();
            this.grpOffline.SuspendLayout();
            this.tabMemoryTypeOff.SuspendLayout();
            this.tabOffFM.SuspendLayout();
            this.tabOffProtec.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_debug
            // 
            this.button_debug.Location = new System.Drawing.Point(5, 20);
            this.button_debug.Margin = new System.Windows.Forms.Padding(4);
            this.button_debug.Name = "button_debug";
            this.button_debug.Size = new System.Drawing.Size(100, 47);
            this.button_debug.TabIndex = 1;
            this.button_debug.Text = "Wczytaj Plik Jpk";
            this.button_debug.UseVisualStyleBackColor = true;
            this.button_debug.Click += new System.EventHandler(this.button_debug_Click);
            // 
            // textBox_debug
            // 
            this.textBox_debug.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.textBox_debug.Location = new System.Drawing.Point(8, 23);
            this.textBox_debug.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_debug.MinimumSize = new System.Drawing.Size(4, 22);
            this.textBox_debug.Name = "textBox_debug";
            this.textBox_debug.Size = new System.Drawing.Size(99, 23);
            this.textBox_debug.TabIndex = 3;
            this.textBox_debug.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_debug_KeyDown);
            // 
            // button_drukuj
            // 
            this.button_drukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_drukuj.Location = new System.Drawing.Point(572, 601);
            this.button_drukuj.Margin = new System.Windows.Forms.Padding(4);
            this.button_drukuj.Name = "button_drukuj";
            this.button_drukuj.Size = new System.Drawing.Size(100, 31);
            this.button_drukuj.TabIndex = 4;
            this.button_drukuj.Text = "Drukuj";
            this.button_drukuj.UseVisualStyleBackColor = true;
            this.button_drukuj.Click += new System.EventHandler(this.button_drukuj_Click);
            // 
            // rtfOutput
            // 
            this.rtfOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.rtfOutput.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rtfOutput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfOutput.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rtfOutput.Location = new System.Drawing.Point(16, 15);
            this.rtfOutput.Margin = new System.Windows.Forms.Padding(4);
            this.rtfOutput.Name = "rtfOutput";
            this.rtfOutput.ReadOnly = true;
            this.rtfOutput.Size = new System.Drawing.Size(542, 617);
            this.rtfOutput.TabIndex = 5;
            this.rtfOutput.Text = "---------#---------#---------#---------#---------#------";
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // printDocument
            // 
            // 
            // pageSetupDialog
            // 
            this.pageSetupDialog.Document = this.printDocument;
            // 
            // btnZapisz
            // 
            this.btnZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnZapisz.Location = new System.Drawing.Point(680, 601);
            this.btnZapisz.Margin = new System.Windows.Forms.Padding(4);
            this.btnZapisz.Name = "btnZapisz";
            this.btnZapisz.Size = new System.Drawing.Size(100, 31);
            this.btnZapisz.TabIndex = 6;
            this.btnZapisz.Text = "Zapisz";
            this.btnZapisz.UseVisualStyleBackColor = true;
            this.btnZapisz.Click += new System.EventHandler(this.btnZapisz_Click);
            // 
            // grpSzukaj
            // 
            this.grpSzukaj.Controls.Add(this.chkLista);
            this.grpSzukaj.Controls.Add(this.chkSort);
            this.grpSzukaj.Controls.Add(this.btnSzukaj);
            this.grpSzukaj.Controls.Add(this.cboSzukaj);
            this.grpSzukaj.Controls.Add(this.textBox_debug);
            this.grpSzukaj.Location = new System.Drawing.Point(5, 74);
            this.grpSzukaj.Margin = new System.Windows.Forms.Padding(4);
            this.grpSzukaj.Name = "grpSzukaj";
            this.grpSzukaj.Padding = new System.Windows.Forms.Padding(4);
            this.grpSzukaj.Size = new System.Drawing.Size(371, 91);
            this.grpSzukaj.TabIndex = 8;
            this.grpSzukaj.TabStop = false;
            this.grpSzukaj.Text = "Szukaj";
            // 
            // chkLista
            // 
            this.chkLista.AutoSize = true;
            this.chkLista.Location = new System.Drawing.Point(8, 55);
            this.chkLista.Margin = new System.Windows.Forms.Padding(4);
            this.chkLista.Name = "chkLista";
            this.chkLista.Size = new System.Drawing.Size(119, 21);
            this.chkLista.TabIndex = 7;
            this.chkLista.Text = "Lista Wyników";
            this.chkLista.UseVisualStyleBackColor = true;
            this.chkLista.CheckedChanged += new System.EventHandler(this.chkLista_CheckedChanged);
            // 
            // chkSort
            // 
            this.chkSort.AutoSize = true;
            this.chkSort.Enabled = false;
            this.chkSort.Location = new System.Drawing.Point(253, 57);
            this.chkSort.Margin = new System.Windows.Forms.Padding(4);
            this.chkSort.Name = "chkSort";
            this.chkSort.Size = new System.Drawing.Size(109, 21);
            this.chkSort.TabIndex = 6;
            this.chkSort.Text = "Sortuj JPKID";
            this.chkSort.UseVisualStyleBackColor = true;
            // 
            // btnSzukaj
            // 
            this.btnSzukaj.Location = new System.Drawing.Point(268, 22);
            this.btnSzukaj.Margin = new System.Windows.Forms.Padding(4);
            this.btnSzukaj.Name = "btnSzukaj";
            this.btnSzukaj.Size = new System.Drawing.Size(100, 28);
            this.btnSzukaj.TabIndex = 5;
            this.btnSzukaj.Text = "Szukaj";
            this.btnSzukaj.UseVisualStyleBackColor = true;
            this.btnSzukaj.Click += new System.EventHandler(this.btnSzukaj_Click);
            // 
            // cboSzukaj
            // 
            this.cboSzukaj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSzukaj.FormattingEnabled = true;
            this.cboSzukaj.Items.AddRange(new object[] {
            "JPKID",
            "Nr Dokumentu",
            "Data (YYYY-MM-DD)",
            "Zakres Dat (Data;Data)",
            "Stawka PTU (id)",
            "Nazwa Towaru"});
            this.cboSzukaj.Location = new System.Drawing.Point(111, 23);
            this.cboSzukaj.Margin = new System.Windows.Forms.Padding(4);
            this.cboSzukaj.Name = "cboSzukaj";
            this.cboSzukaj.Size = new System.Drawing.Size(156, 24);
            this.cboSzukaj.TabIndex = 4;
            // 
            // btnBin
            // 
            this.btnBin.Location = new System.Drawing.Point(113, 20);
            this.btnBin.Margin = new System.Windows.Forms.Padding(4);
            this.btnBin.Name = "btnBin";
            this.btnBin.Size = new System.Drawing.Size(100, 47);
            this.btnBin.TabIndex = 9;
            this.btnBin.Text = "Wczytaj Plik Bin";
            this.btnBin.UseVisualStyleBackColor = true;
            this.btnBin.Click += new System.EventHandler(this.btnBin_Click);
            // 
            // grpSzukajBin
            // 
            this.grpSzukajBin.Controls.Add(this.checkBox1);
            this.grpSzukajBin.Controls.Add(this.btnSzukajBin);
            this.grpSzukajBin.Controls.Add(this.cboSzukajBin);
            this.grpSzukajBin.Controls.Add(this.txtBin);
            this.grpSzukajBin.Location = new System.Drawing.Point(5, 172);
            this.grpSzukajBin.Margin = new System.Windows.Forms.Padding(4);
            this.grpSzukajBin.Name = "grpSzukajBin";
            this.grpSzukajBin.Padding = new System.Windows.Forms.Padding(4);
            this.grpSzukajBin.Size = new System.Drawing.Size(371, 91);
            this.grpSzukajBin.TabIndex = 9;
            this.grpSzukajBin.TabStop = false;
            this.grpSzukajBin.Text = "Szukaj";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(8, 55);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(119, 21);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "Lista Wyników";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // btnSzukajBin
            // 
            this.btnSzukajBin.Location = new System.Drawing.Point(268, 22);
            this.btnSzukajBin.Margin = new System.Windows.Forms.Padding(4);
            this.btnSzukajBin.Name = "btnSzukajBin";
            this.btnSzukajBin.Size = new System.Drawing.Size(100, 28);
            this.btnSzukajBin.TabIndex = 5;
            this.btnSzukajBin.Text = "Szukaj";
            this.btnSzukajBin.UseVisualStyleBackColor = true;
            this.btnSzukajBin.Click += new System.EventHandler(this.btnSzukajBin_Click);
            // 
            // cboSzukajBin
            // 
            this.cboSzukajBin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSzukajBin.FormattingEnabled = true;
            this.cboSzukajBin.Items.AddRange(new object[] {
            "Nr Dokumentu",
            "Eventy",
            "KTime Convert Date",
            "KTime Convert DateTime"});
            this.cboSzukajBin.Location = new System.Drawing.Point(111, 23);
            this.cboSzukajBin.Margin = new System.Windows.Forms.Padding(4);
            this.cboSzukajBin.Name = "cboSzukajBin";
            this.cboSzukajBin.Size = new System.Drawing.Size(156, 24);
            this.cboSzukajBin.TabIndex = 4;
            // 
            // txtBin
            // 
            this.txtBin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            this.txtBin.Location = new System.Drawing.Point(8, 23);
            this.txtBin.Margin = new System.Windows.Forms.Padding(4);
            this.txtBin.MinimumSize = new System.Drawing.Size(4, 22);
            this.txtBin.Name = "txtBin";
            this.txtBin.Size = new System.Drawing.Size(99, 23);
            this.txtBin.TabIndex = 3;
            // 
            // grpDebugOld
            // 
            this.grpDebugOld.Controls.Add(this.btnDumpProtec);
            this.grpDebugOld.Controls.Add(this.btnProtDebug);
            this.grpDebugOld.Controls.Add(this.button_debug);
            this.grpDebugOld.Controls.Add(this.grpSzukajBin);
            this.grpDebugOld.Controls.Add(this.grpSzukaj);
            this.grpDebugOld.Controls.Add(this.btnBin);
            this.grpDebugOld.Location = new System.Drawing.Point(984, 171);
            this.grpDebugOld.Margin = new System.Windows.Forms.Padding(4);
            this.grpDebugOld.Name = "grpDebugOld";
            this.grpDebugOld.Padding = new System.Windows.Forms.Padding(4);
            this.grpDebugOld.Size = new System.Drawing.Size(439, 271);
            this.grpDebugOld.TabIndex = 10;
            this.grpDebugOld.TabStop = false;
            this.grpDebugOld.Text = "oldDebugControls";
            // 
            // btnDumpProtec
            // 
            this.btnDumpProtec.Location = new System.Drawing.Point(329, 20);
            this.btnDumpProtec.Margin = new System.Windows.Forms.Padding(4);
            this.btnDumpProtec.Name = "btnDumpProtec";
            this.btnDumpProtec.Size = new System.Drawing.Size(100, 47);
            this.btnDumpProtec.TabIndex = 11;
            this.btnDumpProtec.Text = "Dump All Protected";
            this.btnDumpProtec.UseVisualStyleBackColor = true;
            this.btnDumpProtec.Click += new System.EventHandler(this.btnDumpProtec_Click);
            // 
            // btnProtDebug
            // 
            this.btnProtDebug.Location = new System.Drawing.Point(221, 20);
            this.btnProtDebug.Margin = new System.Windows.Forms.Padding(4);
            this.btnProtDebug.Name = "btnProtDebug";
            this.btnProtDebug.Size = new System.Drawing.Size(100, 47);
            this.btnProtDebug.TabIndex = 10;
            this.btnProtDebug.Text = "ProtDebug";
            this.btnProtDebug.UseVisualStyleBackColor = true;
            this.btnProtDebug.Click += new System.EventHandler(this.btnProtDebug_Click);
            // 
            // grpConnectRS
            // 
            this.grpConnectRS.Controls.Add(this.btnPobierzRS);
            this.grpConnectRS.Controls.Add(this.label_speed);
            this.grpConnectRS.Controls.Add(this.label5);
            this.grpConnectRS.Controls.Add(this.btnDisconnectRS);
            this.grpConnectRS.Controls.Add(this.cboComList);
            this.grpConnectRS.Controls.Add(this.btnConnectRS);
            this.grpConnectRS.Controls.Add(this.label6);
            this.grpConnectRS.Controls.Add(this.cboRsSpeed);
            this.grpConnectRS.Location = new System.Drawing.Point(576, 43);
            this.grpConnectRS.Margin = new System.Windows.Forms.Padding(4);
            this.grpConnectRS.Name = "grpConnectRS";
            this.grpConnectRS.Padding = new System.Windows.Forms.Padding(4);
            this.grpConnectRS.Size = new System.Drawing.Size(379, 124);
            this.grpConnectRS.TabIndex = 11;
            this.grpConnectRS.TabStop = false;
            this.grpConnectRS.Text = "RS232";
            // 
            // btnPobierzRS
            // 
            this.btnPobierzRS.Enabled = false;
            this.btnPobierzRS.Location = new System.Drawing.Point(37, 86);
            this.btnPobierzRS.Margin = new System.Windows.Forms.Padding(4);
            this.btnPobierzRS.Name = "btnPobierzRS";
            this.btnPobierzRS.Size = new System.Drawing.Size(312, 30);
            this.btnPobierzRS.TabIndex = 12;
            this.btnPobierzRS.Text = "Pobierz";
            this.btnPobierzRS.UseVisualStyleBackColor = true;
            this.btnPobierzRS.Click += new System.EventHandler(this.btnPobierz_Click);
            // 
            // label_speed
            // 
            this.label_speed.AutoSize = true;
            this.label_speed.Location = new System.Drawing.Point(345, 21);
            this.label_speed.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_speed.Name = "label_speed";
            this.label_speed.Size = new System.Drawing.Size(31, 17);
            this.label_speed.TabIndex = 17;
            this.label_speed.Text = "bps";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 20);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "Port:";
            // 
            // btnDisconnectRS
            // 
            this.btnDisconnectRS.Enabled = false;
            this.btnDisconnectRS.Location = new System.Drawing.Point(197, 49);
            this.btnDisconnectRS.Margin = new System.Windows.Forms.Padding(4);
            this.btnDisconnectRS.Name = "btnDisconnectRS";
            this.btnDisconnectRS.Size = new System.Drawing.Size(152, 30);
            this.btnDisconnectRS.TabIndex = 15;
            this.btnDisconnectRS.Text = "Rozłącz";
            this.btnDisconnectRS.UseVisualStyleBackColor = true;
            this.btnDisconnectRS.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // cboComList
            // 
            this.cboComList.BackColor = System.Drawing.Color.LemonChiffon;
            this.cboComList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboComList.FormattingEnabled = true;
            this.cboComList.Location = new System.Drawing.Point(55, 16);
            this.cboComList.Margin = new System.Windows.Forms.Padding(4);
            this.cboComList.Name = "cboComList";
            this.cboComList.Size = new System.Drawing.Size(93, 24);
            this.cboComList.TabIndex = 1;
            // 
            // btnConnectRS
            // 
            this.btnConnectRS.Location = new System.Drawing.Point(37, 49);
            this.btnConnectRS.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnectRS.Name = "btnConnectRS";
            this.btnConnectRS.Size = new System.Drawing.Size(152, 30);
            this.btnConnectRS.TabIndex = 14;
            this.btnConnectRS.Text = "Połącz";
            this.btnConnectRS.UseVisualStyleBackColor = true;
            this.btnConnectRS.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(167, 20);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 17);
            this.label6.TabIndex = 3;
            this.label6.Text = "Prędkość:";
            // 
            // cboRsSpeed
            // 
            this.cboRsSpeed.BackColor = System.Drawing.Color.LemonChiffon;
            this.cboRsSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRsSpeed.FormattingEnabled = true;
            this.cboRsSpeed.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cboRsSpeed.Location = new System.Drawing.Point(248, 16);
            this.cboRsSpeed.Margin = new System.Windows.Forms.Padding(4);
            this.cboRsSpeed.Name = "cboRsSpeed";
            this.cboRsSpeed.Size = new System.Drawing.Size(89, 24);
            this.cboRsSpeed.TabIndex = 7;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.progressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 638);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip.Size = new System.Drawing.Size(962, 25);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 14;
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = false;
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(300, 19);
            this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(487, 17);
            // 
            // tabMemoryType
            // 
            this.tabMemoryType.Controls.Add(this.tabFM);
            this.tabMemoryType.Controls.Add(this.tabProtec);
            this.tabMemoryType.Location = new System.Drawing.Point(576, 175);
            this.tabMemoryType.Margin = new System.Windows.Forms.Padding(4);
            this.tabMemoryType.Name = "tabMemoryType";
            this.tabMemoryType.SelectedIndex = 0;
            this.tabMemoryType.Size = new System.Drawing.Size(381, 403);
            this.tabMemoryType.TabIndex = 15;
            this.tabMemoryType.SelectedIndexChanged += new System.EventHandler(this.tabMemoryType_SelectedIndexChanged);
            // 
            // tabFM
            // 
            this.tabFM.BackColor = System.Drawing.SystemColors.Control;
            this.tabFM.Controls.Add(this.btnLoadFiskMemBin);
            this.tabFM.Controls.Add(this.btnSkrotyFM);
            this.tabFM.Controls.Add(this.btnMiesiecznyFM);
            this.tabFM.Controls.Add(this.btnRozliczeniowyFM);
            this.tabFM.Controls.Add(this.btnSzczegoloweFM);
            this.tabFM.Controls.Add(this.btnSumaryczneFM);
            this.tabFM.Controls.Add(this.btnDoboweFM);
            this.tabFM.Controls.Add(this.btnZdarzeniaFM);
            this.tabFM.Location = new System.Drawing.Point(4, 25);
            this.tabFM.Margin = new System.Windows.Forms.Padding(4);
            this.tabFM.Name = "tabFM";
            this.tabFM.Padding = new System.Windows.Forms.Padding(4);
            this.tabFM.Size = new System.Drawing.Size(373, 374);
            this.tabFM.TabIndex = 0;
            this.tabFM.Text = "Pamięć Fiskalna";
            // 
            // btnLoadFiskMemBin
            // 
            this.btnLoadFiskMemBin.Location = new System.Drawing.Point(131, 265);
            this.btnLoadFiskMemBin.Margin = new System.Windows.Forms.Padding(4);
            this.btnLoadFiskMemBin.Name = "btnLoadFiskMemBin";
            this.btnLoadFiskMemBin.Size = new System.Drawing.Size(112, 53);
            this.btnLoadFiskMemBin.TabIndex = 7;
            this.btnLoadFiskMemBin.Text = "Wczytaj plik .bin";
            this.btnLoadFiskMemBin.UseVisualStyleBackColor = true;
            this.btnLoadFiskMemBin.Visible = false;
            this.btnLoadFiskMemBin.Click += new System.EventHandler(this.btnLoadFiskMemBin_Click);
            // 
            // btnSkrotyFM
            // 
            this.btnSkrotyFM.Location = new System.Drawing.Point(9, 128);
            this.btnSkrotyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnSkrotyFM.Name = "btnSkrotyFM";
            this.btnSkrotyFM.Size = new System.Drawing.Size(353, 53);
            this.btnSkrotyFM.TabIndex = 6;
            this.btnSkrotyFM.Text = "Skróty Dokumentów Sprzedaży";
            this.btnSkrotyFM.UseVisualStyleBackColor = true;
            this.btnSkrotyFM.Click += new System.EventHandler(this.btnSkroty_Click);
            // 
            // btnMiesiecznyFM
            // 
            this.btnMiesiecznyFM.Location = new System.Drawing.Point(129, 68);
            this.btnMiesiecznyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnMiesiecznyFM.Name = "btnMiesiecznyFM";
            this.btnMiesiecznyFM.Size = new System.Drawing.Size(112, 53);
            this.btnMiesiecznyFM.TabIndex = 5;
            this.btnMiesiecznyFM.Text = "Raport Miesięczny";
            this.btnMiesiecznyFM.UseVisualStyleBackColor = true;
            this.btnMiesiecznyFM.Click += new System.EventHandler(this.btnMiesieczny_Click);
            // 
            // btnRozliczeniowyFM
            // 
            this.btnRozliczeniowyFM.Location = new System.Drawing.Point(251, 68);
            this.btnRozliczeniowyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnRozliczeniowyFM.Name = "btnRozliczeniowyFM";
            this.btnRozliczeniowyFM.Size = new System.Drawing.Size(112, 53);
            this.btnRozliczeniowyFM.TabIndex = 4;
            this.btnRozliczeniowyFM.Text = "Raport Rozliczeniowy";
            this.btnRozliczeniowyFM.UseVisualStyleBackColor = true;
            this.btnRozliczeniowyFM.Click += new System.EventHandler(this.btnRozliczeniowy_Click);
            // 
            // btnSzczegoloweFM
            // 
            this.btnSzczegoloweFM.Location = new System.Drawing.Point(9, 68);
            this.btnSzczegoloweFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnSzczegoloweFM.Name = "btnSzczegoloweFM";
            this.btnSzczegoloweFM.Size = new System.Drawing.Size(112, 53);
            this.btnSzczegoloweFM.TabIndex = 3;
            this.btnSzczegoloweFM.Text = "Raport Szczegółowy";
            this.btnSzczegoloweFM.UseVisualStyleBackColor = true;
            this.btnSzczegoloweFM.Click += new System.EventHandler(this.btnSzczegolowe_Click);
            // 
            // btnSumaryczneFM
            // 
            this.btnSumaryczneFM.Location = new System.Drawing.Point(251, 7);
            this.btnSumaryczneFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnSumaryczneFM.Name = "btnSumaryczneFM";
            this.btnSumaryczneFM.Size = new System.Drawing.Size(112, 53);
            this.btnSumaryczneFM.TabIndex = 2;
            this.btnSumaryczneFM.Text = "Raport Sumaryczny";
            this.btnSumaryczneFM.UseVisualStyleBackColor = true;
            this.btnSumaryczneFM.Click += new System.EventHandler(this.btnSumaryczne_Click);
            // 
            // btnDoboweFM
            // 
            this.btnDoboweFM.Location = new System.Drawing.Point(129, 7);
            this.btnDoboweFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnDoboweFM.Name = "btnDoboweFM";
            this.btnDoboweFM.Size = new System.Drawing.Size(113, 53);
            this.btnDoboweFM.TabIndex = 1;
            this.btnDoboweFM.Text = "Raporty Dobowe";
            this.btnDoboweFM.UseVisualStyleBackColor = true;
            this.btnDoboweFM.Click += new System.EventHandler(this.btnDobowe_Click);
            // 
            // btnZdarzeniaFM
            // 
            this.btnZdarzeniaFM.Location = new System.Drawing.Point(8, 7);
            this.btnZdarzeniaFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnZdarzeniaFM.Name = "btnZdarzeniaFM";
            this.btnZdarzeniaFM.Size = new System.Drawing.Size(113, 53);
            this.btnZdarzeniaFM.TabIndex = 0;
            this.btnZdarzeniaFM.Text = "Raporty Zdarzeń";
            this.btnZdarzeniaFM.UseVisualStyleBackColor = true;
            this.btnZdarzeniaFM.Click += new System.EventHandler(this.btnZdarzenia_Click);
            // 
            // tabProtec
            // 
            this.tabProtec.BackColor = System.Drawing.SystemColors.Control;
            this.tabProtec.Controls.Add(this.btnStopWydrukPM);
            this.tabProtec.Controls.Add(this.btnVerifyJpkid);
            this.tabProtec.Controls.Add(this.btnByJpkidPM);
            this.tabProtec.Controls.Add(this.btnNieudanePM);
            this.tabProtec.Controls.Add(this.btnGrafikaPM);
            this.tabProtec.Controls.Add(this.btnHarmonogramPM);
            this.tabProtec.Controls.Add(this.btnNiefiskPM);
            this.tabProtec.Controls.Add(this.btnWydrukPM);
            this.tabProtec.Controls.Add(this.btnFakturaAnulPM);
            this.tabProtec.Controls.Add(this.btnParagonAnulPM);
            this.tabProtec.Controls.Add(this.btnFakturaPM);
            this.tabProtec.Controls.Add(this.btnParagonPM);
            this.tabProtec.Controls.Add(this.btnDobowyPM);
            this.tabProtec.Controls.Add(this.btnRapFiskPM);
            this.tabProtec.Controls.Add(this.btnProtLoadAll);
            this.tabProtec.Controls.Add(this.btnZdarzeniaPM);
            this.tabProtec.Location = new System.Drawing.Point(4, 25);
            this.tabProtec.Margin = new System.Windows.Forms.Padding(4);
            this.tabProtec.Name = "tabProtec";
            this.tabProtec.Padding = new System.Windows.Forms.Padding(4);
            this.tabProtec.Size = new System.Drawing.Size(373, 374);
            this.tabProtec.TabIndex = 1;
            this.tabProtec.Text = "Pamięć Chroniona";
            // 
            // btnStopWydrukPM
            // 
            this.btnStopWydrukPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnStopWydrukPM.Location = new System.Drawing.Point(8, 310);
            this.btnStopWydrukPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnStopWydrukPM.Name = "btnStopWydrukPM";
            this.btnStopWydrukPM.Size = new System.Drawing.Size(113, 53);
            this.btnStopWydrukPM.TabIndex = 16;
            this.btnStopWydrukPM.Text = "Zakończenie wydruku";
            this.btnStopWydrukPM.UseVisualStyleBackColor = true;
            this.btnStopWydrukPM.Visible = false;
            this.btnStopWydrukPM.Click += new System.EventHandler(this.btnStopWydrukPM_Click);
            // 
            // btnVerifyJpkid
            // 
            this.btnVerifyJpkid.Location = new System.Drawing.Point(129, 249);
            this.btnVerifyJpkid.Margin = new System.Windows.Forms.Padding(4);
            this.btnVerifyJpkid.Name = "btnVerifyJpkid";
            this.btnVerifyJpkid.Size = new System.Drawing.Size(113, 53);
            this.btnVerifyJpkid.TabIndex = 15;
            this.btnVerifyJpkid.Text = "Weryfikuj Podpis JPKID";
            this.btnVerifyJpkid.UseVisualStyleBackColor = true;
            this.btnVerifyJpkid.Click += new System.EventHandler(this.btnVerifyJpkid_Click);
            // 
            // btnByJpkidPM
            // 
            this.btnByJpkidPM.Location = new System.Drawing.Point(129, 188);
            this.btnByJpkidPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnByJpkidPM.Name = "btnByJpkidPM";
            this.btnByJpkidPM.Size = new System.Drawing.Size(113, 53);
            this.btnByJpkidPM.TabIndex = 14;
            this.btnByJpkidPM.Text = "Szukaj JPKID";
            this.btnByJpkidPM.UseVisualStyleBackColor = true;
            this.btnByJpkidPM.Click += new System.EventHandler(this.btnByJpkidPM_Click);
            // 
            // btnNieudanePM
            // 
            this.btnNieudanePM.Location = new System.Drawing.Point(249, 188);
            this.btnNieudanePM.Margin = new System.Windows.Forms.Padding(4);
            this.btnNieudanePM.Name = "btnNieudanePM";
            this.btnNieudanePM.Size = new System.Drawing.Size(113, 53);
            this.btnNieudanePM.TabIndex = 13;
            this.btnNieudanePM.Text = "Wysyłki";
            this.btnNieudanePM.UseVisualStyleBackColor = true;
            this.btnNieudanePM.Click += new System.EventHandler(this.btnNieudanePM_Click);
            // 
            // btnGrafikaPM
            // 
            this.btnGrafikaPM.Location = new System.Drawing.Point(249, 127);
            this.btnGrafikaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnGrafikaPM.Name = "btnGrafikaPM";
            this.btnGrafikaPM.Size = new System.Drawing.Size(113, 53);
            this.btnGrafikaPM.TabIndex = 12;
            this.btnGrafikaPM.Text = "Pokaż Grafiki";
            this.btnGrafikaPM.UseVisualStyleBackColor = true;
            this.btnGrafikaPM.Click += new System.EventHandler(this.btnGrafikaPM_Click);
            // 
            // btnHarmonogramPM
            // 
            this.btnHarmonogramPM.Location = new System.Drawing.Point(249, 68);
            this.btnHarmonogramPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnHarmonogramPM.Name = "btnHarmonogramPM";
            this.btnHarmonogramPM.Size = new System.Drawing.Size(113, 53);
            this.btnHarmonogramPM.TabIndex = 11;
            this.btnHarmonogramPM.Text = "Pokaż Harmonogram";
            this.btnHarmonogramPM.UseVisualStyleBackColor = true;
            this.btnHarmonogramPM.Click += new System.EventHandler(this.btnHarmonogramPM_Click);
            // 
            // btnNiefiskPM
            // 
            this.btnNiefiskPM.Location = new System.Drawing.Point(8, 188);
            this.btnNiefiskPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnNiefiskPM.Name = "btnNiefiskPM";
            this.btnNiefiskPM.Size = new System.Drawing.Size(113, 53);
            this.btnNiefiskPM.TabIndex = 10;
            this.btnNiefiskPM.Text = "Niefiskalny";
            this.btnNiefiskPM.UseVisualStyleBackColor = true;
            this.btnNiefiskPM.Click += new System.EventHandler(this.btnNiefiskPM_Click);
            // 
            // btnWydrukPM
            // 
            this.btnWydrukPM.Location = new System.Drawing.Point(8, 249);
            this.btnWydrukPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnWydrukPM.Name = "btnWydrukPM";
            this.btnWydrukPM.Size = new System.Drawing.Size(113, 53);
            this.btnWydrukPM.TabIndex = 9;
            this.btnWydrukPM.Text = "Wydruk Dokumentu";
            this.btnWydrukPM.UseVisualStyleBackColor = true;
            this.btnWydrukPM.Click += new System.EventHandler(this.btnWydrukPM_Click);
            // 
            // btnFakturaAnulPM
            // 
            this.btnFakturaAnulPM.Location = new System.Drawing.Point(129, 128);
            this.btnFakturaAnulPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnFakturaAnulPM.Name = "btnFakturaAnulPM";
            this.btnFakturaAnulPM.Size = new System.Drawing.Size(113, 53);
            this.btnFakturaAnulPM.TabIndex = 8;
            this.btnFakturaAnulPM.Text = "Faktura Anulowana";
            this.btnFakturaAnulPM.UseVisualStyleBackColor = true;
            this.btnFakturaAnulPM.Click += new System.EventHandler(this.btnFakturaAnulPM_Click);
            // 
            // btnParagonAnulPM
            // 
            this.btnParagonAnulPM.Location = new System.Drawing.Point(8, 128);
            this.btnParagonAnulPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnParagonAnulPM.Name = "btnParagonAnulPM";
            this.btnParagonAnulPM.Size = new System.Drawing.Size(113, 53);
            this.btnParagonAnulPM.TabIndex = 7;
            this.btnParagonAnulPM.Text = "Paragon Anulowany";
            this.btnParagonAnulPM.UseVisualStyleBackColor = true;
            this.btnParagonAnulPM.Click += new System.EventHandler(this.btnParagonAnulPM_Click);
            // 
            // btnFakturaPM
            // 
            this.btnFakturaPM.Location = new System.Drawing.Point(129, 68);
            this.btnFakturaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnFakturaPM.Name = "btnFakturaPM";
            this.btnFakturaPM.Size = new System.Drawing.Size(113, 53);
            this.btnFakturaPM.TabIndex = 6;
            this.btnFakturaPM.Text = "Faktura";
            this.btnFakturaPM.UseVisualStyleBackColor = true;
            this.btnFakturaPM.Click += new System.EventHandler(this.btnFakturaPM_Click);
            // 
            // btnParagonPM
            // 
            this.btnParagonPM.Location = new System.Drawing.Point(8, 68);
            this.btnParagonPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnParagonPM.Name = "btnParagonPM";
            this.btnParagonPM.Size = new System.Drawing.Size(113, 53);
            this.btnParagonPM.TabIndex = 5;
            this.btnParagonPM.Text = "Paragon";
            this.btnParagonPM.UseVisualStyleBackColor = true;
            this.btnParagonPM.Click += new System.EventHandler(this.btnParagonPM_Click);
            // 
            // btnDobowyPM
            // 
            this.btnDobowyPM.Location = new System.Drawing.Point(249, 7);
            this.btnDobowyPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnDobowyPM.Name = "btnDobowyPM";
            this.btnDobowyPM.Size = new System.Drawing.Size(113, 53);
            this.btnDobowyPM.TabIndex = 4;
            this.btnDobowyPM.Text = "Raport Dobowy";
            this.btnDobowyPM.UseVisualStyleBackColor = true;
            this.btnDobowyPM.Click += new System.EventHandler(this.btnDobowyPM_Click);
            // 
            // btnRapFiskPM
            // 
            this.btnRapFiskPM.Location = new System.Drawing.Point(129, 7);
            this.btnRapFiskPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnRapFiskPM.Name = "btnRapFiskPM";
            this.btnRapFiskPM.Size = new System.Drawing.Size(113, 53);
            this.btnRapFiskPM.TabIndex = 3;
            this.btnRapFiskPM.Text = "Raport Fiskalizacji";
            this.btnRapFiskPM.UseVisualStyleBackColor = true;
            this.btnRapFiskPM.Click += new System.EventHandler(this.btnRapFiskPM_Click);
            // 
            // btnProtLoadAll
            // 
            this.btnProtLoadAll.Location = new System.Drawing.Point(249, 249);
            this.btnProtLoadAll.Margin = new System.Windows.Forms.Padding(4);
            this.btnProtLoadAll.Name = "btnProtLoadAll";
            this.btnProtLoadAll.Size = new System.Drawing.Size(113, 53);
            this.btnProtLoadAll.TabIndex = 2;
            this.btnProtLoadAll.Text = "Zrzut Pamięci";
            this.btnProtLoadAll.UseVisualStyleBackColor = true;
            this.btnProtLoadAll.Click += new System.EventHandler(this.btnProtLoadAll_Click);
            this.btnProtLoadAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnProtLoadAll_MouseDown);
            // 
            // btnZdarzeniaPM
            // 
            this.btnZdarzeniaPM.Location = new System.Drawing.Point(8, 7);
            this.btnZdarzeniaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnZdarzeniaPM.Name = "btnZdarzeniaPM";
            this.btnZdarzeniaPM.Size = new System.Drawing.Size(113, 53);
            this.btnZdarzeniaPM.TabIndex = 1;
            this.btnZdarzeniaPM.Text = "Zdarzenia";
            this.btnZdarzeniaPM.UseVisualStyleBackColor = true;
            this.btnZdarzeniaPM.Click += new System.EventHandler(this.btnZdarzeniaPM_Click);
            // 
            // cmsRodzajRaportu
            // 
            this.cmsRodzajRaportu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsRodzajRaportu.Name = "cmsRodzajRaportu";
            this.cmsRodzajRaportu.Size = new System.Drawing.Size(61, 4);
            this.cmsRodzajRaportu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsRodzajRaportu_ItemClicked);
            // 
            // cmsWydruk
            // 
            this.cmsWydruk.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsWydruk.Name = "cmsWydruk";
            this.cmsWydruk.Size = new System.Drawing.Size(61, 4);
            this.cmsWydruk.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsWydruk_ItemClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(572, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 17);
            this.label1.TabIndex = 17;
            this.label1.Text = "Połączenie: ";
            // 
            // cboConnection
            // 
            this.cboConnection.BackColor = System.Drawing.Color.LemonChiffon;
            this.cboConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnection.FormattingEnabled = true;
            this.cboConnection.Items.AddRange(new object[] {
            "RS232",
            "ETHERNET",
            "OFFLINE"});
            this.cboConnection.Location = new System.Drawing.Point(670, 11);
            this.cboConnection.Margin = new System.Windows.Forms.Padding(4);
            this.cboConnection.Name = "cboConnection";
            this.cboConnection.Size = new System.Drawing.Size(253, 24);
            this.cboConnection.TabIndex = 18;
            this.cboConnection.SelectedIndexChanged += new System.EventHandler(this.cboConnection_SelectedIndexChanged);
            // 
            // grpConnectTCP
            // 
            this.grpConnectTCP.Controls.Add(this.btnScanLan);
            this.grpConnectTCP.Controls.Add(this.txtIP);
            this.grpConnectTCP.Controls.Add(this.btnPobierzTCP);
            this.grpConnectTCP.Controls.Add(this.label3);
            this.grpConnectTCP.Controls.Add(this.btnDisconnectTCP);
            this.grpConnectTCP.Controls.Add(this.btnConnectTCP);
            this.grpConnectTCP.Location = new System.Drawing.Point(28, 34);
            this.grpConnectTCP.Margin = new System.Windows.Forms.Padding(4);
            this.grpConnectTCP.Name = "grpConnectTCP";
            this.grpConnectTCP.Padding = new System.Windows.Forms.Padding(4);
            this.grpConnectTCP.Size = new System.Drawing.Size(379, 124);
            this.grpConnectTCP.TabIndex = 18;
            this.grpConnectTCP.TabStop = false;
            this.grpConnectTCP.Text = "ETHERNET";
            this.grpConnectTCP.Visible = false;
            // 
            // btnScanLan
            // 
            this.btnScanLan.Location = new System.Drawing.Point(249, 14);
            this.btnScanLan.Margin = new System.Windows.Forms.Padding(4);
            this.btnScanLan.Name = "btnScanLan";
            this.btnScanLan.Size = new System.Drawing.Size(100, 28);
            this.btnScanLan.TabIndex = 17;
            this.btnScanLan.Text = "Skanuj Sieć";
            this.btnScanLan.UseVisualStyleBackColor = true;
            this.btnScanLan.Click += new System.EventHandler(this.btnScanLan_Click);
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(83, 16);
            this.txtIP.Margin = new System.Windows.Forms.Padding(4);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(157, 22);
            this.txtIP.TabIndex = 16;
            // 
            // btnPobierzTCP
            // 
            this.btnPobierzTCP.Enabled = false;
            this.btnPobierzTCP.Location = new System.Drawing.Point(37, 86);
            this.btnPobierzTCP.Margin = new System.Windows.Forms.Padding(4);
            this.btnPobierzTCP.Name = "btnPobierzTCP";
            this.btnPobierzTCP.Size = new System.Drawing.Size(312, 30);
            this.btnPobierzTCP.TabIndex = 12;
            this.btnPobierzTCP.Text = "Pobierz";
            this.btnPobierzTCP.UseVisualStyleBackColor = true;
            this.btnPobierzTCP.Click += new System.EventHandler(this.btnPobierzTCP_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 20);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "Adres IP:";
            // 
            // btnDisconnectTCP
            // 
            this.btnDisconnectTCP.Enabled = false;
            this.btnDisconnectTCP.Location = new System.Drawing.Point(197, 49);
            this.btnDisconnectTCP.Margin = new System.Windows.Forms.Padding(4);
            this.btnDisconnectTCP.Name = "btnDisconnectTCP";
            this.btnDisconnectTCP.Size = new System.Drawing.Size(152, 30);
            this.btnDisconnectTCP.TabIndex = 15;
            this.btnDisconnectTCP.Text = "Rozłącz";
            this.btnDisconnectTCP.UseVisualStyleBackColor = true;
            this.btnDisconnectTCP.Click += new System.EventHandler(this.btnDisconnectTCP_Click);
            // 
            // btnConnectTCP
            // 
            this.btnConnectTCP.Location = new System.Drawing.Point(37, 49);
            this.btnConnectTCP.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnectTCP.Name = "btnConnectTCP";
            this.btnConnectTCP.Size = new System.Drawing.Size(152, 30);
            this.btnConnectTCP.TabIndex = 14;
            this.btnConnectTCP.Text = "Połącz";
            this.btnConnectTCP.UseVisualStyleBackColor = true;
            this.btnConnectTCP.Click += new System.EventHandler(this.btnConnectTCP_Click);
            // 
            // cmsWysylki
            // 
            this.cmsWysylki.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsWysylki.Name = "cmsWysylki";
            this.cmsWysylki.Size = new System.Drawing.Size(61, 4);
            this.cmsWysylki.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsWysylki_ItemClicked);
            // 
            // grpOffline
            // 
            this.grpOffline.Controls.Add(this.tabMemoryTypeOff);
            this.grpOffline.Controls.Add(this.btnLoadFilesFromDisc);
            this.grpOffline.Controls.Add(this.txtOffCertPath);
            this.grpOffline.Controls.Add(this.btnOffLoadCert);
            this.grpOffline.Controls.Add(this.btnOffVerifyJSON);
            this.grpOffline.Controls.Add(this.btnOffWizualizeJSON);
            this.grpOffline.Controls.Add(this.btnOffWizualizeJSONNoVer);
            this.grpOffline.Location = new System.Drawing.Point(40, 166);
            this.grpOffline.Margin = new System.Windows.Forms.Padding(4);
            this.grpOffline.Name = "grpOffline";
            this.grpOffline.Padding = new System.Windows.Forms.Padding(4);
            this.grpOffline.Size = new System.Drawing.Size(379, 540);
            this.grpOffline.TabIndex = 19;
            this.grpOffline.TabStop = false;
            this.grpOffline.Text = "OFFLINE";
            this.grpOffline.Visible = false;
            // 
            // tabMemoryTypeOff
            // 
            this.tabMemoryTypeOff.Controls.Add(this.tabOffFM);
            this.tabMemoryTypeOff.Controls.Add(this.tabOffProtec);
            this.tabMemoryTypeOff.Location = new System.Drawing.Point(-1, 120);
            this.tabMemoryTypeOff.Margin = new System.Windows.Forms.Padding(4);
            this.tabMemoryTypeOff.Name = "tabMemoryTypeOff";
            this.tabMemoryTypeOff.SelectedIndex = 0;
            this.tabMemoryTypeOff.Size = new System.Drawing.Size(381, 350);
            this.tabMemoryTypeOff.TabIndex = 32;
            this.tabMemoryTypeOff.SelectedIndexChanged += new System.EventHandler(this.tabMemoryTypeOff_SelectedIndexChanged);
            // 
            // tabOffFM
            // 
            this.tabOffFM.BackColor = System.Drawing.SystemColors.Control;
            this.tabOffFM.Controls.Add(this.btnOffSkrotyFM);
            this.tabOffFM.Controls.Add(this.btnOffMiesiecznyFM);
            this.tabOffFM.Controls.Add(this.btnOffRozliczeniowyFM);
            this.tabOffFM.Controls.Add(this.btnOffSzczegoloweFM);
            this.tabOffFM.Controls.Add(this.btnOffSumaryczneFM);
            this.tabOffFM.Controls.Add(this.btnOffDoboweFM);
            this.tabOffFM.Controls.Add(this.btnOffZdarzeniaFM);
            this.tabOffFM.Location = new System.Drawing.Point(4, 25);
            this.tabOffFM.Margin = new System.Windows.Forms.Padding(4);
            this.tabOffFM.Name = "tabOffFM";
            this.tabOffFM.Padding = new System.Windows.Forms.Padding(4);
            this.tabOffFM.Size = new System.Drawing.Size(373, 340);
            this.tabOffFM.TabIndex = 0;
            this.tabOffFM.Text = "Pamięć Fiskalna";
            // 
            // btnOffSkrotyFM
            // 
            this.btnOffSkrotyFM.Enabled = false;
            this.btnOffSkrotyFM.Location = new System.Drawing.Point(12, 129);
            this.btnOffSkrotyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffSkrotyFM.Name = "btnOffSkrotyFM";
            this.btnOffSkrotyFM.Size = new System.Drawing.Size(353, 53);
            this.btnOffSkrotyFM.TabIndex = 13;
            this.btnOffSkrotyFM.Text = "Skróty Dokumentów Sprzedaży";
            this.btnOffSkrotyFM.UseVisualStyleBackColor = true;
            this.btnOffSkrotyFM.Click += new System.EventHandler(this.btnOffSkrotyFM_Click);
            // 
            // btnOffMiesiecznyFM
            // 
            this.btnOffMiesiecznyFM.Enabled = false;
            this.btnOffMiesiecznyFM.Location = new System.Drawing.Point(132, 69);
            this.btnOffMiesiecznyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffMiesiecznyFM.Name = "btnOffMiesiecznyFM";
            this.btnOffMiesiecznyFM.Size = new System.Drawing.Size(112, 53);
            this.btnOffMiesiecznyFM.TabIndex = 12;
            this.btnOffMiesiecznyFM.Text = "Raport Miesięczny";
            this.btnOffMiesiecznyFM.UseVisualStyleBackColor = true;
            this.btnOffMiesiecznyFM.Click += new System.EventHandler(this.btnOffMiesiecznyFM_Click);
            // 
            // btnOffRozliczeniowyFM
            // 
            this.btnOffRozliczeniowyFM.Enabled = false;
            this.btnOffRozliczeniowyFM.Location = new System.Drawing.Point(254, 69);
            this.btnOffRozliczeniowyFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffRozliczeniowyFM.Name = "btnOffRozliczeniowyFM";
            this.btnOffRozliczeniowyFM.Size = new System.Drawing.Size(112, 53);
            this.btnOffRozliczeniowyFM.TabIndex = 11;
            this.btnOffRozliczeniowyFM.Text = "Raport Rozliczeniowy";
            this.btnOffRozliczeniowyFM.UseVisualStyleBackColor = true;
            this.btnOffRozliczeniowyFM.Click += new System.EventHandler(this.btnOffRozliczeniowyFM_Click);
            // 
            // btnOffSzczegoloweFM
            // 
            this.btnOffSzczegoloweFM.Enabled = false;
            this.btnOffSzczegoloweFM.Location = new System.Drawing.Point(12, 69);
            this.btnOffSzczegoloweFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffSzczegoloweFM.Name = "btnOffSzczegoloweFM";
            this.btnOffSzczegoloweFM.Size = new System.Drawing.Size(112, 53);
            this.btnOffSzczegoloweFM.TabIndex = 10;
            this.btnOffSzczegoloweFM.Text = "Raport Szczegółowy";
            this.btnOffSzczegoloweFM.UseVisualStyleBackColor = true;
            this.btnOffSzczegoloweFM.Click += new System.EventHandler(this.btnOffSzczegoloweFM_Click);
            // 
            // btnOffSumaryczneFM
            // 
            this.btnOffSumaryczneFM.Enabled = false;
            this.btnOffSumaryczneFM.Location = new System.Drawing.Point(254, 8);
            this.btnOffSumaryczneFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffSumaryczneFM.Name = "btnOffSumaryczneFM";
            this.btnOffSumaryczneFM.Size = new System.Drawing.Size(112, 53);
            this.btnOffSumaryczneFM.TabIndex = 9;
            this.btnOffSumaryczneFM.Text = "Raport Sumaryczny";
            this.btnOffSumaryczneFM.UseVisualStyleBackColor = true;
            this.btnOffSumaryczneFM.Click += new System.EventHandler(this.btnOffSumaryczneFM_Click);
            // 
            // btnOffDoboweFM
            // 
            this.btnOffDoboweFM.Enabled = false;
            this.btnOffDoboweFM.Location = new System.Drawing.Point(132, 8);
            this.btnOffDoboweFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffDoboweFM.Name = "btnOffDoboweFM";
            this.btnOffDoboweFM.Size = new System.Drawing.Size(113, 53);
            this.btnOffDoboweFM.TabIndex = 8;
            this.btnOffDoboweFM.Text = "Raporty Dobowe";
            this.btnOffDoboweFM.UseVisualStyleBackColor = true;
            this.btnOffDoboweFM.Click += new System.EventHandler(this.btnOffDoboweFM_Click);
            // 
            // btnOffZdarzeniaFM
            // 
            this.btnOffZdarzeniaFM.Enabled = false;
            this.btnOffZdarzeniaFM.Location = new System.Drawing.Point(11, 8);
            this.btnOffZdarzeniaFM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffZdarzeniaFM.Name = "btnOffZdarzeniaFM";
            this.btnOffZdarzeniaFM.Size = new System.Drawing.Size(113, 53);
            this.btnOffZdarzeniaFM.TabIndex = 7;
            this.btnOffZdarzeniaFM.Text = "Raporty Zdarzeń";
            this.btnOffZdarzeniaFM.UseVisualStyleBackColor = true;
            this.btnOffZdarzeniaFM.Click += new System.EventHandler(this.btnOffZdarzeniaFM_Click);
            // 
            // tabOffProtec
            // 
            this.tabOffProtec.BackColor = System.Drawing.SystemColors.Control;
            this.tabOffProtec.Controls.Add(this.btnOffVerifyJpkid);
            this.tabOffProtec.Controls.Add(this.btnOffByJpkidPM);
            this.tabOffProtec.Controls.Add(this.btnOffNieudanePM);
            this.tabOffProtec.Controls.Add(this.btnOffGrafikaPM);
            this.tabOffProtec.Controls.Add(this.btnOffHarmonogramPM);
            this.tabOffProtec.Controls.Add(this.btnOffNiefiskPM);
            this.tabOffProtec.Controls.Add(this.btnOffWydrukPM);
            this.tabOffProtec.Controls.Add(this.btnOffFakturaAnulPM);
            this.tabOffProtec.Controls.Add(this.btnOffParagonAnulPM);
            this.tabOffProtec.Controls.Add(this.btnOffFakturaPM);
            this.tabOffProtec.Controls.Add(this.btnOffParagonPM);
            this.tabOffProtec.Controls.Add(this.btnOffDobowyPM);
            this.tabOffProtec.Controls.Add(this.btnOffRapFiskPM);
            this.tabOffProtec.Controls.Add(this.btnOffProtLoadAll);
            this.tabOffProtec.Controls.Add(this.btnOffZdarzeniaPM);
            this.tabOffProtec.Location = new System.Drawing.Point(4, 25);
            this.tabOffProtec.Margin = new System.Windows.Forms.Padding(4);
            this.tabOffProtec.Name = "tabOffProtec";
            this.tabOffProtec.Padding = new System.Windows.Forms.Padding(4);
            this.tabOffProtec.Size = new System.Drawing.Size(373, 340);
            this.tabOffProtec.TabIndex = 1;
            this.tabOffProtec.Text = "Pamięć Chroniona";
            // 
            // btnOffVerifyJpkid
            // 
            this.btnOffVerifyJpkid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOffVerifyJpkid.Enabled = false;
            this.btnOffVerifyJpkid.Location = new System.Drawing.Point(130, 273);
            this.btnOffVerifyJpkid.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffVerifyJpkid.Name = "btnOffVerifyJpkid";
            this.btnOffVerifyJpkid.Size = new System.Drawing.Size(113, 53);
            this.btnOffVerifyJpkid.TabIndex = 45;
            this.btnOffVerifyJpkid.Text = "Weryfikuj Podpis JPKID";
            this.btnOffVerifyJpkid.UseVisualStyleBackColor = true;
            this.btnOffVerifyJpkid.Click += new System.EventHandler(this.btnOffVerifyJpkid_Click);
            // 
            // btnOffByJpkidPM
            // 
            this.btnOffByJpkidPM.Enabled = false;
            this.btnOffByJpkidPM.Location = new System.Drawing.Point(130, 196);
            this.btnOffByJpkidPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffByJpkidPM.Name = "btnOffByJpkidPM";
            this.btnOffByJpkidPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffByJpkidPM.TabIndex = 44;
            this.btnOffByJpkidPM.Text = "Szukaj JPKID";
            this.btnOffByJpkidPM.UseVisualStyleBackColor = true;
            this.btnOffByJpkidPM.Click += new System.EventHandler(this.btnOffByJpkidPM_Click);
            // 
            // btnOffNieudanePM
            // 
            this.btnOffNieudanePM.Enabled = false;
            this.btnOffNieudanePM.Location = new System.Drawing.Point(250, 196);
            this.btnOffNieudanePM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffNieudanePM.Name = "btnOffNieudanePM";
            this.btnOffNieudanePM.Size = new System.Drawing.Size(113, 53);
            this.btnOffNieudanePM.TabIndex = 43;
            this.btnOffNieudanePM.Text = "Wysyłki";
            this.btnOffNieudanePM.UseVisualStyleBackColor = true;
            this.btnOffNieudanePM.Click += new System.EventHandler(this.btnOffNieudanePM_Click);
            // 
            // btnOffGrafikaPM
            // 
            this.btnOffGrafikaPM.Enabled = false;
            this.btnOffGrafikaPM.Location = new System.Drawing.Point(250, 136);
            this.btnOffGrafikaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffGrafikaPM.Name = "btnOffGrafikaPM";
            this.btnOffGrafikaPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffGrafikaPM.TabIndex = 42;
            this.btnOffGrafikaPM.Text = "Pokaż Grafiki";
            this.btnOffGrafikaPM.UseVisualStyleBackColor = true;
            this.btnOffGrafikaPM.Click += new System.EventHandler(this.btnOffGrafikaPM_Click);
            // 
            // btnOffHarmonogramPM
            // 
            this.btnOffHarmonogramPM.Enabled = false;
            this.btnOffHarmonogramPM.Location = new System.Drawing.Point(250, 76);
            this.btnOffHarmonogramPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffHarmonogramPM.Name = "btnOffHarmonogramPM";
            this.btnOffHarmonogramPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffHarmonogramPM.TabIndex = 41;
            this.btnOffHarmonogramPM.Text = "Pokaż Harmonogram";
            this.btnOffHarmonogramPM.UseVisualStyleBackColor = true;
            this.btnOffHarmonogramPM.Click += new System.EventHandler(this.btnOffHarmonogramPM_Click);
            // 
            // btnOffNiefiskPM
            // 
            this.btnOffNiefiskPM.Enabled = false;
            this.btnOffNiefiskPM.Location = new System.Drawing.Point(9, 196);
            this.btnOffNiefiskPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffNiefiskPM.Name = "btnOffNiefiskPM";
            this.btnOffNiefiskPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffNiefiskPM.TabIndex = 40;
            this.btnOffNiefiskPM.Text = "Niefiskalny";
            this.btnOffNiefiskPM.UseVisualStyleBackColor = true;
            this.btnOffNiefiskPM.Click += new System.EventHandler(this.btnOffNiefiskPM_Click);
            // 
            // btnOffWydrukPM
            // 
            this.btnOffWydrukPM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOffWydrukPM.Enabled = false;
            this.btnOffWydrukPM.Location = new System.Drawing.Point(9, 273);
            this.btnOffWydrukPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffWydrukPM.Name = "btnOffWydrukPM";
            this.btnOffWydrukPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffWydrukPM.TabIndex = 39;
            this.btnOffWydrukPM.Text = "Wydruk Dokumentu";
            this.btnOffWydrukPM.UseVisualStyleBackColor = true;
            this.btnOffWydrukPM.Click += new System.EventHandler(this.btnOffWydrukPM_Click);
            // 
            // btnOffFakturaAnulPM
            // 
            this.btnOffFakturaAnulPM.Enabled = false;
            this.btnOffFakturaAnulPM.Location = new System.Drawing.Point(130, 136);
            this.btnOffFakturaAnulPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffFakturaAnulPM.Name = "btnOffFakturaAnulPM";
            this.btnOffFakturaAnulPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffFakturaAnulPM.TabIndex = 38;
            this.btnOffFakturaAnulPM.Text = "Faktura Anulowana";
            this.btnOffFakturaAnulPM.UseVisualStyleBackColor = true;
            this.btnOffFakturaAnulPM.Click += new System.EventHandler(this.btnOffFakturaAnulPM_Click);
            // 
            // btnOffParagonAnulPM
            // 
            this.btnOffParagonAnulPM.Enabled = false;
            this.btnOffParagonAnulPM.Location = new System.Drawing.Point(9, 136);
            this.btnOffParagonAnulPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffParagonAnulPM.Name = "btnOffParagonAnulPM";
            this.btnOffParagonAnulPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffParagonAnulPM.TabIndex = 37;
            this.btnOffParagonAnulPM.Text = "Paragon Anulowany";
            this.btnOffParagonAnulPM.UseVisualStyleBackColor = true;
            this.btnOffParagonAnulPM.Click += new System.EventHandler(this.btnOffParagonAnulPM_Click);
            // 
            // btnOffFakturaPM
            // 
            this.btnOffFakturaPM.Enabled = false;
            this.btnOffFakturaPM.Location = new System.Drawing.Point(130, 76);
            this.btnOffFakturaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffFakturaPM.Name = "btnOffFakturaPM";
            this.btnOffFakturaPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffFakturaPM.TabIndex = 36;
            this.btnOffFakturaPM.Text = "Faktura";
            this.btnOffFakturaPM.UseVisualStyleBackColor = true;
            this.btnOffFakturaPM.Click += new System.EventHandler(this.btnOffFakturaPM_Click);
            // 
            // btnOffParagonPM
            // 
            this.btnOffParagonPM.Enabled = false;
            this.btnOffParagonPM.Location = new System.Drawing.Point(9, 76);
            this.btnOffParagonPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffParagonPM.Name = "btnOffParagonPM";
            this.btnOffParagonPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffParagonPM.TabIndex = 35;
            this.btnOffParagonPM.Text = "Paragon";
            this.btnOffParagonPM.UseVisualStyleBackColor = true;
            this.btnOffParagonPM.Click += new System.EventHandler(this.btnOffParagonPM_Click);
            // 
            // btnOffDobowyPM
            // 
            this.btnOffDobowyPM.Enabled = false;
            this.btnOffDobowyPM.Location = new System.Drawing.Point(250, 15);
            this.btnOffDobowyPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffDobowyPM.Name = "btnOffDobowyPM";
            this.btnOffDobowyPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffDobowyPM.TabIndex = 34;
            this.btnOffDobowyPM.Text = "Raport Dobowy";
            this.btnOffDobowyPM.UseVisualStyleBackColor = true;
            this.btnOffDobowyPM.Click += new System.EventHandler(this.btnOffDobowyPM_Click);
            // 
            // btnOffRapFiskPM
            // 
            this.btnOffRapFiskPM.Enabled = false;
            this.btnOffRapFiskPM.Location = new System.Drawing.Point(130, 15);
            this.btnOffRapFiskPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffRapFiskPM.Name = "btnOffRapFiskPM";
            this.btnOffRapFiskPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffRapFiskPM.TabIndex = 33;
            this.btnOffRapFiskPM.Text = "Raport Fiskalizacji";
            this.btnOffRapFiskPM.UseVisualStyleBackColor = true;
            this.btnOffRapFiskPM.Click += new System.EventHandler(this.btnOffRapFiskPM_Click);
            // 
            // btnOffProtLoadAll
            // 
            this.btnOffProtLoadAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOffProtLoadAll.Enabled = false;
            this.btnOffProtLoadAll.Location = new System.Drawing.Point(250, 273);
            this.btnOffProtLoadAll.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffProtLoadAll.Name = "btnOffProtLoadAll";
            this.btnOffProtLoadAll.Size = new System.Drawing.Size(113, 53);
            this.btnOffProtLoadAll.TabIndex = 32;
            this.btnOffProtLoadAll.Text = "Zrzut Pamięci";
            this.btnOffProtLoadAll.UseVisualStyleBackColor = true;
            this.btnOffProtLoadAll.Click += new System.EventHandler(this.btnOffProtLoadAll_Click);
            // 
            // btnOffZdarzeniaPM
            // 
            this.btnOffZdarzeniaPM.Enabled = false;
            this.btnOffZdarzeniaPM.Location = new System.Drawing.Point(9, 15);
            this.btnOffZdarzeniaPM.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffZdarzeniaPM.Name = "btnOffZdarzeniaPM";
            this.btnOffZdarzeniaPM.Size = new System.Drawing.Size(113, 53);
            this.btnOffZdarzeniaPM.TabIndex = 31;
            this.btnOffZdarzeniaPM.Text = "Zdarzenia";
            this.btnOffZdarzeniaPM.UseVisualStyleBackColor = true;
            this.btnOffZdarzeniaPM.Click += new System.EventHandler(this.btnOffZdarzeniaPM_Click);
            // 
            // btnLoadFilesFromDisc
            // 
            this.btnLoadFilesFromDisc.Enabled = false;
            this.btnLoadFilesFromDisc.Location = new System.Drawing.Point(25, 79);
            this.btnLoadFilesFromDisc.Name = "btnLoadFilesFromDisc";
            this.btnLoadFilesFromDisc.Size = new System.Drawing.Size(312, 34);
            this.btnLoadFilesFromDisc.TabIndex = 5;
            this.btnLoadFilesFromDisc.Text = "Odczytaj pliki z dysku";
            this.btnLoadFilesFromDisc.UseVisualStyleBackColor = true;
            this.btnLoadFilesFromDisc.Click += new System.EventHandler(this.btnLoadFilesFromDisc_Click);
            // 
            // txtOffCertPath
            // 
            this.txtOffCertPath.Location = new System.Drawing.Point(8, 31);
            this.txtOffCertPath.Margin = new System.Windows.Forms.Padding(4);
            this.txtOffCertPath.Name = "txtOffCertPath";
            this.txtOffCertPath.ReadOnly = true;
            this.txtOffCertPath.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtOffCertPath.Size = new System.Drawing.Size(240, 22);
            this.txtOffCertPath.TabIndex = 1;
            // 
            // btnOffLoadCert
            // 
            this.btnOffLoadCert.Location = new System.Drawing.Point(257, 16);
            this.btnOffLoadCert.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffLoadCert.Name = "btnOffLoadCert";
            this.btnOffLoadCert.Size = new System.Drawing.Size(113, 53);
            this.btnOffLoadCert.TabIndex = 0;
            this.btnOffLoadCert.Text = "Wczytaj Certyfikat";
            this.btnOffLoadCert.UseVisualStyleBackColor = true;
            this.btnOffLoadCert.Click += new System.EventHandler(this.btnOffLoadCert_Click);
            // 
            // btnOffVerifyJSON
            // 
            this.btnOffVerifyJSON.Location = new System.Drawing.Point(8, 474);
            this.btnOffVerifyJSON.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffVerifyJSON.Name = "btnOffVerifyJSON";
            this.btnOffVerifyJSON.Size = new System.Drawing.Size(113, 58);
            this.btnOffVerifyJSON.TabIndex = 6;
            this.btnOffVerifyJSON.Text = "Wczytaj JSON do weryfikacji";
            this.btnOffVerifyJSON.UseVisualStyleBackColor = true;
            this.btnOffVerifyJSON.Click += new System.EventHandler(this.btnOffVerifyJSON_Click);
            // 
            // btnOffWizualizeJSON
            // 
            this.btnOffWizualizeJSON.Location = new System.Drawing.Point(129, 474);
            this.btnOffWizualizeJSON.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffWizualizeJSON.Name = "btnOffWizualizeJSON";
            this.btnOffWizualizeJSON.Size = new System.Drawing.Size(113, 58);
            this.btnOffWizualizeJSON.TabIndex = 7;
            this.btnOffWizualizeJSON.Text = "Wczytaj JSON do prezentacji";
            this.btnOffWizualizeJSON.UseVisualStyleBackColor = true;
            this.btnOffWizualizeJSON.Click += new System.EventHandler(this.btnOffWizualizeJSON_Click);
            // 
            // btnOffWizualizeJSONNoVer
            // 
            this.btnOffWizualizeJSONNoVer.Location = new System.Drawing.Point(249, 474);
            this.btnOffWizualizeJSONNoVer.Margin = new System.Windows.Forms.Padding(4);
            this.btnOffWizualizeJSONNoVer.Name = "btnOffWizualizeJSONNoVer";
            this.btnOffWizualizeJSONNoVer.Size = new System.Drawing.Size(113, 58);
            this.btnOffWizualizeJSONNoVer.TabIndex = 8;
            this.btnOffWizualizeJSONNoVer.Text = "Prezentacja JSON bez weryfikacji";
            this.btnOffWizualizeJSONNoVer.UseVisualStyleBackColor = true;
            this.btnOffWizualizeJSONNoVer.Click += new System.EventHandler(this.btnOffWizualizeJSONNoVer_Click);
            // 
            // btnDebug
            // 
            this.btnDebug.Location = new System.Drawing.Point(852, 539);
            this.btnDebug.Margin = new System.Windows.Forms.Padding(4);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(100, 28);
            this.btnDebug.TabIndex = 20;
            this.btnDebug.Text = "DEBUG";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Visible = false;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // GlowneOkno
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 663);
            this.Controls.Add(this.btnDebug);
            this.Controls.Add(this.grpOffline);
            this.Controls.Add(this.grpConnectTCP);
            this.Controls.Add(this.cboConnection);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnZapisz);
            this.Controls.Add(this.button_drukuj);
            this.Controls.Add(this.tabMemoryType);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.grpConnectRS);
            this.Controls.Add(this.grpDebugOld);
            this.Controls.Add(this.rtfOutput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "GlowneOkno";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JPK Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GlowneOkno_FormClosing);
            this.grpSzukaj.ResumeLayout(false);
            this.grpSzukaj.PerformLayout();
            this.grpSzukajBin.ResumeLayout(false);
            this.grpSzukajBin.PerformLayout();
            this.grpDebugOld.ResumeLayout(false);
            this.grpConnectRS.ResumeLayout(false);
            this.grpConnectRS.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tabMemoryType.ResumeLayout(false);
            this.tabFM.ResumeLayout(false);
            this.tabProtec.ResumeLayout(false);
            this.grpConnectTCP.ResumeLayout(false);
            this.grpConnectTCP.PerformLayout();
            this.grpOffline.ResumeLayout(false);
            this.grpOffline.PerformLayout();
            this.tabMemoryTypeOff.ResumeLayout(false);
            this.tabOffFM.ResumeLayout(false);
            this.tabOffProtec.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
