/*
 * Runs the goods-issue lines screen of a mobile client. The user picks a warehouse, scans or types
 * an item and a quantity, and that quantity is either prepared on the server as mobile transaction
 * lines or handed to a bin, batch or serial quantities screen. Selection state (warehouse, item,
 * current line, UoM group details, barcode) lives in AppLogic and is shared with other screens.
 * This class keeps the fetched line list, the entered quantity and two flags that mute reactions
 * while the code itself reloads or moves focus. Item validation resolves the item, its unit of
 * measure and its pricing. Add and update each find or build the matching line, convert the
 * quantity to inventory units, check stock, prepare transactions and reload the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// The pricing and account values are static, so they are shared by every instance. GetPricing
    /// writes them after an item is validated, and GetTransactionParameters reads them when it
    /// builds the preparation request.
    /// </summary>
    public class GoodsIssueLinesEvents : EventsBase
    {
        /// <summary>
        /// Hides the base Screen with a typed view, so the screen-specific calls compile; the
        /// getter's cast throws if the base holds another screen type.
        /// </summary>
        protected new IGoodsIssueLinesScreen Screen
        {
            get { return ((IGoodsIssueLinesScreen)base.Screen); }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Holds the entered quantity in the unit currently shown on screen, not in inventory
        /// units; add and update convert it before use.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Stays true until the end of the first OnActivate. OnReload uses it to apply the selected
        /// line's UoM once, and OnActivate uses it to decide whether a reload with no matching line
        /// focuses the last row.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Every assignment also rewrites the quantity text box, so setting Quantity = 0 is how the
        /// handlers clear the field; writing myQuantity directly would leave the screen showing the
        /// old value.
        /// </summary>
        private decimal Quantity
        {
            get { return myQuantity; }
            set { myQuantity = value; Screen.SetQuantityText(GetStringFromQuantity(myQuantity)); }
        }

        public static decimal Price { get; set; }
        public static string Currency { get; set; }
        public static string AccountNumber { get; set; }
        public static string DistributionRule { get; set; }

        /// <summary>
        /// Prefers the UoM code from the selected UoM group details and falls back to the selected
        /// line's own UoMCode.
        /// </summary>
        public string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsIssueLine.UoMCode; }
        }

        /// <summary>
        /// Holds the outstanding lines of the current transaction head as last loaded by OnReload.
        /// It stays null until a head code exists, and the stock check and merge logic treat null
        /// as "no other lines".
        /// </summary>
        private List<GoodsIssueLine> myGoodsIssueLines;

        public GoodsIssueLine SelectedGoodsIssueLine
        {
            get { return AppLogic.SelectedGoodsIssueLine; }
        }

        public static bool EnableItemClear { get; set; }
        /// <summary>
        /// While true, OnTextQuantity_Validating ignores an empty quantity text, so focus moves
        /// made by the code do not reset the quantity.
        /// </summary>
        private bool myPreventFocusChange;
        /// <summary>
        /// While true, OnFocused_Changed keeps the current UoM group details instead of loading the
        /// focused line's, so selecting a row from code does not overwrite the user's chosen unit.
        /// </summary>
        private bool myPreventUoMChange;

        /// <summary>
        /// Rebuilds the screen from AppLogic state each time it is shown, including on return from
        /// the item selection and quantity screens.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // When the item screen was requested, the item field is left alone here and filled by
            // the ItemSelectionScreen branch below.
            if (!ItemScreenRequested)
            {
                if (AppLogic.SelectedItem == null)
                {
                    Screen.ClearItem();
                }
                else
                {
                    Screen.SetItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);
                    // Re-running validation for an already selected item re-resolves its UoM and
                    // pricing, just as a fresh scan would.
                    OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
                }
            }
            SetWarehouseText();
            // Resets the quantity before the reload, so a value left over from a previous visit is
            // never posted again.
            Quantity = 0;
            // On the first activation focusLastIfNotFound is false, so the focused row is kept. On
            // later activations, after a return from another screen, focus moves to the last row
            // when the selected item and warehouse have no match.
            ReloadWithoutFocusChange(AppLogic.SelectedItem != null ? AppLogic.SelectedItem.ItemCode : null, AppLogic.SelectedWarehouse != null ? AppLogic.SelectedWarehouse.WarehouseCode : null, !myFirstActivation);

            // EnableItemClear is a one-shot request from elsewhere, so it is reset right after the
            // item has been cleared.
            if (EnableItemClear)
            {
                AppLogic.SelectedItem = null;
                Screen.ClearItem();
                EnableItemClear = false;
            }

            // Publishes the current head code to GoodsIssueEvents, or an empty string when no
            // transaction has been prepared yet.
            GoodsIssueEvents.LastGoodsIssueHeadCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode == null
                ? string.Empty
                : AppLogic.CurrentCreateGoodsIssueTransactionHeadCode;

            if (AppLogic.Me.LastClosedScreenName == "ItemSelectionScreen" && AppLogic.SelectedItem != null)
            {
                OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
            }
            
            // Bugfix for the case when an Item was selected but no keypress has happened
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, x => Screen.SetItemText(x),
                OnTextItem_Validating, true);

            // Cleared last so that everything above, including the reload's finally block, still
            // sees the first-activation state.
            myFirstActivation = false;
        }

        /// <summary>
        /// A plain reload with no target row; the currently focused row, if any, is kept.
        /// </summary>
        public void OnReload()
        {
            OnReload(null, null, false);
        }

        /// <summary>
        /// Refetches the outstanding lines for the current head code and refreshes the UoM text. It
        /// then focuses the given item and warehouse row, or the row focused before the reload, or
        /// the last row when focusLastIfNotFound is set. An item code and a warehouse code are used
        /// only when both are non-empty.
        /// </summary>
        public void OnReload(string itemCode, string warehouseCode, bool focusLastIfNotFound)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            string dataRepeaterItemCode = null;
            string dataRepeaterWarehouseCode = null;
            // When the caller gives no target and does not ask for the last row, the focused row
            // is captured before FillDataRepeater replaces the list, so it can be refocused
            // afterwards.
            if (!string.IsNullOrEmpty(itemCode) && !string.IsNullOrEmpty(warehouseCode))
            {
                dataRepeaterItemCode = itemCode;
                dataRepeaterWarehouseCode = warehouseCode;
            }
            else if (!focusLastIfNotFound)
            {
                // get item, wh if there is focused one
                Screen.TryGetDataRepeaterFocused(out dataRepeaterItemCode, out dataRepeaterWarehouseCode);
            }

            try
            {
                Screen.SetCursorToWait();
                using (var serv = new LMSServices())
                {
                    // With no head code nothing has been prepared yet, so myGoodsIssueLines and
                    // the list on screen keep their current contents.
                    if (AppLogic.CurrentCreateGoodsIssueTransactionHeadCode != null)
                    {
                        myGoodsIssueLines = serv.Services.GetMobileTransactionsConvertedToGoodsIssueLines(AppLogic.BLRequestCtx,
                            AppLogic.CurrentCreateGoodsIssueTransactionHeadCode);

                        if (myGoodsIssueLines != null)
                        {
                            // Keeps only lines with something left to issue. For example, Quantity
                            // 5 with Issued 5 is dropped, and Quantity 5 with Issued 3 stays.
                            myGoodsIssueLines = myGoodsIssueLines.Where(line => line.Quantity - line.Issued > 0).ToList();
                        }

                        // When no unit has been chosen yet, the first line's item group and
                        // inventory UoM become the default selection.
                        if (AppLogic.SelectedUoMGroupDetails == null && myGoodsIssueLines != null && myGoodsIssueLines.Count > 0)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(myGoodsIssueLines[0].Item.UoMGroup, myGoodsIssueLines[0].Item.InventoryUoMName);
                        }

                        Screen.FillDataRepeater(myGoodsIssueLines);
                    }
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                // Runs even after a failed fetch. On the first activation it applies the selected
                // line's UI unit and refills the list with whatever myGoodsIssueLines holds.
                if (myFirstActivation && AppLogic.SelectedGoodsIssueLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedGoodsIssueLine.Item.UoMGroup, AppLogic.SelectedGoodsIssueLine.UIUoM);
                    Screen.FillDataRepeater(myGoodsIssueLines);
                }

                // The fallback unit is the item's sales unit when it has one, otherwise its
                // inventory unit, and null with no item.
                string baseDefaultUoMCode = AppLogic.SelectedItem == null ? null : !string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit)
                    ? AppLogic.SelectedItem.SalesUnit
                    : AppLogic.SelectedItem.InventoryUoMName;

                string defaultUoMCode = AppLogic.SelectedGoodsIssueLine != null
                    ? AppLogic.SelectedGoodsIssueLine.UoMCode
                    : baseDefaultUoMCode;
                // The unit shown prefers the selected group details, then the selected line's
                // UoMCode, then the item's sales or inventory unit.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? defaultUoMCode : SelectedUoMGroupDetailsUoMCode);

                TrySetCursorToDefault();
            }

            // Runs after the finally block, so the focus is restored even when the fetch failed
            // and the old list is still on screen.
            if (!string.IsNullOrEmpty(dataRepeaterItemCode) && !string.IsNullOrEmpty(dataRepeaterWarehouseCode))
            {
                Screen.TrySetDataRepeaterFocused(dataRepeaterItemCode, dataRepeaterWarehouseCode);
            }
            else if(focusLastIfNotFound)
            {
                Screen.SetDataRepeaterFocusedOnLastItem();
            }
        }

        /// <summary>
        /// Wraps OnReload with both suppression flags raised, so focus changes during the refill
        /// leave the UoM selection and the quantity untouched. Both flags are set back to false
        /// afterwards, not to their earlier values.
        /// </summary>
        public void ReloadWithoutFocusChange(string itemCode, string warehouseCode, bool focusLastIfNotFound)
        {
            myPreventFocusChange = myPreventUoMChange = true;
            OnReload(itemCode, warehouseCode, focusLastIfNotFound);
            myPreventFocusChange = myPreventUoMChange = false;
        }

        /// <summary>
        /// Chooses the UoM for a newly validated item and shows it. It reads AppLogic.SelectedItem
        /// rather than its item argument for the default entries and the group, so callers must
        /// assign SelectedItem first.
        /// </summary>
        private void SetUoMForNewItem(Item item, string scannedCode)
        {
            bool uomSetFromBarCode = false;

            // A UoMGroup of zero or more means the item uses UoM groups; negative values take the
            // sales unit branch below.
            if (item.UoMGroup >= 0)
            {
                // The default entry is the sales UoM entry when it is zero or more, otherwise the
                // inventory UoM entry. A barcode that resolves to a UoM overrides both.
                int inventoryAbsEntry = AppLogic.SelectedItem.SalesUoMEntry >= 0
                    ? AppLogic.SelectedItem.SalesUoMEntry
                    : AppLogic.SelectedItem.InventoryUoMEntry;

                UoM uom;
                uomSetFromBarCode = BarCodeExistsForItem(item, scannedCode, out uom);
                if (uom != null)
                {
                    inventoryAbsEntry = uom.AbsEntry;
                }

                using (var serv = new LMSServices())
                {
                    // Group details are fetched only when the barcode named a unit or nothing is
                    // selected yet, so an existing manual choice survives a plain item-code scan.
                    if (uomSetFromBarCode || AppLogic.SelectedUoMGroupDetails == null)
                    {
                        var list = serv.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx, AppLogic.SelectedItem.UoMGroup);
                        foreach (var group in list)
                        {
                            // The first group row whose AbsEntry equals the chosen entry wins. If
                            // no row matches, SelectedUoMGroupDetails keeps its previous value,
                            // which may be null.
                            if (group.UoMAbsEntry == inventoryAbsEntry)
                            {
                                AppLogic.SelectedUoMGroupDetails = group;
                                break;
                            }
                        }                        
                    }
                }

                // Falls back to the inventory unit name when no group details ended up selected.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                // for non-UoM items we have alternate UoMs (SalesUnits) which we have to set
                AppLogic.SelectedUoMGroupDetails = null;

                string defaultUoMName = !string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit)
                    ? AppLogic.SelectedItem.SalesUnit
                    : AppLogic.SelectedItem.InventoryUoMName;

                Screen.SetUoMText(defaultUoMName);
            }
        }

        /// <summary>
        /// Writes UoMCode, UoMEntry and ItemsUnitMsr onto the selected line, which must already be
        /// set. ItemsUnitMsr is the factor later used to turn the entered quantity into inventory
        /// units.
        /// </summary>
        private void SetUoMDataForGoodsIssueLine()
        {
            // get UoM Group Details to get inventory UoM records and hence conversion rates
            var inventoryUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedItem.InventoryUoM != null
                ? AppLogic.SelectedItem.InventoryUoM.UoMCode
                : AppLogic.SelectedItem.InventoryUoMName);

            if (AppLogic.SelectedUoMGroupDetails == null)
            {
                // no UoM Group selected

                // if we have Sales Unit, set it => else set Inventory Unit
                if (!string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit))
                {
                    AppLogic.SelectedGoodsIssueLine.UoMCode = AppLogic.SelectedItem.SalesUnit;
                }
                else
                {
                    AppLogic.SelectedGoodsIssueLine.UoMCode = AppLogic.SelectedItem.InventoryUoMName;
                }

                // The group lookup uses the unit code just written to the line, so the line's
                // UoMEntry and factor match that code.
                if (AppLogic.SelectedItem.UoMGroup >= 0)
                {
                    var selectedUomGroup = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedGoodsIssueLine.UoMCode);

                    AppLogic.SelectedGoodsIssueLine.UoMEntry = selectedUomGroup.UoMAbsEntry;
                    // The factor is the reciprocal of the conversion rate between the inventory
                    // unit and the chosen unit; for example, a rate of 0.25 gives an ItemsUnitMsr
                    // of 4.
                    AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr = 1 / GetConversionRate(inventoryUoMGroupDetails, selectedUomGroup);
                }
                else if (!string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit))
                {
                    // for non-UoM items use the SalesUnitMsr
                    AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr = AppLogic.SelectedItem.SalesUnitMsr;
                }
                else
                {
                    // for non-UoM items in Inventory case => 1
                    AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr = 1;
                }
            }
            else
            {
                // UoM Group Details was selected
                AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr = 1 / GetConversionRate(inventoryUoMGroupDetails, AppLogic.SelectedUoMGroupDetails);
                // In this branch UoMCode and UoMEntry come from the selected group details rather
                // than from the item's sales unit.
                AppLogic.SelectedGoodsIssueLine.UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode;
                AppLogic.SelectedGoodsIssueLine.UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry;
            }
        }

        /// <summary>
        /// Adds the entered quantity to the line matching the selected item and warehouse, creating
        /// that line if needed. Bin, batch and serial cases go on to the quantities screens; other
        /// cases are stock-checked, prepared on the server and reloaded. The warehouse, item and,
        /// for UoM-group items, the unit must be set first.
        /// </summary>
        public void OnAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("Warehouse"));
                return;
            }

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("Item"));
                return;
            }

            // Only items with a UoM group need a unit here; other items fall back to their sales
            // or inventory unit.
            if (AppLogic.SelectedItem.UoMGroup >= 0 && string.IsNullOrEmpty(UoM))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("UoM"));
                return;
            }

            // The flag keeps SelectOrFilterByItemAndWarehouseCode's focus change from replacing
            // the unit the user selected.
            myPreventUoMChange = true;
            Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsIssueLines);
            myPreventUoMChange = false;

            // A line is reused only when its item and warehouse both match the current selection;
            // otherwise a fresh line with quantity 0 is built and its unit data filled in.
            if (AppLogic.SelectedGoodsIssueLine == null // no scenario satisfied
                || AppLogic.SelectedGoodsIssueLine.ItemCode != AppLogic.SelectedItem.ItemCode
                || AppLogic.SelectedGoodsIssueLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
            {
                AppLogic.SelectedGoodsIssueLine = GetNewGoodsIssueLine();
                SetUoMDataForGoodsIssueLine();
            }

            // Converts the entry to inventory units. Serial items without a UoM group use the raw
            // count, items with group details use UoMToInventoryUoM, and other items are
            // multiplied by ItemsUnitMsr; for example, 3 boxes with ItemsUnitMsr 12 give 36.
            decimal invUoMqty =
                (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0)
                    ? myQuantity
                    : AppLogic.SelectedUoMGroupDetails != null
                          ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity,
                                              AppLogic.SelectedUoMGroupDetails.UoMCode)
                          : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;

            // The check is invUoMqty plus the line's current quantity, so a negative entry may
            // reduce the line but not take it below zero.
            // SelectedGoodsIssueLine is never null here, because it was just replaced when it was
            // null.
            if (invUoMqty + (AppLogic.SelectedGoodsIssueLine == null ? 0.0m : AppLogic.SelectedGoodsIssueLine.Quantity) < 0.0m)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Whether the bin screen is needed depends on the line's warehouse and on the item's
            // batch and serial flags.
            Warehouse wh = GetWarehouse(AppLogic.SelectedGoodsIssueLine.WarehouseCode);
            if (wh.BinActivated || AppLogic.SelectedItem.ManageBatchNumbers || AppLogic.SelectedItem.ManageSerialNumbers)
            {
                // BIN managed / Serial / Batch warehouses -> we need to select BIN location
                AppLogic.OverrideQuantity = AppLogic.SelectedItem.ManageSerialNumbers ?
                    // we add the stuff to be added's UoM value to the issue line's existing number to get "overall" the count of units
                    AppLogic.SelectedGoodsIssueLine.Quantity + invUoMqty * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : 1)
                    :
                    // or still chanivng the UoM
                    (AppLogic.SelectedGoodsIssueLine.Quantity + invUoMqty) * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : 1);
                OpenBinLocationSelector();
            }
            else
            {
                // not a BIN managed warehouse
                try
                {
                    // Returns with nothing to post; the finally block still resets the cursor, but
                    // the quantity field is not cleared.
                    if (myQuantity == 0)
                    {
                        return;
                    }

                    Screen.SetCursorToWait();
                    using (var serv = new LMSServices())
                    {
                        if (AppLogic.SelectedGoodsIssueLine.Quantity + invUoMqty == 0)
                        {
                            // just steered the quantity back to zero
                            // if there are prepared stuff, this'll have to go off therefor...
                            bool quantityDeleted = serv.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                            if (!quantityDeleted)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine"));
                            }
                            else
                            {
                                AppLogic.SelectedGoodsIssueLine.Quantity = 0;
                                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine"));
                                // After a successful delete the list is reloaded with the same
                                // item and warehouse focused, or the last row.
                                OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                            }
                            return;
                        }
                        else
                        {
                            // filled in something
                            // but we can change it
                            if (!NormalQuantitiesAvailableForNonBinManagedWH(AppLogic.SelectedGoodsIssueLine.Quantity + invUoMqty))
                            {
                                return;
                            }
                        }

                        // update=false makes GetTransactionParameters add the line's existing
                        // quantity to the new entry.
                        var headCode = serv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                            GetTransactionParameters(AppLogic.SelectedGoodsIssueLine.Item, false));

                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
                            return;
                        }
                        else
                        {
                            // The returned head code becomes current, so later reloads and
                            // preparations use that transaction head.
                            AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = headCode;
                        }
                    }
                }
                catch (Exception exc)
                {
                    AppLogic.HandleException(exc);
                    // Returning here after an error skips the filter clear, the reload and the
                    // quantity reset below, so the user's entry stays on screen.
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                // if no exception was thrown, clear the item, quantity and go to focus
                Screen.ClearFilter();
                // reload and focus last one
                OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
            }

            // Reached after the bin screen opens or after a successful preparation; it clears the
            // entry and puts focus back on the item field for the next scan.
            Quantity = 0;
            Screen.FocusOnItem();
        }

        /// <summary>
        /// Builds an unsaved line with quantity 0 for the selected item and warehouse. It needs
        /// AppLogic.SelectedItem and SelectedWarehouse, and for UoM-group items it reads
        /// SelectedUoMGroupDetails.UoMCode without a null check.
        /// </summary>
        private GoodsIssueLine GetNewGoodsIssueLine()
        {
            // A decoded barcode may name a unit, so the unit is resolved from it here when none
            // has been chosen yet.
            if (AppLogic.SelectedUoMGroupDetails == null && AppLogic.Me.BarCodeDecoded != null)
            {
                SetUoMForNewItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value);
            }

            string uiUoM = AppLogic.SelectedItem.UoMGroup >= 0 ?
                AppLogic.SelectedUoMGroupDetails.UoMCode : AppLogic.SelectedItem.InventoryUoMName;

            if (AppLogic.SelectedItem.UoMGroup >= 0)
            {
                return new GoodsIssueLine
                {
                    Item = AppLogic.SelectedItem,
                    ItemCode = AppLogic.SelectedItem.ItemCode,
                    ItemName = AppLogic.SelectedItem.ItemName,

                    ItemsUnitMsr = AppLogic.SelectedItem.SalesUnitMsr,
                    Quantity = 0,
                    UIUoM = uiUoM,
                    Unit = AppLogic.SelectedItem.SalesUnit,
                    UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode,
                    UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry,

                    WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
                };
            }
            else
            {
                // Items without a UoM group never keep group details, so this clears any left over
                // from a previous item.
                AppLogic.SelectedUoMGroupDetails = null;
                // An item without a sales unit counts in its inventory unit, which gives a factor
                // of 1; otherwise the sales unit factor is used.
                decimal itemsUnitMsr = string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit) ? 1.0m : AppLogic.SelectedItem.SalesUnitMsr;
                string unit = !string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit)
                                  ? AppLogic.SelectedItem.SalesUnit
                                  : AppLogic.SelectedItem.InventoryUoMName;
                int unitAbsEntry = !string.IsNullOrEmpty(AppLogic.SelectedItem.SalesUnit) ? AppLogic.SelectedItem.SalesUoMEntry : AppLogic.SelectedItem.InventoryUoMEntry;

                return new GoodsIssueLine
                {
                    Item = AppLogic.SelectedItem,
                    ItemCode = AppLogic.SelectedItem.ItemCode,
                    ItemName = AppLogic.SelectedItem.ItemName,
                    ItemsUnitMsr = itemsUnitMsr,
                    Quantity = 0,
                    UIUoM = uiUoM,
                    Unit = AppLogic.SelectedItem.SalesUnit,
                    UoMCode = unit,
                    UoMEntry = unitAbsEntry,
                    WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
                };
            }
        }

        /// <summary>
        /// Sets the line for the selected item and warehouse to the entered quantity rather than
        /// adding to it. Zero deletes the prepared transactions, a negative entry is rejected, and
        /// other values go through the same bin or stock-check-and-prepare paths as OnAdd_Click.
        /// </summary>
        public void OnUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("Warehouse"));
                return;
            }

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("Item"));
                return;
            }

            if (AppLogic.SelectedItem.UoMGroup >= 0 && string.IsNullOrEmpty(UoM))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("UoM"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            // SelectedGoodsIssueLine stay the same

            myPreventUoMChange = true;
            Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsIssueLines);
            myPreventUoMChange = false;

            if (AppLogic.SelectedGoodsIssueLine == null // no scenario satisfied
                || AppLogic.SelectedGoodsIssueLine.ItemCode != AppLogic.SelectedItem.ItemCode
                || AppLogic.SelectedGoodsIssueLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
            {
                AppLogic.SelectedGoodsIssueLine = GetNewGoodsIssueLine();
                SetUoMDataForGoodsIssueLine();
            }

            try
            {
                // Unlike OnAdd_Click, zero here means "clear the line", so the delete happens
                // whatever the line held before.
                if (myQuantity == 0)
                {
                    // just steered the quantity back to zero
                    // if there are prepared stuff, this'll have to go off therefor...
                    using (var serv = new LMSServices())
                    {
                        bool quantityDeleted = serv.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
                        if (!quantityDeleted)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsIssueLine"));
                        }
                        else
                        {
                            AppLogic.SelectedGoodsIssueLine.Quantity = 0;
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsIssueLine"));
                            OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                        }
                        return;
                    }
                }

                // invUoMqty is worked out as in OnAdd_Click, but it is not added to the line's
                // current quantity, because update replaces that quantity.
                Warehouse wh = GetWarehouse(AppLogic.SelectedGoodsIssueLine.WarehouseCode);
                decimal invUoMqty = (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0)
                                        ? myQuantity
                                        : AppLogic.SelectedUoMGroupDetails != null
                                              ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity,
                                                                  AppLogic.SelectedUoMGroupDetails.UoMCode)
                                              : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr;

                if (wh.BinActivated || AppLogic.SelectedItem.ManageBatchNumbers || AppLogic.SelectedItem.ManageSerialNumbers)
                {
                    // BIN managed / Serial / Batch warehouses -> we need to select BIN location
                    AppLogic.OverrideQuantity = invUoMqty * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : 1);
                    OpenBinLocationSelector();
                }
                else
                {
                    // not a BIN managed warehouse
                    try
                    {
                        Screen.SetCursorToWait();
                        using (var serv = new LMSServices())
                        {
                            // The stock check uses the new absolute quantity, not the line's total
                            // plus the entry.
                            if (
                                !NormalQuantitiesAvailableForNonBinManagedWH(
                                    invUoMqty * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : 1)))
                            {
                                return;
                            }

                            // update=true leaves the line's existing quantity out of the prepared
                            // quantity.
                            var headCode = serv.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                                                                       GetTransactionParameters(AppLogic.SelectedGoodsIssueLine.Item,
                                                                                                                true));

                            if (string.IsNullOrEmpty(headCode))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
                                return;
                            }
                            else
                            {
                                AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = headCode;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        AppLogic.HandleException(exc);
                        // An error returns early, so the entered quantity stays on screen for
                        // another try.
                        return;
                    }
                    finally
                    {
                        TrySetCursorToDefault();
                    }

                    // if no exception was thrown, clear the item, quantity and go to focus
                    Screen.ClearFilter();
                    // reload and focus last one
                    OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
                }

                Quantity = 0;
                Screen.FocusOnItem();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Hands the selected line to the quantities screen chosen by the item's tracking. Batch is
        /// checked before serial, and everything else, including bin-only warehouses, goes to the
        /// normal screen. The argument tells that screen whether a non-zero quantity was entered.
        /// </summary>
        public void OpenBinLocationSelector()
        {
            try
            {
                // The unit shown on the quantities screen is the selected UoM for UoM-group items
                // and the line's Unit otherwise.
                AppLogic.OverrideUoMCode = AppLogic.SelectedGoodsIssueLine.Item.UoMGroup >= 0 ? UoM : AppLogic.SelectedGoodsIssueLine.Unit;
                if (AppLogic.SelectedItem.ManageBatchNumbers) {
                    AppLogic.NewGoodsIssueQuantitiesBatchScreen(myQuantity != 0);
                } else if (AppLogic.SelectedItem.ManageSerialNumbers) {
                    AppLogic.NewGoodsIssueQuantitiesSerialScreen(myQuantity != 0);
                } else {
                    AppLogic.NewGoodsIssueQuantitiesNormalScreen(myQuantity != 0);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Returns whether neededQty (in inventory units) may be issued from a warehouse without
        /// bins. It shows an error and returns false when stock is short, and also when the service
        /// throws.
        /// </summary>
        private bool NormalQuantitiesAvailableForNonBinManagedWH(decimal neededQty)
        {
            if (!AppLogic.SelectedGoodsIssueLine.Item.IsInventoryItem)
            {
                // no stock check needed for only saleable items
                return true;
            }

            try
            {
                // we have to check possible floating point number issues, eg: 1.0000001 meter required but only 1 is in stock
                // => floating point error
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                decimal availableQty;
                decimal preparedQty;
                decimal preparedOtherIssueLine;
                decimal reservedForOthers;

                using (var serv = new LMSServices())
                {
                    string itemCode = AppLogic.SelectedGoodsIssueLine.ItemCode;
                    string whCode = AppLogic.SelectedGoodsIssueLine.WarehouseCode;

                    // The int.MinValue arguments are passed for the parameters this screen does
                    // not filter on.
                    availableQty = serv.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, AppLogic.Me.Employee.BranchId);

                    preparedQty = serv.Services.GetPreparedNormalStockQuantity(
                        AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, int.MinValue, int.MinValue, int.MinValue);

                    
                    // sum of all issue line quantities with same item and warehouse (which is not the current one)
                    preparedOtherIssueLine = myGoodsIssueLines == null
                        ? 0
                        : myGoodsIssueLines.Where(l => l.WarehouseCode == whCode && l.ItemCode == itemCode)
                            .Sum(l => l.Quantity);

                    // subtract the current line's quantity (which state is still in the DB and hasnt been updated yet...)
                    preparedQty -= preparedOtherIssueLine;
                    
                    reservedForOthers = availableQty - preparedQty;

                    if(availableQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, availableQty));
                        return false;
                    }

                    if (reservedForOthers < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", itemCode, availableQty, 0, preparedQty, reservedForOthers, neededQty));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return false;
            }
        }

        /// <summary>
        /// Builds the single-entry request for PrepareMobileTransactionLines from the selected
        /// line, the entered quantity and the static pricing values. With update=false the prepared
        /// quantity also includes the line's existing amount.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(Item item, bool update)
        {
            List<MobileTransactionParameters> parametersList = new List<MobileTransactionParameters>();

            // These keep their initial null and MinValue values unless an existing line is found
            // below.
            var uomCodeOverride = (string)null;
            var uomEntryOverride = int.MinValue;
            var horizontalFactorOverride = decimal.MinValue;
            var needOverride = false;

            // Merging with an existing line applies only to plain stock in a warehouse without
            // bins; batch, serial and bin cases keep the unit from the current selection.
            if(myGoodsIssueLines != null && !AppLogic.SelectedItem.ManageBatchNumbers
                 && !AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedWarehouse.BinActivated)
            {
                // merge things up with existing aspects
                var line = myGoodsIssueLines.FirstOrDefault(
                    l => l.WarehouseCode == AppLogic.SelectedWarehouse.WarehouseCode && l.ItemCode == AppLogic.SelectedItem.ItemCode);

                if (line != null)
                {
                    // force the UoM to be used for preparation of mobile transactions
                    needOverride = true;

                    uomCodeOverride = line.UoMCode;
                    uomEntryOverride = line.UoMEntry;
                    // Uses the reciprocal of the from-inventory multiplier of the existing line's
                    // unit, so the preparation is expressed in the unit the line already uses.
                    horizontalFactorOverride = 1/GetFromInventoryQtyMultiplier(AppLogic.SelectedItem.ItemCode, line.UoMCode);
                }
            }

            parametersList.Add(new MobileTransactionParameters
                                   {
                                       AccountCode = AccountNumber,
                                       BaseDocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
                                       BatchNum = null,
                                       BinCode = null,
                                       BinInternalNumber = int.MinValue,
                                       CloseSourceLine = false,
                                       Currency = Currency,
                                       DistributionRuleCode = DistributionRule,
                                       DocDate = AppLogic.SelectedGoodsIssue.DocDate,
                                       DocEntry = int.MinValue,
                                       DocLine = int.MinValue,
                                       DocType = VVDocumentType.VVDocumentTypeEnum.GoodsIssue,
                                       EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                       HeadCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode ?? string.Empty,
                                       ItemCode = AppLogic.SelectedGoodsIssueLine.ItemCode,
                                       ItemsPerUnit = needOverride ? horizontalFactorOverride : AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr,
                                       OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                       PostingDate = DateTime.Now,
                                       UnitPrice = Price,
                                       Quantity = (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity, UoM) : myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr) + (update ? 0 : (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, AppLogic.SelectedGoodsIssueLine.Quantity, AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName) : AppLogic.SelectedGoodsIssueLine.Quantity)),
                                       Remarks = AppLogic.SelectedGoodsIssue.Remarks,
                                       SerialNumbers = null,
                                       UoMAbsEntry = needOverride ? uomEntryOverride :
                                        AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedGoodsIssueLine.UoMEntry,
                                       UoMCode = needOverride ? uomCodeOverride : UoM,
                                       WarehouseCode = AppLogic.SelectedGoodsIssueLine.WarehouseCode
                                   });

            return parametersList;
        }

        /// <summary>
        /// The unit list depends on the item, so an item must be chosen first.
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
        /// Clears every AppLogic selection this screen uses before closing, so the next screen or
        /// next visit starts without leftover item, warehouse, line, unit or barcode.
        /// </summary>
        public void OnBack_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.SelectedGoodsIssueLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.SelectedItem = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// The selection is cleared before the lookup, so an empty or unknown code leaves no
        /// warehouse selected instead of the previous one.
        /// </summary>
        public void OnTextWarehouse_Validating(string whCode)
        {
            AppLogic.SelectedWarehouse = null;
            Screen.ClearWarehouse();

            if (string.IsNullOrEmpty(whCode))
            {
                return;
            }

            Warehouse selectWarehouse = GetWarehouse(whCode);

            if (selectWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", whCode));
                return;
            }

            AppLogic.SelectedWarehouse = selectWarehouse;
            Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
        }

        /// <summary>
        /// Opening item selection needs both a live connection and a chosen warehouse. The chosen
        /// item is picked up by OnActivate when the selection screen closes.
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
        }

        /// <summary>
        /// Resolves a typed or scanned item code. A batch barcode sets the item, unit, quantity and
        /// pricing and adds at once; any other code only sets the item, its unit and its pricing.
        /// The selection and the filter are cleared first, so a failed validation leaves no item
        /// selected.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            Item originallySelectedItem = AppLogic.SelectedItem;
            AppLogic.SelectedItem = null;
            Screen.ClearFilter();

            if (string.IsNullOrEmpty(code))
            {
                return;
            }
            SoundSettings.IsBarcodeScanning = true;

            if (AppLogic.SelectedWarehouse == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
                Screen.ClearItem();
                return;
            }

            try
            {
                // The decoded barcode is kept in AppLogic, and the later UoM resolution and
                // quantity read it from there.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // contains item code and qantity if specified
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }
                    else
                    {
                        Item item;
                        // GetItem fills item from the decoded barcode; on failure it is given
                        // Screen.FocusOnItem and this handler returns with no item selected.
                        if (!GetItem(out item, Screen.FocusOnItem, true))
                        {
                            return;
                        }
                        else
                        {
                            if (originallySelectedItem != null)
                            {
                                // A different item drops the previous unit choice; rescanning the
                                // same item keeps it.
                                if (originallySelectedItem.ItemCode != item.ItemCode)
                                {
                                    AppLogic.SelectedUoMGroupDetails = null;
                                }
                            }

                            AppLogic.SelectedItem = item;
                            // Focuses the list row for this item and warehouse with focus-change
                            // reactions muted, before the unit is resolved.
                            RestoreFocusWithoutValidating();
                            // SetUoMForNewItem bevor!
                            SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value);
                            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

                            // The batch barcode's own quantity is used, so OnAdd_Click below posts
                            // it with no further input.
                            Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                            GetPricing();
                            OnAdd_Click();
                        }
                    }
                }
                else
                {
                    // item code only scanned
                    Item item;
                    if (!GetItem(out item, Screen.FocusOnItem, true))
                    {
                        return; // invalid prevalidation
                    }
                    else
                    {
                        if (originallySelectedItem != null)
                        {
                            if (originallySelectedItem.ItemCode != item.ItemCode)
                            {
                                AppLogic.SelectedUoMGroupDetails = null;
                            }
                        }

                        AppLogic.SelectedItem = item;
                        RestoreFocusWithoutValidating();
                        // SetUoMForNewItem bevor!
                        SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value);
                        Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                    }
                }

                // Pricing also runs on the item-code-only path, so the statics match the newly
                // selected item.
                GetPricing();
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Loads price, currency, account and distribution rule for the selected item and warehouse
        /// into the shared statics and the screen. A null result resets them to zero and null, so a
        /// previous item's pricing is never reused.
        /// </summary>
        private void GetPricing()
        {
            if (AppLogic.SelectedItem == null || AppLogic.SelectedWarehouse == null)
            {
                return;
            }

            try
            {
                using (var serv = new LMSServices())
                {
                    InventoryTransactionPricingParameters pricing =
                        serv.Services.GetInventoryTransactionPricing(
                            AppLogic.BLRequestCtx,
                            AppLogic.Me.Employee.EmployeeID,
                            AppLogic.SelectedWarehouse.WarehouseCode,
                            AppLogic.SelectedItem.ItemCode,
                            true);

                    if (pricing == null)
                    {
                        Price = 0;
                        Currency = null;
                        AccountNumber = null;
                        DistributionRule = null;
                        Screen.ClearPrice();
                        Screen.ClearAccount();
                    }
                    else
                    {
                        Price = pricing.Price;
                        Currency = pricing.Currency;
                        AccountNumber = pricing.AccountNumber;
                        DistributionRule = pricing.DistributionRule;
                        Screen.SetPriceText(Price + " " + Currency);
                        Screen.SetAccountText(AccountNumber);
                    }
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Saves and restores the previous flag value rather than setting it back to false, so a
        /// call made inside ReloadWithoutFocusChange keeps that reload's suppression.
        /// </summary>
        private void RestoreFocusWithoutValidating()
        {
            bool oldMyPreventFocusChange = myPreventFocusChange;
            myPreventFocusChange = true;
            Screen.TrySetDataRepeaterFocused(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode);
            myPreventFocusChange = oldMyPreventFocusChange;
        }

        private void SetWarehouseText()
        {
            if (AppLogic.SelectedWarehouse == null)
            {
                Screen.ClearWarehouse();
            }
            else
            {
                Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
            }
        }

        /// <summary>
        /// Handles the quantity field, which accepts a batch barcode for the selected item, a UoM
        /// barcode or a plain number. Each path either sets Quantity or resets it to 0 with an
        /// error.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            // An empty text while focus changes are suppressed comes from a programmatic move, so
            // the current quantity is kept.
            if (myPreventFocusChange && string.IsNullOrEmpty(text))
            {
                return;
            }

            Quantity = 0;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            SoundSettings.IsBarcodeScanning = true;

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

            if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                // A batch barcode must carry the selected item's code; otherwise the quantity is
                // cleared.
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0;
                    return;
                }
                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                // Adds at once only when the formatted quantity differs from the entered text;
                // text that is just the quantity itself is left for the user to confirm.
                if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                {
                    OnAdd_Click();
                    return;
                }
            }
            else if (AppLogic.Me.BarCodeDecoded != null)
            {
                // probably only a UoM barcode
                UoM uom;
                if (BarCodeExistsForItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, out uom))
                {
                    // set the UoM
                    if (uom != null)
                    {
                        // A UoM barcode switches the selected unit to the group row for that UoM
                        // and, creating the line if needed, records it as the line's UI unit.
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        Screen.SetUoMText(uom.UoMName);
                        if (AppLogic.SelectedGoodsIssueLine == null)
                        {
                            AppLogic.SelectedGoodsIssueLine = GetNewGoodsIssueLine();
                        }
                        AppLogic.SelectedGoodsIssueLine.UIUoM = uom.UoMCode;
                    }
                    // simulate..
                    Quantity = 1;
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        OnAdd_Click();
                        return;
                    }
                }
                else
                {
                    // The decimal separator is normalised before parsing, so text that matched no
                    // barcode can still be read as a plain number.
                    text = Util.ReplaceDecimalSeparator(text);
                    // none found.. parse to number?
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
        /// Called when list focus moves. It makes the focused line the selected one and shows its
        /// unit; a null line just resets the quantity.
        /// </summary>
        public void OnFocused_Changed(GoodsIssueLine issueLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (issueLine != null)
            {
                // The unit is reloaded only when the user moves to a line with a different item or
                // warehouse and no programmatic selection is in progress; staying on the same item
                // and warehouse keeps the chosen unit.
                if (!myPreventUoMChange && AppLogic.SelectedGoodsIssueLine != null)
                {
                    if (AppLogic.SelectedGoodsIssueLine.ItemCode != issueLine.ItemCode
                        || AppLogic.SelectedGoodsIssueLine.WarehouseCode != issueLine.WarehouseCode)
                    {
                        // A line whose UI unit differs from its stored UoMCode reloads the group
                        // details from the UI unit; otherwise it uses UoMCode.
                        if (issueLine.UoMCode != issueLine.UIUoM)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(issueLine.Item.UoMGroup, issueLine.UIUoM);
                        }
                        else
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(issueLine.Item.UoMGroup, issueLine.UoMCode);
                        }
                    }
                }
                AppLogic.SelectedGoodsIssueLine = issueLine;

                // Shows the selected group details' unit, or the focused line's UoMCode when none
                // is set.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? issueLine.UoMCode : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                Quantity = 0;
            }
        }
    }
}
