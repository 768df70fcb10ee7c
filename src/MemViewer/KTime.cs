using System;

namespace MemViewer
{
    /// <summary>
    /// The printer's time, as the fiscal memory records store it: seconds from 2000-01-01 00:00,
    /// in the printer's local time.
    /// </summary>
    public class KTime
    {
        static readonly DateTime poczatek = new DateTime(2000, 1, 1);

        /// <summary>
        /// The printer generation ("V2"); the time unit is the same for every generation.
        /// </summary>
        static string typDrukarki { get; set; }

        uint czas;

        public KTime(uint czas)
        {
            this.czas = czas;
        }

        public static void setPrinterType(string typ)
        {
            typDrukarki = typ;
        }

        /// <summary>
        /// False, with the time unchanged, for a date before 2000 or past what 32 bits of seconds
        /// hold.
        /// </summary>
        public bool set_date(DateTime data)
        {
            double sekundy = (data - poczatek).TotalSeconds;
            if (sekundy < 0 || sekundy > uint.MaxValue)
                return false;

            czas = (uint)sekundy;
            return true;
        }

        public uint getTime()
        {
            return czas;
        }

        public DateTime Data
        {
            get { return poczatek.AddSeconds(czas); }
        }

        public int year { get { return Data.Year; } }
        public int month { get { return Data.Month; } }
        public int day { get { return Data.Day; } }
        public int hour { get { return Data.Hour; } }
        public int minute { get { return Data.Minute; } }
        public int second { get { return Data.Second; } }
    }
}
