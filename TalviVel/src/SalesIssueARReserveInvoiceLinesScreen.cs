/*
 * Shows the lines of one reserve invoice as rows in a data repeater, converting each stored line
 * into a display row, and sends every user action to the handler reached through ScreenEvents.
 * Those actions are item and quantity validation, Add, Update, the UoM chooser, Print, Done and
 * focus changes. The handler pushes data back through the public Fill, Set, Clear and focus
 * methods. Three fields carry state between calls: myFirstReload, which forces the first fill;
 * myItemCodeFilter, which narrows later reloads; and myIsOptionsEnabled, which drives the print
 * option. SelectOrFilterByItemCode reads the repeater's DataSource right after asking the handler
 * to reload, so that reload has to refill the repeater before it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
	public class SalesIssueARReserveInvoiceLinesScreen : LMSScreenBase, ISalesIssueARReserveInvoiceLinesScreen
	{
		/// <summary>
		/// Both Options and OnOptionClicked use this ID, so the two stay matched.
		/// </summary>
		protected const int OPTION_PRINT = 3;

		private System.ComponentModel.IContainer components = null;
		private BXLabelledSeparatorTextBox TextItem;
		private BXDataRepeater DataRepeater;
		private System.Windows.Forms.Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementWarehouseStatus;
		private BXDataRepeaterValueElement ValueElementItem;
		private BXDataRepeaterValueElement ValueElementLineNum;
		private BXDataRepeaterValueElement ValueElementQuantityDetails;
		private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
		private BXLabelledStaticTextBox TextReserveInvoice;
		private BXLabelledStaticTextBox TextUoM;
		private BXLabelledTextBox TextQuantity;
		private BXButton ButtonAdd;
		private BXButton ButtonUpdate;
		private BXDataRepeaterValueElement ValueElementWarehouse;
		private BXDataRepeaterValueElement ValueElementIsPrepared;
		private BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouse;

		/// <summary>
		/// This is a plain cast, so a handler of any other type throws InvalidCastException on
		/// first use.
		/// </summary>
		public SalesIssueARReserveInvoiceLinesEvents ScreenEvents { get { return (SalesIssueARReserveInvoiceLinesEvents)this.AppLogicEventHandler; } }

		/// <summary>
		/// The getter always returns L.Done, so a value given to the setter reaches the base but is
		/// never read back here.
		/// </summary>
		public override string OKCaption { get { return L.Done; } set { base.OKCaption = value; } }

		public bool PreventFocusChange { get; set; }

		/// <summary>
		/// Stays true until the first FillARReserveInvoiceLines call, which fills the list without
		/// comparing it to the old one.
		/// </summary>
		private bool myFirstReload = true;

		/// <summary>
		/// Null or empty means no filter. SelectOrFilterByItemCode sets it and ClearFilter empties
		/// it.
		/// </summary>
		private string myItemCodeFilter;

		protected bool myIsOptionsEnabled = true;

		public override bool OptionsEnabled
		{
			get
			{
				return myIsOptionsEnabled;
			}
		}

		/// <summary>
		/// While options are disabled, the print entry keeps its ID but has an empty caption.
		/// </summary>
		public override IEnumerable<OptionItem> Options => new[]
		{
			new OptionItem{Caption = myIsOptionsEnabled ? L.Print : string.Empty, ID = OPTION_PRINT},
		};

		/// <summary>
		/// The hidden PanelDataRepeater is the template drawn for each row. The two boolean
		/// elements draw an image and a cross instead of text.
		/// </summary>
		public SalesIssueARReserveInvoiceLinesScreen()
		{
			InitializeComponent();

			//DataRepeater
			this.ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Boolean;
			this.ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Image;
			this.ValueElementAvailableStocksInWarehouse.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Boolean;
			this.ValueElementAvailableStocksInWarehouse.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.Cross;
			this.DataRepeater.Visualizer = this.PanelDataRepeater;
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
		}

		/// <summary>
		/// Builds one display row per invoice line and replaces the repeater's whole DataSource.
		/// Only the line whose LineNumber matches ScreenEvents.SelectedLine gets UoM conversion.
		/// </summary>
		private void FillDataRepeater(List<ARReserveInvoiceLine> invoiceLines)
		{
			List<ARReserveInvoiceLineUI> invoiceLinesUI = null;
			// A null list leaves the repeater with a null DataSource.
			if (invoiceLines != null)
			{
				invoiceLinesUI = new List<ARReserveInvoiceLineUI>();
				foreach (var invoiceLine in invoiceLines)
				{
					
					var invoiceLineUI = new ARReserveInvoiceLineUI();
					// The item gives the name, UoM group, inventory unit and inventory flag used
					// below. It is looked up again for every line.
					var item = this.ScreenEvents.GetLineItem(invoiceLine.ItemCode);
					invoiceLineUI.UIItemCode = L.ItemShort + ": " + invoiceLine.ItemCode + " * " + item.ItemName;
					invoiceLineUI.UILineNumber = L.LineNumShort + invoiceLine.VisualOrder;

					decimal q;
					decimal qOstat;

					if (this.ScreenEvents.SelectedLine != null && invoiceLine.LineNumber == this.ScreenEvents.SelectedLine.LineNumber)
					{
						// A line with a UoM group shows its quantities in the screen's chosen
						// unit, converted from the stored values. For example, Delivered 2 with
						// ItemsPerUnit 6 and a multiplier of 0.5 displays as 6.
						var uom = item.UoMGroup >= 0 ? this.ScreenEvents.UoM : string.IsNullOrEmpty(invoiceLine.Unit) ? item.InventoryUoMName : invoiceLine.Unit;
						// With no UoM group, the unit is the line's own Unit, or the item's
						// inventory unit when Unit is empty. The factor 1 then leaves the
						// quantities unchanged.
						var uomMultiplier = this.ScreenEvents.GetFromInventoryQtyMultiplier(item, uom);
						invoiceLine.UIUoMCode = uom;
						q = invoiceLine.Delivered * (item.UoMGroup >= 0 ? invoiceLine.ItemsPerUnit * uomMultiplier : 1);
						qOstat = invoiceLine.RemainingOpenQuantity * (item.UoMGroup >= 0 ? invoiceLine.ItemsPerUnit * uomMultiplier : 1);
					}
					else
					{
						// Lines other than the selected one keep their stored quantities and
						// stored unit, so only the selected line follows a UoM change.
						q = invoiceLine.Delivered;
						qOstat = invoiceLine.RemainingOpenQuantity;
						// This also writes back to the source line, so the unit that was converted
						// earlier for a selected line is replaced once that line is no longer
						// selected.
						invoiceLine.UIUoMCode = item.UoMGroup >= 0 ? invoiceLine.UoMCode : invoiceLine.Unit;	
					}

					invoiceLineUI.UIQuantityDetails = this.GetQtyDetails(q, qOstat) + " " + invoiceLine.UIUoMCode;
					// The warning marker is shown only for inventory items that lack stock in the
					// warehouse.
					invoiceLineUI.UIAvailableStocksInWarehouse = !invoiceLine.AvailableStocksInWarehouse && item.IsInventoryItem;
					// Any status other than Open is shown as Closed.
					invoiceLineUI.UIWarehouseStatus = invoiceLine.WarehouseStatus == VVWarehouseStatus.VVWarehouseStatusEnum.VVWarehouseStatusOpen ? L.Open : L.Closed;
					invoiceLineUI.UIWarehouse = L.WarehouseShort + ": " + invoiceLine.WarehouseCode;
					invoiceLineUI.UIIsPrepared = GetPrepared(q, qOstat);

					invoiceLineUI.UIUoMCode = invoiceLine.UIUoMCode;
					// This copies the line's own fields onto the row. Later code reads LineNumber,
					// ItemCode, RemainingOpenQuantity and Delivered from the rows.
					ARReserveInvoiceLineUI.FillFieldsForUILine(invoiceLineUI, invoiceLine);
					invoiceLinesUI.Add(invoiceLineUI);
				}
			}
			this.DataRepeater.DataSource = invoiceLinesUI;
		}

		public override void OnOKClicked()
		{
			base.OnOKClicked();
			this.ScreenEvents.OnButtonDone_Click();
		}

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);

			switch (id)
			{
				case OPTION_PRINT:
					this.ScreenEvents.OnPrint_Click();
					break;
			}
		}
		/// <summary>
		/// uomChanged forces a rebuild. decoded keeps the item text and quantity the user typed.
		/// </summary>
		public void FillARReserveInvoiceLines(List<ARReserveInvoiceLine> soLines, bool uomChanged, bool decoded)
		{
			// The item filter is applied on every reload. A null list stays null, and an empty
			// filter means all lines.
			List<ARReserveInvoiceLine> soLinesWithFiltering = string.IsNullOrEmpty(this.myItemCodeFilter) ? soLines : soLines?.Where(soLine => soLine.ItemCode == this.myItemCodeFilter).ToList();

			// The first reload always fills the list, because the cast and comparison below need a
			// list that is already shown.
			if (this.myFirstReload)
			{
				this.FillDataRepeater(soLinesWithFiltering);
				this.myFirstReload = false;
				return;
			}
			// This is a hard cast, so DataSource must be a List of ARReserveInvoiceLineUI or null.
			// The null case happens after a null first fill and is passed on to AreTheSame.
			List<ARReserveInvoiceLineUI> myListOld = (List<ARReserveInvoiceLineUI>)this.DataRepeater.DataSource;

			// The list is rebuilt only when the unit changed, the filtered lines differ from what
			// is shown, or demo mode is on. Otherwise the current rows and focus stay as they are.
			if (uomChanged || !ARReserveInvoiceLineUI.AreTheSame(soLinesWithFiltering, myListOld) || AppLogic.DemoMode)
			{
				this.FillDataRepeater(soLinesWithFiltering);

				// When decoded is true, the item text and quantity are left as entered. Otherwise
				// both are reset after the rebuild.
				if (!decoded)
				{
					this.ClearItem();
					this.SetQuantity(0);
				}
			}
		}

		/// <summary>
		/// Both validating handlers pass the raw box text on, and the handler decides what it
		/// means.
		/// </summary>
		private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);
		}

		private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextItem_Validating(this.TextItem.Text);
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

		public void SetItemText(string itemText)
		{
			this.TextItem.Text = itemText;
		}

		public void SetARReserveInvoiceText(string salesOrder)
		{
			this.TextReserveInvoice.Text = salesOrder;
		}

		/// <summary>
		/// The quantity is formatted with the handler's QuantityFormat so it matches the formatting
		/// used elsewhere on the screen.
		/// </summary>
		public void SetQuantity(decimal quantity)
		{
			// Zero shows as an empty box rather than a formatted zero.
			if (quantity==0.0m)
			{
				this.TextQuantity.Text = string.Empty;
			}
			else
			{
				this.TextQuantity.Text = quantity.ToString(this.ScreenEvents.QuantityFormat);
			}
		}

		public void SetUoMText(string uomName)
		{
			this.TextUoM.Text = uomName;
		}

		public void ClearFilter()
		{
			// The flag is read before the filter is cleared, so a reload happens only if a filter
			// was active.
			bool clearFilters = !string.IsNullOrEmpty(this.myItemCodeFilter);
			this.myItemCodeFilter = string.Empty;
			if (clearFilters)
			{
	            // Reloads while the filter is already empty, so the reload shows every line.
	            this.ScreenEvents.OnReload(true);   
			}
			this.ClearItem();
		}

		public void DisablePrintButton()
		{
			// The flag is set before the refresh so Options and OptionsEnabled report the new
			// state.
			myIsOptionsEnabled = false;
			// The menu is given an empty text along with the disabled flag, matching the empty
			// caption in Options.
			this.MainForm.SetMenuOptionsEnabled(false);
			this.MainForm.SetMenuOptionsText(string.Empty);
			this.MainForm.RefreshScreen(this);
		}

		public void EnablePrintButton()
		{
			myIsOptionsEnabled = true;
			this.MainForm.SetMenuOptionsEnabled(true);
			this.MainForm.SetMenuOptionsText(L.Print);
			this.MainForm.RefreshScreen(this);
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			this.ScreenEvents.OnButtonAdd_Click();
		}
		
		private void ButtonUpdate_Click(object sender, EventArgs e)
		{
			this.ScreenEvents.OnButtonUpdate_Click();
		}

		/// <summary>
		/// The list is first shown unfiltered. Example: lines for items A, B, A with filter A focus
		/// row 0, then at i = 2 set the filter and reload. Because the loop does not stop, every
		/// further match reloads again.
		/// </summary>
		public void SelectOrFilterByItemCode(string itemCodeFilter, List<ARReserveInvoiceLine> reserveInvoiceLines)
		{
			this.FillDataRepeater(reserveInvoiceLines);
			if (reserveInvoiceLines == null)
			    return;

			// The first matching line only takes focus. A second match means the item is on
			// several lines, so the filter is set and the list is reloaded down to that item.
			bool firstSelected = true;
			for (int i = 0; i < reserveInvoiceLines.Count; i++)
			{
				if (reserveInvoiceLines[i].ItemCode == itemCodeFilter)
				{
					if (firstSelected)
					{
						this.DataRepeater.FocusedIndex = i;
						firstSelected = false;
					}
					else
					{
						this.myItemCodeFilter = itemCodeFilter;
						this.ScreenEvents.OnReload(false);
						if (!string.IsNullOrEmpty(this.myItemCodeFilter) && this.DataRepeater.DataSource != null)
						{
							// This reads the rows produced by the reload, not reserveInvoiceLines,
							// since the filter has now narrowed the list.
							var reloadedInvoiceLinesUI = this.DataRepeater.DataSource as List<ARReserveInvoiceLineUI>;
							// Remaining and delivered are compared as formatted text, so
							// differences below the quantity format's precision count as equal. If
							// no line has an open remainder, focus falls back to the first row.
							var index = reloadedInvoiceLinesUI.FindIndex(l => (l.ItemCode == this.myItemCodeFilter && (l.RemainingOpenQuantity.ToString(this.ScreenEvents.QuantityFormat) != l.Delivered.ToString(this.ScreenEvents.QuantityFormat))));
							this.DataRepeater.FocusedIndex = index >= 0 ? index : 0;
						}
					}
				}
			}
		}

		private void TextUoM_CFLClick(object sender, EventArgs e)
		{
			this.ScreenEvents.OnUoM_CFL_Click();
		}

		/// <summary>
		/// Reads LineNumber from the focused row so focus can be restored by
		/// TrySetDataRepeaterFocusedLineNumber after a rebuild.
		/// </summary>
		public int TryGetDataRepeaterFocusedLineNumber()
		{
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > 0 && this.DataRepeater.FocusedIndex >= 0)
			{
				return (this.DataRepeater.DataSource[this.DataRepeater.FocusedIndex] as ARReserveInvoiceLineUI).LineNumber;
			}
			else
			{
				// int.MinValue means no focused line. TrySetDataRepeaterFocusedLineNumber ignores
				// negative numbers, so passing it back does nothing.
				return int.MinValue;
			}
		}

		public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
		{
			if (lineNumber < 0)
				return;

			// Nothing happens on an empty or null list, so the repeater's current focus is kept.
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > 0)
			{
				var allLinesUI = this.DataRepeater.DataSource as List<ARReserveInvoiceLineUI>;
				// FindIndex gives -1 when the line is not in the list, which clears the focus.
				var index = allLinesUI.FindIndex(line => line.LineNumber == lineNumber);
				if (this.DataRepeater.FocusedIndex != index)
					this.DataRepeater.FocusedIndex = index;
			}
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			// The row is converted back to an ARReserveInvoiceLine before the handler gets it, so
			// the handler never sees display rows.
			ScreenEvents.OnFocused_Changed((ARReserveInvoiceLine)(ARReserveInvoiceLineUI)this.DataRepeater.FocusedItem);
			// A cleared focus on a non-empty list is moved back to the first row after the handler
			// has been told of the change.
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > 0 && this.DataRepeater.FocusedIndex == -1)
			{
				this.DataRepeater.FocusedIndex = 0;
			}
		}

		/// <summary>
		/// TextBoxKeyPressed passes plain EventArgs, so the args are cast to KeyPressEventArgs to
		/// read the key.
		/// </summary>
		private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
		{
			// Enter (character 13) validates the quantity and then acts as Add when the value
			// passes. Handled keeps the key from being processed further.
			if ((e as System.Windows.Forms.KeyPressEventArgs).KeyChar == (char)System.Windows.Forms.Keys.Enter)
			{
				(e as System.Windows.Forms.KeyPressEventArgs).Handled = true;
				this.ScreenEvents.OnTextQuantity_Validating(this.TextQuantity.Text);

				// The base check on the text box decides whether Add runs. This comes after the
				// handler has already seen the text.
				if (ValidateQuantityInnerTextBox(this.TextQuantity))
					ButtonAdd.CustomClick();
			}
		}

		/// <summary>
		/// Sends the form's Paint event to the base paint routine.
		/// </summary>
		private void SalesIssueARReserveInvoiceLinesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.OnPaint(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Each value element's DataField string must match a property that
		/// FillDataRepeater sets on ARReserveInvoiceLineUI, or that column shows nothing. Button
		/// texts and captions are translation keys because TranslateText and TranslateCaption are
		/// on. TextItem's " * " separator is the same one FillDataRepeater puts between item code
		/// and name.
		/// </summary>
		private void InitializeComponent()
		{
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementWarehouseStatus = new BXDataRepeaterValueElement();
			this.ValueElementWarehouse = new BXDataRepeaterValueElement();
			this.ValueElementItem = new BXDataRepeaterValueElement();
			this.ValueElementLineNum = new BXDataRepeaterValueElement();
			this.ValueElementQuantityDetails = new BXDataRepeaterValueElement();
			this.ValueElementIsPrepared = new BXDataRepeaterValueElement();
			this.ValueElementAvailableStocksInWarehouse = new BXDataRepeaterValueElement();
			this.ButtonUpdate = new BXButton();
			this.ButtonAdd = new BXButton();
			this.TextQuantity = new BXLabelledTextBox();
			this.TextUoM = new BXLabelledStaticTextBox();
			this.TextReserveInvoice = new BXLabelledStaticTextBox();
			this.DataRepeater = new BXDataRepeater();
			this.TextItem = new BXLabelledSeparatorTextBox();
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
			this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouseStatus);
			this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
			this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
			this.PanelDataRepeater.Controls.Add(this.ValueElementLineNum);
			this.PanelDataRepeater.Controls.Add(this.ValueElementQuantityDetails);
			this.PanelDataRepeater.Controls.Add(this.ValueElementIsPrepared);
			this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouse);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementWarehouseStatus
			// 
			this.ValueElementWarehouseStatus.DataField = "UIWarehouseStatus";
			this.ValueElementWarehouseStatus.Location = new System.Drawing.Point(3, 20);
			this.ValueElementWarehouseStatus.Name = "ValueElementWarehouseStatus";
			this.ValueElementWarehouseStatus.Size = new System.Drawing.Size(43, 15);
			this.ValueElementWarehouseStatus.TabIndex = 14;
			this.ValueElementWarehouseStatus.TabStop = false;
			this.ValueElementWarehouseStatus.Text = "WarehouseStatus";
			this.ValueElementWarehouseStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementWarehouseStatus.UoM = "a";
			// 
			// ValueElementWarehouse
			// 
			this.ValueElementWarehouse.DataField = "UIWarehouse";
			this.ValueElementWarehouse.Location = new System.Drawing.Point(47, 20);
			this.ValueElementWarehouse.Name = "ValueElementWarehouse";
			this.ValueElementWarehouse.Size = new System.Drawing.Size(169, 15);
			this.ValueElementWarehouse.TabIndex = 16;
			this.ValueElementWarehouse.TabStop = false;
			this.ValueElementWarehouse.Text = "Warehouse";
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
			this.ValueElementItem.Text = "DueDate";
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
			this.ValueElementLineNum.Text = "LineNumber";
			this.ValueElementLineNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementLineNum.UoM = "a";
			// 
			// ValueElementQuantityDetails
			// 
			this.ValueElementQuantityDetails.DataField = "UIQuantityDetails";
			this.ValueElementQuantityDetails.Location = new System.Drawing.Point(36, 37);
			this.ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
			this.ValueElementQuantityDetails.Size = new System.Drawing.Size(180, 15);
			this.ValueElementQuantityDetails.TabIndex = 15;
			this.ValueElementQuantityDetails.TabStop = false;
			this.ValueElementQuantityDetails.Text = "bxDataRepeaterValueElement1";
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
			this.ValueElementIsPrepared.TabIndex = 18;
			this.ValueElementIsPrepared.TabStop = false;
			this.ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueElementIsPrepared.UoM = "";
			// 
			// ValueElementAvailableStocksInWarehouse
			// 
			this.ValueElementAvailableStocksInWarehouse.DataField = "UIAvailableStocksInWarehouse";
			this.ValueElementAvailableStocksInWarehouse.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.ValueElementAvailableStocksInWarehouse.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.ValueElementAvailableStocksInWarehouse.Location = new System.Drawing.Point(21, 39);
			this.ValueElementAvailableStocksInWarehouse.Name = "ValueElementAvailableStocksInWarehouse";
			this.ValueElementAvailableStocksInWarehouse.Size = new System.Drawing.Size(11, 11);
			this.ValueElementAvailableStocksInWarehouse.TabIndex = 20;
			this.ValueElementAvailableStocksInWarehouse.TabStop = false;
			this.ValueElementAvailableStocksInWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueElementAvailableStocksInWarehouse.UoM = "";
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
			this.ButtonUpdate.IsAccessible = false;
			this.ButtonUpdate.Location = new System.Drawing.Point(197, 72);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
			this.ButtonUpdate.TabIndex = 5;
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
			this.ButtonAdd.Location = new System.Drawing.Point(156, 72);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(41, 21);
			this.ButtonAdd.TabIndex = 4;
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
			this.TextQuantity.LabelWidthPercent = 49;
			this.TextQuantity.Location = new System.Drawing.Point(2, 72);
			this.TextQuantity.MaxLength = 32767;
			this.TextQuantity.MultiLine = false;
			this.TextQuantity.Name = "TextQuantity";
			this.TextQuantity.PasswordChar = '\0';
			this.TextQuantity.ReadOnly = false;
			this.TextQuantity.Size = new System.Drawing.Size(154, 21);
			this.TextQuantity.TabIndex = 3;
			this.TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextQuantity.TranslateCaption = true;
			this.TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextQuantity_TextBoxValidating);
			this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
			// 
			// TextUoM
			// 
			this.TextUoM.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextUoM.Caption = "UoM";
			this.TextUoM.CFLButtonEnabled = true;
			this.TextUoM.ForeColor = System.Drawing.Color.Black;
			this.TextUoM.LabelWidthPercent = 32;
			this.TextUoM.Location = new System.Drawing.Point(3, 49);
			this.TextUoM.Name = "TextUoM";
			this.TextUoM.Size = new System.Drawing.Size(234, 21);
			this.TextUoM.TabIndex = 2;
			this.TextUoM.TabStop = false;
			this.TextUoM.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextUoM.TranslateCaption = true;
			this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
			// 
			// TextReserveInvoice
			// 
			this.TextReserveInvoice.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextReserveInvoice.Caption = "ARReserveInvoiceShort";
			this.TextReserveInvoice.CFLButtonEnabled = false;
			this.TextReserveInvoice.ForeColor = System.Drawing.Color.Black;
			this.TextReserveInvoice.LabelWidthPercent = 32;
			this.TextReserveInvoice.Location = new System.Drawing.Point(3, 3);
			this.TextReserveInvoice.Name = "TextReserveInvoice";
			this.TextReserveInvoice.Size = new System.Drawing.Size(234, 21);
			this.TextReserveInvoice.TabIndex = 0;
			this.TextReserveInvoice.TabStop = false;
			this.TextReserveInvoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.TextReserveInvoice.TranslateCaption = true;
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
			this.TextItem.LabelWidthPercent = 32;
			this.TextItem.Location = new System.Drawing.Point(3, 26);
			this.TextItem.MaxLength = 32767;
			this.TextItem.MultiLine = false;
			this.TextItem.Name = "TextItem";
			this.TextItem.PasswordChar = '\0';
			this.TextItem.ReadOnly = false;
			this.TextItem.Separator = " * ";
			this.TextItem.Size = new System.Drawing.Size(234, 21);
			this.TextItem.TabIndex = 1;
			this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextItem.TranslateCaption = true;
			this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
			// 
			// SalesIssueARReserveInvoiceLinesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "ARReserveInvoiceShort";
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.TextQuantity);
			this.Controls.Add(this.TextUoM);
			this.Controls.Add(this.TextReserveInvoice);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextItem);
			this.Name = "SalesIssueARReserveInvoiceLinesScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.SalesIssueARReserveInvoiceLinesScreen_Paint);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextReserveInvoice, 0);
			this.Controls.SetChildIndex(this.TextUoM, 0);
			this.Controls.SetChildIndex(this.TextQuantity, 0);
			this.Controls.SetChildIndex(this.ButtonAdd, 0);
			this.Controls.SetChildIndex(this.ButtonUpdate, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
