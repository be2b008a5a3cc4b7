/*
 * Lists goods receipts built from mobile transactions and lets the user pick a supplier, start a
 * new receipt, open or resume one, and post the focused one. OnReload_Pressed loads the list from
 * the service, filtered to the selected supplier, and the other handlers act on state kept in
 * AppLogic: the selected business partner, SelectedGoodsReceiptPO and
 * CurrentCreateGoodsReceiptPOTransactionHeadCode. OnFocused_Changed sets that state, and posting,
 * OnNew_Pressed and OnCancel_Pressed reset it. The static LastGoodsReceiptPOHeadCode carries a
 * posted receipt's head code to the next OnActivate so the list can refocus on it. Most handlers
 * return early when IsServerConnectionAlive reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using BXMobileClientFramework;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using MelneTor.Screens;
using AppLogic = MelneTor.AppLogic;

namespace MelneTor.Events
{
    public class CreateGoodsReceiptPOEvents: EventsBase
    {
        /// <summary>
        /// Holds the list most recently passed to FillDataRepeater, so the index that
        /// FocusOnCurrentGoodsReceiptPO finds here must match the row on screen; it is null until
        /// the first load or when the service returns null.
        /// </summary>
        private List<GoodsReceiptPO> myGoodsReceiptPOs;

        protected new ICreateGoodsReceiptPOScreen Screen
        {
            get { return (ICreateGoodsReceiptPOScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Static so it outlives this instance; OnButtonPost_Clicked sets it and OnActivate reads
        /// and then clears it.
        /// </summary>
        public static string LastGoodsReceiptPOHeadCode { get; set; }

        public override void OnActivate()
        {
            base.OnActivate();
            if (AppLogic.Me.SelectedBusinessPartner == null)
            {
                Screen.ClearSupplier();
            }
            else
            {
                Screen.SetSupplierText(SelectedBusinessPartnerText);
            }

            // The list is reloaded only when a receipt is still selected, as after returning from
            // the lines screen, or when a post left a head code; a plain entry from the main menu
            // shows no rows until Reload is pressed.
            if (!IsComingFromMainMenu() || !string.IsNullOrEmpty(LastGoodsReceiptPOHeadCode))
            {
                // Prefers the selected receipt's head code and falls back to the one left by the
                // last post.
                string currentHeadCode = (AppLogic.SelectedGoodsReceiptPO != null && !string.IsNullOrEmpty(AppLogic.SelectedGoodsReceiptPO.HeadCode))
                                             ? AppLogic.SelectedGoodsReceiptPO.HeadCode
                                             : LastGoodsReceiptPOHeadCode;
                OnReload_Pressed();
                FocusOnCurrentGoodsReceiptPO(currentHeadCode);
            }
            // Cleared on every activation, so a posted head code triggers a reload and refocus
            // only once.
            LastGoodsReceiptPOHeadCode = null;
        }

        public void OnReload_Pressed()
        {
            if (!IsServerConnectionAlive()) return;
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    myGoodsReceiptPOs = services.Services.GetMobileTransactionsConvertedToGoodsReceipts(AppLogic.BLRequestCtx, true);
                    if (AppLogic.Me.SelectedBusinessPartner != null && myGoodsReceiptPOs != null)
                    {
                        // With no supplier selected the full list is shown; otherwise only
                        // receipts whose CardCode matches the supplier's are kept.
                        myGoodsReceiptPOs = myGoodsReceiptPOs.Where(grpo => grpo.CardCode == AppLogic.Me.SelectedBusinessPartner.CardCode).ToList();
                    }
                    Screen.FillDataRepeater(myGoodsReceiptPOs);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                // Runs on success, on exception and on the early returns inside the try, so the
                // wait cursor is always reset.
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// The caller is taken to come from the main menu when nothing is selected, which is the
        /// state OnCancel_Pressed leaves behind.
        /// </summary>
        protected virtual bool IsComingFromMainMenu()
        {
            return AppLogic.SelectedGoodsReceiptPO == null;
        }

        private void FocusOnCurrentGoodsReceiptPO(string lastHeadCode)
        {
            if(myGoodsReceiptPOs == null) return;
            // Focuses the first receipt whose head code matches; if none matches, for example
            // because a posted receipt no longer appears in the list, the focus is left as it is.
            for (int i = 0; i < myGoodsReceiptPOs.Count; i++) 
            {
                if (myGoodsReceiptPOs[i].HeadCode == lastHeadCode)
                {
                    Screen.FocusDataRepeater(i);
                    return;
                }
            }
        }

        public void OnReceive_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            if (AppLogic.SelectedGoodsReceiptPO != null)
            {
                AppLogic.NewCreateGoodsReceiptPOLinesScreen();
                return;
            }
            
            // Unlike OnResume_Pressed, which silently does nothing, Receive tells the user when no
            // receipt is selected.
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAGoodsReceiptPO"));
        }

        public void OnResume_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            if (AppLogic.SelectedGoodsReceiptPO == null)
                return;
            
            AppLogic.NewCreateGoodsReceiptPOLinesScreen();
        }

        public void OnNew_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            // The validation looks up the typed text again and resets SelectedBusinessPartner, so
            // a partner is set only when the lookup succeeds.
            if (!OnTextSupplier_Validating(Screen.GetSupplierText()))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Supplier"));
                return;
            }

            if (AppLogic.Me.SelectedBusinessPartner != null)
            {
                // Clears the head code so that no earlier transaction's head code is carried into
                // the new receipt.
                AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = null;
                AppLogic.SelectedGoodsReceiptPO = new GoodsReceiptPO
                {
                    CardCode = AppLogic.Me.SelectedBusinessPartner.CardCode,
                    CardName = AppLogic.Me.SelectedBusinessPartner.CardName
                };

                AppLogic.NewCreateGoodsReceiptPOLinesScreen();
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASupplier"));
            }
        }

        public void OnCancel_Pressed()
        {
            // Clearing every selection makes IsComingFromMainMenu true the next time this screen
            // is activated.
            AppLogic.SelectedGoodsReceiptPOLine = null;
            AppLogic.SelectedGoodsReceiptPO = null;
            AppLogic.Me.SelectedBusinessPartner = null;
            Screen.CloseScreen();
        }

        public void OnTextSupplier_CFLClick()
        {
            if (!IsServerConnectionAlive()) return;

            AppLogic.NewBusinessPartnerSelectionScreen(true);
        }

        public bool OnTextSupplier_Validating(string supplierCode)
        {
            if (!IsServerConnectionAlive()) return false;

            // Reset before any check, so a failed or throwing lookup leaves no supplier selected.
            AppLogic.Me.SelectedBusinessPartner = null;

            if (string.IsNullOrEmpty(supplierCode))
                return false;

            try
            {
                using (LMSServices services = new LMSServices())
                {
                    BusinessPartner supplier = services.Services.GetSupplier(AppLogic.BLRequestCtx, supplierCode);
                    if (supplier == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SupplierIDNotFound", supplierCode));
                        Screen.FocusOnSupplier();
                        return false;
                    }

                    if (supplier.Inactive)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SupplierIsInactive", supplierCode));
                        Screen.FocusOnSupplier();
                        return false;
                    }

                    // Rewrites the field as code, " * ", name, for example "V100 * Name".
                    Screen.SetSupplierText(supplier.CardCode + " * " + supplier.CardName);
                    AppLogic.Me.SelectedBusinessPartner = supplier;
                    return true;
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return false;
            }
        }

        /// <summary>
        /// A null focus hides Resume and Post but keeps the previous SelectedGoodsReceiptPO.
        /// </summary>
        public void OnFocused_Changed(GoodsReceiptPO goodsReceiptPO)
        {
            if (goodsReceiptPO != null)
            {
                AppLogic.SelectedGoodsReceiptPO = goodsReceiptPO;
                AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = goodsReceiptPO.HeadCode;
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
            if (!IsServerConnectionAlive()) return;
            
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices services = new LMSServices())
                {
                    // Only the head code of the focused receipt is posted, passed as a single-item
                    // list.
                    string currentHeadCode = AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode;
                    if (string.IsNullOrEmpty(currentHeadCode))
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectAGoodsReceiptPOToPost"));
                        // A return inside the try still runs the finally, so the cursor is reset.
                        return;
                    }
                    Dictionary<string, object> customization_FieldValues = Screen.Customization_GetFieldValues();

                    List<int> entries = services.Services.PostGoodsReceiptPOs(
                        AppLogic.BLRequestCtx, new List<string> { currentHeadCode }, AppLogic.Me.Employee.EmployeeID,
                        true, customization_FieldValues, AppLogic.Me.Employee.BranchId);

                    // A null result means the post failed; an empty list would still produce the
                    // success message.
                    if (entries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotPostGoodsReceiptPO"));
                        return;
                    }

                    string postedDocEntries = AppLogic.TranslateText("SuccessfullyCreatedGoodsReceiptPOs") + ": ";
                    foreach (int entry in entries)
                    {
                        string docNumber = services.Services.GetDocNumber(AppLogic.BLRequestCtx, entry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO));
                        postedDocEntries += docNumber + ", ";
                    }
                    
                    // Strips the trailing two characters. With entries giving 10 and 11, "Prefix:
                    // 10, 11, " becomes "Prefix: 10, 11"; with no entries, "Prefix: " loses its ":
                    // ".
                    if (postedDocEntries.Length > 1)
                    {
                        postedDocEntries = postedDocEntries.Substring(0, postedDocEntries.Length - 2);
                    }
                    
                    AppLogic.ShowInformationMessage(postedDocEntries);
                    // The head code is saved before the selection is cleared, so the next
                    // activation can refocus the posted receipt.
                    LastGoodsReceiptPOHeadCode = AppLogic.SelectedGoodsReceiptPO.HeadCode;
                    AppLogic.SelectedGoodsReceiptPO = null;
                    AppLogic.SelectedGoodsReceiptPOLine = null;
                    AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = null;
                    // Reloads after clearing the selection so the list reflects the post; the
                    // reload checks the connection again and resets the cursor in its own finally.
                    OnReload_Pressed();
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

    }
}
