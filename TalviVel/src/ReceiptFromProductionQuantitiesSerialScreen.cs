/*
 * Forwards user actions on the serial, quantity and rejected controls to the logic layer through
 * ScreenEvents, and exposes methods the logic layer calls back to fill, hide, read or clear those
 * controls. ScreenEvents is the inherited AppLogicEventHandler cast to the receipt-specific events
 * type. Pressing Enter in the quantity box validates it, then takes the same route as Add.
 */
using System;
using System.Windows.Forms;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
    /// <summary>
    /// The Receipt From Production 'Quantities Serial' screen.
    /// </summary>
    public partial class ReceiptFromProductionQuantitiesSerialScreen : QuantitiesSerialBaseScreen, IReceiptFromProductionQuantitiesSerialScreen
    {
        public ReceiptFromProductionQuantitiesSerialScreen()
        {
            InitializeComponent();
        }

        public new ReceiptFromProductionQuantitiesSerialEvents ScreenEvents
        {
            // The cast throws if AppLogicEventHandler holds any other events type; 'new' hides the
            // base member of the same name.
            get { return (ReceiptFromProductionQuantitiesSerialEvents)AppLogicEventHandler; }
        }

        #region IReceiptFromProductionQuantitiesSerialScreen Members

        /// <summary>
        /// The logic layer is told the value directly, whether or not the check box changes.
        /// </summary>
        public void FillAndValidateRejected(bool rejected)
        {
            CheckBoxRejected.Checked = rejected;
            // If the box already held this value, no change event may fire. So the logic layer is
            // called explicitly here, and it can receive the same value twice.
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(rejected);
        }

        public void HideSerialField()
        {
            this.TextSerial.TabStop = false;
            // The serial box and its New button are hidden together, and both leave the tab order.
            this.TextSerial.Visible = false;

            this.ButtonNewSerial.TabStop = false;
            this.ButtonNewSerial.Visible = false;
        }

        public string GetTextQuantity()
        {
            return this.TextQuantity.Text;
        }

        public void ClearQuantityField()
        {
            this.TextQuantity.Text = string.Empty;
        }

        #endregion

        #region Event Handlers

        private void ButtonNewSerial_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonNewSerial_Click();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void CheckBoxRejected_CheckStateChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(CheckBoxRejected.Checked);
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // Enter adds the quantity when it validates.
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;

                // If validation fails, this path sends nothing to the logic layer and the text
                // stays for correction.
                if (ValidateQuantityInnerTextBox(this.TextQuantity))
                    this.ButtonAdd.CustomClick();
            }
        }

        private void ReceiptFromProductionQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        #endregion
    }
}
