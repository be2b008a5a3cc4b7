/*
 * Checks typed purchase-order and folio number text. The `*_IsValid` methods return false, or
 * `Int32.MinValue` for the folio methods, when the text does not parse. `CheckFolioNumbering` then
 * checks that the folio range is consistent.
 */
using System;

using BXMobileClientFramework;

namespace MelneTor.Events
{
    public static class FieldValidation
    {
        /// <summary>
        /// True only for a positive integer whose trimmed text has at most five characters: "00042"
        /// passes, while "-3" and "123456" fail.
        /// </summary>
        public static bool POINumber_IsValid(string text)
        {
            try
            {
                Int32 result = Int32.Parse(text);
                return (text.Length == 0 || (text.Trim().Length <= 5 && result > 0));
            }
            catch { 
                return false;
            }
        }

        /// <summary>
        /// Returns the parsed number, or `Int32.MinValue` when parsing fails, the trimmed text
        /// exceeds eight characters, or the value is not positive.
        /// </summary>
        public static int FolioNumberTo_IsValid(string text)
        {
            try
            {
                Int32 result = Int32.Parse(text);
                return (text.Length == 0 || (text.Trim().Length <= 8 && result > 0)) ? result : Int32.MinValue;
            }
            catch { return Int32.MinValue; }
        }

        public static int FolioNumberFrom_IsValid(string text)
        {
            try
            {
                Int32 result = Int32.Parse(text);
                return (text.Length == 0 || (text.Trim().Length <= 8 && result > 0)) ? result : Int32.MinValue;
            }
            catch { return Int32.MinValue;}
        }

        public static FolioNumberingError CheckFolioNumbering(string POI, int FolioNumberFrom, int FolioNumberTo)
        {
            // Checks run in order and the first failure wins: `POI`, then a missing From, then a
            // missing To, then a reversed range. For example, From 10 and To 5 gives
            // `FolioNumberTo`. Both values at or below zero, including the `Int32.MinValue`
            // sentinel, give `NoError`.
            if (String.IsNullOrEmpty(POI))
                return FolioNumberingError.POI;

            if ((FolioNumberFrom <= 0) && (FolioNumberTo > 0))
                return FolioNumberingError.FolioNumberFrom;

            if ((FolioNumberTo <= 0) && (FolioNumberFrom > 0))
                return FolioNumberingError.FolioNumberTo;

            if ((FolioNumberTo > 0) && (FolioNumberTo < FolioNumberFrom))
                return FolioNumberingError.FolioNumberTo;

            return FolioNumberingError.NoError;
        }
    }
}
