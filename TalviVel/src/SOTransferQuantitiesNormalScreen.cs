/*
 * Shows one item's stock-transfer quantities and forwards every user action to the
 * SOTransferQuantitiesNormalEvents object that ScreenEvents casts from AppLogicEventHandler; the
 * logic answers by calling the public setters here. Transfer lines arrive through
 * FillDataRepeater, get display strings written into their UI fields, and are bound to the
 * repeater. When the repeater's focused row changes, that line is passed back to the logic. The
 * from and to boxes switch between an editable bin mode and a locked warehouse mode, and the clear
 * and fill methods skip locked boxes. AppLogicEventHandler must hold a
 * SOTransferQuantitiesNormalEvents before any handler, or any method that reads QuantityFormat,
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;


namespace TalviVel.Screens
{
  public partial class SOTransferQuantitiesNormalScreen : LMSScreenBase, ITransferStocksQuantitiesNormalScreen
  {
    /// <summary>
    /// OnOptionClicked matches the ID handed back by the framework against this value, so it must
    /// equal the ID that Options gives the Cancel item.
    /// </summary>
    private const int OPTION_CANCEL = 2;

    /// <summary>
    /// Gets the screen events.
    /// </summary>
    /// <value>The screen events.</value>
    public SOTransferQuantitiesNormalEvents ScreenEvents
    {
      // This is a hard cast: it throws if the handler is some other type and yields null if none
      // is set, so every forwarding call below depends on it.
      get { return (SOTransferQuantitiesNormalEvents)AppLogicEventHandler; }
    }

    /// <summary>
    /// Gets the caption of the OK button.
    /// </summary>
    public override string OKCaption
    {
      get { return L.Done; }
    }

    /// <summary>
    /// Gets any additional options this screen shows.
    /// </summary>
    public override IEnumerable<OptionItem> Options
    {
      get { return new[] { new OptionItem { Caption = L.Cancel, ID = OPTION_CANCEL } }; }
    }

    public bool HasTotalQuantity { get; set; }

    /// <summary>
    /// DisableBinLocationFrom and FillAndDisableFromLocation turn this off, and
    /// EnableBinLocationFrom turns it back on.
    /// </summary>
    public bool IsFromLocationEnabled
    {
      get { return TextFromLocation.Enabled; }
    }

    public bool IsToLocationEnabled
    {
      get { return TextToLocation.Enabled; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SOTransferQuantitiesNormalScreen"/> class.
    /// </summary>
    public SOTransferQuantitiesNormalScreen()
    {
      InitializeComponent();

      // The hidden panel serves as the row template; its value elements bind
      // UIFromBinLocationCode, UIToBinLocationCode and UIQuantity, which FillDataRepeater fills.
      DataRepeater.Visualizer = PanelDataRepeater;
      DataRepeater.ScrollBar = ScrollBarDataRepeater;
    }

    /// <summary>
    /// Fills the data repeater by selected bin stock transfers.
    /// </summary>
    /// <param name="selectedBinStockTransfersNormal">The selected bin stock transfers normal.</param>
    public void FillDataRepeater(List<BinStockTransferNormal> selectedBinStockTransfersNormal)
    {
      if (selectedBinStockTransfersNormal != null)
      {
        // The items are changed in place; a null list skips the formatting but is still assigned
        // as the data source.
        foreach (BinStockTransferNormal binStockTransferNormal in selectedBinStockTransfersNormal)
        {
          // An empty bin code falls back to the warehouse code, so a line with no from bin and
          // warehouse "01" shows the From label followed by "01".
          binStockTransferNormal.UIFromBinLocationCode = L.From + ": " + (!string.IsNullOrEmpty(binStockTransferNormal.FromBinLocationCode) ? binStockTransferNormal.FromBinLocationCode : binStockTransferNormal.FromWarehouseCode);
          binStockTransferNormal.UIToBinLocationCode = L.To + ": " + (!string.IsNullOrEmpty(binStockTransferNormal.ToBinLocationCode) ? binStockTransferNormal.ToBinLocationCode : binStockTransferNormal.ToWarehouseCode);
          // The shown quantity is scaled by QtyMultiplier: a Quantity of 2 with a multiplier of 12
          // shows 24, then the UoM.
          binStockTransferNormal.UIQuantity = (binStockTransferNormal.Quantity * binStockTransferNormal.QtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + binStockTransferNormal.UoM;
        }
      }
      DataRepeater.DataSource = selectedBinStockTransfersNormal;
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

    public void FillAndDisableFromLocation(string binLocationFrom)
    {
      TextFromLocation.Text = binLocationFrom;
      // Validation runs while the box is still enabled, so the logic processes the prefilled value
      // before the box is locked.
      ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
      TextFromLocation.Enabled = false;
    }

    /// <summary>
    /// Called when an option (not OK) is clicked.
    /// </summary>
    public override void OnOptionClicked(int id)
    {
      // Only Cancel is handled here; any other ID goes no further than the base class.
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

      ScreenEvents.OnButtonDone_Click();
    }

    protected void ButtonUpdate_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnButtonUpdate_Click();
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnButtonAdd_Click();
    }

    private void ButtonFindStocks_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnFindStocks_Pressed();
    }

    private void TextUoM_CFLClick(object sender, EventArgs e)
    {
      ScreenEvents.OnTextUoM_Pressed();
    }

    private void TextFromLocation_TextBoxValidating(object sender, CancelEventArgs e)
    {
      ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
    }

    private void TextToLocation_TextBoxValidating(object sender, CancelEventArgs e)
    {
      ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
    }

    private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
    {
      ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
    }

    public void ClearFromLocation()
    {
      // A disabled box holds a locked value, such as the warehouse set by DisableBinLocationFrom,
      // so clearing leaves it as is.
      if (!TextFromLocation.Enabled)
        return;
      TextFromLocation.Text = string.Empty;
    }

    public void ClearToLocation()
    {
      if (!TextToLocation.Enabled)
        return;
      TextToLocation.Text = string.Empty;
    }

    public void FocusOnFromLocation()
    {
      TextFromLocation.Focus();
    }

    public void FocusOnToLocation()
    {
      TextToLocation.Focus();
    }

    public void FocusOnQuantity()
    {
      TextQuantity.Focus();
    }

    public void SetFromBinLocation(string binLocation, bool isRecommended)
    {
      // A recommended location is wrapped in angle brackets, so "A-01" becomes "<A-01>"; otherwise
      // the code is shown as given.
      TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
    }

    public void SetToBinLocation(string binLocation, bool isRecommended)
    {
      TextToLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
    }

    public void SetUoMText(string uomName)
    {
      TextUoM.Text = uomName;
    }

    public void SetQuantity(decimal quantity)
    {
      // Zero shows as an empty box rather than a formatted zero.
      if (quantity == (decimal)0.0)
      {
        TextQuantity.Text = string.Empty;
        return;
      }
      TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
    }

    public void DisableBinLocationFrom(string text)
    {
      // The caption is translated here, so it is set without a second translation; the locked text
      // is the warehouse value passed in.
      TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseFromShort"));
      TextFromLocation.Text = text;
      TextFromLocation.Enabled = false;
    }

    public void EnableBinLocationFrom()
    {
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

    public void FillAndValidateLocations(string fromLocationCode, string toLocationCode)
    {
      // Only enabled boxes get the new codes, but both boxes are validated, so locked values are
      // checked again too.
      if (TextFromLocation.Enabled)
        TextFromLocation.Text = fromLocationCode;
      if (TextToLocation.Enabled)
        TextToLocation.Text = toLocationCode;
      ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
      ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
    }

    public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
    {
      // Both figures are scaled by the multiplier: selected 3, total 10 and multiplier 2 show 6,
      // the Of label, 20, then the UoM.
      TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
    }

    private void DataRepeater_GotFocus(object sender, EventArgs e)
    {
      // When the repeater gains focus and has rows, the first row is focused and the change
      // handler is called directly, so the logic learns about row 0.
      if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
      {
        DataRepeater.FocusedIndex = 0;
        DataRepeater_FocusedChanged(sender, e);
      }
    }

    private void DataRepeater_FocusedChanged(object sender, EventArgs e)
    {
      // The focused row object is cast to BinStockTransferNormal, so the data source must hold
      // only such lines.
      ScreenEvents.OnFocused_Changed((BinStockTransferNormal)DataRepeater.FocusedItem);
    }

    private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
    {
      // Marking Enter as handled stops the key from reaching the box; the box is then validated
      // and, if the inner check passes, Add is clicked in code.
      if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Enter)
      {
        ((KeyPressEventArgs)e).Handled = true;
        ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        if (ValidateQuantityInnerTextBox(TextQuantity))
          ButtonAdd.CustomClick();
      }
    }

    private void TransferStocksQuantitiesScreen_Paint(object sender, PaintEventArgs e)
    {
      // The Paint event is passed on to the base screen's OnPaint overload.
      OnPaint(sender, e);
    }
  }
}
