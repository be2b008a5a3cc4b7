/*
 * Screen for entering counted stock quantities in one bin location or warehouse. Each control
 * event is passed to ScreenEvents, the app-logic handler. That handler calls back through the
 * IInventoryCountingQuantitiesScreen methods to fill the counted list, set field texts, switch
 * input layouts and move focus. FillCountedStocks writes the UI* display properties on each
 * CountedStock before binding the list to DataRepeater. The repeater draws rows through the hidden
 * PanelDataRepeater, whose value elements read those same UI* fields. The focus helpers search the
 * bound list, so they only work after a list has been bound.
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
    public partial class InventoryCountingQuantitiesScreen : LMSScreenBase, IInventoryCountingQuantitiesScreen
    {
        /// <summary>
        /// Option id shown in the options menu and matched in OnOptionClicked.
        /// </summary>
        private const int OPTION_BACK = 1;

        /// <summary>
        /// Every access casts AppLogicEventHandler, so the handler attached to this screen must be
        /// an InventoryCountingQuantitiesEvents or the cast throws.
        /// </summary>
        public InventoryCountingQuantitiesEvents ScreenEvents { get { return (InventoryCountingQuantitiesEvents)AppLogicEventHandler; } }
        /// <summary>
        /// Set only in the constructor; an empty value switches the top field to show the warehouse
        /// instead.
        /// </summary>
        public string BinLocationCode { get; private set; }
        public string WarehouseCode { get; private set; }
        public override string OKCaption { get { return L.Finish; } }
        /// <summary>
        /// A new one-item array is built on each read; Back is the only extra option.
        /// </summary>
        public override IEnumerable<OptionItem> Options { get { return new[] { new OptionItem { Caption = L.Back, ID = OPTION_BACK } }; } }

        #region Screen initialization
        /// <summary>
        /// Receives the warehouse and bin codes fixed for the life of the screen.
        /// </summary>
        public InventoryCountingQuantitiesScreen(string warehouseCode, string binCode)
        {
            this.InitializeComponent();

            this.WarehouseCode = warehouseCode;
            this.BinLocationCode = binCode;

            // With no bin code, the top field is relabelled with the translated "Warehouse" text.
            // The caption is set without a second translation, and the field shows the warehouse
            // code.
            if (string.IsNullOrEmpty(this.BinLocationCode))
            {
                this.TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
                this.TextBinLocation.Text = this.WarehouseCode;
            }
            else
            {
                this.TextBinLocation.Text = this.BinLocationCode;
            }

            // The hidden panel is the row template. Its value elements bind UIItemCode,
            // UIBatchOrSerial and UIQuantity, which FillCountedStocks fills before binding.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }
        #endregion

        #region IInventoryCountingQuantitiesScreen interface members
        /// <summary>
        /// UI logic. Do not move to LogicController
        /// </summary>
        public void FillCountedStocks(List<CountedStock> countedStocks)
        {
            // A null list skips formatting but is still assigned as the data source below.
            if (countedStocks != null)
            {
                foreach (CountedStock countedStock in countedStocks)
                {
                    // Uses the same " * " separator that TextItem is configured with, so the item
                    // text reads as code then name.
                    countedStock.UIItemCode = countedStock.ItemCode + " * " + countedStock.ItemName;
                    // A batch number takes precedence over a serial number; with neither, the
                    // row's batch/serial line is empty.
                    if (!string.IsNullOrEmpty(countedStock.BatchNumber))
                        countedStock.UIBatchOrSerial = L.BatchOrSerialShort + ": " + countedStock.BatchNumber;
                    else if (!string.IsNullOrEmpty(countedStock.SerialNumber))
                        countedStock.UIBatchOrSerial = L.BatchOrSerialShort + ": " + countedStock.SerialNumber;
                    else
                        countedStock.UIBatchOrSerial = string.Empty;
                    // For example, an empty BinLocationCode with WarehouseCode "01" gives the
                    // WarehouseShort text plus ": 01".
                    countedStock.UIBinLocationCode = String.IsNullOrEmpty(countedStock.BinLocationCode) ? L.WarehouseShort + ": " + countedStock.WarehouseCode : countedStock.BinLocationCode;
                    // The shown quantity is counted quantity times multiplier, in the handler's
                    // QuantityFormat, followed by the UoM. For example, 2 × 12 gives "24" plus a
                    // space and the UoM.
                    countedStock.UIQuantity = (countedStock.CountedQuantity * countedStock.QuantityMultiplier).ToString(this.ScreenEvents.QuantityFormat) + " " + countedStock.UoM;
                }
            }
            // Bound only after every row's display fields are set, so the repeater shows the new
            // texts.
            this.DataRepeater.DataSource = countedStocks;
        }

        /// <summary>
        /// Base handling runs first, then the handler's finish step.
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnFinish_Pressed();
        }
        /// <summary>
        /// Ids other than OPTION_BACK get only the base handling.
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
        /// <summary>
        /// The button and choose-from-list handlers only forward to ScreenEvents; the decisions are
        /// made there.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // Passes false for the handler's flag; the Enter key in the quantity box goes through
            // Add instead.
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

        /// <summary>
        /// None of the validating handlers set e.Cancel, so focus always leaves the field. The
        /// handler only receives the current text.
        /// </summary>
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

        /// <summary>
        /// Focuses the first row whose item code and serial number both match. Without a match, the
        /// focused row stays as it was. The cast relies on DataSource being the
        /// List&lt;CountedStock&gt; that FillCountedStocks binds.
        /// </summary>
        public void FocusDataRepeaterOnSerialItem(string itemCode, string serialNumber)
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                List<CountedStock> stocks = (List<CountedStock>)DataRepeater.DataSource;
                int index = stocks.FindIndex(stock => stock.ItemCode == itemCode && stock.SerialNumber == serialNumber);
                if (index == -1)
                    return;
                DataRepeater.FocusedIndex = index;
            }
        }

        /// <summary>
        /// Item code and UoM must match exactly; an empty batch or serial argument matches any row
        /// value. For example, item "A", batch "", serial "S1", uom "pc" picks the first row with
        /// item A, serial S1 and UoM pc, whatever its batch.
        /// </summary>
        public void TrySetDataRepeaterFocused(string itemCode, string batchNum, string serialNum, string uom)
        {
            if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
            {
                List<CountedStock> stocks = (List<CountedStock>)this.DataRepeater.DataSource;
                int focusIndex = stocks.FindIndex(
                    stock =>
                    {
                        if (stock.ItemCode == itemCode)
                            if (string.IsNullOrEmpty(batchNum) || stock.BatchNumber == batchNum)
                                if (string.IsNullOrEmpty(serialNum) || stock.SerialNumber == serialNum)
                                    return stock.UoM == uom;
                        return false;
                    }
                );
                // No match leaves the current focus untouched.
                if (focusIndex < 0)
                    return;
                // Assigns only when the index differs, so an already focused row is not set again.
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
        public void DisableBatchSerialLabel()
        {
            this.TextBatchOrSerial.Enabled = false;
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
        /// The list, its scroll bar and the Delete button appear together. The Counted label sits
        /// in the same area and is shown only while the list is hidden.
        /// </summary>
        public void SetDataRepeaterVisibility(bool visible)
        {
            this.DataRepeater.Visible = visible;
            this.ScrollBarDataRepeater.Visible = visible;
            this.ButtonDelete.Visible = visible;

            this.TextCountedStockNo.Visible = !visible;
        }

        public void SetCountedStockNo(string stockNumber)
        {
            this.TextCountedStockNo.Text = stockNumber;
        }

        /// <summary>
        /// Normal layout: batch/serial input is disabled, UoM, quantity, Add and Update are
        /// enabled, and the cursor goes to quantity.
        /// </summary>
        public void SetNormalLayout()
        {
            this.DisableBatchSerialLabel();
            this.TextUoM.Enabled = true;
            this.TextQuantity.Enabled = true;
            this.ButtonAdd.Enabled = true;
            this.ButtonUpdate.Enabled = true;
            this.FocusOnQuantity();
        }

        /// <summary>
        /// Batch layout: like normal, but the batch/serial field is enabled with the batch caption
        /// and receives focus.
        /// </summary>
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
        /// Serial layout: only the batch/serial field stays editable. UoM, quantity, Add and Update
        /// are disabled.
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
        /// The caption is a key string; the designer sets TranslateCaption on this field.
        /// </summary>
        private void EnableTextBatchOrSerial(string caption)
        {
            this.TextBatchOrSerial.Caption = caption;
            this.TextBatchOrSerial.Enabled = true;
        }

        /// <summary>
        /// The focused row is cast to CountedStock and passed to the handler whenever the
        /// repeater's focus changes.
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((CountedStock)DataRepeater.FocusedItem);
        }

        /// <summary>
        /// Once item and batch/serial are both filled and visible, entering the item field sends
        /// the cursor on to quantity.
        /// </summary>
        private void TextItem_GotFocus(object sender, EventArgs e)
        {
            if (this.TextItem.Visible && !string.IsNullOrEmpty(this.TextItem.Text) && this.TextBatchOrSerial.Visible && !string.IsNullOrEmpty(this.TextBatchOrSerial.Text))
            {
                this.TextQuantity.Focus();
            }
        }

        /// <summary>
        /// A null stock returns at once and leaves the special fields as they are.
        /// </summary>
        public void FillSpecialFields(CountedStock stock)
        {
            if (stock == null)
            {
                return;
            }
            // Only direct children of the screen are scanned. A control counts when its name
            // appears in the batch or serial name lists of NamedCustomFields.
            foreach (Control control in this.Controls)
            {
                // Names that pass this check but have no case below are left unchanged.
                if (NamedCustomFields.BatchFields.Contains(control.Name) || NamedCustomFields.SerialFields.Contains(control.Name))
                {
                    switch (control.Name)
                    {
                        case "#ExpirationDate":
                            // A year of 1900 or earlier, such as an unset DateTime with year 1, is
                            // shown as empty rather than as a date. The same rule applies to the
                            // other three dates.
                            if (stock.BatchExpiryDate.Year > 1900)
                            {
                                control.Text = stock.BatchExpiryDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            }
                            else
                            {
                                control.Text = string.Empty;
                            }
                            break;
                        case "#ManufacturingDate":
                            if (stock.BatchManufacturingDate.Year > 1900)
                            {
                                control.Text = stock.BatchManufacturingDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            }
                            else
                            {
                                control.Text = string.Empty;
                            }
                            break;
                        case "#Details":
                            control.Text = stock.BatchDetails;
                            break;
                        case "#Attribute1":
                            control.Text = stock.BatchAttribute1;
                            break;
                        case "#Attribute2":
                            control.Text = stock.BatchAttribute2;
                            break;
                        case "#SerialExpirationDate":
                            if (stock.SerialExpiryDate.Year > 1900)
                            {
                                control.Text = stock.SerialExpiryDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            }
                            else
                            {
                                control.Text = string.Empty;
                            }
                            break;
                        case "#SerialManufacturingDate":
                            if (stock.SerialManufacturingDate.Year > 1900)
                            {
                                control.Text = stock.SerialManufacturingDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            }
                            else
                            {
                                control.Text = string.Empty;
                            }
                            break;
                        case "#SerialDetails":
                            control.Text = stock.SerialDetails;
                            break;
                        case "#SerialAttribute1":
                            control.Text = stock.SerialAttribute1;
                            break;
                        case "#SerialAttribute2":
                            control.Text = stock.SerialAttribute2;
                            break;
                        case "#Location":
                            control.Text = stock.Location;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Empties every control named in either list, including names the switch above has no case
        /// for.
        /// </summary>
        public void ClearSpecialFields()
        {
            foreach (Control control in this.Controls)
            {
                if (NamedCustomFields.BatchFields.Contains(control.Name) || NamedCustomFields.SerialFields.Contains(control.Name))
                {
                    control.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The cast assumes the control sends KeyPressEventArgs. Keys other than Enter pass through
        /// untouched.
        /// </summary>
        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            KeyPressEventArgs keyPressArgs = (KeyPressEventArgs)e;
            if (keyPressArgs.KeyChar == '\r')
            {
                // Marks Enter as handled, then runs the same validation call as leaving the field.
                // If the base-class check accepts the quantity text, Add is triggered as if it
                // were clicked.
                keyPressArgs.Handled = true;
                ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
                if (ValidateQuantityInnerTextBox(this.TextQuantity))
                    ButtonAdd.CustomClick();
            }
        }

        /// <summary>
        /// Forwards painting to the base OnPaint overload that takes the sender and arguments.
        /// </summary>
        private void InventoryCountingQuantitiesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(sender, e);
        }
    }
}
