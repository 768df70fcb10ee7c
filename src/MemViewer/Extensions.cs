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

        /// <summary>
        /// The last second of the day, so that a range ending on that day holds the whole day.
        /// </summary>
        public static DateTime KoniecDnia(this DateTime data)
        {
            return data.Date.AddDays(1).AddSeconds(-1);
        }
    }
}
