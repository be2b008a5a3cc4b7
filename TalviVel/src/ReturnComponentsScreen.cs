/*
 * Reuses the issue-for-production screen to list production orders whose components are returned.
 * FillDataRepeater writes display strings into each order's UI properties, and the inherited
 * repeater elements bind those properties by their DataField names. Reload and post clicks come
 * from the screen's own Comp buttons, because the designer hides the inherited ones. OK raises the
 * return event instead of posting. Showing or hiding the post button acts only on ButtonPostComp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelneTor.Events;
using BXMobileClientFrameworkWM6.Utilities;
using VelmeDor;
using System.Collections;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    public partial class ReturnComponentsScreen : IssueForProductionScreen, MelneTor.Screens.IReturnComponentsScreen
    {
        public new MelneTor.Events.ReturnComponentsEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.ReturnComponentsEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return L.Return;
            }            
        }

        public ReturnComponentsScreen() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null list skips formatting and binds null, which clears the repeater.
        /// </summary>
        public override void FillDataRepeater(List<ProductionOrder> productionOrders)
        {
            if (productionOrders != null)
            {
                foreach (ProductionOrder productionOrder in productionOrders)
                {
                    productionOrder.UIProductionOrderNo = L.DocNumShort + productionOrder.DocNumber;
                    productionOrder.UIDueDate = Utility.ToUIString(productionOrder.DueDate);
                    productionOrder.UIWarehouse = L.WarehouseShort + ": " + productionOrder.Warehouse;
                    // This and the other UI property names must match the DataField strings on the
                    // value elements, or the text won't display.
                    productionOrder.UIProduct = productionOrder.ItemNo + " * " + productionOrder.ItemName;
                    // For example, 2 lines prepared for return out of 5 issued manually shows
                    // L.ReturnedShort, then ": 2 / 5".
                    productionOrder.UILineDetails = L.ReturnedShort + ": " + productionOrder.PreparedForReturnManualLineCount + " / " + productionOrder.LineCountManualIssued;
                    productionOrder.UIRemarks = L.Remarks + ": " + productionOrder.Remarks;
                }
            }
            this.DataRepeater.DataSource = (IList)productionOrders;
        }

        private void ButtonReloadComp_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed(true);
        }

        private void ButtonPostComp_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }

        public override void OnOKClicked()
        {
            ScreenEvents.OnReturn_Pressed();
        }

        public override void HidePostButton()
        {
            // The inherited ButtonPost is already hidden at zero size, so this button is the only
            // post control on the screen.
            ButtonPostComp.Hide();
        }

        public override void ShowPostButton()
        {
            ButtonPostComp.Show();
        }

        private void ReturnComponentsScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
