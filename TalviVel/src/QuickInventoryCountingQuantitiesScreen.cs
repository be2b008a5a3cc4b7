/*
 * Runs the quick counting quantities screen for one bin location or, when no bin code is given,
 * for a whole warehouse. It lists the counted stock lines and holds the item, batch/serial, UoM
 * and quantity inputs. Every button, menu option, validation and repeater focus change goes to the
 * QuickInventoryCountingQuantitiesEvents object. That object calls back the public setter, layout
 * and focus methods to shape the form. The three layout methods switch between normal, batch and
 * serial entry by showing the batch/serial box and enabling or disabling quantity input. The
 * focus-search methods cast the data source to List<BinLocationCountedStock>, so FillCountedStocks
 * must be given that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using MelneTor;
using VelmeDor;
using BXMobileLMSData;
using System.Linq;
namespace TalviVel.Screens
{
    public partial class QuickInventoryCountingQuantitiesScreen : LMSScreenBase, IQuickInventoryCountingQuantitiesScreen
    {
        /// <summary>
        /// Id of the single Back menu option, handled in OnOptionClicked.
        /// </summary>
        private const int OPTION_BACK = 1;

        /// <summary>
        /// AppLogicEventHandler must be an QuickInventoryCountingQuantitiesEvents, or every handler that
        /// uses ScreenEvents throws InvalidCastException.
        /// </summary>
        public QuickInventoryCountingQuantitiesEvents ScreenEvents { get { return (QuickInventoryCountingQuantitiesEvents)AppLogicEventHandler; } }
        /// <summary>
        /// Set only by the constructor; an empty value means the screen works on the warehouse
        /// alone.
        /// </summary>
        public string BinLocationCode { get; private set; }
        public string WarehouseCode { get; private set; }
        /// <summary>
        /// True only while FillCountedStocks assigns the data source; the public getter lets
        /// callers tell focus changes caused by binding from those made by the user.
        /// </summary>
        public bool IsInitializing { get; private set; }
        /// <summary>
        /// The OK caption is fixed to L.Finish with no setter, and OnOKClicked maps the button to
        /// OnFinish_Pressed.
        /// </summary>
        public override string OKCaption { get { return L.Finish; } }
        public override IEnumerable<OptionItem> Options { get { return new[] { new OptionItem { Caption = L.Back, ID = OPTION_BACK } }; } }

        #region Screen initialization
        public QuickInventoryCountingQuantitiesScreen(string warehouseCode, string binCode)
        {
            this.InitializeComponent();
            // The caption is a localization key, chosen by the guided-counting configuration flag.
            base.Caption = AppLogic.Configuration.GuidedQuickCounting ? "GuidedQuickCounting" : "QuickCountingShort";

            this.WarehouseCode = warehouseCode;
            this.BinLocationCode = binCode;

            // With a null or empty bin code, the header box is relabelled as warehouse and shows
            // the warehouse code instead.
            if (string.IsNullOrEmpty(this.BinLocationCode))
            {
                this.TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
                this.TextBinLocation.Text = this.WarehouseCode;
            }
            else
            {
                this.TextBinLocation.Text = this.BinLocationCode;
            }

            // The panel is hidden in the designer and serves only as the row template.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }
        #endregion

        #region IQuickInventoryCountingQuantitiesScreen interface members
        /// <summary>
        /// The rows bind ItemCode, BatchNumber, SerialNumber, CountedQuantity and UoM directly.
        /// FocusedChanged raised by the binding comes while IsInitializing is set.
        /// </summary>
        public void FillCountedStocks(List<BinLocationCountedStock> countedStocks)
        {
            this.IsInitializing = true;
            this.DataRepeater.DataSource = countedStocks;
            this.IsInitializing = false;
        }

        public void ResetDataRepeaterFocus()
        {
            // -1 means no row is focused, the same as the designer's starting value.
            this.DataRepeater.FocusedIndex = -1;
        }

        public override void OnOKClicked()
        {
            // The base handler runs before the finish event.
            base.OnOKClicked();
            ScreenEvents.OnFinish_Pressed();
        }
        /// <summary>
        /// Only the Back option is handled; other ids pass only to the base handler.
        /// </summary>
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
        #endregion

        #region Controls event handlers
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click(false);
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonDelete_Click();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextUoMCFL_Pressed();
        }

        private void TextItem_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextItem_CFLClick();
        }

        private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
        }

        private void TextBatchOrSerial_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextBatchOrSerial_Validating(this.TextBatchOrSerial.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
        }

        public void FocusDataRepeaterOnSerialItem(string itemCode, string serialNumber)
        {
            // Focus is left unchanged when the repeater is empty, unbound, or has no matching
            // line.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                // This cast holds only because FillCountedStocks binds a
                // List<BinLocationCountedStock>.
                List<BinLocationCountedStock> stocks = (List<BinLocationCountedStock>)DataRepeater.DataSource;
                // Both item code and serial must match exactly; a null serialNumber matches only
                // lines whose serial is null.
                int index = stocks.FindIndex(stock => stock.ItemCode == itemCode && stock.SerialNumber == serialNumber);
                if (index == -1)
                    return;
                DataRepeater.FocusedIndex = index;
            }
        }

        public void TrySetDataRepeaterFocused(string itemCode, string batchNum, string serialNum, string uom)
        {
            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
            {
                List<BinLocationCountedStock> stocks = (List<BinLocationCountedStock>)this.DataRepeater.DataSource;
                int focusIndex = stocks.FindIndex(
                    stock =>
                    {
                        // Empty batch or serial arguments act as wildcards, but item code and UoM
                        // must always match. Example: item "A", batch "", serial "", UoM "PC"
                        // focuses the first line for "A" in "PC", whatever its batch.
                        if (stock.ItemCode == itemCode)
                            if (string.IsNullOrEmpty(batchNum) || stock.BatchNumber == batchNum)
                                if (string.IsNullOrEmpty(serialNum) || stock.SerialNumber == serialNum)
                                    return stock.UoM == uom;
                        return false;
                    }
                );
                if (focusIndex < 0)
                    return;
                // An already focused matching line is left alone, so no needless focus change is
                // made.
                if (this.DataRepeater.FocusedIndex != focusIndex)
                    this.DataRepeater.FocusedIndex = focusIndex;
            }
        }

        public void SetItemText(string itemText)
        {
            this.TextItem.Text = itemText;
        }

        public void ClearItem()
        {
            this.TextItem.Text = string.Empty;
        }

        public void ClearBatchSerial()
        {
            this.TextBatchOrSerial.Text = string.Empty;
        }

        public void FocusOnItem()
        {
            this.TextItem.Focus();
        }

        public void FocusOnBatchSerial()
        {
            this.TextBatchOrSerial.Focus();
        }

        public void FocusOnQuantity()
        {
            this.TextQuantity.Focus();
        }
        #endregion Controls event handlers
        public void HideBatchSerialLabel()
        {
            this.TextBatchOrSerial.Visible = false;
        }

        public void SetUoMText(string uomName)
        {
            this.TextUoM.Text = uomName;
        }

        public void SetQuantity(string quantityText)
        {
            this.TextQuantity.Text = quantityText;
        }

        public void SetBatchOrSerialNumber(string batchOrSerialNumber)
        {
            this.TextBatchOrSerial.Text = batchOrSerialNumber;
        }

        /// <summary>
        /// Without a batch or serial the batch/serial box is hidden and input starts at quantity.
        /// </summary>
        public void SetNormalLayout()
        {
            this.HideBatchSerialLabel();
            this.TextUoM.Enabled = true;
            this.TextQuantity.Enabled = true;
            this.ButtonAdd.Enabled = true;
            this.ButtonUpdate.Enabled = true;
            this.FocusOnQuantity();
        }

        public void SetBatchLayout()
        {
            EnableTextBatchOrSerial("BatchNumberShort");
            this.TextUoM.Enabled = true;
            this.TextQuantity.Enabled = true;
            this.ButtonAdd.Enabled = true;
            this.ButtonUpdate.Enabled = true;
            this.FocusOnBatchSerial();
        }

        /// <summary>
        /// In serial layout the UoM, quantity, Add and Update are disabled, and input starts at the
        /// serial number.
        /// </summary>
        public void SetSerialLayout()
        {
            EnableTextBatchOrSerial("SerialNumberShort");
            this.TextUoM.Enabled = false;
            this.TextQuantity.Enabled = false;
            this.ButtonAdd.Enabled = false;
            this.ButtonUpdate.Enabled = false;
            this.FocusOnBatchSerial();
        }

        /// <summary>
        /// The caption is a localization key such as "BatchNumberShort"; the box translates it
        /// because TranslateCaption is set in the designer.
        /// </summary>
        private void EnableTextBatchOrSerial(string caption)
        {
            this.TextBatchOrSerial.Caption = caption;
            this.TextBatchOrSerial.Enabled = true;
            this.TextBatchOrSerial.Visible = true;
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // Forwards the newly focused counted line, cast from the repeater's item, to the
            // events side.
            ScreenEvents.OnFocused_Changed((BinLocationCountedStock)DataRepeater.FocusedItem);
        }

        private void TextItem_GotFocus(object sender, EventArgs e)
        {
            // When the item and a visible batch/serial box both hold text, focus skips ahead to
            // quantity. This way, returning to the item field does not make the user step through
            // fields that are already filled.
            if (this.TextItem.Visible && !string.IsNullOrEmpty(this.TextItem.Text) && this.TextBatchOrSerial.Visible && !string.IsNullOrEmpty(this.TextBatchOrSerial.Text))
            {
                this.TextQuantity.Focus();
            }
        }

        /// <summary>
        /// A quick count line carries no batch or serial details, so the detail fields are emptied
        /// for the selected line.
        /// </summary>
        public void FillSpecialFields(BinLocationCountedStock stock)
        {
            this.ClearSpecialFields();
        }

        public void ClearSpecialFields()
        {
            // Only the form's direct children are visited; the value elements inside
            // PanelDataRepeater are not reached.
            foreach (Control control in this.Controls)
            {
                // Controls are matched by Name against the NamedCustomFields batch and serial
                // lists.
                if (NamedCustomFields.BatchFields.Contains(control.Name) || NamedCustomFields.SerialFields.Contains(control.Name))
                {
                    control.Text = string.Empty;
                }
            }
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            KeyPressEventArgs keyPressArgs = (KeyPressEventArgs)e;
            // '\r' is the character Enter produces; Handled keeps it out of the box.
            if (keyPressArgs.KeyChar == '\r')
            {
                keyPressArgs.Handled = true;
                ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
                // OnTextQuantity_Validating always runs first; Add is clicked only if the inner
                // text box then validates.
                if (ValidateQuantityInnerTextBox(this.TextQuantity))
                    ButtonAdd.CustomClick();
            }
        }

        private void InventoryCountingQuantitiesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Passes the paint to the base screen's OnPaint overload that takes the sender and
            // arguments.
            base.OnPaint(sender, e);
        }
    }
}
