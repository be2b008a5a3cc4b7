/*
 * Shows the lines of one pick list in a data repeater and passes every button, option, validation
 * and focus change to the PickingLinesEvents handler, which drives the screen back through its
 * public methods. myLines keeps every row of the last fill, and the bin and item filter fields
 * decide which of those rows are bound. Every rebind goes through FillDataRepeater, so whatever
 * filter is active is applied. FillPickListLines and FillDataRepeaterSpeedMode replace the rows,
 * SelectOrFilterByBinOrItemCode sets the focus or a filter, and ClearFilter removes the filter
 * again.
 */
namespace TalviVel.Screens
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using BXMobileClientFrameworkWM6.UI;
    using BXMobileClientFrameworkWM6.Utilities;
    using MelneTor.Events;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using VelmeDor;

    public partial class PickingLinesScreen : LMSScreenBase, IPickingLinesScreen
    {
        /// <summary>
        /// The only option this screen offers; OnOptionClicked matches this id.
        /// </summary>
        private const int OPTION_BACK = 2;

        /// <summary>
        /// All rows of the last fill, before filtering, so ClearFilter can show the whole list
        /// again without a new fill.
        /// </summary>
        private List<PickListLineSerBatBin> myLines;
        /// <summary>
        /// When a bin filter is set it overrides the item filter in IsFilterMatch. Batch and serial
        /// filters only narrow an item match, and on their own they never cause filtering.
        /// </summary>
        private string myBinCodeFilter;
        private string myItemCodeFilter;
        private string myBatchNumberFilter;
        private string mySerialNumberFilter;

        #region Properties

        public PickingLinesEvents ScreenEvents
        {
            // The handler must be a PickingLinesEvents; otherwise every event below throws
            // InvalidCastException.
            get { return (PickingLinesEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Pick; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[]
                {
                    new OptionItem(){ Caption = L.Back, ID = OPTION_BACK },
                };
            }
        }
        #endregion

        #region Methods

        public PickingLinesScreen()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the panel and scroll bar it wires
            // to the repeater are created there.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // The base handling runs before the pick event is raised.
            ScreenEvents.OnPick_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Rows of the last fill that pass the bin or item filter; with no filter, all rows.
        /// </summary>
        private List<PickListLineSerBatBin> Filtered(List<PickListLineSerBatBin> lines)
        {
            // A null list, or no bin and no item filter, returns the same list instance unchanged.
            if (lines == null || (string.IsNullOrEmpty(myBinCodeFilter) && string.IsNullOrEmpty(myItemCodeFilter)))
                return lines;
            // For example, with bin filter B1, only the rows whose BinCode is B1 are kept, in
            // their current order.
            return lines.Where(IsFilterMatch).ToList();
        }

        private bool IsFilterMatch(PickListLineSerBatBin sbb)
        {
            // When a bin filter is set, only the bin is compared, whatever item, batch or serial
            // filters are set.
            if (!string.IsNullOrEmpty(myBinCodeFilter))
                return sbb.BinCode == myBinCodeFilter;
            // The item code must match exactly, and empty batch or serial filters accept any row.
            // For example, item A with serial S1 also matches a row whose own serial is S2 when
            // one of its merged rows has S1.
            return sbb.ItemCode == myItemCodeFilter
                && (string.IsNullOrEmpty(myBatchNumberFilter) || sbb.BatchNumber == myBatchNumberFilter)
                && (string.IsNullOrEmpty(mySerialNumberFilter) || sbb.SerialNumber == mySerialNumberFilter
                    || (sbb.MergedSerBatBins != null && sbb.MergedSerBatBins.Any(merged => merged.SerialNumber == mySerialNumberFilter)));
        }

        private void FillDataRepeater(List<PickListLineSerBatBin> lines)
        {
            this.DataRepeater.DataSource = Filtered(lines);
        }

        /// <summary>
        /// Fills the display values of the rows (only those of onlyLineNumber when it is given and
        /// the others already have them) and shows them in the visual order of the pick list, or
        /// by bin and item when it has none.
        /// </summary>
        public void FillPickListLines(List<PickListLineSerBatBin> pickListLineSBBs, int? onlyLineNumber, bool hasCustomVisualOrder)
        {
            if (pickListLineSBBs != null)
            {
                foreach (var sbb in pickListLineSBBs)
                {
                    // A row with no UIItem gets its display values even when only one line number
                    // is requested, so that no row is ever shown without them.
                    if (!onlyLineNumber.HasValue || sbb.LineNumber == onlyLineNumber.Value || sbb.UIItem == null)
                        ScreenEvents.SetUIDetails(sbb);
                }
                // OrderBy returns a new list, so the caller's list is not reordered. Equal keys
                // keep their incoming order.
                pickListLineSBBs = hasCustomVisualOrder
                    ? pickListLineSBBs.OrderBy(sbb => sbb.VisualOrder).ToList()
                    : pickListLineSBBs.OrderBy(sbb => sbb.AlternativeSortCode).ThenBy(sbb => sbb.BinCode).ThenBy(sbb => sbb.ItemCode).ToList();
            }
            // myLines keeps the sorted list, or null, so later filtering and focus work on the
            // displayed order.
            myLines = pickListLineSBBs;
            FillDataRepeater(myLines);
        }

        /// <summary>
        /// Speed mode: the rows come ordered and with their display values; focusOnIdx below zero
        /// leaves the focus as it is.
        /// </summary>
        public void FillDataRepeaterSpeedMode(List<PickListLineSerBatBin> serBatBins, int focusOnIdx)
        {
            myLines = serBatBins;
            FillDataRepeater(myLines);
            // The index is checked against the bound list, which may be filtered. For example,
            // with 3 rows shown, an index of 3 leaves the focus unchanged.
            if (focusOnIdx >= 0 && DataRepeater.DataSource != null && focusOnIdx < DataRepeater.DataSource.Count)
                DataRepeater.FocusedIndex = focusOnIdx;
        }

        public void SetDisplayData(int absEntry, DateTime pickDate)
        {
            // For example, entry 15 shows as "15 * " followed by the formatted date.
            TextPickList.Text = absEntry + " * " + Utility.ToUIString(pickDate);
        }

        public void SetCustomer(string customerData)
        {
            TextCustomer.Text = customerData;
        }

        public void ClearCustomer()
        {
            TextCustomer.Text = string.Empty;
        }

        public void SetBinLocation(string binLocation)
        {
            TextBinCode.Text = binLocation;
        }

        public void ClearBinCode()
        {
            TextBinCode.Text = string.Empty;
        }

        public void FocusOnBinCode()
        {
            TextBinCode.Focus();
        }

        public void SetBinTextToBinOrItem()
        {
            TextBinCode.Caption = "BinOrItemCode";
        }

        /// <summary>
        /// Focuses the first row of the bin, or of the item (and batch or serial when given). If
        /// more rows match, the list is filtered down to them.
        /// </summary>
        public void SelectOrFilterByBinOrItemCode(string filterByBinLocationCode, string filterByItemCode, string filterByBatchNumber, string filterBySerialNumber, List<PickListLineSerBatBin> serBatBins, bool hasCustomVisualOrder)
        {
            // Filters are cleared first so the full list is bound, and focus indexes then match
            // positions in serBatBins.
            myBinCodeFilter = null;
            myItemCodeFilter = null;
            myLines = serBatBins;
            FillDataRepeater(myLines);
            if (serBatBins == null)
                return;

            myBinCodeFilter = filterByBinLocationCode;
            myItemCodeFilter = filterByItemCode;
            myBatchNumberFilter = filterByBatchNumber;
            mySerialNumberFilter = filterBySerialNumber;
            List<PickListLineSerBatBin> matches = serBatBins.Where(IsFilterMatch).ToList();
            // For example, bin B1 holding three rows rebinds the list to those three rows and
            // focuses the first one.
            if (matches.Count > 1)
            {
                FillDataRepeater(myLines);
                DataRepeater.FocusedIndex = 0;
            }
            else
            {
                // With zero or one match the filter is dropped and the full list stays bound. A
                // single match is focused at its index in serBatBins, which is also its index in
                // the repeater.
                myBinCodeFilter = null;
                myItemCodeFilter = null;
                if (matches.Count == 1)
                    DataRepeater.FocusedIndex = serBatBins.IndexOf(matches[0]);
            }
        }

        public void ClearFilter()
        {
            // The list is rebound only when a bin or item filter was active, because batch and
            // serial filters alone never filter anything.
            var refill = !string.IsNullOrEmpty(myBinCodeFilter) || !string.IsNullOrEmpty(myItemCodeFilter);
            myBinCodeFilter = null;
            myItemCodeFilter = null;
            myBatchNumberFilter = null;
            mySerialNumberFilter = null;
            if (refill)
                FillDataRepeater(myLines);
        }

        public void ClearSelection()
        {
            // An index of -1 means no row has focus, which is also the repeater's initial value.
            DataRepeater.FocusedIndex = -1;
        }

        /// <summary>
        /// Streamlined picking takes a quantity on this screen, shown above the list.
        /// </summary>
        public void SetStreamlinedLayout(bool streamLinedPicking)
        {
            TextQuantity.Visible = streamLinedPicking;
            // When the quantity box is hidden, the repeater moves up to the box's top edge. When
            // it is shown, the repeater starts 2 px below it.
            DataRepeater.Location = new System.Drawing.Point(DataRepeater.Location.X, streamLinedPicking ? TextQuantity.Bottom + 2 : TextQuantity.Top);
            // The repeater and the scroll bar both stretch down to 2 px above the clear line
            // button, and then the scroll bar is aligned to the repeater's top.
            DataRepeater.Height = ScrollBarDataRepeater.Height = ButtonClearLine.Top - 2 - DataRepeater.Top;
            ScrollBarDataRepeater.Top = DataRepeater.Top;
        }

        public void HideDeliverButton()
        {
            ButtonDeliver.Hide();
        }

        public void SetDeliverCaptionWithoutTranslation(string caption)
        {
            ButtonDeliver.SetCaptionWithoutTranslate(caption);
        }

        public void SetClearLineButtonVisibility(bool visible)
        {
            ButtonClearLine.Visible = visible;
        }

        /// <summary>
        /// Item, batch, serial and bin of the focused row; null values and int.MinValue when no row
        /// has focus.
        /// </summary>
        public void TryGetDataRepeaterFocused(out string itemCode, out string batchNumber, out string serialNumber, out int binInternalNumber, bool isWarehouseBinManaged)
        {
            // The as cast gives null when no row has focus, and every output then gets its "none"
            // value.
            var sbb = DataRepeater.FocusedItem as PickListLineSerBatBin;
            itemCode = sbb == null ? null : sbb.ItemCode;
            batchNumber = sbb == null ? null : sbb.BatchNumber;
            serialNumber = sbb == null ? null : sbb.SerialNumber;
            // Without bin management the bin is reported as int.MinValue, so
            // TrySetDataRepeaterFocused ignores it.
            binInternalNumber = sbb == null || !isWarehouseBinManaged ? int.MinValue : sbb.BinInternalNumber;
        }

        public void TrySetDataRepeaterFocused(string itemCode, string batchNumber, string serialNumber, int binInternalNumber, bool isWarehouseBinManaged)
        {
            // Only the bound, possibly filtered, list is searched, so a row that is filtered out
            // is not found and the focus stays as it is.
            var lines = DataRepeater.DataSource as List<PickListLineSerBatBin>;
            if (itemCode == null || lines == null)
                return;
            // Batch and serial are compared with ==, so a null value matches only null. The bin is
            // compared only for warehouses with bin management.
            var index = lines.FindIndex(sbb => sbb.ItemCode == itemCode && sbb.BatchNumber == batchNumber && sbb.SerialNumber == serialNumber
                && (!isWarehouseBinManaged || sbb.BinInternalNumber == binInternalNumber));
            // The focus is set only when a match exists at a different index than the focused one.
            if (index >= 0 && DataRepeater.FocusedIndex != index)
                DataRepeater.FocusedIndex = index;
        }

        #endregion

        #region Control events

        private void TextBinCode_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // The text is only forwarded; e.Cancel is never set, so focus can always leave the
            // box.
            ScreenEvents.OnTextBinCode_Validating(TextBinCode.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        private void ButtonDeliver_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnDeliver_Pressed();
        }

        private void ButtonClearLine_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnClearLine_Pressed();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item is cast directly. No focus passes null, while an item of another
            // type would throw.
            ScreenEvents.OnFocused_Changed((PickListLineSerBatBin)DataRepeater.FocusedItem);
        }

        private void PickingLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        #endregion
    }
}
