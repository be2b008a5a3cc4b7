/*
 * Drives a handheld screen where goods received (or returned) against a base document are scanned
 * line by line. Purchase order lines are shown in a data repeater, and entries for item, quantity,
 * unit of measure, bin location, add/update, print and OK are passed to the
 * GoodsReceiptPOLinesEvents object behind AppLogicEventHandler. The public methods let that logic
 * refill the list, move focus, set field texts and toggle print and bin location. myItemCodeFilter
 * narrows the list, myFirstReload makes the first fill unconditional, and myForceClearSelection
 * mutes the focus-change handler. ArrangeControls must run before the bin-location methods do
 * anything, since it creates the only bin-location box.
 */
#pragma warning disable 1591

namespace TalviVel.Screens
{
	
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Linq;

	using BXMobileClientFrameworkWM6.UI;
	using BXMobileClientFrameworkWM6.Controls;
	using BXMobileClientFrameworkWM6.Utilities;

	using MelneTor;
	using MelneTor.Screens;
	using MelneTor.Events;

	using BXMobileLMSData;
	using BXMobileLMSData.Enums;

    using VelmeDor;

	/// <summary>
	/// Screen implementation of IGoodsReceiptPOLinesScreen. All visible controls come from
	/// InitializeComponent except the optional bin-location box.
	/// </summary>
	public class GoodsReceiptPOLinesScreen : LMSScreenBase, IGoodsReceiptPOLinesScreen
	{
		/// <summary>
		/// Specifies option print.
		/// </summary>
		protected const int OPTION_PRINT = 3;

		/// <summary>
		/// Filter for to the DataRepeater.
		/// </summary>
		string myItemCodeFilter;

		/// <summary>
		/// Bin location textbox to be added in put to bin flow with optimized serial handling.
		/// </summary>

		private BXLabelledSeparatorTextBox TextBinLocation;

		/// <summary>
		/// Indicates whether selection is cleared in DataRepeater.
		/// </summary>
		protected bool myForceClearSelection;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Controls built in InitializeComponent. Each ValueElement field shows the
		/// PurchaseOrderLine property named in its DataField, such as UIItemCode or
		/// UIQuantityDetails, which FillDataRepeater fills in.
		/// </summary>
		private BXLabelledSeparatorTextBox TextItem;
		private BXDataRepeater DataRepeater;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementRowStatus;
		private BXDataRepeaterValueElement ValueElementItem;
		private BXDataRepeaterValueElement ValueElementLineNum;
		private BXDataRepeaterValueElement ValueElementQuantityDetails;
		private VScrollBar ScrollBarDataRepeater;
		private BXLabelledStaticTextBox TextPurchaseOrder;
		private BXLabelledStaticTextBox TextUoM;
		private BXLabelledTextBox TextQuantity;
		private BXButton ButtonAdd;
		private BXButton ButtonUpdate;
		private BXDataRepeaterValueElement ValueElementWarehouse;
		private BXDataRepeaterValueElement ValueElementIsPrepared;

		/// <summary>
		/// Gets an instance of GoodsReceiptEvents class.
		/// </summary>
		public GoodsReceiptPOLinesEvents ScreenEvents
		{
			get
			{		
				// A plain cast, so a handler of any other type throws InvalidCastException on
				// first use.
				return (GoodsReceiptPOLinesEvents)this.AppLogicEventHandler;
			}
		}

		/// <summary>
		/// Gets or sets the OK button caption.
		/// </summary>
		public override string OKCaption
		{
			// The getter returns L.OK whatever was passed to the setter; the setter only forwards
			// to the base property.
			get { return L.OK; }
			set { base.OKCaption = value; }
		}

		/// <summary>
		/// Gets or sets the value that indicates whether focus change is enabled or disabled.
		/// </summary>
		public bool PreventFocusChange { get; set; }

		/// <summary>
		/// Gets a value indicating whether print menu item is enabled or not.
		/// </summary>
		public override bool OptionsEnabled
		{
			get { return this.myIsOptionsEnabled; }
		}

