/*
 * Runs a quick inventory counting screen for one warehouse bin: the user enters or scans an item,
 * optionally a batch or serial number, and a quantity, and each count is sent through
 * LMSServices.SetCountedQuantities before the bin's counted-stock list is reloaded from the same
 * service. The pending entry lives in myBatchSerial, myQuantity and the shared
 * AppLogic.SelectedItem, and the last loaded list lives in myCountedStocks, which guided counting
 * and the serial duplicate check read. The validating handlers chain into each other and into the
 * add handler: item validation can auto-book one unit, and a serial scan adds one unit at once.
 * The flags myPreventFocusChange and myTextItemValidating control whether list focus events from
 * the screen reach OnFocused_Changed and whether they re-run item validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

using MelneTor.Screens;

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler for the quick counting screen: the screen calls the public On... methods, and
    /// they call back into IQuickInventoryCountingQuantitiesScreen to change fields, layout and
    /// focus.
    /// </summary>
    public class QuickInventoryCountingQuantitiesEvents : EventsBase
    {

        #region Form Members

        /// <summary>
        /// Batch or serial number of the pending entry, in one field: at send time it goes into
        /// BatchNumber when the item manages batches and into SerialNumber when it manages serials.
        /// Null or empty means none has been entered.
        /// </summary>
        private string myBatchSerial;
        /// <summary>
        /// Pending counted quantity. It is normally written through the Quantity property so the
        /// screen text stays in sync; OnButtonDelete_Click writes it directly.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Counted stock list from the last successful reload. It stays null until the first reload
        /// succeeds, and a failed reload leaves the previous list in place.
        /// </summary>
        private List<BinLocationCountedStock> myCountedStocks;
        /// <summary>
        /// Dates taken from the last decoded batch barcode, or Util.NULL_Date when it had none.
        /// They are used only when the matching customization date field is empty or cannot be
        /// parsed.
        /// </summary>
        private DateTime myExpiryDate = Util.NULL_Date;
        private DateTime myProductionDate = Util.NULL_Date;

        /// <summary>
        /// Row last chosen in the list through OnFocused_Changed. Every reload clears it, so delete
        /// works only on a row chosen after the latest reload.
        /// </summary>
        private BinLocationCountedStock mySelectedCountedStock;

        /// <summary>
        /// Stays true until the first OnActivate finishes, then remains false.
        /// </summary>
        public bool FirstActivation = true;
        /// <summary>
        /// False only during an activation that follows the closing of UoMSelectionScreen. Skipping
        /// item revalidation then keeps the UoM the user just picked.
        /// </summary>
        private bool myItemRevalidationEnabled = true;
        /// <summary>
        /// While true, OnFocused_Changed ignores list focus events. It is set around reloads and
        /// programmatic row focusing so that they do not clear the entry fields.
        /// </summary>
        private bool myPreventFocusChange;
        /// <summary>
        /// True only while OnTextItem_Validating runs. OnFocused_Changed re-validates the focused
        /// row's item only when this flag is set.
        /// </summary>
        private bool myTextItemValidating;
        /// <summary>
        /// Hides the "item not in list" error during the automatic item revalidation in OnActivate.
        /// </summary>
        private bool mySuppressMessages;

        /// <summary>
        /// Item code for which AppLogic.SelectedUoMGroupDetails was last chosen. It is compared
        /// against the current item to decide whether to fall back to the inventory UoM.
        /// </summary>
        protected string myLastItemCodeForUoMSelection;

        #endregion

        #region Form Properties

        /// <summary>
        /// Narrows the base Screen to this screen's interface; the cast throws if the base holds a
        /// screen of another type.
        /// </summary>
        protected new IQuickInventoryCountingQuantitiesScreen Screen
        {
            get { return (IQuickInventoryCountingQuantitiesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Every assignment also pushes the value, formatted by GetStringFromQuantity, to the
        /// screen. For example, Quantity = 1 after a serial scan both stores 1 and shows it in the
        /// quantity field.
        /// </summary>
        private decimal Quantity
        {
            get
            {
                return myQuantity;
            }
            set
            {
                myQuantity = value;
                Screen.SetQuantity(GetStringFromQuantity(myQuantity));
            }
        }

        #endregion

        #region Form Events

        #region Events from System

        /// <summary>
        /// Activation takes one of two paths. After returning from UoM selection it only refreshes
        /// the UoM text. Otherwise it restores and re-validates the selected item, sets the item
        /// field, chooses the layout and reloads the counted list.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Only this screen name turns revalidation off; any other previously closed screen
            // leads to a full refresh.
            myItemRevalidationEnabled = AppLogic.Me.LastClosedScreenName != "UoMSelectionScreen";

            if (myItemRevalidationEnabled)
            {
                // When ItemScreenRequested is false, the item field is rebuilt from
                // AppLogic.SelectedItem here. Otherwise only ItemFieldOnActivate below handles the
                // item field.
                if (!ItemScreenRequested)
                {
                    if (AppLogic.SelectedItem == null)
                    {
                        Screen.ClearItem();
                    }
                    else
                    {
                        // Same "code * name" display format that OnTextItem_Validating writes.
                        Screen.SetItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);

                        // OnTextItem_Validating first nulls AppLogic.SelectedItem and looks the
                        // item up again from the code. Silencing messages keeps a guided-counting
                        // mismatch from raising an error box merely because the screen was
                        // activated.
                        mySuppressMessages = true;
                        OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
                        mySuppressMessages = false;
                    }
                }

                ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating, true);
                
                if (AppLogic.SelectedItem == null)
                {
                    Screen.SetNormalLayout();
                }
                else
                {
                    Screen.IsFocusingEnabled = false;
                }

                // Refilling the list can raise focus events. Without this flag, OnFocused_Changed
                // would clear the item that was just restored.
                myPreventFocusChange = true;
                OnReload();
                myPreventFocusChange = false;
            }
            else
            {
                // Shows the UoM code chosen on the selection screen, or the item's inventory UoM
                // name when no code is set.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) && AppLogic.SelectedItem != null ? AppLogic.SelectedItem.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }

            // Reset here so the next activation revalidates unless it again follows UoM selection.
            myItemRevalidationEnabled = true;

            FirstActivation = false;
        }

        #endregion

        #region Events from Screen

        /// <summary>
        /// Reloads without asking for any row to be focused; all four row keys are passed as null.
        /// </summary>
        public void OnReload()
        {
            OnReload(null, null, null, null);
        }

        /// <summary>
        /// Fetches the counted stocks for the screen's warehouse, bin and the selected counting
        /// document, then fills the list and clears the selected row. The UoM text and cursor are
        /// restored in finally, even when the call throws. Afterwards it asks the screen to focus
        /// the row matching the given item, batch, serial and UoM.
        /// </summary>
        public void OnReload(string itemCode, string batchNum, string serialNum, string uom)
        {
            try
            {
                Screen.SetCursorToWait();

                using (var lmsServices = new LMSServices())
                {
                    // Passes the guided-counting setting, the user and the branch along with the
                    // document entry. The result becomes myCountedStocks, against which
                    // OnTextItem_Validating checks items under guided counting.
                    myCountedStocks = lmsServices.Services.GetCountedStocksByBinLocation(AppLogic.BLRequestCtx, Screen.WarehouseCode, Screen.BinLocationCode,
                        AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Configuration.GuidedQuickCounting, AppLogic.Me.Employee.UserID, AppLogic.Me.Employee.BranchId);
                    Screen.FillCountedStocks(myCountedStocks);
                    Screen.ResetDataRepeaterFocus();
                    // Any earlier selection is dropped, so a delete must target a row chosen from
                    // the refreshed list.
                    mySelectedCountedStock = null;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetUoMText(SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }

            // Outside the try block, so row focusing is still attempted after a failed fetch,
            // against whatever the list then holds.
            Screen.TrySetDataRepeaterFocused(itemCode, batchNum, serialNum, uom);
        }

        /// <summary>
        /// Validates the entry and sends it with IsAdd set to true. On success it reloads the list
        /// with focus on the posted line and resets the batch, serial and quantity fields. It is
        /// also called automatically by item validation (auto-book), by serial scans and by
        /// quantity barcode scans.
        /// </summary>
        public void OnButtonAdd_Click()
        {
           if(!IsServerConnectionAlive())
                return;

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            // A batch or serial is required when the item manages batches, or when it manages
            // serials with the OnEveryTransaction method. Serial items with any other method can
            // be counted without one.
            if ((AppLogic.SelectedItem.ManageBatchNumbers) || (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction))
            {
                if (string.IsNullOrEmpty(myBatchSerial))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBatchOrSerialFirst"));
                    return;
                }
            }

            // A zero quantity returns silently with no message. Negative values are not checked
            // here, whereas OnButtonUpdate_Click rejects them.
            if (myQuantity == 0)
                return;

            try
            {
                // If the bin lookup yields null, the parameters below send an empty BinCode and
                // int.MinValue as BinInternalNumber.
                BinLocation bin = GetBinLocation(Screen.BinLocationCode);
                Warehouse warehouse = GetWarehouse(Screen.WarehouseCode);

                var inventoryCountingParameters = new InventoryCountingParameters();

                inventoryCountingParameters.BatchNumber = AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null;
                // Values typed into a customization field override barcode dates. If
                // "#ExpirationDate" parses to null, for example because it is empty, the expiry
                // date from the last batch barcode, or Util.NULL_Date, is sent instead.
                inventoryCountingParameters.ExpiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate")) ?? myExpiryDate;
                inventoryCountingParameters.ProductionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate")) ?? myProductionDate;
                inventoryCountingParameters.BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1");
                inventoryCountingParameters.BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2");
                inventoryCountingParameters.BatchDetails = (string)Screen.Customization_GetFieldValue("#Details");
                inventoryCountingParameters.Location = (string)Screen.Customization_GetFieldValue("#Location");
                inventoryCountingParameters.BinCode = bin == null ? string.Empty : bin.BinLocationCode;
                inventoryCountingParameters.BinInternalNumber = bin == null ? int.MinValue : bin.InternalNumber;
                inventoryCountingParameters.CountedQuantity = myQuantity;
                inventoryCountingParameters.DocEntry = AppLogic.SelectedInventoryCountingDocument.DocEntry;
                inventoryCountingParameters.IsAdd = true;
                inventoryCountingParameters.IsQuickCounting = true;
                inventoryCountingParameters.ItemCode = AppLogic.SelectedItem.ItemCode;
                inventoryCountingParameters.ItemName = AppLogic.SelectedItem.ItemName;
                // For an item that manages both batches and serials, the same myBatchSerial value
                // is sent as both BatchNumber and SerialNumber.
                inventoryCountingParameters.SerialNumber = AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null;
                inventoryCountingParameters.SerialExpiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate")) ?? myExpiryDate;
                inventoryCountingParameters.SerialManufacturingDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate")) ?? myProductionDate;
                inventoryCountingParameters.SerialAttribute1 = (string)Screen.Customization_GetFieldValue("#SerialAttribute1");
                inventoryCountingParameters.SerialAttribute2 = (string)Screen.Customization_GetFieldValue("#SerialAttribute2");
                inventoryCountingParameters.SerialDetails = (string)Screen.Customization_GetFieldValue("#SerialDetails");
                // Uses the selected UoM group detail code, and falls back to the item's inventory
                // UoM name only when that code is null.
                inventoryCountingParameters.UoM = SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedItem.InventoryUoMName;
                inventoryCountingParameters.UoMGroup = AppLogic.SelectedItem.UoMGroup;
                inventoryCountingParameters.WarehouseCode = warehouse.WarehouseCode;
                inventoryCountingParameters.UserID = AppLogic.Me.Employee.UserID;

                using(var lmsServices = new LMSServices())
                {
                    // On a false result the method returns before the reload and before the fields
                    // are cleared, so the entry stays on screen for another try.
                    // ClearSpecialFields at the end is also skipped.
                    if (!lmsServices.Services.SetCountedQuantities(AppLogic.BLRequestCtx, inventoryCountingParameters))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotSetQuantities"));
                        return;
                    }
                }

                // Row keys match the values just sent, so the refreshed list focuses the line that
                // was posted.
                OnReload(AppLogic.SelectedItem.ItemCode,
                    AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null,
                    AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null,
                    SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedItem.InventoryUoMName);

                Screen.ClearBatchSerial();
                Quantity = 0;

                // Items without batch or serial management are fully cleared, so each scan of such
                // an item starts a new entry. Batch- or serial-managed items stay selected and
                // focus moves to the batch/serial field for the next number.
                if ((!AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedItem.ManageBatchNumbers)
                    || (AppLogic.Configuration.InventoryCountingAutoBookUnit && !AppLogic.SelectedItem.ManageBatchNumbers && !AppLogic.SelectedItem.ManageSerialNumbers))
                {
                    // Nulling the shared selection also makes the row-focusing block at the end of
                    // OnTextItem_Validating skip after an auto-book.
                    AppLogic.SelectedItem = null;
                    Screen.ClearItem();
                    Screen.FocusOnItem();
                    Screen.SetUoMText(null);
                }
                else
                {
                    Screen.FocusOnBatchSerial();
                }
            }
            catch (Exception e)
            {
                // Errors thrown here go to HandleException. ClearSpecialFields then still runs,
                // because the catch does not return.
                AppLogic.HandleException(e);
            }

            Screen.ClearSpecialFields();
        }

        /// <summary>
        /// Sends the same parameters as add but with IsAdd set to false, which replaces the count
        /// instead of adding to it. With isDelete true, all input checks are skipped;
        /// OnButtonDelete_Click uses this with quantity 0. The item and batch/serial still come
        /// from AppLogic.SelectedItem and myBatchSerial, not from mySelectedCountedStock.
        /// </summary>
        public void OnButtonUpdate_Click(bool isDelete)
        {
            if (!IsServerConnectionAlive())
                return;

            if (!isDelete)
            {
                if (AppLogic.SelectedItem == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                    return;
                }

                if ((AppLogic.SelectedItem.ManageBatchNumbers) || (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction))
                {
                    if (string.IsNullOrEmpty(myBatchSerial))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBatchOrSerialFirst"));
                        return;
                    }
                }

                // Only negative values are rejected. Zero passes, so an update can set a line's
                // count to 0.
                if (myQuantity < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                    return;
                }
            }

            try
            {
                BinLocation bin = GetBinLocation(Screen.BinLocationCode);
                Warehouse warehouse = GetWarehouse(Screen.WarehouseCode);

                var inventoryCountingParameters = new InventoryCountingParameters();

                inventoryCountingParameters.BatchNumber = AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null;
                inventoryCountingParameters.ExpiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate")) ?? myExpiryDate;
                inventoryCountingParameters.ProductionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate")) ?? myProductionDate;
                inventoryCountingParameters.BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1");
                inventoryCountingParameters.BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2");
                inventoryCountingParameters.BatchDetails = (string)Screen.Customization_GetFieldValue("#Details");
                inventoryCountingParameters.Location = (string)Screen.Customization_GetFieldValue("#Location");
                inventoryCountingParameters.BinCode = bin == null ? string.Empty : bin.BinLocationCode;
                inventoryCountingParameters.BinInternalNumber = bin == null ? int.MinValue : bin.InternalNumber;
                inventoryCountingParameters.CountedQuantity = myQuantity;
                inventoryCountingParameters.DocEntry = AppLogic.SelectedInventoryCountingDocument.DocEntry;
                // The only parameter that differs from OnButtonAdd_Click.
                inventoryCountingParameters.IsAdd = false;
                inventoryCountingParameters.IsQuickCounting = true;
                inventoryCountingParameters.ItemCode = AppLogic.SelectedItem.ItemCode;
                inventoryCountingParameters.ItemName = AppLogic.SelectedItem.ItemName;
                inventoryCountingParameters.SerialNumber = AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null;
                inventoryCountingParameters.SerialExpiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate")) ?? myExpiryDate;
                inventoryCountingParameters.SerialManufacturingDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate")) ?? myProductionDate;
                inventoryCountingParameters.SerialAttribute1 = (string)Screen.Customization_GetFieldValue("#SerialAttribute1");
                inventoryCountingParameters.SerialAttribute2 = (string)Screen.Customization_GetFieldValue("#SerialAttribute2");
                inventoryCountingParameters.SerialDetails = (string)Screen.Customization_GetFieldValue("#SerialDetails");
                inventoryCountingParameters.UoM = SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedItem.InventoryUoMName;
                inventoryCountingParameters.UoMGroup = AppLogic.SelectedItem.UoMGroup;
                inventoryCountingParameters.WarehouseCode = warehouse.WarehouseCode;
                inventoryCountingParameters.UserID = AppLogic.Me.Employee.UserID;

                using (var lmsServices = new LMSServices())
                {
                    if (!lmsServices.Services.SetCountedQuantities(AppLogic.BLRequestCtx, inventoryCountingParameters))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotSetQuantities"));
                        return;
                    }
                }

                OnReload(AppLogic.SelectedItem.ItemCode,
                    AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null,
                    AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null,
                    SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedItem.InventoryUoMName);

                Screen.ClearBatchSerial();
                Quantity = 0;

                // Plain items have the item field cleared, but unlike add, AppLogic.SelectedItem
                // and the UoM text are left unchanged.
                if (!AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedItem.ManageBatchNumbers)
                {
                    Screen.ClearItem();
                    Screen.FocusOnItem();
                }
                else
                {
                    Screen.FocusOnBatchSerial();
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }

            Screen.ClearSpecialFields();
        }

        /// <summary>
        /// Requires a selected row from a non-empty list. A row with a serial number is removed
        /// through DeleteMobileInventoryCountingForItem using the row's own fields. Any other row
        /// is set to zero through OnButtonUpdate_Click, which reloads the list itself before the
        /// final reload here.
        /// </summary>
        public void OnButtonDelete_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (mySelectedCountedStock == null || myCountedStocks == null || myCountedStocks.Count == 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            if (!string.IsNullOrEmpty(mySelectedCountedStock.SerialNumber))
            {
                using (var lmsServices = new LMSServices())
                {
                    if (!lmsServices.Services.DeleteMobileInventoryCountingForItem(AppLogic.BLRequestCtx,
                            AppLogic.SelectedInventoryCountingDocument.DocEntry, mySelectedCountedStock.ItemCode,
                            mySelectedCountedStock.CountedQuantity, mySelectedCountedStock.BinInternalNumber,
                            mySelectedCountedStock.BatchNumber, mySelectedCountedStock.SerialNumber,
                            mySelectedCountedStock.WarehouseCode, mySelectedCountedStock.UoM, true))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeleteItemFromInventoryCounting"));
                        return;
                    }
                }
            }
            else
            {
                // Written directly rather than through Quantity, so the screen's quantity text is
                // not changed; the update then sends CountedQuantity 0.
                myQuantity = 0;
                OnButtonUpdate_Click(true);
            }

            OnReload();
        }

        /// <summary>
        /// Opens UoM selection only once an item is chosen. When the screen that closes before
        /// reactivation is named UoMSelectionScreen, OnActivate skips item revalidation and keeps
        /// the choice.
        /// </summary>
        public void OnTextUoMCFL_Pressed()
        {
            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedItem.ItemCode);
        }

        /// <summary>
        /// Marks counting of this bin as finished and, on success, leaves the screen through
        /// OnBack_Pressed. A false result shows an error and keeps the screen open. The cursor is
        /// restored in finally, even on that early return.
        /// </summary>
        public void OnFinish_Pressed()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                using(var lmsServices = new LMSServices())
                {
                    if (!lmsServices.Services.FinishCountingForBinCode(AppLogic.BLRequestCtx, AppLogic.Configuration.GuidedQuickCounting, Screen.WarehouseCode, Screen.BinLocationCode,
                        AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Me.Employee.UserID, AppLogic.Me.Employee.BranchId))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("FinishCountingForBinCodeFailed"));
                        return;
                    }
                }

                OnBack_Pressed();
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
        /// Clears the shared AppLogic selection, the decoded barcode and the UoM group details
        /// before closing, so the next screen does not inherit them.
        /// </summary>
        public void OnBack_Pressed()
        {
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.SelectedItem = null;
            Screen.CloseScreen();
        }

        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
                return;

            AppLogic.NewItemSelectionScreen(false);
        }

        /// <summary>
        /// Main item handler. It clears the selected item, decodes the input, resolves the item
        /// through the batch-barcode path or the plain path, and applies the guided-counting list
        /// check. It then picks UoM group details and a layout, optionally prefills a unique batch,
        /// optionally auto-books one unit, and focuses the matching list row. Any early return
        /// leaves AppLogic.SelectedItem null.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            AppLogic.SelectedItem = null;

            try
            {
                myTextItemValidating = true;

                // Empty input also drops the UoM selection. The finally block still refreshes the
                // UoM text and resets the flag.
                if (string.IsNullOrEmpty(code))
                {
                    AppLogic.SelectedUoMGroupDetails = null;
                    return;
                }

                // The decoded result is stored in shared AppLogic.Me state, where the batch and
                // quantity handlers later overwrite it.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                bool isUoMFound = false;

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode without any item code cannot select an item.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        Screen.HideBatchSerialLabel();
                        AppLogic.SelectedUoMGroupDetails = null;
                        return;
                    }

                    if (AppLogic.Configuration.GuidedQuickCounting)
                    {
                        // Under guided counting, only items already in the loaded list are
                        // accepted. A null or empty list rejects every item. The message quotes
                        // the first item code carried by the barcode.
                        if (myCountedStocks == null || myCountedStocks.Count < 1 || myCountedStocks.All(s => s.ItemCode != item.ItemCode))
                        {
                            if (!mySuppressMessages)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", AppLogic.Me.BarCodeDecoded.ItemCodes[0]));
                            }

                            Screen.HideBatchSerialLabel();
                            Screen.FocusOnItem();
                            AppLogic.SelectedUoMGroupDetails = null;
                            return;
                        }
                    }

                    AppLogic.SelectedItem = item;
                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

                    // When the barcode carries both numbers, the serial is applied second and
                    // wins. For example, batch "B1" plus serial "S1" leaves myBatchSerial as "S1".
                    if (!string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                    {
                        myBatchSerial = AppLogic.Me.BarCodeDecoded.BatchNumber;
                        Screen.SetBatchOrSerialNumber(AppLogic.Me.BarCodeDecoded.BatchNumber);
                    }

                    if(!string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                    {
                        myBatchSerial = AppLogic.Me.BarCodeDecoded.SerialNumber;
                        Screen.SetBatchOrSerialNumber(AppLogic.Me.BarCodeDecoded.SerialNumber);
                    }

                    // A barcode quantity replaces the current quantity only when it is non-zero.
                    if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    {
                        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    }
                }
                else
                {
                    Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        Screen.HideBatchSerialLabel();
                        AppLogic.SelectedUoMGroupDetails = null;
                        return;
                    }

                    if (AppLogic.Configuration.GuidedQuickCounting)
                    {
                        if (myCountedStocks == null || myCountedStocks.Count < 1 || myCountedStocks.All(s => s.ItemCode != item.ItemCode))
                        {
                            if (!mySuppressMessages)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", code));
                            }

                            Screen.HideBatchSerialLabel();
                            Screen.FocusOnItem();
                            AppLogic.SelectedUoMGroupDetails = null;
                            return;
                        }
                    }

                    AppLogic.SelectedItem = item;

                    UoM uom;
                    // The boolean result is ignored here; only the out UoM matters. A barcode tied
                    // to a specific UoM selects that UoM's group details.
                    BarCodeExistsForItem(item, code, out uom);

                    if (uom != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        isUoMFound = true;
                        myLastItemCodeForUoMSelection = AppLogic.SelectedItem.ItemCode;
                    }

                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                }

                // Falls back to the item's inventory UoM (InventoryUoM's code, else
                // InventoryUoMName) when no barcode UoM was found or the details are null. The
                // batch-barcode path never sets isUoMFound, so it always takes this fallback.
                if (!isUoMFound || AppLogic.SelectedUoMGroupDetails == null || string.Compare(AppLogic.SelectedItem.ItemCode, myLastItemCodeForUoMSelection) != 0)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedItem.InventoryUoM != null ? AppLogic.SelectedItem.InventoryUoM.UoMCode : AppLogic.SelectedItem.InventoryUoMName);
                }

                if (AppLogic.SelectedItem.ManageBatchNumbers)
                {
                    Screen.SetBatchLayout();

                    string uniqueBatch = null;
                    if (AppLogic.Configuration.PrefillUniqueBatchesForStockCounting)
                    {
                        // Looks up the unique batch by bin code, or by warehouse code when the
                        // screen has no bin. A hit fills the batch and jumps to the quantity
                        // field; no hit clears the batch field.
                        uniqueBatch = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.SelectedItem.ItemCode, string.IsNullOrEmpty(Screen.BinLocationCode) ? Screen.WarehouseCode : Screen.BinLocationCode);

                        if (!string.IsNullOrEmpty(uniqueBatch))
                        {
                            myBatchSerial = uniqueBatch;
                            Screen.SetBatchOrSerialNumber(uniqueBatch);
                            Screen.FocusOnQuantity();
                        }
                        else
                        {
                            Screen.ClearBatchSerial();
                        }
                    }
                }
                else if (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction)
                {
                    Screen.SetSerialLayout();
                }
                else
                {
                    Screen.SetNormalLayout();
                }

                // Recorded for every item that gets this far, so the next validation compares
                // against it.
                myLastItemCodeForUoMSelection = AppLogic.SelectedItem.ItemCode;

                // With auto-book on, a plain item is posted with quantity 1 as soon as it is
                // validated. A successful add clears AppLogic.SelectedItem, so the block below is
                // then skipped; a failed add keeps the item selected.
                if (AppLogic.Configuration.InventoryCountingAutoBookUnit && !AppLogic.SelectedItem.ManageBatchNumbers && !AppLogic.SelectedItem.ManageSerialNumbers)
                {
                    Quantity = 1;
                    myPreventFocusChange = true;
                    OnButtonAdd_Click();
                    myPreventFocusChange = false;
                }

                // Focuses the list row for this item without triggering OnFocused_Changed, which
                // would clear the fields just filled.
                if (AppLogic.SelectedItem != null)
                {
                    myPreventFocusChange = true;
                    string uom = string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) && AppLogic.SelectedItem != null ? AppLogic.SelectedItem.InventoryUoMName : SelectedUoMGroupDetailsUoMCode;
                    Screen.TrySetDataRepeaterFocused(AppLogic.SelectedItem.ItemCode,
                        AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null,
                        AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null, uom);
                    myPreventFocusChange = false;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // Runs on every exit, including errors: it shows the selected UoM code, or the
                // item's inventory UoM name when the code is empty.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) && AppLogic.SelectedItem != null ? AppLogic.SelectedItem.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                myTextItemValidating = false;
            }
        }

        /// <summary>
        /// Handles batch/serial input. Empty input clears the entry. A batch barcode must name the
        /// selected item and carry a batch or serial number, and it also updates the dates and
        /// possibly the quantity. Any other text is taken as the raw decoded value. For serial
        /// items it then either points at an already counted serial or adds one unit at once.
        /// </summary>
        public void OnTextBatchOrSerial_Validating(string batchOrSerialText)
        {
            if (string.IsNullOrEmpty(batchOrSerialText))
            {
                myBatchSerial = null;
                Screen.ClearBatchSerial();
                return;
            }

            SoundSettings.IsBarcodeScanning = true;

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidItemFirst"));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchOrSerialText);

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                // Compares against all item codes in the barcode, so the selected item only has to
                // appear among them.
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    myBatchSerial = null;
                    Screen.ClearBatchSerial();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber) && string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchOrSerialNumber"));
                    myBatchSerial = null;
                    Screen.ClearBatchSerial();
                    return;
                }

                // Both DateTime.MinValue and Util.NULL_Date count as "no date" and are stored as
                // Util.NULL_Date. A barcode without a date therefore also erases a date taken from
                // an earlier scan.
                if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
                {
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                }
                else
                {
                    myExpiryDate = Util.NULL_Date;
                }

                if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
                {
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                }
                else
                {
                    myProductionDate = Util.NULL_Date;
                }

                // Batch-managed items take the batch number, all others the serial. For example, a
                // barcode with batch "B1" and serial "S1" gives "B1" for a batch item.
                myBatchSerial = AppLogic.SelectedItem.ManageBatchNumbers
                                     ? AppLogic.Me.BarCodeDecoded.BatchNumber
                                     : AppLogic.Me.BarCodeDecoded.SerialNumber;

                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                {
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                }
            }
            else
            {
                // Text that is not a batch barcode is used as the decoded Value; a null decode
                // result becomes an empty string.
                myBatchSerial = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetBatchOrSerialNumber(myBatchSerial);
            Screen.FocusOnQuantity();

            // Each serial is counted at most once. If the list already has this item and serial
            // with a positive quantity, that row is focused and the input cleared. Otherwise one
            // unit is added immediately, still subject to the checks in OnButtonAdd_Click.
            if (AppLogic.SelectedItem.ManageSerialNumbers)
            {
                if (myCountedStocks.Any(stock => stock.ItemCode == AppLogic.SelectedItem.ItemCode && stock.SerialNumber == myBatchSerial && stock.CountedQuantity > 0))
                {
                    Screen.FocusDataRepeaterOnSerialItem(AppLogic.SelectedItem.ItemCode, myBatchSerial);
                    myBatchSerial = null;
                    Screen.ClearBatchSerial();
                }
                else
                {
                    Quantity = 1;
                    OnButtonAdd_Click();
                }
            }
        }

        /// <summary>
        /// Resets the quantity to 0 first, so any rejected input leaves zero, which add ignores.
        /// The text is tried in order as a batch barcode, then as an item barcode, then as a
        /// decimal number. A numeric text that matches an item barcode, such as "12", therefore
        /// yields quantity 1, not 12.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if(string.IsNullOrEmpty(text))
                return;
            
            SoundSettings.IsBarcodeScanning = true;

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));                  
                    Quantity = 0;
                    return;
                }

                // Here the barcode quantity is applied even when it is 0, unlike in the item and
                // batch handlers.
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                UoM uom;
                if (BarCodeExistsForItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                {
                    if (uom != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        // An item barcode tied to a UoM also switches the selected UoM and its
                        // displayed name.
                        Screen.SetUoMText(uom.UoMName);
                    }
                    Quantity = 1;
                    // When this setting is on, scanning an item barcode in the quantity field
                    // posts one unit straight away.
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else
                {
                    // Text that is not an item barcode goes through Util.ReplaceDecimalSeparator
                    // before the parse check, so only the adjusted text is parsed.
                    text = Util.ReplaceDecimalSeparator(text);

                    if (Util.DecimalParseable(text))
                    {
                        Quantity = Util.DecimalParse(text);
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, AppLogic.SelectedItem.ItemCode));
                        Quantity = 0;
                        Screen.FocusOnQuantity();
	                }
                }
            }

        }

        /// <summary>
        /// Reacts to the user focusing a list row, unless focus changes are suppressed or the
        /// screen is initializing. It clears the entry, selects the row for delete, and
        /// re-validates the row's item only while item validation is running. It then replays the
        /// row's batch number and fills the special fields from the row.
        /// </summary>
        public void OnFocused_Changed(BinLocationCountedStock binStock)
        {
            if (!myPreventFocusChange && binStock != null && !Screen.IsInitializing)
            {
                myBatchSerial = null;
                Screen.ClearBatchSerial();
                Screen.ClearItem();

                mySelectedCountedStock = binStock;

                if (myTextItemValidating)
                {
                    OnTextItem_Validating(binStock.ItemCode);
                }

                // Only a batch number is replayed through batch validation. A row's serial number
                // is not loaded into myBatchSerial here.
                if (!string.IsNullOrEmpty(binStock.BatchNumber))
                {
                    OnTextBatchOrSerial_Validating(binStock.BatchNumber);
                }

                // Fills the special fields from mySelectedCountedStock; OnButtonAdd_Click and
                // OnButtonUpdate_Click read these customization fields when they build their
                // parameters.
                Screen.FillSpecialFields(mySelectedCountedStock);
            }
        }
        #endregion

        #endregion
    }
}
