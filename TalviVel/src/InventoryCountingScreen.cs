/*
 * Lists inventory counting documents one page at a time and passes user input to an
 * InventoryCountingEvents handler. The filter boxes for document number, count date and counter
 * send their value to the handler when they validate. The repeater's paging is reset only when the
 * handler accepts that value. FillDataRepeater writes display strings onto each document, and the
 * hidden template panel's value elements read them through their DataField names. Reload, the
 * repeater's reload event, Back, OK and focus changes each call one handler method. The handler in
 * turn sets page totals, focus and cleared filters through the public methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;


namespace TalviVel.Screens
{
	/// <summary>
	/// List screen of inventory counting documents; paging and filtering are decided by the event
	/// handler, and this class only renders results and forwards input.
	/// </summary>
	public class InventoryCountingScreen : LMSScreenBase, IInventoryCountingScreen
	{
		/// <summary>
		/// Option id returned by Options and matched in OnOptionClicked; the two must stay equal.
		/// </summary>
		private const int OPTION_BACK = 1;

		/// <summary>
		/// Designer-created controls; the five value elements are children of PanelDataRepeater,
		/// not of the screen.
		/// </summary>
		private BXDataRepeaterValueElement ValueElementRemarks;
		private VScrollBar ScrollBarDataRepeater;
		private BXLabelledTextBox TextInventoryCounter;
		private BXDataRepeaterValueElement ValueElementCountType;
		private BXLabelledTextBox TextCountDate;
		private BXLabelledTextBox TextDocumentNumber;
		private BXDataRepeaterValueElement ValueElementCountDateTime;
		private BXDataRepeater DataRepeater;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementCounter;
		private BXDataRepeaterValueElement ValueElementDocNumber;
		private BXButton ButtonReload;
		private IContainer components;
		public InventoryCountingScreen()
		{
			// Must run before the assignments below, since it creates DataRepeater, the panel and
			// the scroll bar.
			InitializeComponent();
			// The hidden panel is the row template the repeater copies for each document, so its
			// value elements must keep DataField names matching the UI properties set in
			// FillDataRepeater.
			DataRepeater.Visualizer = this.PanelDataRepeater;
			DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			// Pulling the list from the repeater reloads the same way as the Reload button.
			this.DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);
		}
		
		public InventoryCountingEvents ScreenEvents
		{
			get
			{
				// The cast throws if the screen is bound to a handler of another type.
				return (InventoryCountingEvents)this.AppLogicEventHandler;
			}
		}

		/// <summary>
		/// Getter only; pressing OK runs OnCount_Pressed in OnOKClicked.
		/// </summary>
		public override string OKCaption
		{
			get 
			{
				return VelmeDor.L.CountItems;
			}
		}

		/// <summary>
		/// A fresh one-item array is built on each read, holding only the Back option.
		/// </summary>
		public override IEnumerable<OptionItem> Options
		{
			get
			{
				return new[] 
				{
					new OptionItem
					{
						Caption = VelmeDor.L.Back, 
						ID = OPTION_BACK
					}
				};
			}
		}

		/// <summary>
		/// Reads the page position back from the repeater so the handler can ask which page is
		/// shown.
		/// </summary>
		public int CurrentPageNum
		{
			get
			{
				return DataRepeater.CurrentPage;
			}
		}

		/// <summary>
		/// Both counts come from the event handler; the repeater itself does no paging of the data
		/// source.
		/// </summary>
		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
		{
			DataRepeater.TotalResultCount = totalResultCount;
			DataRepeater.TotalPages = totalPages;
		}

		/// <summary>
		/// Writes display strings onto the documents themselves, so the same objects shown again
		/// get fresh text. A null list skips formatting but is still assigned, which empties the
		/// repeater.
		/// </summary>
		public void FillDataRepeater(List<InventoryCounting> inventoryCountingDocuments)
		{
			if (inventoryCountingDocuments != null)
			{
				foreach (var inventoryCounting in inventoryCountingDocuments)
				{
					// No separator is added between the prefix and the document number.
					inventoryCounting.UIDocNum = VelmeDor.L.DocNumShort + inventoryCounting.DocNum;
					// Second counter is appended only when present, e.g. "Counter: A, B" or just
					// "Counter: A".
					inventoryCounting.UICounter = VelmeDor.L.CounterShort + ": " + inventoryCounting.InventoryCounter1 + (string.IsNullOrEmpty(inventoryCounting.InventoryCounter2) ? String.Empty : ", " + inventoryCounting.InventoryCounter2);
					// The counting type's own ToString text is shown, without translation here.
					inventoryCounting.UICountType = inventoryCounting.CountingType.ToString();
					// The date text comes from Utility.ToUIString, not from AdminInfo's date
					// format.
					inventoryCounting.UICountDateTime = VelmeDor.L.Date + ": " + Utility.ToUIString(inventoryCounting.CountDate);
					inventoryCounting.UIRemarks = VelmeDor.L.Remarks + ": " + inventoryCounting.Comments;
				}
			}
			DataRepeater.DataSource = inventoryCountingDocuments;
		}
		
		/// <summary>
		/// Passes true, the same argument as the repeater's reload event.
		/// </summary>
		private void ButtonReload_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnReload_Pressed(true);
		}
		
		public override void OnOptionClicked(int id)
		{
			// The base handler always runs first; ids other than OPTION_BACK get no further
			// handling.
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_BACK:
				{
					ScreenEvents.OnBack_Pressed();
					break;
				}
			}
		}

		public override void OnOKClicked()
		{
			// The base OK handling runs before the handler is told to start counting.
			base.OnOKClicked();
			ScreenEvents.OnCount_Pressed();
		}
	
		private void TextDocumentNumber_TextBoxValidating(object sender, CancelEventArgs e)
		{
			// Paging restarts only when the handler accepts the filter, so a rejected value keeps
			// the current page.
			if (ScreenEvents.OnTextDocumentNumber_Validating(this.TextDocumentNumber.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		private void TextCountDate_TextBoxValidating(object sender, CancelEventArgs e)
		{
			// Same rule as the document number filter: reset paging only on an accepted date.
			if (ScreenEvents.OnTextCountDate_Validating(this.TextCountDate.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		private void TextInventoryCounter_TextBoxValidating(object sender, CancelEventArgs e)
		{
			// Same rule for the counter filter.
			if (ScreenEvents.OnTextInventoryCounter_Validating(this.TextInventoryCounter.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		public void FocusDataRepeater(int index)
		{
			// Out-of-range and negative-beyond-list indexes are ignored; with a null data source
			// nothing is focused.
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > index)
			{
				DataRepeater.FocusedIndex = index;
			}
		}

		public void ClearDocNumber()
		{
			TextDocumentNumber.Text = string.Empty;
		}

		public void ClearCountDate()
		{
			TextCountDate.Text = string.Empty;
		}
	
		public void ClearInventoryCounter()
		{
			TextInventoryCounter.Text = string.Empty;
		}

		public void FocusOnDocNumber()
		{
			TextDocumentNumber.Focus();	
		}

		public void FocusOnCountDate()
		{
			TextCountDate.Focus();
		}

		public void FocusOnInventoryCounter()
		{
			TextInventoryCounter.Focus();			
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			// FocusedItem may be null when nothing is selected, and the handler receives it as is.
			ScreenEvents.OnFocused_Changed((InventoryCounting)this.DataRepeater.FocusedItem);
		}

		/// <summary>
		/// Paint is forwarded to the base screen's OnPaint(sender, e) overload.
		/// </summary>
		private void InventoryCountingScreen_Paint(object sender, PaintEventArgs e)
		{
			OnPaint(sender, e);
		}

		/// <summary>
		/// components is disposed only on an explicit dispose; the base is disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended while the controls are created and configured. Each value element's
		/// DataField names a UI property set in FillDataRepeater, and the filter boxes' Captions
		/// are localization keys translated because TranslateCaption is true. Each SetChildIndex
		/// call moves its control to index 0, so the last one, PanelDataRepeater, ends up first in
		/// Controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.TextInventoryCounter = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.ValueElementCountType = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.TextCountDate = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.TextDocumentNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.ValueElementCountDateTime = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementCounter = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ValueElementRemarks
			// 
			this.ValueElementRemarks.DataField = "UIRemarks";
			this.ValueElementRemarks.Location = new System.Drawing.Point(3, 37);
			this.ValueElementRemarks.Name = "ValueElementRemarks";
			this.ValueElementRemarks.Size = new System.Drawing.Size(213, 15);
			this.ValueElementRemarks.TabIndex = 17;
			this.ValueElementRemarks.TabStop = false;
			this.ValueElementRemarks.Text = "bxDataRepeaterValueElement1";
			this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementRemarks.UoM = "a";
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 73);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 165);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// TextInventoryCounter
			// 
			this.TextInventoryCounter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextInventoryCounter.Caption = "InventoryCounterShort";
			this.TextInventoryCounter.CFLButtonEnabled = false;
			this.TextInventoryCounter.ForeColor = System.Drawing.Color.Black;
			this.TextInventoryCounter.LabelWidthPercent = 32;
			this.TextInventoryCounter.Location = new System.Drawing.Point(3, 49);
			this.TextInventoryCounter.MaxLength = 32767;
			this.TextInventoryCounter.MultiLine = false;
			this.TextInventoryCounter.Name = "TextInventoryCounter";
			this.TextInventoryCounter.PasswordChar = '\0';
			this.TextInventoryCounter.ReadOnly = false;
			this.TextInventoryCounter.Size = new System.Drawing.Size(234, 21);
			this.TextInventoryCounter.TabIndex = 2;
			this.TextInventoryCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextInventoryCounter.TranslateCaption = true;
			this.TextInventoryCounter.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextInventoryCounter_TextBoxValidating);
			// 
			// ValueElementCountType
			// 
			this.ValueElementCountType.DataField = "UICountType";
			this.ValueElementCountType.Location = new System.Drawing.Point(147, 20);
			this.ValueElementCountType.Name = "ValueElementCountType";
			this.ValueElementCountType.Size = new System.Drawing.Size(69, 15);
			this.ValueElementCountType.TabIndex = 16;
			this.ValueElementCountType.TabStop = false;
			this.ValueElementCountType.Text = "Supplier";
			this.ValueElementCountType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ValueElementCountType.UoM = "a";
			// 
			// TextCountDate
			// 
			this.TextCountDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextCountDate.Caption = "CountDate";
			this.TextCountDate.CFLButtonEnabled = false;
			this.TextCountDate.ForeColor = System.Drawing.Color.Black;
			this.TextCountDate.LabelWidthPercent = 32;
			this.TextCountDate.Location = new System.Drawing.Point(3, 26);
			this.TextCountDate.MaxLength = 32767;
			this.TextCountDate.MultiLine = false;
			this.TextCountDate.Name = "TextCountDate";
			this.TextCountDate.PasswordChar = '\0';
			this.TextCountDate.ReadOnly = false;
			this.TextCountDate.Size = new System.Drawing.Size(234, 21);
			this.TextCountDate.TabIndex = 1;
			this.TextCountDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextCountDate.TranslateCaption = true;
			this.TextCountDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCountDate_TextBoxValidating);
			// 
			// TextDocumentNumber
			// 
			this.TextDocumentNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextDocumentNumber.Caption = "DocumentNumberShort";
			this.TextDocumentNumber.CFLButtonEnabled = false;
			this.TextDocumentNumber.ForeColor = System.Drawing.Color.Black;
			this.TextDocumentNumber.LabelWidthPercent = 32;
			this.TextDocumentNumber.Location = new System.Drawing.Point(3, 3);
			this.TextDocumentNumber.MaxLength = 32767;
			this.TextDocumentNumber.MultiLine = false;
			this.TextDocumentNumber.Name = "TextDocumentNumber";
			this.TextDocumentNumber.PasswordChar = '\0';
			this.TextDocumentNumber.ReadOnly = false;
			this.TextDocumentNumber.Size = new System.Drawing.Size(234, 21);
			this.TextDocumentNumber.TabIndex = 0;
			this.TextDocumentNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextDocumentNumber.TranslateCaption = true;
			this.TextDocumentNumber.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDocumentNumber_TextBoxValidating);
			// 
			// ValueElementCountDateTime
			// 
			this.ValueElementCountDateTime.DataField = "UICountDateTime";
			this.ValueElementCountDateTime.Location = new System.Drawing.Point(3, 20);
			this.ValueElementCountDateTime.Name = "ValueElementCountDateTime";
			this.ValueElementCountDateTime.Size = new System.Drawing.Size(143, 15);
			this.ValueElementCountDateTime.TabIndex = 15;
			this.ValueElementCountDateTime.TabStop = false;
			this.ValueElementCountDateTime.Text = "DocDueDate";
			this.ValueElementCountDateTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementCountDateTime.UoM = "a";
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 73);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 165);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCountType);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCountDateTime);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCounter);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 74);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementCounter
			// 
			this.ValueElementCounter.DataField = "UICounter";
			this.ValueElementCounter.Location = new System.Drawing.Point(67, 3);
			this.ValueElementCounter.Name = "ValueElementCounter";
			this.ValueElementCounter.Size = new System.Drawing.Size(149, 15);
			this.ValueElementCounter.TabIndex = 13;
			this.ValueElementCounter.TabStop = false;
			this.ValueElementCounter.Text = "Supplier";
			this.ValueElementCounter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementCounter.UoM = "a";
			// 
			// ValueElementDocNumber
			// 
			this.ValueElementDocNumber.DataField = "UIDocNum";
			this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
			this.ValueElementDocNumber.Name = "ValueElementDocNumber";
			this.ValueElementDocNumber.Size = new System.Drawing.Size(63, 15);
			this.ValueElementDocNumber.TabIndex = 12;
			this.ValueElementDocNumber.TabStop = false;
			this.ValueElementDocNumber.Text = "DocNumber";
			this.ValueElementDocNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementDocNumber.UoM = "a";
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonReload.ForeColor = System.Drawing.Color.White;
			this.ButtonReload.IsAccessible = false;
			this.ButtonReload.Location = new System.Drawing.Point(2, 240);
			this.ButtonReload.Name = "ButtonReload";
			this.ButtonReload.Size = new System.Drawing.Size(90, 25);
			this.ButtonReload.TabIndex = 3;
			this.ButtonReload.TabStop = false;
			this.ButtonReload.Text = "Reload";
			this.ButtonReload.TranslateText = true;
			this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
			// 
			// InventoryCountingScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "StockCounting";
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.TextInventoryCounter);
			this.Controls.Add(this.TextCountDate);
			this.Controls.Add(this.TextDocumentNumber);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.ButtonReload);
			this.Name = "InventoryCountingScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.InventoryCountingScreen_Paint);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.TextDocumentNumber, 0);
			this.Controls.SetChildIndex(this.TextCountDate, 0);
			this.Controls.SetChildIndex(this.TextInventoryCounter, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