		/// <summary>
		/// Gets a collection of the options which are typically used for the current screen.
		/// </summary>
		public override IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
		{
			get
			{
				// A disabled print option is still returned as one item, but with an empty
				// caption, matching the empty menu text set by DisablePrintButton.
				string name = this.myIsOptionsEnabled ? L.Print : string.Empty;
				return new BXMobileClientFrameworkWM6.UI.OptionItem[] 
				{ 
					new OptionItem { Caption = name, ID = OPTION_PRINT }
				};
			}
		}

		/// <summary>
		/// Indicates the first reload procedure of PO lines.
		/// </summary>
		private bool myFirstReload = true;
		/// <summary>
		/// Indicates whether the print options item is enabled or not.
		/// </summary>
		protected bool myIsOptionsEnabled = true;

		/// <summary>
		/// isGoodsReturn overrides the Caption and Name that InitializeComponent sets, so these
		/// assignments must come after it.
		/// </summary>
		public GoodsReceiptPOLinesScreen(bool isGoodsReturn)
		{

			this.InitializeComponent();

			// The prepared indicator element is switched to show an image built from a string
			// value.
			this.ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;
			this.ValueElementIsPrepared.ImageType = ImageType.Image;

			// Enter in the quantity box is handled separately from the designer-wired Validating
			// handler.
			this.TextQuantity.TextBoxKeyPressed += new EventHandler(this.TextQuantity_TextBoxKeyPressed);
			
			this.DataRepeater.Visualizer = this.PanelDataRepeater;
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			if (isGoodsReturn)
			{
				Caption = "GoodsReturnShort";
				Name = "GoodsReturnLinesScreen";
			}
		}

		/// <summary>
		/// Arranges controls position if optimized serial handling is active.
		/// </summary>
		public void ArrangeControls()
		{
			// Without optimized serial handling the layout stays as designed and TextBinLocation
			// stays null, which turns every bin-location method into a no-op.
			if (!this.ScreenEvents.GoodsReceiptOptimizedSerialHandling)
				return;

			// Integer arithmetic: with the designer height of 21 this is 21 + 21/7 = 24 pixels.
			// Every control below the order field moves down by 24, and the repeater also shrinks
			// by 24 so its bottom edge stays put.
			int offsetValue = this.TextPurchaseOrder.Height + this.TextPurchaseOrder.Height / 7;

			this.DataRepeater.Size = new Size(this.DataRepeater.Size.Width, this.DataRepeater.Size.Height - offsetValue);
			this.DataRepeater.Location = new Point(this.DataRepeater.Location.X, this.DataRepeater.Location.Y + offsetValue);
			this.ScrollBarDataRepeater.Location = new Point(this.ScrollBarDataRepeater.Location.X, this.ScrollBarDataRepeater.Location.Y + offsetValue);
			this.TextQuantity.Location = new Point(this.TextQuantity.Location.X, this.TextQuantity.Location.Y + offsetValue);
			this.ButtonAdd.Location = new Point(this.ButtonAdd.Location.X, this.ButtonAdd.Location.Y + offsetValue);
			this.ButtonUpdate.Location = new Point(this.ButtonUpdate.Location.X, this.ButtonUpdate.Location.Y + offsetValue);
			this.TextUoM.Location = new Point(this.TextUoM.Location.X, this.TextUoM.Location.Y + offsetValue);
		  
			this.TextBinLocation = new BXLabelledSeparatorTextBox();
			this.TextBinLocation.Name = "TextBinLocation";
			this.TextBinLocation.TabIndex = 1;
			this.TextBinLocation.Enabled = true;
			this.TextBinLocation.Location = this.TextItem.Location;
			this.TextBinLocation.Size = this.TextItem.Size;
			this.TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("BinLocationShort"));
			// The result of OnTextBinLocation_Validating is not used, so leaving the box is never
			// cancelled here.
			this.TextBinLocation.TextBoxValidating += new CancelEventHandler((sender, e) => ScreenEvents.OnTextBinLocation_Validating(this.TextBinLocation.Text));

