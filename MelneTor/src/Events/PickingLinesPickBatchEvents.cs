/*
 * Drives the screen for picking a pick list line by batch. It keeps the warehouse, bin, batch,
 * item and quantity the operator enters, checks them against the line's recommended bin and batch
 * and against stock, and posts the pick to the server. OnActivate seeds the fields from the shared
 * AppLogic selection: the line, its recommended row, any decoded barcode, and anything chosen on
 * the stock info or UoM selection screens. The *_Validating handlers then update one field each as
 * the operator types or scans. OnPost_Pressed checks the entry and posts it through LMSServices,
 * AddPickToMyPicks lowers the local open quantity, and OnBack_Pressed clears the shared selection
 * before closing.
 */
using MelneTor.Screens;
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class PickingLinesPickBatchEvents : EventsBase
    {
        /// <summary>
        /// True until the end of the first OnActivate. It guards the one-time setup from the line
        /// (static item, recommended bin and batch, warehouse, open quantity, barcode prefill), so
        /// coming back from the stock info or UoM selection screens does not reset what was
        /// entered.
        /// </summary>
        private bool myFirstActivation = true;

        private Warehouse myWarehouse;
        private BinLocation myBinLocation;
        private Item myItem;
        private string myBatchNumber;
        /// <summary>
        /// Open quantity of the line in inventory units. It starts from the recommended row's
        /// ReleasedQuantity and is lowered by each posted pick, so it can go below zero;
        /// OpenQuantity hides that.
        /// </summary>
        private decimal myOpenQuantity;
        /// <summary>
        /// Quantity in the unit currently selected on screen. OnPost_Pressed and
        /// QuantitiesAvailable convert it to inventory units before comparing it with any limit.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Re-read from configuration on every activation. Together with PickingForceAllocatedBins
        /// (PickingForceAllocatedBatches for batches), it decides whether the recommended bin and
        /// batch are enforced and whether limits use this line alone or several lines.
        /// </summary>
        private bool myAllowAllocationChange;
        /// <summary>
        /// Inventory-unit total posted from this screen since the first activation. OnPost_Pressed
        /// subtracts it from the released quantity, so repeated picks are limited together.
        /// </summary>
        private decimal myPickedQuantity;

        /// <summary>
        /// Batches fetched in QuantitiesAvailable, keyed by item code, an asterisk and the batch
        /// number. AddPickToMyPicks reads SysNumber from here for speed picking.
        /// </summary>
        private Dictionary<string, Batch> myBatches = new Dictionary<string, Batch>();
                
        /// <summary>
        /// Hides the base Screen behind a typed view; the cast assumes the screen attached to these
        /// events implements IPickingLinesPickBatchScreen.
        /// </summary>
        protected new IPickingLinesPickBatchScreen Screen
        {
            get { return (IPickingLinesPickBatchScreen)base.Screen; }
            set { base.Screen = value; }
        }

        private decimal OpenQuantity
        {
            // Clamped at zero, so the display, the post guard and the remaining-quantity prefill
            // never see a negative balance; e.g. an internal -2 reads as 0.
            get { return myOpenQuantity < 0 ? 0 : myOpenQuantity; }
        }

        private decimal Quantity
        {
            get { return myQuantity; }
            // Every assignment also writes to the screen, so setting Quantity both stores and
            // displays the value.
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }


        #region Properites

        public string UoM
        {
            // Prefers the unit code of the selected UoM group details and falls back to the
            // recommended row's unit when none is selected.
            get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.Me.SelectedPickListLineSBB.UoM; }
               
        }

        public PickListLine SelectedPickListLine
        {
            get { return AppLogic.Me.SelectedPickListLine; }
        }
        #endregion

        /// <summary>
        /// Order matters: the one-time setup runs before OnReload, the item field setup and
        /// quantity prefill run after it, and a bin or batch returned from the stock info screen is
        /// applied last so it replaces what was prefilled.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Read on each activation so a configuration change applies when the operator returns
            // to this screen.
            myAllowAllocationChange = AppLogic.Configuration.PickingAllowAllocationChange;

            try
            {
                Screen.SetCursorToWait();

                // Restores the package id of the last post; OnPost_Pressed saves it back to
                // AppLogic.LastPackageId.
                if (Screen.GetFieldExists("#PackageId"))
                    Screen.SetFieldText("#PackageId", AppLogic.LastPackageId);

                if (myFirstActivation)
                {
                    Screen.SetStaticItem(AppLogic.Me.SelectedPickListLine.Item);

                    // With a null code the handler only clears myBinLocation and resets the bin
                    // field; myWarehouse is not set yet on this path, so ResetBinLocationField
                    // takes its ClearBinLocation branch.
                    if (!String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode))
                        OnTextBinLocation_Validating(null);

                    // fillBatch is false, so the recommended batch is checked against the server,
                    // but myBatchNumber is set only if the text decodes as a batch barcode.
                    if (!String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BatchNumber))
                        OnTextBatch_Validating(AppLogic.Me.SelectedPickListLineSBB.BatchNumber, false);

                    myWarehouse = GetWarehouse(AppLogic.Me.SelectedPickListLineSBB.WarehouseCode);        
                    // The recommended row's released quantity becomes the starting open quantity,
                    // in inventory units.
                    myOpenQuantity = AppLogic.Me.SelectedPickListLineSBB.ReleasedQuantity;
                    // Bin-activated warehouses get an editable bin field prefilled with the
                    // recommended bin; otherwise the field is disabled and OnPost_Pressed does not
                    // require a bin.
                    if (myWarehouse.BinActivated)
                        Screen.EnableBinLocation(AppLogic.Me.SelectedPickListLineSBB.BinCode);
                    else
                        Screen.DisableBinLocation(myWarehouse.WarehouseCode);   
                    
                    // Reads AppLogic.Me.BarCodeDecoded as it stands after the calls above;
                    // OnTextBatch_Validating replaces it with the decode of the recommended batch
                    // when the row has one.
                    FillFieldsByGS1128();
                    myPickedQuantity = 0;
                }

                // Refreshes the header and open-quantity display on every activation. It also sets
                // the UoM group details that the quantity prefill below relies on.
                OnReload();           

                // When the item must be scanned, myItem keeps its value, so a scan from an earlier
                // activation is not lost. Otherwise the line's item is fixed and the field is
                // locked.
                if (AppLogic.Configuration.PickingScanItemCode)
                {
                    if (AppLogic.Configuration.SequentialPickingEnabled) 
                        Screen.HideCustomer();

                    Screen.EnableItem();

                    if (myItem == null)
                        Screen.SetItem(null);
                }
                else
                {
                    myItem = AppLogic.Me.SelectedPickListLine.Item;
                    Screen.DisableItem();
                    Screen.SetItem(myItem);
                }
                     
                // Hands the base class the callbacks for clearing the item, focusing the field and
                // validating a scanned code; the third slot is left null.
                ItemFieldOnActivate(
                    new System.Action(SetEmptyItem), 
                    new System.Action(Screen.FocusOnItem), 
                    null, 
                    new Action<string>(OnTextItem_Validating));

                // Runs after OnReload so the UoM group details used for conversion are already
                // set. Later activations keep the entered quantity unless the unit was changed,
                // and a quantity from a batch barcode is kept.
                if ((myFirstActivation || AppLogic.Me.LastClosedScreenName == "UoMSelectionScreen") && (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
                    AutoFillQuantity();
                // Cleared only after the quantity prefill above, which tests this flag.
                myFirstActivation = false;

                // A bin chosen on the stock info screen replaces any prefilled bin and goes
                // through the same checks as a typed bin.
                if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
                {
                    Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                    OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
                }

                if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
                {
                    Screen.SetBatch(AppLogic.Me.SelectedBatchNumber);                    
                    // fillBatch is true only when returning from the stock info screen, so a
                    // plain-text batch is stored in myBatchNumber only on that path.
                    OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber, AppLogic.Me.LastClosedScreenName == "StockInfoScreen");
                }
                // Cleared so a later item selection, or the bin chosen on stock info, does not
                // carry over into a later activation of this screen.
                AppLogic.SelectedItem = null;
                AppLogic.Me.SelectedBinLocationCode = null;
            }
            finally
            {
                // Runs even when a step throws, so the wait cursor set at the start does not stay
                // on.
                TrySetCursorToDefault();
            }            
        } 

        private void SetEmptyItem()
        {
            Screen.SetItem(null);
        }

        /// <summary>
        /// Copies the batch number and quantity of a decoded batch barcode straight into the
        /// fields, without the server lookup and recommended-batch check that
        /// OnTextBatch_Validating applies. Any other barcode type leaves the fields untouched.
        /// </summary>
        protected void FillFieldsByGS1128()
        {
            if (AppLogic.Me.BarCodeDecoded != null
                && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                Screen.SetBatch(myBatchNumber);                    
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;                    
            }            
        }
        

        /// <summary>
        /// Rebuilds the header display from the shared pick list selection. Errors go to
        /// AppLogic.HandleException, and the unit label is refreshed in every case.
        /// </summary>
        private void OnReload()
        {
            AppLogic.Me.LogoutTimerReset();

            try
            {                                
                // Defaults to the line's own unit only when nothing is chosen yet, so a unit
                // picked on the UoM selection screen or taken from a scanned barcode is kept.
                if (AppLogic.SelectedUoMGroupDetails == null)                
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPickListLine.Item.UoMGroup, AppLogic.Me.SelectedPickListLine.UoM);

                string uniqueBatch = null;

                if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    // Looks for a single batch of the item in the recommended bin, or in the
                    // warehouse when the row has no bin.
                    uniqueBatch = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.Me.SelectedPickListLine.ItemCode, !String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode) ? AppLogic.Me.SelectedPickListLineSBB.BinCode : AppLogic.Me.SelectedPickListLineSBB.WarehouseCode);

                    // The unique batch is adopted when it matches the recommended batch, ignoring
                    // case, or when there is no recommended batch. String.Compare treats two nulls
                    // as equal, so with neither a unique nor a recommended batch, myBatchNumber is
                    // set to null.
                    if (String.Compare(uniqueBatch, AppLogic.Me.SelectedPickListLineSBB.BatchNumber, true) == 0 
                        || (String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BatchNumber) && !String.IsNullOrEmpty(uniqueBatch)))
                    {
                        myBatchNumber = uniqueBatch;
                    }
                }

                // Items with a UoM group (UoMGroup zero or more) show the line's unit; others show
                // the item's inventory unit name.
                string selectedUoM = AppLogic.Me.SelectedPickListLine.Item.UoMGroup>=0 ? AppLogic.Me.SelectedPickListLine.UoM : AppLogic.Me.SelectedPickListLine.Item.InventoryUoMName;

                // Open quantity is held in inventory units and converted for display; e.g. an open
                // quantity of 12 with a multiplier of 0.5 shows 6.
                Screen.SetDisplayData(AppLogic.SelectedPickList.AbsEntry, AppLogic.SelectedPickList.PickDate, AppLogic.Me.SelectedPickListLine,
                    OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, selectedUoM), selectedUoM, AppLogic.Me.SelectedPickListLineSBB, uniqueBatch, UoM);
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetUoMText();
            }
        }

        /// <summary>
        /// Prefills the quantity according to PrefillQtyForPicking: nothing, one unit, or the whole
        /// open quantity in the selected unit. It does nothing when there is no recommended row.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (AppLogic.Me.SelectedPickListLineSBB == null) return;

            if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None) return;

            if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    UoM uom = GetUoM(AppLogic.Me.SelectedPickListLine.Item.InventoryUoMEntry);
                    // Converts with the selected group unit or, failing that, the item's inventory
                    // unit code, using an empty string when that unit is not found.
                    decimal doubleQ = OpenQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMCode : uom == null ? String.Empty : uom.UoMCode);
                    // Formatting with QuantityFormat rounds to that format's digits; e.g. 3.3333
                    // becomes 3.33 under a two-decimal format, and that string is parsed back.
                    double d = double.Parse(doubleQ.ToString(QuantityFormat));

                    // A negative result becomes 0.
                    Quantity = decimal.Parse(d.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(d.ToString(QuantityFormat));
                }
            }            
        }

        #region Validating
        /// <summary>
        /// Puts the bin field back after an empty bin entry. The field is cleared when the
        /// warehouse is unknown or uses bins, and disabled, with the warehouse code passed, when it
        /// does not.
        /// </summary>
        protected virtual void ResetBinLocationField()
        {                     
            if (myWarehouse == null)
            {
                Screen.ClearBinLocation(); 
                return;
            }

            if (!myWarehouse.BinActivated)
            {
                Screen.DisableBinLocation(myWarehouse.WarehouseCode);
                return;
            }
            
            Screen.ClearBinLocation();
        }
        #endregion

        /// <summary>
        /// Checks the entry in a fixed order and stops at the first failure with a message. Only
        /// after every check passes does it read the document number, build the pick and post it.
        /// AddPickToMyPicks must run before the close test, because it lowers the open quantity
        /// that test reads.
        /// </summary>
        public void OnPost_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();

            // Returns before any check when the server is unreachable; the wait cursor is not set
            // on this path.
            if (!IsServerConnectionAlive()) return;
            try
            {
                Screen.SetCursorToWait();

                #region Check Parameters
                if (OpenQuantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("OpenQuantityIsZero"));
                    return;
                }

                // The entered quantity is in the selected unit. It is converted to inventory units
                // and rounded to the number format's decimal digits, so a tiny remainder counts as
                // zero.
                decimal pickQuantity = Math.Round(SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, myQuantity), Util.NFI.NumberDecimalDigits);
                if (pickQuantity == 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PickedQuantityIsZero"));
                    return;
                }

                // With allocation enforced, the limit is this line's released quantity; otherwise
                // it is pooled over every line with the same item and warehouse. E.g. released 10,
                // already picked 6, picking 5: 10 - 6 - 5 = -1, so the warning offers 4.
                if (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange)
                {
                    if (AppLogic.Me.SelectedPickListLine.ReleasedQuantity - myPickedQuantity - pickQuantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", AppLogic.Me.SelectedPickListLine.ReleasedQuantity - myPickedQuantity));
                        return;
                    }
                }
                else
                {
                    decimal quantity = AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == AppLogic.Me.SelectedPickListLine.ItemCode
                                    && line.WarehouseCode == AppLogic.Me.SelectedPickListLine.WarehouseCode).Sum(line => line.ReleasedQuantity);

                    if (quantity - myPickedQuantity - pickQuantity < 0)
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsReleasedQuantity", quantity - myPickedQuantity));
                        return;
                    }
                }

                // myBinLocation is set only by a bin that passed every check in
                // OnTextBinLocation_Validating, so a rejected bin also stops the post here.
                if (myWarehouse.BinActivated && myBinLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                    Screen.FocusOnBinLocation();
                    return;
                }

                if (string.IsNullOrEmpty(myBatchNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseTypeAValidBatchNumberFirst"));
                    Screen.FocusOnBatchNumber();
                    return;
                }

                // myItem is null until a scan matches the line's item; when scanning is off, it is
                // the line's item.
                if (myItem == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                    Screen.FocusOnItem();
                    return;
                }
                #endregion

                #region Post
                using (LMSServices lmsServices = new LMSServices())
                {
                    // Base document number for the log. Invoices map to ARInvoice and any other
                    // base type to SalesOrder.
                    string docNum = lmsServices.Services.GetDocNumber(
                        AppLogic.BLRequestCtx,
                        AppLogic.Me.SelectedPickListLine.OrderEntry,
                        VVDocumentType.ToInt(AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder));
                    
                    DetailedMobileLogData mobileLog = null;

                    // Log data is built only when detailed mobile logging is on; otherwise null is
                    // sent with the pick.
                    if (AppLogic.Configuration.DetailedMobileLog)
                    {
                        mobileLog = new DetailedMobileLogData()
                        {
                            Action = "Pick",
                            BaseDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                            BaseDocLine = AppLogic.Me.SelectedPickListLine.OrderRow,
                            BaseDocNum = docNum,
                            BaseDocType = AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder,
                            BatchSerial = myBatchNumber,
                            BinCode = myBinLocation != null ? myBinLocation.BinLocationCode : null,
                            BinCodeTo = null,
                            CreatedDocEntry = int.MinValue,
                            CreatedDocType = VVDocumentType.VVDocumentTypeEnum.None,
                            Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                            DocEntry = AppLogic.SelectedPickList.AbsEntry,
                            DocLine = AppLogic.Me.SelectedPickListLine.LineNumber,
                            DocNum = AppLogic.SelectedPickList.AbsEntry.ToString(),
                            DocType = VVDocumentType.VVDocumentTypeEnum.PickList,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                            ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                            ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                            Module = "PickList",
                            Quantity = pickQuantity,
                            Second = DateTime.Now.Second,
                            Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0),
                            WarehouseCode = myWarehouse.WarehouseCode,
                            WarehouseCodeTo = null
                        };
                    }

                    // Saved before posting, so OnActivate restores it on the next activation even
                    // if the post fails.
                    AppLogic.LastPackageId = Screen.GetFieldText("#PackageId");

                    var pickParameters = new List<MobilePickingParameters>
                                              {
                                                  new MobilePickingParameters
                                                      {
                                                          // The chosen bin and batch travel next to the
                                                          // recommended ones (the Rec fields). Without a bin,
                                                          // the bin number is int.MinValue.
                                                          BatchNumber = myBatchNumber,
                                                          BinCode = myBinLocation != null ? myBinLocation.BinLocationCode : null,
                                                          BinInternalNumber = myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue,                                                                                                                    
                                                          ItemCode = AppLogic.Me.SelectedPickListLine.ItemCode,
                                                          ManageBatchNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageBatchNumbers,
                                                          ManageSerialNumbers = AppLogic.Me.SelectedPickListLine.Item.ManageSerialNumbers,
                                                          PackageId = AppLogic.LastPackageId, 
                                                          PickedQuantity = pickQuantity, 
                                                          PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry,
                                                          PickListLineNumber = AppLogic.Me.SelectedPickListLine.LineNumber, 
                                                          RecBatchNumber = AppLogic.Me.SelectedPickListLineSBB.BatchNumber,
                                                          RecBinCode = AppLogic.Me.SelectedPickListLineSBB.BinCode,
                                                          RecBinInternalNumber = AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber,
                                                          SalesOrderDocEntry = AppLogic.Me.SelectedPickListLine.OrderEntry,
                                                          SalesOrderLineNumber = AppLogic.Me.SelectedPickListLine.OrderRow, 
                                                          SerialNumber = null,
                                                          WarehouseCode = myWarehouse.WarehouseCode,
                                                          DetailedMobileLogData = mobileLog,
                                                      }
                                              };

                    Dictionary<string, object> customFields = Screen.Customization_GetFieldValues();

                    // The result decides between recording the pick and an error message whose
                    // text depends on whether picking is real-time.
                    if (lmsServices.Services.SetAndPostMobilePickings(AppLogic.BLRequestCtx, pickParameters, AppLogic.SelectedPickList.AbsEntry, 
                        AppLogic.Me.SelectedPickListLine.LineNumber,
                        AppLogic.Me.SelectedPickListLineSBB == null ? int.MinValue : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum, 
                        AppLogic.Me.Employee.EmployeeID, customFields, AppLogic.Me.Employee.BranchId))
                    {
                        AddPickToMyPicks();

                        // With sequential picking the screen closes after every post. Otherwise it
                        // stays open for more batches until the lowered open quantity rounds to
                        // zero.
                        if (AppLogic.Configuration.SequentialPickingEnabled || Math.Round(OpenQuantity, Util.NFI.NumberDecimalDigits) == 0)
                        {
                            OnBack_Pressed(true);
                        }
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.Configuration.PickingRealTime ? "SyncMobilePickingDataFailed" : "PreparationOfPickListLinePickingFailed"));
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }            
        }

        /// <summary>
        /// Opens stock info filtered by the current bin and batch. A selection made there comes
        /// back through AppLogic.Me.SelectedBinLocationCode and SelectedBatchNumber, which
        /// OnActivate applies on return.
        /// </summary>
        public void OnFindStocks_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive()) return;
           
            AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedPickListLine.WarehouseCode,
                myBinLocation != null ? myBinLocation.BinLocationCode : null,
                AppLogic.Me.SelectedPickListLine.ItemCode,
                myBatchNumber,
                AppLogic.Configuration.AllowSelectingFindStocksLocation, 
                AppLogic.Configuration.AllowSelectingFindStocksBatch);            
        }

        /// <summary>
        /// Tells the picking lines screen whether a pick was posted. It clears the shared batch,
        /// bin, unit and barcode selections so they do not carry into the next line.
        /// </summary>
        public void OnBack_Pressed(bool pickPosted)
        {
            PickingLinesEvents.LastPickPosted = pickPosted;

            AppLogic.Me.LogoutTimerReset();
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        #region Helpers
        /// <summary>
        /// Runs after a successful post. It refreshes the display, moves the posted quantity from
        /// open to picked, records the pick for speed picking when enabled, and readies the screen
        /// for another batch: quantity prefilled again and batch cleared, while bin and item stay.
        /// </summary>
        private void AddPickToMyPicks()
        {
            try
            {
                Screen.SetCursorToWait();

                // Not rounded, unlike pickQuantity in OnPost_Pressed.
                decimal addingQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, myQuantity);

                // Runs before myOpenQuantity is lowered, so its display still shows the old open
                // quantity; SetOpenQuantity below shows the new one.
                OnReload();

                // E.g. open 10 and posting 4 leave open 6 and picked 4.
                myOpenQuantity -= addingQuantity;
                myPickedQuantity += addingQuantity;

                if (AppLogic.Configuration.SpeedPickingEnabled)
                {
                    SpeedPickingData pick = new SpeedPickingData();
                    pick.PickListAbsEntry = AppLogic.SelectedPickList.AbsEntry;
                    pick.PickListLineNum = AppLogic.Me.SelectedPickListLineSBB.LineNumber;
                    pick.PickListSBBLineNum = AppLogic.Me.SelectedPickListLineSBB == null ? -1 : AppLogic.Me.SelectedPickListLineSBB.PK2LineNum;
                    pick.ItemCode = AppLogic.Me.SelectedPickListLineSBB.ItemCode;
                    pick.ItemName = AppLogic.Me.SelectedPickListLineSBB.ItemName;
                    pick.ManagedByBatch = true;
                    pick.ManagedBySerial = false;
                    pick.PickedQty = addingQuantity;
                    pick.OldBinNum = AppLogic.Me.SelectedPickListLineSBB == null ? 0 : AppLogic.Me.SelectedPickListLineSBB.BinInternalNumber;
                    pick.OldBinCode = AppLogic.Me.SelectedPickListLineSBB == null ? string.Empty : AppLogic.Me.SelectedPickListLineSBB.BinCode;
                    pick.OldSerialBatchNum = AppLogic.Me.SelectedPickListLineSBB == null ? -1 : AppLogic.Me.SelectedPickListLineSBB.SerialBatchSysNumber;
                    pick.OldSerialBatch = AppLogic.Me.SelectedPickListLineSBB == null ? string.Empty : AppLogic.Me.SelectedPickListLineSBB.BatchNumber;
                    pick.NewBinNum = myBinLocation == null ? 0 : myBinLocation.InternalNumber;
                    pick.NewBinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode;
                    // Uses the SysNumber of the batch cached by QuantitiesAvailable under
                    // item*batch, or -1 when no entry exists.
                    pick.NewSerialBatchNum = myBatches.ContainsKey(AppLogic.Me.SelectedPickListLineSBB.ItemCode + "*" + myBatchNumber) ? myBatches[AppLogic.Me.SelectedPickListLineSBB.ItemCode + "*" + myBatchNumber].SysNumber: -1;
                    pick.NewSerialBatch = myBatchNumber;
                    pick.UoM = AppLogic.Me.SelectedPickListLineSBB.UoM;
                    pick.WarehouseCode = AppLogic.Me.SelectedPickListLineSBB.WarehouseCode;

                    // An earlier pick with the same pick list line and row, warehouse, item, and
                    // old and new bin and batch is merged by adding quantities, so repeated picks
                    // to the same target appear as one entry. SingleOrDefault throws if more than
                    // one entry matches.
                    SpeedPickingData sameSpeedPickingData = PickingLinesEvents.LastPicks.SingleOrDefault(p => p.PickListAbsEntry == pick.PickListAbsEntry && p.PickListLineNum == pick.PickListLineNum
                                                && p.PickListSBBLineNum == pick.PickListSBBLineNum
                                                && p.WarehouseCode == pick.WarehouseCode
                                                && p.ItemCode == pick.ItemCode
                                                && p.NewBinNum == pick.NewBinNum
                                                && p.NewSerialBatch == pick.NewSerialBatch
                                                && p.OldBinNum == pick.OldBinNum
                                                && p.OldSerialBatch == pick.OldSerialBatch
                                                );

                    if (sameSpeedPickingData != null)
                        sameSpeedPickingData.PickedQty += pick.PickedQty;
                    else
                        PickingLinesEvents.LastPicks.Add(pick);
                }

                // Prefills again from the lowered open quantity; e.g. with the remaining-quantity
                // setting and 6 left, 6 is proposed.
                AutoFillQuantity();
                string selectedUoM = AppLogic.Me.SelectedPickListLine.Item.UoMGroup >= 0
                                         ? AppLogic.Me.SelectedPickListLine.UoM
                                         : AppLogic.Me.SelectedPickListLine.Item.InventoryUoMName;

                Screen.SetOpenQuantity(OpenQuantity*GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedPickListLine.ItemCode, selectedUoM), selectedUoM);

                // The next pick needs its batch entered again.
                Screen.ClearBatchNumber();
                myBatchNumber = null;

                // With no prefill, the quantity is reset to 0 instead of keeping the posted
                // amount.
                if (AppLogic.Configuration.PrefillQtyForPicking == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// On return from unit selection, OnActivate sees UoMSelectionScreen as the last closed
        /// screen and prefills the quantity again in the new unit.
        /// </summary>
        public void OnTextUoM_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            OpenUoMSelectionForItem(AppLogic.Me.SelectedPickListLine.ItemCode);
        }

        /// <summary>
        /// Checks a scanned or typed item code against the line; an empty code does nothing. The
        /// decode is stored in AppLogic.Me.BarCodeDecoded before GetItem runs. A matching scan can
        /// also switch the selected unit to the one tied to that barcode.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            if (String.IsNullOrEmpty(code)) return;
            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                // A batch barcode without an item code cannot identify the item, so it is
                // rejected.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode 
                    && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return;
                }

                Item item;

                // On false, GetItem handles its own feedback, and myItem and the field keep their
                // values.
                if (!GetItem(out item, new Action(Screen.FocusOnItem), false, false, false)) return;

                myItem = item;
                Screen.SetItem(item);
            
                // A scanned item different from the line's item is shown but not kept in myItem.
                // The UoM is switched only for the matching item.
                if (AppLogic.Me.SelectedPickListLine != null && AppLogic.Me.SelectedPickListLine.ItemCode == item.ItemCode)
                {
                    UoM uom = null;
                    // Only the unit returned through the out parameter is used; the return value
                    // is ignored.
                    BarCodeExistsForItem(item, code, out uom);

                    if(uom != null)
                    {
                        // Switches the selected unit to the barcode's unit, which UoM and later
                        // conversions then use.
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        Screen.SetUoMText();
                    }
                }
                else
                {
                    myItem = null;
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeMustBeTheSameAsInThePickListLine", code));
                    Screen.FocusOnItem();
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Keeps the bin only after three checks: it exists, it belongs to the line's warehouse,
        /// and, when allocation is enforced, it equals the recommended bin.
        /// </summary>
        public void OnTextBinLocation_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();

            try
            {
                // Cleared first, so each early return leaves no bin selected and OnPost_Pressed
                // refuses to post in a bin-activated warehouse.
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

                // Shown as the code, an asterisk and the description (or just the code) before the
                // warehouse check, so a bin from another warehouse stays visible while it is
                // rejected.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));
                if (binLocation.WarehouseCode != AppLogic.Me.SelectedPickListLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", code, AppLogic.Me.SelectedPickListLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // Applies only when the row recommends a bin. E.g. with BIN-A recommended and
                // allocation enforced, BIN-B is rejected; with allocation change allowed, BIN-B is
                // kept.
                if (AppLogic.Me.SelectedPickListLineSBB != null && !String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BinCode) && binLocation.BinLocationCode != AppLogic.Me.SelectedPickListLineSBB.BinCode
                    && (AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationMustBeSameAsRecommendedBinLocation"));

                    Screen.ClearBinLocation();
                    Screen.FocusOnBinLocation();
                    return;
                }

                myBinLocation = binLocation;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Checks a typed or scanned batch against the line's item and, when allocation is
        /// enforced, against the recommended batch. myBatchNumber is set only when fillBatch is
        /// true or the text decoded as a batch barcode.
        /// </summary>
        public void OnTextBatch_Validating(string batchText, bool fillBatch)
        {
            AppLogic.Me.LogoutTimerReset();

            try
            {
                // Both are cleared first, so each failure leaves no batch selected.
                AppLogic.Me.SelectedBatchNumber = null;
                myBatchNumber = null;
                if (String.IsNullOrEmpty(batchText))
                {
                    Screen.ClearBatchNumber();
                    return;
                }

                using (LMSServices lmsServices = new LMSServices())
                {
                    string text;

                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

                    // A batch barcode must name the line's item and carry a batch number; that
                    // batch number is then looked up instead of the raw text.
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return;
                        }
                        
                        if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));                            
                            myBatchNumber = null;
                            Screen.ClearBatchNumber();
                            return;
                        }

                        text = AppLogic.Me.BarCodeDecoded.BatchNumber;
                    }
                    else
                    {
                        // Any other decode is looked up by its Value, and a null decode as an
                        // empty string.
                        text = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
                    }

                    Batch batch = lmsServices.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.ItemCode, text);

                    if(batch == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", text));
                        Screen.ClearBatchNumber();
                        Screen.FocusOnBatchNumber();
                        return;
                    }

                    // Applies only when the row recommends a batch, and this check uses
                    // PickingForceAllocatedBatches, not the bins setting.
                    if (!String.IsNullOrEmpty(AppLogic.Me.SelectedPickListLineSBB.BatchNumber)
                        && batch.BatchNumber != AppLogic.Me.SelectedPickListLineSBB.BatchNumber
                        && (AppLogic.Configuration.PickingForceAllocatedBatches || !myAllowAllocationChange))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchMustBeSameAsRecommendedBatch"));
                        Screen.ClearBatchNumber();
                        Screen.FocusOnBatchNumber();
                        return;
                    }
                    
                    if (fillBatch)
                        myBatchNumber = batch.BatchNumber;

                    // A batch barcode also writes the batch back to the field and, when it carries
                    // a non-zero quantity, sets the quantity.
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        myBatchNumber = batch.BatchNumber;
                        Screen.SetBatch(myBatchNumber);
                        
                        if(AppLogic.Me.BarCodeDecoded.Quantity != 0)
                            Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    }                    
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }	            
        }

        /// <summary>
        /// Returns true when the input is accepted. A batch barcode has its quantity checked, a
        /// barcode of the scanned item sets quantity 1, and plain text that parses as a number is
        /// checked. Quantity is zeroed first, so any rejection leaves 0.
        /// </summary>
        public bool OnTextQuantity_Validating(string text)
        {
            AppLogic.Me.LogoutTimerReset();

            try
            {
                Quantity = 0;

                if (String.IsNullOrEmpty(text)) return false;

                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
                if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPickListLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return false;
                    }

                    // Checks the barcode's quantity against the current myBatchNumber and bin; the
                    // barcode's own batch number is not applied here.
                    if (!QuantitiesAvailable(AppLogic.Me.BarCodeDecoded.Quantity))
                    {                        
                        return false;
                    }                   
                    return true;
                }

                if (AppLogic.Me.BarCodeDecoded != null)
                {
                    UoM uom;

                    // Matches against myItem, so this branch depends on the item having been
                    // scanned first.
                    if (BarCodeExistsForItem(myItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                    {
                        if(uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText();
                        }

                        // A recognized item barcode counts as one unit of its unit, set without
                        // the stock checks of QuantitiesAvailable. With
                        // PostQuantityWhenScanningBarCode, the pick is posted at once.
                        Quantity = 1;
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            OnPost_Pressed();
                        return true;
                    }
                    
                    // Text is treated as a number only after Util.ReplaceDecimalSeparator and only
                    // when Util.DecimalParseable accepts it.
                    text = Util.ReplaceDecimalSeparator(text);

                    if (Util.DecimalParseable(text))
                    {
                        return QuantitiesAvailable(Util.DecimalParse(text));
                    }
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, AppLogic.Me.SelectedPickListLine.ItemCode));

                    Quantity = 0;
                    Screen.FocusOnQuantity();
                    return false;
                }
                // Reached when DecodeBarCode returns null.
                return false;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
                Quantity = 0;
                Screen.FocusOnQuantity();
                return false;
            }
        }

        /// <summary>
        /// Runs the stock checks for a quantity in the selected unit and stores it in Quantity when
        /// all pass. The quantity must not be negative and must stay within the open limit, the bin
        /// or warehouse stock left after other preparations, and the stock still available after
        /// allocations to other documents. Each failure shows a message and returns false.
        /// </summary>
        private bool QuantitiesAvailable(decimal qty)
        {
            // Rounded to the number format's decimal digits; this rounded selected-unit value is
            // what is finally stored.
            qty = Math.Round(qty, Util.NFI.NumberDecimalDigits);

            decimal pickQuantity = Math.Round(SelectedUoMToInventoryUoM(AppLogic.Me.SelectedPickListLine.ItemCode, qty), Util.NFI.NumberDecimalDigits);
            // Zero passes here; OnPost_Pressed rejects it later.
            if (pickQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                Quantity = 0;
                Screen.FocusOnQuantity();
                return false;
            }

            using (LMSServices lmsServices = new LMSServices())
            {
                // An empty bin code is sent when no bin is selected.
                List<BinLocationStockBatch> binLocationStocksBatch = lmsServices.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, 
                    AppLogic.Me.SelectedPickListLine.WarehouseCode, myBinLocation != null ? myBinLocation.BinLocationCode : 
                    String.Empty, AppLogic.Me.SelectedPickListLine.ItemCode, myBatchNumber, false, AppLogic.Me.Employee.BranchId);

                if (myWarehouse.BinActivated && binLocationStocksBatch == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationStocksNotFound"));
                    Screen.FocusOnBinLocation();
                    return false;
                }

                // With allocation enforced, the limit is this line's open quantity; otherwise it
                // sums ReleasedQuantity over every line of the pick list, without the item and
                // warehouse filter used in OnPost_Pressed.
                decimal openQuantity = AppLogic.Configuration.PickingForceAllocatedBins || !myAllowAllocationChange
                                            ? OpenQuantity
                                            : AppLogic.SelectedPickList.Lines.Sum(line => line.ReleasedQuantity);

                if(openQuantity-pickQuantity<0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientOpenQuantity"));
                    Quantity = 0;
                    Screen.FocusOnQuantity();
                    return false;   
                }

               
                // Looked up with myBatchNumber, which is null if no batch has been set. The result
                // is cached for AddPickToMyPicks, once per item and batch.
                Batch batch = lmsServices.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.Me.SelectedPickListLine.ItemCode, myBatchNumber);
                if (!myBatches.ContainsKey(AppLogic.Me.SelectedPickListLine.ItemCode + "*" + myBatchNumber))
                    myBatches.Add(AppLogic.Me.SelectedPickListLine.ItemCode + "*" + myBatchNumber, batch);
                
                #region Count Sum Of Picked Quantities
                // Sums PickedQuantity over the rows of lines for myItem in this warehouse that
                // match the selected bin (or the warehouse when bins are off) and the batch. The
                // line filter reads myItem.ItemCode, so myItem must be set.
                decimal pickedQty = 0;                                 

                if (myWarehouse.BinActivated)
                {
                    if (myBinLocation == null)
                    {
                        AppLogic.ShowErrorMessage("{0} {1}".FormatWith(AppLogic.TranslateText("PleaseFillField"), AppLogic.TranslateText("BinLocation")));
                        return false;
                    }

                    foreach (PickListLine pickLine in AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == myItem.ItemCode
                        && line.WarehouseCode == myWarehouse.WarehouseCode))
                    {
                        if (pickLine.SerBatBins == null) continue;
                        // Compares against the server's batch number when one was found, else
                        // against myBatchNumber as entered.
                        foreach (PickListLineSerBatBin pickLineSerBatBin in pickLine.SerBatBins.Where(sbb => sbb.BinInternalNumber == myBinLocation.InternalNumber
                            && sbb.BatchNumber == (batch == null ? myBatchNumber : batch.BatchNumber)))
                        {
                            pickedQty += pickLineSerBatBin.PickedQuantity;
                        }
                    }
                }
                else
                {
                    foreach (PickListLine pickLine in AppLogic.SelectedPickList.Lines.Where(line => line.ItemCode == myItem.ItemCode
                        && line.WarehouseCode == myWarehouse.WarehouseCode))
                    {
                        if (pickLine.SerBatBins == null) continue;
                        foreach (PickListLineSerBatBin pickLineSerBatBin in pickLine.SerBatBins.Where(sbb => sbb.WarehouseCode == myWarehouse.WarehouseCode
                            && sbb.BatchNumber == (batch == null ? myBatchNumber : batch.BatchNumber)))
                        {
                            pickedQty += pickLineSerBatBin.PickedQuantity;
                        }
                    }
                }
                #endregion

                int orderEntry = AppLogic.Me.SelectedPickListLine.OrderEntry;
                int orderRow = AppLogic.Me.SelectedPickListLine.OrderRow;
                int orderType = VVDocumentType.ToInt(AppLogic.Me.SelectedPickListLine.BaseObjectType == VVPickListBaseObjectType.VVPickListBaseObjectTypeEnum.Invoice ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder);

                // A missing stock list counts as zero stock; in a bin-activated warehouse that
                // case has already returned above.
                decimal stockQty = binLocationStocksBatch == null ? 0 : binLocationStocksBatch.Sum(stockBatch => stockBatch.OnHandQuantity);
                decimal preparedStockQty = lmsServices.Services.GetPreparedBatchStockQuantity(AppLogic.BLRequestCtx, myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue,
                    AppLogic.Me.SelectedPickListLine.WarehouseCode, AppLogic.Me.SelectedPickListLine.ItemCode, myBatchNumber, orderEntry, orderRow, orderType);

                // E.g. stock 20, prepared 5 and picked 8 leave 7, so a request of 10 fails. The
                // message shows the full breakdown only when some stock is prepared.
                if ((stockQty - preparedStockQty - pickedQty) < pickQuantity)
                {
                    string stockErrorMessage = preparedStockQty > 0
                                                   ? AppLogic.TranslateText("NotEnoughStockForItem",
                                                                            AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                            stockQty, preparedStockQty,
                                                                            stockQty - preparedStockQty - pickedQty,
                                                                            pickQuantity)
                                                   : AppLogic.TranslateText("NotEnoughCurrentStockForItem",
                                                                            AppLogic.Me.SelectedPickListLine.ItemCode,
                                                                            stockQty);

                    AppLogic.ShowErrorMessage(stockErrorMessage);
                    Screen.FocusOnQuantity();
                    return false;
                }

                // Second check at warehouse level: int.MinValue is passed instead of a bin.
                decimal availableStockQty = lmsServices.Services.GetAvailableBatchStockQuantity(AppLogic.BLRequestCtx, 
                    int.MinValue, AppLogic.Me.SelectedPickListLine.WarehouseCode,
                    AppLogic.Me.SelectedPickListLine.ItemCode, myBatchNumber, AppLogic.Me.Employee.BranchId);

                // Allocations of this batch keyed by document number; the current order's entry,
                // row and type are passed along. With no batch found, there are none.
                Dictionary<int, decimal> preparedStockTransactions = batch == null ? null : lmsServices.Services.GetAllocatedBatchStocks(AppLogic.BLRequestCtx, 
                    AppLogic.Me.SelectedPickListLine.WarehouseCode, AppLogic.Me.SelectedPickListLine.ItemCode, 
                    batch.SysNumber, orderEntry, orderRow, orderType);

                decimal preparedQuantity = preparedStockTransactions == null || preparedStockTransactions.Count <= 0
                                               ? 0
                                               : preparedStockTransactions.Values.Sum();

                // E.g. available 15, allocated 6 and picked 8 leave 1, so any quantity above 1
                // fails.
                if ((availableStockQty - preparedQuantity - pickedQty) < pickQuantity)
                {
                    string preparedDocNumbers = string.Empty;

                    if (preparedStockTransactions != null && preparedStockTransactions.Count > 0)
                    {
                        foreach (int preparedDocNum in preparedStockTransactions.Keys)
                        {
                            preparedDocNumbers += preparedDocNum + ", ";
                        }

                        // Drops the trailing comma and space; e.g. "101, 205, " becomes "101,
                        // 205".
                        if (preparedDocNumbers.Length > 1)
                            preparedDocNumbers = preparedDocNumbers.Substring(0, preparedDocNumbers.Length - 2);
                    }

                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", AppLogic.Me.SelectedPickListLine.ItemCode, stockQty, preparedQuantity, preparedDocNumbers));
                    Screen.FocusOnQuantity();
                    return false;
                }
                
                // Stores the rounded quantity in the selected unit, not the converted inventory
                // quantity.
                Quantity = qty;
                return true;
            }
        }
        #endregion
    }
}
