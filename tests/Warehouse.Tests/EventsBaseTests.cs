using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor;
using MelneTor.Events;
using Newtonsoft.Json;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// Scans into the item field of the main menu's stock query screen, which decodes them with
    /// EventsBase.DecodeBarCode under the Configuration the service sends.
    /// </summary>
    public class EventsBaseTests : IDisposable
    {
        /// <summary>
        /// ASCII group separator; it ends a variable-length GS1 field when no GS1128Separator is
        /// configured.
        /// </summary>
        private const string GS = "\u001d";
        private readonly ProgramHarness myProgram = new ProgramHarness(startStandIn: false);
        private readonly Loopback myService;

        public EventsBaseTests()
        {
            List<Item> items = new List<Item>
            {
                new Item { ItemCode = "A100", ItemName = "Bolt", BarCodes = new List<BarCode> { new BarCode { BarCodeCode = "5990001" } } },
                new Item { ItemCode = "G1", ItemName = "Glue", BarCodes = new List<BarCode> { new BarCode { BarCodeCode = "05990000000017" } } },
            };
            myService = new Loopback(myProgram.Port);
            // The item lookup posts a JSON list of codes. An item matches by its item code or by
            // any of its bar codes, so both A100 and 5990001 find the bolt.
            myService.Routes["POST /bxmobilelmsitems/?"] = body =>
            {
                List<string> codes = JsonConvert.DeserializeObject<List<string>>(body);
                return items.Where(i => codes.Contains(i.ItemCode) || i.BarCodes.Any(b => codes.Contains(b.BarCodeCode))).ToList();
            };
            Assert.True(myProgram.Start());
            myProgram.WaitFor("LoginScreen");
            // Opens the stock query straight from its menu handler on the UI thread, without
            // logging in.
            myProgram.Ui(() => new MainMenuEvents().OnButtonQueryStocksPressed());
        }

        public void Dispose()
        {
            myProgram.Dispose();
            myService.Dispose();
        }

        private void Configure(string prefix, string suffix, string separator, VVCodeIDType.VVCodeIDTypeEnum codeIDType)
        {
            myService.Config.BarCodePrefix = prefix;
            myService.Config.BarCodeSuffix = suffix;
            myService.Config.GS1128Separator = separator;
            myService.Config.CodeIDType = codeIDType;
            // GetConfiguration runs on the UI thread to fetch the edited Config, so the next scan
            // is decoded under it.
            myProgram.Ui(() => AppLogic.GetConfiguration());
        }

        private BarCodeDecoded Scan(string code)
        {
            myProgram.SetField("TextItem", code);
            // Returns the decoding that AppLogic keeps for the scan just typed.
            return AppLogic.Me.BarCodeDecoded;
        }

        private object ItemShown()
        {
            return myProgram.GetField("TextItem");
        }

        [Fact]
        public void ConfiguredAffixesAreStrippedAndAScanWithoutThemIsNoBarCode()
        {
            BarCodeDecoded plain = Scan("5990001");
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode, plain.Type);
            Assert.Equal("A100", ItemShown());
            Scan("XQ-404");
            // XQ-404 matches no item code or bar code, so the lookup reports it as not found.
            Assert.Contains("Item XQ-404 not found", myProgram.LastMessage);
            // Starts with the batch identifier, but one field alone is an item code.
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode, Scan("10A100").Type);

            Configure("#", "$", null, VVCodeIDType.VVCodeIDTypeEnum.VVCodeIDTypeNotInUse);
            Assert.Equal("5990001", Scan("#5990001$").Value);
            Assert.Equal("A100", ItemShown());

            myProgram.ClearMessages();
            // With a prefix but no suffix, nothing is stripped. The type is NotUsed and the whole
            // scan, '#' included, goes to the lookup.
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeNotUsed, Scan("#5990001").Type);
            Assert.Equal("#5990001", AppLogic.Me.BarCodeDecoded.Value);
            Assert.Contains("not found", myProgram.LastMessage);
        }

        [Fact]
        public void ACodeIdLetterIsStrippedAndKStartsAGs1Code()
        {
            // Sets code-ID type 1 with no affixes or separator; the scans below show which leading
            // characters it strips.
            Configure(null, null, null, (VVCodeIDType.VVCodeIDTypeEnum)1);

            Assert.Equal("5990001", Scan("E5990001").Value);
            // After P, the next two characters are dropped as well, leaving 5990001.
            Assert.Equal("5990001", Scan("P015990001").Value);
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode, AppLogic.Me.BarCodeDecoded.Type);

            // A leading K makes the rest decode as GS1: field 01 carries the G1 bar code and field
            // 10 the batch.
            BarCodeDecoded gs1 = Scan("K0105990000000017" + "10LOT1");
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode, gs1.Type);
            Assert.Equal("LOT1", gs1.BatchNumber);

            // A lowercase z is not stripped, so the scan stays whole and is not a bar code.
            Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeNotUsed, Scan("z5990001").Type);
            Assert.Equal("z5990001", AppLogic.Me.BarCodeDecoded.Value);
        }

        [Fact]
        public void Gs1FieldsFillTheDecodedBarCodeUpToSeparatorsAndEndOfInput()
        {
            CultureInfo culture = BarCodeDecoded.CultureInfoForBarcode;
            CultureInfo barcodeCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // Swaps the shared bar code culture for one whose two-digit year limit is 2049, so the
            // years 45 and 24 in the scan are both read as 20xx; finally restores the old culture.
            barcodeCulture.DateTimeFormat.Calendar.TwoDigitYearMax = barcodeCulture.Calendar.TwoDigitYearMax = 2049;
            BarCodeDecoded.CultureInfoForBarcode = barcodeCulture;
            try
            {
                // The fields are: 01 with 14 digits, then 10 with batch LOT7 ended by GS. Next
                // come 17 expiry 450600 and 11 production 240131, six digits each with no
                // separator; day 00 gives the last day of the month. Then 21 with serial SN-9
                // ended by GS, and 30 with quantity 12 running to the end, six fields in all.
                BarCodeDecoded code = Scan("0105990000000017" + "10LOT7" + GS + "17450600" + "11240131" + "21SN-9" + GS + "3012");
                Assert.Equal(VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode, code.Type);
                Assert.Equal(new List<string> { "G1" }, code.ItemCodes);
                // OldItemCode keeps the 14-digit code from field 01, while ItemCodes holds the
                // item found for it.
                Assert.Equal("05990000000017", code.OldItemCode);
                Assert.Equal("LOT7", code.BatchNumber);
                Assert.Equal(new DateTime(2045, 6, 30), code.ExpiryDate);
                Assert.Equal(new DateTime(2024, 1, 31), code.ProductionDate);
                Assert.Equal("SN-9", code.SerialNumber);
                Assert.Equal(12m, code.Quantity);
                Assert.Equal(6, code.NumberOfGS1Fields);
                Assert.Equal("G1", ItemShown());
                // A part of the last code typed again gives that code back.
                Assert.Same(code, Scan("LOT7"));

                Configure(null, null, "/", VVCodeIDType.VVCodeIDTypeEnum.VVCodeIDTypeNotInUse);
                // With '/' configured, the batch ends at the slash and field 37 gives the quantity
                // 40. With no field 01, no item code is found.
                code = Scan("10LOT8/" + "3740");
                Assert.Equal("LOT8", code.BatchNumber);
                Assert.Equal(40m, code.Quantity);
                Assert.Empty(code.ItemCodes);
            }
            finally
            {
                BarCodeDecoded.CultureInfoForBarcode = culture;
            }
        }
    }
}