			this.TextItem.Location = new Point(this.TextItem.Location.X, this.TextItem.Location.Y + offsetValue);
			// In this mode the quantity box also takes serial numbers, so its caption joins both
			// translated labels with a slash.
			this.TextQuantity.SetCaptionWithoutTranslate(AppLogic.TranslateText("QuantityShort") + "/" + AppLogic.TranslateText("SerialShort"));

			this.Controls.Add(this.TextBinLocation);
			// Index 0 puts the new box at the front of the z-order, as InitializeComponent does
			// for the designer controls.
			this.Controls.SetChildIndex(this.TextBinLocation, 0);
		}

		/// <summary>
		/// Process the return button click.
		/// If return operation is Validate operation we act both like Validate and OK.
		/// </summary>
		private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
		{
			// On Enter the key is consumed, the events are given the typed quantity first, and Add
			// is pressed only if the base-class quantity check then passes.
			if (((KeyPressEventArgs)e).KeyChar == '\r')
			{
				((KeyPressEventArgs)e).Handled = true;

				ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
				if (this.ValidateQuantityInnerTextBox(this.TextQuantity))
				{
					this.ButtonAdd.CustomClick();
				}
			}
		}

		/// <summary>
		/// fills data repeater with PO lines.
		/// Used in goods receipt scanning procedure.
		/// </summary>
		/// <param name="listForDataSource">
		/// New list of PO lines.
		/// </param>
		private void FillDataRepeater(List<PurchaseOrderLine> listForDataSource, int? lineNumber)
		{
			// A null list skips formatting. With no lineNumber the repeater is then rebound to
			// null, which empties it.
			if (listForDataSource != null)
			{
				foreach (PurchaseOrderLine line in listForDataSource)
				{
					// When lineNumber is given, only that line's display texts are rebuilt; all
					// other lines keep theirs.
					if(lineNumber != null && line.LineNumber != lineNumber)
						continue;

					line.UIItemCode = line.ItemCode + " * " + line.ItemName;
					line.UILineNumber = L.LineNumShort + line.VisualOrder;

					decimal received, remaining;
					// Only the selected line is shown in the chosen unit. For example, with
					// UoMGroup 0, Received 10, ItemsPerUnit 2 and a multiplier of 0.5, received
					// stays 10 * (2 * 0.5) = 10. With UoMGroup below 0 the factor is 1, and the
					// unit falls back to line.Unit or the item's inventory UoM name.
					if (this.ScreenEvents.SelectedPurchaseOrderLine != null && line.LineNumber == this.ScreenEvents.SelectedPurchaseOrderLine.LineNumber)
					{
						string unit = (line.Item.UoMGroup >= 0) ? ScreenEvents.UoM : (string.IsNullOrEmpty(line.Unit)) ? line.Item.InventoryUoMName : line.Unit;
						decimal fromInventoryQtyMultiplier = this.ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, unit);

						line.UIUoM = unit;
						received = line.Received * ((line.Item.UoMGroup >= 0) ? line.ItemsPerUnit * fromInventoryQtyMultiplier : 1);
						remaining = line.RemainingOpenQuantity * ((line.Item.UoMGroup >= 0) ? line.ItemsPerUnit * fromInventoryQtyMultiplier : 1);
					}
					else
					{
						// Unselected lines show the stored quantities in the line's own UoM.
						received = line.Received;
						remaining = line.RemainingOpenQuantity;
						line.UIUoM = line.UoM;
					}

					// The quantity text and the prepared flag both come from the same
					// received/remaining pair, so they always agree with the unit shown.
					line.UIQuantityDetails = this.GetQtyDetails(received, remaining, null) + " " + line.UIUoM;
					// Any status other than Open is displayed as Closed.
					line.UIRowStatus = line.RowStatus == VVDocumentLineStatus.VVDocumentLineStatusEnum.Open ? L.Open : L.Closed;
					line.UIWarehouse = L.WarehouseShort + ": " + line.WarehouseCode;
					line.UIIsPrepared = this.GetPrepared(received, remaining);
				}
			}

