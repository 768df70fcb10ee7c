using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Upos
{
    /// <summary>
    /// The link to the printer, over RS232 (SerialPort) or Ethernet (TcpClient). A command is a
    /// string of space-separated tokens (ParseCommand). The printer answers ACK, NAK, or the frame
    /// ESC 'r' lenHi lenLo and len bytes of payload.
    /// </summary>
    public class Protocol
    {
        public enum Interface
        {
            RS,
            MODE_PRIM
        }

        public enum Result
        {
            OK,
            FAILED,
            FAIL_UNKNOWN,
            FAIL_TIMEOUT,
            FAIL_UNKNOWNBYTE,
            FAIL_OPEN_PORT,
            PARAMETER_ERROR,
            NOT_PRESENT,
            PAPER_ERROR,
            ANSWER_COMMIT,
            ANSWER_REPEAT
        }

        public const Result OK = Result.OK;

        public const byte ESC = 0x1B;
        public const byte ACK = 0x06;
        public const byte NAK = 0x15;
        private const byte MFB = 0x02;
        private const byte MFB1 = 0x01;
        private const byte MFE = 0x03;
        private const byte STATUS_PAPER = 0x20;

        /// <summary>
        /// ESC 's': asks for the status byte, 0x40 plus STATUS_PAPER when the printer has no paper
        /// (a bit set in none of ESC, ACK and NAK).
        /// </summary>
        public byte[] CommandStatus = { ESC, (byte)'s' };

        /// <summary>ESC MFB Er ESC MFE: asks for the text of the last error (after a NAK).</summary>
        public byte[] CommandError = { ESC, MFB, (byte)'E', (byte)'r', ESC, MFE };

        private const int DEFAULT_READ_ATTEMPTS = 20;
        public int MAX_READ_ATTEMPTS = DEFAULT_READ_ATTEMPTS;

        /// <summary>One read gives up after this many milliseconds without a byte.</summary>
        private const int READ_TIMEOUT = 500;
        private const int CONNECT_TIMEOUT = 3000;

        private static readonly Dictionary<string, byte> mnemoniki = new Dictionary<string, byte>
        {
            { "ESC", ESC }, { "MFB", MFB }, { "MFB1", MFB1 }, { "MFE", MFE }, { "LF", 0x0A }, { "NUL", 0x00 }
        };

        private byte[] bufor = new byte[4];
        private byte[] obecnosc = new byte[1];
        private Encoding kodowanie = Encoding.GetEncoding(852);
        private TcpClient tcp;
        private SerialPort port;
        private FileStream pty;
        private string rodzaj = "";
        private string nazwa = "";
        private int predkosc = 115200;
        private int portTcp = 6090;

        public void SetBaudRate(string baud)
        {
            predkosc = int.Parse(baud);
        }

        public void SetTcpPort(string tcpPort)
        {
            portTcp = int.Parse(tcpPort);
        }

        /// <summary>"CP852", "MAZOVIA" or "8859-2": the code page of command text and replies.</summary>
        public void SetCodePage(string codePage)
        {
            if (codePage == "MAZOVIA")
                kodowanie = new Mazovia();
            else
                kodowanie = Encoding.GetEncoding(codePage == "8859-2" ? 28592 : 852);
        }

        /// <summary>
        /// Turns a command string into bytes. Tokens are separated by spaces and joined with nothing
        /// between them. ESC, MFB, MFB1, MFE, LF and NUL are mnemonics; any other token, and any
        /// token holding a ' (which is dropped), is text in the code page, with ~ for a space.
        /// Every caller passes true.
        /// </summary>
        public byte[] ParseCommand(string command, bool mnemonics)
        {
            List<byte> wynik = new List<byte>();
            foreach (string token in command.Split(' '))
            {
                byte b;
                if (mnemoniki.TryGetValue(token, out b))
                    wynik.Add(b);
                else
                    wynik.AddRange(kodowanie.GetBytes(token.Replace("'", "").Replace('~', ' ')));
            }
            return wynik.ToArray();
        }

        /// <summary>
        /// Opens the link: type "RS" with a port name, or "TCP" with an IP address (port set by
        /// SetTcpPort, 6090 by default). SendCommand reconnects with the same pair.
        /// </summary>
        public Result Connect(string type, string name)
        {
            Disconnect(Interface.MODE_PRIM);
            rodzaj = type;
            nazwa = name;
            if (type == "TCP")
            {
                IPAddress adres;
                if (!IPAddress.TryParse(name, out adres))
                    return Result.PARAMETER_ERROR;
                TcpClient klient = new TcpClient();
                try
                {
                    if (klient.ConnectAsync(adres, portTcp).Wait(CONNECT_TIMEOUT))
                    {
                        tcp = klient;
                        return Result.OK;
                    }
                }
                catch (AggregateException)
                {
                }
                klient.Close();
                return Result.FAILED;
            }
            SerialPort com = new SerialPort(name, predkosc);
            try
            {
                com.Open();
                port = com;
                return Result.OK;
            }
            catch (Exception)
            {
            }
            // Mono cannot open a pseudo-terminal (as socat makes) as a SerialPort: it sets modem
            // lines a pty lacks. The device is then opened as a file, raw, with a read returning
            // nothing after 0.1 s without data.
            try
            {
                Process.Start("stty", "-F " + name + " " + predkosc + " raw -echo min 0 time 1").WaitForExit();
                pty = new FileStream(name, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.FAIL_OPEN_PORT;
            }
        }

        /// <summary>
        /// Closes the link. Safe from another thread: a read in progress then ends with FAILED.
        /// </summary>
        public void Disconnect(Interface iface)
        {
            TcpClient t = tcp;
            SerialPort p = port;
            FileStream f = pty;
            tcp = null;
            port = null;
            pty = null;
            if (t != null)
                t.Close();
            if (p != null)
                p.Close();
            if (f != null)
                f.Close();
        }

        public Result Send(byte[] command, Interface iface)
        {
            try
            {
                if (tcp != null)
                    tcp.Client.Send(command);
                else if (port != null)
                    port.Write(command, 0, command.Length);
                else
                {
                    pty.Write(command, 0, command.Length);
                    pty.Flush();
                }
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.FAILED;
            }
        }

        /// <summary>
        /// Reads count bytes into the response buffer at offset. FAIL_TIMEOUT when no byte comes
        /// for READ_TIMEOUT ms, FAILED when the link is closed. The last two arguments are passed
        /// as null and false by every caller and not used.
        /// </summary>
        public Result Recive(int offset, int count, Interface iface, object state, bool flag)
        {
            return Czytaj(bufor, offset, count);
        }

        private Result Czytaj(byte[] cel, int offset, int count)
        {
            DateTime koniec = DateTime.Now.AddMilliseconds(READ_TIMEOUT);
            try
            {
                while (count > 0)
                {
                    int n = CzytajDostepne(cel, offset, count);
                    if (n == 0)
                    {
                        if (DateTime.Now > koniec)
                            return Result.FAIL_TIMEOUT;
                        Thread.Sleep(5);
                        continue;
                    }
                    offset += n;
                    count -= n;
                    koniec = DateTime.Now.AddMilliseconds(READ_TIMEOUT);
                }
                return Result.OK;
            }
            catch (Exception)
            {
                return Result.FAILED;
            }
        }

        /// <summary>Reads up to count bytes that have come; 0 when none.</summary>
        private int CzytajDostepne(byte[] cel, int offset, int count)
        {
            if (tcp != null)
                return tcp.Client.Available == 0 ? 0 : tcp.Client.Receive(cel, offset, Math.Min(count, tcp.Client.Available), SocketFlags.None);
            if (port != null)
                return port.BytesToRead == 0 ? 0 : port.Read(cel, offset, Math.Min(count, port.BytesToRead));
            return pty.Read(cel, offset, count);
        }

        /// <summary>
        /// One whole exchange on a new link to the last Connect's printer: ACK gives ANSWER_COMMIT,
        /// NAK ANSWER_REPEAT, a frame OK with the frame in the response buffer. description is
        /// not used.
        /// </summary>
        public Result SendCommand(byte[] command, Interface iface, string description)
        {
            Result wynik = Connect(rodzaj, nazwa);
            if (wynik == OK)
                wynik = Send(command, iface);
            if (wynik == OK)
            {
                bufor = new byte[4];
                wynik = Result.FAIL_TIMEOUT;
                for (int i = 0; i <= MAX_READ_ATTEMPTS && wynik == Result.FAIL_TIMEOUT; i++)
                    wynik = Recive(0, 1, iface, null, false);
            }
            if (wynik == OK && bufor[0] == ACK)
                wynik = Result.ANSWER_COMMIT;
            else if (wynik == OK && bufor[0] == NAK)
                wynik = Result.ANSWER_REPEAT;
            else if (wynik == OK)
            {
                wynik = Recive(1, 3, iface, null, false);
                if (wynik == OK && (bufor[0] != ESC || bufor[1] != 'r'))
                    wynik = Result.FAIL_UNKNOWNBYTE;
                else if (wynik == OK)
                {
                    int n = bufor[2] * 256 + bufor[3];
                    ResizeBuffer(4 + n);
                    wynik = Recive(4, n, iface, null, false);
                }
            }
            Disconnect(iface);
            return wynik;
        }

        /// <summary>Sends CommandStatus and reads the one status byte; false when none comes.</summary>
        public bool CheckPresence(Interface iface)
        {
            obecnosc = new byte[1];
            return Send(CommandStatus, iface) == OK && Czytaj(obecnosc, 0, 1) == OK;
        }

        public byte[] GetCheckPresenceResponse()
        {
            return obecnosc;
        }

        /// <summary>True when the last status byte reports no paper.</summary>
        public bool GetStatusBitPaper()
        {
            return (obecnosc[0] & STATUS_PAPER) != 0;
        }

        public void CopyByteFromPresenceResponce()
        {
            bufor[0] = obecnosc[0];
        }

        public byte[] GetResponse()
        {
            return bufor;
        }

        /// <summary>The whole response buffer as text in the code page. Every caller passes true.</summary>
        public string GetStringResponse(bool codePage)
        {
            return kodowanie.GetString(bufor);
        }

        public void ClearBuffer()
        {
            Array.Clear(bufor, 0, bufor.Length);
        }

        public void ResizeBuffer(int size)
        {
            Array.Resize(ref bufor, size);
        }

        public void ResetMaxAttempts()
        {
            MAX_READ_ATTEMPTS = DEFAULT_READ_ATTEMPTS;
        }

        public string[] GetAvailableComPorts()
        {
            return SerialPort.GetPortNames();
        }
    }
}
