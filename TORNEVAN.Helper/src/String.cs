/*
 * Converts entered text to numbers without throwing, and maps empty or unparsable input to zero.
 * ConvertToInt and ConvertToDouble strip every '-' first, so they never return a negative value.
 */
using System;
using System.Globalization;

namespace TORNEVAN.Helper
{
    public class String
    {
        public static decimal ConvertToDecimal(string o)
        {
            // A lone "-" becomes negative zero instead of failing; TryParse here uses the current
            // culture, unlike the two converters below.
            if (o == "-") o = "-0";
            if (string.IsNullOrEmpty(o)) o = "0";
            decimal result;

            if (decimal.TryParse(o, out result))
            {
                return result;
            }
            else
            {
                return 0;
            }
        }

        public static decimal ConvertToInt(string o)
        {
            if (string.IsNullOrEmpty(o)) o = "0";
            // "1..5" becomes "1.5", and "-3" becomes "3".
            o = o.Replace("..", ".").Replace("-", "");
            if (string.IsNullOrEmpty(o)) o = "0";

            decimal val;
            try
            {
                // Text with a fraction, e.g. "2.5", yields 0; "2.0" gives 2.
                decimal d = decimal.Parse(o, System.Globalization.CultureInfo.InvariantCulture);
                val = d == decimal.Truncate(d) ? decimal.Truncate(d) : 0;
            }
            catch (Exception)
            {
                // Unparsable text such as "abc" yields 0.
                val = int.Parse("0");
            }

            return val;
        }

        internal static double ConvertToDouble(string o)
        {
            if (string.IsNullOrEmpty(o)) o = "0";
            o = o.Replace("..", ".").Replace("-", "");
            if (string.IsNullOrEmpty(o)) o = "0";

            try
            {
                // The invariant culture makes '.' the decimal separator whatever the machine's
                // culture.
                return double.Parse(o, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return double.Parse("0");
            }
        }
    }
}
