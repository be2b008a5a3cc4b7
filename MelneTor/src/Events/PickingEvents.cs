/*
 * Drives the pick-list search screen. It keeps a set of filters: pick list number, customer, due
 * date, item, and warehouse or bin location. Each filter is checked as the user enters it. Open
 * pick lists are then reloaded from the server with the filters applied, and the chosen pick list
 * is claimed before the picking lines screen opens. Some filters live in private fields (due date,
 * pick list number, bin location) and the rest in shared AppLogic state (customer, item,
 * warehouse, selected pick list), so other screens see and change them. The Validating handlers
 * clear their filter first and set it again only after a successful lookup or parse. They return a
 * flag computed from the old and new values, mostly true when the filter changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using System.Windows.Forms;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// Over-rideable
    /// Consumes the screen
    /// </summary>
    public class PickingEvents : EventsBase
    {
        #region ATTRIBUTES
        /// <summary>
        /// Util.NULL_Date means no due-date filter. It is passed to the server unchanged when no
        /// date was entered.
        /// </summary>
        DateTime myDueDateFilter = Util.NULL_Date;
        /// <summary>
        /// A null value means no pick-list-number filter. OnReload_Pressed then sends int.MinValue
        /// in place of an AbsEntry.
        /// </summary>
        PickList myPickListNoFilter = null;
        /// <summary>
        /// Holds the pick lists from the last reload, in the same order given to FillDataRepeater.
        /// A repeater row index therefore matches a list index. It is null after a reload that
        /// returned nothing.
        /// </summary>
        List<PickList> myPickLists = null;
        /// <summary>
        /// Set only in streamlined picking mode, when the location text matches a bin location
        /// rather than a warehouse.
        /// </summary>
        BinLocation myBinLocation = null;
        #endregion ATTRIBUTES

        #region PROPERTIES
        /// <summary>
        /// Narrows the base screen to IPickingScreen. The explicit cast throws InvalidCastException
        /// if the base holds a screen of another type.
        /// </summary>
        protected IPickingScreen Screen
        {
            get
            {
                return (IPickingScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }
        #endregion

        /// <summary>
        /// Over-rideable
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsComingFromMainMenu()
        {
            // A pick list still selected in shared state is taken as a return to this screen
            // rather than a fresh entry. OnBack_Pressed clears it, so the next entry counts as
            // coming from the main menu.
            return AppLogic.SelectedPickList == null;
        }

        #region METHODS
        public override void OnActivate()
        {
            base.OnActivate();

            // Restores the customer text from shared state, which may have been set by the
            // business partner selection screen.
            if (AppLogic.Me.SelectedBusinessPartner == null)
                this.Screen.ClearCustomer();
            else
                this.Screen.SetCustomerText(this.SelectedBusinessPartnerText);

            if (AppLogic.ItemDocFilter == null)
                this.Screen.ClearItem();
            else
            {
                this.Screen.SetItemText(this.ItemDocFilterText);
                // Running validation again clears ItemDocFilter and looks the code up again, so
                // the shown text and the filter are refreshed together.
                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }

                    // Hands the screen's item clear, focus and set-text callbacks, plus
                    // OnValidating, to the base class.
                    this.ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText,
                        OnValidating);

           

            if (!IsComingFromMainMenu())
            {
                this.Screen.ClearPickListNo();
                // The AbsEntry is captured before the reload, because the reload replaces
                // myPickLists. The earlier selection can then be found again by its id.
                int lastDocEntry = AppLogic.SelectedPickList.AbsEntry;
                // false suppresses the "no result" message during this automatic reload.
                OnReload_Pressed(false);
                FocusOnCurrentPickList(lastDocEntry);
            }
            
            // Revalidates the shared warehouse code. In streamlined mode this first tries the code
            // as a bin location, then as a warehouse.
            OnTextWarehouse_Validating(AppLogic.SelectedWarehouse == null ? null :
                AppLogic.SelectedWarehouse.WarehouseCode);
            Screen.SetStreamLinedPickingEnabled(AppLogic.Configuration.StreamlinedPickingEnabled);
            // This runs after the validation above, so in streamlined mode the shared warehouse
            // and bin location are cleared only after they have been used to fill the location
            // field.
            if(AppLogic.Configuration.StreamlinedPickingEnabled)
            {
                AppLogic.SelectedWarehouse = null;
                AppLogic.PickListSelectedBinlocation = null;
            }
        }

        /// <summary>
        /// Wraps OnTextItem_Validating and drops its bool result, so it fits a callback that takes
        /// only the code.
        /// </summary>
        private void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        /// <summary>
        /// Uses a linear search by AbsEntry. If nothing matches, or no list is loaded, the repeater
        /// focus is left as it was.
        /// </summary>
        private void FocusOnCurrentPickList(int lastDocEntry)
        {
            if (myPickLists == null)
                return;
            for (int i = 0; i < myPickLists.Count; i++)
                if (myPickLists[i].AbsEntry == lastDocEntry)
                {
                    Screen.FocusDataRepeater(i);
                    break;
                }
        }

        public void OnReload_Pressed(bool buttonPressed)
        {
            AppLogic.Me.LogoutTimerReset();
            // Returns before the try, so the wait cursor is never set when the connection check
            // fails.
            if (!IsServerConnectionAlive())
                return;
            try
            {
                this.Screen.SetCursorToWait();
                // Missing filters are sent as int.MinValue, an empty string or Util.NULL_Date,
                // depending on the parameter type.
                int pickListNoFilter = this.myPickListNoFilter == null ? int.MinValue : this.myPickListNoFilter.AbsEntry;
                string customerCode = AppLogic.Me.SelectedBusinessPartner == null ? string.Empty :
                    AppLogic.Me.SelectedBusinessPartner.CardCode;
                DateTime dueDateFilter = myDueDateFilter;
                string itemCode = AppLogic.ItemDocFilter == null ? string.Empty :
                    AppLogic.ItemDocFilter.ItemCode;
                string warehouseCode = AppLogic.SelectedWarehouse == null ? string.Empty :
                                                AppLogic.SelectedWarehouse.WarehouseCode;
                string binLocCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode;

                using (var services = new LMSServices())
                {
                    var fieldsUDF = Screen.Customization_GetFieldValues();
                    // Fetches only the page currently shown on the screen; the total count covers
                    // every match.
                    PagingResult ret = services.Services.GetOpenPickLists(AppLogic.BLRequestCtx,
                                pickListNoFilter, customerCode, dueDateFilter, itemCode, warehouseCode, binLocCode,
                                AppLogic.Me.Employee.EmployeeID, fieldsUDF, AppLogic.Me.Employee.BranchId, Screen.CurrentPageNum);

                    // A null result is treated as zero matches and an empty repeater.
                    int totalResultCount = ret == null ? 0 : ret.TotalResultCount;
                    myPickLists = ret == null ? null : ret.PickLists;
                    Screen.FillDataRepeater(myPickLists);
                    // The "no result" message appears only for an explicit button press, not for
                    // reloads started by other handlers.
                    if (buttonPressed && (myPickLists == null || myPickLists.Count == 0))
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                    // Page count is the ceiling of total divided by page size. For example, 45
                    // results with 20 per page gives ceiling(2.25) = 3 pages, and 0 results gives
                    // 0 pages.
                    Screen.SetDataRepeaterTotalPages(
                        (int)Math.Ceiling((double)totalResultCount / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay),
                                  totalResultCount);
                }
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

        public void OnPick_Pressed()
        {
            AppLogic.Me.LogoutTimerReset();
            // Requires both a focused pick list and a non-empty loaded list before anything is
            // sent to the server.
            if (AppLogic.SelectedPickList == null || myPickLists == null || myPickLists.Count < 1)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectAPickList"));
                return;
            }
            if (!IsServerConnectionAlive())
                return;
            // A PickerEmpID of 0 or below, or the current employee's own id, continues without
            // asking. Any other picker needs the user's confirmation, and declining stops here.
            if (AppLogic.SelectedPickList.PickerEmpID > 0 &&
                AppLogic.SelectedPickList.PickerEmpID != AppLogic.Me.Employee.EmployeeID &&
                !AppLogic.ShowYesNoMessage(AppLogic.TranslateText("PickListAlreadyTakenContinue")))
                return;
            ProcessPicking();
        }
        
        private void ProcessPicking()
        {
            try
            {
                this.Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    // Asks the server to assign the pick list to this employee. A false result
                    // means it could not be taken.
                    bool success = services.Services.TakePickList(AppLogic.BLRequestCtx, AppLogic.SelectedPickList.AbsEntry,
                        AppLogic.Me.Employee.EmployeeID);
                    if (!success)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PickListIsPending"));
                        // Reloads with buttonPressed false so the list shows the current state
                        // without the "no result" message. The reload sets and resets the cursor
                        // itself before this method's finally runs.
                        OnReload_Pressed(false);
                    }
                    else
                        AppLogic.NewPickingLinesScreen();
                }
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

        public void OnBack_Pressed()
        {
            // Clears every shared filter and the selected pick list, so the next activation starts
            // empty and counts as coming from the main menu. The private due-date, number and bin
            // fields are not touched here.
            AppLogic.LogoutTimerDispose();
            AppLogic.SelectedPickList = null;
            AppLogic.PickListSelectedBinlocation = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            AppLogic.ItemDocFilter = null;
            this.Screen.CloseScreen();
        }

        public bool OnTextPickListNo_Validating(string pickListNoText)
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
                return false;

            PickList oldPickListNoFilter = myPickListNoFilter;
            // The filter is cleared before the lookup, so any failure below leaves no
            // pick-list-number filter.
            myPickListNoFilter = null;
            if (string.IsNullOrEmpty(pickListNoText))
            {
                Screen.ClearPickListNo();
                // An empty entry reports a change only when a filter existed before.
                return oldPickListNoFilter != null;
            }

            try
            {
                // Non-numeric text throws FormatException and shows the numeric message. Text too
                // large for an int throws OverflowException, which goes to the general handler.
                int code = int.Parse(pickListNoText);
                using (var services = new LMSServices())
                {
                    PickList pckList = services.Services.GetPickList(AppLogic.BLRequestCtx, code);
                    if (pckList == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PickListNoNotFound", pickListNoText));
                        this.Screen.FocusOnPickListNo();
                        return oldPickListNoFilter != null;
                    }
                    myPickListNoFilter = pckList;
                }
            }
            catch (System.FormatException)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            // Examples: old 12 and new 12 gives false; old 12 and a failed lookup gives true; with
            // no old filter the result is always true.
            if (oldPickListNoFilter != null)
                return myPickListNoFilter == null || oldPickListNoFilter.AbsEntry != myPickListNoFilter.AbsEntry;
            return true;
        }

        public void OnTextCustomer_CFLClick()
        {
            if (!IsServerConnectionAlive())
                return;
            // Opens the business partner picker. Its selection is read back from
            // AppLogic.Me.SelectedBusinessPartner when this screen activates again.
            AppLogic.NewBusinessPartnerSelectionScreen(false);
        }

        public bool OnTextCustomer_Validating(string customerCode)
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
                return false;

            BusinessPartner oldSelectedBusinessPartner = AppLogic.Me.SelectedBusinessPartner;
            // The customer is cleared first and stays null on every path except a found, active
            // customer.
            AppLogic.Me.SelectedBusinessPartner = null;
            if (string.IsNullOrEmpty(customerCode))
                return oldSelectedBusinessPartner != null;

            try
            {
                using (var services = new LMSServices())
                {
                    BusinessPartner bPartner = services.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
                    if (bPartner == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", customerCode));
                        this.Screen.FocusOnCustomer();
                        return oldSelectedBusinessPartner != null;
                    }
                    else if (bPartner.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", customerCode));
                        this.Screen.FocusOnCustomer();
                        // For an inactive customer the filter stays cleared. True is returned only
                        // when an earlier customer with a different code existed.
                        return oldSelectedBusinessPartner != null && oldSelectedBusinessPartner.CardCode != bPartner.CardCode;
                    }
                    else
                    {
                        // The field shows "code * name", the same form OnActivate restores through
                        // SelectedBusinessPartnerText.
                        this.Screen.SetCustomerText(bPartner.CardCode + " * " + bPartner.CardName);
                        AppLogic.Me.SelectedBusinessPartner = bPartner;
                    }
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            if (oldSelectedBusinessPartner != null)
                return AppLogic.Me.SelectedBusinessPartner == null ||
                    oldSelectedBusinessPartner.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode;
            return true;
        }

        public bool OnTextDueDate_Validating(string dueDateString)
        {
            AppLogic.Me.LogoutTimerReset();
            DateTime oldDueDateFilter = myDueDateFilter;
            // No server call is made here; the date is only parsed.
            myDueDateFilter = Util.NULL_Date;
            if (string.IsNullOrEmpty(dueDateString))
            {
                Screen.ClearDueDate();
                return oldDueDateFilter != Util.NULL_Date;
            }
            try
            {
                // On a parse failure the filter stays at Util.NULL_Date, and focus returns to the
                // due-date field.
                myDueDateFilter = GetExactDate(dueDateString);
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
                this.Screen.FocusOnDueDate();
            }
            // Returns true whenever no date was set before, even if this entry also failed.
            // Otherwise it returns true only when the parsed date differs.
            return (oldDueDateFilter == Util.NULL_Date || oldDueDateFilter != myDueDateFilter);
        }

        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
                return;
            // Opens the item picker. Its result arrives through AppLogic.ItemDocFilter, which
            // OnActivate revalidates.
            AppLogic.NewItemSelectionScreen(true);
        }

        public bool OnTextItem_Validating(string code)
        {
            AppLogic.Me.LogoutTimerReset();
            if (!IsServerConnectionAlive())
                return false;

            Item oldSelectedItem = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;
            if (string.IsNullOrEmpty(code))
                return oldSelectedItem != null;

            try
            {
                // The decoded barcode is stored in shared state before the lookup. A batch barcode
                // that carries no item codes is rejected.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode &&
                    !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return oldSelectedItem != null;
                }

                Item itm;
                // On failure the item filter stays null, and the return reports a change only if
                // an item was set before.
                if (GetItem(out itm, this.Screen.FocusOnItem, false, false, false))
                {
                    AppLogic.ItemDocFilter = itm;
                    this.Screen.SetItemText(itm.ItemCode + " * " + itm.ItemName);
                }
                else
                    return oldSelectedItem != null;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            // When an item existed before, true requires a new, different item. Losing the filter
            // through an exception yields false.
            if (oldSelectedItem != null)
                return (AppLogic.ItemDocFilter != null && oldSelectedItem.ItemCode != AppLogic.ItemDocFilter.ItemCode);
            return true;
        }

        public void OnTextWarehouse_CFL_Click()
        {
            AppLogic.Me.LogoutTimerReset();
            OpenWarehouseSelection(false, false);
        }

        /// <summary>
        /// If ST is not enabled then only a whm code or a whm name is allowed
        /// </summary>
        /// <param name="locationText"></param>
        /// <returns></returns>
        public bool OnTextWarehouse_Validating(string locationText)
        {
            Warehouse oldWarehouse = AppLogic.SelectedWarehouse;
            // Without streamlined picking, only a warehouse code or name is accepted. This branch
            // does not check the server connection first.
            if (!AppLogic.Configuration.StreamlinedPickingEnabled)
            {

                AppLogic.Me.LogoutTimerReset();
                AppLogic.SelectedWarehouse = null;
                Screen.ClearWarehouse();
                if (string.IsNullOrEmpty(locationText))
                    return oldWarehouse != null;

                Warehouse whm = GetWarehouse(locationText);
                if (whm == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", locationText));
                    return oldWarehouse != null;
                }
                AppLogic.SelectedWarehouse = whm;
                Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
                return (oldWarehouse == null || oldWarehouse.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode);
            }
            else
            {
                // Streamlined mode resets both the bin location and the warehouse filter before
                // looking up the text.
                myBinLocation = null;
                AppLogic.SelectedWarehouse = null;
                if (string.IsNullOrEmpty(locationText))
                {

                    Screen.ClearWarehouse();
                    return oldWarehouse != null;
                }
                try
                {
                    // The text is tried as a bin location first and as a warehouse only when no
                    // bin matches.
                    BinLocation binLoc = GetBinLocation(locationText);


                    // check if user enters whm
                    if (binLoc == null)
                    {
                        Warehouse whm = GetWarehouse(locationText);
                        if (whm == null)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", locationText));
                            return oldWarehouse != null;
                        }
                        AppLogic.SelectedWarehouse = whm;
                        Screen.SetWarehouseText(whm.WarehouseCode);
                        return (oldWarehouse == null || oldWarehouse.WarehouseCode != whm.WarehouseCode);
                    }
                    myBinLocation = binLoc;
                    // Shows "code * description", or just the code when the description is empty.
                    Screen.SetWarehouseText(myBinLocation.BinLocationCode + (!string.IsNullOrEmpty(binLoc.Description) ?
                        " * " + binLoc.Description : string.Empty));
                    BinLocation oldbinLoc = AppLogic.PickListSelectedBinlocation;
                    AppLogic.PickListSelectedBinlocation = binLoc;
                    // binLoc is non-null at this point, so the result is true when no shared bin
                    // location was set before or its code differs.
                    return (oldbinLoc == null && AppLogic.PickListSelectedBinlocation != null) ||
                        (oldbinLoc != null && AppLogic.PickListSelectedBinlocation == null) ||
                        (oldbinLoc != null && AppLogic.PickListSelectedBinlocation != null &&
                        oldbinLoc.BinLocationCode != AppLogic.PickListSelectedBinlocation.BinLocationCode);
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                }
                // An exception during either lookup reports no change, and both location filters
                // are left cleared.
                return false;
            }

        }
        public void OnFocused_Changed(PickList pickList)
        {
            AppLogic.Me.LogoutTimerReset();
            // The focused row becomes the shared selection that OnPick_Pressed checks and
            // ProcessPicking claims.
            AppLogic.SelectedPickList = pickList;
        }
        #endregion METHODS
    }
}
