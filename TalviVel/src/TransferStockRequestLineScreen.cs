/*
 * Shows the lines of a transfer request in a data repeater and passes every user action on to the
 * screen's event logic, reached through ScreenEvents. The logic pushes data in through
 * FillStockTransferRequestLines and the Set, Clear and Focus methods, and reads the focused line
 * back through the TryGet methods. One piece of state is kept here: an item-code filter.
 * SelectOrFilterByItemCode sets it, FillStockTransferRequestLines applies it on every refill, and
 * ClearFilter drops it and asks the logic to reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileLMSData;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Lines of a transfer request (or recommendation draft): a line is chosen by item, and Add
    /// opens its quantities. The bin boxes are shown by ArrangeControls only with optimized
    /// serial handling.
    /// </summary>
    public partial class TransferStockRequestLineScreen : LMSScreenBase, ITransferStockRequestLineScreen
    {
        /// <summary>
        /// Holds the item code whose lines alone are listed; null or empty means no filter. It
        /// stays in force across refills until ClearFilter runs.
        /// </summary>
        private string myItemCodeFilter;

        public TransferStockRequestLineEvents ScreenEvents
        {
            // The base class's handler is cast on every access, so a handler of another type makes
            // any call here throw InvalidCastException.
            get { return (TransferStockRequestLineEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Done; }
        }

        public TransferStockRequestLineScreen()
        {
            InitializeComponent();
            // These links need the controls that InitializeComponent creates, so they must come
            // after it.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        /// <summary>
        /// Shows the bin boxes and moves the list down by their height.
        /// </summary>
        public void ArrangeControls()
        {
            if (!ScreenEvents.OptimizedSerialHandling)
                return;

            // Worked example: if the From box's top is 10 and the To box's bottom is 50, the
            // offset is 50 - 10 + 2 = 42. The list and its scroll bar then shrink by 42 and move
            // down by 42, so their bottom edges stay where they were.
            int offsetValue = TextBinLocationTo.Bottom - TextBinLocationFrom.Top + 2;
            TextBinLocationFrom.Show();
            TextBinLocationTo.Show();
            DataRepeater.Size = new Size(DataRepeater.Width, DataRepeater.Height - offsetValue);
            DataRepeater.Location = new Point(DataRepeater.Left, DataRepeater.Top + offsetValue);
            ScrollBarDataRepeater.Size = new Size(ScrollBarDataRepeater.Width, ScrollBarDataRepeater.Height - offsetValue);
            ScrollBarDataRepeater.Location = new Point(ScrollBarDataRepeater.Left, ScrollBarDataRepeater.Top + offsetValue);
        }

        /// <summary>
        /// The selected line shows the chosen UoM; the others their own.
        /// </summary>
        public void FillStockTransferRequestLines(List<StockTransferLine> stockTransferRequestLines, bool uomChanged)
        {
            // The filter is applied before the display fields are set. ToList builds a new list,
            // so the repeater is bound to the filtered copy, which holds the same line objects.
            if (!string.IsNullOrEmpty(myItemCodeFilter) && stockTransferRequestLines != null)
                stockTransferRequestLines = stockTransferRequestLines.Where(line => line.ItemCode == myItemCodeFilter).ToList();

            if (stockTransferRequestLines != null)
            {
                StockTransferLine selected = ScreenEvents.SelectedStockTransferRequestLine;
                foreach (StockTransferLine line in stockTransferRequestLines)
                {
                    // The selected line is matched by LineNumber, not by reference, so it is still
                    // found when a reload brings new line objects.
                    line.UIUoM = selected != null && selected.LineNumber == line.LineNumber ? ScreenEvents.UoM : line.UoM;
                    line.UILineNumber = L.LineNumShort + line.LineNumber;
                    line.UIItem = line.ItemCode + " * " + line.ItemName;
                    // For strategies the line's full Quantity is used as the open amount;
                    // otherwise OpenQuantity is used.
                    decimal open = ScreenEvents.IsForStrategies ? line.Quantity : line.OpenQuantity;
                    // A zero ItemsPerUnit is treated as 1 so the division cannot throw. For
                    // example, PendingQuantity 24 with ItemsPerUnit 12 gives 2; with ItemsPerUnit
                    // 0 it gives 24.
                    decimal itemsPerUnit = line.ItemsPerUnit == 0 ? 1 : line.ItemsPerUnit;
                    line.UIQuantityDetails = GetQtyDetails(line.PendingQuantity / itemsPerUnit, open) + " " + line.UoM;
                }
            }
            // A null list is bound as well, which leaves the repeater with no lines.
            DataRepeater.DataSource = stockTransferRequestLines;
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void SetRequestNumberText(int requestNumber)
        {
            TextRequestNumber.Text = requestNumber.ToString();
        }

        public void SetQuantity(decimal quantity)
        {
            // A zero quantity leaves the box empty instead of showing a formatted 0.
            TextQuantity.Text = quantity == 0.0M ? string.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void SetUoMText(string uomName)
        {
            TextUoM.Text = uomName;
        }

        public void SetBinLocationFrom(string binLocation)
        {
            TextBinLocationFrom.Text = binLocation;
        }

        public void SetBinLocationTo(string binLocation)
        {
            TextBinLocationTo.Text = binLocation;
        }

        /// <summary>
        /// Drops the item filter; the list is reloaded only when a filter was set.
        /// </summary>
        public void ClearFilter()
        {
            // The old state is read before the field is cleared, because it decides whether a
            // reload is needed.
            bool wasFilterApplied = !string.IsNullOrEmpty(myItemCodeFilter);
            myItemCodeFilter = string.Empty;
            if (wasFilterApplied)
                ScreenEvents.OnReload(false);
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearBinLocationFrom()
        {
            TextBinLocationFrom.Text = string.Empty;
        }

        public void ClearBinLocationTo()
        {
            TextBinLocationTo.Text = string.Empty;
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void FocusOnBinLocationFrom()
        {
            TextBinLocationFrom.Focus();
        }

        public void FocusOnBinLocationTo()
        {
            TextBinLocationTo.Focus();
        }

        /// <summary>
        /// Focuses the item's line; with more than one line of the item the list shows only them.
        /// </summary>
        public void SelectOrFilterByItemCode(string filterByItemCode, List<StockTransferLine> stockTransferLines)
        {
            if (stockTransferLines == null)
                return;

            // Item codes are compared exactly. When no line has the code, neither the filter nor
            // the focus changes.
            List<StockTransferLine> itemLines = stockTransferLines.Where(line => line.ItemCode == filterByItemCode).ToList();
            if (itemLines.Count == 0)
                return;

            // A single matching line is only focused in the full list. Two or more matching lines
            // turn on the filter.
            if (itemLines.Count > 1)
            {
                // The field must be set before the refill, because FillStockTransferRequestLines
                // reads it.
                myItemCodeFilter = filterByItemCode;
                FillStockTransferRequestLines(stockTransferLines, false);
            }
            // Filtering copies references, so the same first matching object is found in the newly
            // bound list.
            DataRepeater.FocusedIndex = DataRepeater.DataSource.IndexOf(itemLines[0]);
        }

        /// <summary>
        /// -1 when no line has the focus.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber()
        {
            StockTransferLine line = TryGetDataRepeaterFocusedTransferLine();
            return line == null ? -1 : line.LineNumber;
        }

        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            // The cast gives null when nothing is bound or the source is not a line list, and then
            // nothing happens.
            List<StockTransferLine> lines = DataRepeater.DataSource as List<StockTransferLine>;
            if (lines == null)
                return;

            // FindIndex returns -1 for a line that is not in the current, possibly filtered, list,
            // and the focus is then left alone.
            int focusIndex = lines.FindIndex(line => line.LineNumber == lineNumber);
            if (focusIndex >= 0 && DataRepeater.FocusedIndex != focusIndex)
                DataRepeater.FocusedIndex = focusIndex;
        }

        public StockTransferLine TryGetDataRepeaterFocusedTransferLine()
        {
            return DataRepeater.FocusedItem as StockTransferLine;
        }

        public override void OnOKClicked()
        {
            // The base handling runs first, and only then is the logic told that Done was pressed.
            base.OnOKClicked();
            ScreenEvents.OnDone_Pressed();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // A null focused item is passed on as null. An item of any other type makes the cast
            // throw.
            ScreenEvents.OnFocused_Changed((StockTransferLine)DataRepeater.FocusedItem);
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Click();
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        private void TextBinLocationFrom_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextBinLocationFrom_Validating(TextBinLocationFrom.Text);
        }

        private void TextBinLocationTo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextBinLocationTo_Validating(TextBinLocationTo.Text);
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            KeyPressEventArgs keyArgs = (KeyPressEventArgs)e;
            // Only Enter is handled here. Marking it Handled stops the text box from processing
            // the key itself.
            if (keyArgs.KeyChar == '\r')
            {
                keyArgs.Handled = true;
                // This makes the same call as the validating handler, so the logic has the typed
                // text before Add is triggered.
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
                // Add is clicked only when the quantity box validates. Otherwise Enter has no
                // further effect.
                if (ValidateQuantityInnerTextBox(TextQuantity))
                    ButtonAdd.CustomClick();
            }
        }

        private void TransferStockRequestLineScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
