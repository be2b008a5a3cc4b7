/*
 * Drives a screen that lists sales orders converted from mobile transactions and lets the user
 * choose a customer, start a new order, resume a focused one or post it. State is shared through
 * AppLogic: OnFocused_Changed stores the focused order and its head code, and the resume and post
 * handlers read them. The static LastSOHeadCode carries a just-posted order's head code into the
 * next activation, so the list can be reloaded and refocused. Most handlers return early when
 * IsServerConnectionAlive reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using BLServicesBaseInterfaces;

namespace MelneTor.Events
{
    public class CreateSOWithBatchEvents : EventsBase
    {
        #region Public fields
        /// <summary>
        /// Static, so it outlives any single instance; a successful post sets it, and OnActivate
        /// reads it and then clears it.
        /// </summary>
        public static string LastSOHeadCode { get; set; }
        #endregion

        #region Private fields
        /// <summary>
        /// Filled by OnReload_Pressed and narrowed to the selected customer when there is one. Its
        /// order matches the repeater rows, so FocusOnCurrentSalesOrder uses a list index as a
        /// repeater index. Null before the first reload or when the service returns null.
        /// </summary>
        List<SalesOrder> mySalesOrders;
        #endregion

        #region Protected fields
        /// <summary>
        /// Hides the base Screen with the interface this class needs; the getter casts, so a base
        /// screen of another type throws InvalidCastException.
        /// </summary>
        protected new ICreateSOWithBatchScreen Screen
        {
            get { return (ICreateSOWithBatchScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion
        #region Overriden methods
        public override void OnActivate()
        {
            base.OnActivate();
            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearCustomer();
            }
            else
            {
                Screen.SetCustomerText(this.SelectedBusinessPartnerText);
            }

            // Reloads only when an order is selected or a post left a head code behind; a
            // main-menu entry with nothing pending skips the reload.
            if (!IsComingFromMainMenu() || !string.IsNullOrEmpty(LastSOHeadCode))
            {
                // The head code is captured before reloading, and the selected order's code wins
                // over the posted one. Example: a selected order with an empty HeadCode and
                // LastSOHeadCode "A" gives "A".
                string lastSOHeadCode = AppLogic.Me.SelectedSalesOrder != null && !string.IsNullOrEmpty(AppLogic.Me.SelectedSalesOrder.HeadCode) ?
                   AppLogic.Me.SelectedSalesOrder.HeadCode : LastSOHeadCode;

                this.OnReload_Pressed();
                FocusOnCurrentSalesOrder(lastSOHeadCode);
            }
            // Cleared on every activation, so a posted head code refocuses the list only once.
            LastSOHeadCode = null;
        }
        #endregion

        #region Public methods

        public void OnReload_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices serviceClient = new LMSServices())
                {
                    // The service returns orders for all customers; the filter below keeps only
                    // those whose CardCode matches the selected business partner.
                    mySalesOrders = serviceClient.Services.GetMobileTransactionsConvertedToSalesOrders(AppLogic.BLRequestCtx);

                    if (AppLogic.Me.SelectedBusinessPartner != null && mySalesOrders != null)
                    {
                        mySalesOrders = mySalesOrders.Where(so => so.CardCode == AppLogic.Me.SelectedBusinessPartner.CardCode).ToList();
                    }
                    Screen.FillDataRepeater(mySalesOrders);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Restores the cursor whether the fetch succeeds or throws.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Virtual so a subclass can change the test; here any activation with no selected order
        /// counts as coming from the main menu.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return AppLogic.Me.SelectedSalesOrder == null;
        }

        void FocusOnCurrentSalesOrder(string lastHeadCode)
        {
            if (mySalesOrders == null)
            {
                return;
            }

            // Linear search; the first order whose HeadCode equals the given code gets focus, and
            // no match leaves the repeater focus unchanged.
            for (int i = 0; i < mySalesOrders.Count; i++)
            {
                if (mySalesOrders[i].HeadCode == lastHeadCode)
                {
                    Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }

        public void OnResume_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Resume needs an order that was focused in the list or created by OnNew_Pressed.
            if (AppLogic.Me.SelectedSalesOrder == null)
            {
                return;
            }

            AppLogic.NewCreateSOLinesWithBatchScreen();
        }

        public void OnNew_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Re-validates the typed customer text; on success validation also sets
            // SelectedBusinessPartner, which the next check reads.
            if (!OnTextCustomer_Validating(Screen.GetCustomerText()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Customer"));
                return;
            }

            if (AppLogic.Me.SelectedBusinessPartner != null)
            {
                // A new order has no head code yet; clearing it makes a later post read an empty
                // code rather than the previously focused order's.
                AppLogic.CurrentCreateSOTransactionHeadCode = null;
                AppLogic.Me.SelectedSalesOrder = new SalesOrder() { CardCode = AppLogic.Me.SelectedBusinessPartner.CardCode, CardName = AppLogic.Me.SelectedBusinessPartner.CardName };
                AppLogic.NewCreateSOLinesWithBatchScreen();
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectACustomer"));
            }
        }

        public void OnBack_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            // Clears the shared selections so screens opened later start without this screen's
            // customer, order or bin stock.
            AppLogic.SelectedBinLocationStock = null;
            AppLogic.Me.SelectedSalesOrder = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            Screen.CloseScreen();
        }

        public void OnTextCustomer_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewBusinessPartnerSelectionScreen(false);
        }

        public bool OnTextCustomer_Validating(string customerCode)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            // Cleared up front, so every failing path below leaves no customer selected.
            AppLogic.Me.SelectedBusinessPartner = null;

            if (String.IsNullOrEmpty(customerCode))
            {
                return false;
            }

            try
            {
                using (LMSServices serviceClient = new LMSServices())
                {
                    BusinessPartner customer = serviceClient.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
                    if (customer == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", customerCode));
                        Screen.FocusOnCustomer();
                        return false;
                    }

                    if (customer.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", customerCode));
                        Screen.FocusOnCustomer();
                        return false;
                    }

                    Screen.SetCustomerText(customer.CardCode + " * " + customer.CardName);
                    AppLogic.Me.SelectedBusinessPartner = customer;

                    return true;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Receives the newly focused row, or null when none. It stores the row in the shared state
        /// that OnResume_Pressed and OnButtonPost_Clicked read, and shows or hides their buttons.
        /// </summary>
        public void OnFocused_Changed(SalesOrder salesOrder)
        {
            if (salesOrder != null)
            {
                AppLogic.Me.SelectedSalesOrder = salesOrder;
                AppLogic.CurrentCreateSOTransactionHeadCode = salesOrder.HeadCode;
                Screen.ShowResumeButton();
                Screen.ShowPostButton();
            }
            else
            {
                Screen.HideResumeButton();
                Screen.HidePostButton();
            }
        }

        public void OnButtonPost_Clicked()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices serviceClient = new LMSServices())
                {
                    // Set by OnFocused_Changed; it is empty after OnNew_Pressed or after a
                    // previous post.
                    string salesOrderHeadCode = AppLogic.CurrentCreateSOTransactionHeadCode;

                    if (string.IsNullOrEmpty(salesOrderHeadCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectASalesOrderToPost"));
                        // This return is inside the try, so the finally still restores the cursor.
                        return;
                    }

                    Dictionary<string, object> customFieldsValues = Screen.Customization_GetFieldValues();

                    // Posts a one-element list of head codes; a null result is treated as failure,
                    // otherwise each returned ID is turned into a document number.
                    List<int> salesOrdersID = serviceClient.Services.PostSalesOrders(AppLogic.BLRequestCtx, new List<string> { salesOrderHeadCode }, AppLogic.Me.Employee.EmployeeID, customFieldsValues, AppLogic.Me.Employee.BranchId);

                    if (salesOrdersID == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotPostSalesOrder"));
                    }
                    else
                    {                        
                        // Builds "prefix: n1, n2, " and then drops the last two characters. For
                        // example, numbers 10 and 11 give "prefix: 10, 11". With an empty ID list
                        // the trim removes the ": " instead, leaving only the prefix.
                        string postedSalesOrdersNumbers = AppLogic.TranslateText("SuccessfullyPostedSalesOrders") + ": ";
                        foreach (int salesOrderID in salesOrdersID)
                        {
                            string docNumber = serviceClient.Services.GetDocNumber(AppLogic.BLRequestCtx, salesOrderID, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder));
                            postedSalesOrdersNumbers = postedSalesOrdersNumbers + docNumber + ", ";
                        }
                        if (postedSalesOrdersNumbers.Length > 1)
                        {
                            postedSalesOrdersNumbers = postedSalesOrdersNumbers.Substring(0, postedSalesOrdersNumbers.Length - 2);
                        }

                        AppLogic.ShowInformationMessage(postedSalesOrdersNumbers);

                        // Saved before the selection is cleared, so the next activation can reload
                        // the list and refocus this order.
                        LastSOHeadCode = AppLogic.Me.SelectedSalesOrder.HeadCode;
                        AppLogic.Me.SelectedSalesOrder = null;
                        AppLogic.SelectedBinLocationStock = null;
                        AppLogic.CurrentCreateSOTransactionHeadCode = null;

                        this.OnReload_Pressed();
                    }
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

        #endregion
    }
}
