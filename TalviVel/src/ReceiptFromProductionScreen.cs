/*
 * Shows production orders for receipt, reusing the inherited issue screen's list and routing user
 * actions to a receipt events object. FillDataRepeater fills each order's display fields before
 * binding the list. The Reload, Post and OK actions go to ScreenEvents, which is the shared
 * AppLogicEventHandler cast to ReceiptFromProductionEvents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    public partial class ReceiptFromProductionScreen : IssueForProductionScreen, IIssueForProductionScreen
    {
        public new ReceiptFromProductionEvents ScreenEvents
        {
            // The cast throws InvalidCastException if the assigned handler is not a
            // ReceiptFromProductionEvents, so every event-forwarding member here depends on that
            // assignment.
            get { return (ReceiptFromProductionEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            // The OK action is labelled with the localized receive text and handled by OnOKClicked
            // below.
            get { return L.Receive; }
        }

        public ReceiptFromProductionScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hooked after the screen's own focus handler, so the override quantity is taken from the
        /// order that handler has just selected.
        /// </summary>
        public void SetDataRepeaterFocusChanged()
        {
            // Each call adds another subscription, so calling it twice runs SetOverrideQuantity
            // twice per focus change.
            DataRepeater.FocusedChanged += ScreenEvents.SetOverrideQuantity;
        }

        public override void FillDataRepeater(List<ProductionOrder> productionOrders)
        {
            // A null list skips formatting but is still bound below, leaving the repeater with no
            // source.
            if (productionOrders != null)
            {
                foreach (ProductionOrder productionOrder in productionOrders)
                {
                    productionOrder.UIProductionOrderNo = L.DocNumShort + productionOrder.DocNumber;
                    productionOrder.UIDueDate = Utility.ToUIString(productionOrder.DueDate);
                    productionOrder.UIWarehouse = L.WarehouseShort + ": " + productionOrder.Warehouse;
                    productionOrder.UIProduct = productionOrder.ItemNo + " * " + productionOrder.ItemName;
                    // Received against the quantity still open, e.g. "Received: 3 / 5".
                    productionOrder.UILineDetails = L.ReceivedShort + ": " + GetQtyDetails(productionOrder.PreparedQuantityForReceipt,
                                                                                         productionOrder.PlannedQuantity - productionOrder.CompletedQuantity);
                    productionOrder.UIRemarks = L.Remarks + ": " + productionOrder.Remarks;
                }
            }
            // Binding comes after the loop so the repeater reads the UI fields just filled in.
            DataRepeater.DataSource = productionOrders;
        }

        private void ButtonReloadReceipt_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed(true);
        }

        private void ButtonPostReceipt_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }

        public override void OnOKClicked()
        {
            ScreenEvents.OnReceive_Pressed();
        }

        public override void HidePostButton()
        {
            // Only the receipt Post button is toggled; the inherited ButtonPost stays hidden by
            // the designer.
            ButtonPostReceipt.Hide();
        }

        public override void ShowPostButton()
        {
            ButtonPostReceipt.Show();
        }

        private void ReceiptFromProductionScreen_Paint(object sender, PaintEventArgs e)
        {
            // Hands painting to the inherited OnPaint(sender, e) overload.
            OnPaint(sender, e);
        }
    }
}
