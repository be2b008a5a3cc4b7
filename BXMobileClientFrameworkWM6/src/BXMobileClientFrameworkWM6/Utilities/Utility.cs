using System;
using System.Globalization;
using System.Collections.Generic;
using BxServiceCommon.Data;

namespace BXMobileClientFrameworkWM6.Utilities
{
    /// <summary>
    /// Helper class for global methods
    /// </summary>
    public class Utility
    {
        public static string TimeFormatString { get; private set; }
        public static string DateFormatString { get; private set; }

        public static NumberFormatInfo ValueFormatInfo { get; set; }
        private static NumberFormatInfo QuantityFormatInfo { get; set; }
        private static NumberFormatInfo MeasurementFormatInfo { get; set; }
        private static NumberFormatInfo PriceFormatInfo { get; set; }
        private static NumberFormatInfo PercentFormatInfo { get; set; }

        private static UoMAlignment SystemCurrencyAlignment { get; set; }
        private static string SystemCurrency { get; set; }

        public static string DecimalSeparator { get; private set; }
        public static string ThousandSeparator { get; private set; }
        public static string DateSeparator { get; private set; }
        public static string TimeSeparator { get; private set; }
        public static string AndroidNumericDigits { get; private set; }


        /// <summary>
        /// Must run before any formatting or parsing call, because every format info, separator and
        /// format string here stays null until then. Separators are set first because
        /// CreateNumberFormatInfo reads them.
        /// </summary>
        public static void Initialize(AdminInfo adminInfo)
        {
            DecimalSeparator = adminInfo.DecimalSeparator;
            ThousandSeparator = adminInfo.ThousandSeparator;
            DateSeparator = adminInfo.DateSeparator;
            TimeSeparator = adminInfo.TimeSeparator;

            TimeFormatString = adminInfo.TimeFromatString;
            DateFormatString = adminInfo.DateFormatString;

            // One format info per value kind, differing only in decimal digits, which set both
            // display padding and the rounding in RoundByValueType.
            ValueFormatInfo = CreateNumberFormatInfo(adminInfo.ValueDigits);
            QuantityFormatInfo = CreateNumberFormatInfo(adminInfo.QuantityDigits);
            MeasurementFormatInfo = CreateNumberFormatInfo(adminInfo.MeasurementDigits);
            PriceFormatInfo = CreateNumberFormatInfo(adminInfo.PriceDigits);
            PercentFormatInfo = CreateNumberFormatInfo(adminInfo.PercentDigits);

            // Characters a numeric input may contain: the ten digits plus the regional decimal and
            // thousand separators.
            AndroidNumericDigits = "0123456789" + DecimalSeparator + ThousandSeparator;

            SystemCurrency = adminInfo.SystemCurrency;
            // The server sends the position as a number and it is cast straight to UoMAlignment,
            // so its numbering must match the enum.
            SystemCurrencyAlignment = (UoMAlignment)adminInfo.SystemCurrencyPosition;
        }



        /// <summary>
        /// Reads DecimalSeparator and ThousandSeparator, so it must only be called after Initialize
        /// has assigned them. Groups of three are repeated explicitly, so 1234567 renders as
        /// "1,234,567" with "," as the separator.
        /// </summary>
        private static NumberFormatInfo CreateNumberFormatInfo(int decimalDigits)
        {
            return new NumberFormatInfo
                        {
                            NumberDecimalDigits = decimalDigits,
                            NumberDecimalSeparator = DecimalSeparator,
                            NumberGroupSeparator = ThousandSeparator,
                            NumberGroupSizes = new int[] { 3, 3, 3, 3, 3, 3, 3, 3, 3 }
                        };
        }


        /// <summary>
        /// Converts  an object value to UI formatted string 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToUIString(object value)
        {
            // Dispatch is by runtime type only; unknown types fall back to ToString, and numeric
            // types other than int and decimal get no regional formatting.
            if (value == null)
                return ""; 
            else if (value is string)
                return value.ToString();
            else if (value is int)
                return IntToUIString((int)value);
            else if (value is decimal)
                return DecimalToUIString((decimal)value);
            else if (value is System.DateTime)
                return DateToUIString((System.DateTime)value);
            else if (value is System.TimeSpan)
                return TimeToUIString((System.TimeSpan)value);
            else if (value is bool)
                return BooleanToUIString((bool)value);
            else if (value is System.Windows.Forms.Keys)
                return KeysToString((System.Windows.Forms.Keys)value);
            else
                return value.ToString();

        }


