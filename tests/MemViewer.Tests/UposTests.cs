/*
 * Checks how Upos.Protocol turns command strings into printer bytes and how it behaves over TCP
 * against a listener that never replies. ParseCommand maps named tokens, quoted text and the
 * current code page to bytes. The TCP test connects, sends, waits for a timeout and then ends a
 * blocked read by disconnecting from another thread.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Upos;
using Xunit;

namespace MemViewer.Tests
{
    public class UposTests
    {
        private readonly Protocol p = new Protocol();

        [Fact]
        public void ParseCommandTurnsProgramStringsIntoBytes()
        {
            // Named tokens become control bytes, and text in single quotes is copied as is.
            Assert.Equal(new byte[] { 0x1B, 0x02, (byte)'L', (byte)'P', 0x1B, 0x03 }, p.ParseCommand("ESC MFB 'LP' ESC MFE", true));
            // Tokens are separated by spaces, LF becomes a newline, and a trailing space adds
            // nothing.
            Assert.Equal(Encoding.ASCII.GetBytes("\u001B\u0002HER5\n1\n3\u001B\u0003"), p.ParseCommand("ESC MFB HER5 LF 1 LF 3 ESC MFE ", true));
            Assert.Equal(Encoding.ASCII.GetBytes("\u001B\u0002%r\u001B\u0001code_page\u001B\u0003"),
                p.ParseCommand("ESC MFB %r ESC MFB1 code_page ESC MFE", true));
            // Quotes join text with no spaces, '~' becomes a space, and token names inside quotes
            // stay literal. The default code page writes ż as 0xBE.
            Assert.Equal(Encoding.ASCII.GetBytes("HELALF NUL \\B1ESC").Concat(new byte[] { 0xBE }),
                p.ParseCommand("HEL'AL'F~NU'L~\\B1ESC'ż", true));
            // SetCodePage changes the mapping for later calls only, so the same letters encode
            // differently after each switch.
            p.SetCodePage("MAZOVIA");
            Assert.Equal(new byte[] { 0x86, 0xA2, 0x9C, (byte)'a' }, p.ParseCommand("ą ó Ł a", true));
            p.SetCodePage("8859-2");
            Assert.Equal(new byte[] { 0xB1 }, p.ParseCommand("ą", true));
        }

        [Fact]
        public void SilentPrinterTimesOutAndDisconnectEndsARead()
        {
            // Port 0 takes a free port, and the listener accepts connections without ever
            // answering.
            TcpListener cisza = new TcpListener(IPAddress.Loopback, 0);
            cisza.Start();
            p.SetTcpPort(((IPEndPoint)cisza.LocalEndpoint).Port.ToString());
            Assert.Equal(Protocol.OK, p.Connect("TCP", "127.0.0.1"));
            Assert.Equal(Protocol.OK, p.Send(p.ParseCommand("ESC + v", true), Protocol.Interface.MODE_PRIM));
            // Nothing arrives, so the read ends in FAIL_TIMEOUT and the printer is then reported
            // absent.
            Assert.Equal(Protocol.Result.FAIL_TIMEOUT, p.Recive(0, 1, Protocol.Interface.MODE_PRIM, null, false));
            Assert.False(p.CheckPresence(Protocol.Interface.MODE_PRIM));

            // Disconnecting during a blocked read makes it return FAILED instead of waiting for
            // the timeout.
            Task.Run(() => { Thread.Sleep(100); p.Disconnect(Protocol.Interface.MODE_PRIM); });
            Assert.Equal(Protocol.Result.FAILED, p.Recive(0, 1, Protocol.Interface.MODE_PRIM, null, false));
            cisza.Stop();
        }
    }
}
