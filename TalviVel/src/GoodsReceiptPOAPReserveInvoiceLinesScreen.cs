/*
 * Shows the lines of a reserve invoice in a data repeater and lets the user pick or filter lines
 * by item, enter a quantity and add or update it. User input goes to the logic object behind
 * ScreenEvents. That logic calls back into the public Fill, Set, Clear, Focus and Enable methods
 * to refresh what the screen shows. The screen keeps three pieces of state across those calls: the
 * item filter, the first-reload flag and the list bound to the repeater. The bin location box
 * exists only after ArrangeControls has run in optimized serial handling mode, so every method
 * that touches it first checks it for null.
 */
using System.Linq;

namespace TalviVel.Screens
{
	public class GoodsReceiptPOAPReserveInvoiceLinesScreen : LMSScreenBase, MelneTor.Screens.IGoodsReceiptPOAPReserveInvoiceLinesScreen
	{
		/// <summary>
		/// Menu id used both by the single option item and by the switch in OnOptionClicked.
		/// </summary>
		protected const int OPTION_PRINT = 3;

		/// <summary>
		/// The first fill binds lines unconditionally, with no comparison and no clearing of the
		/// inputs.
		/// </summary>
		private bool myFirstReload = true;
		/// <summary>
		/// Drives OptionsEnabled and the print caption; only EnablePrintButton and
		/// DisablePrintButton change it.
		/// </summary>
		protected bool myIsOptionsEnabled = true;

		/// <summary>
		/// When not empty, FillReserveInvoiceLines shows only lines whose ItemCode equals it
		/// exactly.
		/// </summary>
		private string myItemCodeFilter;
		/// <summary>
		/// Stays null until ArrangeControls creates it.
		/// </summary>
		private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBinLocation;
		private System.ComponentModel.IContainer components;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
		private System.Windows.Forms.Panel PanelDataRepeater;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementRowStatus;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNum;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
		private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextAPReserveInvoice;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
		private BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
		private BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWarehouse;
		private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsPrepared;

		/// <summary>
		/// The cast runs on every access, so the handler must be of this events type.
		/// </summary>
		public MelneTor.Events.GoodsReceiptPOAPReserveInvoiceLinesEvents ScreenEvents
		{
			get { return (MelneTor.Events.GoodsReceiptPOAPReserveInvoiceLinesEvents)AppLogicEventHandler; }
		}
		/// <summary>
		/// The getter always returns the translated OK text, whatever was set; the setter only
		/// passes the value to the base.
		/// </summary>
		public override string OKCaption
		{
			get
			{
				return VelmeDor.L.OK;
			}

			set
			{
				base.OKCaption = value;
			}
		}
		
		public bool PreventFocusChange { get; set; }
		
		public override bool OptionsEnabled
		{
			get { return myIsOptionsEnabled; }
		}
		public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
		{
			get
			{
				// When options are disabled the print item is still returned, with an empty
				// caption and the same id.
				string OptionPrintName = myIsOptionsEnabled ? VelmeDor.L.Print : string.Empty;
				return
					new BXMobileClientFrameworkWM6.UI.OptionItem[] 
					{   
						new BXMobileClientFrameworkWM6.UI.OptionItem() { Caption = OptionPrintName, ID = OPTION_PRINT }  
					};
			}
		}

