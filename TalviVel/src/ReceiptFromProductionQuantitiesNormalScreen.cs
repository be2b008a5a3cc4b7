/*
 * Adds a Rejected check box to the shared quantities screen and reports its state to
 * ReceiptFromProductionQuantitiesNormalEvents. The events side can also set the box through
 * FillAndValidateRejected. The OK caption is stored locally so the screen can read back what it
 * last set.
 */
using System;
using System.Windows.Forms;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using BXMobileClientFrameworkWM6.UI;

namespace TalviVel.Screens
{
    public partial class ReceiptFromProductionQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IReceiptFromProductionQuantitiesNormalScreen
    {
        public ReceiptFromProductionQuantitiesNormalEvents ScreenEvents
        {
            get { return (ReceiptFromProductionQuantitiesNormalEvents) AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get
            {
                // Returns the stored value, not the base caption.
                return myOKCaption;
            }
            set
            {
                base.OKCaption = myOKCaption = value;
            }
        }

        public ReceiptFromProductionQuantitiesNormalScreen()
        {
            InitializeComponent();
            // This sets the field directly, so base.OKCaption is not updated here, unlike the
            // setter.
            myOKCaption = L.OK;
        }

        void CheckBoxRejected_CheckStateChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(CheckBoxRejected.Checked);
        }

        public void FillAndValidateRejected(bool rejected)
        {
            CheckBoxRejected.Checked = rejected;
            // Notifies the events explicitly, so validation runs even when the new value equals
            // the current state.
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(rejected);
        }

        private void ReceiptFromProductionQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
