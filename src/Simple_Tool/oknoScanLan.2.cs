using System;
using System.Windows.Forms;

namespace Simple_Tool
{
    public partial class oknoScanLan : Form
    {
        public string Err_portOpen;
        public string Err_printerSelect;
        public string Err_tcp;



        private Upos.PrinterLanScan udpScan;


        /// <summary>
        /// Empty until OK succeeds with a grid row selected; it then holds that row's first cell.
        /// </summary>
        public string IP = "";

        public string TcpPort
        {
            get
            {
                return this.txtPortTcp.Text;
            }
            set
            {
                this.txtPortTcp.Text = value;
            }
        }

        public string UdpPort
        {
            get
            {
                return this.txtDetectPort.Text;
            }
            set
            {
                this.txtDetectPort.Text = value;
            }
        }

        public string NazwaOkna
        {
            set
            {
                this.Text = value;
            }
        }

        public string LabelUDP
        {
            set
            {
                this.label3.Text = value;
            }
        }

        public string LabelTCP
        {
            set
            {
                this.label4.Text = value;
            }
        }

        public string ButtonScan
        {
            set
            {
                this.btnScan.Text = value;
            }
        }

        /// <summary>
        /// ok and anuluj are the button captions. The scanner is built once and shared by all later
        /// scans.
        /// </summary>
        public oknoScanLan(string ok, string anuluj)
        {
            this.InitializeComponent();
            this.btnOK2.Text = ok;
            this.btnAnuluj.Text = anuluj;
            this.udpScan = new Upos.PrinterLanScan();
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures in setting the port or in the scan itself all land in the catch, which
                // shows Err_portOpen and the port udpScan reports.
                this.udpScan.SetUdpPort(this.txtDetectPort.Text);
                System.Windows.Forms.BindingSource bs = new System.Windows.Forms.BindingSource(null, null);
                bs.DataSource = this.udpScan.GetPrinters();
                // Setting null first makes the grid discard the old result's columns before it
                // binds the new list.
                this.dgvDrukarki.DataSource = null;
                this.dgvDrukarki.DataSource = bs;
                this.dgvDrukarki.Refresh();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(this.Err_portOpen + " " + this.udpScan.GetUdpPort().ToString());
            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // Only empty text is refused. The port text is not checked for being a number.
            if (this.txtPortTcp.Text != "")
            {
                if (this.dgvDrukarki.RowCount > 0) {
                    // If CurrentCell or the first cell is null, the exception is caught and
                    // Err_printerSelect is shown.
                    try
                    {
                        int r = this.dgvDrukarki.CurrentCell.RowIndex;
                        // The first column of the printer list is read as the address.
                        this.IP = this.dgvDrukarki.Rows[r].Cells[0].Value.ToString();
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show(this.Err_printerSelect);
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this.Err_tcp);
            }
        }

        private void oknoScanLan_Load(object sender, EventArgs e)
        {
            // Triggers a scan on opening, using whatever UdpPort was preset before the dialog was
            // shown.
            this.btnScan.PerformClick();
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Width: " + this.Size.Width.ToString() + " Height: " + this.Size.Height.ToString());
        }
    }
}