		public GoodsReceiptPOAPReserveInvoiceLinesScreen()
		{
			InitializeComponent();
			ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.String;
			ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
			TextQuantity.TextBoxKeyPressed += new System.EventHandler(TextQuantity_TextBoxKeyPressed);
			// The hidden panel is the row template: its value elements are bound by DataField to
			// the UI properties filled in FillDataRepeater.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

		public void ArrangeControls()
		{
			// Outside optimized serial handling the layout stays as designed and no bin location
			// box is created.
			if (!ScreenEvents.GoodsReceiptOptimizedSerialHandling)
			{
				return;
			}

			// The shift is height plus height/7 in integer division; a height of 21 gives 21 + 3 =
			// 24 pixels. The repeater shrinks by the same amount it moves, so its bottom edge
			// stays put.
			int MoveDownHalfHeightSize = TextAPReserveInvoice.Height + TextAPReserveInvoice.Height / 7;

			DataRepeater.Size = new System.Drawing.Size(DataRepeater.Size.Width, DataRepeater.Size.Height - MoveDownHalfHeightSize);
			DataRepeater.Location = new System.Drawing.Point(DataRepeater.Location.X, DataRepeater.Location.Y + MoveDownHalfHeightSize);

			ScrollBarDataRepeater.Location = new System.Drawing.Point(ScrollBarDataRepeater.Location.X, ScrollBarDataRepeater.Location.Y + MoveDownHalfHeightSize);

			TextQuantity.Location = new System.Drawing.Point(TextQuantity.Location.X, TextQuantity.Location.Y + MoveDownHalfHeightSize);
			
			ButtonAdd.Location = new System.Drawing.Point(ButtonAdd.Location.X, ButtonAdd.Location.Y + MoveDownHalfHeightSize);

			ButtonUpdate.Location = new System.Drawing.Point(ButtonUpdate.Location.X, ButtonUpdate.Location.Y + MoveDownHalfHeightSize);

			TextUoM.Location = new System.Drawing.Point(TextUoM.Location.X, TextUoM.Location.Y + MoveDownHalfHeightSize);
		
			// The new box takes TextItem's place and size, so it must be created before TextItem
			// is moved down below.
			TextBinLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			TextBinLocation.Name = "TextBinLocation";
			TextBinLocation.TabIndex = 1;
			TextBinLocation.Enabled = true;
			TextBinLocation.Location = TextItem.Location;
			TextBinLocation.Size = TextItem.Size;
			TextBinLocation.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("BinLocationShort"));
			// Unlike the item handler, this one never sets e.Cancel, so focus can leave the box
			// whatever the logic decides.
			TextBinLocation.TextBoxValidating += delegate(object sender, System.ComponentModel.CancelEventArgs e) { ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text); };

			TextItem.Location = new System.Drawing.Point(TextItem.Location.X, TextItem.Location.Y + MoveDownHalfHeightSize);
		
			TextQuantity.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText("QuantityShort") + "/" + MelneTor.AppLogic.TranslateText("SerialShort"));

