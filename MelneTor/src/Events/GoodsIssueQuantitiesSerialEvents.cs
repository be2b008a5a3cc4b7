/*
 * Handles a serial-numbered goods issue line: scanned serials are checked, collected as one-unit
 * stock entries, and sent to the server as prepared transaction lines. OnActivate sets the item
 * text and warehouse, and OnReload then loads entries already held on the server, drops empty
 * ones, sets unit multipliers and redraws the list and total. OnTextSerial_Validating decodes a
 * scan, rejects duplicates and unavailable serials, adds an entry and may finish on its own once
 * the total matches. OnButtonDone_Click groups the entries by bin code into one parameter set per
 * bin, or deletes the prepared lines when the list is empty, then closes through OnCancel_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;

namespace MelneTor.Events
{
    public class GoodsIssueQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        /// <summary>
        /// Narrows the base Screen to the goods-issue serial screen; the getter casts, so a base
        /// screen of another type throws InvalidCastException on first access.
        /// </summary>
        protected new IGoodsIssueQuantitiesSerialScreen Screen
        {
            get { return (IGoodsIssueQuantitiesSerialScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetItem(AppLogic.SelectedGoodsIssueLine.ItemCode + " * " + AppLogic.SelectedGoodsIssueLine.ItemName);
            // myWarehouse must be set before any scan, because BinActivated decides whether a bin
            // is required and what bin data each new entry gets.
            myWarehouse = GetWarehouse(AppLogic.SelectedGoodsIssueLine.WarehouseCode);

            // The bin field is reset and the GS1-128 fill runs only on the first activation, so
            // coming back from another screen keeps what was entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            // OnReload runs while myFirstActivation is still true, which is what allows its server
            // query; the flag is cleared only after it returns.
            OnReload();

            myFirstActivation = false;

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            // Clears the item and bin chosen on another screen so they are not reused on the next
            // activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        #region Populate screen

        public override void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                // The server is queried only on the first activation while the list is empty; after
                // that the list holds local entries, even when emptied, and is not overwritten from
                // the server.
                if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                {
                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // When the line has no TransactionLineCode, a fixed literal code is sent
                        // instead of an empty one.
                        myBinLocationStocks = lmsServices.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx, string.IsNullOrEmpty(AppLogic.SelectedGoodsIssueLine.TransactionLineCode) ? "-666" : AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                    }
                }

                // A null server result becomes an empty list, so later Count, Add and Any calls
                // work on a real list.
                if (myBinLocationStocks == null)
                {
                    myBinLocationStocks = new List<BinLocationStockSerial>();
                }
                else
                {
                    //After Scanning of a barcode stock quantity will always be 1
                    //So here only the stocks with On Hand Quantity greater than 0 are kept, other items are deleted
                    myBinLocationStocks.RemoveAll(delegate (BinLocationStockSerial stock) { return stock.OnHandQuantity <= 0; });
                }

                if (AppLogic.SelectedUoMGroupDetails == null)
                {
                    FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode);
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                if (myBinLocationStocks != null)
                {
                    foreach (BinLocationStockSerial stock in myBinLocationStocks)
                    {
                        // Items with a negative UoMGroup get the reciprocal of the line's
                        // ItemsUnitMsr as multiplier; all others take it from
                        // GetFromInventoryQtyMultiplier for the entry's item and UoM.
                        if (AppLogic.SelectedGoodsIssueLine.Item.UoMGroup < 0)
                        {
                            stock.QuantityMultiplier = 1 / AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;
                        }
                        else
                        {
                            stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                        }
                    }
                }

                // The shown total is compared on screen with AppLogic.OverrideQuantity, labelled
                // with the unit chosen by GetUoMCodeForQty.
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, GetUoMCodeForQty());
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                // Runs in finally, so the wait cursor is cleared even after a failed server call.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Picks the unit label for the total: without a UoM group it is InventoryUoMName, or the
        /// line's Unit when that is empty; with a group it is the InventoryUoM code, or Unit when
        /// InventoryUoM is null.
        /// </summary>
        string GetUoMCodeForQty()
        {
            string quantityUoM;
            if (AppLogic.SelectedGoodsIssueLine.Item.UoMGroup < 0)
            {
                quantityUoM = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(quantityUoM))
                {
                    quantityUoM = AppLogic.SelectedGoodsIssueLine.Unit;
                }
            }
            else
            {
                quantityUoM = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoM != null ? AppLogic.SelectedGoodsIssueLine.Item.InventoryUoM.UoMCode : AppLogic.SelectedGoodsIssueLine.Unit;
            }
            return quantityUoM;
        }

        private void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            // Each serial is its own entry with OnHandQuantity 1; without bins it gets
            // int.MinValue and an empty bin code, so in OnButtonDone_Click all such entries fall
            // into one group keyed by the empty string.
            myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedGoodsIssueLine.ItemCode,
                ItemName = AppLogic.SelectedGoodsIssueLine.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoMEntry = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMEntry,                
                UoM = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }
        #endregion

        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                // Totals are compared as strings in QuantityFormat, so two values that format
                // alike count as equal.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // A non-empty list prepares transaction lines; an empty list deletes the ones
                // already prepared for this line.
                if (myBinLocationStocks.Count > 0)
                {
                    //group by binlocation code so each bin has none or one transaction creation parameter
                    Dictionary<string, List<BinLocationStockSerial>> groupedByBinLocationCode = new Dictionary<string, List<BinLocationStockSerial>>();

                    foreach (BinLocationStockSerial item in myBinLocationStocks)
                    {
                        string binLocationCode = item.BinLocationCode;

                        if (!groupedByBinLocationCode.ContainsKey(binLocationCode))
                        {
                            groupedByBinLocationCode.Add(binLocationCode, new List<BinLocationStockSerial>() { item });
                        }
                        else
                        {                            
                            groupedByBinLocationCode[binLocationCode].Add(item);
                        }
                    }

                    List<MobileTransactionParameters> prms = new List<MobileTransactionParameters>();

                    foreach (List<BinLocationStockSerial> items in groupedByBinLocationCode.Values)
                    {
                        List<string> serialNumbers = new List<string>();
                        foreach (BinLocationStockSerial stk in items)
                            serialNumbers.Add(stk.SerialNumber);
                        
                        // Item, warehouse, UoM and bin are taken from the group's first entry, and
                        // the group's serials go together in SerialNumbers. ItemsPerUnit is the
                        // reciprocal of the multiplier, e.g. 0.5 gives 2, and 1 when the
                        // multiplier is 0 so no division by zero occurs.
                        prms.Add(new MobileTransactionParameters()
                        {
                            AccountCode = GoodsIssueLinesEvents.AccountNumber,
                            BaseDocEntry = AppLogic.SelectedGoodsIssue.DocEntry,
                            BaseDocLine = AppLogic.SelectedGoodsIssueLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
                            BatchNum = null,
                            BinCode = items[0].BinLocationCode,
                            BinInternalNumber = items[0].BinInternalNumber,
                            CloseSourceLine = false,
                            Currency = GoodsIssueLinesEvents.Currency,
                            DistributionRuleCode = GoodsIssueLinesEvents.DistributionRule,
                            DocDate = AppLogic.SelectedGoodsIssue.DocDate,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.GoodsIssue,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsIssueTransactionHeadCode,
                            ItemCode = items[0].ItemCode,
                            ItemsPerUnit = items[0].QuantityMultiplier == 0.0M ? 1.0M : 1.0M / items[0].QuantityMultiplier,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = System.DateTime.Now,
                            Quantity = 1,
                            Remarks = AppLogic.SelectedGoodsIssue.Remarks,
                            SerialNumbers = serialNumbers,
                            UnitPrice = GoodsIssueLinesEvents.Price,
                            UoMAbsEntry = items[0].UoMEntry,
                            UoMCode = items[0].UoM,
                            WarehouseCode = items[0].WarehouseCode
                        });
                    }

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // The returned code becomes CurrentCreateGoodsIssueTransactionHeadCode and
                        // is sent as HeadCode on the next Done, tying later lines to it.
                        string lineCode = lmsServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, prms);

                        // An empty code means preparation failed; returning here keeps the screen
                        // open with its entries.
                        if (string.IsNullOrEmpty(lineCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
                            return;
                        }

                        AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = lineCode;
                    }
                }
                else //Remove created head
                {
                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // Deletes by the line's TransactionLineCode; on failure the screen stays
                        // open.
                        bool success = lmsServices.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsIssueLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                // Returning here keeps the screen open after an exception; the finally block still
                // resets the cursor.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only when the server step succeeded; OnCancel_Clicked sets EnableItemClear
            // and closes the screen.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Checks run in order: connection, non-empty input, bin chosen when bins are active,
        /// barcode contents, duplicates, availability; each failure returns before anything is
        /// added.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
                return;

            if (string.IsNullOrEmpty(serialNoText))
                return;

            // A bin is required first because the new entry copies myBinLocation's code and
            // internal number.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }
            
            string serialToFind;
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            // A batch-type barcode must name the line's item and carry a serial, which is then
            // used; any other result uses its decoded Value, or an empty string when nothing was
            // decoded.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedGoodsIssueLine.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetSerial(serialToFind);

            //check if already exists
            if (GetBinStockIfAlreadyAdded(serialToFind) != null ||
                (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // Checks one unit of this serial for the line's item and warehouse before it is added.
            if (!QuantitiesAvailable(1, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                // After activation OnReload no longer queries the server, since the list is
                // non-null and the flag is cleared; it only removes empty entries and redraws.
                OnReload();

                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                Screen.ClearSpecialFields();

                // When the new total matches the target in QuantityFormat, Done runs automatically
                // unless DontCloseScreensWithCompletedQty is set.
                if (Screen.HasTotalQuantity)
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                        if (!AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                            OnButtonDone_Click();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        public override void OnCancel_Clicked()
        {
            // Set before the base close, so the lines screen learns it may clear its item.
            GoodsIssueLinesEvents.EnableItemClear = true;
            base.OnCancel_Clicked();
        }

        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            // Bin location is considered only for items managed OnEveryTransaction; the three
            // trailing arguments are passed as int.MinValue.
            bool considerBinLocationIfAvailable = AppLogic.SelectedGoodsIssueLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction;
            return QuantitiesAvailable(neededQty, serialNumber, considerBinLocationIfAvailable, AppLogic.SelectedGoodsIssueLine.ItemCode, AppLogic.SelectedGoodsIssueLine.WarehouseCode, int.MinValue, int.MinValue, int.MinValue);
        }

        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            // Opens stock info for the line's warehouse and item, narrowed to the current bin when
            // one is chosen, with the location and batch picking allowed by configuration.
            AppLogic.NewStockInfoScreen(AppLogic.SelectedGoodsIssueLine.WarehouseCode,  
                                        myBinLocation == null ? null : myBinLocation.BinLocationCode,
                                        AppLogic.SelectedGoodsIssueLine.ItemCode, 
                                        string.Empty,
                                        AppLogic.Configuration.AllowSelectingFindStocksLocation, 
                                        AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }
    }
}
