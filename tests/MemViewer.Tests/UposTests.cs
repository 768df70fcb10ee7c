using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DamienG.Security.Cryptography;
using Upos;
using Xunit;

namespace MemViewer.Tests
{
    /// <summary>The printer stand-in (stubs/Printer) on free ports, with a memory folder it plays.</summary>
    public class PrinterFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "drukarka" + Guid.NewGuid().ToString("N"));
        public readonly int Tcp = WolnyPort();
        public readonly int Udp = WolnyPort();
        public readonly byte[] Cert = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
        public readonly byte[] Daily = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
        public readonly byte[] Json = Enumerable.Range(0, 5000).Select(i => (byte)(i * 13 + 1)).ToArray();
        public readonly Process Proc;

        public PrinterFixture()
        {
            Directory.CreateDirectory(Folder + "/pchr/dziennik");
            File.WriteAllText(Folder + "/drukarka.txt", "wersja=TEST-1;PL;01;4.01\nnumer=ABC12345678\nstrona=16\n"
                + "kasa=0001\nkasjer=Łódź 1\netykieta=0001\n");
            File.WriteAllBytes(Folder + "/certyfikat.der", Cert);
            File.WriteAllBytes(Folder + "/daily.bin", Daily);
            File.WriteAllBytes(Folder + "/pchr/dziennik/ABC12345678_0001.json", Json);
            for (int i = 0; i < 60; i++)
                File.WriteAllText(Folder + "/pchr/dziennik/ABC12345678_" + (i + 2).ToString("D4") + ".index", "x");
            Proc = Uruchom(Folder, Tcp, Udp);
        }

        /// <summary>Starts the stand-in on a memory folder and waits until it listens.</summary>
        public static Process Uruchom(string folder, int tcp, int udp)
        {
            string exe = AppDomain.CurrentDomain.BaseDirectory.Replace("tests/MemViewer.Tests", "stubs/Printer") + "/Printer.exe";
            Process proc = Process.Start(new ProcessStartInfo("mono", exe + " " + folder + " " + tcp + " " + udp)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            });
            Assert.StartsWith("Drukarka gotowa", proc.StandardOutput.ReadLine());
            return proc;
        }

        public static int WolnyPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public Protocol Polacz()
        {
            Protocol p = new Protocol();
            p.SetTcpPort(Tcp.ToString());
            Assert.Equal(Protocol.OK, p.Connect("TCP", "127.0.0.1"));
            p.Disconnect(Protocol.Interface.MODE_PRIM);
            return p;
        }

        public void Dispose()
        {
            Proc.Kill();
            Directory.Delete(Folder, true);
        }
    }

    public class UposTests : IClassFixture<PrinterFixture>
    {
        private readonly PrinterFixture drukarka;
        private readonly Protocol p;

        public UposTests(PrinterFixture fixture)
        {
            drukarka = fixture;
            p = fixture.Polacz();
        }

        private Protocol.Result Wyslij(string rozkaz)
        {
            return p.SendCommand(p.ParseCommand(rozkaz, true), Protocol.Interface.MODE_PRIM, "");
        }

        private byte[] Dane(string rozkaz, int remove = 4)
        {
            Assert.Equal(Protocol.OK, Wyslij(rozkaz));
            return p.GetResponse().Skip(remove).ToArray();
        }

        private string Tekst(string rozkaz, int remove = 4)
        {
            Assert.Equal(Protocol.OK, Wyslij(rozkaz));
            return p.GetStringResponse(true).Substring(remove);
        }

        [Fact]
        public void ParseCommandTurnsProgramStringsIntoBytes()
        {
            Assert.Equal(new byte[] { 0x1B, 0x02, (byte)'L', (byte)'P', 0x1B, 0x03 }, p.ParseCommand("ESC MFB 'LP' ESC MFE", true));
            Assert.Equal(Encoding.ASCII.GetBytes("\u001B\u0002HER5\n1\n3\u001B\u0003"), p.ParseCommand("ESC MFB HER5 LF 1 LF 3 ESC MFE ", true));
            Assert.Equal(Encoding.ASCII.GetBytes("\u001B\u0002%r\u001B\u0001code_page\u001B\u0003"),
                p.ParseCommand("ESC MFB %r ESC MFB1 code_page ESC MFE", true));
            Assert.Equal(Encoding.ASCII.GetBytes("HELALF NUL \\B1ESC").Concat(new byte[] { 0xBE }),
                p.ParseCommand("HEL'AL'F~NU'L~\\B1ESC'ż", true));
            p.SetCodePage("MAZOVIA");
            Assert.Equal(new byte[] { 0x86, 0xA2, 0x9C, (byte)'a' }, p.ParseCommand("ą ó Ł a", true));
            p.SetCodePage("8859-2");
            Assert.Equal(new byte[] { 0xB1 }, p.ParseCommand("ą", true));
        }

        [Fact]
        public void TextReplyIsDecodedInTheCodePage()
        {
            Assert.Equal("0001\nŁódź 1", Tekst("ESC MFB L o ESC MFE"));
            Assert.Equal("TEST-1;PL;01;4.01", Tekst("ESC + v"));
        }

        [Fact]
        public void BinaryRepliesComeInChunks()
        {
            byte[] dlugosc = Dane("ESC MFB ( C E 03 ESC MFE");
            Assert.Equal(drukarka.Cert.Length + 1, dlugosc[0] * 256 + dlugosc[1]);
            byte[] cert = Dane("ESC MFB ( C F 128 ESC MFE").Concat(Dane("ESC MFB ( C F 128 ESC MFE"))
                .Concat(Dane("ESC MFB ( C F 44 ESC MFE")).ToArray();
            Assert.Equal(drukarka.Cert, cert);
            // the fiscal memory read: a chunk shorter than asked ends the written part
            Assert.Equal(drukarka.Daily.Skip(2048), Dane("ESC MFB ( F M 0 LF 2048 LF 1024 ESC MFE"));
            Assert.Empty(Dane("ESC MFB ( F M 0 LF 2500 LF 1024 ESC MFE"));
        }

        [Fact]
        public void PrintLinesAreAcknowledgedAndPrinted()
        {
            Assert.Equal(Protocol.Result.ANSWER_COMMIT, Wyslij("ESC MFB HEB ESC MFE"));
            Assert.Equal(Protocol.Result.ANSWER_COMMIT, Wyslij("ESC MFB HEL'\\J1\\B1Zażółć~gęślą\\B0 ESC MFE"));
            Assert.Equal("===== wydruk =====", drukarka.Proc.StandardOutput.ReadLine());
            Assert.Equal("Zażółć gęślą", drukarka.Proc.StandardOutput.ReadLine());
        }

        [Fact]
        public void UnknownCommandIsRefusedWithAnErrorText()
        {
            Assert.Equal(Protocol.Result.ANSWER_REPEAT, Wyslij("ESC MFB XYZ ESC MFE"));
            Assert.Equal(Protocol.OK, p.SendCommand(p.CommandError, Protocol.Interface.MODE_PRIM, ""));
            Assert.Equal("Nieznany rozkaz: XYZ", p.GetStringResponse(true).Substring(4));
        }

        [Fact]
        public void SilentPrinterTimesOutAndDisconnectEndsARead()
        {
            TcpListener cisza = new TcpListener(IPAddress.Loopback, 0);
            cisza.Start();
            p.SetTcpPort(((IPEndPoint)cisza.LocalEndpoint).Port.ToString());
            Assert.Equal(Protocol.OK, p.Connect("TCP", "127.0.0.1"));
            Assert.Equal(Protocol.OK, p.Send(p.ParseCommand("ESC + v", true), Protocol.Interface.MODE_PRIM));
            Assert.Equal(Protocol.Result.FAIL_TIMEOUT, p.Recive(0, 1, Protocol.Interface.MODE_PRIM, null, false));
            Assert.False(p.CheckPresence(Protocol.Interface.MODE_PRIM));

            Task.Run(() => { Thread.Sleep(100); p.Disconnect(Protocol.Interface.MODE_PRIM); });
            Assert.Equal(Protocol.Result.FAILED, p.Recive(0, 1, Protocol.Interface.MODE_PRIM, null, false));
            cisza.Stop();
        }

        [Fact]
        public void SdListingAndFileDownloadAsTheProgramReadsThem()
        {
            Assert.Equal("EJ_0001", Tekst("ESC MFB LeI ESC MFE").Split('\n')[1]);
            string listing = Tekst("ESC MFB LeLB T ESC MFE", 7);
            int partie = 1;
            string dalej;
            while ((dalej = Tekst("ESC MFB LeLC ESC MFE")) != "LeN")
            {
                Assert.StartsWith("LeL", dalej);
                listing += dalej.Substring(3);
                partie++;
            }
            string[] linie = listing.Split('\n');
            Assert.True(partie > 1);
            Assert.Equal(63 * 3 + 1, linie.Length);
            Assert.Equal(new[] { "d/pmUposDir/pchr", "0" }, linie.Take(2));
            int i = Array.IndexOf(linie, "f/pmUposDir/pchr/dziennik/ABC12345678_0001.json");
            Assert.Equal("5000", linie[i + 1]);
            DateTime.ParseExact(linie[i + 2], "yyyy-MM-dd HH:mm:ss", null);

            List<byte> plik = new List<byte>();
            byte[] odp = Dane("ESC MFB LeB /pmUposDir/pchr/dziennik/ABC12345678_0001.json ESC MFE", 7);
            plik.AddRange(odp.Take(odp.Length - 3));
            while (Encoding.ASCII.GetString((odp = Dane("ESC MFB LeC ESC MFE")), 0, 3) == "LeC")
                plik.AddRange(odp.Skip(3).Take(odp.Length - 6));
            Assert.Equal("LeE", Encoding.ASCII.GetString(odp, 0, 3));
            Assert.Equal(drukarka.Json, plik);
            byte[] crc = new Crc32(0xEDB88320, 0).ComputeHash(plik.ToArray()).Select(b => (byte)(b ^ 0xFF)).ToArray();
            Assert.Equal(crc, odp.Skip(3).Take(4));
            Assert.Equal(Protocol.Result.ANSWER_REPEAT, Wyslij("ESC MFB LeC ESC MFE"));
        }
    }
}
