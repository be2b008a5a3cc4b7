/*
 * Runs the screen that lists a user's delivery transactions and lets them pick a customer, start a
 * new delivery, resume a focused one or post it. OnReload_Pressed fills the shared myDeliveries
 * list, filtered to the selected business partner, and FocusOnCurrentDelivery searches that list
 * by head code. Selection state lives on AppLogic: OnFocused_Changed sets the selected delivery
 * and current head code, which resume and post then read. After a successful post, the static
 * LastDeliveryHeadCode carries the posted head code into the next OnActivate, which reloads,
 * refocuses and then clears it.
 */
#region Usings

using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace MelneTor.Events
{
    public class CreateDeliveryEvents : EventsBase
    {
        #region Properties

        protected ICreateDeliveryScreen Screen
        {
            get => (ICreateDeliveryScreen)base.Screen;
            set => base.Screen = value;
        }

        /// <summary>
        /// Set only after a successful post, read by the next OnActivate to decide whether to
        /// reload and what to refocus, and reset to null at the end of that activation.
        /// </summary>
        public static string LastDeliveryHeadCode { get; set; }

        #endregion

        public override void OnActivate()
        {
            base.OnActivate();

            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearCustomer();
            }
            else
            {
                Screen.SetCustomerText(SelectedBusinessPartnerText);
            }

            // Reload happens when a delivery is still selected (not coming from the main menu) or
            // a post left a head code behind; a plain entry from the main menu skips it.
            if (!IsComingFromMainMenu() || !string.IsNullOrEmpty(LastDeliveryHeadCode))
            {
                // The head code is taken before OnReload_Pressed replaces myDeliveries, preferring
                // the selected delivery's head code and falling back to the one saved by a post.
                string lastHeadCode =
                    AppLogic.Me.SelectedDelivery != null && !string.IsNullOrEmpty(
                        ((DeliveryBase)AppLogic.Me.SelectedDelivery).HeadCode)
                        ? ((DeliveryBase)AppLogic.Me.SelectedDelivery).HeadCode
                        : LastDeliveryHeadCode;
                OnReload_Pressed();
                FocusOnCurrentDelivery(lastHeadCode);
            }

            // Cleared unconditionally so a later activation does not refocus a delivery from an
            // earlier post.
            LastDeliveryHeadCode = null;
        }

        public void OnReload_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (var s = new LMSServices())
                {
                    myDeliveries = s.Services.GetMobileTransactionsConvertedToDeliveries(AppLogic.BLRequestCtx);

                    // With a customer chosen, only deliveries whose CardCode matches are kept;
                    // with none chosen, every returned delivery is shown.
                    if (AppLogic.Me.SelectedBusinessPartner != null && myDeliveries != null)
                    {
                        myDeliveries = myDeliveries.Where(delivery =>
                            ((DeliveryBase)delivery).CardCode == AppLogic.Me.SelectedBusinessPartner.CardCode
                        ).ToList();
                    }

                    // The filtered list stays in myDeliveries, so repeater index i matches
                    // myDeliveries[i] when FocusOnCurrentDelivery searches by position.
                    Screen.FillDataRepeater(myDeliveries);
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
        /// A null selected delivery is treated as arriving from the main menu; the method is
        /// virtual so a subclass can change this test.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return AppLogic.Me.SelectedDelivery == null;
        }

        /// <summary>
        /// Focuses the first row whose head code equals lastHeadCode; with no match, or a null
        /// list, focus is left unchanged.
        /// </summary>
        private void FocusOnCurrentDelivery(string lastHeadCode)
        {
            if (myDeliveries == null)
            {
                return;
            }

            for (int i = 0; i < myDeliveries.Count; ++i)
            {
                if (((DeliveryBase)myDeliveries[i]).HeadCode == lastHeadCode)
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

            if (AppLogic.Me.SelectedDelivery == null)
            {
                return;
            }

            AppLogic.NewCreateDeliveryLinesScreen();
        }

        public void OnNew_Pressed()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            // Validation re-reads the typed customer text and sets
            // AppLogic.Me.SelectedBusinessPartner on success, so the null check below sees the
            // freshly validated customer.
            if (!OnTextCustomer_Validating(Screen.GetCustomerText()))
            {
                AppLogic.ShowErrorMessage(
                    AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Customer"));
                return;
            }

            if (AppLogic.Me.SelectedBusinessPartner != null)
            {
                // Clearing the current head code and seeding SelectedDelivery with only the
                // customer's CardCode and CardName gives the lines screen a delivery with no head
                // code yet.
                AppLogic.CurrentCreateDeliveryTransactionHeadCode = null;
                AppLogic.Me.SelectedDelivery = new Delivery
                {
                    CardCode = AppLogic.Me.SelectedBusinessPartner.CardCode,
                    CardName = AppLogic.Me.SelectedBusinessPartner.CardName,
                };
                AppLogic.NewCreateDeliveryLinesScreen();
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectACustomer"));
            }
        }

        /// <summary>
        /// Resets the delivery line, delivery and customer selections before closing, so the next
        /// activation starts with no customer and counts as coming from the main menu.
        /// </summary>
        public void OnBack_Pressed()
        {
            AppLogic.SelectedDeliveryLine = null;
            AppLogic.Me.SelectedDelivery = null;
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

        /// <summary>
        /// Starts by clearing the selected business partner, so any failure path (empty text,
        /// unknown or inactive customer, exception) leaves no customer selected; only success
        /// stores the looked-up customer and rewrites the field as "code * name".
        /// </summary>
        public bool OnTextCustomer_Validating(string customerCode)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            AppLogic.Me.SelectedBusinessPartner = null;

            if (string.IsNullOrEmpty(customerCode))
            {
                return false;
            }

            try
            {
                using (var s = new LMSServices())
                {
                    BusinessPartner customer = s.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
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
        /// Focusing a row records both the delivery and its head code, and the post button reads
        /// that head code; a null focus only hides the resume and post buttons and keeps the
        /// earlier selection.
        /// </summary>
        public void OnFocused_Changed(Delivery delivery)
        {
            if (delivery != null)
            {
                AppLogic.Me.SelectedDelivery = delivery;
                AppLogic.CurrentCreateDeliveryTransactionHeadCode = delivery.HeadCode;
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

                using (var s = new LMSServices())
                {
                    // Returning here from inside the using block still runs the finally block, so
                    // the cursor is reset.
                    string headCode = AppLogic.CurrentCreateDeliveryTransactionHeadCode;
                    if (string.IsNullOrEmpty(headCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectADeliveryToPost"));
                        return;
                    }

                    Dictionary<string, object> customFieldValues = Screen.Customization_GetFieldValues();

                    // Posts exactly one head code; a null result means nothing was posted,
                    // otherwise each returned entry is resolved to a delivery document number.
                    List<int> docEntries = s.Services.PostDeliveries(AppLogic.BLRequestCtx, new List<string> { headCode },
                        AppLogic.Me.Employee.EmployeeID, true, customFieldValues, AppLogic.Me.Employee.BranchId);
                    if (docEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotPostDelivery"));
                    }
                    else
                    {
                        string postedAggregate = AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ";
                        foreach (int docEntry in docEntries)
                        {
                            string docNumber = s.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));
                            postedAggregate += docNumber + ", ";
                        }

                        // Strips the last two characters: "Posted: 101, 102, " becomes "Posted:
                        // 101, 102". The check always passes because of the ": " prefix, so an
                        // empty entry list trims that prefix instead.
                        if (postedAggregate.Length > 1)
                        {
                            postedAggregate = postedAggregate.Substring(0, postedAggregate.Length - 2);
                        }

                        AppLogic.ShowInformationMessage(postedAggregate);

                        // The posted head code is saved before the selection is cleared, so the
                        // next activation can refocus it; the reload then shows the list without a
                        // selected delivery.
                        LastDeliveryHeadCode = ((DeliveryBase)AppLogic.Me.SelectedDelivery).HeadCode;
                        AppLogic.Me.SelectedDelivery = null;
                        AppLogic.SelectedDeliveryLine = null;
                        AppLogic.CurrentCreateDeliveryTransactionHeadCode = null;
                        OnReload_Pressed();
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

        #region Fields

        /// <summary>
        /// Last list loaded by OnReload_Pressed, shared with FocusOnCurrentDelivery.
        /// </summary>
        private List<Delivery> myDeliveries;

        #endregion
    }
}
