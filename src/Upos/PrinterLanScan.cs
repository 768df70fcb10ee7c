/*
 * Broadcasts one discovery query and then polls the socket until a fixed deadline. Each reply
 * becomes a Drukarka built from the sender's address and the reply's semicolon-separated fields.
 * The UDP port is held per instance and is changed with SetUdpPort before GetPrinters. The call
 * always blocks for about CZAS_ODPOWIEDZI ms, however many printers answer.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Upos
{
    /// <summary>
    /// Finds printers on the LAN: sends the datagram "SCAN" to the UDP port (6000 by default) at
    /// the address in the setting AdresSkanowaniaUdp (App.config; 255.255.255.255 when missing)
    /// and collects the answers "model;unique number;TCP port" that come within CZAS_ODPOWIEDZI ms.
    /// </summary>
    public class PrinterLanScan
    {
        public class Drukarka
        {
            public string IP { get; set; }
            public string Model { get; set; }
            public string NumerUnikatowy { get; set; }
            public string PortTcp { get; set; }
        }

        private const int CZAS_ODPOWIEDZI = 1500;
        private int portUdp = 6000;

        public void SetUdpPort(string udpPort)
        {
            // int.Parse throws on non-numeric text, and the previous port then stays in place.
            portUdp = int.Parse(udpPort);
        }

        public int GetUdpPort()
        {
            return portUdp;
        }

        public List<Drukarka> GetPrinters()
        {
            List<Drukarka> drukarki = new List<Drukarka>();
            // AppSettings gives null for a missing key, so ?? falls back to the broadcast address.
            string adres = ConfigurationManager.AppSettings["AdresSkanowaniaUdp"] ?? "255.255.255.255";
            using (UdpClient udp = new UdpClient())
            {
                // Needed before the socket may send to a broadcast address.
                udp.EnableBroadcast = true;
                byte[] zapytanie = Encoding.ASCII.GetBytes("SCAN");
                udp.Send(zapytanie, zapytanie.Length, new IPEndPoint(IPAddress.Parse(adres), portUdp));
                DateTime koniec = DateTime.Now.AddMilliseconds(CZAS_ODPOWIEDZI);
                while (DateTime.Now < koniec)
                {
                    // Available counts unread bytes. Polling every 10 ms keeps the blocking
                    // Receive from waiting past the deadline when nothing has arrived.
                    if (udp.Available == 0)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    IPEndPoint nadawca = null;
                    string[] pola = Encoding.ASCII.GetString(udp.Receive(ref nadawca)).Split(';');
                    // A reply needs at least three fields, or the indexing throws and ends the
                    // scan. A printer that answers twice is added twice.
                    drukarki.Add(new Drukarka { IP = nadawca.Address.ToString(), Model = pola[0], NumerUnikatowy = pola[1], PortTcp = pola[2] });
                }
            }
            return drukarki;
        }
    }
}
