/*
 * Shows the lines of a goods receipt in a data repeater and lets the user enter warehouse, item,
 * UoM and quantity for a new or changed line. Every button, lookup, validation and focus event
 * goes to the GoodsReceiptLinesEvents handler, and that handler drives the screen back through the
 * Set, Clear and Focus methods. The only state the screen keeps itself is an item code filter.
 * FillDataRepeater applies that filter and builds each line's display strings.
 * SelectOrFilterByItemAndWarehouseCode turns the filter on when an item and warehouse match more
 * than one line, and ClearFilter turns it off; reloads are requested from the events object.
 */
namespace TalviVel.Screens
{
  using System;
  using System.Linq;
  using System.Windows.Forms;
  using BXMobileClientFramework;
  using BXMobileClientFrameworkWM6;
  using BXMobileClientFrameworkWM6.UI;
  using MelneTor.Events;
  using MelneTor.Screens;
  using BXMobileLMSData;
  using VelmeDor;

  public partial class GoodsReceiptLinesScreen : LMSScreenBase, IGoodsReceiptLinesScreen
  {
    /// <summary>
    /// Option id offered by Options and matched in OnOptionClicked, so both must use this constant.
    /// </summary>
    private const int OPTION_BACK = 2;
    /// <summary>
    /// Null or empty means no filtering; otherwise only lines with exactly this item code are
    /// shown.
    /// </summary>
    private string myItemCodeFilter;

    public GoodsReceiptLinesScreen()
    {
      this.InitializeComponent();
      // The hidden panel is the row template; its value elements read the UIItem, UIWarehouse and
      // UIQuantity fields that FillDataRepeater fills on each line.
      this.DataRepeater.Visualizer = this.PanelDataRepeater;
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
    }

    public new GoodsReceiptLinesEvents ScreenEvents
    {
      // Casts the generic handler, so a handler of any other type fails here with an
      // InvalidCastException.
      get { return (GoodsReceiptLinesEvents)AppLogicEventHandler; }
    }

    public override string OKCaption
    {
      // The OK caption is always empty and OKEnabled is always false, so Back in Options is the
      // only way out; the setter still stores the value in the base.
      get { return string.Empty; }
      set { base.OKCaption = value; }
    }

    public override System.Collections.Generic.IEnumerable<OptionItem> Options
    {
      get
      {
        return new OptionItem[] { new OptionItem() { Caption = VelmeDor.L.Back, ID = OPTION_BACK } };
      }
    }

    public override bool OKEnabled
    {
      get { return false; }
    }

    public void FillDataRepeater(System.Collections.Generic.List<BXMobileLMSData.GoodsReceiptPOLine> receiptLines)
    {
      if (!string.IsNullOrEmpty(this.myItemCodeFilter))
      {
        // The null-conditional keeps a null list null instead of throwing.
        receiptLines = receiptLines?.Where(line => line.ItemCode == this.myItemCodeFilter).ToList();
      }

      if (receiptLines != null)
      {
        foreach (var receiptLine in receiptLines)
        {
          receiptLine.UIItem = string.Concat(VelmeDor.L.ItemShort, ": ", receiptLine.ItemCode, " * ", receiptLine.ItemName);
          var inventoryUoM = receiptLine.Item.InventoryUoMName;
          // Lines whose item has a UoMGroup of 0 or more use UoMCode; otherwise they use Unit.
          // Either way an empty value falls back to the item's inventory UoM name.
          var receiptLineUoM = receiptLine.Item.UoMGroup >= 0 ?
            (string.IsNullOrEmpty(receiptLine.UoMCode) ? inventoryUoM : receiptLine.UoMCode) :
            (string.IsNullOrEmpty(receiptLine.Unit) ? inventoryUoM : receiptLine.Unit);
          receiptLine.UIUoM = receiptLineUoM;
          // The multiplier applies only to items with a UoM group. For example, Quantity 2 with a
          // multiplier of 12 is shown as "24 " plus the UoM, formatted with QuantityFormat.
          var quantityMultiplier = receiptLine.Item.UoMGroup >= 0 ? this.ScreenEvents.GetFromInventoryQtyMultiplier(receiptLine.Item, receiptLineUoM) : 1;
          var displayedQuantity = receiptLine.Quantity * quantityMultiplier;
          receiptLine.UIQuantity = string.Concat(displayedQuantity.ToString(this.ScreenEvents.QuantityFormat), " ", receiptLine.UIUoM);
          receiptLine.UIWarehouse = string.Concat(VelmeDor.L.WarehouseShort, ": ", receiptLine.WarehouseCode);
        }
      }

      // Assigned even when the list is null or filtered down to nothing, so the repeater never
      // keeps showing stale lines.
      this.DataRepeater.DataSource = receiptLines;
    }

    public override void OnOptionClicked(int id)
    {
      base.OnOptionClicked(id);

      switch (id)
      {
        case OPTION_BACK:
          this.ScreenEvents.OnBack_Click();
          break;
      }
    }

    public override void OnOKClicked()
    {
      base.OnOKClicked();
    }

    private void DataRepeater_FocusedChanged(object sender, EventArgs e)
    {
      this.ScreenEvents.OnFocused_Changed((GoodsReceiptPOLine)this.DataRepeater.FocusedItem);
    }

    private void ButtonAdd_Click(object sender, EventArgs e)
    {
      this.ScreenEvents.OnAdd_Click();
    }

    private void ButtonUpdate_Click(object sender, EventArgs e)
    {
      this.ScreenEvents.OnUpdate_Click();
    }

