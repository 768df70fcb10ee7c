using System;
using System.Runtime.InteropServices;

namespace FMStructs
{
    /// <summary>
    /// Reads the fiscal memory records. Every record is little-endian, packed with no gaps, laid out
    /// field by field in the order its struct declares them.
    /// </summary>
    public static class FM
    {
        /// <summary>
        /// Turns the first Marshal.SizeOf(T) bytes of dane into T.
        /// </summary>
        public static T Deserialize<T>(byte[] dane) where T : struct
        {
            GCHandle uchwyt = GCHandle.Alloc(dane, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(uchwyt.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                uchwyt.Free();
            }
        }
    }

    /// <summary>
    /// Daily report, 1024 bytes (daily.bin). Dates are KTime values, amounts (…100) are grosze,
    /// arrays hold the VAT rates A..G; R are receipts, I invoices, Free the sales outside VAT.
    /// Offsets: 0 iMarkerDD, 2 iNumber, 20 iDatePrint, 56 iNetR100, 255 iMarkerAA, 256 iNetI100,
    /// 511 iMarker55, 512 aSign.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NFMDailyRecord
    {
        public byte iMarkerDD;
        public byte iReserved;
        public ushort iNumber;
        public uint iFeatures;
        public uint iDateFirst;
        public uint iDateLast;
        public uint iDateEntry;
        public uint iDatePrint;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] aCurrency;
        public uint pAssociatedVAT;
        public uint iDBChanges;
        public uint iLTPrintouts;
        public uint iCountR;
        public uint iCountI;
        public uint iCanCountR;
        public uint iCanCountI;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public ulong[] iNetR100;
        public ulong iFreeR100;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public ulong[] iTaxR100;
        public ulong iTaxSumR100;
        public ulong iGrossSumR100;
        public ulong iCanGrossR100;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 55)]
        public byte[] aPad1;
        public byte iMarkerAA;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public ulong[] iNetI100;
        public ulong iFreeI100;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public ulong[] iTaxI100;
        public ulong iTaxSumI100;
        public ulong iGrossSumI100;
        public ulong iCanGrossI100;
        public ulong iGrossFree100;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 103)]
        public byte[] aPad2;
        public byte iMarker55;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] aSign;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] aPad3;
    }
}

namespace FMStructs.Events
{
    /// <summary>
    /// Event, 64 bytes (events.bin): 0 iType (1..29), 1 iFiscalDay (the daily report number of
    /// the day it happened in), 3 iDate (KTime), 7 aData (the payload of its type).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NFMEventRecord
    {
        public byte iType;
        public ushort iFiscalDay;
        public uint iDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 57)]
        public byte[] aData;
    }

    /// <summary>
    /// Payload of fiscalisation (type 1): texts zero-terminated, checksum 4 bytes. The firmware
    /// change (type 24) carries only the first two fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EVT_Fiscal
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] aFwVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] aFwChecksum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] aUniqueNr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] aFactoryNr;
    }

    /// <summary>
    /// Payload of the VAT rates change (type 7): rates A..G in hundredths of a percent (2300 is
    /// 23%); 0xFFFE is an exempt rate, 0xFFFF an inactive one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EVT_VatRates
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public ushort[] aRates;
    }

    /// <summary>
    /// Payload of the currency change (type 17): the code ("PLN", zero-terminated) and the KTime
    /// from which it applies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EVT_Currency
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] aCurrency;
        public uint iDateFrom;
    }
}

namespace FMStructs.Extensions
{
    /// <summary>
    /// Extension, 1024 bytes (extensions.bin): 0 iType (1 fiscal data, 2 header name, 3 address,
    /// 4 and 5 not shown), 1 aData, read as the EXT_ struct of its type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NFMExtension
    {
        public byte iType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1023)]
        public byte[] aData;
    }

    /// <summary>
    /// Header name: lines split by '\n', zero-terminated; aJustify[i] for line i: 0 left, 1 centre,
    /// 2 right.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EXT_HeaderName
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
        public byte[] aName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] aJustify;
    }

    /// <summary>
    /// Address of the point of sale, each text zero-terminated.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EXT_HeaderStreet
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szLocality;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szZipCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szStreet;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szHouse;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szUnit;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szPost;
    }

    /// <summary>
    /// Fiscal data: the taxpayer's NIP, the register number and the cashier, zero-terminated.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EXT_FiscalData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szNip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szPosId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szCashierId;
    }

    /// <summary>
    /// Key extension, 1024 bytes (keyData.bin): 0 iType (1..2), 1 iKeySize, 5 aKey (a public key,
    /// its first iKeySize bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NFMSpecialKeyExtension
    {
        public byte iType;
        public uint iKeySize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1019)]
        public byte[] aKey;
    }
}

namespace FMStructs.Journal
{
    /// <summary>
    /// Document digest, 32 bytes (ejEntry.bin): 0 iType (1 receipt, 2 invoice, 3 cancelled receipt,
    /// 4 cancelled invoice, 5 daily report, 6 non-fiscal printout), 1 iDate (KTime), 5 aDigest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NFMJournal
    {
        public byte iType;
        public uint iDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public byte[] aDigest;
    }
}
