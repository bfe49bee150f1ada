/*
 * Converts DateTime values to and from the round-trip "O" text form; Parse uses RoundtripKind so
 * the Kind survives, and throws on any other format.
 */
using System;
using System.Globalization;

namespace Assets.utils {
    public static class DateTimeUtils {

        const string FMT = "O";

        public static string Stringify(DateTime datetime) {
            return datetime.ToString(FMT);
        }

        public static DateTime Parse(string str) {
            return DateTime.ParseExact(str, FMT, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
