/*
 * Drives the program's stock jobs through a ProgramHarness the way a user would: every test starts
 * and logs in, opens a job from the main menu, fills fields, clicks buttons and waits for each
 * next screen by name. Results are checked twice: once on the screens (last message, repeater
 * rows, field values) and once in the collections of LMSDemoDB.Me.DB that the jobs write to. That
 * data is shared by all tests in the process, so stock checks read a value before the job and
 * compare against it, and label checks take the newest printed label. One test also posts through
 * LMSServices directly, outside the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileLMSClient.Demo;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The stock jobs from the main menu (goods receipt and issue, counting, stock query, labels,
    /// bins, survey, news) against the stand-in's demo data: warehouse 01 with bins 01-A01 (500 of
    /// I001, 40 of batch SEAL-2601 of B001, serials HS-0001/HS-0002 of S001) and 01-A02, counting
    /// document 9501, printer PRN1. The stand-in's data lives as long as the test process, so
    /// stock is compared with what it was before the job.
    /// </summary>
    public class StockJobTests
    {
        /// <summary>
        /// Evaluated on each access, so every assertion on stored data queries whatever object
        /// LMSDemoDB.Me.DB holds at that moment.
        /// </summary>
        private static LMSDemoDB.DemoDBClass DB
        {
            get { return LMSDemoDB.Me.DB; }
        }

        /// <summary>
        /// Sums OnHandQuantity over all normal bin stock rows for the item and bin. Several rows
        /// for the pair add up, and no matching row gives 0 rather than an error. For example, rows
        /// of 500 and 7 give 507. Batch and serial stock of the same item sit in other collections
        /// and are not counted here.
        /// </summary>
        private static decimal BinStock(string itemCode, string binCode)
        {
            return DB.BinLocationStocksNormal.Where(s => s.ItemCode == itemCode && s.BinLocationCode == binCode).Sum(s => s.OnHandQuantity);
        }

        /// <summary>
        /// Opens a menu job and waits for its first screen.
        /// </summary>
        private static void Menu(ProgramHarness program, string button, string screen)
        {
            // The handler name is built from the button name, so "ButtonGoodsReceipt" presses
            // "OnButtonGoodsReceiptPressed"; callers pass the control name without the prefix and
            // suffix.
            program.PressMenuButton("On" + button + "Pressed");
            // Waiting for the named screen keeps the next SetField or Click from landing on the
            // menu before the job's first screen is current.
            program.WaitFor(screen);
        }

        [Fact]
        public void GoodsReceiptIntoABinIsPostedAndRaisesTheBinsStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // Reading the stock before opening the job keeps the final check correct even when
                // earlier tests in the process have already posted into this bin.
                decimal before = BinStock("I001", "01-A01");
                Menu(program, "ButtonGoodsReceipt", "GoodsReceiptScreen");
                program.Click("OK");
                program.WaitFor("GoodsReceiptLinesScreen");
                program.SetField("TextWarehouse", "01");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "7");
                program.Click("ButtonAdd");
                // Warehouse 01 has bins, so Add opens the bin quantities screen instead of adding
                // the line at once; the 7 is assigned to 01-A01 there, and the second Add returns
                // to the lines screen.
                program.WaitFor("CreateGoodsReceiptPOQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "7");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsReceiptLinesScreen");
                // Back leads to the document screen, where the first row is selected so that Post
                // has a document to act on.
                program.Option("Back");
                program.WaitFor("GoodsReceiptScreen");
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonPost");

                // The created document's number is matched only as digits, since it is not fixed
                // from run to run.
                Assert.Matches("Information: Goods receipts created successfully: \\d+", program.LastMessage);
                // The bin must rise by exactly the 7 entered; for example, 500 before gives 507.
                Assert.Equal(before + 7, BinStock("I001", "01-A01"));
            }
        }

        [Fact]
        public void GoodsReceiptNegativeEntryReducesTheLine()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonGoodsReceipt", "GoodsReceiptScreen");
                program.Click("OK");
                program.WaitFor("GoodsReceiptLinesScreen");
                // Warehouse 02 has no bins, so Add prepares the line at once.
                program.SetField("TextWarehouse", "02");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                // Entering the same item again with -2 changes the existing line instead of adding
                // a row: 5 + (-2) = 3.
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "-2");
                // Messages are cleared right before the negative Add, so the no-error check covers
                // only that step.
                program.ClearMessages();
                program.Click("ButtonAdd");

                Assert.DoesNotContain(program.Messages, m => m.StartsWith("Error"));
                // UIQuantity is formatted text. Checking for "3 " with its trailing space accepts
                // whatever follows the number but rejects values such as "30".
                Assert.StartsWith("3 ", (string)program.GetField("DataRepeater", "UIQuantity", 1));
            }
        }

        [Fact]
        public void GoodsIssueOfBatchPlainAndSerialStockLowersTheBins()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // The batch row is kept in a variable, and its OnHandQuantity is read again after
                // posting, so the check expects the post to change this row.
                BinLocationStockBatch batch = DB.BinLocationStocksBatch.Single(s => s.BatchNumber == "SEAL-2601" && s.BinLocationCode == "01-A01");
                // The order matches the array built in the final assertion: batch first, then
                // plain I001. For example, 40 and 500 must become 37 and 495.
                decimal[] before = { batch.OnHandQuantity, BinStock("I001", "01-A01") };
                Menu(program, "ButtonGoodsIssue", "GoodsIssueScreen");
                program.Click("OK");
                program.WaitFor("GoodsIssueLinesScreen");
                program.SetField("TextWarehouse", "01");
                program.SetField("TextItem", "B001");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                // B001 is handled as a batch item here, so Add leads to the batch quantities
                // screen, where bin, batch and quantity are entered together.
                program.WaitFor("GoodsIssueQuantitiesBatchScreen");
                // Find stocks shows where the batches lie.
                program.Click("ButtonPrint");
                program.WaitFor("StockInfoScreen");
                program.Option("Back");
                program.WaitFor("GoodsIssueQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextBatch", "SEAL-2601");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueLinesScreen");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueLinesScreen");
                program.SetField("TextItem", "S001");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsIssueQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A01");
                // No Add is clicked for the serial item: entering the serial is enough to bring
                // back the lines screen that the next wait expects.
                program.SetField("TextSerial", "HS-0002");
                program.WaitFor("GoodsIssueLinesScreen");
                program.Option("Back");
                program.WaitFor("GoodsIssueScreen");
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonPost");

                Assert.Matches("Information: Goods issues created successfully: \\d+", program.LastMessage);
                Assert.Equal(new[] { before[0] - 3, before[1] - 5 }, new[] { batch.OnHandQuantity, BinStock("I001", "01-A01") });
                // The issued serial keeps its row with 0 on hand; Single also fails if the row is
                // gone or duplicated.
                Assert.Equal(0m, DB.BinLocationStocksSerial.Single(s => s.SerialNumber == "HS-0002").OnHandQuantity);

                // The serial view of S001 in 01-A01 lists no more the serial that left.
                program.Option("Back");
                program.WaitFor("MainMenuScreen");
                Menu(program, "ButtonQueryStocks", "QueryStocksScreen");
                program.SetField("TextItem", "S001");
                program.Click("OK");
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonSerialBatchDetails");
                program.WaitFor("QuerySerialStocksScreen");
                // Reads the repeater's DataSource inside program.Ui and casts it to serial rows,
                // so every remaining serial is compared, not only row 1; HS-0001 must be the only
                // one left.
                Assert.Equal(new[] { "HS-0001" }, program.Ui(() => (IEnumerable<BinLocationStockSerial>)((BXDataRepeater)program.Form.CurrentScreen.Controls.Find("DataRepeater", true)[0]).DataSource)
                    .Select(s => s.SerialNumber));
            }
        }

        [Fact]
        public void GoodsIssueNegativeEntryReducesTheLine()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonGoodsIssue", "GoodsIssueScreen");
                program.Click("OK");
                program.WaitFor("GoodsIssueLinesScreen");
                // Warehouse 02 has no bins, so Add prepares the line at once.
                program.SetField("TextWarehouse", "02");
                // Mirrors the goods receipt case on the issue side: the two entries of I001
                // combine into 5 + (-2) = 3 on one line.
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "-2");
                program.ClearMessages();
                program.Click("ButtonAdd");

                Assert.DoesNotContain(program.Messages, m => m.StartsWith("Error"));
                Assert.StartsWith("3 ", (string)program.GetField("DataRepeater", "UIQuantity", 1));
            }
        }

        [Fact]
        public void StockCountingStoresTheCountAndShowsItBack()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonStockCounting", "InventoryCountingScreen");
                // Reload fills the list of counting documents before the first one is selected and
                // opened.
                program.Click("ButtonReload");
                program.LocateRow("DataRepeater", 1);
                program.Click("OK");
                program.WaitFor("InventoryCountingLocationScreen");
                // TextWHBinLocation accepts a bin code here and a plain warehouse code later
                // ("02"), choosing between bin and warehouse counting.
                program.SetField("TextWHBinLocation", "01-A02");
                program.Click("OK");
                program.WaitFor("InventoryCountingQuantitiesScreen");
                program.SetField("TextItem", "P001");
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");

                Assert.Equal("P001", program.GetField("DataRepeater", "ItemCode", 1));
                Assert.Equal(4m, Convert.ToDecimal(program.GetField("DataRepeater", "CountedQuantity", 1)));
                // The count is stored at once when Add is pressed, before any finish; Single
                // requires exactly one P001 row for user 1.
                Assert.Equal(4m, DB.MobileCountings.Single(c => c.ItemCode == "P001" && c.UserID == 1).CountedQuantity);

                // Finishing another bin books that bin's counts alone; a warehouse without bins books its own.
                decimal before = BinStock("P001", "01-A02");
                program.Option("Back");
                program.WaitFor("InventoryCountingLocationScreen");
                program.SetField("TextWHBinLocation", "01-A01");
                program.Click("OK");
                program.WaitFor("InventoryCountingQuantitiesScreen");
                // OK on the quantities screen with nothing added finishes 01-A01; the check that
                // follows shows the 4 counted in 01-A02 was not booked by it.
                program.Click("OK");
                program.WaitFor("InventoryCountingLocationScreen");
                Assert.Equal(before, BinStock("P001", "01-A02"));
                program.SetField("TextWHBinLocation", "02");
                program.Click("OK");
                program.WaitFor("InventoryCountingQuantitiesScreen");
                program.SetField("TextItem", "P001");
                program.SetField("TextQuantity", "6");
                program.Click("ButtonAdd");
                program.Click("OK");
                program.WaitFor("InventoryCountingLocationScreen");
                // In warehouse 02 the counted 6 replaces the warehouse's InStock directly, with no
                // bin rows involved.
                Assert.Equal(6m, DB.WarehouseItems.Single(s => s.ItemCode == "P001" && s.WarehouseCode == "02").InStock);
            }
        }

        [Fact]
        public void QuickCountingCountsABinAndMarksItStartedOnFinish()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonQuickCounting", "QuickInventoryCountingScreen");
                program.Click("ButtonReload");
                program.LocateRow("DataRepeater", 1);
                program.Click("OK");
                program.WaitFor("QuickInventoryCountingLocationScreen");
                // GetField returns the boxed value, so it is compared with a bool; the first
                // location row must start as not started.
                Assert.Equal(false, program.GetField("DataRepeater", "UIIsStarted", 1));
                program.SetField("TextWHBinLocation", "01-A01");
                program.Click("OK");
                program.WaitFor("QuickInventoryCountingQuantitiesScreen");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "490");
                program.Click("ButtonAdd");
                // The count of 490 entered for I001 shows on the first row of the quantities list.
                Assert.Equal(490m, Convert.ToDecimal(program.GetField("DataRepeater", "CountedQuantity", 1)));
                program.Click("OK");
                program.WaitFor("QuickInventoryCountingLocationScreen");

                Assert.Equal("01-A01", program.GetField("DataRepeater", "BinLocationCode", 1));
                // Finishing the bin with OK is what marks the row as started; after Add alone it
                // is still unmarked.
                Assert.Equal(true, program.GetField("DataRepeater", "UIIsStarted", 1));
                // The stored count carries the quick counting flag, which sets it apart from
                // counts made in the normal counting job.
                Assert.True(DB.MobileCountings.Single(c => c.ItemCode == "I001").IsQuickCounting);
            }
        }

        [Fact]
        public void QueryStocksByBinThenBatchDetailsPrintsTheBatchLabel()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonQueryStocks", "QueryStocksScreen");
                program.SetField("TextWHBinLocation", "01-A01");
                program.Click("OK");
                // The check expects this bin's rows in an order where B001 is first and I001 is
                // third.
                Assert.Equal("B001", program.GetField("DataRepeater", "ItemCode", 1));
                Assert.Equal("I001", program.GetField("DataRepeater", "ItemCode", 3));
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonSerialBatchDetails");
                program.WaitFor("QueryBatchStocksScreen");
                Assert.Equal("SEAL-2601", program.GetField("DataRepeater", "BatchNumber", 1));
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonPrint");
                program.WaitFor("PrintLabelsScreen");
                program.SetField("TextLabels", "2");
                program.Click("OK");

                // Last takes the newest printed label, since other tests in the process add labels
                // to the same list.
                PrintingParameters printed = DB.PrintedLabels.Last();
                // The expected quantity is the batch's current on-hand read back from the data,
                // not a fixed 40, because the goods issue test lowers it.
                decimal onHand = DB.BinLocationStocksBatch.Single(s => s.BatchNumber == "SEAL-2601" && s.BinLocationCode == "01-A01").OnHandQuantity;
                Assert.Equal(new object[] { "PRN1", 2, "B001", "SEAL-2601", onHand }, new object[] { printed.PrinterCode, printed.Copies, printed.ItemCode, printed.BatchNumber, printed.Quantity });
            }
        }

        [Fact]
        public void QueryStocksByItemAndTheSerialView()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonQueryStocks", "QueryStocksScreen");
                program.SetField("TextItem", "S001");
                program.Click("OK");
                Assert.Equal("01-A01", program.GetField("DataRepeater", "BinLocationCode", 1));
                Assert.Equal("HS-0001", program.GetField("DataRepeater", "SerialNumber", 1));
                program.LocateRow("DataRepeater", 1);
                program.Click("ButtonSerialBatchDetails");
                program.WaitFor("QuerySerialStocksScreen");
                Assert.Equal("HS-0001", program.GetField("DataRepeater", "SerialNumber", 1));
            }
        }

        [Fact]
        public void LocationLabelsGoToThePrinterForTheBinsOfTheMask()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonPrintLabels", "PrintLocationLabelsScreen");
                // A mask that matches no bin is refused as soon as the field is set, before OK is
                // pressed.
                program.SetField("TextBinCodeMask", "01-Z");
                Assert.Equal("Error: Please select a valid bin location first ", program.LastMessage);
                program.SetField("TextBinCodeMask", "01-A");
                program.SetField("TextLabels", "2");
                program.Click("OK");

                PrintingParameters printed = DB.PrintedLabels.Last();
                // The label record keeps the mask itself, not a list of bins, together with the
                // BinLocation label type.
                Assert.Equal(new object[] { "PRN1", 2, "01-A", VVLabelType.VVLabelTypeEnum.BinLocation }, new object[] { printed.PrinterCode, printed.Copies, printed.BinCodeMask, printed.LabelType });
            }
        }

        [Fact]
        public void ALockedBinIsKeptAndRefusedOnATransfer()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonBinLocking", "LockBinLocationScreen");
                program.SetField("TextBinLocation", "01-ZZ9");
                // An unknown bin code is reported as soon as it is entered, and the status field
                // is then not used.
                Assert.Equal("Error: Bin location 01-ZZ9 not found ", program.LastMessage);
                program.SetField("TextBinLocation", "01-A02");
                Assert.Equal("Unlocked", program.GetField("TextStatus"));
                // OK toggles the lock; the second press at the end unlocks 01-A02 again, so the
                // bin is usable by the other tests that share this data.
                program.Click("OK");
                Assert.Equal("Locked", program.GetField("TextStatus"));
                // The lock is stored as IsInactive on the bin row.
                Assert.True(DB.BinLocations.Single(b => b.BinLocationCode == "01-A02").IsInactive);

                using (LMSServices services = new LMSServices())
                {
                    // Prepares a transfer of 1 piece of I002 from the locked 01-A02 to 01-A01,
                    // using the UI's request context, and gets back the head string that the post
                    // takes.
                    string head = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, new List<MobileTransactionParameters> { new MobileTransactionParameters
                    {
                        DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer, BaseDocType = VVDocumentType.VVDocumentTypeEnum.None, ItemCode = "I002", Quantity = 1, ItemsPerUnit = 1, UoMCode = "PCS",
                        WarehouseCode = "01", BinCode = "01-A02", BinInternalNumber = 2, ToWarehouseCode = "01", ToBinCode = "01-A01", ToBinInternalNumber = 1, EmployeeID = 1, PostingDate = DateTime.Now
                    } });
                    // ThrowsAny accepts any exception type, so only the message text decides
                    // whether the refusal is the expected one.
                    Exception refused = Assert.ThrowsAny<Exception>(() => services.Services.PostStockTransfers(AppLogic.BLRequestCtx, new List<string> { head }, 1, false, null, null, 1));
                    Assert.Contains("Bin location 01-A02 is locked.", refused.Message);
                }

                program.Click("OK");
                Assert.Equal("Unlocked", program.GetField("TextStatus"));
            }
        }

        [Fact]
        public void BinAttributesAreStoredForTheBin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonBinAttributes", "BinAttributesScreen");
                program.Click("OK");
                // OK without a bin is refused, and the attribute field is not saved.
                Assert.Equal("Error: Please select a valid bin location first ", program.LastMessage);
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("U_Zone", "COLD");
                program.Click("OK");

                Assert.Equal("Information: Bin attributes updated successfully ", program.LastMessage);
                // User fields are looked up by bin code and then by field name.
                Assert.Equal("COLD", DB.BinLocationUserFields["01-A01"]["U_Zone"]);
            }
        }

        [Fact]
        public void SurveyMarksTheEmployeeAndNewsOpens()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonNews", "NewsScreen");
                // Cancel leaves the news screen and returns to the main menu, from which the
                // survey job is opened.
                program.Option("Cancel");
                program.WaitFor("MainMenuScreen");
                Menu(program, "ButtonSurvey", "SurveyScreen");
                // The survey page opens in the machine's browser; where none is set up the start
                // fails after the survey was marked.
                try { program.Click("ButtonSurvey"); } catch (Exception) { }

                // The flag is checked after the exception is swallowed, so the survey must be
                // marked before the page is started.
                Assert.True(DB.Employees.Single(e => e.EmployeeID == 1).SurveyCompleted);
            }
        }
    }
}
