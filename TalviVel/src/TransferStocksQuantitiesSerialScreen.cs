/*
 * Entry screen for moving stock between bin or warehouse locations, with a list of the transfer
 * lines collected so far. Text-box validation, button clicks and menu options pass the raw text or
 * action to ScreenEvents, which is the application-logic handler cast to
 * TransferStocksQuantitiesSerialEvents. That logic calls back the public methods here to fill,
 * clear, focus, enable or disable fields. FillDataRepeater builds the display strings on each
 * transfer line before binding them to the list, so the designer's value elements can show them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    /// <summary>
    /// Represents Transfer Stock Serial screen in ALDERO Mobile LMS.
    /// </summary>
    public partial class TransferStocksQuantitiesSerialScreen : LMSScreenBase, ITransferStocksQuantitiesSerialScreen
    {
        /// <summary>
        /// Option ID for the Cancel menu entry; OnOptionClicked matches it.
        /// </summary>
        private const int OPTION_CANCEL = 1;

        public MelneTor.Events.TransferStocksQuantitiesSerialEvents ScreenEvents
        {
            // Throws an InvalidCastException if the screen was given an event handler of any other
            // type.
            get { return (MelneTor.Events.TransferStocksQuantitiesSerialEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get {

                // "Post" only when the screen is not opened from a transfer request and multi-item
                // transfers are disabled; every other combination shows "Done".
                if (!ScreenEvents.IsFromTransferRequest && !TransferStocksEvents.MultiItemStockTransfersEnabled)
                    return VelmeDor.L.Post;

                return VelmeDor.L.Done;
            }
        }

        #region Options

        public override IEnumerable<OptionItem> Options
        {
            get {
                // A new list is built on each read, holding Cancel as its one entry.
                List<OptionItem> options = new List<OptionItem>();
                options.Add(new OptionItem { Caption = VelmeDor.L.Cancel, ID = OPTION_CANCEL });
                return options; 
            }
        }

        #endregion

        public TransferStocksQuantitiesSerialScreen()
		{
			InitializeComponent();

            // The hidden panel and its three value elements serve as the row template for every
            // list entry.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

        public void FillDataRepeater(List<BinStockTransferSerial> selectedBinStockTransfersSerial) {

            if (null != selectedBinStockTransfersSerial)
            {
                foreach (var binStockTransferSerial in selectedBinStockTransfersSerial)
                {
                    // An empty bin code falls back to the warehouse code, so a line with no
                    // from-bin and warehouse W1 shows "From: W1".
                    binStockTransferSerial.UIFromBinLocationCode = VelmeDor.L.From + ": " + (!string.IsNullOrEmpty(binStockTransferSerial.FromBinLocationCode) ? binStockTransferSerial.FromBinLocationCode : binStockTransferSerial.FromWarehouseCode);
                    binStockTransferSerial.UIToBinLocationCode = VelmeDor.L.To + ": " + (!string.IsNullOrEmpty(binStockTransferSerial.ToBinLocationCode) ? binStockTransferSerial.ToBinLocationCode : binStockTransferSerial.ToWarehouseCode);
                    
                    // The serial is shown only for a quantity of exactly 1 with a non-empty
                    // serial; quantity 3 shows "Quantity: 3" instead.
                    binStockTransferSerial.UISerialNumber = (binStockTransferSerial.Quantity == 1 && !String.IsNullOrEmpty(binStockTransferSerial.SerialNumber)) ? VelmeDor.L.SerialShort + ": " + binStockTransferSerial.SerialNumber 
                        : VelmeDor.L.Quantity + ": " + binStockTransferSerial.Quantity.ToString();
                }
            }
            // Bound even when the list is null, so a null argument replaces the previous rows.
            DataRepeater.DataSource = selectedBinStockTransfersSerial;
        }

        #region Implementation of ITransferStocksQuantitiesSerialScreen

        public void SetDisplayData(string itemCode, string itemName)
        {
            // For example, item A100 named Bolt shows "A100 * Bolt".
            TextItem.Text = itemCode+" * "+itemName;
        }

        public void FillAndDisableFromLocation(string binLocationFrom)
        {
            TextFromLocation.Text = binLocationFrom;
            // Validation runs before the field is disabled so the logic still receives the value,
            // because the disabled field can no longer raise its own validating event.
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
            TextFromLocation.Enabled = false;
        }
        #endregion

		#region BXMobileClientFrameworkWM6.MBcBusinessScreen Members

        public override void OnOptionClicked(int id)
        {
            // Base handling runs first, then Cancel is passed to the logic.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }


        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // Moving focus away from the field being edited raises its validating handler, so the
            // latest text reaches the logic before Done or Post is handled.
            ValidateFields();
            ScreenEvents.OnButtonDoneOrPost_Click();           
        }

		#endregion

		#region Events
        #region Button Events

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnDelete_Pressed();
        }

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        #endregion

        #region Text Box Events
        private void TextFromLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
        }

        private void TextToLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
        }

        private void TextSerialNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextSerialNumber_Validating(TextSerialNumber.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }
        #endregion

        public void ClearFromLocation()
        {
            // Disabled fields keep their text, so a warehouse set by DisableBinLocationFrom
            // survives a clear.
            if (TextFromLocation.Enabled)
                TextFromLocation.Text = string.Empty;
        }

        public void ClearToLocation()
        {
            if (TextToLocation.Enabled)
                TextToLocation.Text = string.Empty;
        }

        public void ClearSerialNumber()
        {
            TextSerialNumber.Text = string.Empty;
        }

        public void FocusOnFromLocation()
        {
            TextFromLocation.Focus();
        }

        public void FocusOnToLocation()
        {
            TextToLocation.Focus();
        }

        public void FocusOnSerialNumber()
        {
            TextSerialNumber.Focus();
        }

        public void SetFromBinLocation(string binLocation, bool isRecommended)
        {
            // A recommended location is wrapped in angle brackets, so B-01 becomes "<B-01>";
            // otherwise the text is shown as given.
            TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}",(isRecommended ? "<" : ""),(isRecommended ? ">" : ""));
        }

        public void SetToBinLocation(string binLocation, bool isRecommended)
        {
            TextToLocation.Text = string.Format("{0}" + binLocation + "{1}", (isRecommended ? "<" : ""), (isRecommended ? ">" : ""));
        }

        public void SetSerialNumber(string serialNumber)
        {
            TextSerialNumber.Text = serialNumber;
        }

        public void DisableBinLocationFrom(string text)
        {
            // The caption switches to the translated warehouse label while the field shows a fixed
            // warehouse and cannot be edited.
            TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseFromShort"));
            TextFromLocation.Text = text;
            TextFromLocation.Enabled = false;
        }

        public void EnableBinLocationFrom()
        {
            // Restores the bin-location caption; the existing text is left in place.
            TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("FromBinLocationShort"));
            TextFromLocation.Enabled = true;
        }

        public void DisableBinLocationTo(string text)
        {
            TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseToShort"));
            TextToLocation.Text = text;
            TextToLocation.Enabled = false;
        }
        public void EnableBinLocationTo()
        {
            TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("ToBinLocationShort"));
            TextToLocation.Enabled = true;
        }

        public void ValidateFields()
        {
            // Focusing the find-stocks button first forces validation of the current field, then
            // focus moves to the first empty control.
            ButtonFindStocks.Focus();
            FocusOnFirstEmptyControl();
        }

        #endregion

        public void FillAndValidateLocations(string fromLocationCode, string toLocationCode)
        {
            // Only enabled fields are overwritten, but both locations are validated afterwards,
            // including a fixed one.
            if (TextFromLocation.Enabled)
                TextFromLocation.Text = fromLocationCode;

            if (TextToLocation.Enabled)
                TextToLocation.Text = toLocationCode;

            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
           
        }

        public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // Both quantities are scaled by the multiplier; selected 2, total 5, multiplier 12 and
            // unit PCS give "24 of 60 PCS" in the screen's quantity format.
            TextTotalQuantity.Text = (selectedBinQuantity*qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + VelmeDor.L.Of + " " + (totalQuantity*qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
        }

        public bool HasTotalQuantity { get; set; }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        public bool IsFromLocationEnabled
        {
            get {return TextFromLocation.Enabled;}
        }

        public bool IsToLocationEnabled
        {
            get { return TextToLocation.Enabled; }
        }

        public void HideSerialField()
        {
            TextSerialNumber.TabStop = false;
            TextSerialNumber.Visible = false;
        }

        public string GetTextQuantity()
        {
            return TextQuantity.Text;
        }

        public void ClearQuantityField() {
            TextQuantity.Text = string.Empty;
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e) {

            // Enter is consumed here; a valid quantity then triggers the Add button as if clicked,
            // and an invalid one leaves the text for correction.
            if ((e as KeyPressEventArgs).KeyChar == '\r')
            {
               (e as KeyPressEventArgs).Handled = true;
               if (this.ValidateQuantityInnerTextBox(TextQuantity)) {
                   this.ButtonAdd.CustomClick();
               }
            }
        }

        private void DataRepeater_GotFocus(object sender, EventArgs e)
        {
            // On entering a non-empty list, the first row is selected and the logic is told,
            // because setting the index here does not by itself pass the row to the logic.
            if ((DataRepeater.DataSource != null) && (DataRepeater.DataSource.Count > 0))
            {
                DataRepeater.FocusedIndex = 0;
                DataRepeater_FocusedChanged(sender, e);
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // FocusedItem is cast to a transfer line, since the list is only bound to
            // BinStockTransferSerial objects.
            ScreenEvents.OnFocused_Changed((BinStockTransferSerial)DataRepeater.FocusedItem);
        }

        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            // The zero-sized button acts as a focus redirect, sending focus to the first visible
            // empty location field: from, then to.
            if ((TextFromLocation.Visible) && (string.IsNullOrEmpty(TextFromLocation.Text)))
            {
                TextFromLocation.Focus();
                return;
            }

            if ((TextToLocation.Visible) && (string.IsNullOrEmpty(TextToLocation.Text)))
            {
                TextToLocation.Focus();
                return;
            }

            // The serial field gets focus only when the screen has no custom fields; otherwise
            // focus stays on the hidden button.
            if (CustomFields.Count == 0)
                TextSerialNumber.Focus();
        }

        private void TransferStocksSerialQuantitiesScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint events are forwarded to the base OnPaint overload that takes the sender and
            // arguments.
            this.OnPaint(sender, e);
        }
    }
}
