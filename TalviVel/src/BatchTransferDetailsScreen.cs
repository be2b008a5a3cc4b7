using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFramework;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
  /// <summary>
  /// Batch transfer details screen
  /// </summary>
  public partial class BatchTransferDetailsScreen : LMSScreenBase, IBatchTransferDetailsScreen
  {

    /// <summary>
    /// The <see cref="BatchTransferDetailsEvents"/> of the current app.
    /// </summary>
    public BatchTransferDetailsEvents ScreenEvents
    {
      get { return (BatchTransferDetailsEvents) AppLogicEventHandler; }
    }

    /// <summary>
    /// Returns the text which will be used for OK button.
    /// </summary>
    public override string OKCaption
    {
      get
      {
        return L.Done;
      }
    }

    /// <summary>
    /// Control whether Options menu item on nomePanel is enabled. By default SystemInfo and Options groups are visible, but can be overridden.
    /// </summary>
    public override bool OptionsEnabled
    {
      get { return false; }
    }

    /// <summary>
    /// Creates the screen and connects the data repeater to its visualizer and scroll bar
    /// </summary>
    public BatchTransferDetailsScreen()
    {
      InitializeComponent();
      // The panel acts as the row template for the repeater; its value elements bind to the UI*
      // properties set in FillDataRepeater.
      DataRepeater.Visualizer = PanelDataRepeater;
      DataRepeater.ScrollBar = ScrollBarDataRepeater;
    }

    /// <summary>
    /// Puts all items from the list to data repeater
    /// </summary>
    /// <param name="listForDataSource">List for filling</param>
    public void FillDataRepeater(List<BinLocationStock> listForDataSource)
    {
      // A null list skips the display fields, which are filled in place on the same objects the
      // repeater binds to.
      if (listForDataSource != null)
      {
        foreach (BinLocationStock binLocationStock in listForDataSource)
        {
          // string iteration. Based on BinLocationDetailsScreen.FillWarehouseBinLocationList implementation
          binLocationStock.UIBinLocationCode = string.IsNullOrEmpty(binLocationStock.BinLocationCode)
                                               ? (L.WarehouseShort + ": " + binLocationStock.WarehouseCode)
                                               : binLocationStock.BinLocationCode;
          binLocationStock.UIItemCode = binLocationStock.ItemCode + " * " + binLocationStock.ItemName;
          // Batch items show the batch number, serial items the serial number; any other item type
          // shows an empty string, so the column stays blank.
          binLocationStock.UIBatchSerial = binLocationStock.ItemType == ItemType.Batch
                                             ? binLocationStock.BatchNumber
                                             : binLocationStock.ItemType == ItemType.Serial
                                                 ? binLocationStock.SerialNumber
                                                 : string.Empty;
          // Quantity is formatted with the app's QuantityFormat and followed by the unit of
          // measure, e.g. 12.5 with "0.00" and "kg" gives "12.50 kg".
          binLocationStock.UIOnHandQuantity = binLocationStock.OnHandQuantity.ToString(ScreenEvents.QuantityFormat) +
                                              " " + binLocationStock.UoM;
        }
      }
      // The data source is assigned even when the list is null, so a null input still replaces
      // whatever the repeater showed before.
      DataRepeater.DataSource = listForDataSource;
    }

    /// <summary>
    /// Implementation for OK button click event
    /// </summary>
    public override void OnOKClicked()
    {
      // The base handling runs before the done event is raised.
      base.OnOKClicked();
      ScreenEvents.OnDone_Click();
    }

    /// <summary>
    /// Delete button click. Delgate to event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Arguments</param>
    private void ButtonDelete_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnDelete_Click();
    }

    /// <summary>
    /// Sets text for batch number textbox
    /// </summary>
    /// <param name="batchNumberText">Text</param>
    public void SetBatchNumberText(string batchNumberText)
    {
      TextBatchNumber.Text = batchNumberText;
    }

    /// <summary>
    /// Sets text for sales order textbox
    /// </summary>
    /// <param name="docEntry">Document entry</param>
    /// <param name="cardName">Card name</param>
    public void SetSalesDocText(int docEntry, string cardName)
    {
      // Shown as the document entry and the card name joined by " * ".
      TextSalesOrder.Text = docEntry + " * " + cardName;
    }

    /// <summary>
    /// Focus has changed event
    /// </summary>
    /// <param name="sender">Obj</param>
    /// <param name="e">Arguments</param>
    private void DataRepeater_FocusedChanged(object sender, EventArgs e)
    {
      // The focused item is cast to BinLocationStock, so the data source must only hold that type.
      ScreenEvents.OnFocused_Changed((BinLocationStock) DataRepeater.FocusedItem);
    }

    /// <summary>
    /// On paint
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Arguments</param>
    private void BatchTransferDetailsScreen_Paint(object sender, PaintEventArgs e)
    {
      OnPaint(sender, e);
    }
  }
}
