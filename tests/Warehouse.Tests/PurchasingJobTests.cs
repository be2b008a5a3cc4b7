/*
 * Drives whole warehouse jobs through ProgramHarness the way a user would. Each test starts and
 * logs in a fresh program and records stock totals with the stock query. It then walks a job's
 * document, lines and quantities screens by setting fields and clicking, posts, and asserts the
 * posted message and the stock change per item. Stocks, Moved, Receive and OpenDocument carry the
 * repeated screen walks; Stocks and OpenDocument expect to start on the main menu, and Receive on
 * a lines screen. Two tests switch on folio numbering in the demo configuration, reached through
 * LMSDemoDB.Me, before starting the program.
 */
using MelneTor;
using System.Linq;
using Xunit;

namespace Warehouse.Tests
{
    /// <summary>
    /// The purchasing and production jobs from the main menu against the stand-in's demo data:
    /// purchase order 1001 (I002, batch item B001, serial item S001, I001), A/P reserve invoice 1101
    /// (20 L of batch item B002), goods return request 1201 (I001, B001, S001) and production
    /// orders 8001 (product P001, components I001, B001, S002, by-product P002), 8002 (batch
    /// product B002, by-products B001 and S001) and 8003 (serial product S001), all in warehouse 01.
    /// </summary>
    public class PurchasingJobTests
    {
        /// <summary>
        /// Runs the screen's option handler on the UI thread. The waits after each call show option
        /// 1 leading back one screen: from a quantities screen to its lines screen, or from a
        /// document screen to the main menu.
        /// </summary>
        private static void Option(ProgramHarness program, int id)
        {
            program.Ui(() => program.Screen.OnOptionClicked(id));
        }

