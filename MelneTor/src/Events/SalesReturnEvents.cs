/*
 * Drives a sales-return screen that lists either open deliveries or open sales return requests,
 * depending on the return type fixed at construction. The list can be filtered by document number,
 * customer, due date and item. The filter validators keep the document number and due date in
 * private fields, keep the customer and item in shared AppLogic state, and return whether the
 * filter changed so the caller can decide to reload. OnReload_Pressed fetches one page of matches
 * into the data repeater, and focus changes record the selected delivery, which Return, Post and
 * the post button then read. OnActivate restores the filters and, when a delivery is still
 * selected, reloads the list and refocuses that delivery; a successful post calls OnActivate
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler behind ISalesReturnScreen; the same class serves both return modes, switching
    /// service calls, lookups and messages on SalesReturnType.
    /// </summary>
    public class SalesReturnEvents : EventsBase
    {
        /// <summary>
        /// Set once in the constructor; ByRequest selects the request-based calls, and every other
        /// value falls through to the delivery-based ones.
        /// </summary>
        public SalesReturnType SalesReturnType { get; private set; }
        /// <summary>
        /// Current page of rows exactly as passed to FillDataRepeater, so an index into this list
        /// is also a row index in the repeater; null when the search returned no result object.
        /// </summary>
        private List<Delivery> myDeliveries;

        /// <summary>
        /// The base screen must implement ISalesReturnScreen, otherwise the cast throws
        /// InvalidCastException on every access.
        /// </summary>
        protected ISalesReturnScreen Screen { get { return (ISalesReturnScreen) base.Screen; } set { base.Screen = value; } }

        #region private data members filled by user
        /// <summary>
        /// int.MinValue means no document-number filter and is passed to the search unchanged.
        /// </summary>
        private int myDocNumber = int.MinValue;
        /// <summary>
        /// Util.NULL_Date means no due-date filter.
        /// </summary>
        private DateTime myDueDate = Util.NULL_Date;
        #endregion

        #region Constructor

        public SalesReturnEvents(SalesReturnType salesReturnType)
        {
            SalesReturnType = salesReturnType;
        }

        #endregion Constructor

        #region ScreenId

        /// <summary>
        /// Any value other than ByRequest, including an undefined enum value, maps to the
        /// delivery-based screen id through the default branch.
        /// </summary>
        public static string ScreenId(SalesReturnType salesReturnType)
        {
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    return "SalesReturnByRequestScreen";
                case SalesReturnType.BasedOnDelivery:
                default:
                    return "SalesReturnScreen";
            }
        }

        #endregion ScreenId


        #region OnActivate

        /// <summary>
        /// The post button is set from the selection that existed before any reload, so it reflects
        /// the delivery chosen on the screen being returned from.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // initialize post button visibility
            SetPostButtonVisibility();

            // initialize filter by customer
            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearCustomer();
            }
            else
            {
                Screen.SetCustomerText(SelectedBusinessPartnerText);
            }


            // initialize filter by item
            if (AppLogic.ItemDocFilter == null)
            {
                Screen.ClearItem();
            }
            else
            {
                // The stored item filter is validated again, which clears AppLogic.ItemDocFilter
                // and looks the code up afresh; the bool result is ignored.
                Screen.SetItemText(ItemDocFilterText);
                OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
            }
            // Hands the base class the screen's item callbacks plus OnValidating, whose void
            // signature fits where OnTextItem_Validating's bool result does not.
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnValidating);

            // lastDocEntry has to be read before OnReload_Pressed, because the reload sets
            // SelectedDelivery to null; afterwards only the saved DocEntry can locate the row
            // again.
            if (!IsComingFromMainMenu())
            {
                // remember selected delivery doc. entry
                int lastDocEntry = AppLogic.Me.SelectedDelivery.DocEntry;

                // load deliveries
                OnReload_Pressed(false);

                // show last selected delivery in data repeater
                FocusOnCurrentDelivery(lastDocEntry);
            }
            else
            {
                // reset default values for data repeater filter
                myDocNumber = int.MinValue;
                // Only the document number and due date filters are reset here; the customer and
                // item filters live in AppLogic and survive until OnCancel_Pressed clears them.
                myDueDate = Util.NULL_Date;
            }
        }

        /// <summary>
        /// Adapter that discards the bool "filter changed" result so it fits a void callback.
        /// </summary>
        private void OnValidating(string code)
        {
            OnTextItem_Validating(code);
        }

        /// <summary>
        /// Linear search over the current page; if the delivery is not on this page or the list is
        /// null, nothing is focused and the selection stays empty after the reload.
        /// </summary>
        private void FocusOnCurrentDelivery(int lastDocEntry)
        {
            if (myDeliveries == null)
            {
                return;
            }
            for (int i = 0; i < myDeliveries.Count; i++)
            {
                // find last selected delivery in delivery list
                if (myDeliveries[i].DocEntry == lastDocEntry)
                {
                    // focus on last selected delivery
                    Screen.FocusDataRepeater(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Virtual so that derived screens can decide differently whether the screen was entered
        /// fresh.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return AppLogic.Me.SelectedDelivery == null;
        }

        #endregion OnActivate


        #region Data Events

        /// <summary>
        /// buttonPressed only controls whether an empty result is reported to the user; reloads
        /// made from OnActivate pass false and stay silent.
        /// </summary>
        public virtual void OnReload_Pressed(bool buttonPressed)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Clearing the selection before querying means no delivery is selected until the
            // repeater reports a focused row through OnFocused_Changed.
            AppLogic.Me.SelectedDelivery = null;

            try
            {
                Screen.SetCursorToWait();
                // An empty customer or item code tells the search to apply no such filter.
                String customerCode = AppLogic.Me.SelectedBusinessPartner == null ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode;
                string itemCode = AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode;
                using (var lmsServices = new LMSServices())
                {
                    PagingResult deliverySearchResult;
                    // Both branches fill the same PagingResult, and request rows are read from its
                    // Deliveries list just like delivery rows.
                    switch (SalesReturnType)
                    {
                        case SalesReturnType.ByRequest:
                            deliverySearchResult = lmsServices.Services.GetOpenSalesReturnRequests(
                                AppLogic.BLRequestCtx,
                                myDocNumber,
                                customerCode,
                                myDueDate,
                                itemCode,
                                true,
                                AppLogic.Me.Employee.EmployeeID,
                                AppLogic.Me.Employee.BranchId,
                                Screen.CurrentPageNum);
                            break;
                        case SalesReturnType.BasedOnDelivery:
                        default:
                            deliverySearchResult = lmsServices.Services.GetOpenDeliveries(
                                AppLogic.BLRequestCtx,
                                myDocNumber,
                                customerCode,
                                myDueDate,
                                itemCode,
                                true,
                                AppLogic.Me.Employee.EmployeeID,
                                AppLogic.Me.Employee.BranchId,
                                Screen.CurrentPageNum);
                            break;
                    }
                    // A null search result is treated as zero rows and a null list.
                    int totalResultCount = deliverySearchResult == null ? 0 : deliverySearchResult.TotalResultCount;
                    myDeliveries = deliverySearchResult == null ? null : deliverySearchResult.Deliveries;
                    Screen.FillDataRepeater(myDeliveries);
                    if (buttonPressed)
                    {
                        // show message to user
                        if (myDeliveries == null || myDeliveries.Count == 0)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                    }
                    // Page count is the ceiling of total over MaxNumberOfDocumentsToDisplay; for
                    // example 45 results at 20 per page gives 2.25, formatted as "3" and parsed to
                    // 3, while 0 results gives 0 pages.
                    Screen.SetDataRepeaterTotalPages(Int32.Parse(Math.Ceiling((double)(totalResultCount) / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay).ToString("0")), totalResultCount);
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // Runs on success, on a handled exception and on early exit, so the wait cursor is
                // always reset.
                TrySetCursorToDefault();
            }

        }

        /// <summary>
        /// Opens the lines screen in the same return mode; it needs a delivery selected in the
        /// repeater first.
        /// </summary>
        public void OnReturn_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedDelivery == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectADelivery"));
            }
            else
            {
                AppLogic.NewSalesReturnLinesScreen(SalesReturnType);
            }
        }

        public virtual void OnPost_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedDelivery == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectADelivery"));
            }
            else
            {
                try
                {
                    Screen.SetCursorToWait();
                    using (var lmsServices = new LMSServices())
                    {
                        // A delivery with no lines prepared for return is rejected before any
                        // posting call; the return inside try still runs the finally that resets
                        // the cursor.
                        if (AppLogic.Me.SelectedDelivery.PreparedForReturnLineCount == 0)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
                            return;
                        }
                        // The head code is looked up by the selected DocEntry, with the document
                        // type matching the mode; an empty result means no return transactions
                        // exist for that document.
                        string headCodeForSalesReturn = lmsServices.Services.GetHeadCodeForSalesReturn(
                            AppLogic.BLRequestCtx,
                            SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery,
                            AppLogic.Me.SelectedDelivery.DocEntry);
                        if (string.IsNullOrEmpty(headCodeForSalesReturn))
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForDelivery"));
                            return;
                        }
                        // Values of the screen's customized fields are sent along with the post.
                        Dictionary<string, object> customizedFieldValues = Screen.Customization_GetFieldValues();

                        // Posts exactly one head code and returns the keys of the sales returns
                        // created; null is reported as no prepared or pending rows.
                        List<int> salesReturnKeyList = lmsServices.Services.PostSalesReturn(
                            AppLogic.BLRequestCtx,
                            new List<string> { headCodeForSalesReturn },
                            AppLogic.Me.Employee.EmployeeID,
                            customizedFieldValues,
                            AppLogic.Me.Employee.BranchId);
                        if (salesReturnKeyList == null)
                        {
                            AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForDelivery"));
                            return;
                        }
                        string message = AppLogic.TranslateText("SuccessfullyPostedSalesReturns") + ": ";
                        foreach (var salesReturnKeyValuePair in salesReturnKeyList)
                        {
                            // Each key is turned into a document number by a separate service
                            // call, so the message costs one round trip per created return.
                            string documentNumber = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, salesReturnKeyValuePair, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));
                            message += documentNumber + ", ";
                        }
                        // Removes the trailing ", " after the last number; e.g. "Posted: 101, 102,
                        // " becomes "Posted: 101, 102", and with an empty key list the ": " itself
                        // is cut off.
                        if (message.Length > 1)
                        {
                            message = message.Substring(0, message.Length - 2);
                        }
                        // SelectedDelivery is still set at this point, so the OnActivate that
                        // follows takes the reload path and refocuses the posted delivery with
                        // refreshed counts.
                        AppLogic.ShowInformationMessage(message);
                        // if post succesful, reload data and current screen
                        OnActivate();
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
        }

        /// <summary>
        /// Clears all shared selection and filter state before closing so the next opening starts
        /// unfiltered; the private doc-number and due-date fields are reset when OnActivate runs
        /// with no delivery selected.
        /// </summary>
        public void OnCancel_Pressed()
        {
            AppLogic.Me.SelectedDelivery = null;
            AppLogic.SelectedDeliveryLine = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            AppLogic.ItemDocFilter = null;
            Screen.CloseScreen();
        }

        #endregion Data Events


        #region Filter Events

        /// <returns>true: filter changed</returns>
        public bool OnTextDeliveryDocNumber_Validating(string docNumberText)
        {
            // The stored number is cleared up front, so a failed lookup or parse leaves no
            // document-number filter; the result compares the old value with whatever ends up
            // stored, e.g. old 500 and input "abc" gives true.
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            bool result;
            int saveDocNumber = myDocNumber;
            myDocNumber = int.MinValue;
            if (string.IsNullOrEmpty(docNumberText))
            {
                Screen.ClearDocNumber(); // textbox as empty
                // Clearing the field counts as a change only if a number was set before.
                result = saveDocNumber != int.MinValue;
            }
            else
            {
                try
                {
                    // validate sales return request/delivery document number
                    int docNumber = int.Parse(docNumberText);
                    using (var lmsServices = new LMSServices())
                    {
                        // The number is checked against the branch's requests or deliveries
                        // according to the mode, and is kept only if a document is found.
                        Delivery delivery = SalesReturnType == SalesReturnType.ByRequest ? lmsServices.Services.GetSalesReturnRequest(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId) :
                            lmsServices.Services.GetDelivery(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
                        if (delivery == null)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText(SalesReturnType == SalesReturnType.ByRequest ? "RequestNumberNotFound" : "DeliveryNotFound", docNumberText));
                            Screen.FocusOnDocNumber();
                            result = saveDocNumber != int.MinValue;
                        }
                        else
                        {
                            myDocNumber = docNumber;
                            result = saveDocNumber != myDocNumber;
                        }
                    }
                }
                catch (FormatException)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                    result = saveDocNumber != myDocNumber;
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                    result = saveDocNumber != myDocNumber;
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the business partner selection screen; the picked partner reaches this screen
        /// through AppLogic.Me.SelectedBusinessPartner.
        /// </summary>
        public void OnTextCustomer_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewBusinessPartnerSelectionScreen(false);
        }

        /// <returns>true: filter changed</returns>
        public bool OnTextCustomer_Validating(string customerCode)
        {
            // The selected partner is cleared first, so every failure path leaves no customer
            // filter.
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            var saveBp = AppLogic.Me.SelectedBusinessPartner;
            AppLogic.Me.SelectedBusinessPartner = null;
            if (string.IsNullOrEmpty(customerCode))
            {
                return saveBp != null;
            }
            try
            {
                using (var lmsServices = new LMSServices())
                {
                    BusinessPartner businessPartner = lmsServices.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
                    if (businessPartner == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", customerCode));
                        Screen.FocusOnCustomer();
                        return saveBp != null;
                    }
                    if (businessPartner.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", customerCode));
                        Screen.FocusOnCustomer();
                        // An inactive customer is refused, and the result is true only when a
                        // different customer was selected before.
                        return saveBp != null && saveBp.CardCode != businessPartner.CardCode;
                    }
                    // The display text joins code and name with " * ", the same format used for
                    // the item field.
                    Screen.SetCustomerText(businessPartner.CardCode + " * " + businessPartner.CardName);
                    AppLogic.Me.SelectedBusinessPartner = businessPartner;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            // If an exception was handled above, SelectedBusinessPartner is still null here. With
            // a prior customer, that cleared filter counts as a change.
            return saveBp == null || AppLogic.Me.SelectedBusinessPartner == null || saveBp.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode;
        }

        /// <returns>true: filter changed</returns>
        public bool OnTextDueDate_Validating(string dueDateString)
        {
            // Unlike the other validators this one makes no server call, so it does not check the
            // connection.
            DateTime saveDueDate = myDueDate;
            myDueDate = Util.NULL_Date;
            if (string.IsNullOrEmpty(dueDateString))
            {
                return saveDueDate != Util.NULL_Date;
            }
            try
            {
                // Any exception from GetExactDate is treated as an invalid date and leaves the
                // filter cleared.
                myDueDate = GetExactDate(dueDateString);
            }
            catch (Exception)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
                Screen.FocusOnDueDate();
            }
            // Returns true whenever no date was set before, even if parsing failed, and otherwise
            // true only when the stored date differs from the old one.
            return saveDueDate == Util.NULL_Date || saveDueDate != myDueDate;
        }

        public void OnTextItem_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Opens the item selection screen; the chosen item reaches this screen through
            // AppLogic.ItemDocFilter.
            AppLogic.NewItemSelectionScreen(true);
        }

        /// <summary>
        /// Same pattern as the customer validator: it saves the old filter, clears it, then sets it
        /// only once the code resolves to an item.
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            Item saveDocFilter = AppLogic.ItemDocFilter;
            AppLogic.ItemDocFilter = null;
            if (string.IsNullOrEmpty(code))
            {
                return saveDocFilter != null;
            }

            try
            {
                // The decoded barcode is kept on shared AppLogic state before GetItem runs,
                // replacing any earlier decode.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // A batch barcode that carries no item code cannot identify an item, so it is
                // rejected and the filter stays cleared.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                    return saveDocFilter != null;
                }
                Item docFilter;
                // GetItem receives the screen's focus callback, and its failure leaves the item
                // filter cleared.
                if (GetItem(out docFilter, Screen.FocusOnItem, false, false, false))
                {
                    AppLogic.ItemDocFilter = docFilter;
                    Screen.SetItemText(docFilter.ItemCode + " * " + docFilter.ItemName);
                }
                else
                {
                    return saveDocFilter != null;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            // Reports a change when no item was set before, or when the new item's code differs;
            // an exception after a prior item returns false although the filter was cleared.
            return saveDocFilter == null || (AppLogic.ItemDocFilter != null && saveDocFilter.ItemCode != AppLogic.ItemDocFilter.ItemCode);
        }

        #endregion Filter Events


        #region DataRepeater Events

        /// <summary>
        /// The repeater reports each focus change here, and that makes it the only place in this
        /// class where a non-null delivery is selected.
        /// </summary>
        public virtual void OnFocused_Changed(Delivery delivery)
        {
            AppLogic.Me.SelectedDelivery = delivery;
            SetPostButtonVisibility();
        }

        #endregion DataRepeater Events


        #region private methods

        /// <summary>
        /// The post button is shown only when a delivery is selected and at least one of its lines
        /// is prepared for return, the same condition OnPost_Pressed checks.
        /// </summary>
        private void SetPostButtonVisibility()
        {
            if (AppLogic.Me.SelectedDelivery != null && AppLogic.Me.SelectedDelivery.PreparedForReturnLineCount > 0)
            {
                Screen.ShowPostButton();
            }
            else
            {
                Screen.HidePostButton();
            }
        }

        #endregion private methods

    }
}
