/*
 * Shows open deliveries in a data repeater and passes every user action to the
 * CreateDeliveryEvents object behind AppLogicEventHandler. That object drives the screen back
 * through the public methods, which set or read the customer text, fill the list, move focus and
 * show or hide the Resume and Post buttons. FillDataRepeater builds the display strings on each
 * Delivery before binding, because the repeater's value elements read the UI fields by name.
 */
using System;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// LMS screen for creating deliveries
    /// </summary>
    public partial class CreateDeliveryScreen : LMSScreenBase, MelneTor.Screens.ICreateDeliveryScreen
    {
        private const int OPTION_BACK = (int)OptionItem.PredefinedOptions.Back;

        /// <summary>
        /// Screen event handler
        /// </summary>
        public CreateDeliveryEvents ScreenEvents
        {
            // The cast throws InvalidCastException if the screen was given a handler of another
            // type.
            get { return (CreateDeliveryEvents)AppLogicEventHandler; }
        }

        /// <summary>
        /// Caption of the Ok Button
        /// </summary>
        public override string OKCaption
        {
            get { return L.New; }
        }

        /// <summary>
        /// Title of custom options
        /// </summary>
        public override IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                // Back is the only custom option, and OnOptionClicked handles only its ID.
                return new[] 
            { 
                new OptionItem { Caption = L.Back, ID = OPTION_BACK }
            };
            }
        }

        /// <summary>
        /// CreateDeliveryScreen C'tor
        /// </summary>
        public CreateDeliveryScreen()
        {
            InitializeComponent();
            // The hidden panel's value elements act as the layout for each row, so the repeater
            // needs it before any data is bound.
            this.DataRepeater.Visualizer = PanelDataRepeater;
            this.DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        /// <summary>
        /// Fills Data Repeater with deliveries
        /// </summary>
        /// <param name="deliveries"></param>
        public void FillDataRepeater(List<Delivery> deliveries)
        {
            if (deliveries != null)
            {
                //Parse deliveries into UI needs
                foreach (Delivery delivery in deliveries)
                {
                    // This changes the caller's Delivery objects in place. For example, CardCode
                    // "C1" and CardName "Shop" give "C1 * Shop".
                    delivery.UICustomer = delivery.CardCode + " * " + delivery.CardName;
                    // A due date equal to Util.NULL_Date shows only the label and ": " with no
                    // date after it.
                    delivery.UIDueDate = L.DeliveryDateShort + ": " + ((delivery.DocDueDate != Util.NULL_Date) ? Utility.ToUIString(delivery.DocDueDate) : "");
                    delivery.UIHeadCode = L.LineNumShort + delivery.HeadCode;
                    delivery.UILineCount = L.Lines + ": " + delivery.LineCountOpen;
                }
            }

            // A null list is still assigned, so the repeater is cleared and not left with older
            // rows.
            DataRepeater.DataSource = deliveries;
            // With nothing listed, neither Resume nor Post has a delivery to act on, so both are
            // hidden. When rows exist, their visibility is left to the events object.
            if (deliveries == null || deliveries.Count == 0)
            {
                HideResumeButton();
                HidePostButton();
            }
        }

        /// <summary>
        /// Handles Ok Button clicks
        /// </summary>
        public override void OnOKClicked()
        {
            // The base handling runs before the events object is told that New was pressed.
            base.OnOKClicked();
            this.ScreenEvents.OnNew_Pressed();
        }

        /// <summary>
        /// Handles other menu option clicks.
        /// </summary>
        /// <param name="id"></param>
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // IDs other than Back get only the base handling.
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Handles CFL button clicks.
        /// </summary>
        private void TextCustomer_CFLClick(object sender, EventArgs e)
        {
            this.ScreenEvents.OnTextCustomer_CFLClick();
        }

        /// <summary>
        /// Handles textbox validations.
        /// </summary> 
        private void TextCustomer_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The handler never sets e.Cancel, so focus always leaves the box. Any rejection of
            // the text must come back through the public methods.
            ScreenEvents.OnTextCustomer_Validating(TextCustomer.Text);
        }

        /// <summary>
        /// Reload button click handler
        /// </summary>
        private void ButtonReload_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnReload_Pressed();
        }

        /// <summary>
        /// Resume button click handler
        /// </summary>
        private void ButtonResume_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnResume_Pressed();
        }

        private void ButtonPost_Click(object sender, System.EventArgs e)
        {
            ScreenEvents.OnButtonPost_Clicked();
        }

        public void FocusOnCustomer()
        {
            TextCustomer.Focus();
        }

        public void SetCustomerText(string customerText)
        {
            TextCustomer.Text = customerText;
        }

        public void ClearCustomer()
        {
            TextCustomer.Text = string.Empty;
        }

        public string GetCustomerText()
        {
            return TextCustomer.Text;
        }

        public void ShowResumeButton()
        {
            ButtonResume.Show();
        }

        public void HideResumeButton()
        {
            ButtonResume.Hide();
        }

        public void ShowPostButton()
        {
            ButtonPost.Show();
        }

        public void HidePostButton()
        {
            ButtonPost.Hide();
        }

        private void DataRepeater_FocusedChanged(object sender, System.EventArgs e)
        {
            // The focused item is cast to Delivery, which holds because FillDataRepeater binds
            // only List<Delivery>.
            ScreenEvents.OnFocused_Changed((Delivery)DataRepeater.FocusedItem);
        }

        public void FocusDataRepeater(int index)
        {
            // The index is applied only when data is bound and the index is below the row count.
            // Otherwise the call does nothing.
            if (DataRepeater.DataSource != null && ((IList)DataRepeater.DataSource).Count > index)
            {
                DataRepeater.FocusedIndex = index;
            }
        }

        private void CreateDeliveryScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