        /// <summary>
        /// The totals the stock query shows for the items in warehouse 01 (e.g. "24.0 PCS" gives 24).
        /// </summary>
        private static decimal[] Stocks(ProgramHarness program, params string[] itemCodes)
        {
            // One total per item code, in the order the codes are given.
            decimal[] totals = new decimal[itemCodes.Length];
            for (int i = 0; i < itemCodes.Length; i++)
            {
                // Each item takes its own round trip from the main menu and back, so the caller
                // must be on the main menu and is left there.
                program.PressMenuButton("OnButtonQueryStocksPressed");
                program.WaitFor("QueryStocksScreen");
                program.SetField("TextWHBinLocation", "01");
                program.SetField("TextItem", itemCodes[i]);
                program.Click("OK");
                string total = (string)program.GetField("TextTotalQuantity");
                // A blank total counts as 0. Otherwise only the text before the first space is
                // parsed, with the invariant culture, so '.' is read as the decimal point whatever
                // the machine's culture.
                totals[i] = total == string.Empty ? 0 : decimal.Parse(total.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
            }
            return totals;
        }

        /// <summary>
        /// What the stock query shows now less what it showed before, item by item.
        /// </summary>
        private static decimal[] Moved(ProgramHarness program, decimal[] before, params string[] itemCodes)
        {
            // before must hold totals for the same items in the same order, because the difference
            // is taken index by index and written over the fresh totals. For example, 30 before
            // and 20 after gives -10.
            decimal[] after = Stocks(program, itemCodes);
            for (int i = 0; i < after.Length; i++)
            {
                after[i] -= before[i];
            }
            return after;
        }

        /// <summary>
        /// On a lines screen: the item, a quantity (none for serials), Add, and on its quantities
        /// screen the bin, the batch and quantity and Add, or the serials, back to the lines screen.
        /// </summary>
        private static void Receive(ProgramHarness program, string linesScreen, string item, string quantity, string quantitiesScreen, string bin, string batch, params string[] serials)
        {
            program.SetField("TextItem", item);
            // Serial items take no quantity on the lines screen; their count comes from the
            // serials scanned.
            if (serials.Length == 0)
            {
                program.SetField("TextQuantity", quantity);
            }
            program.Click("ButtonAdd");
            program.WaitFor(quantitiesScreen);
            program.SetField("TextBinLocation", bin);
            foreach (string serial in serials)
            {
                // Each serial is typed on its own; a serial typed twice on one screen is refused,
                // as a later test shows.
                program.SetField("TextSerial", serial);
            }
            // A serial screen with no total to reach stays open until OK.
            if (serials.Length > 0 && program.ScreenName == quantitiesScreen)
            {
                program.Click("OK");
            }
            // Plain and batch items book their quantity on the quantities screen; batch is null
            // for plain items, so no batch is typed for them.
            if (serials.Length == 0)
            {
                if (batch != null)
                {
                    program.SetField("TextBatch", batch);
                }
                program.SetField("TextQuantity", quantity);
                // The component return screens show their own Add in place of the hidden one.
                program.Click(quantitiesScreen.StartsWith("ReturnComponents") ? "ButtonAddComp" : "ButtonAdd");
            }
            // Every path ends back on the lines screen, so calls can be chained for the next item.
            program.WaitFor(linesScreen);
        }

        private static void OpenDocument(ProgramHarness program, string menuButton, string screen, string numberField, string number, string reloadButton)
        {
            // OK is clicked right after the reload. The caller waits for the lines screen itself
            // because its name depends on the document: document 1101 opens
            // GoodsReceiptPOAPReserveInvoiceLinesScreen.
            program.PressMenuButton(menuButton);
            program.WaitFor(screen);
            program.SetField(numberField, number);
            program.Click(reloadButton);
            program.Click("OK");
        }

        [Fact]
        public void GoodsReceiptOfAPurchaseOrdersPlainBatchAndSerialLinesPostsAReceiptAndMovesTheStock()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                // Totals are read before the job so that Moved shows only this test's change.
                decimal[] before = Stocks(program, "I002", "B001", "S001");
                OpenDocument(program, "OnButtonGRPOPressed", "GoodsReceiptPOScreen", "TextDocumentNumber", "1001", "ButtonReload");
                program.WaitFor("GoodsReceiptPOLinesScreen");

                // A bar code typed in the item field, with quantity and bin already on the lines
                // screen, books the line at once with no quantities screen to wait for; I002
                // rising by 4 at the end shows which item it booked.
                program.SetField("TextItem", "2000000000039");
                program.SetField("TextQuantity", "4");
                program.SetField("TextBinLocation", "01-A02");
                program.Click("ButtonAdd");
                Receive(program, "GoodsReceiptPOLinesScreen", "B001", "10", "GoodsReceiptPOQuantitiesBatchScreen", "01-A01", "SEAL-2603");
                Receive(program, "GoodsReceiptPOLinesScreen", "S001", null, "GoodsReceiptPOQuantitiesSerialScreen", "01-A02", null, "HS-0101", "HS-0102");
                // Row 1 of the lines list reads 4 / 10 PCS after the bar-code add of 4.
                Assert.Equal("4 / 10 PCS", program.GetField("DataRepeater", "UIQuantityDetails", 1));
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOScreen");
                program.Click("ButtonPost");
                program.WaitFor("GoodsReceiptPOPostSelectionScreen");
                // Post leads through the selection screen; its OK posts and returns to the
                // document screen, with the new receipt's number, 501, in the message.
                program.Click("OK");

                program.WaitFor("GoodsReceiptPOScreen");
                Assert.Equal("Information: " + AppLogic.TranslateText("SuccessfullyPostedGoodsReceiptPOs") + ": 501 ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // 4 of I002, 10 of batch SEAL-2603 for B001, and one unit per serial, HS-0101 and
                // HS-0102, so S001 rises by 2.
                Assert.Equal(new decimal[] { 4, 10, 2 }, Moved(program, before, "I002", "B001", "S001"));

                // The posted batch is no longer prepared on the order line.
                OpenDocument(program, "OnButtonGRPOPressed", "GoodsReceiptPOScreen", "TextDocumentNumber", "1001", "ButtonReload");
                program.WaitFor("GoodsReceiptPOLinesScreen");
                program.SetField("TextItem", "B001");
                program.SetField("TextQuantity", "2");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsReceiptPOQuantitiesBatchScreen");
                // A fresh quantities screen for 2 of B001 starts at 0, so the batch booked before
                // does not carry over.
                Assert.Equal("0 of 2 PCS", program.GetField("TextTotalQuantity"));
            }
        }

