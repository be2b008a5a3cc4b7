/*
 * Shows goods issue lines in a repeater and passes each field edit, button press and focus change
 * to GoodsIssueLinesEvents. That object in turn calls the public setters, clearers and fill method
 * here. The screen's only state is an item-code filter. SelectOrFilterByItemAndWarehouseCode sets
 * or clears it and asks the events to reload, and FillDataRepeater applies it to whatever list it
 * gets next. OK is disabled and has no caption, so the user leaves through the Back option. The
 * focus helpers read or move the repeater's focused line by item and warehouse code or to the last
 * line.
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

  public partial class GoodsIssueLinesScreen : LMSScreenBase, IGoodsIssueLinesScreen
  {
    /// <summary>
    /// ID of the only option menu entry, which OnOptionClicked matches on.
    /// </summary>
    private const int OPTION_BACK = 2;
    /// <summary>
    /// Item code that FillDataRepeater narrows lines to. A null or empty value means no filter.
    /// </summary>
    private string myItemCodeFilter;

    public GoodsIssueLinesScreen()
    {
      this.InitializeComponent();
      this.DataRepeater.Visualizer = this.PanelDataRepeater;
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
    }

    /// <summary>
    /// The new keyword hides a base member of the same name, and the cast throws if another handler
    /// type is attached.
    /// </summary>
    public new GoodsIssueLinesEvents ScreenEvents
    {
      get { return (GoodsIssueLinesEvents)AppLogicEventHandler; }
    }

    /// <summary>
    /// An empty caption together with OKEnabled returning false keeps OK out of use. The setter
    /// still passes through to the base.
    /// </summary>
    public override string OKCaption
    {
      get { return string.Empty; }
      set { base.OKCaption = value; }
    }

    /// <summary>
    /// Builds a new array on every read, holding only the localized Back entry.
    /// </summary>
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

    public void FillDataRepeater(System.Collections.Generic.List<BXMobileLMSData.GoodsIssueLine> issueLines)
    {
      // Filtering builds a new list, so the caller's list keeps every line. Without a filter, the
      // caller's list itself becomes the data source.
      if (!string.IsNullOrEmpty(this.myItemCodeFilter))
      {
        issueLines = issueLines?.Where(line => line.ItemCode == this.myItemCodeFilter).ToList();
      }

      if (issueLines != null)
      {
        foreach (var issueLine in issueLines)
        {
          issueLine.UIItem = string.Concat(VelmeDor.L.ItemShort, ": ", issueLine.ItemCode, " * ", issueLine.ItemName);
          var inventoryUoM = issueLine.Item.InventoryUoMName;
          // For items with UoMGroup >= 0 the shown unit is the line's UoMCode, otherwise its Unit.
          // Either falls back to the item's inventory UoM name when empty.
          var issueLineUoM = issueLine.Item.UoMGroup >= 0 ?
            (string.IsNullOrEmpty(issueLine.UoMCode) ? inventoryUoM : issueLine.UoMCode) :
            (string.IsNullOrEmpty(issueLine.Unit) ? inventoryUoM : issueLine.Unit);
          issueLine.UIUoM = issueLineUoM;
          // Items with a negative UoMGroup use multiplier 1. Otherwise the events supply the
          // factor for this item and the chosen unit.
          var quantityMultiplier = issueLine.Item.UoMGroup >= 0 ? this.ScreenEvents.GetFromInventoryQtyMultiplier(issueLine.Item, issueLineUoM) : 1;
          // For example, Quantity 2 with multiplier 12 shows 24 followed by the unit, formatted
          // with the events' QuantityFormat. The UI fields are written onto the line objects, so
          // every fill overwrites them.
          var displayedQuantity = issueLine.Quantity * quantityMultiplier;
          issueLine.UIQuantity = string.Concat(displayedQuantity.ToString(this.ScreenEvents.QuantityFormat), " ", issueLine.UIUoM);
          issueLine.UIWarehouse = string.Concat(VelmeDor.L.WarehouseShort, ": ", issueLine.WarehouseCode);
        }
      }

      this.DataRepeater.DataSource = issueLines;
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
      this.ScreenEvents.OnFocused_Changed((GoodsIssueLine)this.DataRepeater.FocusedItem);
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
    /// Focuses the first line matching both item and warehouse. If a second match exists, the list
    /// is narrowed to that item instead. If there are no duplicates, any earlier item filter is
    /// dropped. Lists of zero or one line are left untouched.
    /// </summary>
    public void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, System.Collections.Generic.List<BXMobileLMSData.GoodsIssueLine> issueLines)
    {
      // Index i comes from issueLines, so the focus set below matches the repeater only when
      // issueLines is the list it currently shows.
      if (issueLines != null && issueLines.Count > 1)
      {
        // Stays true until the first matching line is focused. A further match after that triggers
        // the filter.
        var hasFoundBefore = true;
        for (var i = 0; i < issueLines.Count; i++)
        {
          var issueLine = issueLines[i];
          if (issueLine.ItemCode == filterByItemCode && issueLine.WarehouseCode == filterByWarehouseCode)
          {
            if (hasFoundBefore)
            {
              this.DataRepeater.FocusedIndex = i;
              hasFoundBefore = false;
            }
            else
            {
              // Example: for lines A/W1, B/W1, A/W1, index 0 is focused first, then index 2 sets
              // the filter to A and reloads. The repeater then shows item A lines in every
              // warehouse.
              this.myItemCodeFilter = filterByItemCode;
              this.ScreenEvents.ReloadWithoutFocusChange(null, null, false);
              return;
            }
          }
        }

        // Reached with zero or one match. The filter is cleared and a reload requested even if no
        // filter was set.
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
      // A null or empty uom falls back to the events' SelectedUoMGroupDetailsUoMCode.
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
      // A reload is requested only when a filter was in force, but the item box is cleared either
      // way.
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

    /// <summary>
    /// Returns the codes of the focused line, or nulls for both when the list is null or empty.
    /// </summary>
    public void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode)
    {
      if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
      {
        // Indexes with FocusedIndex directly, so a line must be focused whenever the list is
        // non-empty.
        var issueLine = this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex] as GoodsIssueLine;
        itemCode = issueLine.ItemCode;
        warehouseCode = issueLine.WarehouseCode;
      }
      else
      {
        itemCode = warehouseCode = null;
      }
    }

    /// <summary>
    /// Does nothing when either code is empty or no line matches both codes.
    /// </summary>
    public void TrySetDataRepeaterFocused(string itemCode, string warehouseCode)
    {
      if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(warehouseCode))
      {
        return;
      }

      if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
      {
        // Casts back to List<GoodsIssueLine>, the type FillDataRepeater assigns. The first line
        // matching both codes wins.
        var focusIndex = (this.DataRepeater.DataSource as System.Collections.Generic.List<GoodsIssueLine>).FindIndex(line =>
          line.ItemCode == itemCode && line.WarehouseCode == warehouseCode);
        if (focusIndex < 0)
        {
          return;
        }

        // Assigns only when the index differs, so an already focused line is not set again.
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
        // For example, five lines focus index 4. A null or empty list leaves focus unchanged.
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
      // Enter is marked handled so the text box doesn't process it. It runs the same validation as
      // leaving the box and presses Add only if the base quantity check passes. Other keys go to
      // the box unchanged.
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

    private void CreateGoodsIssueLinesScreen_Paint(object sender, PaintEventArgs e)
    {
      // Forwards the form's Paint event to the base screen's OnPaint(sender, e) overload.
      this.OnPaint(sender, e);
    }
  }
}
