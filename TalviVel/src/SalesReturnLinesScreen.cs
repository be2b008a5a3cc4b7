/*
 * Shows the open lines of a sales return delivery in a scrolling list and lets the user pick an
 * item, a unit of measure and a quantity to add or update. The screen keeps almost no logic of its
 * own. Every user action is forwarded to the SalesReturnLinesEvents presenter, which calls back
 * into the public Fill, Set, Focus and Clear methods. Each DeliveryLine gets its display strings
 * written into its UI properties. The designer's value elements read those properties by their
 * DataField names. Two fields carry state between calls: the item-code filter and the first-reload
 * flag.
 */
namespace TalviVel.Screens
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using AppLogicBaseCustomization;
    using BXMobileClientFrameworkWM6.Controls;
    using BXMobileClientFrameworkWM6.UI;
    using MelneTor;
    using MelneTor.Events;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using VelmeDor;
    using AppLogic = MelneTor.AppLogic;

    public partial class SalesReturnLinesScreen : LMSScreenBase, ISalesReturnLinesScreen
    {
        /// <summary>
        /// The explicit cast throws InvalidCastException if the attached handler is of any other
        /// type.
        /// </summary>
        public SalesReturnLinesEvents ScreenEvents
        {
            get
            {
                return (SalesReturnLinesEvents)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// The getter always returns L.Done, so a value assigned through the setter is stored in
        /// the base but never read back here.
        /// </summary>
        public override string OKCaption
        {
            get { return L.Done; }

            set
            {
                base.OKCaption = value;
            }
        }

        public bool PreventFocusChange { get; set; }

        /// <summary>
        /// Makes the first FillDeliveryLines call fill the list without comparing against the
        /// repeater's data source.
        /// </summary>
        private bool myFirstReload = true;

        // OPTION BUTTONS
        protected const int OPTION_PRINT = 3;

        public override bool OptionsEnabled
        {
            get { return this.myIsOptionsEnabled; }
        }

        /// <summary>
        /// Toggled by DisablePrintButton and EnablePrintButton, and read by both OptionsEnabled and
        /// Options.
        /// </summary>
        protected bool myIsOptionsEnabled = true;

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // When options are disabled, the print item is still returned with ID 3, but with
                // an empty caption.
                string printText = this.myIsOptionsEnabled ? L.Print : string.Empty;

                return new[]
                {
                    new OptionItem { Caption = printText, ID = OPTION_PRINT }
                };
            }
        }

        public SalesReturnLinesScreen(SalesReturnType salesReturnType)
        {
            this.InitializeComponent();

            base.Name = SalesReturnLinesEvents.ScreenId(salesReturnType);

            // Any other return type keeps the designer captions "SalesReturnShort" and "Delivery".
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    // Only ByRequest replaces the default captions. These strings are keys
                    // that get translated.
                    base.Caption = "SalesReturnByRequestShort";
                    this.TextDeliveryDocNum.Caption = "SRRequest";

                    break;
            }

            this.ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
            this.ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;

            // The hidden panel holds the value elements bound to UILine, UIItem, UILineStatus,
            // UIWarehouse, UIQuantity and UIIsPrepared.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        /// <summary>
        /// Writes the display strings into each line, then binds the list; a null list is still
        /// assigned, which replaces whatever the repeater showed.
        /// </summary>
        void FillDataRepeater(List<DeliveryLine> listForDataSource)
        {
            if (listForDataSource != null)
            {
                foreach (DeliveryLine deliveryLine in listForDataSource)
                {
                    deliveryLine.UIItem = deliveryLine.ItemCode + " * " + deliveryLine.ItemName;
                    deliveryLine.UILine = L.LineNumShort + deliveryLine.VisualOrder;

                    decimal prepared;
                    decimal quantity;

                    //quantity details
                    if (this.ScreenEvents.SelectedDeliveryLine != null && deliveryLine.LineNumber == this.ScreenEvents.SelectedDeliveryLine.LineNumber)
                    {
                        // Only the presenter's selected line is converted. An item with a UoM
                        // group (UoMGroup >= 0) uses the presenter's chosen UoM. Otherwise the
                        // line's own Unit is used, falling back to the item's inventory UoM name
                        // when Unit is empty.
                        string uom = deliveryLine.Item.UoMGroup >= 0 ? this.ScreenEvents.UoM
                            : string.IsNullOrEmpty(deliveryLine.Unit) ? deliveryLine.Item.InventoryUoMName : deliveryLine.Unit;

                        decimal fromInventoryQtyMultiplier = this.ScreenEvents.GetFromInventoryQtyMultiplier(deliveryLine.Item, uom);
                        deliveryLine.UIUoM = uom;
                        // With a UoM group, both quantities are scaled by ItemsUnitMsr times the
                        // inventory multiplier. For example, remaining 12, ItemsUnitMsr 1 and
                        // multiplier 0.25 show as 3. Without a group the factor is 1.
                        prepared = deliveryLine.PreparedForReturnQuantity * (deliveryLine.Item.UoMGroup >= 0 ? deliveryLine.ItemsUnitMsr * fromInventoryQtyMultiplier : 1);
                        quantity = deliveryLine.RemainingOpenQuantity * (deliveryLine.Item.UoMGroup >= 0 ? deliveryLine.ItemsUnitMsr * fromInventoryQtyMultiplier : 1);
                    }
                    else
                    {
                        // Unselected lines show their stored quantities in the line's UoM,
                        // unconverted.
                        prepared = deliveryLine.PreparedForReturnQuantity;
                        quantity = deliveryLine.RemainingOpenQuantity;
                        deliveryLine.UIUoM = deliveryLine.UoM;
                    }

                    deliveryLine.UIQuantity = GetQtyDetails(prepared, quantity) + " " + deliveryLine.UIUoM;

                    //status
                    deliveryLine.UILineStatus = deliveryLine.LineStatus == BXMobileLMSData.Enums.VVLineStatus.VVLineStatusEnum.Open ?
                        L.Open : L.Closed;

                    //warehouse
                    deliveryLine.UIWarehouse = L.WarehouseShort + ": " + deliveryLine.WarehouseCode;

                    //is prepared
                    deliveryLine.UIIsPrepared = GetPrepared(prepared, quantity);
                }
            }

            this.DataRepeater.DataSource = listForDataSource;
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // Base handling runs before the presenter is told that Done was pressed.
            ScreenEvents.OnButtonDone_Click();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // Only the print option is acted on here; other IDs get base handling only.
            switch (id)
            {
                case OPTION_PRINT:
                    ScreenEvents.OnPrint_Click();
                    break;
            }
        }

        private void ButtonPOI_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPOI_Click();
        }

        public void FillDeliveryLines(List<DeliveryLine> lines, bool uomChanged, bool decoded)
        {
            // With no filter, the list passes through unchanged, including null. With a filter,
            // only lines whose ItemCode equals it exactly are kept.
            List<DeliveryLine> filteredLines =
                string.IsNullOrEmpty(myItemCodeFilter)
                    ? lines
                    : lines == null
                        ? null
                        : lines.Where(line => line.ItemCode == myItemCodeFilter).ToList();

            if (myFirstReload)
            {
                FillDataRepeater(filteredLines);
                myFirstReload = false;
                return;
            }

            List<DeliveryLine> repeaterList = (List<DeliveryLine>)this.DataRepeater.DataSource;

            // Refills when the UoM changed or the content differs from what is bound. In demo mode
            // it always refills.
            if (uomChanged || !DeliveryLineBase.AreTheSame(filteredLines, repeaterList) || AppLogic.DemoMode)
            {
                FillDataRepeater(filteredLines);

                // After a refill with decoded false, the item text and quantity are cleared; with
                // decoded true they are kept.
                if (!decoded)
                {
                    ClearItem();
                    SetQuantity(0);
                }
            }
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // The cancel argument is never set, so validation never keeps focus in the box.
            ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            this.TextQuantity.Focus();
        }

        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }

        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void SetDeliveryText(string delivery)
        {
            this.TextDeliveryDocNum.Text = delivery;
        }

        public void SetQuantity(decimal quantity)
        {
            // Zero shows as an empty box rather than a formatted 0.
            if (quantity == 0.0M)
            {
                this.TextQuantity.Text = string.Empty;
            }
            else
            {
                this.TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
            }
        }

        public void SetUoMText(string uomName)
        {
            this.TextUoM.Text = uomName;
        }

        /// <summary>
        /// Set only by SelectOrFilterByItemCode, cleared by ClearFilter and applied in
        /// FillDeliveryLines.
        /// </summary>
        string myItemCodeFilter;

        public void ClearFilter()
        {
            // The presenter reloads only if a filter was actually active; the item text is cleared
            // in every case.
            bool doUpdate = !string.IsNullOrEmpty(myItemCodeFilter);

            myItemCodeFilter = string.Empty;

            if (doUpdate)
            {
                ScreenEvents.OnReload(true);
            }

            ClearItem();
        }

        public void DisablePrintButton()
        {
            this.myIsOptionsEnabled = false;
            // The main form's menu must be updated as well, because the flag alone changes only
            // what Options and OptionsEnabled return.
            this.MainForm.SetMenuOptionsEnabled(false);
            this.MainForm.SetMenuOptionsText(string.Empty);
            this.MainForm.RefreshScreen(this);
        }

        public void EnablePrintButton()
        {
            this.myIsOptionsEnabled = true;
            this.MainForm.SetMenuOptionsEnabled(true);
            this.MainForm.SetMenuOptionsText(L.Print);
            this.MainForm.RefreshScreen(this);
        }

        public void EnablePOI()
        {
            this.ButtonPOI.Visible = true;
            // The delivery box is shrunk to end at the button's left edge: with the designer
            // positions, 197 - 3 = 194 instead of 234.
            this.TextDeliveryDocNum.Width = this.ButtonPOI.Left - this.TextDeliveryDocNum.Left;
            this.TextDeliveryDocNum.LabelWidthPercent = 37;
        }

        public void EnableImageCapture()
        {
        }

        public void DisableImageCapture()
        {
        }

        void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        /// <summary>
        /// The full list is bound first, and the first line with the given item code gets focus.
        /// Each further match sets the filter and asks the presenter to reload. For example, codes
        /// A, B, A, A focus index 0, then run the filter step at indexes 2 and 3.
        /// </summary>
        public void SelectOrFilterByItemCode(string itemCodeFilter, List<DeliveryLine> deliveryLines)
        {
            FillDataRepeater(deliveryLines);

            if (deliveryLines == null)
            {
                return;
            }

            bool focusIndex = true;

            for (int i = 0; i < deliveryLines.Count; i++)
            {
                if (deliveryLines[i].ItemCode == itemCodeFilter)
                {
                    if (focusIndex)
                    {
                        this.DataRepeater.FocusedIndex = i;
                        focusIndex = false;
                    }
                    else
                    {
                        myItemCodeFilter = itemCodeFilter;
                        ScreenEvents.OnReload(false);

                        if (!string.IsNullOrEmpty(myItemCodeFilter)
                            && this.DataRepeater.DataSource != null)
                        {
                            // Looks for the first filtered line that is not fully prepared. The
                            // quantities are compared as formatted strings, so differences hidden
                            // by QuantityFormat count as equal.
                            int index =
                                ((List<DeliveryLine>)this.DataRepeater.DataSource)
                                .FindIndex(line =>
                                    line.ItemCode == myItemCodeFilter
                                        && line.RemainingOpenQuantity.ToString(ScreenEvents.QuantityFormat) !=
                                           line.PreparedForReturnQuantity.ToString(ScreenEvents.QuantityFormat));

                            // FindIndex returns -1 when every line is prepared, and focus then
                            // falls back to the first row.
                            this.DataRepeater.FocusedIndex = index >= 0 ? index : 0;
                        }
                    }
                }
            }
        }

        void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Click();
        }

        /// <summary>
        /// Returns int.MinValue when there is no data, the list is empty, or nothing is focused.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber()
        {
            if (this.DataRepeater.DataSource != null
                && (this.DataRepeater.DataSource as List<DeliveryLine>).Count > 0
                && this.DataRepeater.FocusedIndex >= 0)
            {
                return (this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex] as DeliveryLine).LineNumber;
            }

            return int.MinValue;
        }

        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            // Negative numbers are ignored, so passing back the int.MinValue from
            // TryGetDataRepeaterFocusedLineNumber does nothing.
            if (lineNumber < 0)
            {
                return;
            }

            if (this.DataRepeater.DataSource != null
                && (this.DataRepeater.DataSource as List<DeliveryLine>).Count > 0)
            {
                // If no line has that number, the index is -1 and that value is assigned.
                var index =
                    ((List<DeliveryLine>)this.DataRepeater.DataSource)
                        .FindIndex(line => line.LineNumber == lineNumber);

                if (this.DataRepeater.FocusedIndex != index)
                {
                    this.DataRepeater.FocusedIndex = index;
                }
            }
        }

        void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The presenter is told about the newly focused line before any correction of the
            // focus.
            this.ScreenEvents.OnFocused_Changed((DeliveryLine)this.DataRepeater.FocusedItem);

            // When focus is lost on a non-empty list, it is moved back to the first row.
            if (this.DataRepeater.DataSource != null
                && ((List<DeliveryLine>)this.DataRepeater.DataSource).Count > 0
                && this.DataRepeater.FocusedIndex == -1)
            {
                this.DataRepeater.FocusedIndex = 0;
            }
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // Enter is marked handled so it is not typed into the box. The presenter validates the
            // text first, and Add is clicked only if ValidateQuantityInnerTextBox accepts it.
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    ButtonAdd.CustomClick();
                }
            }
        }

        private void SalesReturnLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards the form's Paint event to the OnPaint overload that takes the sender.
            this.OnPaint(sender, e);
        }
    }
}
