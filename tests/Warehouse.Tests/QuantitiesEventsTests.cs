using System.Linq;
using MelneTor;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The rules of the Quantities base events on the goods issue job's bin quantities screen
    /// (GoodsIssueQuantitiesNormalEvents), against the stand-in's demo data: I001 (bar code
    /// 2000000000022 for a box of 10) in bin 01-A01 of the bin-managed warehouse 01.
    /// </summary>
    public class QuantitiesEventsTests
    {
        [Fact]
        public void ScannedQuantitiesMustBeOfTheLinesItemAndWithinTheBinsStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonGoodsIssuePressed");
                program.WaitFor("GoodsIssueScreen");
                program.Click("OK");
                program.WaitFor("GoodsIssueLinesScreen");
                program.SetField("TextWarehouse", "01");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "2");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueQuantitiesNormalScreen");
                program.ClearMessages();

                // A GS1-128 code (in the demo configuration's affixes) must carry the line's item.
                program.SetField("TextQuantity", "(0109999999999999" + "3012)");
                Assert.Equal("Error: " + AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode") + " ", program.LastMessage);
                // The item's own bar code counts one of the unit it belongs to.
                program.SetField("TextQuantity", "2000000000022");
                Assert.Equal("1", program.GetField("TextQuantity"));
                Assert.Equal("Box of 10", program.GetField("TextUoM"));
                // Else a number, or an error.
                program.SetField("TextQuantity", "x7");
                Assert.Equal("Error: " + AppLogic.TranslateText("BarCodeNotExistForItem", "x7", "I001") + " ", program.LastMessage);
                Assert.Equal("", program.GetField("TextQuantity"));

                // More than the bin holds is refused (other tests' postings may have taken some).
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "10000");
                program.Click("ButtonAdd");
                Assert.StartsWith("Error: " + AppLogic.TranslateText("NotEnoughCurrentStockForItem", "I001", "").TrimEnd(), program.LastMessage);
            }
        }

        [Fact]
        public void QuantitiesAddedInStepsAreCheckedAsTheBinsNewTotalAgainstItsStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // I002 lies in 01-A02 (20) and 01-REC (5); other tests' postings may change that.
                int rec = (int)BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.BinLocationStocksNormal.Where(s => s.ItemCode == "I002" && s.BinLocationCode == "01-REC").Sum(s => s.OnHandQuantity);
                program.PressMenuButton("OnButtonGoodsIssuePressed");
                program.WaitFor("GoodsIssueScreen");
                program.Click("OK");
                program.WaitFor("GoodsIssueLinesScreen");
                program.SetField("TextWarehouse", "01");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "1000");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueQuantitiesNormalScreen");
                program.ClearMessages();

                // What is taken from one bin does not count against another bin's stock.
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextQuantity", rec.ToString());
                program.Click("ButtonAdd");
                program.SetField("TextBinLocation", "01-REC");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                Assert.DoesNotContain(program.Messages, m => m.StartsWith("Error: "));
                // Added again, the bin's new total passes its stock and is refused.
                program.SetField("TextBinLocation", "01-REC");
                program.SetField("TextQuantity", rec.ToString());
                program.Click("ButtonAdd");
                Assert.StartsWith("Error: " + AppLogic.TranslateText("NotEnoughCurrentStockForItem", "I002", "").TrimEnd(), program.LastMessage);
            }
        }
    }
}