    /// <summary>
    /// Does nothing unless there are at least two lines. The first line that matches both codes
    /// gets focus. A second match sets the item filter and reloads at once. With no second match
    /// the filter is cleared and the screen reloads. Example: with lines A/W1, B/W1, A/W1 and
    /// arguments A and W1, index 0 is focused, then index 2 sets the filter to A.
    /// </summary>
    public void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, System.Collections.Generic.List<BXMobileLMSData.GoodsReceiptPOLine> receiptLines)
    {
      if (receiptLines != null && receiptLines.Count > 1)
      {
        // Stays true until the first matching line is seen.
        var hasFoundBefore = true;
        for (var i = 0; i < receiptLines.Count; i++)
        {
          var receiptLine = receiptLines[i];
          if (receiptLine.ItemCode == filterByItemCode && receiptLine.WarehouseCode == filterByWarehouseCode)
          {
            if (hasFoundBefore)
            {
              this.DataRepeater.FocusedIndex = i;
              hasFoundBefore = false;
            }
            else
            {
              // The filter uses only the item code, so lines for the same item in other warehouses
              // stay visible as well.
              this.myItemCodeFilter = filterByItemCode;
              this.ScreenEvents.ReloadWithoutFocusChange(null, null, false);
              return;
            }
          }
        }

        this.myItemCodeFilter = string.Empty;
        this.ScreenEvents.ReloadWithoutFocusChange(null, null, false);
      }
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

    public void ClearWarehouse()
    {
      this.TextWarehouse.Text = string.Empty;
    }

    public void ClearPrice()
    {
      this.TextPrice.Text = string.Empty;
    }

    public void ClearAccount()
    {
      this.TextAccount.Text = string.Empty;
    }

    public void SetUoMText(string uom)
    {
      // An empty UoM falls back to the UoM code of the selected UoM group details in the events
      // object.
      this.TextUoM.Text = string.IsNullOrEmpty(uom) ? this.ScreenEvents.SelectedUoMGroupDetailsUoMCode : uom;
    }

    public void SetItemText(string itemText)
    {
      this.TextItem.Text = itemText;
    }

    public void SetQuantityText(string quantityText)
    {
      this.TextQuantity.Text = quantityText;
    }

    public void SetWarehouseText(string warehouseText)
    {
      this.TextWarehouse.Text = warehouseText;
    }

    public void SetPriceText(string priceText)
    {
      this.TextPrice.Text = priceText;
    }

    public void SetAccountText(string accountText)
    {
      this.TextAccount.Text = accountText;
    }

    public void ClearFilter()
    {
      // A reload is requested only when a filter was actually active, but the item text is always
      // cleared.
      var wasFilterApplied = !string.IsNullOrEmpty(this.myItemCodeFilter);
      this.myItemCodeFilter = string.Empty;
      if (wasFilterApplied)
      {
        this.ScreenEvents.OnReload();
      }

      this.ClearItem();
    }

    private void TextUoM_CFLClick(object sender, EventArgs e)
    {
      this.ScreenEvents.OnUoM_CFL_Click();
    }

    private void TextWarehouse_CFLClick(object sender, EventArgs e)
    {
      this.ScreenEvents.OnTextWarehouse_CFL_Click();
    }

    public void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode)
    {
      if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
      {
        // Reads the row at FocusedIndex, so it expects that index to point at an existing row.
        var receiptLine = this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex] as GoodsReceiptPOLine;
        itemCode = receiptLine.ItemCode;
        warehouseCode = receiptLine.WarehouseCode;
      }
      else
      {
        itemCode = warehouseCode = null;
      }
    }

    public void TrySetDataRepeaterFocused(string itemCode, string warehouseCode)
    {
      if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(warehouseCode))
      {
        return;
      }

      if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
      {
        // FindIndex returns the first line with both codes, or -1 when none matches.
        var focusIndex = (this.DataRepeater.DataSource as System.Collections.Generic.List<GoodsReceiptPOLine>).FindIndex(line =>
          line.ItemCode == itemCode && line.WarehouseCode == warehouseCode);
        if (focusIndex < 0)
        {
          return;
        }

        // FocusedIndex is assigned only when it would change.
        if (this.DataRepeater.FocusedIndex != focusIndex)
        {
          this.DataRepeater.FocusedIndex = focusIndex;
        }
      }
    }

    public void SetDataRepeaterFocusedOnLastItem()
    {
      if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
      {
        // The last row sits at Count - 1; for example, 5 lines give index 4.
        var focusIndex = this.DataRepeater.DataSource.Count - 1;
        if (this.DataRepeater.FocusedIndex != focusIndex)
        {
          this.DataRepeater.FocusedIndex = focusIndex;
        }
      }
    }

    private void TextWarehouse_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      this.ScreenEvents.OnTextWarehouse_Validating(this.TextWarehouse.Text);
    }

    private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      this.ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
    }

    private void TextItem_CFLClick(object sender, EventArgs e)
    {
      this.ScreenEvents.OnTextItem_CFLClick();
    }

    private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      this.ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
    }

    private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
    {
      // Enter in the quantity box is handled here. The quantity goes to the events for validation,
      // and if the base check also passes, Add is clicked, so Enter works as Add.
      if (((KeyPressEventArgs)e).KeyChar == '\r')
      {
        ((KeyPressEventArgs)e).Handled = true;
        this.ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
        if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
        {
          this.ButtonAdd.CustomClick();
        }
      }
    }

    private void CreateGoodsReceiptLinesScreen_Paint(object sender, PaintEventArgs e)
    {
      // Passes painting on to the base class OnPaint overload that takes the sender.
      this.OnPaint(sender, e);
    }
  }
}
