namespace Helper
{
    #region Using Directives

    using System;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Members that REB's engine and its input boxes call.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// The characteristic cylinder strength fck of a concrete class written as "C30/37" (30);
        /// 0 when the text holds no class.
        /// </summary>
        public static double GetCylindricalResistanceFccyl(string strengthClass)
        {
            double fck;
            string cylinder = (strengthClass ?? "").TrimStart('C', 'c').Split('/')[0];
            return double.TryParse(cylinder, NumberStyles.Float, CultureInfo.InvariantCulture, out fck) ? fck : 0;
        }

        public static double DegreeToRadian(double angle)
        {
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// The number in text written with either decimal mark, as the current culture writes it,
        /// so that double.Parse reads it back; "0" when the text holds no number.
        /// </summary>
        public static string parseNumber(string text)
        {
            double value;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string normalized = text.Trim().Replace(",", separator).Replace(".", separator);
            return double.TryParse(normalized, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value.ToString(CultureInfo.CurrentCulture) : "0";
        }

        /// <summary>
        /// True when text is a number in the current culture.
        /// </summary>
        public static bool validNumber(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
