/*
 * Runs a Windows Mobile screen for transferring serial-numbered stock between locations. The user
 * enters from and to locations and a serial number, and a data repeater lists the selected
 * transfers. The form holds little logic of its own: each click, validation and focus change goes
 * to the SOTransferQuantitiesSerialEvents object cast from AppLogicEventHandler. That object calls
 * back the public fill, clear, focus and enable methods to update the controls. A location field
 * that has been disabled keeps its text, because the clear and fill methods skip disabled fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicBaseCustomization;
using MelneTor;

namespace TalviVel.Screens
{
    public partial class SOTransferQuantitiesSerialScreen : LMSScreenBase, ITransferStocksQuantitiesSerialScreen, ITransferStocksQuantitiesBaseScreen, ILMSScreen, IMScreenCustomizationServices
    {      
        #region Overrides

        /// <summary>
        /// Option ID that OnOptionClicked matches against; it must stay distinct from any other ID
        /// returned by Options.
        /// </summary>
        const int OPTION_CANCEL = 1;

        public override string OKCaption
        {
            get
            {
                return L.Done;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] {new OptionItem(){Caption = L.Cancel, ID = OPTION_CANCEL}};
            }
        }
        #endregion Overrides

        #region Public Properties

        /// <summary>
        /// The cast throws InvalidCastException if AppLogicEventHandler holds any other type, and
        /// every handler below goes through this property.
        /// </summary>
        public SOTransferQuantitiesSerialEvents ScreenEvents
        { get { return (SOTransferQuantitiesSerialEvents)this.AppLogicEventHandler; } }
        public bool HasTotalQuantity
        {
            get;
            set;
        }
        
        public bool IsFromLocationEnabled
        {
            get
            {
                return TextFromLocation.Enabled;
            }
        }

        public bool IsToLocationEnabled
        {
            get
            {
                return TextToLocation.Enabled;
            }
        }

        #endregion Public Properties

        #region Constructor
        public SOTransferQuantitiesSerialScreen()
        {
            InitializeComponent();
            
            // The designer's hidden panel becomes the repeater's visualizer; its value elements
            // bind UISerialNumber, UIFromBinLocationCode and UIToBinLocationCode, which the loop
            // in FillDataRepeater fills in.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Fills the data repeater.
        /// </summary>
        /// <param name="selectedBinStockTransfersSerial">The selected bin stock transfers.</param>
        public void FillDataRepeater(List<BinStockTransferSerial> selectedBinStockTransfersSerial)
        {
            // A null list skips the formatting loop but is still assigned as DataSource below.
            if (selectedBinStockTransfersSerial != null)
            {
                foreach (var stockTransfer in selectedBinStockTransfersSerial)
                {
                    // Falls back to the warehouse code when no bin code is set, e.g. an empty bin
                    // with warehouse "01" gives the localized From label followed by ": 01".
                    stockTransfer.UIFromBinLocationCode = VelmeDor.L.From + ": " + (string.IsNullOrEmpty(stockTransfer.FromBinLocationCode) ? stockTransfer.FromWarehouseCode : stockTransfer.FromBinLocationCode);
                    stockTransfer.UIToBinLocationCode = VelmeDor.L.To + ": " + (string.IsNullOrEmpty(stockTransfer.ToBinLocationCode) ? stockTransfer.ToWarehouseCode : stockTransfer.ToBinLocationCode);
                    // Only a quantity of exactly 1 with a non-empty serial shows the serial; e.g.
                    // quantity 1 and serial "S1" gives the serial label plus ": S1", while
                    // quantity 3, or quantity 1 with no serial, gives the quantity label plus ":
                    // 3" or ": 1".
                    stockTransfer.UISerialNumber = stockTransfer.Quantity == 1 && !string.IsNullOrEmpty(stockTransfer.SerialNumber) ? VelmeDor.L.SerialShort + ": " + stockTransfer.SerialNumber : VelmeDor.L.Quantity + ": " + stockTransfer.Quantity;
                }
            }
            // The UI fields were written onto the caller's own objects, so the same instances are
            // bound here.
            DataRepeater.DataSource = selectedBinStockTransfersSerial;
        }

        /// <summary>
        /// Sets the display data.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="itemName">Name of the item.</param>
        public void SetDisplayData(string itemCode, string itemName)
        {
            TextItem.Text = itemCode + " * " + itemName;
        }

        /// <summary>
        /// Fills the and disable from location.
        /// </summary>
        /// <param name="binLocationFrom">The warehouse from.</param>
        public void FillAndDisableFromLocation(string binLocationFrom)
        {
            // The text is validated before the field is disabled, so the events object sees the
            // new value at the moment the field is locked.
            TextFromLocation.Text = binLocationFrom;
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
            TextFromLocation.Enabled = false;
        }

        #endregion Public Methods

        #region Overriden Methods

        /// <summary>
        /// Called when [option clicked].
        /// </summary>
        /// <param name="id">The id.</param>
        public override void OnOptionClicked(int id)
        {
            // The base handler runs first; only the Cancel ID is acted on here and any other ID is
            // ignored.
            base.OnOptionClicked(id);
            switch(id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
                default:
                break;
            }
        }

        /// <summary>
        /// Called when [OK clicked].
        /// </summary>
        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // Moving focus away from the field being edited lets its validating handler pass the
            // pending text on before OnButtonDone_Click runs.
            ValidateFields();
            this.ScreenEvents.OnButtonDone_Click();
        }

        #endregion Overriden Methods

        #region Private Methods

        /// <summary>
        /// Handles the Click event of the ButtonDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnDelete_Pressed();
        }

        /// <summary>
        /// Handles the Click event of the ButtonFindStocks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        /// <summary>
        /// TextFromLocations the text box validating.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TextFromLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // The CancelEventArgs is never cancelled, so focus leaves the field whatever the
            // events object decides about the text.
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
        }

        /// <summary>
        /// TextToLocations the text box validating.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TextToLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
        }

        /// <summary>
        /// TextSerialNumber the text box validating.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void TextSerialNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextSerialNumber_Validating(TextSerialNumber.Text);
        }

        #endregion Private Methods
        
        #region ITransferStocksQuantitiesScreen Members

        public void ClearFromLocation()
        {
            // A disabled field holds a value set by DisableBinLocationFrom or
            // FillAndDisableFromLocation, so clearing leaves it unchanged.
            if (!TextFromLocation.Enabled)
                return;
            TextFromLocation.Text = String.Empty;
        }

        public void ClearToLocation()
        {
            if (!TextToLocation.Enabled)
                return;
            TextToLocation.Text = String.Empty;
        }
        public void ClearSerialNumber()
        {
            // Unlike the location fields, the serial number is cleared regardless of its enabled
            // state.
            TextSerialNumber.Text = String.Empty;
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
            // A recommended bin is wrapped in angle brackets, e.g. "B-01" becomes "<B-01>", and
            // otherwise it is shown as given.
            TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
        }

        public void SetToBinLocation(string binLocation, bool isRecommended)
        {
            TextToLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
        }

        public void SetSerialNumber(string serialNumber)
        {
            TextSerialNumber.Text = serialNumber;
        }

        public void DisableBinLocationFrom(string text)
        {
            // While disabled, the field shows the warehouse caption and the given text;
            // EnableBinLocationFrom switches back to the bin caption.
            TextFromLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("WarehouseFromShort"));
            this.TextFromLocation.Text = text;
            this.TextFromLocation.Enabled = false;
        }

        public void EnableBinLocationFrom()
        {
            // Re-enabling changes only the caption and state; the text left from the disabled
            // state stays until it is cleared.
            TextFromLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("FromBinLocationShort"));
            this.TextFromLocation.Enabled = true;
        }

        public void DisableBinLocationTo(string text)
        {
            TextToLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("WarehouseToShort"));
            TextToLocation.Text = text;
            TextToLocation.Enabled = false;
        }

        public void EnableBinLocationTo()
        {
            this.TextToLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("ToBinLocationShort"));
            this.TextToLocation.Enabled = true;
        }

        /// <summary>
        /// Validates the fields.
        /// </summary>
        public void ValidateFields()
        {
            // Focus passes through ButtonFindStocks before the base class's
            // FocusOnFirstEmptyControl picks the next field.
            ButtonFindStocks.Focus();
            FocusOnFirstEmptyControl();
        }

        /// <summary>
        /// Fills the and validate locations.
        /// </summary>
        /// <param name="fromLocationCode">From location code.</param>
        /// <param name="toLocationCode">To location code.</param>
        public void FillAndValidateLocations(string fromLocationCode, string toLocationCode)
        {
            // Only enabled fields take the new codes, but both validations run on whatever each
            // field now holds, so a disabled field's fixed value is validated again. The from
            // location is validated before the to location.
            if (TextFromLocation.Enabled) TextFromLocation.Text = fromLocationCode;
            if (TextToLocation.Enabled) TextToLocation.Text = toLocationCode;
            ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
            ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
        }

        /// <summary>
        /// Fills the total quantity.
        /// </summary>
        /// <param name="totalQuantity">The total quantity of the stock.</param>
        /// <param name="selectedBinQuantity">The quantity of the selected stock.</param>
        /// <param name="qtyMultiplier">multiplier for the unit from item master data</param>
        public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
        {
            // Both quantities are scaled by qtyMultiplier, e.g. selected 2, total 10, multiplier
            // 12 and uom "PCS" give "24" plus the localized "of" plus "120 PCS", each number
            // formatted with QuantityFormat.
            TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat)
                                            + " " + VelmeDor.L.Of + " "
                                            + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat)
                                            + " " + uom;
        }

        /// <summary>
        /// This screen has no quantity entry, so HideSerialField and ClearQuantityField do nothing
        /// and GetTextQuantity returns null.
        /// </summary>
        public void HideSerialField()
        {
        }

        public string GetTextQuantity()
        {
            return null;
        }

        public void ClearQuantityField()
        {
        }

        #endregion

        private void DataRepeater_GotFocus(object sender, EventArgs e)
        {
            // When the repeater gains focus and has items, the first item is selected and the
            // focus-changed handler is called directly so the events object learns of it.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                DataRepeater.FocusedIndex = 0;
                DataRepeater_FocusedChanged(sender, e);
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The `as` cast passes null when no item is focused or the focused item is not a
            // BinStockTransferSerial.
            ScreenEvents.OnFocused_Changed(DataRepeater.FocusedItem as BinStockTransferSerial);
        }

        /// <summary>
        /// ButtonDummy is a zero-size button placed after the input fields in tab order. When it
        /// receives focus, it sends focus to the first visible, empty location field and otherwise
        /// to the serial number field.
        /// </summary>
        void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            if (TextFromLocation.Visible && string.IsNullOrEmpty(TextFromLocation.Text))
                TextFromLocation.Focus();
            else if (TextToLocation.Visible && string.IsNullOrEmpty(TextToLocation.Text))
                TextToLocation.Focus();
            else
                TextSerialNumber.Focus();
        }

        private void TransferStocksSerialQuantitiesScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards the form's Paint event to the base OnPaint overload that takes both the
            // sender and the event arguments.
            this.OnPaint(sender, e);
        }       

    }
}
