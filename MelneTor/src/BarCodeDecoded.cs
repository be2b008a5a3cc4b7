using System;
using System.Collections.Generic;
using System.Globalization;
using BXMobileLMSData.Enums;

namespace MelneTor
{
    /// <summary>
    /// The parts of a scanned barcode, filled by EventsBase.DecodeBarCode: the code without its
    /// affixes, its type, and the GS1-128 fields found in it.
    /// </summary>
    public class BarCodeDecoded
    {
        /// <summary>
        /// One GS1 application identifier: its code and the length of its data, which is the
        /// maximum length when the length is variable.
        /// </summary>
        public class ApplicationIdentifier
        {
            public string Code { get; set; }
            public int DataLength { get; set; }
            public bool IsDataLengthVariable { get; set; }
        }

        /// <summary>
        /// The identifiers understood, in the order the decoder tries them.
        /// </summary>
        public static List<ApplicationIdentifier> ApplicationIdentifiers = new List<ApplicationIdentifier>()
        {
            new ApplicationIdentifier { Code = "01", DataLength = 14 },                                 // GTIN
            new ApplicationIdentifier { Code = "02", DataLength = 14 },                                 // GTIN of contained items
            new ApplicationIdentifier { Code = "10", DataLength = 20, IsDataLengthVariable = true },    // batch number
            new ApplicationIdentifier { Code = "11", DataLength = 6 },                                  // production date
            new ApplicationIdentifier { Code = "15", DataLength = 6 },                                  // best before date
            new ApplicationIdentifier { Code = "17", DataLength = 6 },                                  // expiry date
            new ApplicationIdentifier { Code = "21", DataLength = 20, IsDataLengthVariable = true },    // serial number
            new ApplicationIdentifier { Code = "241", DataLength = 30, IsDataLengthVariable = true },   // customer part number
            new ApplicationIdentifier { Code = "30", DataLength = 8, IsDataLengthVariable = true },     // count of items
            new ApplicationIdentifier { Code = "37", DataLength = 8, IsDataLengthVariable = true },     // count of contained items
        };

        /// <summary>
        /// Culture whose calendar reads the two-digit years of GS1 dates (TwoDigitYearMax).
        /// </summary>
        public static CultureInfo CultureInfoForBarcode { get; set; }

        private NumberFormatInfo myNumberFormat;

        public BarCodeDecoded(NumberFormatInfo numberFormat)
        {
            myNumberFormat = numberFormat ?? NumberFormatInfo.InvariantInfo;
            ItemCodes = new List<string>();
        }

        public VVBarCodeType.VVBarCodeTypeEnum Type { get; set; }
        public string Value { get; set; }
        public string OldItemCode { get; set; }
        public List<string> ItemCodes { get; set; }
        public string BatchNumber { get; set; }
        public string SerialNumber { get; set; }
        public decimal Quantity { get; set; }
        public DateTime ExpiryDate { get; set; }
        public DateTime ProductionDate { get; set; }
        public int NumberOfGS1Fields { get; set; }

        /// <summary>
        /// Stores the item codes found for an item identifier (01, 02, 241).
        /// </summary>
        public bool AddValue(string aiCode, List<string> itemCodes)
        {
            if (aiCode != "01" && aiCode != "02" && aiCode != "241")
            {
                return false;
            }
            ItemCodes = itemCodes;
            NumberOfGS1Fields++;
            return true;
        }

        /// <summary>
        /// Stores the value of any other identifier; false for an identifier not supported.
        /// </summary>
        public bool AddValue(string aiCode, string value)
        {
            switch (aiCode)
            {
                case "10":
                    BatchNumber = value;
                    break;
                case "21":
                    SerialNumber = value;
                    break;
                case "11":
                    ProductionDate = ParseDate(value);
                    break;
                case "15":
                case "17":
                    ExpiryDate = ParseDate(value);
                    break;
                case "30":
                case "37":
                    Quantity = decimal.Parse(value, myNumberFormat);
                    break;
                default:
                    return false;
            }
            NumberOfGS1Fields++;
            return true;
        }

        /// <summary>
        /// GS1 dates are YYMMDD; day 00 stands for the last day of the month.
        /// </summary>
        private static DateTime ParseDate(string value)
        {
            CultureInfo culture = CultureInfoForBarcode ?? CultureInfo.InvariantCulture;
            if (value.EndsWith("00"))
            {
                DateTime firstDay = DateTime.ParseExact(value.Substring(0, 4) + "01", "yyMMdd", culture);
                return firstDay.AddMonths(1).AddDays(-1);
            }
            return DateTime.ParseExact(value, "yyMMdd", culture);
        }
    }
}
