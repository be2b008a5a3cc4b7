/*
 * Checks the framework's parsing and translation helpers, which take their separators, formats and
 * digit counts from the AdminInfo given to Utility.Initialize. The static constructor sets these
 * once for every test in the class, with ',' as the decimal separator, '.' as the thousands
 * separator and three quantity digits.
 */
using System;
using BxServiceCommon.Data;
using BXMobileClientFrameworkWM6.Utilities;
using Xunit;

namespace Warehouse.Tests
{
    public class FrameworkTests
    {
        static FrameworkTests()
        {
            Utility.Initialize(new AdminInfo
            {
                DecimalSeparator = ",", ThousandSeparator = ".", DateSeparator = ".", TimeSeparator = ":",
                DateFormatString = "dd.MM.yyyy", TimeFromatString = "HH:mm",
                ValueDigits = 2, QuantityDigits = 3, MeasurementDigits = 2, PercentDigits = 2, PriceDigits = 2,
                SystemCurrency = "EUR"
            });
            // The translator reads its texts through the type VelmeDor.L, in en-US.
            Translator.InitializeTranslatorEngine(typeof(VelmeDor.L), "en-US");
        }

        [Fact]
        public void DatesAreReadRelativeToTodayOrAsADayOfThisMonth()
        {
            DateTime? value;

            Assert.True(Utility.DateParseable("+3", out value));
            Assert.Equal(DateTime.Today.AddDays(3), value);
            // A leading '/' counts months back, so '/2' is two months before today.
            Assert.True(Utility.DateParseable("/2", out value));
            Assert.Equal(DateTime.Today.AddMonths(-2), value);
            // A bare number is taken as a day of the current month.
            Assert.True(Utility.DateParseable("15", out value));
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15), value);
            // An empty entry is accepted and gives no date.
            Assert.True(Utility.DateParseable("", out value));
            Assert.Null(value);
        }

        [Fact]
        public void QuantitiesDropTheirUnitAndRoundToTheQuantityDigits()
        {
            decimal? value;

            Assert.True(Utility.DecimalParseable("1.234,56789 kg", Types.Quantity, "KG", UoMAlignment.PostFixWithSpace, out value));
            // '.' is read as thousands and ',' as decimal, so 1234.56789 is rounded to the three
            // quantity digits, giving 1234.568; the lowercase kg passes for KG.
            Assert.Equal(1234.568m, value);
            // Trailing text other than the unit makes the parse fail.
            Assert.False(Utility.DecimalParseable("12x", Types.Quantity, "KG", UoMAlignment.PostFixWithSpace, out value));
        }

        [Fact]
        public void TranslatorFillsPlaceholdersAndBracketsUnknownKeys()
        {
            Assert.Equal("Bar code 590 does not exist for item A1", Translator.GetTranslatedText("BarCodeNotExistForItem", "590", "A1"));
            // A bracketed key is looked up as well and gives its text, while a key with no text
            // comes back wrapped in brackets.
            Assert.Equal("Item", Translator.GetTranslatedText("[item short]"));
            Assert.Equal("[No such key]", Translator.GetTranslatedText("No such key"));
        }
    }
}
