/*
 * Drives the screen where the user picks batches, bins and quantities to deliver against the
 * selected line of a sales order or AR reserve invoice. The shortcut properties read from the
 * order line or the reserve invoice line, depending on IsSalesOrder. OnActivate sets up the
 * screen, and OnReload fills myBinLocationStocks with BinLocationStockBatch rows held in inventory
 * units and shows them. The validating handlers set myItem, myBinLocation and myBatchNumber, which
 * Add and Update need before they change the list in memory. OnButtonDone_Click sends every row to
 * the server as prepared delivery lines, or deletes the prepared lines when the list is empty, and
 * then closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using AppLogicBaseCustomization;

namespace MelneTor.Events
{
    public class SalesIssueQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        /// <summary>
        /// Scanned item for this line. OnTextItem_Validating sets it only when the scanned item
        /// matches the line's item. When item scanning is off in the configuration, OnActivate
        /// assigns the line's item directly. Add and Update refuse to run while it is null.
        /// </summary>
        private Item myItem;

        /// <summary>
        /// Hides the base Screen with the sales-issue screen interface by casting base.Screen.
        /// Assigning any other screen type makes the getter throw InvalidCastException.
        /// </summary>
        protected new ISalesIssueQuantitiesBatchScreen Screen
        {
            get
            {
                return (ISalesIssueQuantitiesBatchScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        #region SalesOrder / ARReserveInvoiceLine shortcuts

        /// <summary>
        /// A UoM chosen from the UoM group details wins. Otherwise the line's own Unit is used.
        /// AddNewBinLocationStockToMyBinStocks stores this value as the UoM of each new row.
        /// </summary>
        public override string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.Unit : AppLogic.Me.SelectedARReserveInvoiceLine.Unit);
            }
        }

        /// <summary>
        /// Source document type. It is passed as an int to the server calls and set as BaseDocType
        /// on every prepared transaction line.
        /// </summary>
        private VVDocumentType.VVDocumentTypeEnum BaseDocType
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? VVDocumentType.VVDocumentTypeEnum.SalesOrder : VVDocumentType.VVDocumentTypeEnum.ARInvoice;
            }
        }

        /// <summary>
        /// Target document type. Every prepared line and every delete request uses Delivery,
        /// whether the source is an order or a reserve invoice.
        /// </summary>
        private VVDocumentType.VVDocumentTypeEnum DocType
        {
            get
            {
                return VVDocumentType.VVDocumentTypeEnum.Delivery;
            }
        }

        private int SelectedSalesDocumentLineDocEntry
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.DocEntry : AppLogic.Me.SelectedARReserveInvoiceLine.DocEntry;
            }
        }

        private int SelectedSalesDocumentLineLineNumber
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.LineNumber : AppLogic.Me.SelectedARReserveInvoiceLine.LineNumber;
            }
        }

        /// <summary>
        /// Each read calls GetItem again, so OnReload and AddNewBinLocationStockToMyBinStocks read
        /// it once into a local.
        /// </summary>
        private Item SelectedSalesDocumentLineItem
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode) : GetItem(AppLogic.Me.SelectedARReserveInvoiceLine.ItemCode);
            }
        }

        private string SelectedSalesDocumentLineWarehouseCode
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.WarehouseCode : AppLogic.Me.SelectedARReserveInvoiceLine.WarehouseCode;
            }
        }

        /// <summary>
        /// Expressed in the line's units, not inventory units. CheckQuantitiesDone and
        /// OnButtonDone_Click multiply it by ItemsPerUnit before comparing it with
        /// TotalSelectedQuantity. For example, 3 open units at 12 items per unit gives 36.
        /// </summary>
        private decimal SelectedSalesDocumentLineRemainingOpenQuantity
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.RemainingOpenQuantity : AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity;
            }
        }

        private decimal SelectedSalesDocumentLineItemsPerUnit
        {
            get
            {
                return AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.ItemsPerUnit : AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit;
            }
        }

        #endregion


        #region ILMSAppLogicEvents implementation

        /// <summary>
        /// Order matters here. Focus changes are blocked while the fields are being filled, and
        /// OnReload runs before the item scan field is set up. The one-time steps are guarded by
        /// myFirstActivation, which is cleared only after they ran.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            myPreventFocusChange = true;

            if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
            {
                Screen.SetCaption("ARReserveInvoiceShort");
            }

            Screen.SetItem(SelectedSalesDocumentLineItem.ItemCode + " * " + SelectedSalesDocumentLineItem.ItemName);
            myWarehouse = GetWarehouse(SelectedSalesDocumentLineWarehouseCode);
            // Clears any quantity typed before the screen was left, so each activation starts with
            // an empty quantity.
            Quantity = 0;

            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            OnReload();

            // With item scanning on, the user must scan the line's item before Add or Update will
            // work. The field is cleared while nothing valid has been scanned yet.
            if (AppLogic.Configuration.SalesOrderScanItemCode)
            {
                if (myFirstActivation)
                {
                    Screen.EnableItemScan();
                }
                if (myItem == null)
                {
                    Screen.SetItemScan(null);
                }
            }
            else
            {
                // Without scanning, the line's item is taken as already confirmed and shown in a
                // disabled scan field.
                myItem = SelectedSalesDocumentLineItem;

                if (myFirstActivation)
                {
                    Screen.DisableItemScan();
                }

                Screen.SetItemScan(myItem);
            }

            ItemFieldOnActivate(SetEmptyItemScan, Screen.FocusOnItemScan, null, OnTextItem_Validating);

            myPreventFocusChange = false;
            myFirstActivation = false;

            // Bin and batch selections left in AppLogic.Me are pushed through the same validating
            // handlers as typed input. They are cleared right after, so they are applied only once
            // and not again on the next activation.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
            {
                Screen.SetBatch(AppLogic.Me.SelectedBatchNumber);
                OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
            }

            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
        }

        private void SetEmptyItemScan()
        {
            Screen.SetItemScan(null);
        }

        /// <summary>
        /// Rebuilds the grid and the totals from myBinLocationStocks. The Add, Update and
        /// activation paths all call it after changing state. uomCode is the override UoM when one
        /// is set, otherwise the item's inventory UoM, and it is also the fallback text shown in
        /// finally.
        /// </summary>
        public override void OnReload()
        {
            Item item = SelectedSalesDocumentLineItem;
            string uomCode = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    // The list is fetched from the server only on the first activation. Later
                    // reloads keep the rows added or edited locally, even when emptied, instead of
                    // overwriting them with server data.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx, SelectedSalesDocumentLineDocEntry, SelectedSalesDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                    }

                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockBatch>();
                    }
                    else
                    {
                        // Rows at zero or below are dropped here. This is how Update with quantity
                        // 0, or an Add that brings a row down to exactly 0, removes that row,
                        // because both call OnReload right after changing it.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockBatch stock in myBinLocationStocks)
                        {
                            // When the item has no UoM group, each row shows the override or
                            // inventory UoM, scaled by 1 / ItemsPerUnit. For example, with 12
                            // items per unit, a row of 36 is displayed as 3. Items with a group
                            // get the multiplier for the row's own UoM.
                            if (item.UoMGroup < 0)
                            {
                                stock.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(stock.UoM))
                                {
                                    stock.UoM = item.InventoryUoMName;
                                }

                                stock.QuantityMultiplier = 1 / SelectedSalesDocumentLineItemsPerUnit;
                            }
                            else
                            {
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }
                    }

                    //neni uom definovana, ber mj
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(item.ItemCode);
                    }
                }

                Screen.FillDataRepeater(myBinLocationStocks);

                //prevod
                decimal multiplier = (AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(item.ItemCode, uomCode) : 1 / SelectedSalesDocumentLineItemsPerUnit);
                // A non-zero OverrideQuantity replaces the line's remaining open quantity as the
                // target total.
                decimal totalQuantity = (AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : SelectedSalesDocumentLineRemainingOpenQuantity);

                Screen.FillTotalQuantity(totalQuantity, TotalSelectedQuantity, multiplier, uomCode);

                // Without bins, a batch that is unique for the item in the warehouse can be
                // prefilled, and focus then jumps to quantity. Bin-activated warehouses do this in
                // OnTextBinLocation_Validating once a bin is known.
                if (!myWarehouse.BinActivated)
                {
                    string prefilledBatch = null;
                    if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                    {
                        prefilledBatch = GetUniqueBatchForItemAndBinOrWarehouse(item.ItemCode, myWarehouse.WarehouseCode);
                        if (!string.IsNullOrEmpty(prefilledBatch))
                        {
                            myBatchNumber = prefilledBatch;
                            Screen.SetBatch(prefilledBatch);
                            Screen.FocusOnQuantity();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs even after a failure, so the UoM label always shows a value: the selected
                // group UoM if there is one, else uomCode.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uomCode : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Appends a row for the current batch and bin with the entered quantity converted to
        /// inventory units. For example, with no UoM group details selected, 2 at 12 items per unit
        /// is stored as 24. It assumes myBinLocationStocks was already created by OnReload. Without
        /// bins, the bin number is int.MinValue and the bin code is empty.
        /// </summary>
        protected void AddNewBinLocationStockToMyBinStocks()
        {
            Item item = SelectedSalesDocumentLineItem;

            myBinLocationStocks.Add(new BinLocationStockBatch
            {
                BatchNumber = myBatchNumber,
                BinInternalNumber = (myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue),
                BinLocationCode = (myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty),
                ItemCode = item.ItemCode,
                ItemName = item.ItemName,
                ItemType = ItemType.Batch,
                OnHandQuantity = (AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(item.ItemCode, myQuantity) : myQuantity * SelectedSalesDocumentLineItemsPerUnit),
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        public override void OnTextUoM_Pressed()
        {
            // Checks the line of whichever document type is selected.
            // SelectedSalesDocumentLineItem would otherwise read a null line.
            if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder && AppLogic.Me.SelectedSalesOrderLine == null)
                || (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder && AppLogic.Me.SelectedARReserveInvoiceLine == null))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(SelectedSalesDocumentLineItem.ItemCode);
        }

        /// <summary>
        /// Checks run in order: connection, scanned item, bin when the warehouse uses bins, batch,
        /// then a non-zero quantity. A zero quantity exits silently. A negative quantity is
        /// allowed, and it subtracts from the matching row.
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                Screen.FocusOnItemScan();
                return;
            }

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity == 0)
            {
                return;
            }

            // Converted to inventory units the same way as in AddNewBinLocationStockToMyBinStocks,
            // so it can be added to OnHandQuantity directly.
            decimal quantity = (AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedSalesDocumentLineItem.ItemCode, myQuantity) : myQuantity * SelectedSalesDocumentLineItemsPerUnit);

            BinLocationStockBatch stock = GetBinStockIfAlreadyAdded();
            // Keeps an existing row from going negative. For example, a row of 10 plus -4 becomes
            // 6, but plus -12 is refused.
            if (stock != null && stock.OnHandQuantity + quantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            if (!QuantitiesAvailable(GetSelectedQuantity(true) + quantity))
            {
                return;
            }

            try
            {
                // A matching row is increased; otherwise a new row is appended. A new row with a
                // negative quantity is removed again by the OnReload that follows.
                if (stock != null)
                {
                    stock.OnHandQuantity += quantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }

                //refresh
                OnReload();

                // After a successful add, the quantity and batch are cleared but the bin location
                // is kept, so the next batch can be entered for the same bin.
                Quantity = 0;

                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Unlike Add, this sets the matching row to the entered quantity instead of adding to it.
        /// Negative input is refused, and 0 is accepted.
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                Screen.FocusOnItemScan();
                return;
            }

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            decimal quantity = (AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedSalesDocumentLineItem.ItemCode, myQuantity) : myQuantity * SelectedSalesDocumentLineItemsPerUnit);

            // Zero skips the availability check. For other values, the needed total is
            // TotalSelectedQuantity plus the new value minus GetSelectedQuantity(false).
            if (quantity != Decimal.Zero && !QuantitiesAvailable(TotalSelectedQuantity + quantity - GetSelectedQuantity(false)))
            {
                return;
            }

            try
            {
                BinLocationStockBatch stock = GetBinStockIfAlreadyAdded();
                if (stock != null)
                {
                    // Setting the row to 0 makes the following OnReload remove it.
                    stock.OnHandQuantity = quantity;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }

                //refresh
                OnReload();

                Quantity = 0;

                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// May finish the screen by itself after Add or Update, unless the configuration keeps
        /// completed screens open.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                decimal totalSelectedQuantity = TotalSelectedQuantity;

                // Compares the values as formatted strings, so differences finer than
                // QuantityFormat are ignored. For example, under a two-decimal format, 4.999 and 5
                // both become 5.00 and count as equal.
                if (totalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                decimal totalSelectedQuantity = TotalSelectedQuantity;

                // Finishes once the selected total reaches the line's open quantity in inventory
                // units. For example, 3 open units at 12 per unit finishes at a total of 36 or
                // more.
                if (decimal.Parse(totalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((SelectedSalesDocumentLineRemainingOpenQuantity * SelectedSalesDocumentLineItemsPerUnit).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// Checks availability for the line's item and warehouse. It passes the document's DocEntry
        /// and the line number, so the check is tied to this line.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQuantity)
        {
            return QuantitiesAvailable(neededQuantity,
                SelectedSalesDocumentLineItem.ItemCode,
                SelectedSalesDocumentLineWarehouseCode,
                AppLogic.Me.SelectedSalesDocument.DocEntry,
                SelectedSalesDocumentLineLineNumber,
                VVDocumentType.ToInt(BaseDocType));
        }

        /// <summary>
        /// Opens stock lookup for the line's warehouse and item. It narrows to the bin and batch
        /// already chosen, when there are any.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewStockInfoScreen(
                SelectedSalesDocumentLineWarehouseCode,
                myBinLocation != null ? myBinLocation.BinLocationCode : null,
                SelectedSalesDocumentLineItem.ItemCode,
                myBatchNumber,
                AppLogic.Configuration.AllowSelectingFindStocksLocation,
                AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        /// <summary>
        /// Any early return, caught exception or failed server call leaves the screen open with the
        /// list unchanged. OnCancel_Clicked is reached only after the prepare or delete call
        /// succeeded.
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

                // Only reserve invoice lines are checked here against their open quantity. The
                // limit is rounded to the configured decimals, and the warning shows the excess.
                // For example, 2 open units at 6 per unit gives a limit of 12, and a total of 13
                // shows an excess of 1.
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                {
                    if (TotalSelectedQuantity > Math.Round(AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity", TotalSelectedQuantity - AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit));
                        return;
                    }
                }

                // With a fixed total on screen, the selection must match OverrideQuantity exactly
                // at QuantityFormat precision before anything is sent.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // Each grid row becomes one transaction line, with Quantity in inventory units
                // taken from OnHandQuantity. DocEntry and DocLine are set to Int32.MinValue,
                // CloseSourceLine is false, and the posting date is the device's local time.
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> data = new List<MobileTransactionParameters>();
                    foreach (BinLocationStockBatch stock in myBinLocationStocks)
                    {
                        data.Add(new MobileTransactionParameters
                        {
                            BaseDocCardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                            BaseDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry,
                            BaseDocLine = SelectedSalesDocumentLineLineNumber,
                            BaseDocType = BaseDocType,
                            BatchNum = stock.BatchNumber,
                            BinCode = stock.BinLocationCode,
                            BinInternalNumber = stock.BinInternalNumber,
                            CardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                            CloseSourceLine = false,
                            DocEntry = Int32.MinValue,
                            DocLine = Int32.MinValue,
                            DocType = DocType,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = stock.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = stock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = stock.UoM,
                            WarehouseCode = stock.WarehouseCode
                        });
                    }

                    using (LMSServices services = new LMSServices())
                    {
                        // An empty head code counts as failure. A returned code is kept in
                        // AppLogic.Me.SelectedSalesIssueHeadCode.
                        string headCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, data);
                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }

                        AppLogic.Me.SelectedSalesIssueHeadCode = headCode;
                    }
                }
                else
                {
                    // An emptied list deletes the prepared lines stored for this line and the
                    // Delivery target.
                    using (LMSServices services = new LMSServices())
                    {
                        bool result = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, SelectedSalesDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                        if (!result)
                        {
                            if (AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine"));
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine"));
                            }

                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            OnCancel_Clicked();
        }

        #endregion


        /// <summary>
        /// Clears myBatchNumber first, so any rejected input leaves no batch for Add or Update.
        /// Empty input is accepted as clearing the field.
        /// </summary>
        [BXAttributeEvent("TextBatch_Validating")]
        public override bool OnTextBatch_Validating(string batchText)
        {
            try
            {
                myBatchNumber = null;

                if (string.IsNullOrEmpty(batchText))
                {
                    Screen.ClearBatchNumber();
                    return true;
                }

                string batchNumber;
                using (LMSServices services = new LMSServices())
                {
                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
                    // A batch barcode must name this line's item and carry a batch number. Any
                    // other decoded value is used as the batch number as it is, or an empty string
                    // if nothing could be decoded.
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedSalesDocumentLineItem.ItemCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return false;
                        }
                        if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return false;
                        }
                        batchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                    }
                    else
                    {
                        batchNumber = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
                    }

                    // The batch must exist for the line's item. The server's BatchNumber is kept,
                    // not the scanned text.
                    Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, SelectedSalesDocumentLineItem.ItemCode, batchNumber);
                    if (batch == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", batchNumber));
                        Screen.FocusOnBatchNumber();
                        return false;
                    }

                    myBatchNumber = batch.BatchNumber;

                    // For batch barcodes, the field is rewritten with the decoded batch, and a
                    // non-zero quantity in the barcode fills the quantity field.
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        Screen.SetBatch(myBatchNumber);
                        if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                        {
                            Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return true;
            }
        }

        /// <summary>
        /// Resets the logout timer on every input, even an empty one.
        /// </summary>
        [BXAttributeEvent("TextItem_Validating")]
        public void OnTextItem_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();

            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // A batch barcode without any item code cannot identify the item and is rejected.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return;
                }

                Item item;

                if (GetItem(out item, Screen.FocusOnItemScan, false, false, false))
                {
                    // Only the line's own item is accepted. Any other item shows a message and
                    // leaves myItem unchanged.
                    if (SelectedSalesDocumentLineItem.ItemCode == item.ItemCode)
                    {
                        //UoM stuff
                        UoM uom;
                        // A barcode tied to a UoM selects that UoM's group details. From then on,
                        // Add, Update and OnReload convert quantities through the group instead of
                        // ItemsPerUnit.
                        BarCodeExistsForItem(item, code, out uom);
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        }

                        this.myItem = item;
                        Screen.SetItemScan(item);
                    }
                    else
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeMustBeTheSameAsInTheSalesOrderLine", code));
                        Screen.FocusOnItemScan();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Clears myBinLocation first, so a rejected code leaves no bin, and Add refuses in
        /// bin-activated warehouses. Empty input resets the field and is accepted.
        /// </summary>
        [BXAttributeEvent("TextBinLocation_Validating")]
        public override bool OnTextBinLocation_Validating(string code)
        {
            try
            {
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return true;
                }

                BinLocation bl = GetBinLocation(code);
                if (bl == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // The field shows the code with its description before the warehouse check. A bin
                // from another warehouse stays visible even though myBinLocation remains null.
                Screen.SetBinLocation(bl.BinLocationCode + (!string.IsNullOrEmpty(bl.Description) ? " * " + bl.Description : string.Empty));

                // The bin must belong to the line's warehouse.
                if (bl.WarehouseCode != SelectedSalesDocumentLineWarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", code, SelectedSalesDocumentLineWarehouseCode));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                myBinLocation = bl;

                string prefilledBatch = null;
                // myBinLocation is already set here, so the unique-batch lookup always uses the
                // bin code.
                if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    prefilledBatch = GetUniqueBatchForItemAndBinOrWarehouse(SelectedSalesDocumentLineItem.ItemCode, myBinLocation == null ? myWarehouse.WarehouseCode : myBinLocation.BinLocationCode);
                    if (!string.IsNullOrEmpty(prefilledBatch))
                    {
                        myBatchNumber = prefilledBatch;
                        Screen.SetBatch(prefilledBatch);
                        Screen.FocusOnQuantity();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        [BXAttributeEvent("TextQuantity_Validating")]
        public override void OnTextQuantity_Validating(string text)
        {
            // Validates the quantity against the line's item.
            OnTextQuantity_Validating(text, this.SelectedSalesDocumentLineItem);
        }

        #region VVGridViewBaseEvents bullshit

        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {
            base.OnFocused_Changed(batchStock);
        }

        #endregion
    }
}
