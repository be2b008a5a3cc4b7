/*
 * Shows a production order's lines for by-product receipt, with each line's prepared and open
 * quantities, and passes user actions on to a ReceiptByProductsLinesEvents object taken from
 * AppLogicEventHandler. That events object drives the screen through the
 * IReceiptByProductsLinesScreen methods. FillProductionOrderLines refreshes the list,
 * SelectOrFilterByItemCode focuses or filters after an item code is entered, and setters fill the
 * order, item, UoM and quantity fields. Display text is written onto each ProductionOrderLine's UI
 * properties before binding, because the repeater's value elements read those fields. An item
 * filter kept in myItemCodeFilter stays in force across reloads until ClearFilter empties it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

namespace TalviVel.Screens
{
    public partial class ReceiptByProductsLinesScreen : LMSScreenBase, IReceiptByProductsLinesScreen
    {
        /// <summary>
        /// Item number used by FillProductionOrderLines to narrow the list; null or empty means
        /// every line is shown.
        /// </summary>
        protected string myItemCodeFilter;
        /// <summary>
        /// Forces the first FillProductionOrderLines call to bind; later calls bind only when
        /// something changed.
        /// </summary>
        protected bool myFirstReload = true;

        /// <summary>
        /// The cast throws unless the screen's AppLogicEventHandler is a
        /// ReceiptByProductsLinesEvents.
        /// </summary>
        public ReceiptByProductsLinesEvents ScreenEvents
        {
            get { return (ReceiptByProductsLinesEvents)AppLogicEventHandler; }
        }

        public override bool OptionsEnabled
        {
            get { return false; }
        }

        public override string OKCaption
        {
            get { return L.OK; }
        }

        public ReceiptByProductsLinesScreen()
        {
            InitializeComponent();

            // The prepared flag is drawn as a check-mark image rather than as text.
            this.ValueElementIsPrepared.ValueType = Types.Image;
            this.ValueElementIsPrepared.ImageType = ImageType.CheckMark;

            // PanelDataRepeater is hidden and serves as the row template the repeater draws for
            // each line.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        public void FillDataRepeater(List<ProductionOrderLine> productionOrderLines)
        {
            // Read before rebinding, because assigning DataSource below replaces both the focus
            // and the count.
            int selectedIndex = DataRepeater.FocusedIndex;
            int count = (DataRepeater.DataSource == null) ? 0 : DataRepeater.DataSource.Count;
            if (productionOrderLines != null)
            {
                foreach (ProductionOrderLine line in productionOrderLines)
                {
                    line.UILineNo = L.LineNumShort + line.VisualOrder;
                    line.UIItem = line.ItemNo + " * " + line.ItemName;

                    // By-product receipts count against the planned quantity not yet received.
                    decimal preparedQty = line.PreparedForReceiptByProductQuantity;
                    decimal openQty = line.PlannedQuantity - Math.Abs(line.IssuedQuantity);
                    // Only the selected line is shown in the screen's chosen unit.
                    if (ScreenEvents.SelectedProductionOrderLine != null && line.LineNumber == ScreenEvents.SelectedProductionOrderLine.LineNumber)
                    {
                        // An item with a UoM group (UoMGroup >= 0) uses the screen's chosen unit;
                        // otherwise the line's own unit is used, or the item's inventory unit when
                        // the line has none.
                        string uom = (line.Item.UoMGroup >= 0) ? ScreenEvents.UoM : (String.IsNullOrEmpty(line.UoM) ? line.Item.InventoryUoMName : line.UoM);
                        // Both quantities are multiplied by this factor: with a multiplier of 0.5,
                        // prepared 10 and open 20 become 5 and 10.
                        decimal multiplier = ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, uom);
                        line.UIUoM = uom;
                        preparedQty *= multiplier;
                        openQty *= multiplier;
                    }
                    else
                    {
                        // Other lines keep their own unit, and their quantities are left
                        // unconverted.
                        line.UIUoM = line.UoM;
                    }

                    // The detail text and the prepared flag are computed from the same quantities,
                    // in the unit stored in UIUoM.
                    line.UIQuantityDetails = GetQtyDetails(preparedQty, openQty) + " " + line.UIUoM;
                    line.UIWarehouse = L.WarehouseShort + ": " + line.Warehouse;
                    line.UIIsPrepared = GetPrepared(preparedQty, openQty);
                }
            }

            DataRepeater.DataSource = productionOrderLines;

            // Focus is restored only when the line count is unchanged. For example, 5 lines before
            // and 5 after keep row 2 focused, while a different count leaves the old index unused.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count == count)
            {
                DataRepeater.FocusedIndex = selectedIndex;
            }
        }

        #region IReceiptByProductsLinesScreen Members

        public void FillProductionOrderLines(List<ProductionOrderLine> productionOrderLines, bool uomChanged)
        {
            // The filter is applied before the comparison below, so unchanged filtered lines do
            // not cause a rebind.
            List<ProductionOrderLine> lines = (String.IsNullOrEmpty(myItemCodeFilter) || productionOrderLines == null) ? productionOrderLines : productionOrderLines.Where(line => line.ItemNo == myItemCodeFilter).ToList();

            if (myFirstReload)
            {
                FillDataRepeater(lines);
                myFirstReload = false;
            }
            else
            {
                // FillDataRepeater always binds a List<ProductionOrderLine> or null, which is what
                // this cast expects.
                List<ProductionOrderLine> currentLines = (List<ProductionOrderLine>)DataRepeater.DataSource;
                // A rebind also clears the item and quantity fields, so it happens only for a UoM
                // change, different lines or demo mode; otherwise the user's input is kept.
                if (uomChanged || !ProductionOrderLine.AreTheSame(lines, currentLines) || AppLogic.DemoMode)
                {
                    FillDataRepeater(lines);
                    ClearItem();
                    SetQuantity(0.0m);
                }
            }
        }

        public void SelectOrFilterByItemCode(string itemCodeFilter, List<ProductionOrderLine> productionOrderLines)
        {
            FillDataRepeater(productionOrderLines);
            if (productionOrderLines == null)
            {
                return;
            }

            // A single matching line is focused; a second match switches to filtering by the item.
            bool firstMatchingLine = true;
            for (int i = 0; i < productionOrderLines.Count; i++)
            {
                if (productionOrderLines[i].ItemNo == itemCodeFilter)
                {
                    if (firstMatchingLine)
                    {
                        DataRepeater.FocusedIndex = i;
                        firstMatchingLine = false;
                    }
                    else
                    {
                        // The filter is stored before OnReload(false), so later
                        // FillProductionOrderLines calls show only this item's lines.
                        myItemCodeFilter = itemCodeFilter;
                        ScreenEvents.OnReload(false);
                        if (DataRepeater.DataSource != null)
                        {
                            List<ProductionOrderLine> lines = DataRepeater.DataSource as List<ProductionOrderLine>;
                            // Prefers the first line of the item whose prepared quantity differs
                            // from its open quantity once both are formatted with QuantityFormat.
                            // Comparing the formatted text ignores differences below the shown
                            // precision. Row 0 is used when every line matches.
                            int index = lines.FindIndex(l => l.ItemNo == myItemCodeFilter &&
                                                             l.PreparedForReceiptByProductQuantity.ToString(ScreenEvents.QuantityFormat) !=
                                                             (l.PlannedQuantity - Math.Abs(l.IssuedQuantity)).ToString(ScreenEvents.QuantityFormat));
                            DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                        }
                    }
                }
            }
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void SetProductionOrder(string productionOrderText, DateTime dueDate)
        {
            TextProductionOrder.Text = productionOrderText + Utility.ToUIString(dueDate);
        }

        public void SetUoMText(string uomName)
        {
            TextUoM.Text = uomName;
        }

        public void SetQuantity(decimal quantity)
        {
            // Zero is shown as an empty box.
            TextQuantity.Text = quantity == 0.0m ? String.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearFilter()
        {
            // A reload is needed only when a filter was active; without one, the list is already
            // unfiltered.
            bool reload = !String.IsNullOrEmpty(myItemCodeFilter);
            myItemCodeFilter = string.Empty;

            if (reload)
            {
                ScreenEvents.OnReload(true);
            }

            // The item text is cleared whether or not a reload happened.
            ClearItem();
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        /// <summary>
        /// Returns Int32.MinValue when nothing is focused, which TrySetDataRepeaterFocusedLineNumber
        /// ignores.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber()
        {
            // All three checks keep the indexer within range: a null or empty list, or
            // FocusedIndex -1, returns the sentinel.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
            {
                return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as ProductionOrderLine).LineNumber;
            }
            return Int32.MinValue;
        }

        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            // Negative numbers, including the Int32.MinValue sentinel, leave the focus unchanged.
            if (lineNumber < 0)
            {
                return;
            }

            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                List<ProductionOrderLine> lines = DataRepeater.DataSource as List<ProductionOrderLine>;
                // FindIndex returns -1 when no line has this number, and the assignment below then
                // sets FocusedIndex to -1.
                int index = lines.FindIndex(line => line.LineNumber == lineNumber);
                if (DataRepeater.FocusedIndex != index)
                {
                    DataRepeater.FocusedIndex = index;
                }
            }
        }

        #endregion

        #region Event handlers

        public override void OnOKClicked()
        {
            // The base handling runs before the Done action is passed on.
            base.OnOKClicked();
            ScreenEvents.OnButtonDone_Click();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Pressed();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            KeyPressEventArgs ex = (KeyPressEventArgs)e;
            // Enter validates the quantity and then acts as Add.
            if (ex.KeyChar == '\r')
            {
                // Marking the key as handled keeps the Enter character out of the text box.
                ex.Handled = true;
                // The quantity is always passed to the events object, even when the local check
                // below fails.
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                // Add is triggered only when ValidateQuantityInnerTextBox accepts the box's
                // content.
                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    ButtonAdd.CustomClick();
                }
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // FocusedItem is passed through the cast unchanged, so the events object receives
            // whatever line the repeater reports as focused.
            ScreenEvents.OnFocused_Changed((ProductionOrderLine)DataRepeater.FocusedItem);
        }

        private void ReceiptByProductsLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            // Painting is passed on to the OnPaint(sender, e) overload.
            OnPaint(sender, e);
        }

        #endregion
    }
}
