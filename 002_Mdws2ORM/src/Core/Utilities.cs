using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Mdws2ORM.Core
{
    /// <summary>
    /// Helpers for collections, IENS strings and FileMan dates.
    /// </summary>
    public static class Utilities
    {
        private static readonly Regex FMDate = new Regex(@"^(\d{3})(\d{2})(\d{2})(?:\.(\d{1,6}))?$");

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        /// <summary>A new array holding the items of the array and then the item.</summary>
        public static T[] Add<T>(this T[] array, T item)
        {
            var result = new T[array.Length + 1];
            array.CopyTo(result, 0);
            result[array.Length] = item;
            return result;
        }

        public static bool IsNullOrEmtpy<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }

        public static void ThrowIfNull<T>(this T value, string name) where T : class
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>The entry's own IEN, the first piece of its IENS: "12,5," gives "12".</summary>
        public static string GetIen(string iens)
        {
            return iens.Split(',')[0];
        }

        /// <summary>
        /// The IENS that gets an entry listed under iens: entry 3 listed under ",12," gives "3,12,",
        /// listed at the top level ("") gives "3,".
        /// </summary>
        public static string MakeGetIens(Entry entry, string iens)
        {
            return entry.Ien + "," + iens.TrimStart(',');
        }

        /// <summary>
        /// The IENS that lists the sub-entries of an entry listed under iens: entry 3 listed under
        /// ",12," gives ",3,12,".
        /// </summary>
        public static string MakeListIens(Entry entry, string iens)
        {
            return "," + MakeGetIens(entry, iens);
        }

        public static string MakeIens(string iens, Entry entry)
        {
            return MakeListIens(entry, iens);
        }

        /// <summary>
        /// Converts a FileMan date, YYYMMDD with an optional .HHMMSS (YYY is the year less 1700),
        /// to a date; empty gives null.
        /// </summary>
        /// <exception cref="FormatException">The value is no FileMan date.</exception>
        public static DateTime? FMDateToSDate(string fmDate)
        {
            if (string.IsNullOrEmpty(fmDate))
                return null;

            Match match = FMDate.Match(fmDate);
            if (!match.Success)
                throw new FormatException(string.Format("'{0}' is not a FileMan date.", fmDate));

            string time = match.Groups[4].Value.PadRight(6, '0');
            try
            {
                return new DateTime(
                    1700 + int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
                    int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
                    int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture),
                    int.Parse(time.Substring(0, 2), CultureInfo.InvariantCulture),
                    int.Parse(time.Substring(2, 2), CultureInfo.InvariantCulture),
                    int.Parse(time.Substring(4, 2), CultureInfo.InvariantCulture));
            }
            catch (ArgumentOutOfRangeException exp)
            {
                throw new FormatException(string.Format("'{0}' is not a FileMan date.", fmDate), exp);
            }
        }
    }
}
