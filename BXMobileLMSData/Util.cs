using System;
using System.Globalization;

namespace BXMobileLMSData
{
    /// <summary>
    /// Shared helpers of the data classes: the date that stands for "no date", and parsing of the
    /// numbers the user types.
    /// </summary>
    public static class Util
    {
        /// <summary>The date sent and stored for "no date"; dates up to year 1900 count as unset.</summary>
        public static readonly DateTime NULL_Date = new DateTime(1900, 1, 1);

        /// <summary>Number format of typed quantities: the separators and digits of the current culture.</summary>
        public static NumberFormatInfo NFI = CultureInfo.CurrentCulture.NumberFormat;

        public static bool IntTryParse(string text)
        {
            int value;
            return int.TryParse(text, out value);
        }

        public static bool DecimalParseable(string text)
        {
            decimal value;
            return decimal.TryParse(text, NumberStyles.Number, NFI, out value);
        }

        public static decimal DecimalParse(string text)
        {
            return decimal.Parse(text, NumberStyles.Number, NFI);
        }

        /// <summary>Puts the decimal separator of NFI in place of the other one ('.' or ','), so either key gives a decimal.</summary>
        public static string ReplaceDecimalSeparator(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string other = NFI.NumberDecimalSeparator == "," ? "." : ",";
            return text.Replace(other, NFI.NumberDecimalSeparator);
        }

        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