        /// <summary>
        /// Converts an object value to UI formatted string and a uom
        /// </summary>
        /// <param name="value">The object value to convert</param>
        /// <param name="valueType">The value type of the object</param>
        /// <param name="uomAlignment">The selected UoM aligment</param>
        /// <param name="uom">Name of the uom</param>
        /// <returns></returns>
        public static string ToUIString(object value, Types valueType, UoMAlignment uomAlignment, string uom)
        {
            // Defaults useDefaultUoMIfNeeded to true, so prices get the system currency and
            // percents a "%" suffix when no unit is given.
            return ToUIString(value, valueType, uomAlignment, uom, true);
        }



        /// <summary>
        /// Converts an object value to UI formatted string and a uom
        /// </summary>
        /// <param name="value">The object value to convert</param>
        /// <param name="valueType">The value type of the object</param>
        /// <param name="uomAlignment">The selected UoM aligment</param>
        /// <param name="uom">Name of the uom</param>
        /// <param name="useDefaultUoMIfNeeded"> If price is rendered as prefix and no specific uom has been selected, then default use system currency</param>
        /// <returns></returns>
        public static string ToUIString(object value, Types valueType, UoMAlignment uomAlignment, string uom, bool useDefaultUoMIfNeeded)
        {
            string result;
            // A null value renders as an empty string for every type, so no cast below sees null.
            if (value == null)
                result = "";
            else
                switch (valueType)
                {
                    case Types.String:
                    case Types.FileName:
                    case Types.Folder:
                        result = value.ToString();
                        break;
                    case Types.Date:
                        // The direct casts here need the value boxed as exactly DateTime, TimeSpan
                        // or bool; the numeric cases go through Convert and accept any convertible
                        // value.
                        result = DateToUIString((DateTime)value);
                        break;
                    case Types.Time:
                        result = TimeToUIString((TimeSpan)value);
                        break;
                    case Types.Value:
                    case Types.Measurement:
                    case Types.Quantity:
                    case Types.Percent:
                    case Types.Price:
                        result = DecimalToUIString(Convert.ToDecimal(value), valueType, uomAlignment, uom, useDefaultUoMIfNeeded);
                        break;
                    case Types.Integer:
                        result = IntToUIString(Convert.ToInt32(value), uomAlignment, uom);
                        break;
                    case Types.Double:
                        // Double is routed with valueType Double, so DoubleToUIString uses
                        // ValueFormatInfo for it.
                        result = DoubleToUIString(Convert.ToDouble(value), valueType, uomAlignment, uom, useDefaultUoMIfNeeded);
                        break;
                    case Types.Boolean:
                        result = BooleanToUIString((bool)value);
                        break;
                    default:
                        throw new Exception("Invalid Value type: " + valueType);
                }
            return result;

        }



        
        /// <summary>
        /// Handles keys containing flags (SHIFT, CTRL etc)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string KeysToString(System.Windows.Forms.Keys value)
        {
            string keyValue = "";

            // Modifier flags are subtracted after being named, so the remaining value is the bare
            // key for the switch. Example: Control|Enter gives "Ctrl+ Enter".
            if ((value & System.Windows.Forms.Keys.Shift) != 0)
            {
                keyValue += "Shift+ ";
                value -= System.Windows.Forms.Keys.Shift;
            }
            if ((value & System.Windows.Forms.Keys.Control) != 0)
            {
                keyValue += "Ctrl+ ";
                value -= System.Windows.Forms.Keys.Control;
            }
            if ((value & System.Windows.Forms.Keys.Alt) != 0)
            {
                keyValue += "Alt+ ";
                value -= System.Windows.Forms.Keys.Alt;
            }

            switch (value)
            {
                case System.Windows.Forms.Keys.Escape:
                    keyValue += "Esc";
                    break;
                case System.Windows.Forms.Keys.Enter:
                    keyValue += "Enter";
                    break;
                default:
                    keyValue += value.ToString();
                    break;
            }

            return keyValue;

        }


