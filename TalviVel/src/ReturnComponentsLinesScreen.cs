/*
 * Shows a production order's lines for returning components, reusing the issue-for-production
 * lines screen but sending the Add and Update buttons to the return events.
 * FillProductionOrderLines filters the incoming lines by item code, then calls FillDataRepeater,
 * which builds each line's display text and binds the list to DataRepeater. After the first fill,
 * the list is redrawn only when something changed, and the item and quantity entry is then reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;
using AppLogicBaseCustomization;
using MelneTor;
using BXMobileClientFramework;

namespace TalviVel.Screens
{


    public class ReturnComponentsLinesScreen : IssueForProductionLinesScreen, IReturnComponentsLinesScreen, IIssueForProductionLinesScreen, ILMSScreen, IMScreenCustomizationServices
    {
        private System.ComponentModel.IContainer components;

        public new ReturnComponentsLinesEvents ScreenEvents
        {
            get { return (ReturnComponentsLinesEvents)base.AppLogicEventHandler; }
        }
        public ReturnComponentsLinesScreen()
            : base()
        {
            InitializeComponent();

            // InitializeComponent has already attached ButtonAddComp_Click and
            // ButtonUpdateComp_Click, so removing these handlers leaves only the ones that call
            // ScreenEvents. If a handler was never attached, the removal does nothing.
            ButtonAdd.Click -= new EventHandler(ButtonAdd_Click);
            ButtonUpdate.Click -= new EventHandler(ButtonUpdate_Click);
        }

        public override void FillDataRepeater(List<ProductionOrderLine> productionOrderLines)
        {
            if (productionOrderLines != null)
            {
             

                foreach (ProductionOrderLine line in productionOrderLines)
                {

                    line.UILineNo = L.LineNumShort + line.VisualOrder;
                    line.UIItem = line.ItemNo + " * " + line.ItemName;
                    decimal preparedForReturnQty;
                    decimal issuedQty;

                    // Only the selected line is converted into the UoM chosen on the screen. For
                    // example, with a multiplier of 12 and a PreparedForReturnQuantity of 2, it
                    // shows 24. Other lines keep their own UoM and quantities.
                    if (ScreenEvents.SelectedProductionOrderLine != null && line.LineNumber == ScreenEvents.SelectedProductionOrderLine.LineNumber)
                    {
                        decimal qtyMultiplier = ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, ScreenEvents.UoM);
                        line.UIUoM = ScreenEvents.UoM;
                        preparedForReturnQty = line.PreparedForReturnQuantity * qtyMultiplier;
                        issuedQty = line.IssuedQuantity * qtyMultiplier;
                    }
                    else
                    {
                        preparedForReturnQty = line.PreparedForReturnQuantity;
                        issuedQty = line.IssuedQuantity;
                        line.UIUoM = line.UoM;
                    }
                    line.UIQuantityDetails = GetQtyDetails(preparedForReturnQty, issuedQty, null) + " " + line.UIUoM;
                    line.UIWarehouse = L.WarehouseShort + ": " + line.Warehouse;

                    // Prepared is judged from the same converted quantities that are displayed, so
                    // the flag matches the shown numbers.
                    line.UIIsPrepared = GetPrepared(preparedForReturnQty, issuedQty);
                }
            }

            // A null list is bound as-is and shows no rows.
            DataRepeater.DataSource = productionOrderLines;
        }


        public override void FillProductionOrderLines(List<ProductionOrderLine> productionOrderLines, bool uomChanged)
        {
            List<ProductionOrderLine> lines = null;
            if (productionOrderLines != null)
            {
                // Matching on ItemNo is exact. With no filter, the caller's list itself is used
                // rather than a copy.
                if (!string.IsNullOrEmpty(myItemCodeFilter))
                {  //Filter lines based on item
                    lines = productionOrderLines.Where(line => line.ItemNo == myItemCodeFilter).ToList<ProductionOrderLine>();
                }
                else
                {
                    lines = productionOrderLines;
                }
            }
            // The first call always fills without comparing, because DataRepeater has no earlier
            // data source yet.
            if (myFirstReload)
            {
                FillDataRepeater(lines);
                myFirstReload = false;
            }
            else
            {
                // DataSource is only ever set to a List by FillDataRepeater, so this cast holds.
                List<ProductionOrderLine> dataSource = (List<ProductionOrderLine>)DataRepeater.DataSource;
                // Redrawing only on a UoM change, changed lines or demo mode keeps a refresh with
                // identical data from clearing what the user has entered.
                if (uomChanged || (!ProductionOrderLine.AreTheSame(lines, dataSource)) || AppLogic.DemoMode)
                {
                    FillDataRepeater(lines);
                    ClearItem();
                    SetQuantity(0);
                }
            }
        }

        #region UI Events process
        private void ButtonAddComp_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdateComp_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        private void ReturnComponentsLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
        #endregion

        /// <summary>
        /// Frees the designer's component container before the base screen disposes its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdateComp_Click);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAddComp_Click);
            // 
            // ReturnComponentsLinesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF((float)96, (float)96);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReturnComponentsShort";
            this.IsFocusingEnabled = false;
            this.Name = "ReturnComponentsLinesScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReturnComponentsLinesScreen_Paint);
            this.ResumeLayout(false);
        }
    }
}
