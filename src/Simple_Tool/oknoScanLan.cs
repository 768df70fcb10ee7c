/*
 * Dialog that scans the LAN for printers over UDP and returns the one the user picks. A scan runs
 * on load and on each press of the scan button, filling the grid from the scanner's list. OK
 * copies the first cell of the current row into IP and closes with DialogResult.OK. Callers set
 * the UDP port, labels and error texts before showing the dialog and read IP and TcpPort
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace Simple_Tool
{
    public partial class oknoScanLan : Form
    {
        /// <summary>
        /// Set only by a successful OK, so it stays empty after Cancel.
        /// </summary>
        public string IP = "";

        public string TcpPort
        {
            get
            {
                return txtPortTcp.Text;
            }
            set
            {
                txtPortTcp.Text = value;
            }
        }

        public string UdpPort
        {
            get
            {
                return txtDetectPort.Text;
            }
            set
            {
                txtDetectPort.Text = value;
            }
        }

        public string NazwaOkna
        {
            set
            {
                Text = value;
            }
        }

        public string LabelUDP
        {
            set
            {
                label3.Text = value;
            }
        }

        public string LabelTCP
        {
            set
            {
                label4.Text = value;
            }
        }

        public string ButtonScan
        {
            set
            {
                btnScan.Text = value;
            }
        }

        /// <summary>
        /// Message texts shown on a scan failure, a missing selection and an empty TCP port; set
        /// them before showing the dialog.
        /// </summary>
        public string Err_portOpen;
        public string Err_printerSelect;
        public string Err_tcp;

        Upos.PrinterLanScan udpScan;

        public oknoScanLan(string ok, string anuluj)
        {
            InitializeComponent();
            btnOK2.Text = ok;
            btnAnuluj.Text = anuluj;

            // One scanner serves every scan and is given the port anew each time.
            udpScan = new Upos.PrinterLanScan();             
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            try
            {
                udpScan.SetUdpPort(txtDetectPort.Text);
                BindingSource bs;
                bs = new BindingSource(null, "");
                bs.DataSource = udpScan.GetPrinters();
                // Clearing the source first makes the grid drop the old binding, so a repeat scan
                // shows the new list.
                dgvDrukarki.DataSource = null;
                dgvDrukarki.DataSource = bs;
                dgvDrukarki.Refresh();
            }
            catch
            {
                // Any failure while setting the port, scanning or binding lands here, and the
                // message names the port the scanner reports.
                MessageBox.Show(Err_portOpen + " " + udpScan.GetUdpPort().ToString());
            }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOK2_Click(object sender, EventArgs e)
        {
            // The TCP port is only checked for being non-empty, not parsed. With an empty grid, OK
            // does nothing and shows no message.
            if (txtPortTcp.Text != "")
            {
                if (this.dgvDrukarki.RowCount > 0)
                {
                    try
                    {
                        // A missing current cell or an empty first cell throws, which shows the
                        // selection error and keeps the dialog open.
                        int r = this.dgvDrukarki.CurrentCell.RowIndex;
                        IP = this.dgvDrukarki.Rows[r].Cells[0].Value.ToString();
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch
                    {
                        MessageBox.Show(Err_printerSelect);
                    }
                }
            }
            else
            {
                MessageBox.Show(Err_tcp);
            }
        }

        private void oknoScanLan_Load(object sender, EventArgs e)
        {
            // Scans as soon as the dialog opens, so set UdpPort before showing it. The handler is
            // called directly, as the button cannot take a click before the dialog is visible.
            btnScan_Click(btnScan, EventArgs.Empty);
        }

        /// <summary>
        /// The designer settings hide this button, so this handler runs only if the button is made
        /// visible.
        /// </summary>
        private void btnDebug_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Width: " + this.Size.Width.ToString() + " Height: " + this.Size.Height.ToString());
        }
    }
}