        /// <summary>
        /// Converts a boolean to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string BooleanToUIString(bool value)
        {
            return BooleanToUIString(value, "Y", "N");
        }


         /// <summary>
        /// Converts a boolean to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string BooleanToUIString(bool value, string yes, string no)
        {
            return (value ? yes : no);
        }


        /// <summary>
        /// Converts a time value to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TimeToUIString(System.TimeSpan value)
        {
            // A TimeSpan has no custom time formatting here, so it is added to today's date first.
            // A span of 24 hours or more rolls into the next day, and only its time of day shows.
            return (System.DateTime.Today + value).ToString(TimeFormatString);
        }

           
        /// <summary>
        /// Converts a datetime value to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DateToUIString(System.DateTime value)
        {
            return value.ToString(DateFormatString);
        }

        /// <summary>
        /// Converts a decimal to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DecimalToUIString(decimal value)
        {
            return DecimalToUIString(value, Types.Value);
        }


        /// <summary>
        /// Converts a decimal to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DecimalToUIString(decimal value, Types valueType)
        {
            // No unit and no default unit, so prices and percents come out as bare numbers.
            return DecimalToUIString(value, valueType, UoMAlignment.None, null, false);
        }




        /// <summary>
        /// Converts a decimal to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string DecimalToUIString(decimal value, Types valueType, UoMAlignment uomAlignment, string uom, bool useDefaultUoMIfNeeded)
        {
            switch (valueType)
            {
                case Types.Value:
                    return DecimalToUIString(value, ValueFormatInfo, uomAlignment, uom);
                case Types.Measurement:
                    return DecimalToUIString(value, MeasurementFormatInfo, uomAlignment, uom);
                case Types.Quantity:
                    return DecimalToUIString(value, QuantityFormatInfo, uomAlignment, uom);
                
                case Types.Percent:
                    // With defaults on, a percent always gets a "%" suffix, ignoring the alignment
                    // and unit passed in.
                    if (useDefaultUoMIfNeeded)
                        return DecimalToUIString(value, PercentFormatInfo, UoMAlignment.PostFix, "%");
                    else
                       return DecimalToUIString(value, PercentFormatInfo, uomAlignment, uom);
                case Types.Price:
                    // Alignment 0 is treated as "none chosen" and replaced by the system currency
                    // position. An empty unit is replaced by the system currency.
                    if (useDefaultUoMIfNeeded)
                        return DecimalToUIString(value, PriceFormatInfo, uomAlignment == 0 ? SystemCurrencyAlignment : uomAlignment, string.IsNullOrEmpty(uom) ? SystemCurrency : uom);
                    else
                        return DecimalToUIString(value, PriceFormatInfo, uomAlignment, uom);
                default:
                    throw new Exception("Invalid value type: " + valueType);
            }
        }


        /// <summary>
        /// Converts a decimal to UI value formatted string and uom
        /// </summary>
        /// <param name="value">The decimal number to convert</param>
        /// <param name="nfi">The number formatting info</param>
        /// <param name="uomAlignment"></param>
        /// <param name="uom"> The UoM name</param>
        /// <returns></returns>
        
        public static string DecimalToUIString(decimal value, NumberFormatInfo nfi, UoMAlignment uomAlignment, string uom)
        {
            //If decimal separator is not <space> in number formatting and result ends with decimaldigir minimum number of 0's 
            //and the possibel decimal separator
            string result = value.ToString("N",nfi);
            // The "N" format always pads to NumberDecimalDigits, so trailing zeros and then a
            // dangling separator are cut: with 2 digits, 12.50 becomes "12,50" then "12,5", and
            // 3.00 becomes "3". This check also matches when DecimalSeparator equals
            // ThousandSeparator, and only the first character of DecimalSeparator is trimmed.
            if (result.Contains(DecimalSeparator))
                result = result.TrimEnd('0').TrimEnd(Convert.ToChar(DecimalSeparator));
                
            // The unit is attached only when both a unit and a real alignment are given; otherwise
            // the bare number is returned.
            if (!string.IsNullOrEmpty(uom) && uomAlignment != UoMAlignment.None)
            {
                switch (uomAlignment)
                {
                    case UoMAlignment.Prefix:
                        return uom + result;
                    case UoMAlignment.PrefixWithSpace:
                        return uom + " " + result;
                    case UoMAlignment.PostFix:
                        return result + uom;
                    case UoMAlignment.PostFixWithSpace:
                        return result + " " + uom;
                    default:
                        throw new Exception("Invalid alignment value: " + uomAlignment);
                }
            }
            else
                return result;

        }


