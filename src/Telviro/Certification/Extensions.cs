/*
 * Adds array slicing and hex text of an RSA public key's modulus as extension methods.
 */
using System;
using System.Security.Cryptography;

namespace Telviro.Certification
{
    public static class Extensions
    {
        /// <summary>
        /// wycinek wybranej długości z tablicy
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            // Negative length fails here; index plus length past data's end makes Array.Copy
            // throw.
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// moduł klucza publicznego jako tekst szesnastkowy
        /// </summary>
        public static string PublicKeyString(this RSACryptoServiceProvider Key)
        {
            RSAParameters parameters = Key.ExportParameters(false);
            string hex = "";
            for (int i = 0; i < parameters.Modulus.Length; i++)
            {
                // Two uppercase digits per byte, so a 2048-bit modulus yields 512 characters.
                hex += parameters.Modulus[i].ToString("X2");
            }
            return hex;
        }
    }
}
