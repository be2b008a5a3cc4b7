using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelneTor;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The sales jobs from the main menu against the stand-in's demo data: sales order 3001 (40 of
    /// I001, 10 of batch item B001, 1 of serial item S001, all from warehouse 01 with bins), A/R
    /// reserve invoice 4001 (1 of S001) and pick list 91 for order 3001.
    /// </summary>
    public class SalesJobTests
    {
        /// <summary>
        /// Chooses an option by its numeric ID, where ProgramHarness.Option matches a caption. It
        /// waits for nothing, so each caller follows it with a WaitFor on the screen the option
        /// leads to.
        /// </summary>
        private static void Option(ProgramHarness program, int id)
        {
            // program.Screen makes its own Ui call from inside this one. Control.Invoke runs a
            // delegate directly when called on the control's own thread, so this does not
            // deadlock.
            program.Ui(() => program.Screen.OnOptionClicked(id));
        }

        /// <summary>
        /// Opens the sales issue screen afresh (the selection a former run left is cleared by
        /// Cancel, as a user leaves it), filtered on the document number.
        /// </summary>
        private static void OpenSalesDocument(ProgramHarness program, string docNumber)
        {
            // The first visit may still show a selection from an earlier run of the job in this
            // program. Leaving through option 1 and coming back clears it, as a user's Cancel
            // would.
            program.PressMenuButton("OnButtonSalesIssuePressed");
            program.WaitFor("SalesIssueScreen");
            // Option 1 takes this screen back to the main menu, which is why the next line waits
            // there.
            Option(program, 1);
            program.WaitFor("MainMenuScreen");
            program.PressMenuButton("OnButtonSalesIssuePressed");
            program.WaitFor("SalesIssueScreen");
            // Setting the number runs the field's validation. An unknown number logs a not-found
            // error, as the reserve invoice test checks with 9999.
            program.SetField("TextDocumentNumber", docNumber);
            // Reload fetches the matching documents, then OK opens the selection. Callers wait for
            // the lines screen that fits the document: order 3001 opens SalesIssueLinesScreen,
            // reserve invoice 4001 opens SalesIssueARReserveInvoiceLinesScreen.
            program.Click("ButtonReload");
            program.Click("OK");
        }

        /// <summary>
        /// The total the stock query shows for the item in warehouse 01.
        /// </summary>
        private static object Stock(ProgramHarness program, string itemCode)
        {
            // PressMenuButton asserts the main menu is current, so this helper may only be called
            // from there. It returns there too, which lets tests read stock before and after a
            // job.
            program.PressMenuButton("OnButtonQueryStocksPressed");
            program.WaitFor("QueryStocksScreen");
            // Only warehouse 01 is given, not a bin. The first test takes B001 from both 01-A01
            // and 01-A02 and expects the total to drop by all 10, so the total covers every bin.
            program.SetField("TextWHBinLocation", "01");
            program.SetField("TextItem", itemCode);
            program.Click("OK");
            // The raw field value is read before the screen is left. Quantity takes its leading
            // number.
            object total = program.GetField("TextTotalQuantity");
            Option(program, 1);
            program.WaitFor("MainMenuScreen");
            return total;
        }

        /// <summary>
        /// Keeps the text before the first space and parses it with the current culture, so "120
        /// PCS" gives 120. Text without a space is parsed whole. A value that is not a string
        /// throws on the cast.
        /// </summary>
        private static decimal Quantity(object stock)
        {
            return decimal.Parse(((string)stock).Split(' ')[0]);
        }

        /// <summary>
        /// A tap at the right edge of the list's first row, where its details mark is drawn.
        /// </summary>
        private static void TapDetails(ProgramHarness program)
        {
            // Everything runs inside one Ui call because it touches the control on its own thread.
            program.Ui(() =>
            {
                // Find searches all descendants. Indexing [0] throws if the current screen has no
                // DataRepeater.
                Control list = program.Screen.Controls.Find("DataRepeater", true)[0];
                // The details mark is drawn, not a child control, so the tester processors cannot
                // click it by name. The protected OnMouseDown is raised through reflection
                // instead, 2 pixels in from the right edge and 2 down from the top, which lands
                // inside the first row.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, list.Width - 2, 2, 0) });
            });
        }

        [Fact]
        public void SalesIssueOfAnOrdersPlainBatchAndSerialLinesPostsADeliveryAndMovesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // Stock needs the main menu, so all three totals are read before the sales issue
                // screen is opened. Each call goes through the stock query and back.
                object[] before = { Stock(program, "I001"), Stock(program, "B001"), Stock(program, "S001") };
                OpenSalesDocument(program, "3001");
                program.WaitFor("SalesIssueLinesScreen");

                // Row 1 is plain item I001. Of its 40, 5 are taken, all from bin 01-A01. Once the
                // 5 are placed, the lines screen comes back with no further click.
                program.LocateRow("DataRepeater", 1);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueLinesScreen");

                // Row 2 is batch item B001. Its 10 are split over two bins and two batches, 4 + 6,
                // and the second Add completes the line and leads back.
                program.LocateRow("DataRepeater", 2);
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextBatch", "SEAL-2601");
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextBatch", "SEAL-2602");
                program.SetField("TextQuantity", "6");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueLinesScreen");

                // Row 3 is serial item S001. Scanning the one serial fills its quantity of 1, so
                // no Add is clicked before the lines screen returns.
                program.LocateRow("DataRepeater", 3);
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextSerial", "HS-0001");
                program.WaitFor("SalesIssueLinesScreen");
                // OK on the lines leads back to the document list, where the details and Post are
                // reached.
                program.Click("OK");
                program.WaitFor("SalesIssueScreen");
                // The customization data has a field for the details screen: the order shows the details mark.
                Assert.Equal(true, program.GetField("DataRepeater", "UIDetails", 1));
                // The details screen opens only from the mark, so the test taps it rather than
                // clicking a named control.
                TapDetails(program);
                program.WaitFor("SalesIssueDetailsScreen");
                program.SetField("U_DeliveryNote", "Gate 2");
                program.Click("OK");
                program.WaitFor("SalesIssueScreen");
                // Post is pressed on the document list, after the lines and details are filled in.
                program.Click("ButtonPost");

                // Messages strips everything up to " Message: ", so the entry starts with the
                // severity. The posted document's number follows the colon.
                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ", program.LastMessage);
                // Option 1 leaves the list for the main menu, where Stock can run again.
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // Each stock falls by exactly what was issued: I001 by 5, B001 by 4 + 6 = 10, and
                // S001 by 1.
                Assert.Equal(decimal.Parse(((string)before[0]).Split(' ')[0]) - 5, decimal.Parse(((string)Stock(program, "I001")).Split(' ')[0]));
                Assert.Equal(decimal.Parse(((string)before[1]).Split(' ')[0]) - 10, decimal.Parse(((string)Stock(program, "B001")).Split(' ')[0]));
                Assert.Equal(decimal.Parse(((string)before[2]).Split(' ')[0]) - 1, decimal.Parse(((string)Stock(program, "S001")).Split(' ')[0]));
            }
        }

        [Fact]
        public void ReserveInvoiceLineTakesAScannedItemAndOnlyItsOpenQuantityOfKnownSerials()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonSalesIssuePressed");
                program.WaitFor("SalesIssueScreen");
                // 9999 matches no document, so the field's validation logs an error naming it. The
                // harness answers the message box with OK unseen, so the test carries on.
                program.SetField("TextDocumentNumber", "9999");
                Assert.Equal("Error: " + AppLogic.TranslateText("SalesDocumentNotFound", "9999") + " ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // 4001 is a reserve invoice, so it opens its own lines screen rather than the
                // order lines.
                OpenSalesDocument(program, "4001");
                program.WaitFor("SalesIssueARReserveInvoiceLinesScreen");
                // The item field takes a bar code in place of an item code, and Add leads on to
                // the serial screen.
                program.SetField("TextItem", "2000000000060");
                // 2 are asked for, though the invoice has 1 open. The limit shows only at the
                // second serial, below.
                program.SetField("TextQuantity", "2");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A01");
                // LP-0001 is refused with an error that names it. The screen stays open for
                // another serial.
                program.SetField("TextSerial", "LP-0001");
                Assert.StartsWith("Error: ", program.LastMessage);
                Assert.Contains("LP-0001", program.LastMessage);
                // HS-0002 is taken from 01-A01. The bin then changes to 01-A02 before the next
                // serial.
                program.SetField("TextSerial", "HS-0002");
                program.SetField("TextBinLocation", "01-A02");
                // Clearing the log here means LastMessage can only come from HS-0003.
                program.ClearMessages();
                program.SetField("TextSerial", "HS-0003");

                // A second serial goes past the invoice's open 1. The result is a warning, built
                // with 1, not an error, and the quantities screen stays current rather than
                // returning to the lines.
                Assert.Equal("Warning: " + AppLogic.TranslateText("QuantityExceedsDocumentQuantity", 1M) + " ", program.LastMessage);
                Assert.Equal("SalesIssueQuantitiesSerialScreen", program.ScreenName);
            }
        }

        [Fact]
        public void APickSetToZeroStaysRemovedAfterTheUoMSelection()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                OpenSalesDocument(program, "3001");
                program.WaitFor("SalesIssueLinesScreen");
                // The first pass places 5 in 01-A01, so the line has a pick for the second pass to
                // set to zero.
                program.LocateRow("DataRepeater", 1);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueLinesScreen");

                // The second pass reopens the same line and updates the 01-A01 pick to 0.
                program.LocateRow("DataRepeater", 1);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "0");
                program.Click("ButtonUpdate");
                // List opens the UoM field's choose-from-list screen. Cancelling it returns to the
                // quantities screen, and the total must still begin "0 of", so the zeroed pick has
                // not come back.
                program.Click("TextUoM", BXMobileTester.ClickType.List);
                program.WaitFor("UoMSelectionScreen");
                program.Option("Cancel");
                program.WaitFor("SalesIssueQuantitiesNormalScreen");

                Assert.StartsWith("0 of ", (string)program.GetField("TextTotalQuantity"));
            }
        }

        [Fact]
        public void BatchQuantitiesTakeOnlyTheItemsBatchesWithStockInTheBin()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                OpenSalesDocument(program, "3002");
                program.WaitFor("SalesIssueLinesScreen");
                // Focus moves to row 2 and then back to row 1 before the quantity is typed. The
                // batch screen that follows is row 1's item, B002, as the stock error below shows.
                program.LocateRow("DataRepeater", 2);
                program.LocateRow("DataRepeater", 1);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesIssueQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A01");

                // SEAL-2601, the batch the first test takes for B001, is not found for this item.
                // The error names the batch.
                program.SetField("TextBatch", "SEAL-2601");
                Assert.Equal("Error: " + AppLogic.TranslateText("BatchIDNotFound", "SEAL-2601") + " ", program.LastMessage);
                program.SetField("TextBatch", "OIL-2611");
                // 100 goes past the bin's stock. The expected error is built with B002 and 60.
                program.SetField("TextQuantity", "100");
                program.Click("ButtonAdd");
                Assert.Equal("Error: " + AppLogic.TranslateText("NotEnoughCurrentStockForItem", "B002", 60M) + " ", program.LastMessage);
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");
                // 4 is within stock, and the total shows the 4 placed against the line's 5.
                Assert.Equal("4 of 5 PCS", program.GetField("TextTotalQuantity"));
            }
        }

        [Fact]
        public void BatchSalesOrderOfScannedBatchAndSerialIsListedAndPosted()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonBatchSOCreationPressed");
                program.WaitFor("CreateSOWithBatchScreen");
                program.SetField("TextCustomer", "C200");
                program.Click("OK");
                program.WaitFor("CreateSOLinesWithBatchScreen");
                // An unknown batch or serial only warns that no stock was found. OIL-2611 then
                // adds a batch line, and HS-0002 adds a serial line, read back from row 2.
                program.SetField("TextBatchSerial", "NOPE-1");
                Assert.Equal("Warning: " + AppLogic.TranslateText("StockNotFound") + " ", program.LastMessage);
                program.SetField("TextBatchSerial", "OIL-2611");
                program.SetField("TextBatchSerial", "HS-0002");
                Assert.Equal("HS-0002", program.GetField("DataRepeater", "SerialNumber", 2));
                // OK returns to the order list, whose row 1 carries the customer entered.
                program.Click("OK");
                program.WaitFor("CreateSOWithBatchScreen");
                Assert.Equal("C200", program.GetField("DataRepeater", "CardCode", 1));
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedSalesOrders") + ": ", program.LastMessage);
                // AppLogic.Me is read on the UI thread. No sales order is left selected after the
                // posting.
                Assert.Equal(0, program.Ui(() => AppLogic.Me.SelectedSalesOrder == null ? 0 : 1));
            }
        }

        [Fact]
        public void PicksKeepToTheRecommendedBinAndBatchAndTheReleasedQuantity()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonPickingPressed");
                program.WaitFor("PickingScreen");
                // 55 is not a pick list, and the error names it.
                program.SetField("TextPickListNo", "55");
                Assert.Equal("Error: " + AppLogic.TranslateText("PickListNoNotFound", "55") + " ", program.LastMessage);
                program.SetField("TextPickListNo", "91");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");

                // On row 1, bin 01-A02 is refused with an error and 01-A01 is accepted.
                program.LocateRow("DataRepeater", 1);
                program.Click("OK");
                program.WaitFor("PickingLinesPickNormalScreen");
                program.SetField("TextBinLocation", "01-A02");
                Assert.StartsWith("Error: ", program.LastMessage);
                program.SetField("TextBinLocation", "01-A01");
                // 50 is over the line's 40. The warning shows "(40)" and the pick screen stays,
                // then 40 is accepted and the lines return.
                program.SetField("TextQuantity", "50");
                program.Click("OK");
                Assert.StartsWith("Warning: ", program.LastMessage);
                Assert.Contains("(40)", program.LastMessage);
                program.SetField("TextQuantity", "40");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");

                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("PickingLinesPickBatchScreen");
                program.SetField("TextBinLocation", "01-A01");
                // Messages are cleared after the bin is set, so the error checked is the batch's
                // own.
                program.ClearMessages();
                // In 01-A01, batch SEAL-2602 is refused for row 2 and SEAL-2601 is accepted.
                program.SetField("TextBatch", "SEAL-2602");
                Assert.StartsWith("Error: ", program.LastMessage);
                program.SetField("TextBatch", "SEAL-2601");
                program.SetField("TextQuantity", "10");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");

                // The picked quantities are read straight from the list's data source on the UI
                // thread. DataSource indexes from 0, so [0] and [1] are the harness's 1-based rows
                // 1 and 2.
                Assert.Equal(40M, program.Ui(() => ((BXMobileLMSData.PickListLineSerBatBin)((BXMobileClientFrameworkWM6.Controls.BXDataRepeater)program.Screen.Controls.Find("DataRepeater", true)[0]).DataSource[0]).PickedQuantity));
                Assert.Equal(10M, program.Ui(() => ((BXMobileLMSData.PickListLineSerBatBin)((BXMobileClientFrameworkWM6.Controls.BXDataRepeater)program.Screen.Controls.Find("DataRepeater", true)[0]).DataSource[1]).PickedQuantity));
            }
        }
        [Fact]
        public void ANegativeTypedBatchPickIsRefused()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonPickingPressed");
                program.WaitFor("PickingScreen");
                program.SetField("TextPickListNo", "91");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("PickingLinesPickBatchScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextBatch", "SEAL-2601");
                program.ClearMessages();
                // The negative quantity is refused by the field's validation as it is typed,
                // before any OK.
                program.SetField("TextQuantity", "-5");
                Assert.Equal("Error: " + AppLogic.TranslateText("EnterNumericValueGreaterThanZero") + " ", program.LastMessage);
            }
        }
        [Fact]
        public void PickListOfPlainBatchAndSerialPicksIsDeliveredAndMovesTheStockAndLeavesTheUnpickedRestOpen()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                object[] before = { Stock(program, "I001"), Stock(program, "B001"), Stock(program, "S001") };
                program.PressMenuButton("OnButtonPickingPressed");
                program.WaitFor("PickingScreen");
                program.SetField("TextPickListNo", "91");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");
                program.LocateRow("DataRepeater", 1);
                program.Click("OK");
                program.WaitFor("PickingLinesPickNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                // 15 and then 10 are picked on the same screen, 25 of the line's 40. The 15 left
                // stay open on order 3001, as checked at the end.
                program.SetField("TextQuantity", "15");
                program.Click("OK");
                program.SetField("TextQuantity", "10");
                program.Click("OK");
                // The screen stays open after a partial pick, so Back is chosen by caption to
                // reach the lines.
                program.Option("Back");
                program.WaitFor("PickingLinesScreen");
                program.LocateRow("DataRepeater", 2);
                program.Click("OK");
                program.WaitFor("PickingLinesPickBatchScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextBatch", "SEAL-2601");
                program.SetField("TextQuantity", "10");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");
                program.LocateRow("DataRepeater", 3);
                program.Click("OK");
                program.WaitFor("PickingLinesPickSerialScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.ClearMessages();
                // HS-0002 is refused for this pick. HS-0001 is accepted, and OK returns to the
                // lines.
                program.SetField("TextSerialNumber", "HS-0002");
                Assert.StartsWith("Error: ", program.LastMessage);
                program.SetField("TextSerialNumber", "HS-0001");
                program.Click("OK");
                program.WaitFor("PickingLinesScreen");
                // Deliver posts the picks as a delivery and logs the posted message.
                program.Click("ButtonDeliver");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // I001 falls by 15 + 10 = 25, B001 by 10, and S001 by 1.
                Assert.Equal(Quantity(before[0]) - 25, Quantity(Stock(program, "I001")));
                Assert.Equal(Quantity(before[1]) - 10, Quantity(Stock(program, "B001")));
                Assert.Equal(Quantity(before[2]) - 1, Quantity(Stock(program, "S001")));
                // The 15 of I001 not picked stay open on the order, its picked lines do not.
                OpenSalesDocument(program, "3001");
                program.WaitFor("SalesIssueLinesScreen");
                // "0 / 15 PCS" is row 1's quantity details for I001's unpicked rest. The row count
                // of 1 shows the other picked lines are no longer open.
                Assert.Equal("0 / 15 PCS", program.GetField("DataRepeater", "UIQuantityDetails", 1));
                Assert.Equal(1, program.Ui(() => ((BXMobileClientFrameworkWM6.Controls.BXDataRepeater)program.Screen.Controls.Find("DataRepeater", true)[0]).DataSource.Count));
            }
        }
        [Fact]
        public void PickListOfATransferRequestIsPostedAsATransferToTheChosenWarehouse()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal before = Quantity(Stock(program, "I001"));
                program.PressMenuButton("OnButtonPickingPressed");
                program.WaitFor("PickingScreen");
                // A partly picked list is still offered, and its line is picked once all of it is.
                foreach (string quantity in new[] { "5", "15" })
                {
                    // The second round starts on the pick screen left by the first. Back goes to
                    // the lines, and option 2 goes to the pick-list screen, where list 92 is
                    // loaded again.
                    if (quantity == "15")
                    {
                        program.Option("Back");
                        program.WaitFor("PickingLinesScreen");
                        Option(program, 2);
                        program.WaitFor("PickingScreen");
                    }
                    program.SetField("TextPickListNo", "92");
                    program.Click("ButtonReload");
                    // Row 1 of the reloaded list must still be list 92, although it is partly
                    // picked.
                    Assert.Equal(92, program.GetField("DataRepeater", "AbsEntry", 1));
                    program.Click("OK");
                    program.WaitFor("PickingLinesScreen");
                    program.LocateRow("DataRepeater", 1);
                    program.Click("OK");
                    program.WaitFor("PickingLinesPickNormalScreen");
                    program.SetField("TextBinLocation", "01-A01");
                    // 5 in the first round and 15 in the second, both from 01-A01, make 20 in all.
                    program.SetField("TextQuantity", quantity);
                    program.Click("OK");
                }
                program.WaitFor("PickingLinesScreen");
                Assert.Equal(BXMobileLMSData.Enums.VVPickStatus.VVPickStatusEnum.Picked, BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.PickListLines.Single(l => l.AbsEntry == 92).Status);
                program.Click("ButtonDeliver");
                program.WaitFor("PickingTransferTargetSelectionScreen");
                // OK without a target warehouse logs an error and stays on the screen. Warehouse
                // 02 is then entered and OK posts the transfer.
                program.Click("OK");
                Assert.Equal("Error: " + AppLogic.TranslateText("PleaseSelectAValidToLocationFirst") + " ", program.LastMessage);
                program.SetField("TextWHBinLocation", "02");
                program.Click("OK");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ", program.LastMessage);
                // The chosen target stays the program's warehouse-to choice; the next test's program starts without it.
                typeof(AppLogic).GetProperty("SelectedWarehouseTo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                program.WaitFor("PickingLinesScreen");
                // Option 2 leads from the lines back to the pick-list screen, and option 1 from
                // there to the main menu.
                Option(program, 2);
                program.WaitFor("PickingScreen");
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // The transfer takes 5 + 15 = 20 of I001 out of warehouse 01.
                Assert.Equal(before - 20, Quantity(Stock(program, "I001")));
            }
        }
        [Fact]
        public void PackingPutsScannedItemsOfADeliveryIntoANewPackageUpToTheirQuantity()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonPackingPressed");
                program.WaitFor("PackingScreen");
                // 6999 is not a delivery, so the not-found error names it.
                program.SetField("TextDeliveryDocNum", "6999");
                Assert.Equal("Error: " + AppLogic.TranslateText("DeliveryNotFound", "6999") + " ", program.LastMessage);
                program.SetField("TextDeliveryDocNum", "6001");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("PackingLinesScreen");
                program.Click("ButtonNewPackage");
                Assert.Equal("2", program.GetField("TextPackageNum"));
                program.Click("OK");
                program.WaitFor("PackingQuantitiesScreen");
                program.SetField("TextItem", "2000000000015");
                // 30 goes past the 15 still open to pack, and the error is built with 15. The 15
                // are then accepted.
                program.SetField("TextQuantity", "30");
                program.Click("ButtonAdd");
                Assert.Equal("Error: " + AppLogic.TranslateText("QuantityExceedsOpenQuantity", 15M) + " ", program.LastMessage);
                program.SetField("TextQuantity", "15");
                program.Click("ButtonAdd");
                program.Click("OK");
                program.WaitFor("PackingLinesScreen");

                BXMobileLMSData.DeliveryPackage package = BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.DeliveryPackages.Single(p => p.DocEntry == 61 && p.PackageNum == 2);
                Assert.Equal(15M, package.ItemsInPackage.Single(i => i.ItemCode == "I001").QuantityInPackage);
            }
        }
        [Fact]
        public void CashAndCarryDeliveryOfPlainBatchAndSerialItemsIsPostedMovesTheStockAndIsPackedAndReturnedByBatch()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = { Quantity(Stock(program, "I001")), Quantity(Stock(program, "B001")), Quantity(Stock(program, "S001")) };
                program.PressMenuButton("OnButtonCashAndCarryPressed");
                program.WaitFor("CreateDeliveryScreen");
                // Post stays hidden on the customer screen while nothing is prepared.
                Assert.False(program.Shown("ButtonPost"), "Post is shown with nothing to post");
                program.SetField("TextCustomer", "C100");
                program.Click("OK");
                program.WaitFor("CreateDeliveryLinesScreen");
                program.SetField("TextWarehouse", "01");

                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("CreateDeliveryQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("CreateDeliveryLinesScreen");

                program.SetField("TextItem", "B001");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.WaitFor("CreateDeliveryQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextBatch", "SEAL-2602");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.WaitFor("CreateDeliveryLinesScreen");

                program.SetField("TextItem", "S001");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("CreateDeliveryQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextSerial", "HS-0003");
                program.WaitFor("CreateDeliveryLinesScreen");
                // Option 2 leaves the lines for the customer screen, where Post is.
                Option(program, 2);
                program.WaitFor("CreateDeliveryScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ", program.LastMessage);
                // The message splits on colons into the severity, the translated text and the
                // number. As long as the translated text has no colon, index 2 trimmed is the
                // posted delivery's number.
                string delivery = program.LastMessage.Split(':')[2].Trim();
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // The delivery lowers I001 by 5, B001 by 3 and S001 by 1.
                Assert.Equal(before[0] - 5, Quantity(Stock(program, "I001")));
                Assert.Equal(before[1] - 3, Quantity(Stock(program, "B001")));
                Assert.Equal(before[2] - 1, Quantity(Stock(program, "S001")));

                // The posted delivery is packed by item, and its batch line is returned by batch.
                program.PressMenuButton("OnButtonPackingPressed");
                program.WaitFor("PackingScreen");
                program.SetField("TextDeliveryDocNum", delivery);
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("PackingLinesScreen");
                program.Click("ButtonNewPackage");
                program.Click("OK");
                program.WaitFor("PackingQuantitiesScreen");
                // I001 is packed by its bar code, all 5 delivered.
                program.SetField("TextItem", "2000000000015");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.Click("OK");
                program.WaitFor("PackingLinesScreen");
                program.Option("Back");
                program.WaitFor("PackingScreen");
                // One of the delivery's three items is packed, so the row's packed count ends with
                // ": 1 / 3".
                Assert.EndsWith(": 1 / 3", (string)program.GetField("DataRepeater", "UIPacked", 1));
                Option(program, 1);
                program.WaitFor("MainMenuScreen");

                program.PressMenuButton("OnButtonSalesReturnPressed");
                program.WaitFor("SalesReturnScreen");
                program.SetField("TextDeliveryDocNum", delivery);
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("SalesReturnLinesScreen");
                // The batch line's 3 are returned to the bin and batch they left, 01-A02 and
                // SEAL-2602, and row 2 shows 3 / 3.
                program.SetField("TextItem", "B001");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextBatch", "SEAL-2602");
                program.SetField("TextQuantity", "3");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnLinesScreen");
                Assert.Equal("3 / 3 PCS", program.GetField("DataRepeater", "UIQuantity", 2));
                program.Click("OK");
                program.WaitFor("SalesReturnScreen");
                // Of the three lines, one now has a return prepared.
                Assert.EndsWith(": 1 / 3", (string)program.GetField("DataRepeater", "UILineCount", 1));
                program.Click("ButtonPost");

                // The regex fixes the message to the translated text, a colon, a single number and
                // the trailing space that MainForm's log entry keeps.
                Assert.Matches("^Information: " + AppLogic.TranslateText("SuccessfullyPostedSalesReturns") + @": \d+ $", program.LastMessage);
                Assert.EndsWith(": 0 / 2", (string)program.GetField("DataRepeater", "UILineCount", 1));
            }
        }
        [Fact]
        public void BatchDeliveryOfAnOrdersScannedBatchIsPostedAndMovesTheBatchStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonBatchSOCreationPressed");
                program.WaitFor("CreateSOWithBatchScreen");
                program.SetField("TextCustomer", "C200");
                program.Click("OK");
                program.WaitFor("CreateSOLinesWithBatchScreen");
                // A sales order is made from the scanned batch OIL-2692 alone. Its number is cut
                // from the posted message as in the cash and carry test.
                program.SetField("TextBatchSerial", "OIL-2692");
                program.Click("OK");
                program.WaitFor("CreateSOWithBatchScreen");
                program.Click("ButtonPost");
                string order = program.LastMessage.Split(':')[2].Trim();
                // Option 2 here leads from the order screen to the main menu.
                Option(program, 2);
                program.WaitFor("MainMenuScreen");
                // B002's stock is read after the order is posted and before the delivery, so only
                // the delivery's effect is measured.
                decimal before = Quantity(Stock(program, "B002"));

                program.PressMenuButton("OnButtonBatchDeliveryPressed");
                program.WaitFor("BatchDeliveryScreen");
                program.SetField("TextDocumentNumber", order);
                program.Click("ButtonReload");
                // Post stays hidden after Reload, while no batch has been scanned yet.
                Assert.False(program.Shown("ButtonPost"), "Post is shown with nothing to post");
                program.Click("OK");
                program.WaitFor("BatchDeliveryLinesScreen");
                // OIL-2611 is not among the order's batches, so it only warns and the lines screen
                // stays. OIL-2692 is then scanned.
                program.SetField("TextBatchNumber", "OIL-2611");
                Assert.Equal("Warning: " + AppLogic.TranslateText("BatchNumberNotFoundInList", "OIL-2611") + " ", program.LastMessage);
                program.SetField("TextBatchNumber", "OIL-2692");
                program.Click("OK");
                program.WaitFor("BatchDeliveryScreen");
                // This order also shows the details mark, so the delivery note is filled in
                // through the details screen as in the first test.
                Assert.Equal(true, program.GetField("DataRepeater", "UIDetails", 1));
                TapDetails(program);
                program.WaitFor("SalesIssueDetailsScreen");
                program.SetField("U_DeliveryNote", "Gate 2");
                program.Click("OK");
                program.WaitFor("BatchDeliveryScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // The stock falls by 10, though no quantity was typed in either job.
                Assert.Equal(before - 10, Quantity(Stock(program, "B002")));
            }
        }
        [Fact]
        public void SalesReturnOnADeliveryOfPlainAndSerialItemsWithFolioNumbersIsPostedAndMovesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.Configuration.FolioNumberingEnabled = true;
                program.StartAndLogin();
                decimal[] before = { Quantity(Stock(program, "I001")), Quantity(Stock(program, "S002")) };
                program.PressMenuButton("OnButtonSalesReturnPressed");
                program.WaitFor("SalesReturnScreen");
                program.SetField("TextDeliveryDocNum", "6999");
                // 6999 is unknown here too, and the check only requires an error.
                Assert.StartsWith("Error: ", program.LastMessage);
                program.SetField("TextDeliveryDocNum", "6001");
                program.Click("ButtonReload");
                Assert.False(program.Shown("ButtonPost"), "Post is shown with nothing to post");
                program.Click("OK");
                program.WaitFor("SalesReturnLinesScreen");

                program.SetField("TextItem", "I001");
                // 30 is refused, and the lines screen stays current. 5 then opens the quantities
                // screen.
                program.SetField("TextQuantity", "30");
                program.Click("ButtonAdd");
                Assert.Equal("SalesReturnLinesScreen", program.ScreenName);
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "5");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnLinesScreen");

                program.SetField("TextItem", "S002");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A02");
                // LP-0001 is refused because a returned serial must match the delivery. LP-0003 is
                // accepted and leads back to the lines.
                program.SetField("TextSerial", "LP-0001");
                Assert.StartsWith("Error: " + AppLogic.TranslateText("SerialNumberMustBeTheSameAsInTheDelivery", "").TrimEnd(), program.LastMessage);
                program.SetField("TextSerial", "LP-0003");
                program.WaitFor("SalesReturnLinesScreen");
                Assert.True(program.Shown("ButtonPOI"), "POI is not shown");
                program.Click("ButtonPOI");
                program.WaitFor("FolioNumberingScreen");
                // 123456 has six digits, over the five allowed. 123 is accepted with folios 100 to
                // 110.
                program.SetField("POINumber", "123456");
                program.Click("OK");
                Assert.Equal("Error: " + AppLogic.TranslateText("PoiCodeMustBeAPositiveNumberUpToFiveDigits") + " ", program.LastMessage);
                program.SetField("POINumber", "123");
                program.SetField("FolioNumberFrom", "100");
                program.SetField("FolioNumberTo", "110");
                program.Click("OK");
                program.WaitFor("SalesReturnLinesScreen");
                // The POI entered is kept on the selected delivery, read on the UI thread.
                Assert.Equal("123", program.Ui(() => AppLogic.Me.SelectedDelivery.SalesReturnPOI));
                program.Click("OK");
                program.WaitFor("SalesReturnScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedSalesReturns") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // A return adds stock: I001 rises by 5 and S002 by 1.
                Assert.Equal(before[0] + 5, Quantity(Stock(program, "I001")));
                Assert.Equal(before[1] + 1, Quantity(Stock(program, "S002")));
            }
        }
        [Fact]
        public void SalesReturnByRequestIsPostedAndMovesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal before = Quantity(Stock(program, "I002"));
                program.PressMenuButton("OnButtonSalesReturnByRequestPressed");
                program.WaitFor("SalesReturnScreen");
                // 7001 is entered in the delivery number field, though this job starts from the
                // return request menu button.
                program.SetField("TextDeliveryDocNum", "7001");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("SalesReturnLinesScreen");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextQuantity", "1");
                program.Click("ButtonAdd");
                program.WaitFor("SalesReturnLinesScreen");
                // Row 1 shows the 1 prepared against the line's 1.
                Assert.Equal("1 / 1 PCS", program.GetField("DataRepeater", "UIQuantity", 1));
                program.Click("OK");
                program.WaitFor("SalesReturnScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedSalesReturns") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // I002 rises by the 1 returned.
                Assert.Equal(before + 1, Quantity(Stock(program, "I002")));
            }
        }
        [Fact]
        public void CreditNoteAddsToWhatIsPreparedTakesOnlyTheInvoicedBatchAndMovesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal before = Quantity(Stock(program, "B002"));
                program.PressMenuButton("OnButtonCreditNotePressed");
                program.WaitFor("CreditNoteScreen");
                program.SetField("TextInvoiceDocNum", "5001");
                program.Click("ButtonReload");
                // Post stays hidden until a credit note line is prepared.
                Assert.False(program.Shown("ButtonPost"), "Post is shown with nothing to post");
                program.Click("OK");
                program.WaitFor("CreditNoteLinesScreen");
                // Two rounds of 3 and 2 on the same item add up, so the line shows 5 / 30 rather
                // than the last amount alone.
                foreach (string quantity in new[] { "3", "2" })
                {
                    program.SetField("TextItem", "I001");
                    program.SetField("TextQuantity", quantity);
                    program.Click("ButtonAdd");
                    program.WaitFor("CreditNoteQuantitiesNormalScreen");
                    program.SetField("TextBinLocation", "01-A01");
                    program.SetField("TextQuantity", quantity);
                    program.Click("ButtonAdd");
                    program.WaitFor("CreditNoteLinesScreen");
                }
                Assert.Equal("5 / 30 PCS", program.GetField("DataRepeater", "UIQuantity", 1));
                program.SetField("TextItem", "B002");
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");
                program.WaitFor("CreditNoteQuantitiesBatchScreen");
                // In 01-B01, OIL-2693 is refused with an error and OIL-2691 is accepted.
                program.SetField("TextBinLocation", "01-B01");
                program.ClearMessages();
                program.SetField("TextBatch", "OIL-2693");
                Assert.StartsWith("Error: ", program.LastMessage);
                program.SetField("TextBatch", "OIL-2691");
                program.SetField("TextQuantity", "4");
                program.Click("ButtonAdd");
                program.WaitFor("CreditNoteLinesScreen");
                program.Click("OK");
                program.WaitFor("CreditNoteScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedCreditNotes") + ": ", program.LastMessage);
                // After posting, the row's returned count ends with ": 0 / 1".
                Assert.EndsWith(": 0 / 1", (string)program.GetField("DataRepeater", "UIReturned", 1));
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // The credit note returns the 4 of B002 to stock.
                Assert.Equal(before + 4, Quantity(Stock(program, "B002")));
            }
        }
    }
}