        /// <summary>
        /// Same routing as the decimal version, but Types.Double is also accepted and uses
        /// ValueFormatInfo.
        /// </summary>
        public static string DoubleToUIString(double value, Types valueType, UoMAlignment uomAlignment, string uom, bool useDefaultUoMIfNeeded)
        {
            switch (valueType)
            {
                case Types.Value:
                case Types.Double:
                    return DoubleToUIString(value, ValueFormatInfo, uomAlignment, uom);
                case Types.Measurement:
                    return DoubleToUIString(value, MeasurementFormatInfo, uomAlignment, uom);
                case Types.Quantity:
                    return DoubleToUIString(value, QuantityFormatInfo, uomAlignment, uom);
                
                case Types.Percent:
                    if (useDefaultUoMIfNeeded)
                        return DoubleToUIString(value, PercentFormatInfo, UoMAlignment.PostFix, "%");
                    else
                       return DoubleToUIString(value, PercentFormatInfo, uomAlignment, uom);
                case Types.Price:
                    if (useDefaultUoMIfNeeded)
                        return DoubleToUIString(value, PriceFormatInfo, uomAlignment == 0 ? SystemCurrencyAlignment : uomAlignment, string.IsNullOrEmpty(uom) ? SystemCurrency : uom);
                    else
                        return DoubleToUIString(value, PriceFormatInfo, uomAlignment, uom);
                default:
                    throw new Exception("Invalid value type: " + valueType);
            }
        }

        /// <summary>
        /// The "G" format ignores NumberDecimalDigits and group separators, so doubles show full
        /// precision without thousand grouping. The trim still removes trailing zeros when the
        /// decimal separator appears.
        /// </summary>
        public static string DoubleToUIString(double value, NumberFormatInfo nfi, UoMAlignment uomAlignment, string uom)
        {
            //If decimal separator is not <space> in number formatting and result ends with decimaldigir minimum number of 0's 
            //and the possibel decimal separator
            string result = value.ToString("G", nfi);
            if (result.Contains(nfi.NumberDecimalSeparator))
                result = result.TrimEnd('0').TrimEnd(Convert.ToChar(nfi.NumberDecimalSeparator));

            if (!string.IsNullOrEmpty(uom) && uomAlignment != UoMAlignment.None)
            {
                switch (uomAlignment)
                {
                    case UoMAlignment.Prefix:
                        return uom + result;
                    case UoMAlignment.PrefixWithSpace:
                        return uom + " " + result;
                    case UoMAlignment.PostFix:
                        return result + uom;
                    case UoMAlignment.PostFixWithSpace:
                        return result + " " + uom;
                    default:
                        throw new Exception("Invalid alignment value: " + uomAlignment);
                }
            }
            else
                return result;

        }

        /// <summary>
        /// Converts a integer to UI formatted string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string IntToUIString(int value)
        {
            return IntToUIString(value, UoMAlignment.None, null);
        }


