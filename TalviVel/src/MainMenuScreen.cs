/*
 * Main menu that shows session data and forwards each function button's click to a matching
 * MainMenuEvents method. When the buttons are hidden, Options builds one entry per child of
 * PanelButtons, sorted by TabIndex. OnOptionClicked maps the chosen ID back to the same sorted
 * list and invokes that button's CustomClick, so options and buttons stay matched as long as both
 * go through MenuButtons. SetDisplayData sets the myDisplayButtons flag that Options reads. Until
 * it is called the flag is true, so no function options are offered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BxServiceCommon.Data;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSData;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Main menu: session data, one button per function and logout. Without menu buttons
    /// (Configuration.UseButtonsOnMainMenu off) the functions are the entries of the options menu;
    /// a desktop without the device menu bar shows one option only, so it keeps the buttons.
    /// </summary>
    public partial class MainMenuScreen : LMSScreenBase, IMainMenuScreen
    {
        /// <summary>
        /// Option IDs start here: the ID is 1 plus the button's position in MenuButtons, so the
        /// third button gets ID 3.
        /// </summary>
        private const int OPTION_FIRST_FUNCTION = 1;

        /// <summary>
        /// Starts true, so Options returns null until SetDisplayData turns it off.
        /// </summary>
        private bool myDisplayButtons = true;

        public MainMenuEvents ScreenEvents
        {
            get { return (MainMenuEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            // The OK key logs out (see OnOKClicked).
            get { return L.Logout; }
        }

        /// <summary>
        /// Option IDs follow the order of the buttons in PanelButtons.
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // With visible buttons the property returns null rather than an empty list.
                if (myDisplayButtons)
                    return null;
                List<OptionItem> options = new List<OptionItem>();
                // The captions are taken from the buttons' current Text, so a caption set by
                // SetQuickCountingCaption also appears in the options.
                for (int i = 0; i < MenuButtons.Count; i++)
                    options.Add(new OptionItem() { Caption = MenuButtons[i].Text, ID = OPTION_FIRST_FUNCTION + i });
                return options;
            }
        }

        private List<BXButton> MenuButtons
        {
            get
            {
                // The list is rebuilt on every read. Each child of PanelButtons is cast to
                // BXButton, so any other kind of control in the panel would throw
                // InvalidCastException.
                List<BXButton> buttons = new List<BXButton>();
                foreach (Control control in PanelButtons.Controls)
                    buttons.Add((BXButton)control);
                // The order used is TabIndex, not the order of PanelButtons.Controls, so
                // reordering tab indexes changes which option ID starts which function.
                buttons.Sort((a, b) => a.TabIndex.CompareTo(b.TabIndex));
                return buttons;
            }
        }

        public MainMenuScreen()
        {
            InitializeComponent();
        }

        public void SetDisplayData(AdminInfo adminInfo, Employee employee, string branchName, bool displayButtons)
        {
            // adminInfo is read without a null check, so it must not be null; employee, by
            // contrast, may be null.
            TextCompany.Text = adminInfo.CompanyName;
            // A null employee leaves the employee box empty.
            TextEmployee.Text = employee == null ? string.Empty : L.NameFormatFormat(employee.FirstName, employee.LastName);
            TextBranch.Text = branchName;
            // For example, with displayButtons false on a Windows desktop where
            // IsWindowsDesktopNoTest is true, the flag stays true and the buttons remain.
            myDisplayButtons = displayButtons || MainForm.IsWindowsDesktopNoTest;
            // The panel's visibility follows the same flag that Options reads, so exactly one of
            // the two ways to pick a function is offered.
            PanelButtons.Visible = myDisplayButtons;
        }

        /// <summary>
        /// Only the functions that stay open in demo mode keep their buttons enabled.
        /// </summary>
        public void GreyOutButtonsForDemoMode()
        {
            ButtonPurchaseReturn.Enabled = false;
            ButtonIssueForProd.Enabled = false;
            ButtonProdReturn.Enabled = false;
            ButtonReceiptFromProd.Enabled = false;
            ButtonReceiptByProd.Enabled = false;
            ButtonBatchSOCreation.Enabled = false;
            ButtonPacking.Enabled = false;
            ButtonBatchDelivery.Enabled = false;
            ButtonSalesReturn.Enabled = false;
            ButtonSalesReturnByRequest.Enabled = false;
            ButtonCreditNote.Enabled = false;
            ButtonMassTransfer.Enabled = false;
            ButtonBatchTransfer.Enabled = false;
            ButtonTransferRequest.Enabled = false;
            ButtonSOTransfer.Enabled = false;
            ButtonBatchSOTransfer.Enabled = false;
            ButtonRecIncoming.Enabled = false;
            ButtonRecReplenishment.Enabled = false;
            ButtonGoodsReceipt.Enabled = false;
            ButtonGoodsIssue.Enabled = false;
            ButtonQuickCounting.Enabled = false;
            ButtonPrintLabels.Enabled = false;
            ButtonBinLocking.Enabled = false;
            ButtonBinAttributes.Enabled = false;
            ButtonSurvey.Enabled = false;
            ButtonNews.Enabled = false;
        }

        public void HideTextBranch()
        {
            TextBranch.Hide();
            // The panel takes over the branch box's space. For example, with TextBranch.Top 60,
            // PanelButtons.Top 80 and height 200, the panel becomes height 220 at top 60. The
            // height must be changed before Top is moved, because it uses the old Top.
            PanelButtons.Height += PanelButtons.Top - TextBranch.Top;
            PanelButtons.Top = TextBranch.Top;
        }

        /// <summary>
        /// The caption comes translated.
        /// </summary>
        public void SetQuickCountingCaption(string caption)
        {
            // Translation is turned off before the text is set, so the caption is shown exactly as
            // given.
            ButtonQuickCounting.TranslateText = false;
            ButtonQuickCounting.Text = caption;
        }

        public string GetResolution()
        {
            // Gives width then height of the primary screen, for example "240x320".
            return Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // The base handling runs first, then the logout is reported.
            ScreenEvents.OnLogout_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // ID 1 gives index 0. IDs outside the button range are ignored after the base
            // handling. MenuButtons is rebuilt on each read, so the check and the lookup each sort
            // anew.
            int index = id - OPTION_FIRST_FUNCTION;
            if (index >= 0 && index < MenuButtons.Count)
                MenuButtons[index].CustomClick();
        }

        private void ButtonGRPO_Click(object sender, EventArgs e)
        {
            // Each click handler from here on forwards to the MainMenuEvents method of the same
            // name and does nothing else.
            ScreenEvents.OnButtonGRPOPressed();
        }

        private void ButtonFreeGRPO_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonFreeGRPOPressed();
        }

        private void ButtonPurchaseReturn_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPurchaseReturnPressed();
        }

        private void ButtonIssueForProd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonIssueForProdPressed();
        }

        private void ButtonProdReturn_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonProdReturnPressed();
        }

        private void ButtonReceiptFromProd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonReceiptFromProdPressed();
        }

        private void ButtonReceiptByProd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonReceiptByProdPressed();
        }

        private void ButtonSalesIssue_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonSalesIssuePressed();
        }

        private void ButtonBatchSOCreation_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBatchSOCreationPressed();
        }

        private void ButtonPicking_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPickingPressed();
        }

        private void ButtonPacking_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPackingPressed();
        }

        private void ButtonCashAndCarry_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonCashAndCarryPressed();
        }

        private void ButtonBatchDelivery_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBatchDeliveryPressed();
        }

        private void ButtonSalesReturn_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonSalesReturnPressed();
        }

        private void ButtonSalesReturnByRequest_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonSalesReturnByRequestPressed();
        }

        private void ButtonCreditNote_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonCreditNotePressed();
        }

        private void ButtonStockTransfer_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonStockTransferPressed();
        }

        private void ButtonMassTransfer_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonMassTransferPressed();
        }

        private void ButtonBatchTransfer_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBatchTransferPressed();
        }

        private void ButtonTransferRequest_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonTransferRequestPressed();
        }

        private void ButtonSOTransfer_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonSOTransferPressed();
        }

        private void ButtonBatchSOTransfer_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBatchSOTransferPressed();
        }

        private void ButtonRecIncoming_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonRecIncomingPressed();
        }

        private void ButtonRecReplenishment_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonRecReplenishmentPressed();
        }

        private void ButtonGoodsReceipt_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonGoodsReceiptPressed();
        }

        private void ButtonGoodsIssue_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonGoodsIssuePressed();
        }

        private void ButtonStockCounting_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonStockCountingPressed();
        }

        private void ButtonQuickCounting_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonQuickCountingPressed();
        }

        private void ButtonQueryStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonQueryStocksPressed();
        }

        private void ButtonPrintLabels_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPrintLabelsPressed();
        }

        private void ButtonBinLocking_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBinLockingPressed();
        }

        private void ButtonBinAttributes_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonBinAttributesPressed();
        }

        private void ButtonSurvey_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonSurveyPressed();
        }

        private void ButtonNews_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonNewsPressed();
        }

        /// <summary>
        /// The button panel is laid out once shown, so its scroll bar is there at the first show.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PanelButtons.PerformLayout();
        }

        private void MainMenuScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint is forwarded to the base class's OnPaint overload that takes sender and args.
            OnPaint(sender, e);
        }
    }
}
