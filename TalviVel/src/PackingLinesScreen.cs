/*
 * Shows the packages of one delivery in a scrolling list and passes each user action to a
 * PackingLinesEvents handler, while the public setters and fill methods are how the screen
 * receives its data. Package lists arrive through FillDeliveryPackages or
 * SelectOrFilterByPackageNum. FillDataRepeater writes display text into each package and makes the
 * list the repeater's data source. A package-number filter lives in myPackageNumFilter, where
 * int.MinValue means no filter. Focus changes in the list are reported back to the handler, and a
 * cleared focus on a non-empty list is moved to the first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicEvents = MelneTor.Events;

namespace TalviVel.Screens
{
  public partial class PackingLinesScreen : LMSScreenBase, IPackingLinesScreen
  {
    #region Constructor
    public PackingLinesScreen() : base()
    {
      InitializeComponent();
      // The hidden panel becomes the repeater's visualizer. Its value elements bind to
      // UIPackageNum and UIPackageLineCount, the fields that FillDataRepeater fills.
      this.DataRepeater.Visualizer = PanelDataRepeater;
      this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
      DataRepeater.ExposeCustomizationDataFields = "DocEntry,PackageNum";
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Writes display text into each package before binding. For a package with three items, the
    /// count text is L.Lines followed by ": 3", and a null ItemsInPackage counts as 0. A null list
    /// is still assigned, which leaves the repeater with no data source.
    /// </summary>
    private void FillDataRepeater(List<DeliveryPackage> listForDataSource)
    {
      if (listForDataSource != null)
      {
        foreach (DeliveryPackage line in listForDataSource)
        {
          line.UIPackageNum = L.Package + ' ' + L.LineNumShort + line.PackageNum;
          line.UIPackageTyp = line.PackageTyp;
          line.UIPackageLineCount = L.Lines + ": " + (line.ItemsInPackage == null ? 0 : line.ItemsInPackage.Count);
        }
      }

      DataRepeater.DataSource = listForDataSource;
    }
    #endregion

    #region Public Methods
    public AppLogicEvents.PackingLinesEvents ScreenEvents
    {
      get { return (AppLogicEvents.PackingLinesEvents)AppLogicEventHandler; }
    }
    /// <summary>
    /// The typed package number goes through the same handler the text box's validation uses before
    /// the pack event, so the logic holds the text currently shown when packing runs.
    /// </summary>
    public override void OnOKClicked()
    {
      ScreenEvents.OnTextPackageNum_Validating(TextPackageNum.Text);
      base.OnOKClicked();
      this.ScreenEvents.OnButtonPack_Click();
    }

    protected const int OPTION_BACK = 3;

    /// <summary>
    /// The getter always returns the translated Pack text, so a value passed to the setter reaches
    /// the base but is never returned here.
    /// </summary>
    public override string OKCaption
    {
      get { return L.Pack; }
      set { base.OKCaption = value; }
    }

    public override IEnumerable<OptionItem> Options
    {
      get
      {
        // Each read builds a new list holding only the Back option.
        List<OptionItem> result = new List<OptionItem>();
        OptionItem optionItemBack = new OptionItem();
        optionItemBack.Caption = L.Back;
        optionItemBack.ID = OPTION_BACK;
        result.Add(optionItemBack);
        return result;
      }
    }

    public override void OnOptionClicked(int id)
    {
      base.OnOptionClicked(id);
      switch (id)
      {
        case OPTION_BACK:
          this.ScreenEvents.OnBack_Click();
          break;
        default:
          break;
      }
    }

    private void ButtonNewPackage_Click(object sender, EventArgs e)
    {
      this.ScreenEvents.OnNewPackage_Click();
    }

    private void ButtonClearPackage_Click(object sender, EventArgs e)
    {
      this.ScreenEvents.OnButtonClearPackage_Click();
    }

    /// <summary>
    /// int.MinValue marks no filter. Any value of zero or more limits the shown list to packages
    /// with that number.
    /// </summary>
    private int myPackageNumFilter = int.MinValue;
    private bool myFirstReload = true;
    public void FillDeliveryPackages(List<DeliveryPackage> packages)
    {
      // With a filter of 5, only packages whose PackageNum is 5 are passed on. A null input stays
      // null in both branches.
      List<DeliveryPackage> sourceData = this.myPackageNumFilter >= 0 ? (packages == null ? null : packages.Where(line => line.PackageNum == this.myPackageNumFilter).ToList()) : packages;
      FillDataRepeater(sourceData);
      if (this.myFirstReload)
      {
        this.myFirstReload = false;
      }
    }
    #endregion
    #region Control events

    private void TextPackageNum_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ScreenEvents.OnTextPackageNum_Validating(TextPackageNum.Text);
    }

    public void SetDeliveryText(string deliveryText)
    {
      TextDeliveryDocNum.Text = deliveryText;
    }

    public void SetCustomerText(string customerText)
    {
      TextCustomer.Text = customerText;
    }

    public void SetSalesOrderText(string salesOrderText)
    {
      TextSalesOrderNum.Text = salesOrderText;
    }

    public void SetPackageNum(string packageNum)
    {
      TextPackageNum.Text = packageNum;
    }

    public void ClearPackageNum()
    {
      TextPackageNum.Text = string.Empty;
    }

    public void ClearFilter()
    {
      // The reload is requested only when a filter had been active, so clearing an already empty
      // filter does nothing more.
      var flag = this.myPackageNumFilter >= 0;
      this.myPackageNumFilter = int.MinValue;
      if (flag)
      {
        this.ScreenEvents.OnReload();
      }
    }
    /// <summary>
    /// Shows the full list first. The first package matching the number gets focus, and each later
    /// match sets the filter and requests a reload. For numbers [1, 2, 2] and a filter of 2, row 1
    /// is focused and the third entry turns the filter on. With three matches, the reload is
    /// requested twice.
    /// </summary>
    public void SelectOrFilterByPackageNum(int packageNumFilter, List<DeliveryPackage> deliveryPackages)
    {
      this.FillDataRepeater(deliveryPackages);
      if (deliveryPackages != null)
      {
        bool bSelected = true;
        for (int i = 0; i < deliveryPackages.Count; i++)
        {
          if (deliveryPackages[i].PackageNum == packageNumFilter)
          {
            if (bSelected)
            {
              this.DataRepeater.FocusedIndex = i;
              bSelected = false;
            }
            else
            {
              this.myPackageNumFilter = packageNumFilter;
              this.ScreenEvents.OnReload();
            }
          }
        }
      }
    }

    public int TryGetDataRepeaterFocusedPackageNumber()
    {
      // Returns int.MinValue when the list is empty or no row is focused, which is the same value
      // that means no filter.
      if (DataRepeater.DataSource != null && (DataRepeater.DataSource as System.Collections.ICollection).Count > 0 && DataRepeater.FocusedIndex >= 0)
        return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as DeliveryPackage).PackageNum;
      else
        return int.MinValue;
    }

    public void TrySetDataRepeaterFocusedPackageNumber(int packageNum)
    {
      // Negative numbers are ignored, including the int.MinValue the getter returns. If no package
      // matches, FindIndex gives -1 and focus is cleared.
      if (packageNum < 0)
        return;
      if (DataRepeater.DataSource != null && (DataRepeater.DataSource as System.Collections.ICollection).Count > 0)
      {
        var index = (DataRepeater.DataSource as List<DeliveryPackage>).FindIndex(line => line.PackageNum == packageNum);
        if (DataRepeater.FocusedIndex != index)
          DataRepeater.FocusedIndex = index;
      }
    }

    private void DataRepeater_FocusedChanged(object sender, EventArgs e)
    {
      // The handler is told of the newly focused item first, even when it is none. After that, a
      // non-empty list whose focus was cleared is refocused on row 0.
      this.ScreenEvents.OnFocused_Changed((DeliveryPackage)DataRepeater.FocusedItem);
      if (DataRepeater.DataSource != null && (DataRepeater.DataSource as System.Collections.ICollection).Count > 0 && DataRepeater.FocusedIndex == -1)
        DataRepeater.FocusedIndex = 0;
    }

    private void ButtonDummy_GotFocus(object sender, EventArgs e)
    {
      // The zero-size button at the origin hands any focus it receives on to the package number
      // box.
      TextPackageNum.Focus();
    }
    #endregion
    private void PackingLinesScreen_Paint(object sender, PaintEventArgs e)
    {
      // Forwards painting to the base class's OnPaint overload that takes the sender and
      // arguments.
      OnPaint(sender, e);
    }
  }
}
