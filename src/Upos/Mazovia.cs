/*
 * Maps text one to one between chars and bytes. Encoding first runs through code page 437, then
 * overwrites the bytes of the Polish letters with their entries from Kody. Decoding runs the
 * reverse, patching those bytes back to the letters. Because of this, byte and char counts are
 * always equal.
 */
using System;
using System.Text;

namespace Upos
{
    /// <summary>
    /// The Mazovia code page (the printer's code page 19): CP437 with the Polish letters in place
    /// of 17 of its characters (ó is at 0xA2 in both).
    /// </summary>
    internal sealed class Mazovia : Encoding
    {
        private static readonly Encoding cp437 = GetEncoding(437);
        /// <summary>
        /// Polskie and Kody are parallel: the letter at position p encodes to Kody[p], so both must
        /// keep their 17 entries in the same order.
        /// </summary>
        private const string Polskie = "ąćĄĘęłĆŚŁśŹŻÓńŃźż";
        private static readonly byte[] Kody =
            { 0x86, 0x8D, 0x8F, 0x90, 0x91, 0x92, 0x95, 0x98, 0x9C, 0x9E, 0xA0, 0xA1, 0xA3, 0xA4, 0xA5, 0xA6, 0xA7 };

        public override int GetByteCount(char[] chars, int index, int count)
        {
            // One byte per char, matching what GetBytes writes.
            return count;
        }

        public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            // Code page 437 fills every byte first; chars it lacks get its replacement byte, which
            // the loop below overwrites for Polish letters.
            cp437.GetBytes(chars, charIndex, charCount, bytes, byteIndex);
            for (int i = 0; i < charCount; i++)
            {
                int p = Polskie.IndexOf(chars[charIndex + i]);
                if (p >= 0)
                    bytes[byteIndex + i] = Kody[p];
            }
            return charCount;
        }

        public override int GetCharCount(byte[] bytes, int index, int count)
        {
            return count;
        }

        public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
        {
            cp437.GetChars(bytes, byteIndex, byteCount, chars, charIndex);
            for (int i = 0; i < byteCount; i++)
            {
                // Bytes not found in Kody keep the char that code page 437 gave them.
                int p = Array.IndexOf(Kody, bytes[byteIndex + i]);
                if (p >= 0)
                    chars[charIndex + i] = Polskie[p];
            }
            return byteCount;
        }

        public override int GetMaxByteCount(int charCount)
        {
            return charCount;
        }

        public override int GetMaxCharCount(int byteCount)
        {
            return byteCount;
        }
    }
}