        [Fact]
        public void ReserveInvoiceLinesRefuseMoreThanTheOpenQuantityAndPostWhatIsOpen()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                // Folio numbering is switched on in the demo configuration before the program
                // starts, ahead of the posting step that needs it.
                BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.Configuration.FolioNumberingEnabled = true;
                program.StartAndLogin();
                decimal[] before = Stocks(program, "B002");
                OpenDocument(program, "OnButtonGRPOPressed", "GoodsReceiptPOScreen", "TextDocumentNumber", "1101", "ButtonReload");
                program.WaitFor("GoodsReceiptPOAPReserveInvoiceLinesScreen");
                program.SetField("TextItem", "B002");
                // Asking for 25 here is the over-delivery case: the warning below names an excess
                // of 5, which leaves 20 open on the line.
                program.SetField("TextQuantity", "25");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsReceiptPOQuantitiesBatchScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextBatch", "OIL-2612");
                program.SetField("TextQuantity", "25");
                program.Click("ButtonAdd");

                // The warning names the excess, 25 - 20 = 5. Option 1 then steps back to the lines
                // screen, where Receive books the open 20.
                Assert.Equal("Warning: " + AppLogic.TranslateText("QuantityExceedsDocumentQuantity", 5m) + " ", program.LastMessage);
                Option(program, 1);
                Receive(program, "GoodsReceiptPOAPReserveInvoiceLinesScreen", "B002", "20", "GoodsReceiptPOQuantitiesBatchScreen", "01-A02", "OIL-2612");
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOScreen");
                program.Click("ButtonPost");
                program.WaitFor("GoodsReceiptPOPostSelectionScreen");
                // Folio numbering is on: the receipt is posted only with a POI code and folio numbers.
                Assert.True(program.Shown("POINumber"), "POI is not shown");
                program.Click("OK");
                // OK without a POI code gives this error and leaves the post screen open for the
                // fields below.
                Assert.Equal("Error: " + AppLogic.TranslateText("PoiCodeMustBeAPositiveNumberUpToFiveDigits") + " ", program.LastMessage);
                program.SetField("POINumber", "123");
                program.SetField("FolioNumberFrom", "100");
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOScreen");
                Assert.Equal("Information: " + AppLogic.TranslateText("SuccessfullyPostedGoodsReceiptPOs") + ": 501 ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // Only the 20 accepted litres reach the stock, not the 25 first asked for.
                Assert.Equal(new decimal[] { 20 }, Moved(program, before, "B002"));
            }
        }

        [Fact]
        public void UnknownDocumentNumbersAndASerialScannedTwiceGiveTheirMessages()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonGRPOPressed");
                program.WaitFor("GoodsReceiptPOScreen");
                // Typing the number alone runs the lookup, without Reload, and an unknown number
                // gives the error at once.
                program.SetField("TextDocumentNumber", "9999");
                Assert.Equal("Error: " + AppLogic.TranslateText("PurchaseDocumentNotFound", "9999") + " ", program.LastMessage);
                program.SetField("TextSupplier", "V999");
                // Checked among all messages rather than only the last one, so a later message
                // cannot hide it.
                Assert.Contains("Error: " + AppLogic.TranslateText("SupplierIDNotFound", "V999") + " ", program.Messages);