			// Index 0 brings the box to the front, in the same way as the designer-added controls.
			Controls.Add(TextBinLocation);
			Controls.SetChildIndex(TextBinLocation, 0);
		}

		private void TextQuantity_TextBoxKeyPressed(object sender, System.EventArgs e)
		{
			// Only Enter is handled here. It is marked handled, the text is validated through the
			// logic, and if the quantity box then passes validation, Add is triggered as if
			// clicked.
			if (((System.Windows.Forms.KeyPressEventArgs)e).KeyChar == '\r')
			{
				((System.Windows.Forms.KeyPressEventArgs)e).Handled = true;
				ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
				if (ValidateQuantityInnerTextBox(TextQuantity))
				{
					ButtonAdd.CustomClick();
				}
			}
		}

		/// <summary>
		/// Writes the display properties onto the passed line objects in place and then binds the
		/// list; a null list is bound as null.
		/// </summary>
		private void FillDataRepeater(System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine> listForDataSource)
		{
			if (listForDataSource != null)
			{
				foreach (var RILine in listForDataSource)
				{
					RILine.UIItemCode = RILine.ItemCode + " * " + RILine.ItemName;
					RILine.UILineNumber = VelmeDor.L.LineNumShort + RILine.VisualOrder;

					decimal Received, Remaining;
					string UoM;
					decimal UoMMultiplier;
					// Only the currently selected line is converted to the screen's chosen UoM;
					// all other lines show their raw quantities in their own UoM.
					if (ScreenEvents.SelectedAPReserveInvoiceLine != null && RILine.LineNumber == ScreenEvents.SelectedAPReserveInvoiceLine.LineNumber)
					{
						// With a UoM group the screen's UoM is used; otherwise the line's Unit, or
						// the item's inventory UoM name when Unit is empty.
						UoM = RILine.Item.UoMGroup >= 0 ? ScreenEvents.UoM : string.IsNullOrEmpty(RILine.Unit) ? RILine.Item.InventoryUoMName : RILine.Unit;
						UoMMultiplier = ScreenEvents.GetFromInventoryQtyMultiplier(RILine.Item, UoM);
						RILine.UIUoM = UoM;
						// For example, Received 10, ItemsPerUnit 2 and a multiplier of 0.5 give 10
						// * 2 * 0.5 = 10; without a UoM group the factor is 1.
						Received = RILine.Received * (RILine.Item.UoMGroup >= 0 ? RILine.ItemsPerUnit * UoMMultiplier : 1);
						Remaining = RILine.RemainingOpenQuantity * (RILine.Item.UoMGroup >= 0 ? RILine.ItemsPerUnit * UoMMultiplier : 1);
					}
					else
					{
						Received = RILine.Received;
						Remaining = RILine.RemainingOpenQuantity;
						RILine.UIUoM = RILine.UoM;
					}

					// The same Received and Remaining values feed both the details text and the
					// prepared mark.
					RILine.UIQuantityDetails = GetQtyDetails(Received, Remaining) + " " + RILine.UIUoM;
					// Every status other than Open shows as Closed.
					RILine.UIRowStatus = RILine.RowStatus == BXMobileLMSData.Enums.VVDocumentLineStatus.VVDocumentLineStatusEnum.Open ? VelmeDor.L.Open : VelmeDor.L.Closed;
					RILine.UIWarehouse = VelmeDor.L.WarehouseShort + ": " + RILine.WarehouseCode;
					RILine.UIIsPrepared = GetPrepared(Received, Remaining);
				}
			}
			DataRepeater.DataSource = listForDataSource;
		}

		public override void OnOKClicked()
		{
			base.OnOKClicked();
			ScreenEvents.OnButtonDone_Click();
		}

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_PRINT:
					{
						ScreenEvents.OnPrint_Click();
						break;
					}
					
			}
		}

		/// <summary>
		/// After the first call, lines are rebound only when the UoM changed, the lines differ by
		/// AreTheSame, or demo mode is on. A rebind clears the item and quantity boxes unless the
		/// input was decoded.
		/// </summary>
		public void FillReserveInvoiceLines(System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine> riLines, bool uomChanged, bool decoded)
		{
			System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine> filteredLines;
			if (!string.IsNullOrEmpty(myItemCodeFilter))
			{
				// A null list stays null through the null-conditional chain.
				filteredLines = riLines?.Where(riLine => riLine.ItemCode == myItemCodeFilter)?.ToList();
			}
			else
			{
				filteredLines = riLines;
			}

			if (myFirstReload)
			{
				FillDataRepeater(filteredLines);
				myFirstReload = false;
				return;
			}

			// The list bound last is the baseline for the AreTheSame comparison.
			var currentRILineList = (System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine>)DataRepeater.DataSource;
			if (uomChanged || !BXMobileLMSData.APReserveInvoiceLine.AreTheSame(filteredLines, currentRILineList) || MelneTor.AppLogic.DemoMode)
			{
				FillDataRepeater(filteredLines);

				if (!decoded)
				{
					ClearItem();
					SetQuantity(0m);
				}
			}
		}

		private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
		}

		private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps focus in the item box when the logic rejects the text.
			if (!ScreenEvents.OnTextItem_Validating(TextItem.Text))
			{
				e.Cancel = true;
				return;
			}
		}
		
		public void FocusOnItem()
		{
			TextItem.Focus();
		}
		
		public void FocusOnQuantity()
		{
			TextQuantity.Focus();
		}

		public void FocusOnBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Focus();
		}

		public void ClearItem()
		{
			TextItem.Text = string.Empty;
		}
		public void ClearBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = string.Empty;
		}
		public void SetItemText(string itemText)
		{
			TextItem.Text = itemText;
		}
		public void SetPurchaseDocumentText(string reserveInvoice)
		{
			TextAPReserveInvoice.Text = reserveInvoice;
		}

		/// <summary>
		/// Zero shows an empty box rather than a formatted zero.
		/// </summary>
		public void SetQuantity(decimal quantity)
		{
			if (quantity == 0.0m)
			{
				TextQuantity.Text = string.Empty;
				return;
			}
			TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
		}
		public void SetUoMText(string uomName)
		{
			TextUoM.Text = uomName;
		}
		
		public void SetBinLocation(string binLocation)
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = binLocation;
		}

		public void ClearFilter()
		{
			// The filter is cleared before OnReload is raised, so any fill that reload causes is
			// unfiltered; with no filter active, no reload is raised.
			bool tryReload = !string.IsNullOrEmpty(myItemCodeFilter);
			myItemCodeFilter = string.Empty;

			if (tryReload)
			{
				ScreenEvents.OnReload(true);
			}

			ClearItem();
		}
		
		/// <summary>
		/// Focus goes to the first empty field, in the order bin, item, quantity.
		/// </summary>
		public void EnableBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}

			TextBinLocation.Enabled = true;
			if (!string.IsNullOrEmpty(TextBinLocation.Text) && !string.IsNullOrEmpty(TextItem.Text))
			{
				TextQuantity.Focus();
			}
			else if (!string.IsNullOrEmpty(TextBinLocation.Text))
			{
				TextItem.Focus();
			}
			else
			{
				TextBinLocation.Focus();
			}
		}
		public void DisableBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}

			// Disabling also clears the box, so no stale bin stays on screen.
			TextBinLocation.Text = string.Empty;
			TextBinLocation.Enabled = false;
			if (!string.IsNullOrEmpty(TextItem.Text))
			{
				TextQuantity.Focus();
			}
			else
			{
				TextItem.Focus();
			}
		}
		
		/// <summary>
		/// The flag, the menu state and the caption are changed together, and then the screen is
		/// redrawn.
		/// </summary>
		public void DisablePrintButton()
		{
			myIsOptionsEnabled = false;
			MainForm.SetMenuOptionsEnabled(false);
			MainForm.SetMenuOptionsText(string.Empty);
			MainForm.RefreshScreen(this);
		}
		public void EnablePrintButton()
		{
			myIsOptionsEnabled = true;
			MainForm.SetMenuOptionsEnabled(true);
			MainForm.SetMenuOptionsText(VelmeDor.L.Print);
			MainForm.RefreshScreen(this);
		}

		private void ButtonAdd_Click(object sender, System.EventArgs e)
		{
			ScreenEvents.OnButtonAdd_Click();
		}

		private void ButtonUpdate_Click(object sender, System.EventArgs e)
		{
			ScreenEvents.OnButtonUpdate_Click();
		}

		/// <summary>
		/// Binds the full list and focuses the first line with the item. Each further matching line
		/// sets the filter, raises a reload and refocuses. For items A, B, A: index 0 is focused
		/// first, and at index 2 the filter becomes A. With no match, the filter and focus stay
		/// unchanged.
		/// </summary>
		public void SelectOrFilterByItemCode(string itemCodeFilter, System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine> reserveInvoiceLines)
		{
			FillDataRepeater(reserveInvoiceLines);

			if (reserveInvoiceLines == null)
			{
				return;
			}

			bool gotFirstSelected = true;
			for (int i = 0; i < reserveInvoiceLines.Count; i++)
			{
				if (reserveInvoiceLines[i].ItemCode == itemCodeFilter)
				{
					if (gotFirstSelected)
					{
						DataRepeater.FocusedIndex = i;
						gotFirstSelected = false;
					}
					else
					{
						myItemCodeFilter = itemCodeFilter;
						ScreenEvents.OnReload(false);
						if (!string.IsNullOrEmpty(myItemCodeFilter) && (DataRepeater.DataSource != null))
						{
							var source = (DataRepeater.DataSource as System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine>);
							// Comparing formatted text treats lines equal at display precision as
							// complete; for example, if the format rounds to two decimals, 5.001
							// and 5.00 match. If no line is incomplete, the first row is focused.
							var firstNotCompletedLineIndex = source.FindIndex(l => l.ItemCode == myItemCodeFilter && l.RemainingOpenQuantity.ToString(ScreenEvents.QuantityFormat) != l.Received.ToString(ScreenEvents.QuantityFormat));
							DataRepeater.FocusedIndex = firstNotCompletedLineIndex >= 0 ? firstNotCompletedLineIndex : 0;
						}
					}

				}
			}
		}

		private void TextUoM_CFLClick(object sender, System.EventArgs e)
		{
			ScreenEvents.OnUoM_CFL_Click();
		}

		/// <summary>
		/// int.MinValue means no focused line.
		/// </summary>
		public int TryGetDataRepeaterFocusedLineNumber()
		{
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
			{
				return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as BXMobileLMSData.APReserveInvoiceLine).LineNumber;
			}
			return int.MinValue;
		}
		/// <summary>
		/// Negative numbers, including the int.MinValue from the getter, are ignored. A line number
		/// that is not found sets FocusedIndex to -1.
		/// </summary>
		public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
		{
			if (lineNumber < 0)
			{
				return;
			}

			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
			{
				var source = (DataRepeater.DataSource as System.Collections.Generic.List<BXMobileLMSData.APReserveInvoiceLine>);
				var focusedInd = source.FindIndex(line => line.LineNumber == lineNumber);
				if (DataRepeater.FocusedIndex != focusedInd)
				{
					DataRepeater.FocusedIndex = focusedInd;
				}
			}
		}
	
		private void DataRepeater_FocusedChanged(object sender, System.EventArgs e)
		{
			// The logic is told first, with null when nothing is focused. After that an empty
			// selection on a non-empty list is moved to the first row.
			ScreenEvents.OnFocused_Changed(DataRepeater.FocusedItem as BXMobileLMSData.APReserveInvoiceLine);
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex == -1)
			{
				DataRepeater.FocusedIndex = 0;
			}
		}
			
		private void GoodsReceiptPOLinesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			OnPaint(sender, e);
		}

		/// <summary>
		/// Disposes the designer container before the base class cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The DataField names on the template elements must match the UI
		/// properties set in FillDataRepeater, and each control is brought to front in turn with
		/// SetChildIndex(…, 0).
		/// </summary>
		private void InitializeComponent()
		{
			ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			PanelDataRepeater = new System.Windows.Forms.Panel();
			ValueElementRowStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ValueElementLineNum = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
			ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
			TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			TextAPReserveInvoice = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			PanelDataRepeater.SuspendLayout();
			SuspendLayout();
			ScrollBarDataRepeater.LargeChange = 1;
			ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
			ScrollBarDataRepeater.Maximum = 0;
			ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
			ScrollBarDataRepeater.TabIndex = 11;
			PanelDataRepeater.Controls.Add(ValueElementRowStatus);
			PanelDataRepeater.Controls.Add(ValueElementWarehouse);
			PanelDataRepeater.Controls.Add(ValueElementItem);
			PanelDataRepeater.Controls.Add(ValueElementLineNum);
			PanelDataRepeater.Controls.Add(ValueElementQuantityDetails);
			PanelDataRepeater.Controls.Add(ValueElementIsPrepared);
			PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
			PanelDataRepeater.Name = "PanelDataRepeater";
			PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
			PanelDataRepeater.Visible = false;
			ValueElementRowStatus.DataField = "UIRowStatus";
			ValueElementRowStatus.Location = new System.Drawing.Point(3, 20);
			ValueElementRowStatus.Name = "ValueElementRowStatus";
			ValueElementRowStatus.Size = new System.Drawing.Size(43, 15);
			ValueElementRowStatus.TabIndex = 14;
			ValueElementRowStatus.TabStop = false;
			ValueElementRowStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			ValueElementRowStatus.UoM = "a";
			ValueElementWarehouse.DataField = "UIWarehouse";
			ValueElementWarehouse.Location = new System.Drawing.Point(47, 20);
			ValueElementWarehouse.Name = "ValueElementWarehouse";
			ValueElementWarehouse.Size = new System.Drawing.Size(169, 15);
			ValueElementWarehouse.TabIndex = 16;
			ValueElementWarehouse.TabStop = false;
			ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			ValueElementWarehouse.UoM = "a";
			ValueElementItem.DataField = "UIItemCode";
			ValueElementItem.Location = new System.Drawing.Point(47, 3);
			ValueElementItem.Name = "ValueElementItem";
			ValueElementItem.Size = new System.Drawing.Size(169, 15);
			ValueElementItem.TabIndex = 13;
			ValueElementItem.TabStop = false;
			ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			ValueElementItem.UoM = "a";
			ValueElementLineNum.DataField = "UILineNumber";
			ValueElementLineNum.Location = new System.Drawing.Point(3, 3);
			ValueElementLineNum.Name = "ValueElementLineNum";
			ValueElementLineNum.Size = new System.Drawing.Size(43, 15);
			ValueElementLineNum.TabIndex = 12;
			ValueElementLineNum.TabStop = false;
			ValueElementLineNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			ValueElementLineNum.UoM = "a";
			ValueElementQuantityDetails.DataField = "UIQuantityDetails";
			ValueElementQuantityDetails.Location = new System.Drawing.Point(19, 37);
			ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
			ValueElementQuantityDetails.Size = new System.Drawing.Size(199, 15);
			ValueElementQuantityDetails.TabIndex = 15;
			ValueElementQuantityDetails.TabStop = false;
			ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			ValueElementQuantityDetails.UoM = "a";
			ValueElementIsPrepared.DataField = "UIIsPrepared";
			ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
			ValueElementIsPrepared.Location = new System.Drawing.Point(5, 39);
			ValueElementIsPrepared.Name = "ValueElementIsPrepared";
			ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
			ValueElementIsPrepared.TabIndex = 17;
			ValueElementIsPrepared.TabStop = false;
			ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			ValueElementIsPrepared.UoM = "";
			ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			ButtonUpdate.ForeColor = System.Drawing.Color.White;
			ButtonUpdate.IsAccessible = false;
			ButtonUpdate.Location = new System.Drawing.Point(197, 72);
			ButtonUpdate.Name = "ButtonUpdate";
			ButtonUpdate.Size = new System.Drawing.Size(40, 21);
			ButtonUpdate.TabIndex = 6;
			ButtonUpdate.TabStop = false;
			ButtonUpdate.Text = "UpdateShort";
			ButtonUpdate.TranslateText = true;
			ButtonUpdate.Click += new System.EventHandler(ButtonUpdate_Click);
			ButtonAdd.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			ButtonAdd.ForeColor = System.Drawing.Color.White;
			ButtonAdd.IsAccessible = false;
			ButtonAdd.Location = new System.Drawing.Point(157, 72);
			ButtonAdd.Name = "ButtonAdd";
			ButtonAdd.Size = new System.Drawing.Size(40, 21);
			ButtonAdd.TabIndex = 5;
			ButtonAdd.TabStop = false;
			ButtonAdd.Text = "Add";
			ButtonAdd.TranslateText = true;
			ButtonAdd.Click += new System.EventHandler(ButtonAdd_Click);
			TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			TextQuantity.Caption = "Quantity";
			TextQuantity.CFLButtonEnabled = false;
			TextQuantity.ForeColor = System.Drawing.Color.Black;
			TextQuantity.LabelWidthPercent = 46;
			TextQuantity.Location = new System.Drawing.Point(3, 72);
			TextQuantity.MaxLength = 32767;
			TextQuantity.MultiLine = false;
			TextQuantity.Name = "TextQuantity";
			TextQuantity.PasswordChar = '\x0000';
			TextQuantity.ReadOnly = false;
			TextQuantity.Size = new System.Drawing.Size(154, 21);
			TextQuantity.TabIndex = 4;
			TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			TextQuantity.TranslateCaption = true;
			TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(TextQuantity_TextBoxValidating);
			TextUoM.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			TextUoM.Caption = "UoM";
			TextUoM.CFLButtonEnabled = true;
			TextUoM.ForeColor = System.Drawing.Color.Black;
			TextUoM.LabelWidthPercent = 30;
			TextUoM.Location = new System.Drawing.Point(3, 49);
			TextUoM.Name = "TextUoM";
			TextUoM.Size = new System.Drawing.Size(234, 21);
			TextUoM.TabIndex = 3;
			TextUoM.TabStop = false;
			TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			TextUoM.TranslateCaption = true;
			TextUoM.CFLClick += new System.EventHandler(TextUoM_CFLClick);
			TextAPReserveInvoice.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			TextAPReserveInvoice.Caption = "APReserveInvoiceShort";
			TextAPReserveInvoice.CFLButtonEnabled = false;
			TextAPReserveInvoice.ForeColor = System.Drawing.Color.Black;
			TextAPReserveInvoice.LabelWidthPercent = 30;
			TextAPReserveInvoice.Location = new System.Drawing.Point(3, 3);
			TextAPReserveInvoice.Name = "TextAPReserveInvoice";
			TextAPReserveInvoice.Size = new System.Drawing.Size(234, 21);
			TextAPReserveInvoice.TabIndex = 0;
			TextAPReserveInvoice.TabStop = false;
			TextAPReserveInvoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			TextAPReserveInvoice.TranslateCaption = true;
			DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
			DataRepeater.FocusedIndex = -1;
			DataRepeater.ForeColor = System.Drawing.Color.Black;
			DataRepeater.Location = new System.Drawing.Point(2, 96);
			DataRepeater.Name = "DataRepeater";
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
			DataRepeater.Size = new System.Drawing.Size(220, 169);
			DataRepeater.TabIndex = 10;
			DataRepeater.TabStop = false;
			DataRepeater.FocusedChanged += new System.EventHandler(DataRepeater_FocusedChanged);
			TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			TextItem.Caption = "ItemFilter";
			TextItem.CFLButtonEnabled = false;
			TextItem.ForeColor = System.Drawing.Color.Black;
			TextItem.IsRemoveSeparator = true;
			TextItem.LabelWidthPercent = 30;
			TextItem.Location = new System.Drawing.Point(3, 26);
			TextItem.MaxLength = 32767;
			TextItem.MultiLine = false;
			TextItem.Name = "TextItem";
			TextItem.PasswordChar = '\x0000';
			TextItem.ReadOnly = false;
			TextItem.Separator = " * ";
			TextItem.Size = new System.Drawing.Size(234, 21);
			TextItem.TabIndex = 2;
			TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			TextItem.TranslateCaption = true;
			TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(TextItem_TextBoxValidating);
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Caption = "APReserveInvoiceShort";
			Controls.Add(ButtonUpdate);
			Controls.Add(ButtonAdd);
			Controls.Add(TextQuantity);
			Controls.Add(TextUoM);
			Controls.Add(TextAPReserveInvoice);
			Controls.Add(ScrollBarDataRepeater);
			Controls.Add(PanelDataRepeater);
			Controls.Add(DataRepeater);
			Controls.Add(TextItem);
			Name = "GoodsReceiptPOAPReserveInvoiceLinesScreen";
			Paint += new System.Windows.Forms.PaintEventHandler(GoodsReceiptPOLinesScreen_Paint);
			Controls.SetChildIndex(TextItem, 0);
			Controls.SetChildIndex(DataRepeater, 0);
			Controls.SetChildIndex(PanelDataRepeater, 0);
			Controls.SetChildIndex(ScrollBarDataRepeater, 0);
			Controls.SetChildIndex(TextAPReserveInvoice, 0);
			Controls.SetChildIndex(TextUoM, 0);
			Controls.SetChildIndex(TextQuantity, 0);
			Controls.SetChildIndex(ButtonAdd, 0);
			Controls.SetChildIndex(ButtonUpdate, 0);
			PanelDataRepeater.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
