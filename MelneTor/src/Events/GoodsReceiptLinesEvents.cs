using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6.Utilities;

namespace MelneTor.Events
{
    public class GoodsReceiptLinesEvents : EventsBase
    {
        #region Properties

        /// <summary>
        /// Hides the base Screen with the screen-specific interface. The getter casts base.Screen,
        /// so an assigned screen of any other type makes every access throw InvalidCastException.
        /// </summary>
        protected new IGoodsReceiptLinesScreen Screen
        {
            get
            {
                return (IGoodsReceiptLinesScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Backing value of the entered quantity. Handlers read it directly, but they write through
        /// Quantity so the quantity text box stays in step with it.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Assigning this also formats the value with GetStringFromQuantity and writes it to the
        /// screen, so Quantity = 0m both resets the value and blanks or zeroes the shown text.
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
                Screen.SetQuantityText(GetStringFromQuantity(myQuantity));
            }
        }

        /// <summary>
        /// Pricing for the current item and warehouse, filled or reset by GetPricing and read by
        /// GetTransactionParameters. They are static, so every instance of this class shares them
        /// and the last lookup wins.
        /// </summary>
        public static decimal Price { get; set; }
        public static string Currency { get; set; }
        public static string AccountNumber { get; set; }
        public static string DistributionRule { get; set; }

        /// <summary>
        /// Open lines for the current transaction head code, loaded by OnReload and already
        /// filtered to lines with quantity left to receive. It keeps its previous value when no
        /// head code is set, and is used by the repeater filter and by GetTransactionParameters to
        /// find an existing line.
        /// </summary>
        private List<GoodsReceiptPOLine> myGoodsReceiptLines;

        /// <summary>
        /// Prefers the code of the selected UoM group details and falls back to the selected goods
        /// receipt line's UoMCode, so that line must be set whenever no group detail code is.
        /// </summary>
        public string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsReceiptPOLine.UoMCode;
            }
        }

        public GoodsReceiptPOLine SelectedGoodsReceiptLine
        {
            get { return AppLogic.SelectedGoodsReceiptPOLine; }
        }

        /// <summary>
        /// When set, the next OnActivate clears the selected item after the reload has used it for
        /// focusing, then resets the flag so the clear happens once.
        /// </summary>
        public static bool EnableItemClear { get; set; }

        /// <summary>
        /// Raised while rows are selected programmatically; OnTextQuantity_Validating then ignores
        /// an empty quantity text instead of resetting the quantity to zero.
        /// </summary>
        private bool myPreventFocusChange;
        /// <summary>
        /// Raised while the repeater is refilled or filtered; OnFocused_Changed then keeps the
        /// current UoM group details instead of deriving them from the newly focused row.
        /// </summary>
        private bool myPreventUoMChange;

        #endregion

        #region Overriden Events

