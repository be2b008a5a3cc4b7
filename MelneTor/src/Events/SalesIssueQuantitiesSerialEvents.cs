/*
 * Drives the serial-number screen that issues a sales order line or an AR reserve invoice line
 * into a delivery. `AppLogic.Me.SelectedSalesDocument.IsSalesOrder` decides which selected line
 * every helper property reads. `OnActivate` loads any serials already prepared on the server into
 * `myBinLocationStocks` through `OnReload`. Each scanned serial is checked, added to that list and
 * reloaded. When the needed quantity is reached, `CheckQuantitiesDone` may call
 * `OnButtonDone_Click`. That method groups the serials by bin and prepares one delivery
 * transaction per bin. If the list is empty, it deletes the lines already prepared for this
 * document line.
 */
using System; 
using System.Collections.Generic; 
using System.Linq;

using BXMobileClientFramework;

using MelneTor.Screens; 
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class SalesIssueQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        /// <summary>
        /// Displayed screen
        /// </summary>
        protected new ISalesIssueQuantitiesSerialScreen Screen
        {
            // Casts the base screen, so a screen that does not implement
            // `ISalesIssueQuantitiesSerialScreen` throws `InvalidCastException` here.
            get
            {
                return (ISalesIssueQuantitiesSerialScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }


        #region Local helper properties

        /// <summary>
        /// Source document type sent to the server: `SalesOrder` for sales orders, otherwise
        /// `ARInvoice` for the AR reserve invoice.
        /// </summary>
        VVDocumentType.VVDocumentTypeEnum BaseDocType
        {
            get
            {
                if (AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return VVDocumentType.VVDocumentTypeEnum.SalesOrder;
                else
                    return VVDocumentType.VVDocumentTypeEnum.ARInvoice;
            }
        }

        /// <summary>
        /// Target document type; every transaction built here is a delivery.
        /// </summary>
        VVDocumentType.VVDocumentTypeEnum DocType
        {
            get
            {
                return VVDocumentType.VVDocumentTypeEnum.Delivery;
            }
        }

        #endregion

        #region Selected document line properties

        /// <summary>
        /// Each property in this region reads `SelectedSalesOrderLine` when the document is a sales
        /// order, otherwise `SelectedARReserveInvoiceLine`, so the matching line must be set before
        /// the screen is used.
        /// </summary>
        private int SelectedSalesDocumentLineDocEntry
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return AppLogic.Me.SelectedARReserveInvoiceLine.DocEntry;
                else
                    return AppLogic.Me.SelectedSalesOrderLine.DocEntry;
            }
        }

        private int SelectedSalesDocumentLineLineNumber
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return AppLogic.Me.SelectedARReserveInvoiceLine.LineNumber;
                else
                    return AppLogic.Me.SelectedSalesOrderLine.LineNumber;
            }
        }

        /// <summary>
        /// Calls `GetItem` on every read, so methods that read this property several times do
        /// several lookups.
        /// </summary>
        private Item SelectedSalesDocumentLineItem
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return GetItem(AppLogic.Me.SelectedARReserveInvoiceLine.ItemCode);
                else
                    return GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode);
            }
        }

        private string SelectedSalesDocumentLineWarehouseCode
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return AppLogic.Me.SelectedARReserveInvoiceLine.WarehouseCode;
                else
                    return AppLogic.Me.SelectedSalesOrderLine.WarehouseCode;
            }
        }

        private decimal SelectedSalesDocumentLineRemainingOpenQuantity
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity;
                else
                    return AppLogic.Me.SelectedSalesOrderLine.RemainingOpenQuantity;
            }
        }

        private decimal SelectedSalesDocumentLineItemsPerUnit
        {
            get
            {
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                    return AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit;
                else
                    return AppLogic.Me.SelectedSalesOrderLine.ItemsPerUnit;
            }
        }
        #endregion

        #region Base Screen overrides

        /// <summary>
        /// Method called when this screen activate
        /// </summary>
        public override void OnActivate()
        {
            // The base activation runs before the caption, item text and warehouse are set.
            base.OnActivate();

            if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                Screen.SetCaption("ARReserveInvoiceShort");

            Screen.SetItem(SelectedSalesDocumentLineItem.ItemCode + " * " + SelectedSalesDocumentLineItem.ItemName);
            // `myWarehouse` must be set before `OnReload`, bin validation and serial scanning,
            // because they read `myWarehouse.BinActivated`.
            myWarehouse = GetWarehouse(SelectedSalesDocumentLineWarehouseCode);

            if (myFirstActivation) // Reset fields and textboxes values on first activation
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            // Runs while `myFirstActivation` is still true, which is the only time `OnReload` may
            // fetch serials from the server into an empty list.
            OnReload();

            myFirstActivation = false;

            // A bin location chosen on another screen is shown and validated here, which also sets
            // `myBinLocation` when it is valid.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            // Clearing these values keeps a later activation from reapplying the same item and
            // bin.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        /// <summary>
        /// Reload documents list
        /// </summary>
        public override void OnReload() // H10015
        {
            try
            {
                Screen.SetCursorToWait();
                // Creating `LMSServices` suspends the UI, and disposing it at the end of the block
                // resumes the UI.
                using (LMSServices services = new LMSServices())
                {
                    // The server is only asked on the first activation, so serials scanned or
                    // deleted on this screen are not overwritten on reload.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx,
                            SelectedSalesDocumentLineDocEntry, SelectedSalesDocumentLineLineNumber,
                            VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));

                    // A null server result becomes an empty list. Otherwise, entries with zero or
                    // negative on-hand quantity are dropped, so a stock entry with quantity 0
                    // never reaches the repeater.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockSerial>();
                    else
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(SelectedSalesDocumentLineItem.ItemCode);

                    Screen.FillDataRepeater(myBinLocationStocks);

                    // A nonzero `OverrideQuantity` replaces the line's remaining open quantity.
                    // For example, an override of 3 shows 3 as needed even when 10 remain open.
                    decimal neededQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : SelectedSalesDocumentLineRemainingOpenQuantity;
                    Screen.FillTotalQuantity(neededQuantity, TotalSelectedQuantity, GetUoMCodeForQty());
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// A negative `UoMGroup` is treated as no group: the result is the inventory UoM name, or
        /// the document line unit when that name is empty. With a group, the result is
        /// `InventoryUoM`'s code, or the line unit when `InventoryUoM` is null.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            string uomCode;
            string salesDocumentLineUnit = AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.Unit : AppLogic.Me.SelectedARReserveInvoiceLine.Unit;

            if (SelectedSalesDocumentLineItem.UoMGroup < 0)  // If GroupUoM is missing
            {
                uomCode = SelectedSalesDocumentLineItem.InventoryUoMName;

                if (string.IsNullOrEmpty(uomCode))
                    uomCode = salesDocumentLineUnit;
            }
            else
                uomCode = SelectedSalesDocumentLineItem.InventoryUoM != null ? SelectedSalesDocumentLineItem.InventoryUoM.UoMCode : salesDocumentLineUnit;

            return uomCode;
        }

        /// <summary>
        /// Adds one serial with on-hand quantity 1. The bin number and code are filled only in
        /// bin-activated warehouses, otherwise `Int32.MinValue` and an empty string.
        /// `myBinLocation` must therefore be non-null when bins are active, which
        /// `OnTextSerial_Validating` checks before calling this.
        /// </summary>
        protected void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            Item item = SelectedSalesDocumentLineItem;

            myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : Int32.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = item.ItemCode,
                ItemName = item.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoM = AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.UoMCodeIfBaseUnit : AppLogic.Me.SelectedARReserveInvoiceLine.UoMCodeIfBaseUnit,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }


        /// <summary>
        /// Write data to databasedatabase (create new delivery)
        /// </summary>
        public override void OnButtonDone_Click()
        {
            // Returns before the cursor changes or anything is sent when the server is
            // unreachable.
            if (!IsServerConnectionAlive())
                return;
            
            try
            {
                Screen.SetCursorToWait();
                // For a reserve invoice, the selected total may not exceed remaining open quantity
                // × items per unit, rounded to the configured decimals. For example, 2 open × 1
                // per unit allows 2, so selecting 3 warns with an excess of 1.
                if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder &&
                    TotalSelectedQuantity > Math.Round(AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity", TotalSelectedQuantity - AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit));
                    return;
                }

                if (Screen.HasTotalQuantity)
                {
                    // Compares as formatted strings, so differences finer than `QuantityFormat`
                    // shows do not block saving.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // If serials remain, they are prepared on the server. If none remain, previously
                // prepared lines for this document line are deleted instead.
                if (myBinLocationStocks.Count > 0)
                {
                    // Groups serials by bin code. In a warehouse without bins every code is empty,
                    // so all serials form one group.
                    Dictionary<string, List<BinLocationStockSerial>> stocksByBinLocation = new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach (BinLocationStockSerial binLocationStock in myBinLocationStocks)
                    {
                        string binLocationCode = binLocationStock.BinLocationCode;
                        if (!stocksByBinLocation.ContainsKey(binLocationCode))
                            stocksByBinLocation.Add(binLocationCode, new List<BinLocationStockSerial>() { binLocationStock });
                        else
                            stocksByBinLocation[binLocationCode].Add(binLocationStock);
                    }

                    List<MobileTransactionParameters> mobileTransactionParametersList = new List<MobileTransactionParameters>();
                    foreach (List<BinLocationStockSerial> binLocationDetailList in stocksByBinLocation.Values)
                    {
                        List<string> serials = new List<string>();
                        foreach (BinLocationStockSerial detail in binLocationDetailList)
                        {
                            serials.Add(detail.SerialNumber);
                        }
                        // One transaction per bin carries all of that bin's serials. Item, bin,
                        // UoM and warehouse are taken from the group's first entry, which is valid
                        // because the group is keyed by bin code and all entries come from the
                        // same line.
                        mobileTransactionParametersList.Add(new MobileTransactionParameters()
                        {
                            BaseDocCardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                            BaseDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry,
                            BaseDocLine = SelectedSalesDocumentLineLineNumber,
                            BaseDocType = BaseDocType,
                            BatchNum = null,
                            BinCode = binLocationDetailList[0].BinLocationCode,
                            BinInternalNumber = binLocationDetailList[0].BinInternalNumber,
                            CardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
                            CloseSourceLine = false,
                            DocEntry = Int32.MinValue,
                            DocLine = Int32.MinValue,
                            DocType = DocType,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = binLocationDetailList[0].ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = 1,
                            SerialNumbers = serials,
                             UoMCode = binLocationDetailList[0].UoM,
                            WarehouseCode = binLocationDetailList[0].WarehouseCode
                        });
                    }

                    // Create MobileTransactionParameters from ItemsCreated collection - use it for Prepare...
                    using (LMSServices services = new LMSServices())
                    {
                        // Create transaction
                        string result = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                            mobileTransactionParametersList);

                        // A null or empty result is treated as failure, and the method returns
                        // before `OnCancel_Clicked`.
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // Runs when every serial was removed, so the server no longer holds delivery
                    // lines for this document line.
                    using (LMSServices services = new LMSServices())
                    {
                        // delete if not take out
                        bool success = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, 
                        AppLogic.Me.SelectedSalesDocument.DocEntry, SelectedSalesDocumentLineLineNumber,
                        VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                        if (!success)
                        {
                            if (AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine"));
                            else
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine"));
                            return;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // This `return` skips `OnCancel_Clicked`, so after an exception the user stays on
                // the screen with the list unchanged.
                AppLogic.HandleException(exc);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only when every step above succeeded, because each failure path returns
            // earlier.
            OnCancel_Clicked();
        }

        #endregion


        #region Serial/BatchNumber screen section

        /// <summary>
        /// Checks run in order: connection, non-empty input, bin selected, barcode decoding, item
        /// and serial presence, duplicates, then availability. The serial is added only when all of
        /// them pass.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
                return;

            if (string.IsNullOrEmpty(serialNoText))
                return;

            // In bin-activated warehouses, a valid bin must be chosen first, because the new stock
            // entry copies its code and internal number.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            // The decoded result is stored on `AppLogic.Me`, where the rest of this method reads
            // it.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind;
            // A batch-type barcode must list the line's item code and carry a serial number.
            // Otherwise the input is cleared and nothing is added.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode) // decoded barcode
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedSalesDocumentLineItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Screen.ClearSerialNumber();
                    return;
                }

                if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }
                else
                    serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else // No barcode scanned -> use the raw string
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

            Screen.SetSerial(serialToFind);

            // Rejects serials already present, comparing case-insensitively against the list. For
            // example, "ab12" is refused when "AB12" is listed.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null ||
                (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower()))) // UpperCase check is done on server side
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // When the quantity is not available, the input is cleared and no stock entry is
            // created.
            if (!QuantitiesAvailable(1, serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                // The reload refreshes the repeater and totals from the updated list.
                // `CheckQuantitiesDone` may then finish the screen automatically.
                OnReload();
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }


        /// <summary>
        /// Does nothing when configuration keeps screens open. With a total-quantity field, Done
        /// fires on an exact match with `OverrideQuantity`. Otherwise it fires when the selected
        /// total reaches remaining × items per unit, with both values rounded through
        /// `QuantityFormat`. For example, 2.5 open × 2 per unit needs 5 serials.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else
            {
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((SelectedSalesDocumentLineRemainingOpenQuantity * SelectedSalesDocumentLineItemsPerUnit).ToString(QuantityFormat)))
                    OnButtonDone_Click();
            }
        }

        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            // Availability is checked on the server only for items managed on every transaction.
            // For other items, the check flag passed below is false.
            bool actuallyCheckIfQtyIsAvailable = SelectedSalesDocumentLineItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction;

            return QuantitiesAvailable(neededQty, serialNumber, actuallyCheckIfQtyIsAvailable,
                SelectedSalesDocumentLineItem.ItemCode, SelectedSalesDocumentLineWarehouseCode,
                AppLogic.Me.SelectedSalesDocument.DocEntry, SelectedSalesDocumentLineLineNumber,
                VVDocumentType.ToInt(BaseDocType)); // H10055
        }
        #endregion

        #region BinLocation screen section

        /// <summary>
        /// Validate phase for BinLocation screen
        /// </summary>
        /// <param name="code"></param>
        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first so that any failure below leaves no bin selected, which blocks
                // serial scanning in bin-activated warehouses.
                myBinLocation = null;
                if (String.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }

                BinLocation binLocation = GetBinLocation(code);

                if (binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The field shows the code and description even if the warehouse check below then
                // rejects the bin.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));

                // A bin from another warehouse is rejected, and `myBinLocation` stays null.
                if (binLocation.WarehouseCode != SelectedSalesDocumentLineWarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", code, SelectedSalesDocumentLineWarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                myBinLocation = binLocation;
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return;
            }
        }

        /// <summary>
        /// Opens stock info for the line's item and warehouse. It narrows to the current bin only
        /// when a valid bin is selected.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;
            AppLogic.NewStockInfoScreen(SelectedSalesDocumentLineWarehouseCode, myBinLocation != null ? myBinLocation.BinLocationCode : null, SelectedSalesDocumentLineItem.ItemCode, String.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }


        #endregion
    }
}