        /// <summary>
        /// Converts a integer to UI formatted string and uom
        /// </summary>
        /// <param name="value">The integer to convert</param>
        /// <param name="uomAlignment"></param>
        /// <param name="uom"> The UoM name</param>
        /// <returns></returns>
        public static string IntToUIString(int value, UoMAlignment uomAlignment, string uom)
        {
            // "N0" gives thousand grouping with no decimals, for example 1234567 becomes
            // "1,234,567" when "," is the thousand separator.
            string result = value.ToString("N0", ValueFormatInfo);
            if (!string.IsNullOrEmpty(uom) && uomAlignment != UoMAlignment.None)
            {
                switch (uomAlignment)
                {
                    case UoMAlignment.Prefix:
                        return uom + result;
                    case UoMAlignment.PrefixWithSpace:
                        return uom + " " + result;
                    case UoMAlignment.PostFix:
                        return result + uom;
                    case UoMAlignment.PostFixWithSpace:
                        return result + " " + uom;
                    default:
                        throw new Exception("Invalid alignment value: " + uomAlignment);
                }
            }
            else
                return result;

        }


        /// <summary>
        /// Returns GridView.HorizontalAligment for given value type
        /// </summary>
        /// <param name="valueType"></param>
        /// <returns></returns>
        public static System.Windows.Forms.HorizontalAlignment GetHorizontalAlignmentForType(Types valueType)
        {
            // Text-like types are left aligned and every other type, numbers and dates included,
            // is right aligned.
            switch (valueType)
            {
                case Types.String:
                case Types.FileName:
                case Types.Folder:
                    return System.Windows.Forms.HorizontalAlignment.Left;
                default:
                    return System.Windows.Forms.HorizontalAlignment.Right;
            }
        }

        
        /// <summary>
        /// Parses decimal from formatted number string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static decimal ParseDecimal(string text)
        {
            // Uses ValueFormatInfo whatever the kind of value, so the regional separators and
            // thousand grouping are accepted. Invalid text throws.
            return System.Decimal.Parse(text,NumberStyles.Number ,ValueFormatInfo);
        }


