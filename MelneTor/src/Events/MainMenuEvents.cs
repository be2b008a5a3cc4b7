/*
 * Drives the main menu screen. On load it adapts the screen to demo mode, to the number of
 * branches and to the configuration, then fills in the header data. On every activation it clears
 * client caches and the selections left behind by workflow screens, and it installs the
 * session-expiry callback. Each button handler opens one workflow screen through AppLogic, and
 * most of them first refuse in demo mode with a translated warning. Logout clears the user
 * context, optionally uploads usability feedback, resets the feedback data and closes the screen.
 */
using System;

using BXMobileLMSClient;
using BXMobileLMSData;
using MelneTor.Screens;

namespace MelneTor.Events
{
    public class MainMenuEvents : EventsBase
    {
        #region IMainMenuScreen members

        #region Screen
        /// <summary>
        /// Typed view over base.Screen. The getter casts, so a base screen that does not implement
        /// IMainMenuScreen throws InvalidCastException on first use.
        /// </summary>
        protected IMainMenuScreen Screen
        {
            get { return (IMainMenuScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion

        #region OnLoad
        public override void OnLoad(ILMSScreen screen)
        {
            base.OnLoad(screen);

            // Demo mode greys out buttons here, but each guarded handler below also checks
            // DemoMode on its own. Changing a feature's demo availability therefore means changing
            // both places.
            if (AppLogic.DemoMode)
            {
                Screen.GreyOutButtonsForDemoMode();
            }

            // With only one branch the branch text is hidden, and the branch name passed to
            // SetDisplayData below is not shown.
            if (!AppLogic.AdminInfo.MultipleBranches)
            {
                Screen.HideTextBranch();
            }

            // The caption key depends on GuidedQuickCounting: true gives
            // "GuidedQuickCountingShort", false gives "QuickCountingShort". Either key is
            // translated before it is set. The quick counting handler opens the same screen in
            // both cases.
            Screen.SetQuickCountingCaption(AppLogic.TranslateText(
                    AppLogic.Configuration.GuidedQuickCounting ? "GuidedQuickCountingShort" : "QuickCountingShort"));
            // When no business place is selected, string.Empty is passed as the branch name
            // instead of dereferencing null.
            Screen.SetDisplayData(AppLogic.AdminInfo, AppLogic.Me.Employee,
                AppLogic.SelectedBusinessPlace == null ? string.Empty : AppLogic.SelectedBusinessPlace.BranchName,
                   AppLogic.Configuration.UseButtonsOnMainMenu);
        }
        #endregion

        #region OnActivate
        public override void OnActivate()
        {
            // Runs on every return to the menu, not only the first time, and before the base
            // activation.
            LMSClient.ClearAllCaches();

            base.OnActivate();

            // Resets the selections that workflow screens may leave on AppLogic: the item, the
            // item filter, the warehouse and both pending transaction head codes. Without this,
            // the next workflow opened from the menu would start with them already set.
            AppLogic.SelectedItem = null;
            AppLogic.ItemDocFilter = null;
            AppLogic.SelectedWarehouse = null;
            AppLogic.CurrentCreateDeliveryTransactionHeadCode = null;
            AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = null;

            // The callback is replaced on every activation and ignores its state argument. It
            // records the expiry first, then navigates this instance's screen back to login, and
            // shows the translated warning last.
            AppLogic.Me.LogoutTimerCallback = (object state) =>
                {
                    AppLogic.LogoutTimerExpired();

                    Screen.GoBackToLoginScreen();

                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("SessionExpired"));
                };
        }
        #endregion
        #region OnLogout_Pressed
        public void OnLogout_Pressed()
        {
            // Runs while Employee is still set. The employee and the business place are cleared
            // right after it.
            AppLogic.Me.RemoveFeedbackMenusFromFavourites();
            AppLogic.Me.Employee = null;
            AppLogic.SelectedBusinessPlace = null;

            // Feedback is uploaded only when the usability program is enabled. It gathers the
            // runtime version, OS version, screen resolution, configured language and executing
            // assembly version into FeedbackData, then saves it with the current request context.
            // The services object is disposed when the using block ends.
            if (AppLogic.Configuration.UsabilityImprovementProgram)
            {
                using (var services = new LMSServices())
                {
                    AppLogic.FeedbackData.DotNetVersionNumber = Environment.Version.ToString();
                    AppLogic.FeedbackData.OsVersionNumber = Environment.OSVersion.ToString();
                    AppLogic.FeedbackData.Resolution = Screen.GetResolution();

                    var configManager = new BXMobileLMSConfigService.ConfigManager();
                    AppLogic.FeedbackData.Language = configManager.Language.Value;
                    AppLogic.FeedbackData.AddonVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                    services.Services.SaveFeedbackDataToDatabase(AppLogic.BLRequestCtx, AppLogic.FeedbackData);
                }
            }

            // FeedbackData is replaced whether or not it was uploaded, so the next session
            // collects feedback from an empty object.
            AppLogic.FeedbackData = new ClientFeedbackData();

            Screen.CloseScreen();
        }
        #endregion OnLogout_Pressed
        #region OnButton..._Pressed
        /// <summary>
        /// Passes false to the same screen factory that the purchase return handler calls with
        /// true. This handler has no demo check.
        /// </summary>
        public void OnButtonGRPOPressed()
        {
            AppLogic.NewGoodsReceiptPOScreen(false);
        }

        /// <summary>
        /// No demo check: the free goods receipt screen also opens in demo mode.
        /// </summary>
        public void OnButtonFreeGRPOPressed()
        {
            AppLogic.NewCreateGoodsReceiptPOScreen();
        }

        public void OnButtonPurchaseReturnPressed()
        {
            // Demo guard used by most handlers: it shows the "NotAvailableInDemoMode" warning and
            // returns before any screen is opened. The eight handlers without this guard are GRPO,
            // free GRPO, sales issue, picking, cash and carry, stock transfer, stock counting and
            // query stocks.
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewGoodsReceiptPOScreen(true);
        }

        public void OnButtonIssueForProdPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewIssueForProductionScreen();
        }

        public void OnButtonProdReturnPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewReturnComponentsScreen();
        }

        public void OnButtonReceiptFromProdPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewReceiptFromProductionScreen();
        }

        public void OnButtonReceiptByProdPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewReceiptByProductsScreen();
        }

        /// <summary>
        /// No demo check.
        /// </summary>
        public void OnButtonSalesIssuePressed()
        {
            AppLogic.NewSalesIssueScreen();
        }

        public void OnButtonBatchSOCreationPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewCreateSOWithBatchScreen();
        }

        /// <summary>
        /// No demo check.
        /// </summary>
        public void OnButtonPickingPressed()
        {
            AppLogic.NewPickingScreen();
        }

        public void OnButtonPackingPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewPackingScreen();
        }

        /// <summary>
        /// Opens the create-delivery screen, with no demo check.
        /// </summary>
        public void OnButtonCashAndCarryPressed()
        {
            AppLogic.NewCreateDeliveryScreen();
        }

        public void OnButtonBatchDeliveryPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewBatchDeliveryScreen();
        }

        public void OnButtonSalesReturnPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            // The return type passed here, BasedOnDelivery, is the only difference from the
            // by-request handler below.
            AppLogic.NewSalesReturnScreen(SalesReturnType.BasedOnDelivery);
        }

        public void OnButtonSalesReturnByRequestPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            // Same screen as the sales return button, opened with the ByRequest type.
            AppLogic.NewSalesReturnScreen(SalesReturnType.ByRequest);
        }

        public void OnButtonCreditNotePressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewCreditNoteScreen();
        }

        /// <summary>
        /// No demo check.
        /// </summary>
        public void OnButtonStockTransferPressed()
        {
            AppLogic.NewTransferStocksScreen();
        }

        public void OnButtonMassTransferPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewTransferStocksMassScreen();
        }

        public void OnButtonBatchTransferPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewBatchTransferScreen();
        }

        public void OnButtonTransferRequestPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewTransferStockRequestScreen();
        }

        public void OnButtonSOTransferPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewSOTransferScreen();
        }

        public void OnButtonBatchSOTransferPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewSOBatchTransferScreen();
        }

        public void OnButtonRecIncomingPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewIncomingRecommendationScreen();
        }

        public void OnButtonRecReplenishmentPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewReplenishmentRecommendationScreen();
        }

        public void OnButtonGoodsReceiptPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewGoodsReceiptScreen();
        }

        public void OnButtonGoodsIssuePressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewGoodsIssueScreen();
        }

        /// <summary>
        /// No demo check: full inventory counting stays available in demo mode, while quick
        /// counting below is refused.
        /// </summary>
        public void OnButtonStockCountingPressed()
        {
            AppLogic.NewInventoryCountingScreen();
        }

        /// <summary>
        /// The guided or plain variant shown in the caption does not change which screen opens
        /// here.
        /// </summary>
        public void OnButtonQuickCountingPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewQuickInventoryCountingScreen();
        }

        /// <summary>
        /// No demo check.
        /// </summary>
        public void OnButtonQueryStocksPressed()
        {
            AppLogic.NewQueryStocksScreen();
        }

        public void OnButtonPrintLabelsPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewPrintLocationLabelsScreen();
        }

        public void OnButtonBinLockingPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewLockBinLocationScreen();
        }

        public void OnButtonBinAttributesPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewBinAttributesScreen();
        }

        public void OnButtonSurveyPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewSurveyScreen();
        }

        /// <summary>
        /// Last guarded handler. Every handler's demo check runs before any screen factory call.
        /// </summary>
        public void OnButtonNewsPressed()
        {
            if (AppLogic.DemoMode)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("NotAvailableInDemoMode"));
                return;
            }

            AppLogic.NewNewsScreen();
        }
        #endregion OnButton..._Pressed
        #endregion
    }
}
