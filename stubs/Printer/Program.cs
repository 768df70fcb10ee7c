// Stand-in for the fiscal printer, a device these machines lack. It plays the printer on
// 127.0.0.1 from a folder: the printer's commands over TCP (each connection on its own thread,
// one shared memory) and the LAN scan's discovery answer over UDP.
//   mono Printer.exe <folder> [tcpPort=6090] [udpPort=6000]
// The folder holds the fiscal memory area files (daily.bin, events.bin, extensions.bin,
// ejEntry.bin, keyData.bin), the SD card tree under pchr/, the certificate certyfikat.der and
// drukarka.txt with the lines wersja=, numer=, strona=, kasa=, kasjer=, etykieta= (README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Printer
{
    /// <summary>
    /// Each connection's bytes are cut into commands (ESC MFB body ESC MFE with the markers
    /// dropped, or one byte after an optional ESC, with '+' taking one more). Wykonaj runs each
    /// command under one lock, matches its Latin-1 text, and answers with a frame (ESC 'r',
    /// big-endian length, payload), an ACK, the status byte, or a NAK whose text a later Er
    /// returns. Static state shared by all connections puts some commands in order: (CE03 then (CFn
    /// for certificate pieces, LeLBT then LeLC until LeN for the pchr/ listing, and LeB then LeC
    /// for 2048-byte pieces until LeE with the CRC. Printing commands only write to the console.
    /// </summary>
    internal static class Program
    {
        private const byte ESC = 0x1B, ACK = 0x06, NAK = 0x15, MFB = 0x02, MFE = 0x03;
        private const byte STATUS = 0x40;
        private const int KAWALEK_PLIKU = 2048;
        private const int PARTIA_LISTINGU = 4096;

        private static readonly string[] Obszary = { "daily.bin", "events.bin", "extensions.bin", "ejEntry.bin", "keyData.bin" };
        private static readonly Dictionary<string, string> Wydruki = new Dictionary<string, string>
        {
            { "HER", "paragony" }, { "HEI", "faktury" }, { "HEZ", "raport dobowy" }, { "HEA", "cała doba" }
        };
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly object Zamek = new object();

        private static string folder;
        private static string pchr;
        private static int portTcp;
        private static Dictionary<string, string> drukarka;
        private static Encoding kodowanie;
        private static byte[] certyfikat;
        private static int pozycjaCert;
        private static List<string> listing = new List<string>();
        private static int pozycjaListingu;
        private static byte[] plik;
        private static int pozycjaPliku;
        private static string blad = "";

        private static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            folder = args[0];
            pchr = Path.Combine(folder, "pchr");
            portTcp = args.Length > 1 ? int.Parse(args[1]) : 6090;
            int portUdp = args.Length > 2 ? int.Parse(args[2]) : 6000;
            drukarka = File.ReadAllLines(Path.Combine(folder, "drukarka.txt")).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            string strona = drukarka["strona"];
            kodowanie = strona == "19" ? new Upos.Mazovia() : Encoding.GetEncoding(strona == "18" ? 28592 : 852);
            certyfikat = File.ReadAllBytes(Path.Combine(folder, "certyfikat.der"));

            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, portUdp));
            new Thread(() => OdpowiadajUdp(udp)) { IsBackground = true }.Start();
            TcpListener tcp = new TcpListener(IPAddress.Loopback, portTcp);
            tcp.Start();
            Console.WriteLine("Drukarka gotowa: TCP " + portTcp + ", UDP " + portUdp);
            while (true)
            {
                TcpClient klient = tcp.AcceptTcpClient();
                new Thread(() => Obsluz(klient)) { IsBackground = true }.Start();
            }
        }

        private static void OdpowiadajUdp(UdpClient udp)
        {
            while (true)
            {
                IPEndPoint nadawca = null;
                if (Encoding.ASCII.GetString(udp.Receive(ref nadawca)) != "SCAN")
                    continue;
                string opis = drukarka["wersja"].Split(';')[0] + ";" + drukarka["numer"] + ";" + portTcp;
                byte[] odpowiedz = Encoding.ASCII.GetBytes(opis);
                udp.Send(odpowiedz, odpowiedz.Length, nadawca);
            }
        }

        /// <summary>
        /// Reads commands until the client closes: ESC MFB body ESC MFE, ESC + v, ESC s.
        /// </summary>
        private static void Obsluz(TcpClient klient)
        {
            try
            {
                using (klient)
                {
                    NetworkStream s = klient.GetStream();
                    while (true)
                    {
                        List<byte> rozkaz = new List<byte>();
                        byte b = Bajt(s);
                        if (b == ESC)
                            b = Bajt(s);
                        if (b == MFB)
                        {
                            while (rozkaz.Count < 2 || rozkaz[rozkaz.Count - 2] != ESC || rozkaz[rozkaz.Count - 1] != MFE)
                                rozkaz.Add(Bajt(s));
                            rozkaz.RemoveRange(rozkaz.Count - 2, 2);
                        }
                        else
                        {
                            rozkaz.Add(b);
                            if (b == '+')
                                rozkaz.Add(Bajt(s));
                        }
                        byte[] odpowiedz;
                        lock (Zamek)
                            odpowiedz = Wykonaj(rozkaz.ToArray());
                        s.Write(odpowiedz, 0, odpowiedz.Length);
                    }
                }
            }
            catch (IOException)
            {
                // the client closed the link
            }
        }

        private static byte Bajt(Stream s)
        {
            int b = s.ReadByte();
            if (b < 0)
                throw new EndOfStreamException();
            return (byte)b;
        }

        private static byte[] Wykonaj(byte[] rozkaz)
        {
            string t = Latin1.GetString(rozkaz);
            switch (t)
            {
                case "s":
                    return new[] { STATUS };
                case "+v":
                    return Tekst(drukarka["wersja"]);
                case "LP":
                    return Tekst(drukarka["numer"] + "\n");
                case "LG":
                    return Tekst(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                case "%r\u001B\u0001code_page": // %r ESC MFB1 code_page
                    return Tekst(drukarka["strona"]);
                case "Lo":
                    return Tekst(drukarka["kasa"] + "\n" + drukarka["kasjer"]);
                case "Er":
                    return Tekst(blad);
                case "(CE03":
                    pozycjaCert = 0;
                    return Ramka(new[] { (byte)((certyfikat.Length + 1) >> 8), (byte)(certyfikat.Length + 1) });
                case "LeI":
                    return Tekst("LeI\nEJ_" + drukarka["etykieta"]);
                case "LeLBT":
                    listing = Listing();
                    pozycjaListingu = 0;
                    return Partia();
                case "LeLC":
                    return pozycjaListingu < listing.Count ? Partia() : Tekst("LeN");
                case "LeC":
                    if (plik == null)
                        return Odrzuc("Brak pobieranego pliku");
                    if (pozycjaPliku < plik.Length)
                        return Kawalek();
                    byte[] crc = Crc(plik);
                    plik = null;
                    return Ramka(Latin1.GetBytes("LeE").Concat(crc).ToArray());
                case "HEB":
                    Console.WriteLine("===== wydruk =====");
                    return new[] { ACK };
                case "HEE":
                    Console.WriteLine("===== koniec wydruku =====");
                    return new[] { ACK };
            }
            int n;
            if (t.StartsWith("(CF") && int.TryParse(t.Substring(3), out n) && n <= 128)
            {
                byte[] kawalek = certyfikat.Skip(pozycjaCert).Take(n).ToArray();
                pozycjaCert += kawalek.Length;
                return Ramka(kawalek);
            }
            if (t.StartsWith("(FM"))
                return PamiecFiskalna(t.Substring(3).Split('\n'));
            if (t.StartsWith("LeB"))
            {
                string sciezka = kodowanie.GetString(rozkaz).Substring(3);
                if (!sciezka.StartsWith("/pmUposDir/pchr/") || !File.Exists(pchr + sciezka.Substring(15)))
                    return Odrzuc("Brak pliku: " + sciezka);
                plik = File.ReadAllBytes(pchr + sciezka.Substring(15));
                pozycjaPliku = 0;
                return Kawalek();
            }
            if (t.StartsWith("HEL"))
                Console.WriteLine(System.Text.RegularExpressions.Regex.Replace(kodowanie.GetString(rozkaz).Substring(3), @"\\[JBUR*M]\d", ""));
            else if (t.StartsWith("qB"))
                Console.WriteLine("[kod kreskowy " + t.Substring(2) + "]");
            else if (t.StartsWith("HEG"))
                Console.WriteLine("[grafika " + kodowanie.GetString(rozkaz).Substring(3) + "]");
            else if (t.Length >= 3 && Wydruki.ContainsKey(t.Substring(0, 3)))
            {
                string[] p = t.Substring(3).Split('\n');
                Console.WriteLine("[" + Wydruki[t.Substring(0, 3)] + " z doby " + p[0]
                    + (p.Length > 1 ? ", numery " + string.Join("-", p.Skip(1)) : "") + "]");
            }
            else
                return Odrzuc("Nieznany rozkaz: " + t);
            return new[] { ACK };
        }

        /// <summary>
        /// ( F M area LF offset LF count: up to count bytes of the area file from offset; fewer, or
        /// none, where the written part (the file) ends.
        /// </summary>
        private static byte[] PamiecFiskalna(string[] p)
        {
            int obszar, count;
            long offset;
            if (p.Length != 3 || !int.TryParse(p[0], out obszar) || obszar < 0 || obszar >= Obszary.Length
                || !long.TryParse(p[1], out offset) || offset < 0 || !int.TryParse(p[2], out count) || count < 0 || count > 0xFFFF)
                return Odrzuc("Zły odczyt pamięci fiskalnej");
            string sciezka = Path.Combine(folder, Obszary[obszar]);
            if (!File.Exists(sciezka))
                return Ramka(new byte[0]);
            using (FileStream f = File.OpenRead(sciezka))
            {
                byte[] dane = new byte[Math.Max(0, Math.Min(count, f.Length - offset))];
                f.Position = Math.Min(offset, f.Length);
                f.Read(dane, 0, dane.Length);
                return Ramka(dane);
            }
        }

        /// <summary>Every entry of pchr/: the root, the directories, then the files.</summary>
        private static List<string> Listing()
        {
            List<string> wpisy = new List<string> { Wpis("d", pchr, 0) };
            foreach (string d in Directory.GetDirectories(pchr, "*", SearchOption.AllDirectories).OrderBy(x => x))
                wpisy.Add(Wpis("d", d, 0));
            foreach (string f in Directory.GetFiles(pchr, "*", SearchOption.AllDirectories).OrderBy(x => x))
                wpisy.Add(Wpis("f", f, new FileInfo(f).Length));
            return wpisy;
        }

        private static string Wpis(string typ, string sciezka, long rozmiar)
        {
            return typ + "/pmUposDir/pchr" + sciezka.Substring(pchr.Length).Replace('\\', '/') + "\n" + rozmiar + "\n"
                + File.GetLastWriteTime(sciezka).ToString("yyyy-MM-dd HH:mm:ss") + "\n";
        }

        private static byte[] Partia()
        {
            StringBuilder sb = new StringBuilder("LeL");
            while (pozycjaListingu < listing.Count && sb.Length < PARTIA_LISTINGU)
                sb.Append(listing[pozycjaListingu++]);
            return Tekst(sb.ToString());
        }

        /// <summary>LeC, the next piece of the file, and 3 trailing dots.</summary>
        private static byte[] Kawalek()
        {
            byte[] kawalek = plik.Skip(pozycjaPliku).Take(KAWALEK_PLIKU).ToArray();
            pozycjaPliku += kawalek.Length;
            return Ramka(Latin1.GetBytes("LeC").Concat(kawalek).Concat(Latin1.GetBytes("...")).ToArray());
        }

        /// <summary>
        /// CRC-32 of the file, reflected polynomial 0xEDB88320, register starting at 0 and not
        /// inverted at the end, big-endian.
        /// </summary>
        private static byte[] Crc(byte[] dane)
        {
            uint crc = 0;
            foreach (byte b in dane)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }

        private static byte[] Odrzuc(string tekst)
        {
            blad = tekst;
            return new[] { NAK };
        }

        private static byte[] Tekst(string tekst)
        {
            return Ramka(kodowanie.GetBytes(tekst));
        }

        /// <summary>ESC 'r', the length (2 bytes, big-endian), the payload.</summary>
        private static byte[] Ramka(byte[] dane)
        {
            return new byte[] { ESC, (byte)'r', (byte)(dane.Length >> 8), (byte)dane.Length }.Concat(dane).ToArray();
        }
    }
}
