/*
 * Fixes the layout of record areas in memory: each nested class gives a start address (Adres), a
 * span (Zakres), a file name and a record size, and Types numbers the five kinds. The initial
 * areas do not overlap.
 */
namespace MemViewer
{
    /// <summary>
    /// Information about the address and the span of each record area in memory
    /// </summary>
    internal static class Memory
    {
        public static class Id
        {
            /// <summary>
            /// Id has only a file name, no area.
            /// </summary>
            public static string Filename = @"printerId.bin";
        }

        public static class Daily
        {
            public static uint Adres = 0x00800000;
            public static uint Zakres = 0x00400000;
            public static string Filename = @"daily.bin";
            public static int recordSize = 1024;
        }

        public static class Event
        {
            public static uint Adres = 0x00200000;// 2MB
            /// <summary>
            /// Ends at 0x003F4000, below Extension's start; 0x1F4000 bytes hold 32000 records of 64
            /// bytes.
            /// </summary>
            public static uint Zakres = 0x001F4000;// 1.953125MB
            public static string Filename = @"events.bin";
            public static int recordSize = 64;
        }

        public static class Extension
        {
            public static uint Adres = 0x00400000;// 4MB
            /// <summary>
            /// 1,024,000 bytes, or 1000 records of 1024 bytes, ending at 0x004FA000 below
            /// KeyExtension.
            /// </summary>
            public static uint Zakres = 0x000FA000;//  ~1MB
            public static string Filename = @"extensions.bin";
            public static int recordSize = 1024;
        }

        public static class Journal
        {
            public static uint Adres = 0x01000000;
            /// <summary>
            /// Ends at 0x10000000, room for 7,864,320 records of 32 bytes.
            /// </summary>
            public static uint Zakres = 0x0F000000;
            public static string Filename = @"ejEntry.bin";
            public static int recordSize = 32;
        }

        public static class KeyExtension
        {
            public static uint Adres = 0x00500000;
            public static uint Zakres = 0x00020000;
            public static string Filename = @"keyData.bin";
            public static int recordSize = 1024;
        }


        public enum Types
        {
            DailyRecords = 0,
            EventRecords = 1,
            ExtensionRecords = 2,
            JournalEntries = 3,
            KeyExtensions = 4
        }


    }
}
