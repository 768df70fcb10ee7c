/*
 * Runs the main window's printer jobs against a separate printer program fed with test memory
 * files. DrukarkaTestowa starts that program under mono on two free local ports, waits for its
 * ready line and collects each later output line, which is what the printer prints; xUnit shares
 * one instance across all tests of OknoDrukarkaTests. Each test connects over TCP, through a LAN
 * scan or through a pseudo-terminal, then checks window messages, button states, files under
 * MemData and the printed lines. The constructor removes MemData so every test starts without a
 * local copy of the memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MemViewer.Tests
{
    /// <summary>The printer stand-in playing the test memories; what it prints is collected.</summary>
    public class DrukarkaTestowa : IDisposable
    {
        public readonly string Folder = PamiecTestowa.Drukarka();
        public readonly int Tcp = WolnyPort();
        public readonly int Udp = WolnyPort();
        public readonly List<string> Wydruk = new List<string>();
        readonly Process proc;

        public DrukarkaTestowa()
        {
            // The printer program's path comes from the test output folder with
            // tests/MemViewer.Tests swapped for stubs/Printer.
            string exe = AppDomain.CurrentDomain.BaseDirectory.Replace("tests/MemViewer.Tests", "stubs/Printer") + "/Printer.exe";
            proc = Process.Start(new ProcessStartInfo("mono", exe + " " + Folder + " " + Tcp + " " + Udp)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8
            });
            // Blocks until the first output line, which must announce readiness; only then can
            // tests connect.
            Assert.StartsWith("Drukarka gotowa", proc.StandardOutput.ReadLine());
            new Thread(() =>
            {
                string linia;
                // Runs until the program's output closes; adding under the lock pairs with the
                // tests' locks when they read Wydruk.
                while ((linia = proc.StandardOutput.ReadLine()) != null)
                    lock (Wydruk)
                        Wydruk.Add(linia);
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Port 0 lets the system pick a free port; the listener is stopped at once so the printer
        /// program can bind it, and the UDP port is picked the same way.
        /// </summary>
        static int WolnyPort()
        {
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Dispose()
        {
            proc.Kill();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>The jobs that talk to the printer, through the main window and the stand-in.</summary>
    public class OknoDrukarkaTests : IClassFixture<DrukarkaTestowa>
    {
        static readonly string MemData = OknoGlowne.Katalog + "MemData/" + PamiecTestowa.Numer + "/";
        readonly DrukarkaTestowa drukarka;

        public OknoDrukarkaTests(DrukarkaTestowa drukarka)
        {
            this.drukarka = drukarka;
            if (Directory.Exists(MemData))
                Directory.Delete(MemData, true);
        }

        OknoGlowne PolaczTCP(string config)
        {
            // ConnectionName points at the local host, and the private PortTcp field is set by
            // reflection to the fixture's port before btnConnectTCP is clicked.
            var okno = new OknoGlowne("ConnectionType=ETH\nConnectionName=127.0.0.1\n" + config);
            typeof(GlowneOkno).GetField("PortTcp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(okno.Okno, drukarka.Tcp.ToString());
            okno.Kliknij("btnConnectTCP");
            return okno;
        }

        [Fact]
        public void ConnectsOverTcpOnlyWithTheCertificateCheckOverridden()
        {
            // Without OverrideCertVer the certificate mismatch stops the connection and
            // downloading stays disabled.
            using (var okno = PolaczTCP(""))
            {
                Assert.Contains("Niezgodne certyfikaty", okno.Komunikat);
                Assert.False(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnPobierzTCP").Enabled);
            }
            // The log is deleted so its content comes only from the next connection, which
            // LogConnection=1 records as hex bytes.
            File.Delete("TransmisionLog.log");
            using (var okno = PolaczTCP("OverrideCertVer=1\nLogConnection=1\n"))
            {
                Assert.Equal("Połączono z drukarką: " + PamiecTestowa.Numer, okno.Komunikat);
                Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnPobierzTCP").Enabled);
                Assert.Contains("1B 2B 76", File.ReadAllText("TransmisionLog.log"));
                okno.Kliknij("btnDisconnectTCP");
                Assert.False(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnPobierzTCP").Enabled);
                Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnConnectTCP").Enabled);
            }
        }

        [Fact]
        public void LanScanPutsThePrinterAddressInPlace()
        {
            using (var okno = new OknoGlowne("ConnectionType=ETH\n"))
            {
                // The answer runs when the scan dialog opens; its ports are set to the fixture's
                // before scanning.
                okno.Odpowiedz<Simple_Tool.oknoScanLan>(f =>
                {
                    f.UdpPort = drukarka.Udp.ToString();
                    f.TcpPort = drukarka.Tcp.ToString();
                    // OK with no printer found leaves the dialog open for another scan
                    OknoGlowne.Kontrolka<Button>(f, "btnOK2").PerformClick();
                    Assert.Equal(DialogResult.None, f.DialogResult);
                    OknoGlowne.Kontrolka<Button>(f, "btnScan").PerformClick();
                    var siatka = OknoGlowne.Kontrolka<DataGridView>(f, "dgvDrukarki");
                    // Selecting the first found printer is what lets OK close the dialog and fill
                    // txtIP.
                    siatka.CurrentCell = siatka.Rows[0].Cells[0];
                    OknoGlowne.Kontrolka<Button>(f, "btnOK2").PerformClick();
                });
                okno.Kliknij("btnScanLan");
                Assert.Equal("127.0.0.1", OknoGlowne.Kontrolka<TextBox>(okno.Okno, "txtIP").Text);
                // This config has no OverrideCertVer, so connecting at the scanned address ends in
                // the same certificate refusal.
                okno.Kliknij("btnConnectTCP");
                Assert.Contains("Niezgodne certyfikaty", okno.Komunikat);
            }
        }

        [Fact]
        public void FiscalMemoryIsReadFromThePrinterIntoItsFilesAndReported()
        {
            using (var okno = PolaczTCP("OverrideCertVer=1\n"))
            {
                okno.Kliknij("btnPobierzTCP");
                // Each memory area lands under MemData/fisk byte for byte as the printer's file.
                foreach (string obszar in PamiecTestowa.Obszary)
                    Assert.Equal(File.ReadAllBytes(Path.Combine(drukarka.Folder, obszar)), File.ReadAllBytes(MemData + "fisk/" + obszar));
                okno.Odpowiedz<oknoPchrSelect>();
                okno.Kliknij("btnSzczegoloweFM");
                Assert.Contains("#0001 KASJER 1", okno.Tekst);
            }
        }

        [Fact]
        public void ProtectedMemoryIsDownloadedThenReusedAndReprinted()
        {
            DateTime pobrany;
            using (var okno = PolaczTCP("OverrideCertVer=1\nAskForFilesPCHR=1\n"))
            {
                okno.Na(() => OknoGlowne.Kontrolka<TabControl>(okno.Okno, "tabMemoryType").SelectedIndex = 1);
                okno.Kliknij("btnPobierzTCP");
                string pchr = MemData + "0001/pchr/";
                // The download writes the serial number to seryjny.dat, which later runs compare
                // to tell whose copy is on disk.
                Assert.Equal(PamiecTestowa.Numer, File.ReadAllText(pchr + "seryjny.dat"));
                Assert.True(File.Exists(pchr + "dziennik/globalindex.json"));
                Assert.True(File.Exists(pchr + "local.dat"));
                Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnParagonPM").Enabled);

                okno.Odpowiedz<oknoPchrSelect>();
                okno.Kliknij("btnParagonPM");
                Assert.Contains("Chleb", okno.Tekst);
                Assert.Contains("Kawa", okno.Tekst);
                // Until the certificate is accepted, a shown receipt is marked unverified and
                // btnWydrukPM refuses to print, listing the badly signed Jpkid values instead.
                Assert.Contains("DOKUMENT NIEZWERYFIKOWANY", okno.Tekst);
                okno.Kliknij("btnWydrukPM");
                Assert.Contains("Błędnie podpisane dokumenty" + Environment.NewLine + "Jpkid: 1" + Environment.NewLine + "Jpkid: 2"
                    + Environment.NewLine + "Jpkid: 9", okno.Komunikat);
                lock (drukarka.Wydruk)
                    Assert.DoesNotContain(drukarka.Wydruk, l => l.Contains("Chleb"));

                // a signature that cannot be checked shows no hash, not two equal zero hashes
                okno.Odpowiedz<ExtForms.oknoJpkidVer>(f => OknoGlowne.Kontrolka<TextBox>(f, "txtJpkid").Text = "3");
                okno.Kliknij("btnVerifyJpkid");
                Assert.DoesNotContain(new string('0', 32), okno.Komunikat);
                Assert.Equal("Błąd weryfikacji podpisu", OknoGlowne.Kontrolka<StatusStrip>(okno.Okno, "statusStrip").Items[0].Text);

                // After CertyfikatPrzyjety the same receipt loses the mark and its reprint reaches
                // the printer.
                okno.CertyfikatPrzyjety();
                okno.Kliknij("btnParagonPM");
                Assert.DoesNotContain("DOKUMENT NIEZWERYFIKOWANY", okno.Tekst);
                okno.Kliknij("btnWydrukPM");
                // The collector thread reads the printer output on its own, so the test waits
                // before copying Wydruk under its lock.
                Thread.Sleep(500);
                string wydruk;
                lock (drukarka.Wydruk)
                    wydruk = string.Join("\n", drukarka.Wydruk);
                Assert.Contains("5901234123457", wydruk);
                Assert.Contains("Chleb", wydruk);

                okno.Kliknij("btnProtLoadAll");
                // The first cmsWysylki item downloads further files, among them the schedule data
                // and the logo, byte for byte.
                okno.Wybierz("cmsWysylki", 0);
                Assert.True(File.Exists(pchr + "daneini/harmonogram.dat"));
                Assert.Equal(File.ReadAllBytes(drukarka.Folder + "/pchr/grafika/logo.bmp"), File.ReadAllBytes(pchr + "grafika/logo.bmp"));
                pobrany = File.GetLastWriteTimeUtc(pchr + "daneini/harmonogram.dat");
            }
            // The pause exceeds one second, so a rewritten harmonogram.dat would show a newer
            // write time than the one kept.
            Thread.Sleep(1100);
            using (var okno = PolaczTCP("OverrideCertVer=1\nAskForFilesPCHR=1\n"))
            {
                // Earlier messages are cleared so Komunikat holds those of this run.
                okno.Komunikaty.Clear();
                okno.Na(() => OknoGlowne.Kontrolka<TabControl>(okno.Okno, "tabMemoryType").SelectedIndex = 1);
                okno.Kliknij("btnPobierzTCP");
                Assert.StartsWith("Użyć lokalnej kopii pamięci chronionej z ", okno.Komunikat);
                // An unchanged write time shows the local copy was reused, not downloaded again; a
                // second LoadAll reports the files as already there.
                Assert.Equal(pobrany, File.GetLastWriteTimeUtc(MemData + "0001/pchr/daneini/harmonogram.dat"));
                okno.Kliknij("btnProtLoadAll");
                okno.Wybierz("cmsWysylki", 0);
                Assert.Contains("Pliki już zrzucone", okno.Komunikat);
            }

            // a local copy of another printer is removed, wherever the program was started from
            File.WriteAllText(MemData + "0001/pchr/seryjny.dat", "INNY");
            File.WriteAllText(MemData + "0001/pchr/obcy.dat", "");
            string katalog = Directory.GetCurrentDirectory();
            // The run starts with the current directory elsewhere; finally restores it so later
            // tests find relative files such as the transmission log.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                using (var okno = PolaczTCP("OverrideCertVer=1\nAskForFilesPCHR=1\n"))
                {
                    okno.Na(() => OknoGlowne.Kontrolka<TabControl>(okno.Okno, "tabMemoryType").SelectedIndex = 1);
                    okno.Kliknij("btnPobierzTCP");
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(katalog);
            }
            Assert.False(File.Exists(MemData + "0001/pchr/obcy.dat"));
            Assert.Equal(PamiecTestowa.Numer, File.ReadAllText(MemData + "0001/pchr/seryjny.dat"));
        }

        [Fact]
        public void ConnectsOverRs232ThroughASocatPty()
        {
            // The link name carries the fixture's TCP port so it stays distinct, and socat
            // forwards the pseudo-terminal to that port.
            string tty = "/dev/ttyUSB" + drukarka.Tcp;
            Process socat = Process.Start("socat", "pty,link=" + tty + ",raw,echo=0 tcp:127.0.0.1:" + drukarka.Tcp);
            try
            {
                // Waits up to 50 × 100 ms, five seconds, for socat to create the link.
                for (int i = 0; i < 50 && !File.Exists(tty); i++)
                    Thread.Sleep(100);
                using (var okno = new OknoGlowne("ConnectionType=RS\nConnectionName=" + tty + "\nBaud=115200\nOverrideCertVer=1\n"))
                {
                    // The link is listed among the offered serial ports before connecting at
                    // 115200 baud.
                    Assert.Contains(tty, OknoGlowne.Kontrolka<ComboBox>(okno.Okno, "cboComList").Items.Cast<string>());
                    okno.Kliknij("btnConnectRS");
                    Assert.Equal("Połączono z drukarką: " + PamiecTestowa.Numer, okno.Komunikat);
                    Assert.True(OknoGlowne.Kontrolka<Button>(okno.Okno, "btnPobierzRS").Enabled);
                }
            }
            finally
            {
                // socat is killed and its link removed even when an assertion fails.
                socat.Kill();
                File.Delete(tty);
            }
        }
    }
}