        /// <summary>
        /// True until the end of the first OnActivate. It decides whether the first reload may
        /// focus the last row and whether OnReload reapplies the selected line's unit in its
        /// finally block.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Order matters here: the item is restored and revalidated first, the quantity is reset,
        /// the lines are reloaded around that item, and only then is an item clear requested
        /// through EnableItemClear applied.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Unless the item screen was requested, the item field is rebuilt from
            // AppLogic.SelectedItem and validated again as if the code had been typed, which
            // reselects its unit and pricing.
            if (!ItemScreenRequested)
            {
                if (AppLogic.SelectedItem == null)
                {
                    Screen.ClearItem();
                }
                else
                {
                    Screen.SetItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);
                    OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
                }
            }

            SetWarehouseText();

            // Every activation starts with a zero quantity, both in the field and on screen.
            Quantity = 0m;

            // On the first activation focusLastIfNotFound is false, so with no item or warehouse
            // the row focused before the reload is kept; on later activations the last row is
            // focused instead.
            ReloadWithoutFocusChange(AppLogic.SelectedItem != null ? AppLogic.SelectedItem.ItemCode : null, AppLogic.SelectedWarehouse != null ? AppLogic.SelectedWarehouse.WarehouseCode : null, !myFirstActivation);

            if (EnableItemClear)
            {
                AppLogic.SelectedItem = null;
                Screen.ClearItem();
                EnableItemClear = false;
            }

            // Publishes the current head code for GoodsReceiptEvents, using an empty string while
            // no transaction has been prepared yet.
            GoodsReceiptEvents.LastGoodsReceiptHeadCode = AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode == null ?
                 string.Empty :
                 AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode;

            // Coming back from the item selection screen with an item picked runs the item
            // validation for that item, so its unit and pricing are set up.
            if (AppLogic.Me.LastClosedScreenName == "ItemSelectionScreen" && AppLogic.SelectedItem != null)
                this.OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);

            // Hands the item field's clear, focus, set-text and validate callbacks to the shared
            // base handler.
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating, true);

            // From here on, reloads started by OnActivate may fall back to the last row.
            myFirstActivation = false;
        }

        #endregion

        #region Methods

        #region Reload

        /// <summary>
        /// Reloads with no item or warehouse and focusLastIfNotFound false, so the row focused
        /// before the reload is refocused if it still exists.
        /// </summary>
        public void OnReload()
        {
            OnReload(null, null, false);
        }

        /// <summary>
        /// Picks a row to refocus, fetches the open lines for the current head code, fills the
        /// repeater, sets the UoM text and finally restores focus. Passing both codes targets that
        /// row; otherwise the currently focused row is remembered unless focusLastIfNotFound asks
        /// for the last row.
        /// </summary>
        public void OnReload(string itemCode, string warehouseCode, bool focusLastIfNotFound)
        {
            // Without a live connection nothing is fetched and the screen is left unchanged.
            if (!IsServerConnectionAlive())
	        {
		        return;
	        }
            
            string itemCodeToSelect = null;
            string warehouseCodeToSelect = null;

            // Both codes must be non-empty to target a row; a single code is ignored.
            if (!String.IsNullOrEmpty(itemCode) && !String.IsNullOrEmpty(warehouseCode))
            {
                itemCodeToSelect = itemCode;
                warehouseCodeToSelect = warehouseCode;
            }
            else if (!focusLastIfNotFound)
                Screen.TryGetDataRepeaterFocused(out itemCodeToSelect, out warehouseCodeToSelect);

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    // While no transaction has been prepared there is nothing to load, so the
                    // repeater is not refilled and myGoodsReceiptLines keeps its previous value.
                    if (AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode != null)
                    {
                        myGoodsReceiptLines = services.Services.GetMobileTransactionsConvertedToGoodsReceiptLines
                        (AppLogic.BLRequestCtx, AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode, true);

                        // Keeps only lines with quantity still to receive: Quantity 10 and
                        // Received 4 leaves 6 and the line stays, while Quantity 5 and Received 5
                        // leaves 0 and the line is dropped.
                        if (myGoodsReceiptLines != null)
                            myGoodsReceiptLines = myGoodsReceiptLines.Where
                                (line => line.Quantity - line.Received > 0m).ToList();

                        // With no unit chosen yet, the unit defaults to the inventory UoM of the
                        // first line's item.
                        if (AppLogic.SelectedUoMGroupDetails == null && myGoodsReceiptLines != null && myGoodsReceiptLines.Count > 0)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(myGoodsReceiptLines[0].Item.UoMGroup, myGoodsReceiptLines[0].Item.InventoryUoMName);
                        }

                        Screen.FillDataRepeater(myGoodsReceiptLines);
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is reported, but the finally block still sets the UoM text and resets
                // the cursor, and focus is still restored afterwards.
                AppLogic.HandleException(ex);
            }
            finally
            {
                // On the first activation with a line already selected, that line's UIUoM replaces
                // the UoM group details and the repeater is filled again.
                if (myFirstActivation && AppLogic.SelectedGoodsReceiptPOLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup, AppLogic.SelectedGoodsReceiptPOLine.UIUoM);

                    Screen.FillDataRepeater(myGoodsReceiptLines);
                }

                // The UoM text falls back in order: selected group details code, then the selected
                // line's UoMCode, then the selected item's inventory UoM name, else null.
                string previousUoM = AppLogic.SelectedItem == null ? null : AppLogic.SelectedItem.InventoryUoMName;
                string currentUoM = AppLogic.SelectedGoodsReceiptPOLine != null ?
                                                       AppLogic.SelectedGoodsReceiptPOLine.UoMCode :
                                                       previousUoM;

                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? currentUoM : SelectedUoMGroupDetailsUoMCode);

                TrySetCursorToDefault();
            }

            // Focus is restored after the cursor reset, targeting the remembered or given row;
            // without one, the last row is focused only when focusLastIfNotFound is set.
            if (!String.IsNullOrEmpty(itemCodeToSelect) && !String.IsNullOrEmpty(warehouseCodeToSelect))
            {
                Screen.TrySetDataRepeaterFocused(itemCodeToSelect, warehouseCodeToSelect);
            }
            else if (focusLastIfNotFound)
            {
                Screen.SetDataRepeaterFocusedOnLastItem();
            }
        }

        /// <summary>
        /// Raises both guard flags around OnReload so that the row focus changes caused by
        /// refilling the repeater keep the current unit and quantity, then lowers them.
        /// </summary>
        public void ReloadWithoutFocusChange(string itemCode, string warehouseCode, bool focusLastIfNotFound)
        {
            myPreventFocusChange = myPreventUoMChange = true;
            OnReload(itemCode, warehouseCode, focusLastIfNotFound);
            myPreventFocusChange = myPreventUoMChange = false;
        }

        #endregion

        /// <summary>
        /// Chooses the unit for an item just selected, from the scanned code when it matches one of
        /// the item's barcodes. It reads AppLogic.SelectedItem for the defaults and group lookup,
        /// so callers set that to item before calling.
        /// </summary>
        private void SetUoMForNewItem(Item item, string scannedCode)
        {
            // A non-negative UoMGroup means the item has a unit group; a negative one means it is
            // handled in its inventory unit alone.
            if (item.UoMGroup >= 0)
            {
                UoM uomForScannedCode;
                // Besides saying whether the code is one of the item's barcodes, this returns the
                // unit that barcode stands for, or null.
                bool barCodeExistsForItem = BarCodeExistsForItem(item, scannedCode, out uomForScannedCode);

                // Same item as last time, with a selection from the same group already matching
                // the scanned barcode's unit: the selection is kept and nothing else is done, not
                // even the UoM text.
                if (
                    AppLogic.PreviousItemCodeUoM == item.ItemCode &&
                    AppLogic.SelectedUoMGroupDetails != null &&
                    AppLogic.SelectedUoMGroupDetails.UoMGroupAbsEntry == item.UoMGroup &&
                    uomForScannedCode != null &&
                    AppLogic.SelectedUoMGroupDetails.UoMCode == uomForScannedCode.UoMCode
                )
                {
                    return;
                }

                // The default unit entry is the inventory unit, or the purchase unit when the
                // inventory entry is negative.
                int barScanUoMEntry = AppLogic.SelectedItem.InventoryUoMEntry >= 0 ? AppLogic.SelectedItem.InventoryUoMEntry : AppLogic.SelectedItem.PurchaseUoMEntry;

                if (uomForScannedCode != null)
                {
                    // A unit found for the scanned barcode overrides the default.
                    barScanUoMEntry = uomForScannedCode.AbsEntry;
                }

                using (LMSServices services = new LMSServices())
                {
                    // The group's units are fetched only when the barcode matched or nothing is
                    // selected; otherwise the earlier selection is kept. When no unit in the group
                    // has the wanted entry, the selection also stays as it was.
                    if (barCodeExistsForItem || AppLogic.SelectedUoMGroupDetails == null)
                    {
                        List<UoMGroupDetails> uomgroups = services.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx, AppLogic.SelectedItem.UoMGroup);

                        foreach (UoMGroupDetails uomGroupDetails in uomgroups)
                        {
                            if (uomGroupDetails.UoMAbsEntry == barScanUoMEntry)
                            {
                                AppLogic.SelectedUoMGroupDetails = uomGroupDetails;
                                AppLogic.PreviousItemCodeUoM = item.ItemCode;
                                break;
                            }
                        }
                    }
                }

                // Shows the selected unit's code, or the item's inventory unit name when no code
                // is selected.
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                // Items without a group carry no group details; the selected line, if any, is
                // switched to the inventory unit name.
                AppLogic.SelectedUoMGroupDetails = null;

                if (AppLogic.SelectedGoodsReceiptPOLine != null)
                {
                    AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.InventoryUoMName;
                }

                Screen.SetUoMText(AppLogic.SelectedItem.InventoryUoMName);
            }
        }

        /// <summary>
        /// Fills UoMCode, UoMEntry and ItemsUnitMsr on a newly created selected line, so it
        /// requires both AppLogic.SelectedItem and AppLogic.SelectedGoodsReceiptPOLine to be set.
        /// </summary>
        private void SetUoMDataForGoodsReceiptPOLine()
        {
            // The inventory unit's group details are the reference for the conversion rate; the
            // inventory unit's code is used when present, else the inventory unit name.
            UoMGroupDetails inventoryUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedItem.InventoryUoM != null
                ? AppLogic.SelectedItem.InventoryUoM.UoMCode
                : AppLogic.SelectedItem.InventoryUoMName);

            if (AppLogic.SelectedUoMGroupDetails == null)
            {
                if (AppLogic.SelectedItem.UoMGroup >= 0)
                {
                    // With no unit selected, the purchase unit is preferred and the inventory unit
                    // is the fallback.
                    if (!String.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit))
                    {
                        AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.PurchaseUnit;
                    }
                    else
                    {
                        AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.InventoryUoMName;
                    }

                    UoMGroupDetails barScanGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedGoodsReceiptPOLine.UoMCode);

                    AppLogic.SelectedGoodsReceiptPOLine.UoMEntry = barScanGroupDetails.UoMAbsEntry;

                    // ItemsUnitMsr is the inverse of the conversion rate between the inventory
                    // unit and the chosen unit; a rate of 0.25 gives 4, and a zero rate throws
                    // DivideByZeroException.
                    AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1m / GetConversionRate(inventoryUoMGroupDetails, barScanGroupDetails);
                }
                else
                {
                    // Items without a group count one inventory unit per entered unit.
                    AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1;
                    AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.InventoryUoMName;
                }
            }
            else
            {
                // A selected unit wins: its rate, code and entry are copied onto the line.
                AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1m / GetConversionRate(inventoryUoMGroupDetails, AppLogic.SelectedUoMGroupDetails);
                AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode;
                AppLogic.SelectedGoodsReceiptPOLine.UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry;
            }
        }

        /// <summary>
        /// Adds the entered quantity to the line for the selected item and warehouse, creating that
        /// line when missing. Items that need batches, serials or bins go to a quantity screen; the
        /// rest are prepared on the server, or have their prepared transactions deleted when the
        /// total reaches zero.
        /// </summary>
        public void OnAdd_Click()
        {
            if (!IsServerConnectionAlive())
	        {
		        return;
	        }
            
            // Warehouse, item and, for grouped items, a unit must be chosen, checked in that
            // order, with only the first missing one reported.
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Warehouse"));
                return;
            }

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
                return;
            }

            if (AppLogic.SelectedItem.UoMGroup >= 0 && String.IsNullOrEmpty(UoM))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("UoM"));
                return;
            }

            // Selecting the matching row fires focus changes, so the unit guard keeps the user's
            // chosen unit while it happens.
            myPreventUoMChange = true;
            Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsReceiptLines);
            myPreventUoMChange = false;

            // When the selection is not the line for this item and warehouse, an unsaved line with
            // quantity 0 is built and given its unit data.
            if (AppLogic.SelectedGoodsReceiptPOLine == null ||
                AppLogic.SelectedGoodsReceiptPOLine.ItemCode != AppLogic.SelectedItem.ItemCode
                || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
            {
                AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
                SetUoMDataForGoodsReceiptPOLine();
            }

            // Converts the entry to inventory units: serial items without a group keep the raw
            // count, a selected unit converts through UoMToInventoryUoM, and otherwise the entry
            // is multiplied by ItemsUnitMsr, so 3 at ItemsUnitMsr 12 gives 36.
            decimal newQuantity = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 
                ? myQuantity 
                : AppLogic.SelectedUoMGroupDetails != null 
                    ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity, AppLogic.SelectedUoMGroupDetails.UoMCode)
                    : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;

            // Negative entries reduce the line and are accepted unless the total drops below zero:
            // existing 10 with -4 gives 6, while existing 10 with -12 gives -2 and is rejected.
            decimal resultQuantity = newQuantity + (AppLogic.SelectedGoodsReceiptPOLine != null ? AppLogic.SelectedGoodsReceiptPOLine.Quantity : 0m);

            if (resultQuantity < 0m)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);

            // The warehouse's bin setting and the item's batch or serial management send the
            // quantity to a quantity screen instead of posting it here.
            if (warehouse.BinActivated
                || AppLogic.SelectedItem.ManageBatchNumbers
                || AppLogic.SelectedItem.ManageSerialNumbers)
            {
                // The quantity screen gets the line's new total. In the non-serial branch the
                // factor is always 1, because its condition needs serial management, so existing 2
                // plus new 3 gives 5; serial items without a group multiply the entry by
                // ItemsUnitMsr first.
                AppLogic.OverrideQuantity = AppLogic.SelectedItem.ManageSerialNumbers 
                    ? AppLogic.SelectedGoodsReceiptPOLine.Quantity + 
                        (
                            newQuantity * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0
                                ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr
                                : 1)
                        )
                    : (AppLogic.SelectedGoodsReceiptPOLine.Quantity + newQuantity) * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0
                        ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr
                        : 1);

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // A zero entry posts nothing; returning here skips the quantity reset and the
                    // move of focus back to the item.
                    if (Quantity == 0)
                    {
                        return;
                    }
                    
                    Screen.SetCursorToWait();
                    
                    using (LMSServices services = new LMSServices())
                    {
                        // A total of exactly zero deletes the prepared transactions for the line
                        // instead of preparing new ones; success also zeroes the line and reloads
                        // around it.
                        if (AppLogic.SelectedGoodsReceiptPOLine.Quantity + newQuantity == 0)
                        {
                            bool ok = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);

                            if (!ok)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine"));
                            }
                            else
                            {
                                AppLogic.SelectedGoodsReceiptPOLine.Quantity = 0;
                                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine"));
                                OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                            }

                            return;
                        }

                        // Prepares in add mode, so the quantity sent is the entry plus the line's
                        // existing quantity.
                        string newCreateGoodsReceiptTransactionHeadCode =
                            services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                                                            GetTransactionParameters(AppLogic.SelectedGoodsReceiptPOLine.Item, false));

                        // An empty head code from the server means the preparation failed; the old
                        // head code is kept.
                        if (string.IsNullOrEmpty(newCreateGoodsReceiptTransactionHeadCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                            return;
                        }

                        // Later reloads load the lines of this head code.
                        AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = newCreateGoodsReceiptTransactionHeadCode;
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

                // The filter is cleared first so the reload shows every line, then it focuses the
                // row for this item and warehouse, or the last row.
                Screen.ClearFilter();
                OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
            }

            Quantity = 0m;

            Screen.FocusOnItem();
        }

        /// <summary>
        /// Builds an unsaved line for the selected item and warehouse with quantity 0. Grouped
        /// items take the selected unit, and items without a group use the inventory unit with one
        /// item per unit.
        /// </summary>
        private GoodsReceiptPOLine GetNewGoodsReceiptPOLine()
        {
            // With no unit selected, the unit is taken from the last decoded barcode.
            if (AppLogic.SelectedUoMGroupDetails == null && AppLogic.Me.BarCodeDecoded != null)
            {
                SetUoMForNewItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");
            }

            // For grouped items this needs AppLogic.SelectedUoMGroupDetails to be set by now,
            // either beforehand or by the call above.
            string uoMData = AppLogic.SelectedItem.UoMGroup >= 0 ? AppLogic.SelectedUoMGroupDetails.UoMCode : AppLogic.SelectedItem.InventoryUoMName;

            if (AppLogic.SelectedItem.UoMGroup >= 0)
            {
                // ItemsUnitMsr starts as the item's purchase items per unit;
                // SetUoMDataForGoodsReceiptPOLine may overwrite it afterwards.
                return new GoodsReceiptPOLine
                {
                    Item = AppLogic.SelectedItem,
                    ItemCode = AppLogic.SelectedItem.ItemCode,
                    ItemName = AppLogic.SelectedItem.ItemName,
                    ItemsUnitMsr = AppLogic.SelectedItem.PurchaseItemPerUnit,
                    Quantity = 0m,
                    UIUoM = uoMData,
                    Unit = AppLogic.SelectedItem.InventoryUoMName,
                    UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode,
                    UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry,
                    WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
                };
            }

            // Clears any group details left over from another item, so later quantity conversions
            // use ItemsUnitMsr 1 instead.
            AppLogic.SelectedUoMGroupDetails = null;

            return new GoodsReceiptPOLine
            {
                Item = AppLogic.SelectedItem,
                ItemCode = AppLogic.SelectedItem.ItemCode,
                ItemName = AppLogic.SelectedItem.ItemName,
                ItemsUnitMsr = 1.0m,
                Quantity = 0m,
                UIUoM = uoMData,
                Unit = AppLogic.SelectedItem.InventoryUoMName,
                UoMCode = AppLogic.SelectedItem.InventoryUoMName,
                UoMEntry = AppLogic.SelectedItem.InventoryUoMEntry,
                WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
            };
        }

        /// <summary>
        /// Replaces the line's quantity with the entered one, creating the line when missing; an
        /// entry of zero deletes the line's prepared transactions. Unlike OnAdd_Click, negative
        /// entries are refused.
        /// </summary>
        public void OnUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Warehouse"));
                return;
            }

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
                return;
            }

            if (AppLogic.SelectedItem.UoMGroup >= 0 && String.IsNullOrEmpty(UoM))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("UoM"));
                return;
            }

            // Negative quantities make no sense for a replacement, so they are rejected here.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            // The unit guard keeps the chosen unit while the matching row is selected.
            myPreventUoMChange = true;
            Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsReceiptLines);
            myPreventUoMChange = false;

            if (AppLogic.SelectedGoodsReceiptPOLine == null ||
                AppLogic.SelectedGoodsReceiptPOLine.ItemCode != AppLogic.SelectedItem.ItemCode
                || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
            {
                AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
                SetUoMDataForGoodsReceiptPOLine();
            }

            try
            {
                // A zero quantity means removal: the line's prepared transactions are deleted and,
                // on success, the line is zeroed and the lines reloaded.
                if (myQuantity == 0m)
                {
                    using (LMSServices services = new LMSServices())
                    {
                        bool ok = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);

                        if (!ok)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptLine"));
                        }
                        else
                        {
                            AppLogic.SelectedGoodsReceiptPOLine.Quantity = 0;
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptLine"));
                            OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                        }

                        return;
                    }
                }

                Warehouse warehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);
                // Converts the entry to inventory units by the same rules as OnAdd_Click.
                decimal newQuantity = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0
                    ? myQuantity
                    : AppLogic.SelectedUoMGroupDetails != null 
                        ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity, AppLogic.SelectedUoMGroupDetails.UoMCode)
                        : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
                        
                if (warehouse.BinActivated
                    || AppLogic.SelectedItem.ManageBatchNumbers
                    || AppLogic.SelectedItem.ManageSerialNumbers)
                {
                    // Unlike OnAdd_Click, the quantity screen gets only the entry, not the line's
                    // existing quantity added to it.
                    AppLogic.OverrideQuantity = newQuantity * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0
                        ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr
                        : 1);

                    OpenBinLocationSelector();
                }
                else
                {
                    try
                    {
                        Screen.SetCursorToWait();
                        
                        using (LMSServices services = new LMSServices())
                        {
                            // Prepares in update mode, so the quantity sent is only the entry and
                            // replaces the line's quantity.
                            string newCreateGoodsReceiptTransactionHeadCode =
                                services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                                                                GetTransactionParameters(
                                                                                    AppLogic.SelectedGoodsReceiptPOLine.Item,
                                                                                    true));

                            if (string.IsNullOrEmpty(newCreateGoodsReceiptTransactionHeadCode))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                                return;
                            }

                            AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = newCreateGoodsReceiptTransactionHeadCode;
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

                    Screen.ClearFilter();
                    OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                }

                // Reached also after opening the quantity screen, so the field is cleared and
                // focus goes back to the item either way.
                Quantity = 0m;
                Screen.FocusOnItem();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Opens the quantity screen that matches the item: batch management wins over serial
        /// management, and everything else gets the normal screen. The unit and quantity to use
        /// travel through AppLogic.OverrideUoMCode and AppLogic.OverrideQuantity, which callers set
        /// first.
        /// </summary>
        public void OpenBinLocationSelector()
        {
            try
            {
                // Grouped items pass the chosen unit; items without a group pass the line's Unit.
                AppLogic.OverrideUoMCode = AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup >= 0 ? UoM : AppLogic.SelectedGoodsReceiptPOLine.Unit;

                if (AppLogic.SelectedItem.ManageBatchNumbers)
                {
                    AppLogic.NewCreateGoodsReceiptPOQuantitiesBatchScreen(myQuantity != 0, false);
                }
                else if (AppLogic.SelectedItem.ManageSerialNumbers)
                {
                    AppLogic.NewCreateGoodsReceiptPOQuantitiesSerialScreen(myQuantity != 0, false);
                }
                else
                {
                    AppLogic.NewCreateGoodsReceiptPOQuantitiesNormalScreen(myQuantity != 0, false);
                }
            }
            catch (Exception exception)
            {
                AppLogic.HandleException(exception);
            }
        }

        /// <summary>
        /// Builds the single transaction line sent to PrepareMobileTransactionLines. With update
        /// false the line's existing quantity is added to the entry; with update true only the
        /// entry is sent.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(Item item, bool update)
        {
            string existingUoMCode = null;
            // MinValue marks "no existing line" for the values below; they are read only when
            // existingLineFound is true.
            int existingUoMEntry = Int32.MinValue;
            decimal existingItemsPerUnit = Decimal.MinValue;
            bool existingLineFound = false;

            // Only plain items in a warehouse without bins look for an existing line, so new
            // quantities are posted in the unit that line already uses.
            if (myGoodsReceiptLines != null
                && !AppLogic.SelectedItem.ManageBatchNumbers
                && !AppLogic.SelectedItem.ManageSerialNumbers
                && !AppLogic.SelectedWarehouse.BinActivated)
            {
                GoodsReceiptPOLine existingLine = myGoodsReceiptLines.FirstOrDefault(
                    line => line.WarehouseCode == AppLogic.SelectedWarehouse.WarehouseCode && line.ItemCode == AppLogic.SelectedItem.ItemCode);

                if (existingLine != null)
                {
                    existingLineFound = true;
                    existingUoMCode = existingLine.UoMCode;
                    existingUoMEntry = existingLine.UoMEntry;
                    // Items per unit is the inverse of the multiplier from inventory units to the
                    // existing line's unit; a multiplier of 0.5 gives 2.
                    existingItemsPerUnit = 1m / GetFromInventoryQtyMultiplier(AppLogic.SelectedItem.ItemCode, existingLine.UoMCode);
                }
            }

            // Quantity is the converted entry plus, in add mode, the converted existing quantity:
            // without a group at ItemsUnitMsr 1, entry 3 and existing 5 give 8 when adding and 3
            // when updating. The unit is the existing line's unit when one was found, otherwise
            // the selected group details or the line's own entry.
            List<MobileTransactionParameters> transactionLines = new List<MobileTransactionParameters>
             {
                 new MobileTransactionParameters
                 {
                     // Account, currency, distribution rule and unit price come from the static
                     // pricing filled by GetPricing.
                     AccountCode = AccountNumber,
                     BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
                     BatchNum = null,
                     BinCode = null,
                     BinInternalNumber = Int32.MinValue,
                     CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
                     CloseSourceLine = false,
                     Currency = Currency,
                     DistributionRuleCode = DistributionRule,
                     DocDate = AppLogic.SelectedGoodsReceiptPO.DocDate,
                     DocEntry = Int32.MinValue,
                     DocLine = Int32.MinValue,
                     DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceipt,
                     EmployeeID = AppLogic.Me.Employee.EmployeeID,
                     HeadCode = AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode ?? String.Empty,
                     ItemCode = AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
                     ItemsPerUnit = existingLineFound ? existingItemsPerUnit : AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr,
                     OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                     PostingDate = DateTime.Now,
                     UnitPrice = Price,
                     Quantity =
                         (item.UoMGroup >= 0
                                ? UoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity, UoM)
                                : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr)
                         + (update
                                ? 0
                                : (item.UoMGroup >= 0
                                       ? UoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
                                                           AppLogic.SelectedGoodsReceiptPOLine.Quantity,
                                                           AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName)
                                       : AppLogic.SelectedGoodsReceiptPOLine.Quantity)),
                     Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
                     SerialNumbers = null,
                     UoMAbsEntry =
                         existingLineFound
                             ? existingUoMEntry
                             : AppLogic.SelectedUoMGroupDetails != null
                                 ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry
                                 : AppLogic.SelectedGoodsReceiptPOLine.UoMEntry,
                     UoMCode =
                         existingLineFound
                             ? existingUoMCode
                             : UoM,
                     WarehouseCode = AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode
                 }
             };

            return transactionLines;
        }

        /// <summary>
        /// A unit can only be picked once an item is selected, because the choices belong to that
        /// item.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedItem.ItemCode);
        }

        public void OnTextWarehouse_CFL_Click()
        {
            OpenWarehouseSelection(false, false);
        }

        /// <summary>
        /// Clears every shared selection, including the decoded barcode and the override unit,
        /// before closing, so the next opening starts without leftovers.
        /// </summary>
        public void OnBack_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.SelectedGoodsReceiptPOLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.SelectedItem = null;

            Screen.CloseScreen();
        }

        /// <summary>
        /// The warehouse is cleared first, so an empty or unknown code leaves no warehouse
        /// selected.
        /// </summary>
        public void OnTextWarehouse_Validating(string whCode)
        {
            AppLogic.SelectedWarehouse = null;
            Screen.ClearWarehouse();

            if (String.IsNullOrEmpty(whCode))
            {
                return;
            }

            Warehouse warehouse = GetWarehouse(whCode);

            if (warehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound",new[] { whCode }));
                return;
            }

            AppLogic.SelectedWarehouse = warehouse;
            Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
        }

        /// <summary>
        /// The item picker needs a live connection and a selected warehouse.
        /// </summary>
        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
        {
            return;
        }
            
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
                return;
            }

            AppLogic.NewItemSelectionScreen(false);
            return;
        }

        /// <summary>
        /// Selects an item from a typed or scanned code, choosing its unit and pricing. The old
        /// item is cleared first, so empty or failing input leaves none selected. Batch barcodes
        /// also take their quantity and are posted through OnAdd_Click straight away.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            Item previousItem = AppLogic.SelectedItem;
            AppLogic.SelectedItem = null;
            Screen.ClearFilter();

            if (String.IsNullOrEmpty(code))
            {
                return;
            }

            SoundSettings.IsBarcodeScanning = true;

            // Items are resolved per warehouse, so a warehouse is required before any lookup.
            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
                Screen.ClearItem();
                return;
            }

            try
            {
                // The decoded barcode is kept in AppLogic.Me for later unit choices and new lines.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode must carry at least one item code, or the item cannot be
                    // identified.
                    bool barCodeContainsItemCode = AppLogic.Me.BarCodeDecoded.ItemCodes.Any();

                    if (!barCodeContainsItemCode)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }


                    Item item;

                    // A failed lookup returns without selecting an item.
                    if (!GetItem(out item, Screen.FocusOnItem, true))
                        return;

                    // Switching to a different item drops the previous unit, so SetUoMForNewItem
                    // chooses one afresh.
                    if (previousItem != null && previousItem.ItemCode != item.ItemCode)
                    {
                        AppLogic.SelectedUoMGroupDetails = null;
                    }

                    // Set before SetUoMForNewItem, which reads the item from
                    // AppLogic.SelectedItem.
                    AppLogic.SelectedItem = item;

                    // Focuses the row for this item and warehouse with the quantity guard up, so
                    // the quantity handler leaves an empty field alone.
                    RestoreFocusWithoutValidating();

                    SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");

                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

                    // The batch barcode supplies the quantity to post.
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    // Pricing is loaded before posting so the prepared line carries the price and
                    // account.
                    GetPricing();
                    OnAdd_Click();
                }
                else
                {
                    Item item;

                    if (!GetItem(out item, Screen.FocusOnItem, true))
                        return;

                    if (previousItem != null && previousItem.ItemCode != item.ItemCode)
                    {
                        AppLogic.SelectedUoMGroupDetails = null;
                    }

                    AppLogic.SelectedItem = item;

                    RestoreFocusWithoutValidating();

                    SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");

                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                }

                // Runs for both barcode kinds; after a batch barcode this is a second lookup that
                // follows the post.
                GetPricing();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Loads price, currency, account and distribution rule for the selected item and warehouse
        /// into the static fields and shows them. Nothing happens until both are selected.
        /// </summary>
        private void GetPricing()
        {
            if (AppLogic.SelectedItem == null || AppLogic.SelectedWarehouse == null)
                return;

            try
            {
                using (LMSServices services = new LMSServices())
                {
                    InventoryTransactionPricingParameters info = services.Services.GetInventoryTransactionPricing(
                        AppLogic.BLRequestCtx,
                        AppLogic.Me.Employee.EmployeeID,
                        AppLogic.SelectedWarehouse.WarehouseCode,
                        AppLogic.SelectedItem.ItemCode,
                        false);

                    // With no pricing found, every value is reset and the price and account fields
                    // are cleared, so no stale price from another item is sent.
                    if(info == null)
                    {
                        Price = 0m;
                        Currency = null;
                        AccountNumber = null;
                        DistributionRule = null;

                        Screen.ClearPrice();
                        Screen.ClearAccount();

                        return;
                    }

                    Price = info.Price;
                    Currency = info.Currency;
                    AccountNumber = info.AccountNumber;
                    DistributionRule = info.DistributionRule;

                    // Shows the price followed by its currency, separated by a space.
                    Screen.SetPriceText(Price + " " + Currency);
                    Screen.SetAccountText(AccountNumber);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Saves and restores the quantity guard instead of lowering it, so a call made during
        /// ReloadWithoutFocusChange leaves the flag raised.
        /// </summary>
        private void RestoreFocusWithoutValidating()
        {
            bool previousValue = myPreventFocusChange;
            myPreventFocusChange = true;
            Screen.TrySetDataRepeaterFocused(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode);
            myPreventFocusChange = previousValue;
        }

        /// <summary>
        /// Mirrors the selected warehouse into its field, clearing the field when none is selected.
        /// </summary>
        private void SetWarehouseText()
        {
            if (AppLogic.SelectedWarehouse == null)
            {
                Screen.ClearWarehouse();
                return;
            }

            Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
        }

        /// <summary>
        /// Reads the quantity field, which also accepts barcodes. Batch barcodes must match the
        /// selected item and supply the quantity; a barcode of the item sets its unit and a
        /// quantity of 1; other text is parsed as a decimal number. Empty text during programmatic
        /// focus changes is ignored so the current quantity is kept.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            if (myPreventFocusChange && String.IsNullOrEmpty(text))
            {
                return;
            }

            // Any other input starts from zero, so failed entries below leave the quantity at 0.
            Quantity = 0m;

            if (String.IsNullOrEmpty(text))
            {
                return;
            }

            SoundSettings.IsBarcodeScanning = true;

            // Barcodes and quantities are checked against the selected item, so one is required.
            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
            UoM uomForScannedCode;
            if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                // A batch barcode for another item is refused and the quantity stays 0.
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0m;
                    return;
                }

                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                // When the text equals the decoded quantity in QuantityFormat, the entry was the
                // quantity itself and is only stored; otherwise a batch barcode was scanned and is
                // posted at once.
                if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                {
                    OnAdd_Click();
                }
            }
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                // A barcode of the selected item switches to the unit it stands for.
                if (BarCodeExistsForItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uomForScannedCode))
                {
                    if (uomForScannedCode != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uomForScannedCode.AbsEntry);

                        Screen.SetUoMText(uomForScannedCode.UoMName);

                        // A line is created when none is selected, so the scanned unit can be
                        // stored in its UIUoM.
                        if (AppLogic.SelectedGoodsReceiptPOLine == null)
                        {
                            AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
                        }
                        AppLogic.SelectedGoodsReceiptPOLine.UIUoM = uomForScannedCode.UoMCode;
                    }

                    // A scanned item barcode counts as one unit, and is posted at once only when
                    // PostQuantityWhenScanningBarCode is set.
                    Quantity = 1;

                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        OnAdd_Click();
                    }
                }
                else
                {
                    // Text that is not a barcode of the item is read as a number after its decimal
                    // separator is normalised; anything unparseable is reported and focus returns
                    // to the quantity field.
                    text = Util.ReplaceDecimalSeparator(text);

                    if (Util.DecimalParseable(text))
                    {
                        Quantity = Util.DecimalParse(text);
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", new[] { text, AppLogic.SelectedItem.ItemCode }));
                        Quantity = 0m;
                        Screen.FocusOnQuantity();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the focused repeater row: moving by hand to a line for another item or warehouse
        /// derives the unit from that line, and the row becomes the selected line. Losing the
        /// focused row resets the quantity.
        /// </summary>
        public void OnFocused_Changed(GoodsReceiptPOLine receiptLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            
            if (receiptLine != null)
            {
                // During programmatic refills or filters the unit guard keeps the current unit;
                // moving within the same item and warehouse also keeps it.
                if (!myPreventUoMChange && AppLogic.SelectedGoodsReceiptPOLine != null)
                {
                    if (AppLogic.SelectedGoodsReceiptPOLine.ItemCode != receiptLine.ItemCode
                        || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != receiptLine.WarehouseCode)
                    {
                        // The line's UIUoM is used when it differs from its UoMCode, so a unit
                        // chosen on screen takes precedence.
                        string uomData = receiptLine.UoMCode != receiptLine.UIUoM ?
                            receiptLine.UIUoM : receiptLine.UoMCode;

                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(receiptLine.Item.UoMGroup, uomData);
                    }
                }

                AppLogic.SelectedGoodsReceiptPOLine = receiptLine;

                // Shows the selected unit's code, falling back to the line's UoMCode.
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? receiptLine.UoMCode : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                Quantity = 0m;
            }
        }

        #endregion
    }
}
