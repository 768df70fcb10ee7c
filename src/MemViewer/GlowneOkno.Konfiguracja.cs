/*
 * Handles the window's settings stored in a "config" file beside the executable, the captions of
 * the read buttons, a hex log of transmitted bytes and the cleaning of file names. loadConfig
 * reads key=value lines, cuts each at its first ';' with removeCommentLine and applies them to
 * controls and flags in file order. saveConfig writes the same keys through configLine, putting
 * comments after ';' so they are cut again on the next load. ConnectionName is applied according
 * to the connection already selected, so its line must follow ConnectionType; saveConfig writes
 * them in that order. AddToConnectionLog writes only while LogConnection, which loadConfig can
 * set, is true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MemViewer
{
    public partial class GlowneOkno : Form
    {
        /// <summary>
        /// Updates button text based on memory type selection
        /// </summary>
        private void SetPobierzButton()
        {
            // Tab 0 and tab 1 get their own captions. Any other index, including -1 when no tab is
            // selected, falls to the generic caption. Both the RS and TCP buttons always get the
            // same text.
            switch (tabMemoryType.SelectedIndex)
            {
                case 0: // Memory
                    btnPobierzRS.Text = "O d c z y t a j   P a m i ę ć   F i s k a l n ą";
                    btnPobierzTCP.Text = "O d c z y t a j   P a m i ę ć   F i s k a l n ą";
                    break;
                case 1: // Chroniona
                    btnPobierzRS.Text = "O d c z y t a j   P a m i ę ć   C h r o n i o n ą";
                    btnPobierzTCP.Text = "O d c z y t a j   P a m i ę ć   C h r o n i o n ą";
                    break;
                default:
                    btnPobierzRS.Text = "P o b i e r z";
                    btnPobierzTCP.Text = "P o b i e r z";
                    break;
            }
        }

        /// <summary>
        /// Updates offline button text based on memory type selection
        /// </summary>
        private void SetPobierzOffButton()
        {
            // Same mapping as SetPobierzButton, but for the single disk-loading button of the
            // offline tabs.
            switch (tabMemoryTypeOff.SelectedIndex)
            {
                case 0: // Memory
                    btnLoadFilesFromDisc.Text = "Odczytaj Pamięć Fiskalną z dysku";
                    break;
                case 1: // Chroniona
                    btnLoadFilesFromDisc.Text = "Odczytaj Pamięć Chronioną z dysku";
                    break;
                default:
                    btnLoadFilesFromDisc.Text = "Odczytaj pliki z dysku";
                    break;
            }
        }

        /// <summary>
        /// Loads application configuration from file
        /// </summary>
        private void loadConfig()
        {
            // A missing file leaves every control and flag at its current value.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config")) return;

            List<string> cfg = new List<string>();
            List<string> lines = new List<string>();
            
            try
            {
                // Read errors are swallowed, and the check below then returns exactly as for an
                // empty file.
                lines.AddRange(File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "config"));
            }
            catch { }
            
            if (lines.Count == 0) return;
            
            foreach (string item in lines)
                cfg.Add(removeCommentLine(item));
            
            if (cfg.Count == 0) return;

            foreach (string item in cfg)
            {
                string val = "";
                
                // Keys are matched with Contains and tried in this order, so only the first
                // matching branch runs for a line. Flags become true only for the exact value "1",
                // so "0", "yes" or an empty value all give false.
                if (item.Contains("ConnectionType="))
                {
                    val = item.Replace("ConnectionType=", "");
                    // A value other than RS or ETH leaves the selected connection unchanged.
                    if (val == "RS") cboConnection.SelectedIndex = 0;
                    if (val == "ETH") cboConnection.SelectedIndex = 1;
                }
                else if (item.Contains("ConnectionName="))
                {
                    val = item.Replace("ConnectionName=", "");
                    // The name goes to the COM list or the IP box depending on the connection
                    // selected at this moment. A ConnectionName line placed before ConnectionType
                    // is therefore applied to the previous selection, and it is ignored when
                    // neither index is selected.
                    switch (cboConnection.SelectedIndex)
                    {
                        case 0: cboComList.Text = val; break;
                        case 1: txtIP.Text = val; break;
                    }
                }
                else if (item.Contains("Baud="))
                {
                    val = item.Replace("Baud=", "");
                    cboRsSpeed.Text = val;
                }
                else if (item.Contains("LogConnection="))
                {
                    val = item.Replace("LogConnection=", "");
                    LogConnection = val == "1";
                }
                else if (item.Contains("OverridePar19="))
                {
                    val = item.Replace("OverridePar19=", "");
                    fmPokaz.OverridePar19 = val == "1";
                }
                else if (item.Contains("OverrideCertVer="))
                {
                    val = item.Replace("OverrideCertVer=", "");
                    OverrideCertVer = val == "1";
                }
                else if (item.Contains("OverrideSlowLoadPCHR="))
                {
                    val = item.Replace("OverrideSlowLoadPCHR=", "");
                    OverrideSlowLoadPCHR = val == "1";
                }
                else if (item.Contains("OverrideLoadFileBin="))
                {
                    val = item.Replace("OverrideLoadFileBin=", "");
                    OverrideLoadFileBin = val == "1";
                }
                else if (item.Contains("AskForFilesPCHR="))
                {
                    val = item.Replace("AskForFilesPCHR=", "");
                    AskForFilesPCHR = val == "1";
                }
            }
        }

        /// <summary>
        /// Saves current configuration to file
        /// </summary>
        private void saveConfig()
        {
            // saveValue collects every line, and the whole file is replaced at the end.
            string value = "";
            string saveValue = "";
            
            // Save connection type
            switch (cboConnection.SelectedIndex)
            {
                case 0: value = "RS"; break;
                case 1: value = "ETH"; break;
            }
            // ConnectionType is written only when index 0 or 1 is selected. ConnectionName is
            // skipped when it is empty.
            if (value != "") saveValue += configLine("ConnectionType", value, "RS/ETH connection type");
            
            // Save connection name
            value = "";
            switch (cboConnection.SelectedIndex)
            {
                case 0: value = cboComList.Text; break;
                case 1: value = txtIP.Text; break;
            }
            if (value != "") saveValue += configLine("ConnectionName", value, "COM/IP ");
            
            // Save other settings
            value = cboRsSpeed.Text;
            // Baud is always written, even when the box is empty; flags are written as "1" or "0",
            // the form loadConfig reads back.
            saveValue += configLine("Baud", value);
            
            value = LogConnection ? "1" : "0";
            saveValue += configLine("LogConnection", value);
            
            value = fmPokaz.OverridePar19 ? "1" : "0";
            saveValue += configLine("OverridePar19", value);
            
            value = OverrideSlowLoadPCHR ? "1" : "0";
            saveValue += configLine("OverrideSlowLoadPCHR", value, "Slow loading of PCHR files, 500ms delay after each packet");
            
            value = OverrideLoadFileBin ? "1" : "0";
            saveValue += configLine("OverrideLoadFileBin", value);
            
            value = AskForFilesPCHR ? "1" : "0";
            saveValue += configLine("AskForFilesPCHR", value);

            value = OverrideCertVer ? "1" : "0";
            saveValue += configLine("OverrideCertVer", value);

            try
            {
                // The file is overwritten, so lines added by hand are lost. Write errors are
                // swallowed.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "config", saveValue);
            }
            catch { }
        }

        /// <summary>
        /// Formats a configuration line
        /// </summary>
        private string configLine(string name, string param, string comment = "")
        {
            // For example, configLine("Baud", "9600") gives "Baud=9600" plus a newline.
            // configLine("ConnectionType", "RS", "RS/ETH connection type") gives
            // "ConnectionType=RS; RS/ETH connection type".
            string s = name + "=" + param;
            if (comment != "") s += "; " + comment;
            s += Environment.NewLine;
            return s;
        }

        /// <summary>
        /// Removes comments from configuration line
        /// </summary>
        private string removeCommentLine(string line)
        {
            // Keeps only the text before the first ';'. For example, "OverrideSlowLoadPCHR=1; Slow
            // loading..." becomes "OverrideSlowLoadPCHR=1". A ';' inside a value also ends that
            // value.
            if (line.Contains(';'))
                return line.Split(new char[] { ';' })[0];
            else
                return line;
        }

        /// <summary>
        /// Logs transmission data
        /// </summary>
        private void AddToConnectionLog(byte data, TransmisionDirection dir)
        {
            // Wraps the single byte so the array overload does the formatting and the
            // LogConnection check.
            AddToConnectionLog(new byte[] { data }, dir);
        }

        /// <summary>
        /// Logs transmission data with timestamp
        /// </summary>
        private void AddToConnectionLog(byte[] data, TransmisionDirection dir)
        {
            // Returns without touching the file while logging is off.
            if (!LogConnection) return;

            string bytes = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte becomes two uppercase hex digits and a space, so {0x02, 0x1B} gives
                // "02 1B ".
                bytes += data[i].ToString("X2") + " ";
            }

            // The time is written as a 24-hour HH:MM:SS value with no date.
            string time = DateTime.Now.Hour.ToString("D2") + ":" + 
                          DateTime.Now.Minute.ToString("D2") + ":" + 
                          DateTime.Now.Second.ToString("D2");
            
            string dire = String.Empty;
            // Program maps to " -> " and Printer to " <- ". None adds no marker, and any other
            // value gets " -- ".
            switch (dir)
            {
                case TransmisionDirection.Program:
                    dire = " -> ";
                    break;
                case TransmisionDirection.Printer:
                    dire = " <- ";
                    break;
                case TransmisionDirection.None:
                    dire = String.Empty;
                    break;
                default:
                    dire = " -- ";
                    break;
            }

            // The relative name resolves against the current working directory, not BaseDirectory
            // as the config path does. A written line looks like "14:05:09 -> 02 1B ".
            File.AppendAllText("TransmisionLog.log", time + dire + bytes + Environment.NewLine);
        }

        /// <summary>
        /// Debug button handler
        /// </summary>
        private void btnDebug_Click(object sender, EventArgs e)
        {
            // Shows the fields of a KTime built from a fixed value, with the year as four digits
            // and the other fields as two.
            KTime kTime = new KTime(662774400u);
            MessageBox.Show(kTime.year.ToString("D4") + " " + 
                           kTime.month.ToString("D2") + " " + 
                           kTime.day.ToString("D2") + "-" + 
                           kTime.hour.ToString("D2") + " " + 
                           kTime.minute.ToString("D2") + " " + 
                           kTime.second.ToString("D2"));
        }

        /// <summary>
        /// Removes invalid path characters from a string
        /// </summary>
        private string RemovePathInvalidCharacters(string input)
        {
            var sb = new StringBuilder();
            // Combines the characters invalid in file names with those invalid in paths into one
            // set for the pattern below.
            var invalidPathChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

            foreach (var c in input)
            {
                // remove control chars
                if ((int)c < 32)
                {
                    sb.Append('.');
                    continue;
                }

                sb.Append(c);
            }

            // remove invalid path chars
            var pattern = string.Format("[{0}]", Regex.Escape(invalidPathChars));
            var rg = new Regex(pattern);
            return rg.Replace(sb.ToString(), "");
        }
    
        /// <summary>
        /// Clean up resources when the form is disposed
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit dispose. The base form is
            // disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