			// A full list is rebound. A single-line update only repaints, which keeps the current
			// data source, focus and scroll position.
			if (lineNumber == null)
				this.DataRepeater.DataSource = listForDataSource;
			else
				DataRepeater.Invalidate();
		}

		public override void OnOKClicked()
		{
			// Base handling runs before the events see the Done click.
			base.OnOKClicked();

			this.ScreenEvents.OnButtonDone_Click();
		}

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);

			// Only the print option is acted on; other ids get only the base handling.
			switch (id)
			{
				case OPTION_PRINT:
					this.ScreenEvents.OnPrint_Click();
					break;
			}
		}

		/// <summary>
		/// Fills purchase order lines to be scanned.
		/// </summary>
		/// <param name="poLines"> Purchase order lines to be filled.</param>
		/// <param name="uomChanged"> Indicates whether UoM is changed. </param>
		/// <param name="decoded"> Indicates whether  purchase order lines received after decode of the barcode. </param>
		public void FillPurchaseOrderLines(List<PurchaseOrderLine> poLines, bool uomChanged, bool decoded, int? lineNumber)
		{
			// With a filter set, only lines whose ItemCode matches exactly are kept; a null list
			// stays null.
			List<PurchaseOrderLine> poLinesForDataSource = !String.IsNullOrEmpty(myItemCodeFilter) ? (poLines != null ? poLines.Where(poLine => poLine.ItemCode == myItemCodeFilter).ToList() : null) : poLines;

			// Do the reload only in the first time, as FillDataRepeater() will be called after any Item or Quantity change
			// in the Screen through some of its methods that calls Focus Change mehtods in the Events class.
			if (this.myFirstReload)
			{
				// The first call always binds and returns. It ignores uomChanged, decoded and
				// lineNumber and does not clear the item or quantity fields.
				this.FillDataRepeater(poLinesForDataSource, null);
				this.myFirstReload = false;
				return;
			}

			// Get an additional list of PO lines out of the DataRepeater control.
			List<PurchaseOrderLine> poLinesFromDataSource = (List<PurchaseOrderLine>)this.DataRepeater.DataSource;

			// Check if FillPurchaseOrderLines() requires the DataRepeater filling.
			if (uomChanged || !PurchaseOrderLine.AreTheSame(poLinesForDataSource, poLinesFromDataSource) || lineNumber != null || AppLogic.DemoMode)
			{
				// Refills when the UoM changed, the lines differ from what is bound, a single line
				// was requested, or demo mode is on. Otherwise the bound list is left untouched.
				this.FillDataRepeater(poLinesForDataSource, lineNumber);
				// Clear and reset data, fields after DataRepeater is filled.
				if (!decoded) 
				{
					// After a decoded barcode the scanned item and quantity are kept. Otherwise
					// both are cleared, with SetQuantity(0) producing an empty box.
					this.ClearItem();
					this.SetQuantity(0);
				}
			}
		}

		private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
		}

		private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
		{
			// Cancelling keeps the focus in the item box when the events reject the text.
			if (!ScreenEvents.OnTextItem_Validating(this.TextItem.Text))
			{
				e.Cancel = true;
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

		public void FocusOnBinLocation()
		{
			// Null unless ArrangeControls ran with optimized serial handling.
			if (this.TextBinLocation == null) 
				return;

			this.TextBinLocation.Focus();
		}

		public void ClearItem()
		{
			this.TextItem.Text = string.Empty;
		}

		public void ClearBinLocation()
		{
			if (this.TextBinLocation == null)
				return;

			this.TextBinLocation.Text = string.Empty;
		}

		public void SetItemText(string itemText)
		{
			this.TextItem.Text = itemText;
		}

		public void SetPurchaseOrderText(string purchaseOrder)
		{
			this.TextPurchaseOrder.Text = purchaseOrder;
		}

		public void SetQuantity(decimal quantity)
		{
			// Zero is shown as an empty box; any other value uses the events' QuantityFormat.
			if (quantity == 0.0m)
			{
				this.TextQuantity.Text = string.Empty;
			}
			else
			{
				this.TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
			}
		}

		public void SetUoMText(string uomName)
		{
			this.TextUoM.Text = uomName;
		}

		public void SetBinLocation(string binLocation)
		{
			if (this.TextBinLocation == null)
				return;

			this.TextBinLocation.Text = binLocation;
		}

		public void ClearFilter(bool disableReload)
		{
			// The filter is always cleared, but a reload is requested only when a filter was
			// actually set and the caller did not disable it. The item box is cleared either way.
			bool fire = !string.IsNullOrEmpty(this.myItemCodeFilter);
			this.myItemCodeFilter = string.Empty;
			if (fire && !disableReload)
			{
				this.ScreenEvents.OnReload(null, false);
			}

			this.ClearItem();
		}

		/// <summary>
		/// Enables the bin location control.
		/// </summary>
		public void EnableBinLocation()
		{
			if (this.TextBinLocation == null) 
				return;

			this.TextBinLocation.Enabled = true;

			// Focus goes to the first field still missing in the order bin location, item,
			// quantity.
			if (!string.IsNullOrEmpty(this.TextBinLocation.Text) && !string.IsNullOrEmpty(this.TextItem.Text))
			{
				this.TextQuantity.Focus();
			}
			else if (!string.IsNullOrEmpty(this.TextBinLocation.Text))
			{
				this.TextItem.Focus();
			}
			else
			{
				this.TextBinLocation.Focus();
			}
		}

		/// <summary>
		/// Disables the bin location control.
		/// </summary>
		public void DisableBinLocation()
		{
			if(this.TextBinLocation == null) 
				return;

			// The bin text is cleared before disabling, so SetBinLocation's value does not linger.
			// Focus then goes to quantity if an item is present, otherwise to the item box.
			this.TextBinLocation.Text = string.Empty;
			this.TextBinLocation.Enabled = false;

			if (!string.IsNullOrEmpty(this.TextItem.Text))
			{
				this.TextQuantity.Focus();
			}
			else
			{
				this.TextItem.Focus();
			}
		}

		/// <summary>
		/// Disables print button of the screen.
		/// </summary>
		public void DisablePrintButton()
		{
			// The flag is read by OptionsEnabled and Options, so it must be set before
			// RefreshScreen rebuilds the menu.
			this.myIsOptionsEnabled = false;

			// This sets the menu options to be disabled and sets the text to string.empty.
			this.MainForm.SetMenuOptionsEnabled(false);
			this.MainForm.SetMenuOptionsText(string.Empty);
			
			this.MainForm.RefreshScreen(this);	
		}

		/// <summary>
		/// Enables print button of the screen.
		/// </summary>
		public void EnablePrintButton()
		{
			this.myIsOptionsEnabled = true;

			// Mirrors DisablePrintButton, restoring the translated print caption.
			this.MainForm.SetMenuOptionsEnabled(true);
			this.MainForm.SetMenuOptionsText(L.Print);

			this.MainForm.RefreshScreen(this);	
		}

		/// <summary>
		/// For implementing IGoodsReceiptPOLinesScreen interface.
		/// </summary>
		public void EnableImageCapture()
		{

		}

		/// <summary>
		/// For implementing IGoodsReceiptPOLinesScreen interface.
		/// </summary>
		public void DisableImageCapture()
		{

		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			this.ScreenEvents.OnButtonAdd_Click();
		}

		private void ButtonUpdate_Click(object sender, EventArgs e)
		{
			this.ScreenEvents.OnButtonUpdate_Click();
		}

		public void ClearSelection()
		{
			// While the flag is set, DataRepeater_FocusedChanged returns at once, so clearing the
			// focus here does not notify the events or re-select row 0.
			myForceClearSelection = true;
			DataRepeater.FocusedItem = null;
			myForceClearSelection = false;
		}

		/// <summary>
		/// Selects the first item code in DataReapeater with the specified itemCodeFilter.
		/// All others items which codes are the same filter them..
		/// </summary>
		public void SelectOrFilterByItemCode(string itemCodeFilter, List<PurchaseOrderLine> purchaseOrderLines)
		{
			// Rebinds only if the lines differ or demo mode is on. The first matching line is then
			// focused. A second match sets the item filter and asks the events to reload, then
			// refocuses within the reloaded source. For example, with items A, B, A and filter A,
			// row 0 is focused and the match at index 2 triggers the filtered reload. The loop
			// keeps going over the passed list, so each further match repeats the reload.
			if (purchaseOrderLines == null)
				return;

			List<PurchaseOrderLine> dataSourceRepeater = (List<PurchaseOrderLine>)this.DataRepeater.DataSource;

			if (!PurchaseOrderLine.AreTheSame(purchaseOrderLines, dataSourceRepeater) || AppLogic.DemoMode)
			{
				FillDataRepeater(purchaseOrderLines, null);
			}

			bool selectedFlag = true;

			for (int i = 0; i < purchaseOrderLines.Count; i++)
			{
				if (purchaseOrderLines[i].ItemCode == itemCodeFilter)
				{
					if (selectedFlag)
					{
						this.DataRepeater.FocusedIndex = i;
						selectedFlag = false;
					}
					else
					{
						myItemCodeFilter = itemCodeFilter;
						ScreenEvents.OnReload(null, false);
						if (!string.IsNullOrEmpty(myItemCodeFilter) && this.DataRepeater.DataSource != null)
						{
							System.Collections.Generic.List<PurchaseOrderLine> poLines = this.DataRepeater.DataSource as System.Collections.Generic.List<PurchaseOrderLine>;

							int index = poLines.FindIndex(l =>
															{
																if (l.ItemCode == myItemCodeFilter)
																{
																	decimal pendingQty = l.RemainingOpenQuantity;
																	// A line counts as still pending when its remaining
																	// and received amounts differ once formatted. With
																	// format "0.00", 5 and 5.000 both give "5.00" and
																	// the line is skipped. If no line is pending, row 0
																	// is focused.
																	return pendingQty.ToString(this.ScreenEvents.QuantityFormat) != l.Received.ToString(this.ScreenEvents.QuantityFormat);
																}

																return false;
															});
							this.DataRepeater.FocusedIndex = (index >= 0) ? index : 0; 
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles the TextBox CFLClick event of the TextUoM control.
		/// </summary>
		private void TextUoM_CFLClick(object sender, EventArgs e)
		{
			this.ScreenEvents.OnUoM_CFL_Click();
		}

		/// <summary>
		/// Returns int.MinValue when the list is empty or nothing is focused;
		/// TrySetDataRepeaterFocusedLineNumber ignores that value because it is negative.
		/// </summary>
		public int TryGetDataRepeaterFocusedLineNumber()
		{
			if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0 && this.DataRepeater.FocusedIndex >= 0 )
				return ((this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex]) as PurchaseOrderLine).LineNumber;
			return int.MinValue;
		}

		public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
		{
			// Negative numbers, including the int.MinValue sentinel, leave the focus unchanged.
			if(lineNumber < 0)
				return;

			if (this.DataRepeater.DataSource != null && this.DataRepeater.DataSource.Count > 0)
			{
				List<PurchaseOrderLine> dataSourceRepeater = this.DataRepeater.DataSource as List<PurchaseOrderLine>;
				// An unknown line number gives -1, which is then assigned and removes the focus.
				int index = dataSourceRepeater.FindIndex(line => line.LineNumber == lineNumber);
				if( this.DataRepeater.FocusedIndex != index)
					this.DataRepeater.FocusedIndex = index;
			}
		}

		/// <summary>
		/// Handles the FocusedChanged event of the DataRepeater control.
		/// </summary>
		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			if (this.myForceClearSelection)
				return;

			var tmp = (PurchaseOrderLine)this.DataRepeater.FocusedItem;
			if (tmp != null)
			{
				//if filter is set differs from focusedItem.itemCode change it.
				if (tmp.ItemCode != this.myItemCodeFilter)
				{
					// Moving to a line with another item code drops the filter text without
					// reloading; a null focused item keeps the filter.
					myItemCodeFilter = "";
				}
			}

			this.ScreenEvents.OnFocused_Changed(tmp);

			// Select the first item received from the event handlers if the DataRepeater has at least one record.
			// The SelectionChanged event will be fired.
			if ((this.DataRepeater.DataSource != null) && (this.DataRepeater.DataSource.Count > 0) && (this.DataRepeater.FocusedIndex == -1))
			{
				DataRepeater.FocusedIndex = 0;
			}
		}

		private void GoodsReceiptPOLinesScreen_Paint(object sender, PaintEventArgs e)
		{
			// Forwards painting to the base class's OnPaint(sender, e) overload.
			this.OnPaint(sender, e);

		}

		public void SetBaseDocumentLabelCaption(bool isGoodsReturn)
		{
			// The caption is set as a key, like the constructor's captions, since
			// TextPurchaseOrder has TranslateCaption enabled.
			TextPurchaseOrder.Caption = isGoodsReturn ? "GoodsReturnRequestShort" : "PurchaseOrderShort";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only designer components are disposed here. TextBinLocation was added to Controls,
			// so the base class disposes it along with the other child controls.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementRowStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementLineNum = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.TextPurchaseOrder = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRowStatus);
			this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
			this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
			this.PanelDataRepeater.Controls.Add(this.ValueElementLineNum);
			this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
			this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRowStatus
			// 
			this.ValueElementRowStatus.DataField = "UIRowStatus";
			this.ValueElementRowStatus.Location = new System.Drawing.Point(3, 20);
			this.ValueElementRowStatus.Name = "ValueElementRowStatus";
			this.ValueElementRowStatus.Size = new System.Drawing.Size(43, 15);
			this.ValueElementRowStatus.TabIndex = 14;
			this.ValueElementRowStatus.TabStop = false;
			this.ValueElementRowStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementRowStatus.UoM = "a";
			// 
			// ValueElementWarehouse
			// 
			this.ValueElementWarehouse.DataField = "UIWarehouse";
			this.ValueElementWarehouse.Location = new System.Drawing.Point(47, 20);
			this.ValueElementWarehouse.Name = "ValueElementWarehouse";
			this.ValueElementWarehouse.Size = new System.Drawing.Size(169, 15);
			this.ValueElementWarehouse.TabIndex = 16;
			this.ValueElementWarehouse.TabStop = false;
			this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementWarehouse.UoM = "a";
			// 
			// ValueElementItem
			// 
			this.ValueElementItem.DataField = "UIItemCode";
			this.ValueElementItem.Location = new System.Drawing.Point(47, 3);
			this.ValueElementItem.Name = "ValueElementItem";
			this.ValueElementItem.Size = new System.Drawing.Size(169, 15);
			this.ValueElementItem.TabIndex = 13;
			this.ValueElementItem.TabStop = false;
			this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementItem.UoM = "a";
			// 
			// ValueElementLineNum
			// 
			this.ValueElementLineNum.DataField = "UILineNumber";
			this.ValueElementLineNum.Location = new System.Drawing.Point(3, 3);
			this.ValueElementLineNum.Name = "ValueElementLineNum";
			this.ValueElementLineNum.Size = new System.Drawing.Size(43, 15);
			this.ValueElementLineNum.TabIndex = 12;
			this.ValueElementLineNum.TabStop = false;
			this.ValueElementLineNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementLineNum.UoM = "a";
			// 
			// ValueElementQuantityDetails
			// 
			this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
			this.ValueElementQuantityDetails.Location = new System.Drawing.Point(19, 37);
			this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
			this.ValueElementQuantityDetails.Size = new System.Drawing.Size(197, 15);
			this.ValueElementQuantityDetails.TabIndex = 15;
			this.ValueElementQuantityDetails.TabStop = false;
			this.ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ValueElementQuantityDetails.UoM = "a";
			// 
			// ValueElementIsPrepared
			// 
			this.ValueElementIsPrepared.DataField = "UIIsPrepared";
			this.ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.ValueElementIsPrepared.Location = new System.Drawing.Point(5, 39);
			this.ValueElementIsPrepared.Name = "ValueElementIsPrepared";
			this.ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
			this.ValueElementIsPrepared.TabIndex = 17;
			this.ValueElementIsPrepared.TabStop = false;
			this.ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
			this.ButtonUpdate.IsAccessible = false;
			this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
			this.ButtonUpdate.TabIndex = 6;
			this.ButtonUpdate.TabStop = false;
			this.ButtonUpdate.Text = "UpdateShort";
			this.ButtonUpdate.TranslateText = true;
			this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			this.ButtonAdd.ForeColor = System.Drawing.Color.White;
			this.ButtonAdd.IsAccessible = false;
			this.ButtonAdd.Location = new System.Drawing.Point(157, 72);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
			this.ButtonAdd.TabIndex = 5;
			this.ButtonAdd.TabStop = false;
			this.ButtonAdd.Text = "Add";
			this.ButtonAdd.TranslateText = true;
			this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// TextQuantity
			// 
			this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextQuantity.Caption = "Quantity";
			this.TextQuantity.CFLButtonEnabled = false;
			this.TextQuantity.ForeColor = System.Drawing.Color.Black;
			this.TextQuantity.LabelWidthPercent = 46;
			this.TextQuantity.Location = new System.Drawing.Point(3, 72);
			this.TextQuantity.MaxLength = 32767;
			this.TextQuantity.MultiLine = false;
			this.TextQuantity.Name = "TextQuantity";
			this.TextQuantity.PasswordChar = '\0';
			this.TextQuantity.ReadOnly = false;
			this.TextQuantity.Size = new System.Drawing.Size(154, 21);
			this.TextQuantity.TabIndex = 4;
			this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextQuantity.TranslateCaption = true;
			this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
			// 
			// TextUoM
			// 
			this.TextUoM.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextUoM.Caption = "UoM";
			this.TextUoM.CFLButtonEnabled = true;
			this.TextUoM.ForeColor = System.Drawing.Color.Black;
			this.TextUoM.LabelWidthPercent = 30;
			this.TextUoM.Location = new System.Drawing.Point(3, 49);
			this.TextUoM.Name = "TextUoM";
			this.TextUoM.Size = new System.Drawing.Size(234, 21);
			this.TextUoM.TabIndex = 3;
			this.TextUoM.TabStop = false;
			this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextUoM.TranslateCaption = true;
			this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
			// 
			// TextPurchaseOrder
			// 
			this.TextPurchaseOrder.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextPurchaseOrder.Caption = "PurchaseOrderShort";
			this.TextPurchaseOrder.CFLButtonEnabled = false;
			this.TextPurchaseOrder.ForeColor = System.Drawing.Color.Black;
			this.TextPurchaseOrder.LabelWidthPercent = 30;
			this.TextPurchaseOrder.Location = new System.Drawing.Point(3, 3);
			this.TextPurchaseOrder.Name = "TextPurchaseOrder";
			this.TextPurchaseOrder.Size = new System.Drawing.Size(234, 21);
			this.TextPurchaseOrder.TabIndex = 0;
			this.TextPurchaseOrder.TabStop = false;
			this.TextPurchaseOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextPurchaseOrder.TranslateCaption = true;
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 96);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 169);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// TextItem
			// 
			this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextItem.Caption = "ItemFilter";
			this.TextItem.CFLButtonEnabled = false;
			this.TextItem.ForeColor = System.Drawing.Color.Black;
			this.TextItem.IsRemoveSeparator = true;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new System.Drawing.Point(3, 26);
			this.TextItem.MaxLength = 32767;
			this.TextItem.MultiLine = false;
			this.TextItem.Name = "TextItem";
			this.TextItem.PasswordChar = '\0';
			this.TextItem.ReadOnly = false;
			this.TextItem.Separator = " * ";
			this.TextItem.Size = new System.Drawing.Size(234, 21);
			this.TextItem.TabIndex = 2;
			this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextItem.TranslateCaption = true;
			this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
			// 
			// GoodsReceiptPOLinesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "GoodsReceiptPOShort";
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.TextQuantity);
			this.Controls.Add(this.TextUoM);
			this.Controls.Add(this.TextPurchaseOrder);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextItem);
			this.Name = "GoodsReceiptPOLinesScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsReceiptPOLinesScreen_Paint);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextPurchaseOrder, 0);
			this.Controls.SetChildIndex(this.TextUoM, 0);
			this.Controls.SetChildIndex(this.TextQuantity, 0);
			this.Controls.SetChildIndex(this.ButtonAdd, 0);
			this.Controls.SetChildIndex(this.ButtonUpdate, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
