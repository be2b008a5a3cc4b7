/*
 * Runs the main-menu transfer jobs through ProgramHarness and checks the result both on screen and
 * in the shared demo database. Helpers hold the common steps: Menu waits for the main menu before
 * pressing a job's button, Query types a location and reloads the stock grid, Transfer focuses a
 * grid row picked by a predicate and opens its quantities screen, and Post checks a request's
 * prepared count before posting. Stock adds plain, batch and serial rows so one figure covers any
 * kind of item. Because the data lasts for the whole process, the bins holding a batch are looked
 * up at run time and changes are compared with figures read before each job.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileLMSClient.Demo;
using BXMobileLMSData;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The transfer jobs from the main menu against the stand-in's demo data: warehouse 01 with
    /// bins 01-A01, 01-A02, 01-B01, 01-REC and the locked 01-X99, warehouse 02 without bins,
    /// request 9001, recommendations 9101 (incoming) and 9102 (replenishment), sales order 3002.
    /// The data lives as long as the test process, so stock is compared with what it
    /// was before the job.
    /// </summary>
    public class TransferJobTests
    {
        /// <summary>
        /// Resolved again on every access, so each read sees the current state of the shared
        /// database.
        /// </summary>
        private static LMSDemoDB.DemoDBClass DB
        {
            get { return LMSDemoDB.Me.DB; }
        }

        /// <summary>
        /// Adds the three stock tables for the item in the bin; the batch filter applies to batch
        /// rows only. For example, Stock("01-A02", "B002", "OIL-2611") counts that batch plus any
        /// plain or serial rows of B002 in that bin, and with a null batch every batch is counted.
        /// </summary>
        private static decimal Stock(string bin, string item, string batch = null)
        {
            return DB.BinLocationStocksNormal.Where(s => s.BinLocationCode == bin && s.ItemCode == item).Sum(s => s.OnHandQuantity)
                + DB.BinLocationStocksBatch.Where(s => s.BinLocationCode == bin && s.ItemCode == item && (batch == null || s.BatchNumber == batch)).Sum(s => s.OnHandQuantity)
                + DB.BinLocationStocksSerial.Where(s => s.BinLocationCode == bin && s.ItemCode == item).Sum(s => s.OnHandQuantity);
        }

        private static void Menu(ProgramHarness program, string button, string screen)
        {
            // Waiting for the main menu first lets a test call Menu right after login or after a
            // job has returned.
            program.WaitFor("MainMenuScreen");
            program.PressMenuButton("On" + button + "Pressed");
            program.WaitFor(screen);
        }

        private static IList Rows(ProgramHarness program)
        {
            // Returns the grid's DataSource read on the UI thread; each caller casts the rows to
            // the type of the current screen.
            return program.Ui(() => ((BXDataRepeater)program.Form.CurrentScreen.Controls.Find("DataRepeater", true)[0]).DataSource);
        }

        /// <summary>
        /// What the program's stock query of the stock transfer screen shows for a bin or warehouse.
        /// </summary>
        private static List<BinLocationStock> Query(ProgramHarness program, string location)
        {
            // Typing the location and pressing Reload fills the grid, which is then read back as
            // stock rows.
            program.SetField("TextWHBinLocation", location);
            program.Click("ButtonReload");
            return Rows(program).Cast<BinLocationStock>().ToList();
        }

        /// <summary>
        /// On the request list: the focused request shows its prepared lines, and Post, pressed
        /// only once it is shown.
        /// </summary>
        private static void Post(ProgramHarness program, int prepared)
        {
            // The focused request must show this number of prepared lines, and Post must be shown,
            // before it is pressed; a hidden Post fails the test with the given text.
            Assert.Equal("Transferred: " + prepared, program.GetField("DataRepeater", "UITransferred"));
            Assert.True(program.Shown("ButtonPost"), "Post is not shown");
            program.Click("ButtonPost");
        }

        /// <summary>
        /// On the stock transfer screen: shows the bin's stock, focuses the row and presses Transfer.
        /// </summary>
        private static void Transfer(ProgramHarness program, string bin, Func<BinLocationStock, bool> row, string screen)
        {
            List<BinLocationStock> rows = Query(program, bin);
            // FindIndex counts from 0 and LocateRow from 1, so 1 is added; when no row matches,
            // FindIndex gives -1 and the row passed is 0.
            program.LocateRow("DataRepeater", rows.FindIndex(r => row(r)) + 1);
            program.Click("OK");
            program.WaitFor(screen);
        }

        [Fact]
        public void StockTransferMovesPlainBatchAndSerialStockAndRefusesTheSameBinAndTooMuch()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // The figures are, in order, the plain source, the plain target and the batch in
                // the target, all read before the job.
                decimal[] before = { Stock("01-A01", "I001"), Stock("01-A02", "I001"), Stock("01-A02", "B002", "OIL-2611") };
                Menu(program, "ButtonStockTransfer", "TransferStocksScreen");

                Transfer(program, "01-A01", r => r.ItemCode == "I001", "TransferStocksQuantitiesNormalScreen");
                program.SetField("TextToLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                // Moving stock within the same bin is refused before anything is prepared.
                Assert.Equal("Error: The from and to bin locations must be different ", program.LastMessage);
                program.SetField("TextToLocation", "01-A02");
                program.SetField("TextQuantity", "100000");
                program.Click("ButtonAdd");
                // A quantity above the bin's stock is refused.
                Assert.Equal("Error: Insufficient quantity ", program.LastMessage);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                // After Add, OK posts the transfer at once and returns to the stock screen.
                program.Click("OK");
                program.WaitFor("TransferStocksScreen");
                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);

                Transfer(program, "01-A01", r => r.BatchNumber == "OIL-2611", "TransferStocksQuantitiesBatchScreen");
                program.SetField("TextBatch", "OIL-2611");
                program.SetField("TextToLocation", "01-A02");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.Click("OK");
                program.WaitFor("TransferStocksScreen");

                // The serial's bin is looked up at run time; the condition OnHandQuantity > 0
                // skips rows that earlier issues left at zero.
                string serialBin = DB.BinLocationStocksSerial.First(s => s.SerialNumber == "LP-0002" && s.OnHandQuantity > 0).BinLocationCode;
                Transfer(program, serialBin, r => r.SerialNumber == "LP-0002", "TransferStocksQuantitiesSerialScreen");
                // The target is warehouse 02, which has no bins; entering the serial number and
                // pressing OK completes the transfer.
                program.SetField("TextToLocation", "02");
                program.SetField("TextSerialNumber", "LP-0002");
                program.Click("OK");
                program.WaitFor("TransferStocksScreen");

                // The plain stock moved 5 from 01-A01 to 01-A02, and 3 of the batch reached
                // 01-A02.
                Assert.Equal(new[] { before[0] - 5, before[1] + 5, before[2] + 3 }, new[] { Stock("01-A01", "I001"), Stock("01-A02", "I001"), Stock("01-A02", "B002", "OIL-2611") });
                List<BinLocationStock> shown = Query(program, "01-A02");
                Assert.Equal(before[1] + 5, shown.Single(r => r.ItemCode == "I001").OnHandQuantity);
                // The transferred serial is no longer listed in the grid of its old bin.
                Assert.DoesNotContain(Query(program, serialBin), r => r.SerialNumber == "LP-0002");
            }
        }

        [Fact]
        public void MassTransferMovesAllOfABinsStockButNotIntoTheSameBin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = { Stock("01-B01", "I001"), Stock("01-REC", "I001"), Stock("01-REC", "B002", "OIL-2693") };
                Menu(program, "ButtonMassTransfer", "TransferStocksMassScreen");
                program.SetField("TextWHBinLocationFrom", "01-B01");
                program.SetField("TextWHBinLocationTo", "01-B01");
                program.Click("OK");
                // The same bin as source and target is refused before anything is posted.
                Assert.Equal("Error: The source and target locations must be different ", program.LastMessage);
                program.SetField("TextWHBinLocationTo", "01-REC");
                program.Click("OK");

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                // All plain I001 stock leaves 01-B01, so 01-REC gains exactly the earlier figure
                // for 01-B01; the batch is expected to grow by exactly 5.
                Assert.Equal(new[] { 0, before[1] + before[0], before[2] + 5 }, new[] { Stock("01-B01", "I001"), Stock("01-REC", "I001"), Stock("01-REC", "B002", "OIL-2693") });
            }
        }

        [Fact]
        public void BatchTransferMovesTheScannedBatchFromEveryBinButNotIntoALockedBin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // The batch total across every bin is read first, because the whole batch is
                // expected to end up in 01-REC.
                decimal total = DB.BinLocationStocksBatch.Where(s => s.BatchNumber == "OIL-2691").Sum(s => s.OnHandQuantity);
                Menu(program, "ButtonBatchTransfer", "BatchTransferScreen");
                program.SetField("TextBatchSerial", "OIL-2691");
                program.SetField("TextBinLocationTo", "01-X99");
                program.Click("OK");
                // A locked target bin is refused, and the message contains the lock text.
                Assert.Contains("Bin location 01-X99 is locked.", program.LastMessage);
                program.SetField("TextBinLocationTo", "01-REC");
                program.Click("OK");

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                Assert.Equal(total, Stock("01-REC", "B002", "OIL-2691"));
                // Nothing of B002 reached the locked bin.
                Assert.Equal(0, Stock("01-X99", "B002"));
            }
        }

        [Fact]
        public void TransferRequestLinesArePreparedOnTheirScreensAndPostedToTheRequestsWarehouse()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // The source bin is looked up among those holding at least 10 of the batch, since
                // 10 are requested.
                string oilBin = DB.BinLocationStocksBatch.First(s => s.BatchNumber == "OIL-2611" && s.OnHandQuantity >= 10).BinLocationCode;
                // The third figure is warehouse 02's in-stock count for I001, taken from
                // WarehouseItems because that warehouse has no bins.
                decimal[] before = { Stock("01-A01", "I001"), Stock(oilBin, "B002", "OIL-2611"), DB.WarehouseItems.Where(w => w.WarehouseCode == "02" && w.ItemCode == "I001").Sum(w => w.InStock) };
                Menu(program, "ButtonTransferRequest", "TransferStockRequestScreen");
                program.SetField("TextRequestNumber", "9001");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("TransferStockRequestLineScreen");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "20");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStocksQuantitiesNormalScreen");
                program.SetField("TextFromLocation", "01-A01");
                program.SetField("TextQuantity", "100000");
                program.Click("ButtonAdd");
                // A quantity above the bin's stock is refused with a message naming the item.
                Assert.StartsWith("Error: Not enough current stock for item I001.", program.LastMessage);
                program.SetField("TextQuantity", "20");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStockRequestLineScreen");
                program.SetField("TextItem", "B002");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStocksQuantitiesBatchScreen");
                program.SetField("TextFromLocation", oilBin);
                program.SetField("TextBatch", "OIL-2611");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStockRequestLineScreen");
                // Before posting, the two request lines wait with the 20 and 10 that were
                // prepared.
                Assert.Equal(new[] { 20m, 10m }, Rows(program).Cast<StockTransferLine>().Select(l => l.PendingQuantity));
                program.Click("OK");
                program.WaitFor("TransferStockRequestScreen");
                Post(program, 2);

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                // Once posted, the request no longer offers Post.
                Assert.False(program.Shown("ButtonPost"), "Post is still shown after the post");
                // The 20 pieces of I001 and the 10 of the batch leave their bins, and the 20
                // arrive in warehouse 02.
                Assert.Equal(new[] { before[0] - 20, before[1] - 10, before[2] + 20 },
                    new[] { Stock("01-A01", "I001"), Stock(oilBin, "B002", "OIL-2611"), DB.WarehouseItems.Where(w => w.WarehouseCode == "02" && w.ItemCode == "I001").Sum(w => w.InStock) });
                // After the post, the first line of the request is expected to keep 40 open.
                Assert.Equal(40, DB.StockTransferRequestLines.Single(l => l.DocEntry == 301 && l.LineNumber == 0).OpenQuantity);
            }
        }

        [Fact]
        public void SOTransferMovesTheOrdersPlainAndBatchLinesToTheTargetBin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // The source bin must not be 01-REC, because 01-REC is the target and the same bin
                // is refused.
                string oilBin = DB.BinLocationStocksBatch.First(s => s.BatchNumber == "OIL-2611" && s.OnHandQuantity >= 5 && s.BinLocationCode != "01-REC").BinLocationCode;
                decimal[] before = { Stock("01-REC", "I002"), Stock("01-REC", "B002", "OIL-2611") };
                Menu(program, "ButtonSOTransfer", "SOTransferScreen");
                program.SetField("TextDocumentNumber", "3002");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("SOTransferLinesScreen");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "2");
                program.Click("ButtonAdd");
                program.WaitFor("SOTransferQuantitiesNormalScreen");
                program.SetField("TextFromLocation", "01-A02");
                program.SetField("TextToLocation", "01-A02");
                program.SetField("TextQuantity", "2");
                program.Click("ButtonAdd");
                // A sales order transfer is also refused when the source and target bins are the
                // same.
                Assert.Equal("Error: The from and to bin locations must be different ", program.LastMessage);
                program.SetField("TextToLocation", "01-REC");
                program.Click("ButtonAdd");
                program.WaitFor("SOTransferLinesScreen");
                program.SetField("TextItem", "B002");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SOTransferQuantitiesBatchScreen");
                program.SetField("TextFromLocation", oilBin);
                program.SetField("TextToLocation", "01-REC");
                program.SetField("TextBatch", "OIL-2611");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SOTransferLinesScreen");
                program.Click("OK");
                program.WaitFor("SOTransferScreen");
                // Post is pressed on the order screen after OK returns from the lines.
                program.Click("ButtonPost");

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                // 01-REC gains the 2 of I002 and the 5 of the batch.
                Assert.Equal(new[] { before[0] + 2, before[1] + 5 }, new[] { Stock("01-REC", "I002"), Stock("01-REC", "B002", "OIL-2611") });
            }
        }

        [Fact]
        public void BatchSOTransferShowsTheScannedBatchInItsDetailsAndMovesIt()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal total = DB.BinLocationStocksBatch.Where(s => s.BatchNumber == "OIL-2691").Sum(s => s.OnHandQuantity);
                // Read before the job because the batch's existing stock in 01-A02 stays where it
                // is.
                decimal before = Stock("01-A02", "B002", "OIL-2691");
                Menu(program, "ButtonBatchSOTransfer", "SOTransferScreen");
                program.SetField("TextDocumentNumber", "3002");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("SOBatchTransferLinesScreen");
                // The target bin and batch are set first so that the line details are built for
                // them.
                program.SetField("TextBinLocationTo", "01-A02");
                program.SetField("TextBatch", "OIL-2691");
                List<SalesOrderLine> lines = Rows(program).Cast<SalesOrderLine>().ToList();
                // Focus goes to another line first and then to the OIL-2691 line, so that line is
                // always reached by a change of focus.
                program.LocateRow("DataRepeater", lines.FindIndex(l => l.DistNumber != "OIL-2691") + 1);
                program.LocateRow("DataRepeater", lines.FindIndex(l => l.DistNumber == "OIL-2691") + 1);
                program.Click("ButtonDetails");
                program.WaitFor("SOBatchTransferDetailsScreen");
                // The details list what moves in from other bins; that amount plus what 01-A02
                // already holds must give the batch total.
                Assert.Equal(total, Rows(program).Cast<BinStockTransferBatch>().Where(t => t.FromBinLocationCode != "01-A02").Sum(t => t.Quantity) + before);
                program.Click("OK");
                program.WaitFor("SOBatchTransferLinesScreen");
                program.Click("OK");
                program.WaitFor("SOTransferScreen");
                program.Click("ButtonPost");

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                // Afterwards the whole batch lies in 01-A02.
                Assert.Equal(total, Stock("01-A02", "B002", "OIL-2691"));
            }
        }

        [Fact]
        public void IncomingRecommendationKeepsToTheRecommendedBinsAndPutsTheGoodsAway()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = { Stock("01-REC", "I002"), Stock("01-A02", "I002") };
                Menu(program, "ButtonRecIncoming", "TransferStockRequestScreen");
                program.SetField("TextRequestNumber", "9101");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("TransferStockRequestLineScreen");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStocksQuantitiesNormalScreen");
                // The recommended bins are shown in angle brackets before anything is typed.
                Assert.Equal(new object[] { "<01-REC>", "<01-A02>" }, new[] { program.GetField("TextFromLocation"), program.GetField("TextToLocation") });
                program.SetField("TextFromLocation", "01-A01");
                // A source bin other than the recommended one is refused at once.
                Assert.Equal("Error: The bin location must be the same as the recommended bin location ", program.LastMessage);
                program.SetField("TextFromLocation", "01-REC");
                program.SetField("TextToLocation", "01-A02");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStockRequestLineScreen");
                program.Click("OK");
                program.WaitFor("TransferStockRequestScreen");
                // The recommendation has one prepared line.
                Post(program, 1);

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                Assert.False(program.Shown("ButtonPost"), "Post is still shown after the post");
                Assert.Equal(new[] { before[0] - 5, before[1] + 5 }, new[] { Stock("01-REC", "I002"), Stock("01-A02", "I002") });
                // After the post, the recommendation draft has no open lines left.
                Assert.Equal(0, DB.DocumentDrafts.Single(d => d.DocNum == 9101).LineCountOpen);
                // Cancel leaves the request screen so the test ends on the main menu.
                program.Option("Cancel");
                program.WaitFor("MainMenuScreen");
            }
        }

        [Fact]
        public void ReplenishmentRecommendationMovesItsBatchAndItsRecommendedSerial()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                Menu(program, "ButtonRecReplenishment", "TransferStockRequestScreen");
                program.SetField("TextRequestNumber", "9102");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("TransferStockRequestLineScreen");
                program.SetField("TextItem", "B002");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStocksQuantitiesBatchScreen");
                program.SetField("TextFromLocation", "01-A02");
                program.SetField("TextToLocation", "01-B01");
                program.SetField("TextBatch", "OIL-2692");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("TransferStockRequestLineScreen");
                program.SetField("TextItem", "S001");
                // No quantity is typed for the serial line; the serial screen follows from Add.
                program.Click("ButtonAdd");
                program.WaitFor("TransferStocksQuantitiesSerialScreen");
                program.SetField("TextFromLocation", "01-A02");
                program.SetField("TextToLocation", "01-A01");
                program.SetField("TextSerialNumber", "HS-0002");
                // A serial that is not recommended is refused, and the message lists the
                // recommended one.
                Assert.Equal("Error: Recommended serials: HS-0004 ", program.LastMessage);
                program.SetField("TextSerialNumber", "HS-0004");
                // Entering the recommended serial returns to the lines screen without Add.
                program.WaitFor("TransferStockRequestLineScreen");
                program.Click("OK");
                program.WaitFor("TransferStockRequestScreen");
                Post(program, 2);

                Assert.Matches("Information: Stock transfers posted successfully: \\d+", program.LastMessage);
                Assert.False(program.Shown("ButtonPost"), "Post is still shown after the post");
                // The 10 of batch OIL-2692 are now outside 01-A02, and none is left in it.
                Assert.Equal(10m, DB.BinLocationStocksBatch.Where(s => s.BatchNumber == "OIL-2692" && s.BinLocationCode != "01-A02").Sum(s => s.OnHandQuantity));
                Assert.Equal(0, Stock("01-A02", "B002", "OIL-2692"));
                // The recommended serial now lies in 01-A01.
                Assert.Equal("01-A01", DB.BinLocationStocksSerial.Single(s => s.SerialNumber == "HS-0004" && s.OnHandQuantity > 0).BinLocationCode);
                program.Option("Cancel");
                program.WaitFor("MainMenuScreen");
            }
        }

        [Fact]
        public void ATransferIntoALockedBinIsRefusedOnPostingAndLeavesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal before = Stock("01-A01", "I001");
                Menu(program, "ButtonStockTransfer", "TransferStocksScreen");
                Transfer(program, "01-A01", r => r.ItemCode == "I001", "TransferStocksQuantitiesNormalScreen");
                program.SetField("TextToLocation", "01-X99");
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");
                // The locked target is accepted at Add and refused only when OK posts the
                // transfer.
                program.Click("OK");

                Assert.Contains("Bin location 01-X99 is locked.", program.LastMessage);
                // The refused posting leaves the source stock unchanged and puts nothing into the
                // locked bin.
                Assert.Equal(before, Stock("01-A01", "I001"));
                Assert.Equal(0, Stock("01-X99", "I001"));
                // No open transaction head is left with an entry of I001 into the locked bin.
                Assert.DoesNotContain(DB.MobileTransactionHeads, h => h.TransactionStatus == BXMobileLMSData.Enums.VVTransactionStatus.VVTransactionStatusEnum.Open
                    && DB.MobileTransactionEntries.Any(e => e.HeadCode == h.Code && e.ToBinCode == "01-X99" && e.ItemCode == "I001"));
            }
        }
    }
}
