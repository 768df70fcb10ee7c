using System;

namespace MemViewer
{
    public static class Extensions
    {
        /// <summary>
        /// Copies length items starting at index. Throws if that range runs past data.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }
    }
}