                program.SetField("TextDocumentNumber", "1001");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOLinesScreen");
                program.SetField("TextItem", "S001");
                program.Click("ButtonAdd");
                program.WaitFor("GoodsReceiptPOQuantitiesSerialScreen");
                program.SetField("TextBinLocation", "01-A02");
                program.SetField("TextSerial", "HS-0101");
                program.SetField("TextSerial", "HS-0101");
                // The second scan of the same serial on one quantities screen is refused with this
                // error.
                Assert.Equal("Error: " + AppLogic.TranslateText("SerialNumberAlreadyScanned", "HS-0101") + " ", program.LastMessage);
            }
        }

        [Fact]
        public void FreeGoodsReceiptForASupplierChosenFromTheListPostsAReceiptOfPlainBatchAndSerialItems()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.Configuration.FolioNumberingEnabled = true;
                program.StartAndLogin();
                decimal[] before = Stocks(program, "I002", "B001", "S002", "I001");
                program.PressMenuButton("OnButtonFreeGRPOPressed");
                program.WaitFor("CreateGoodsReceiptPOScreen");
                // A list click on the supplier field opens the partner selection screen instead of
                // taking a typed code.
                program.Click("TextSupplier", BXMobileTester.ClickType.List);
                program.WaitFor("BusinessPartnerSelectionScreen");
                // An empty search lists every supplier.
                program.Click("ButtonReload");
                // Row 2 of the unfiltered list is Bluestone Metals. After the search below it is
                // the partner OK picks, as the supplier shown on the lines screen proves.
                Assert.Equal("Bluestone Metals", program.GetField("DataRepeater", "CardName", 2));
                program.SetField("TextCardNameSearch", "Blue");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("CreateGoodsReceiptPOScreen");
                program.Click("OK");
                program.WaitFor("CreateGoodsReceiptPOLinesScreen");
                Assert.Equal("V200 * Bluestone Metals", program.GetField("TextSupplier"));

                // With warehouse, item, quantity and bin all on the lines screen, Add books I002
                // without opening a quantities screen.
                program.SetField("TextWarehouse", "01");
                program.SetField("TextItem", "I002");
                program.SetField("TextQuantity", "3");
                program.SetField("TextBinLocation", "01-A02");
                program.Click("ButtonAdd");
                // I001 and B001 are bought in boxes of 10: 2 boxes are 20 in stock, 6 boxes 60.
                // With no bin on the lines screen, I001 goes through its quantities screen.
                program.SetField("TextBinLocation", string.Empty);
                Receive(program, "CreateGoodsReceiptPOLinesScreen", "I001", "2", "CreateGoodsReceiptPOQuantitiesNormalScreen", "01-A01", null);
                Receive(program, "CreateGoodsReceiptPOLinesScreen", "B001", "6", "CreateGoodsReceiptPOQuantitiesBatchScreen", "01-A01", "SEAL-2604");
                Receive(program, "CreateGoodsReceiptPOLinesScreen", "S002", null, "CreateGoodsReceiptPOQuantitiesSerialScreen", "01-A02", null, "LP-0101", "LP-0102");
                // With folio numbering on, the lines screen shows a POI button; the POI code and
                // first folio number are entered on its own screen.
                Assert.True(program.Shown("ButtonPOI"), "POI is not shown");
                program.Click("ButtonPOI");
                program.WaitFor("FolioNumberingScreen");
                program.SetField("POINumber", "123");
                program.SetField("FolioNumberFrom", "100");
                program.Click("OK");
                program.WaitFor("CreateGoodsReceiptPOLinesScreen");
                program.Click("OK");
                program.WaitFor("CreateGoodsReceiptPOScreen");
                // Row 1 of the document screen's list flags the POI entered above.
                Assert.Equal(true, program.GetField("DataRepeater", "UIPOIPresent", 1));
                Assert.True(program.Shown("ButtonPost"), "Post is not shown");
                program.Click("ButtonPost");

                Assert.Equal("Information: " + AppLogic.TranslateText("SuccessfullyCreatedGoodsReceiptPOs") + ": 501 ", program.LastMessage);
                // The demo database's last goods receipt holds the POI code given on the folio
                // screen.
                Assert.Equal("123", BXMobileLMSClient.Demo.LMSDemoDB.Me.DB.GoodsReceiptPOs.Last().POI);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");

                // The received batch and serial go on to the next job.
                OpenDocument(program, "OnButtonIssueForProdPressed", "IssueForProductionScreen", "TextProductionOrderNo", "8001", "ButtonReload");
                program.WaitFor("IssueForProductionLinesScreen");
                Receive(program, "IssueForProductionLinesScreen", "B001", "5", "IssueForProductionQuantitiesBatchScreen", "01-A01", "SEAL-2604");
                Receive(program, "IssueForProductionLinesScreen", "S002", null, "IssueForProductionQuantitiesSerialScreen", "01-A02", null, "LP-0101");
                program.Click("OK");
                program.WaitFor("IssueForProductionScreen");
                program.Click("ButtonPost");
                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedIssueForProductions") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // I002 +3; B001 +60 received - 5 issued = 55; S002 +2 serials - 1 issued = 1; I001
                // +20 from its 2 boxes.
                Assert.Equal(new decimal[] { 3, 55, 1, 20 }, Moved(program, before, "I002", "B001", "S002", "I001"));
            }
        }

        [Fact]
        public void PurchaseReturnOfAReturnRequestsPlainBatchAndSerialLinesTakesTheStockOut()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = Stocks(program, "I001", "B001", "S001");
                program.PressMenuButton("OnButtonPurchaseReturnPressed");
                program.WaitFor("GoodsReceiptPOScreen");
                // Purchase return reuses the goods receipt screens; a number that is not a return
                // request is refused.
                program.SetField("TextDocumentNumber", "1299");
                Assert.Equal("Error: " + AppLogic.TranslateText("GoodsReturnRequestDocumentNotFound", "1299") + " ", program.LastMessage);
                program.SetField("TextDocumentNumber", "1201");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOLinesScreen");

                // I001 takes its quantity and bin on the lines screen, so no quantities screen
                // opens for it.
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "30");
                program.SetField("TextBinLocation", "01-A01");
                program.Click("ButtonAdd");
                Receive(program, "GoodsReceiptPOLinesScreen", "B001", "5", "GoodsReceiptPOQuantitiesBatchScreen", "01-A01", "SEAL-2601");
                Receive(program, "GoodsReceiptPOLinesScreen", "S001", null, "GoodsReceiptPOQuantitiesSerialScreen", "01-A01", null, "HS-0001");
                program.Click("OK");
                program.WaitFor("GoodsReceiptPOScreen");
                program.Click("ButtonPost");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedGoodsReturn") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // The return takes stock out: 30 of I001, 5 of SEAL-2601 and serial HS-0001.
                Assert.Equal(new decimal[] { -30, -5, -1 }, Moved(program, before, "I001", "B001", "S001"));
            }
        }

        [Fact]
        public void IssueForProductionOfPlainBatchAndSerialComponentsThenTheirReturn()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = Stocks(program, "I001", "B001", "S002");
                OpenDocument(program, "OnButtonIssueForProdPressed", "IssueForProductionScreen", "TextProductionOrderNo", "8001", "ButtonReload");
                program.WaitFor("IssueForProductionLinesScreen");
                Receive(program, "IssueForProductionLinesScreen", "I001", "10", "IssueForProductionQuantitiesNormalScreen", "01-A01", null);
                Receive(program, "IssueForProductionLinesScreen", "B001", "5", "IssueForProductionQuantitiesBatchScreen", "01-A01", "SEAL-2601");
                Receive(program, "IssueForProductionLinesScreen", "S002", null, "IssueForProductionQuantitiesSerialScreen", "01-A02", null, "LP-0001");
                program.Click("OK");
                program.WaitFor("IssueForProductionScreen");
                program.Click("ButtonPost");
                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedIssueForProductions") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // Issuing 10, 5 and one serial lowers the three totals by exactly those amounts.
                Assert.Equal(new decimal[] { -10, -5, -1 }, Moved(program, before, "I001", "B001", "S002"));

                // The component return has its own reload button, and Receive picks ButtonAddComp
                // on its quantities screens.
                OpenDocument(program, "OnButtonProdReturnPressed", "ReturnComponentsScreen", "TextProductionOrderNo", "8001", "ButtonReloadComp");
                program.WaitFor("ReturnComponentsLinesScreen");
                Receive(program, "ReturnComponentsLinesScreen", "I001", "4", "ReturnComponentsQuantitiesNormalScreen", "01-A02", null);
                Receive(program, "ReturnComponentsLinesScreen", "B001", "2", "ReturnComponentsQuantitiesBatchScreen", "01-A01", "SEAL-2601");
                Receive(program, "ReturnComponentsLinesScreen", "S002", null, "ReturnComponentsQuantitiesSerialScreen", "01-A02", null, "LP-0001");
                Assert.Equal("4 / 18 PCS", program.GetField("DataRepeater", "UIQuantityDetails", 1));
                program.Click("OK");
                program.WaitFor("ReturnComponentsScreen");
                program.Click("ButtonPostComp");
                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // Net of issue and return: I001 -10 + 4 = -6, B001 -5 + 2 = -3, and LP-0001 coming
                // back gives S002 -1 + 1 = 0.
                Assert.Equal(new decimal[] { -6, -3, 0 }, Moved(program, before, "I001", "B001", "S002"));
            }
        }

        [Fact]
        public void UnknownOrderIssueOverTheStockAndReturnOverTheIssuedQuantityGiveTheirMessages()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                program.PressMenuButton("OnButtonIssueForProdPressed");
                program.WaitFor("IssueForProductionScreen");
                // Typing an unknown order number gives the error without Reload.
                program.SetField("TextProductionOrderNo", "8999");
                Assert.Equal("Error: " + AppLogic.TranslateText("ProductionOrderNumberNotFound", "8999") + " ", program.LastMessage);
                program.SetField("TextProductionOrderNo", "8001");
                program.Click("ButtonReload");
                program.Click("OK");
                program.WaitFor("IssueForProductionLinesScreen");
                program.SetField("TextItem", "I001");
                // 600 of I001 is the quantity the quantities screen refuses with a stock error
                // once bin 01-A01 is given.
                program.SetField("TextQuantity", "600");
                program.Click("ButtonAdd");
                program.WaitFor("IssueForProductionQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "600");
                program.Click("ButtonAdd");
                // Only the start is compared, because the second translation argument is passed
                // empty.
                Assert.StartsWith("Error: " + AppLogic.TranslateText("NotEnoughCurrentStockForItem", "I001", ""), program.LastMessage);
                Option(program, 1);
                program.WaitFor("IssueForProductionLinesScreen");
                program.Click("OK");
                program.WaitFor("IssueForProductionScreen");
                // Leaves the issue job without posting, so the return job below opens against
                // order 8001 with nothing issued by this test.
                Option(program, 1);

                OpenDocument(program, "OnButtonProdReturnPressed", "ReturnComponentsScreen", "TextProductionOrderNo", "8001", "ButtonReloadComp");
                program.WaitFor("ReturnComponentsLinesScreen");
                program.SetField("TextItem", "I001");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAdd");
                program.WaitFor("ReturnComponentsQuantitiesNormalScreen");
                program.SetField("TextBinLocation", "01-A01");
                program.SetField("TextQuantity", "10");
                program.Click("ButtonAddComp");
                // The warning for the 10 asked names an excess of 2.
                Assert.Equal("Warning: " + AppLogic.TranslateText("QuantityExceedsIssuedQuantity", 2m) + " ", program.LastMessage);
            }
        }

        [Fact]
        public void ReceiptFromProductionOfAPlainABatchAndASerialProduct()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = Stocks(program, "P001", "B002", "S001");
                program.PressMenuButton("OnButtonReceiptFromProdPressed");
                program.WaitFor("ReceiptFromProductionScreen");
                // Each entry holds the order number, the quantities screen and the batch. The
                // serial order 8003 has only two entries, which selects the serial branch below.
                foreach (string[] receipt in new[] { new[] { "8001", "ReceiptFromProductionQuantitiesNormalScreen", null }, new[] { "8002", "ReceiptFromProductionQuantitiesBatchScreen", "OIL-2613" }, new[] { "8003", "ReceiptFromProductionQuantitiesSerialScreen" } })
                {
                    program.SetField("TextProductionOrderNo", receipt[0]);
                    program.Click("ButtonReloadReceipt");
                    program.Click("OK");
                    program.WaitFor(receipt[1]);
                    program.SetField("TextBinLocation", "01-A02");
                    // The serial screen for 8003 is left by scanning alone: after the two serials,
                    // the wait below finds the document screen with no OK clicked.
                    if (receipt.Length == 2)
                    {
                        program.SetField("TextSerial", "HS-0201");
                        program.SetField("TextSerial", "HS-0202");
                    }
                    else
                    {
                        if (receipt[2] != null)
                        {
                            program.SetField("TextBatch", receipt[2]);
                        }
                        // Plain and batch products book 2 on the quantities screen, then OK
                        // returns to the document screen.
                        program.SetField("TextQuantity", "2");
                        program.Click("ButtonAdd");
                        program.Click("OK");
                    }
                    program.WaitFor("ReceiptFromProductionScreen");
                    // Each order is posted before the next number is typed on the same screen.
                    program.Click("ButtonPostReceipt");
                    Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ", program.LastMessage);
                }
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // Each product rises by the 2 received: two units of P001, 2 of batch OIL-2613 for
                // B002, and serials HS-0201 and HS-0202 for S001.
                Assert.Equal(new decimal[] { 2, 2, 2 }, Moved(program, before, "P001", "B002", "S001"));
            }
        }

        [Fact]
        public void ReceiptOfPlainBatchAndSerialByProducts()
        {
            using (ProgramHarness program = new ProgramHarness())
            {
                program.StartAndLogin();
                decimal[] before = Stocks(program, "P002", "B001", "S001");
                OpenDocument(program, "OnButtonReceiptByProdPressed", "ReceiptByProductsScreen", "TextProductionOrderNo", "8001", "ButtonReloadReceipt");
                program.WaitFor("ReceiptByProductsLinesScreen");
                // A bar code is typed as the item for order 8001's by-product; P002 rising by 3 at
                // the end shows which item it booked.
                Receive(program, "ReceiptByProductsLinesScreen", "2000000000091", "3", "ReceiptByProductsQuantitiesNormalScreen", "01-A02", null);
                program.Click("OK");
                program.WaitFor("ReceiptByProductsScreen");
                program.Click("ButtonPostReceipt");
                // After order 8001 is posted, order 8002 is typed and reloaded on the same screen
                // for the batch and serial by-products; only the second post's message is checked.
                program.SetField("TextProductionOrderNo", "8002");
                program.Click("ButtonReloadReceipt");
                program.Click("OK");
                program.WaitFor("ReceiptByProductsLinesScreen");
                Receive(program, "ReceiptByProductsLinesScreen", "B001", "3", "ReceiptByProductsQuantitiesBatchScreen", "01-A01", "SEAL-2605");
                Receive(program, "ReceiptByProductsLinesScreen", "S001", null, "ReceiptByProductsQuantitiesSerialScreen", "01-A01", null, "HS-0301");
                program.Click("OK");
                program.WaitFor("ReceiptByProductsScreen");
                program.Click("ButtonPostReceipt");

                Assert.StartsWith("Information: " + AppLogic.TranslateText("SuccessfullyPostedReceiptFromProductions") + ": ", program.LastMessage);
                Option(program, 1);
                program.WaitFor("MainMenuScreen");
                // P002 +3 from order 8001, then B001 +3 of SEAL-2605 and S001 +1 for HS-0301 from
                // order 8002.
                Assert.Equal(new decimal[] { 3, 3, 1 }, Moved(program, before, "P002", "B001", "S001"));
            }
        }
    }
}
