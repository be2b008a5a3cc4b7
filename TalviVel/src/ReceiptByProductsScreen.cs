/*
 * Shows production orders for receiving finished products, reusing the issue-for-production screen
 * and adding its own Post and Reload buttons. FillDataRepeater fills each order's display fields
 * and then binds the list to the repeater. Button clicks, OK and paint are passed on: the first
 * three go to the AppLogic handler through ScreenEvents, and paint goes to OnPaint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;

namespace TalviVel.Screens
{
	/// <summary>
	/// Внешний вид экрана приходования изготовленной продукции
	/// </summary>
	public partial class ReceiptByProductsScreen : IssueForProductionScreen, IIssueForProductionScreen {
        /// <summary>
        /// События экрана приходования изготовленной продукции (добавлять события только через AppLogic)
        /// </summary>
        public ReceiptByProductsEvents ScreenEvents {
            // The cast throws InvalidCastException if the handler set by AppLogic is not a
            // ReceiptByProductsEvents.
            get { return (ReceiptByProductsEvents)AppLogicEventHandler; }
        }

        public override string OKCaption {
            get { return L.Receive; }
        }

        public ReceiptByProductsScreen() {
			InitializeComponent();
		}

        public override void FillDataRepeater(List<ProductionOrder> productionOrders) {
            // A null list skips formatting, but null is still assigned to DataSource below.
            if (productionOrders != null) {
                foreach (ProductionOrder productionOrder in productionOrders) {
                    productionOrder.UIProductionOrderNo = L.DocNumShort + productionOrder.DocNumber;
                    productionOrder.UIDueDate = Utility.ToUIString(productionOrder.DueDate);
                    productionOrder.UIWarehouse = L.WarehouseShort + ": " + productionOrder.Warehouse;
                    productionOrder.UIProduct = productionOrder.ItemNo + " * " + productionOrder.ItemName;

                    // When over-issuing is allowed, the denominator is the full manual line count;
                    // otherwise it is the remaining count.
                    int plannedCount = ScreenEvents.AllowIssuingMoreItemsForProductionThanPlanned
                                           ? productionOrder.LineCountManualByProduct
                                           : productionOrder.LineCountManualByProductRemaining;
                    // Placeholders reorder the arguments: label, then prepared count, then planned
                    // count. Example: 3 prepared against 5 remaining gives "<ReceivedShort>: 3 /
                    // 5".
                    productionOrder.UILineDetails = string.Format("{1}: {0} / {2}",
                                                                  productionOrder.
                                                                      PreparedForReceiptByProductManualLineCount,
                                                                  L.ReceivedShort, plannedCount);

                    productionOrder.UIRemarks = L.Remarks + ": " + productionOrder.Remarks;
                }
            }

            // The display fields must be filled before binding so the repeater shows the formatted
            // values.
            DataRepeater.DataSource = productionOrders;
        }

        private void ButtonReloadReceipt_Click(object sender, EventArgs e) {
            ScreenEvents.OnReload_Pressed(true);
        }

        private void ButtonPostReceipt_Click(object sender, EventArgs e) {
            ScreenEvents.OnPost_Pressed();
        }

	    public override void OnOKClicked() {
            ScreenEvents.OnReceive_Pressed();
        }

        public override void HidePostButton() {
            ButtonPostReceipt.Hide();
        }

        public override void ShowPostButton() {
            ButtonPostReceipt.Show();
        }

        private void ReceiptByProductsScreen_Paint(object sender, PaintEventArgs e) {
            OnPaint(sender, e);
        }
	}
}
