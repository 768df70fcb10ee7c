// Stand-in for DamienG.Security.Cryptography.Crc32, an outside CRC-32 class that no package
// registry serves. Only the members MemViewer calls: the two constructors and ComputeHash
// (inherited from HashAlgorithm). The hash is the big-endian bytes of the inverted register.
using System.Security.Cryptography;

namespace DamienG.Security.Cryptography
{
    public sealed class Crc32 : HashAlgorithm
    {
        public const uint DefaultPolynomial = 0xEDB88320;
        public const uint DefaultSeed = 0xFFFFFFFF;

        private readonly uint[] table = new uint[256];
        private readonly uint seed;
        private uint hash;

        public Crc32() : this(DefaultPolynomial, DefaultSeed)
        {
        }

        public Crc32(uint polynomial, uint seed)
        {
            for (uint i = 0; i < 256; i++)
            {
                uint entry = i;
                for (int j = 0; j < 8; j++)
                    entry = (entry & 1) == 1 ? (entry >> 1) ^ polynomial : entry >> 1;
                table[i] = entry;
            }
            this.seed = seed;
            Initialize();
        }

        public override int HashSize => 32;

        public override void Initialize()
        {
            hash = seed;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            for (int i = ibStart; i < ibStart + cbSize; i++)
                hash = (hash >> 8) ^ table[array[i] ^ hash & 0xff];
        }

        protected override byte[] HashFinal()
        {
            uint crc = ~hash;
            return new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }
    }
}
