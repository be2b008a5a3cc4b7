/*
 * Screen for putting items into a package: ItemInPackage rows are shown in a data repeater that
 * allows multi-selection. The item and quantity boxes, the UoM choose-from-list and the add,
 * update and pack-selected buttons report to PackingQuantitiesEvents, obtained by casting
 * AppLogicEventHandler. The event side drives the screen back through the setters, focus calls and
 * selection helpers. OK means done, and the single option is cancel. The validating handlers only
 * pass the box text on; they do not reset paging or use any result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicEvents = MelneTor.Events;

namespace TalviVel.Screens
{
  public partial class PackingQuantitiesScreen : LMSScreenBase, IPackingQuantitiesScreen
  {
    #region Constructor
    /// <summary>
    /// The repeater is wired to its panel and scroll bar only after InitializeComponent has run.
    /// </summary>
    public PackingQuantitiesScreen() : base()
    {
      InitializeComponent();
      this.DataRepeater.Visualizer = PanelDataRepeater;
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
    }
    #endregion

    #region Public Methods
    public AppLogicEvents.PackingQuantitiesEvents ScreenEvents
    {
      // The cast throws InvalidCastException if the attached handler is not a
      // PackingQuantitiesEvents.
      get { return (AppLogicEvents.PackingQuantitiesEvents)AppLogicEventHandler; }
    }

    public override void OnOKClicked()
    {
      base.OnOKClicked();
      this.ScreenEvents.OnButtonDone_Click();
    }

    /// <summary>
    /// The only option ID offered. It is protected, so derived screens can match it.
    /// </summary>
    protected const int OPTION_CANCEL = 3;

    public override string OKCaption
    {
      get { return L.Done; }
      // The getter always returns L.Done, whatever value the setter passes to the base.
      set { base.OKCaption = value; }
    }

    public override IEnumerable<OptionItem> Options
    {
      get
      {
        // A new one-entry list is built on every read.
        List<OptionItem> result = new List<OptionItem>();
        OptionItem optionItemCancel = new OptionItem();
        optionItemCancel.Caption = L.Cancel;
        optionItemCancel.ID = OPTION_CANCEL;
        result.Add(optionItemCancel);
        return result;
      }
    }

    public override void OnOptionClicked(int id)
    {
      base.OnOptionClicked(id);
      switch (id)
      {
        case OPTION_CANCEL:
          this.ScreenEvents.OnButtonCancel_Pressed();
          break;
        // Other IDs get only the base handling.
        default:
          break;
      }
    }

    public void FillDataRepeater(List<ItemInPackage> itemsInPackage)
    {
      // The list is bound as given, with no display formatting.
      DataRepeater.DataSource = itemsInPackage;
    }

    public void SelectAllListElements()
    {
      DataRepeater.SelectAll();
    }

    public void DeselectAllListElements()
    {
      DataRepeater.DeselectAll();
    }

    /// <summary>
    /// Leaves the given row as the only selected one.
    /// </summary>
    public void SelectOnlyListElement(ItemInPackage firstItem)
    {
      // The deselect has to come first; otherwise earlier selections would stay next to the given
      // row.
      DataRepeater.DeselectAll();
      DataRepeater.SelectItem(firstItem);
    }

    public void SetPackageText(string packageText)
    {
      TextPackage.Text = packageText;
    }

    public void SetItemText(string itemText)
    {
      TextItem.Text = itemText;
    }

    public void SetQuantityText(string quantityText)
    {
      TextQuantity.Text = quantityText;
    }

    public void SetUoMText(string uomName)
    {
      TextUoM.Text = uomName;
    }

    public void FocusOnItem()
    {
      TextItem.Focus();
    }

    public void FocusOnQuantity()
    {
      TextQuantity.Focus();
    }

    public void ClearItem()
    {
      TextItem.Text = string.Empty;
    }
    #endregion

    #region Control events

    private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Only the current text is passed on; the screen itself does not act on the validation.
      ScreenEvents.OnTextItem_Validating(TextItem.Text);
    }

    private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
    }

    private void TextUoM_CFLClick(object sender, EventArgs e)
    {
      // The chosen unit comes back through SetUoMText.
      ScreenEvents.OnTextUoM_CFLClick();
    }

    private void ButtonAdd_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnButtonAdd_Click();
    }

    private void ButtonUpdate_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnButtonUpdate_Click();
    }

    private void ButtonPackSelected_Click(object sender, EventArgs e)
    {
      ScreenEvents.OnButtonPackSelected_Click();
    }

    private void DataRepeater_FocusedChanged(object sender, EventArgs e)
    {
      // The whole current selection is sent each time, empty when nothing is selected.
      List<ItemInPackage> list = new List<ItemInPackage>();
      if (DataRepeater.SelectedItems != null)
      {
        foreach (object item in DataRepeater.SelectedItems)
        {
          list.Add((ItemInPackage)item);
        }
      }
      // Each focus change reports the whole selection, so multi-row packing works on what is
      // selected rather than on the focused row.
      ScreenEvents.OnFocused_Changed(list);
    }

    private void ButtonDummy_GotFocus(object sender, EventArgs e)
    {
      // The zero-size button passes any focus it gets on to the item box.
      TextItem.Focus();
    }
    #endregion
    private void PackingQuantitiesScreen_Paint(object sender, PaintEventArgs e)
    {
      // Paint is forwarded to the base class's OnPaint overload that takes sender and args.
      OnPaint(sender, e);
    }
  }
}
