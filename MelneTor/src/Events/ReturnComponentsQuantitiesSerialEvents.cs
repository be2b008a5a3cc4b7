/*
 * Handles the serial-number quantities screen for returning components to a selected production
 * order line, on top of the inherited serial issue-for-production handling. An in-memory list of
 * serial stocks is seeded once from the server's prepared return transactions and then collects
 * each accepted serial scan. Reload redisplays that list together with the selected total against
 * the override or issued quantity. A scan is added only after local duplicate checks and server
 * checks that the serial is neither on stock nor prepared elsewhere. Done either prepares one
 * transaction per bin or deletes prepared transactions when the list is empty, then leaves through
 * the cancel handler. Reaching the target quantity can trigger Done automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class ReturnComponentsQuantitiesSerialEvents : IssueForProductionQuantitiesSerialEvents
    {
        /// <summary>
        /// Re-exposes the base screen as the return-components interface through a cast. A screen
        /// of another type only fails when this getter is read.
        /// </summary>
        protected IReturnComponentsQuantitiesSerialScreen Screen { get { return (IReturnComponentsQuantitiesSerialScreen)base.Screen; } set { base.Screen = value; } }

        /// <summary>
        /// A constant true replaces the inherited value of this flag for this screen.
        /// </summary>
        protected override bool PrefillBinLocation
        {
            get { return true; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }
        /// <summary>
        /// Makes sure a list exists, drops entries with no quantity, and fills UoM group details
        /// when missing, then redraws the repeater and totals. Exceptions are handled, and the
        /// cursor is restored in finally.
        /// </summary>
        public override void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    // The server is asked for already prepared return transactions only on the
                    // first activation while the list is empty. After that the in-memory list, with
                    // scans added or deleted since, stays the source of truth across reloads.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        // use the LMSServices and convert the BinLocationStockTransactions to Serial Stocks
                        myBinLocationStocks =
                            services.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx,
                                                                                           AppLogic.Me.
                                                                                               SelectedProductionOrderLine.
                                                                                               DocAbsEntry,
                                                                                           AppLogic.Me.
                                                                                               SelectedProductionOrderLine
                                                                                               .
                                                                                               LineNumber,
                                                                                           VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                           VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                    }
                    // A null server answer becomes an empty list, so later code such as Count in
                    // OnButtonDone_Click can rely on a non-null list.
                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockSerial>();
                    }
                    else
                    {
                        // Entries with zero or negative on-hand quantity are removed on every
                        // reload, including any the server returned.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    // UoM details are only filled when none are set, so an existing selection is
                    // kept.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                    }

                    Screen.FillDataRepeater(myBinLocationStocks);
                    // An override of zero counts as unset. With override 0 and issued 12, the
                    // target shown is 12; with override 5, it is 5.
                    var qty = AppLogic.OverrideQuantity != 0
                                  ? AppLogic.OverrideQuantity
                                  : AppLogic.Me.
                                        SelectedProductionOrderLine.IssuedQuantity;

                    Screen.FillTotalQuantity(qty,
                                             TotalSelectedQuantity,
                                             GetUoMCodeForQty());
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// A negative UoM group is treated as no group. That case uses the item's inventory UoM
        /// name, falling back to the line's UoM when the name is empty. Otherwise it uses the
        /// item's inventory UoM code, falling back to the line's UoM when the UoM object is null.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            // Bugfix 46984: UoM might be empty --> fill it with InventoryUoMName!
            string uomCode;
            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
            {
                uomCode = AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(uomCode))
                {
                    uomCode = AppLogic.Me.SelectedProductionOrderLine.UoM;
                }
            }
            else
            {
                uomCode = AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM != null
                              ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM.UoMCode
                              : AppLogic.Me.SelectedProductionOrderLine.UoM;
            }
            return uomCode;
        }

        /// <summary>
        /// Asks the server for a new serial, writes it into the field, and runs it through the same
        /// validation as a scanned serial.
        /// </summary>
        public void OnNewSerial_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Starts empty so that if generation throws, the exception is handled, and validation
            // then stops at its empty-text check.
            var serial = string.Empty;
            try
            {
                using (var services = new LMSServices())
                {
                    serial = services.Services.GenerateSerialNumber(AppLogic.BLRequestCtx,
                                                                    AppLogic.Me.Employee.EmployeeID,
                                                                    "TODO",
                                                                    VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                                                                    AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                                                    AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                                                                    AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            // Runs even after a failed generation, with the serial still empty.
            Screen.SetSerial(serial);
            OnTextSerial_Validating(serial);
        }

        /// <summary>
        /// Button prepares lines for posting.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                // The selected total may not exceed what was issued to the line. With 7 selected
                // against 5 issued, the warning carries the excess 2 and nothing is prepared.
                if (TotalSelectedQuantity > AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsIssuedQuantity",
                                                                       TotalSelectedQuantity -
                                                                       AppLogic.Me.
                                                                           SelectedProductionOrderLine.
                                                                           IssuedQuantity));
                    return;
                }

                // BugFix 44787: Hack from QuantitiesScreen - check if overridden quantity is set and consider this as the target quantity.
                if (Screen.HasTotalQuantity)
                {
                    // Quantities are compared as text formatted with QuantityFormat, so values
                    // that format the same count as equal.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) !=
                        AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // A non-empty list is prepared on the server. An empty list instead removes any
                // existing prepared return transactions for this order line.
                if (myBinLocationStocks.Count > 0)
                {
                    // multiple bin locations possible --> split into bin location groups
                    var binToBinStocksDict = new Dictionary<string, List<BinLocationStockSerial>>();
                    // Groups serials by bin code and keeps scan order within each group. Serials A
                    // and C in bin B1 plus B in B2 give two groups.
                    foreach (var binStock in myBinLocationStocks)
                    {
                        var binCode = binStock.BinLocationCode;
                        if (!binToBinStocksDict.ContainsKey(binCode))
                        {
                            binToBinStocksDict.Add(binCode,
                                                   new List<BinLocationStockSerial>()
                                                       {
                                                           binStock
                                                       });
                        }
                        else
                        {
                            binToBinStocksDict[binCode].Add(binStock);
                        }
                    }
                    // create MobileTransactionParameters for every bin location
                    var paramList = new List<MobileTransactionParameters>();
                    // One parameter set per bin. Bin, item, UoM and warehouse are taken from the
                    // group's first entry, and the group's serials go into SerialNumbers.
                    foreach (var binStocks in binToBinStocksDict.Values)
                    {
                        // collect all serial numbers for the current bin
                        List<string> serials = new List<string>();
                        foreach (var serialStock in binStocks)
                        {
                            serials.Add(serialStock.SerialNumber);
                        }
                        paramList.Add(new MobileTransactionParameters()
                        {
                            BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                            BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                            BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
                            BatchNum = null,
                            BinCode = binStocks[0].BinLocationCode,
                            BinInternalNumber = binStocks[0].BinInternalNumber,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.ReturnComponents,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = binStocks[0].ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = System.DateTime.Now,
                            Quantity = 1,
                            SerialNumbers = serials,
                            UoMCode = binStocks[0].UoM,
                            WarehouseCode = binStocks[0].WarehouseCode
                        });
                    }
                    using (var services = new LMSServices())
                    {
                        // An empty head code means preparation failed. Returning here skips the
                        // close, so the screen and its scans stay in place.
                        var returnComponentHeadCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, paramList);
                        if (string.IsNullOrEmpty(returnComponentHeadCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReturnComponentsFailed"));
                            // exit and dont do Done!
                            return;
                        }                        
                    }
                }
                else
                {
                    // no quantities were added --> remove prepared transactions!
                    using (var services = new LMSServices())
                    {
                        // Deletes prepared return transactions for this order line. A false result
                        // stops before the screen closes.
                        var success = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                   AppLogic.Me.
                                                                                       SelectedProductionOrder.AbsEntry,
                                                                                   AppLogic.Me.
                                                                                       SelectedProductionOrderLine.
                                                                                       LineNumber,
                                                                                   VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
                                                                                   VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReturnComponents));
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions also return early and leave the screen open, while finally still
                // restores the cursor.
                AppLogic.HandleException(ex);
                // exit
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only after a successful preparation or deletion. The cancel handler is what
            // leaves the screen.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Checks run in this order: connection, empty text, bin selection, barcode decoding,
        /// duplicates, server stock, then preparation by others. Each failure shows a message and
        /// returns before anything is added.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (string.IsNullOrEmpty(serialNoText))
            {
                return;
            }

            // In a warehouse with bins, a bin must be chosen before any serial is accepted.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("BinLocation"));
                return;
            }

            // A decoded batch-type barcode must list the line's item and carry a serial, which
            // becomes the serial to check.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);
            string serialToFind;
            if (AppLogic.Me.BarCodeDecoded != null &&
                AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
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
                // Any other decoded barcode contributes its whole value, and text that does not
                // decode gives an empty string.
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }
            // The field is overwritten with the extracted serial, so the user sees the value that
            // is checked and added.
            Screen.SetSerial(serialToFind);
            
            // BugFix 44627: Check if already added
            var binStock = GetBinStockIfAlreadyAdded(serialToFind);
            // The list check ignores case, since both sides go through ToLower: "sn01" matches an
            // existing "SN01".
            if (binStock != null || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                using (var services = new LMSServices())
                {
                    // The bin number is int.MinValue only when no bin is selected. Because of the
                    // earlier bin check, that only happens in a warehouse without bins.
                    var quantity = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx,
                                                                                     myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue,
                                                                                     AppLogic.Me.SelectedProductionOrderLine.Warehouse,
                                                                                     AppLogic.Me.
                                                                                         SelectedProductionOrderLine.
                                                                                         ItemNo,
                                                                                     serialToFind,
                                                                                     AppLogic.Me.Employee.BranchId);
                    // BugFix 45572: Bug 46670: If Serial has Quantity, always show error --> Note: BL does not check if BinLoc is correct!!
                    if (quantity > 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", serialToFind));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }

                    // Bugfixes 45572: Bug 46433 - error if the Serial has not is added before and its at the moment prepared by another user (this is not shown in BL, because this check will only be done if the Serial is already added)
                    var preparedByOthers = services.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx,
                                                                                         AppLogic.Me.
                                                                                             SelectedProductionOrderLine
                                                                                             .ItemNo,
                                                                                         serialToFind);
                    // A serial that is already prepared for creation elsewhere is rejected. The
                    // server is asked by item code and serial only.
                    if (preparedByOthers)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialToFind));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                }

                // The reload after adding refreshes the list and the total, so CheckQuantitiesDone
                // compares against the new total.
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                OnReload();
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                Screen.ClearSpecialFields();
                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Does nothing when configuration keeps screens open. With an override, the formatted
        /// total must equal the formatted override. Otherwise it must equal the line's issued
        /// quantity. A match calls OnButtonDone_Click, which runs its own checks before closing.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            // check if th qty is completely collected, so close screen
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            // BugFix 44787: Hack from QuantitiesScreen - check if overridden quantity is set and consider this as the target quantity.
            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) ==
                    AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                // Both sides are formatted and parsed back, so the comparison is numeric after
                // rounding. If the format keeps two decimals, 3 and 3.001 both become 3.00 and
                // count as complete.
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) ==
                    decimal.Parse(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity.ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }
    }
}