        /// <summary>
        /// Checks if text given is parseable to decimal by ValueFormatInfo
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool DecimalParseable(string text, Types valueType,string uom, UoMAlignment uomAlignment, out decimal? value)
        {

            //Trim and capitalize
            text = text.Trim().ToUpper();
            // Input is upper-cased so the unit can be matched without regard to case; unit removal
            // compares against uom.ToUpper.
            value = null;

            //To ease parsing handle Percent and Price types
            if (valueType == Types.Percent)
            {
                // Percent and default-price input is parsed with the same unit rules as their
                // display, so text echoed back from ToUIString parses again.
                uom = "%";
                uomAlignment = UoMAlignment.PostFix;
            }
            else if (valueType == Types.Price && string.IsNullOrEmpty(uom))
            {
                uom = SystemCurrency;
                uomAlignment = SystemCurrencyAlignment;
            }

            // A null unit becomes empty, and the empty string matches both EndsWith and
            // StartsWith, so removal cuts nothing.
            if (uom == null) uom = "";

            //Leave uom out
            if ((uomAlignment == UoMAlignment.PostFix || uomAlignment == UoMAlignment.PostFixWithSpace) && text.EndsWith(uom.ToUpper()))
            {
                text = text.Substring(0, text.Length - uom.Length).Trim();
            }

            if ((uomAlignment == UoMAlignment.Prefix || uomAlignment == UoMAlignment.PrefixWithSpace) && text.StartsWith(uom.ToUpper()))
            {
                text = text.Substring(uom.Length).Trim();

            }

            //Allow null
            if (string.IsNullOrEmpty(text))
                return true;

            try
            {
                // Parsed with the value separators, then rounded to the type's digits. Example:
                // with 2 price digits, "1,005" read as 1.005 becomes 1 under Math.Round's banker's
                // rounding, and 1.015 becomes 1.02.
                value = RoundByValueType(decimal.Parse(text, NumberStyles.Number,ValueFormatInfo),valueType);
                return true;
            }
            catch
            {
                return false;
            }

        }
    
     
        /// <summary>
        /// Rounds value to decimal digits
        /// </summary>
        /// <param name="val"></param>
        /// <param name="valueType"></param>
        /// <returns></returns>
        private static decimal RoundByValueType(decimal val, Types valueType)
        {
            switch (valueType)
            {
                case Types.Value:
                    return Math.Round(val, ValueFormatInfo.NumberDecimalDigits);
                case Types.Measurement:
                    return Math.Round(val, MeasurementFormatInfo.NumberDecimalDigits);
                case Types.Quantity:
                    return Math.Round(val, QuantityFormatInfo.NumberDecimalDigits);
                case Types.Percent:
                    return Math.Round(val, PercentFormatInfo.NumberDecimalDigits);
                case Types.Price:
                    return Math.Round(val, PriceFormatInfo.NumberDecimalDigits);
                //Integer has no decimal places -> round to 0
                case Types.Integer:
                    // Math.Round without digits rounds to even, so 2.5 becomes 2.
                    return Math.Round(val);
                default:
                    throw new Exception("Invalid value type: " + valueType);
            }
           
        }
    
    
        /// <summary>
        /// Checks if given string is parseable to int
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool IntegerParseable(string text,string uom, UoMAlignment uomAlignment, out int? value)
        {
            //Trim and capitalize
            text = text.Trim().ToUpper();

            //Leave uom out
            if ((uomAlignment == UoMAlignment.PostFix || uomAlignment == UoMAlignment.PostFixWithSpace) && text.EndsWith(uom.ToUpper()))
            {
                text = text.Substring(0, text.Length - uom.Length).Trim();
            }

            if ((uomAlignment == UoMAlignment.Prefix || uomAlignment == UoMAlignment.PrefixWithSpace) && text.StartsWith(uom.ToUpper()))
            {
                text = text.Substring(uom.Length).Trim();

            }

            value = null;

            //Allow null
            if (string.IsNullOrEmpty(text))
                return true;

            //Remove any thousand separators eg. 1.000.000
            text = text.Replace(ThousandSeparator,"");
            

            try
            {                 
                value = int.Parse(text);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Check if text given is parseable to date
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool DateParseable(string text, out System.DateTime? value)
        {
            //Trim
            text = text.Trim();
            value = null;

            //Allow null
            if (string.IsNullOrEmpty(text))
                return true;

            try   
            {

                //Relative date values
                if (text.StartsWith("+"))
                {
                    value = ParseRelativeDate(text, false, 1);
                    return true;
                }
                if (text.StartsWith("-"))
                {
                    value = ParseRelativeDate(text, false, -1);
                    return true;
                }

                //Relative month values
                if (text.StartsWith("*"))
                {
                    value = ParseRelativeDate(text, true, 1);
                    return true;
                }
                if (text.StartsWith("/"))
                {
                    value = ParseRelativeDate(text, true, -1);
                    return true;
                }


                // Only the first character of DateSeparator is used to split.
                string[] splitDate = text.Split(DateSeparator[0]);
                List<int> dates = new List<int>();

                foreach (string datePart in splitDate)
                {
                   
                    //Limit value list items to 3 (day, month and year)
                    if (dates.Count < 3)
                    {

                        string numStr = datePart.Trim();

                        //Resolve monthnames 
                        numStr = ResolveMonthNames(numStr);
                        


                        bool parsable = true;
                        try
                        {
                            int.Parse(numStr);
                        }
                        catch
                        {
                            parsable = false;
                        }

                        //Interpret zero values the same as if no value set
                        //Required to parse strings like "100398*"
                        if (numStr == "" || !parsable)
                            dates.Add(0);
                        else
                            dates.Add(int.Parse(numStr));
                        
                    }
                
                }


                //User has not entered date separators at all, but just day 
                if (dates.Count == 1)
                {
                    // With one part, a nonzero value is a day in the current month; 0 means today.
                    if (dates[0] == 0)
                        value = System.DateTime.Today;
                    else
                        value = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, dates[0]);
                   
                    return true;
                }
                //User has not entered date separator -> day and month, guess based on system format
                else if (dates.Count == 2)
                {
                    //Default MMdd
                    int M = dates[0];
                    int D = dates[1];


                    // The default is month first; the order is swapped when the format string has
                    // D before M. Example: "dd.MM.yyyy" with "5.3" gives March 5.
                    if (DateFormatString.ToUpper().IndexOf("M") > DateFormatString.ToUpper().IndexOf("D"))
                    {
                        M = dates[1];
                        D = dates[0];
                    }

                    // Out-of-range day or month throws in the constructor, and the outer catch
                    // turns that into false.
                    value = new System.DateTime(System.DateTime.Today.Year, M, D);
                    return true;
                }
                //Otherwise use system format amu pick to date parts accordingly 
                else
                {
                    
                    string dformat = DateFormatString.ToUpper();

                    // Sorting the positions of D, M and Y gives their order in the format, which
                    // is then used to index the entered parts. The format must contain all three
                    // letters, or a duplicate -1 key throws.
                    SortedList<int, string> formatParts = new SortedList<int, string>();
                    formatParts.Add(dformat.IndexOf("D"), "D");
                    formatParts.Add(dformat.IndexOf("M"), "M");
                    formatParts.Add(dformat.IndexOf("Y"), "Y");

                    int Y = dates[formatParts.Values.IndexOf("Y")];
                    int M = dates[formatParts.Values.IndexOf("M")];
                    int D = dates[formatParts.Values.IndexOf("D")];

                    //Handle 2 and 4 position years
                    if (Y < 100) Y += System.DateTime.Today.Year / 100 * 100;


                    value = new System.DateTime(Y, M, D);
                    return true;
                }

           
            }
            catch
            {
                return false;
            }
        }

        
        /// <summary>
        /// Matches only the first three letters, without regard to case, so "September" and "sept"
        /// both give "9". Other text is returned unchanged.
        /// </summary>
        private static string ResolveMonthNames(string text)
        {
            //Just get first 3 characters, supports also full names 
            //like January, February, etc
            if (text.StartsWith("Jan", StringComparison.InvariantCultureIgnoreCase))
                return "1";
            else if (text.StartsWith("Feb", StringComparison.InvariantCultureIgnoreCase))
                return "2"; 
            else if (text.StartsWith("Mar", StringComparison.InvariantCultureIgnoreCase))
                return "3"; 
            else if (text.StartsWith("Apr", StringComparison.InvariantCultureIgnoreCase))
                return "4"; 
            else if (text.StartsWith("May", StringComparison.InvariantCultureIgnoreCase))
                return "5"; 
            else if (text.StartsWith("Jun", StringComparison.InvariantCultureIgnoreCase))
                return "6"; 
            else if (text.StartsWith("Jul", StringComparison.InvariantCultureIgnoreCase))
                return "7"; 
            else if (text.StartsWith("Aug", StringComparison.InvariantCultureIgnoreCase))
                return "8"; 
            else if (text.StartsWith("Sep", StringComparison.InvariantCultureIgnoreCase))
                return "9"; 
            else if (text.StartsWith("Oct", StringComparison.InvariantCultureIgnoreCase))
                return "10"; 
            else if (text.StartsWith("Nov", StringComparison.InvariantCultureIgnoreCase))
                return "11";
            else if (text.StartsWith("Dec", StringComparison.InvariantCultureIgnoreCase))
                return "12";
            else
                return text;
        
        }

     
        /// <summary>
        /// Parses relative to string to DateTime
        /// </summary>
        /// <param name="text"></param>
        /// <param name="isMonth">If true, positions are calculated by month otherwise by day</param>
        /// <param name="d"></param>
        /// <returns></returns>
        private static System.DateTime? ParseRelativeDate(string text, bool isMonth, int d)
        {
            // Drops the sign character; the caller's d argument carries the direction.
            text = text.Substring(1).Trim();

            if (text == "")
                return System.DateTime.Today;
            else
            {
                try
                {
                    if (isMonth)
                        return System.DateTime.Today.AddMonths(d * int.Parse(text));
                    else
                        return System.DateTime.Today.AddDays(d * int.Parse(text));
                }
                catch
                {
                    throw;
                }
            }
        }


        public static bool TimeParseable(string text, out System.TimeSpan? value)
        {
            
            //Trim and capitalize
            text = text.Trim().ToUpper();
            value = null;

            //Allow null
            if (string.IsNullOrEmpty(text))
                return true;

            try
            {
                int hour = 0;
                int minute = 0;

                try
                {
                    //Check once first for "military" time format like 1045
                    int time = int.Parse(text);
                    hour = time / 100;
                    minute = time % 100;

                }
                catch
                {

                    bool isAMPM = false;
                    bool isPM = false;

                    //Check for AM/PM designators
                    string DesignatorAM = CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator.ToUpper();
                    string DesignatorPM = CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator.ToUpper();


                    if (!string.IsNullOrEmpty(DesignatorAM) && !string.IsNullOrEmpty(DesignatorPM) && (text.EndsWith(DesignatorAM) || text.EndsWith(DesignatorPM)))
                    {
                        isAMPM = true;

                        //If not AM the must be PM
                        if (text.EndsWith(DesignatorPM))
                            isPM = true;

                        //Remove AM or PM
                        text = text.Replace(DesignatorAM,"")
                                   .Replace(DesignatorPM,"").Trim();


                    }

                    // Only the first character of TimeSeparator is used, and text without a
                    // separator throws on the minute part, which gives false.
                    string[] splitDate = text.Split(TimeSeparator[0]);
                    hour = int.Parse(splitDate[0]);


                    //Handle 12:00 anomality
                    if (isAMPM)
                    {
                        //Hour must be between 1-12
                        if (hour < 1 || hour > 12)
                            return false;

                        //Handle 12:00 AM -> 00:00
                        if (hour == 12)
                            hour = 0;

                        //Late than noon
                        if (isPM)
                            hour += 12;
                    }


                    minute = int.Parse(splitDate[1]);
 
                }

                //Check parameter values
                if (hour < 0 || hour > 23)
                    return false;
                if (minute < 0 || minute > 59)
                    return false;


                value = new TimeSpan(hour, minute, 0);
                return true;
            }
            catch
            {
                return false;
            }
        }







        //Convert and parse methods for invariant formatted strings. 
        //Used for example when serializing UnboundValue object.

        #region InvariantStrings


        /// <summary>
        /// Converts a value to string invariant format
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToInvariantString(object value)
        {
            // Null stays null, so the matching From... parsers see an empty or null input and
            // return null.
            if (value == null)
                return null;
            else if (value is string)
                return value.ToString();
            else if (value is bool)
                return ((bool)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else if (value is int)
                return ((int)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            else if (value is decimal)
                return ((decimal)value).ToString(System.Globalization.CultureInfo.InvariantCulture);

            else if (value is System.DateTime)
                return ((System.DateTime)value).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            else if (value is System.TimeSpan)
                return ((System.TimeSpan)value).Hours.ToString(System.Globalization.CultureInfo.InvariantCulture) 
                        + ":" + ((System.TimeSpan)value).Minutes.ToString(System.Globalization.CultureInfo.InvariantCulture)
                        + ":" + ((System.TimeSpan)value).Seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
            else
                throw new Exception("Invalid data type to convert: " + value.GetType());

        }


   
        /// <summary>
        /// Parses a boolean value from invariant format string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool? BoolFromInvariantString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            else
                return System.Convert.ToBoolean(value);
        }



        /// <summary>
        /// Parses an integer value from invariant format string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int? IntFromInvariantString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            else
                return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);

        }

      


        /// <summary>
        /// Parses a decimal value from invariant format string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal? DecimalFromInvariantString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            else
                return System.Convert.ToDecimal(value,CultureInfo.InvariantCulture);

        }



        /// <summary>
        /// Parses a date value from invariant format string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static DateTime? DateTimeFromInvariantString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            else
            {
                //Store is as eg. 2011-11-12, format accordingly
                string[] splitDatetime = value.Split('-');
                // Expects exactly year, month and day parts; fewer parts throw an index error.
                return new DateTime((int)IntFromInvariantString(splitDatetime[0]),(int)IntFromInvariantString(splitDatetime[1]),(int)IntFromInvariantString(splitDatetime[2]));
            }
        }


 
        /// <summary>
        /// Parses a time span value from invariant format string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static TimeSpan? TimeSpanFromInvariantString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            else
            {
                string[] splitVal = value.Split(':');
                return new TimeSpan((int)Utility.IntFromInvariantString(splitVal[0]), (int)Utility.IntFromInvariantString(splitVal[1]), (int)Utility.IntFromInvariantString(splitVal[2]));
            }
        }
   

        #endregion



    }
}
