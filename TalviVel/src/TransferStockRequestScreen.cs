/*
 * Lists stock transfer requests in a paged repeater, filtered by a request number and by source
 * and target warehouse fields. Each user action (buttons, field validation, lookups, row focus, OK
 * and the Cancel option) is forwarded to the app logic through ScreenEvents. The app logic writes
 * back through the public methods, most of all FillDataRepeater and SetDataRepeaterTotalPages.
 * Filter changes reset the repeater's paging so that the next load starts from its first page.
 */
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalviVel.Screens
{
	public class TransferStockRequestScreen : LMSScreenBase, ITransferStockRequestScreen
	{
		#region Private Members
		/// <summary>
		/// Id of the single menu entry built in Options and matched in OnOptionClicked.
		/// </summary>
		private const int OPTION_CANCEL = 2;

		#region Controls
		private IContainer components;
		private BXLabelledTextBox TextRequestNumber;
		private VScrollBar ScrollBarDataRepeater;
		private BXDataRepeater DataRepeater;
		private BXButton ButtonPost;
		private BXButton ButtonReload;
		protected Panel PanelDataRepeater;
		protected BXDataRepeaterValueElement ValueElementTransferred;
		protected BXDataRepeaterValueElement ValueElementLines;
		protected BXDataRepeaterValueElement ValueElementDueDate;
		protected BXDataRepeaterValueElement ValueElementRequestNumber;
		protected BXDataRepeaterValueElement ValueElementRemarks;
		private BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouseForLines;
		private BXLabelledTextBox TextWarehouseFrom;
		private BXLabelledTextBox TextWarehouseTo;
		#endregion
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// The hidden PanelDataRepeater is the row template used by the repeater. Each value
		/// element's DataField names the StockTransfer property it shows, and FillDataRepeater
		/// fills those properties. The repeater and its scroll bar share the band from y 73 to 237,
		/// between the three filter fields and the two buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.TextRequestNumber = new BXLabelledTextBox();
			this.ScrollBarDataRepeater = new VScrollBar();
			this.DataRepeater = new BXDataRepeater();
			this.ButtonPost = new BXButton();
			this.ButtonReload = new BXButton();
			this.PanelDataRepeater = new Panel();
			this.ValueElementRemarks = new BXDataRepeaterValueElement();
			this.ValueElementTransferred = new BXDataRepeaterValueElement();
			this.ValueElementLines = new BXDataRepeaterValueElement();
			this.ValueElementDueDate = new BXDataRepeaterValueElement();
			this.ValueElementRequestNumber = new BXDataRepeaterValueElement();
			this.ValueElementAvailableStocksInWarehouseForLines = new BXDataRepeaterValueElement();
			this.TextWarehouseFrom = new BXLabelledTextBox();
			this.TextWarehouseTo = new BXLabelledTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// TextRequestNumber
			// 
			this.TextRequestNumber.BackColor = Color.FromArgb(247, 247, 247);
			this.TextRequestNumber.Caption = "RequestNumberShort";
			this.TextRequestNumber.CFLButtonEnabled = false;
			this.TextRequestNumber.ForeColor = Color.Black;
			this.TextRequestNumber.LabelWidthPercent = 30;
			this.TextRequestNumber.Location = new Point(3, 3);
			this.TextRequestNumber.MaxLength = 32767;
			this.TextRequestNumber.MultiLine = false;
			this.TextRequestNumber.Name = "TextRequestNumber";
			this.TextRequestNumber.PasswordChar = '\0';
			this.TextRequestNumber.ReadOnly = false;
			this.TextRequestNumber.Size = new Size(234, 21);
			this.TextRequestNumber.TabIndex = 0;
			this.TextRequestNumber.TextAlign = HorizontalAlignment.Left;
			this.TextRequestNumber.TranslateCaption = true;
			this.TextRequestNumber.TextBoxValidating += new CancelEventHandler(this.TextRequestNumber_TextBoxValidating);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new Point(222, 73);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new Size(15, 164);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = Color.Black;
			this.DataRepeater.Location = new Point(2, 73);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new Size(220, 164);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// ButtonPost
			// 
			this.ButtonPost.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonPost.ForeColor = Color.White;
			this.ButtonPost.IsAccessible = false;
			this.ButtonPost.Location = new Point(147, 240);
			this.ButtonPost.Name = "ButtonPost";
			this.ButtonPost.Size = new Size(90, 25);
			this.ButtonPost.TabIndex = 4;
			this.ButtonPost.TabStop = false;
			this.ButtonPost.Text = "Post";
			this.ButtonPost.TranslateText = true;
			this.ButtonPost.Click += new EventHandler(this.ButtonPost_Click);
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonReload.ForeColor = Color.White;
			this.ButtonReload.IsAccessible = false;
			this.ButtonReload.Location = new Point(2, 240);
			this.ButtonReload.Name = "ButtonReload";
			this.ButtonReload.Size = new Size(90, 25);
			this.ButtonReload.TabIndex = 3;
			this.ButtonReload.TabStop = false;
			this.ButtonReload.Text = "Reload";
			this.ButtonReload.TranslateText = true;
			this.ButtonReload.Click += new EventHandler(this.ButtonReload_Click);
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
			this.PanelDataRepeater.Controls.Add(this.ValueElementTransferred);
			this.PanelDataRepeater.Controls.Add(this.ValueElementLines);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDueDate);
			this.PanelDataRepeater.Controls.Add(this.ValueElementRequestNumber);
			this.PanelDataRepeater.Controls.Add(this.ValueElementAvailableStocksInWarehouseForLines);
			this.PanelDataRepeater.Location = new Point(3, 74);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRemarks
			// 
			this.ValueElementRemarks.DataField = "UIRemarks";
			this.ValueElementRemarks.Location = new Point(3, 37);
			this.ValueElementRemarks.Name = "ValueElementRemarks";
			this.ValueElementRemarks.Size = new Size(196, 15);
			this.ValueElementRemarks.TabIndex = 16;
			this.ValueElementRemarks.TabStop = false;
			this.ValueElementRemarks.Text = "ToBin";
			this.ValueElementRemarks.TextAlign = HorizontalAlignment.Left;
			this.ValueElementRemarks.UoM = "a";
			// 
			// ValueElementTransferred
			// 
			this.ValueElementTransferred.DataField = "UITransferred";
			this.ValueElementTransferred.Location = new Point(111, 20);
			this.ValueElementTransferred.Name = "ValueElementTransferred";
			this.ValueElementTransferred.Size = new Size(105, 15);
			this.ValueElementTransferred.TabIndex = 15;
			this.ValueElementTransferred.TabStop = false;
			this.ValueElementTransferred.Text = "ToBin";
			this.ValueElementTransferred.TextAlign = HorizontalAlignment.Left;
			this.ValueElementTransferred.UoM = "a";
			// 
			// ValueElementLines
			// 
			this.ValueElementLines.DataField = "UILineCount";
			this.ValueElementLines.Location = new Point(3, 20);
			this.ValueElementLines.Name = "ValueElementLines";
			this.ValueElementLines.Size = new Size(107, 15);
			this.ValueElementLines.TabIndex = 14;
			this.ValueElementLines.TabStop = false;
			this.ValueElementLines.Text = "ToBin";
			this.ValueElementLines.TextAlign = HorizontalAlignment.Left;
			this.ValueElementLines.UoM = "a";
			// 
			// ValueElementDueDate
			// 
			this.ValueElementDueDate.DataField = "UIDueDate";
			this.ValueElementDueDate.Location = new Point(111, 3);
			this.ValueElementDueDate.Name = "ValueElementDueDate";
			this.ValueElementDueDate.Size = new Size(105, 15);
			this.ValueElementDueDate.TabIndex = 13;
			this.ValueElementDueDate.TabStop = false;
			this.ValueElementDueDate.Text = "Qty";
			this.ValueElementDueDate.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDueDate.UoM = "a";
			// 
			// ValueElementRequestNumber
			// 
			this.ValueElementRequestNumber.DataField = "UIDocNum";
			this.ValueElementRequestNumber.Location = new Point(3, 3);
			this.ValueElementRequestNumber.Name = "ValueElementRequestNumber";
			this.ValueElementRequestNumber.Size = new Size(107, 15);
			this.ValueElementRequestNumber.TabIndex = 12;
			this.ValueElementRequestNumber.TabStop = false;
			this.ValueElementRequestNumber.Text = "FromBin";
			this.ValueElementRequestNumber.TextAlign = HorizontalAlignment.Left;
			this.ValueElementRequestNumber.UoM = "a";
			// 
			// ValueElementAvailableStocksInWarehouseForLines
			// 
			this.ValueElementAvailableStocksInWarehouseForLines.DataField = "UIAvailableStocksInWarehouseForLines";
			this.ValueElementAvailableStocksInWarehouseForLines.Font = new Font("Tahoma", 18F, FontStyle.Bold);
			this.ValueElementAvailableStocksInWarehouseForLines.ForeColor = Color.FromArgb(192, 0, 0);
			this.ValueElementAvailableStocksInWarehouseForLines.Location = new Point(202, 39);
			this.ValueElementAvailableStocksInWarehouseForLines.Name = "ValueElementAvailableStocksInWarehouseForLines";
			this.ValueElementAvailableStocksInWarehouseForLines.Size = new Size(11, 11);
			this.ValueElementAvailableStocksInWarehouseForLines.TabIndex = 21;
			this.ValueElementAvailableStocksInWarehouseForLines.TabStop = false;
			this.ValueElementAvailableStocksInWarehouseForLines.TextAlign = HorizontalAlignment.Center;
			this.ValueElementAvailableStocksInWarehouseForLines.UoM = "";
			// 
			// TextWarehouseFrom
			// 
			this.TextWarehouseFrom.BackColor = Color.FromArgb(247, 247, 247);
			this.TextWarehouseFrom.Caption = "WarehouseFromShort";
			this.TextWarehouseFrom.CFLButtonEnabled = true;
			this.TextWarehouseFrom.ForeColor = Color.Black;
			this.TextWarehouseFrom.LabelWidthPercent = 30;
			this.TextWarehouseFrom.Location = new Point(3, 26);
			this.TextWarehouseFrom.MaxLength = 32767;
			this.TextWarehouseFrom.MultiLine = false;
			this.TextWarehouseFrom.Name = "TextWarehouseFrom";
			this.TextWarehouseFrom.PasswordChar = '\0';
			this.TextWarehouseFrom.ReadOnly = false;
			this.TextWarehouseFrom.Size = new Size(234, 21);
			this.TextWarehouseFrom.TabIndex = 1;
			this.TextWarehouseFrom.TextAlign = HorizontalAlignment.Left;
			this.TextWarehouseFrom.TranslateCaption = true;
			this.TextWarehouseFrom.CFLClick += new EventHandler(this.TextWarehouseFrom_CFLClick);
			this.TextWarehouseFrom.TextBoxValidating += new CancelEventHandler(this.TextWarehouseFrom_TextBoxValidating);
			// 
			// TextWarehouseTo
			// 
			this.TextWarehouseTo.BackColor = Color.FromArgb(247, 247, 247);
			this.TextWarehouseTo.Caption = "WarehouseToShort";
			this.TextWarehouseTo.CFLButtonEnabled = true;
			this.TextWarehouseTo.ForeColor = Color.Black;
			this.TextWarehouseTo.LabelWidthPercent = 30;
			this.TextWarehouseTo.Location = new Point(3, 49);
			this.TextWarehouseTo.MaxLength = 32767;
			this.TextWarehouseTo.MultiLine = false;
			this.TextWarehouseTo.Name = "TextWarehouseTo";
			this.TextWarehouseTo.PasswordChar = '\0';
			this.TextWarehouseTo.ReadOnly = false;
			this.TextWarehouseTo.Size = new Size(234, 21);
			this.TextWarehouseTo.TabIndex = 2;
			this.TextWarehouseTo.TextAlign = HorizontalAlignment.Left;
			this.TextWarehouseTo.TranslateCaption = true;
			this.TextWarehouseTo.CFLClick += new EventHandler(this.TextWarehouseTo_CFLClick);
			this.TextWarehouseTo.TextBoxValidating += new CancelEventHandler(this.TextWarehouseTo_TextBoxValidating);
			// 
			// TransferStockRequestScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Caption = "StockTransfer";
			this.Controls.Add(this.TextWarehouseTo);
			this.Controls.Add(this.TextWarehouseFrom);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ButtonPost);
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextRequestNumber);
			this.Name = "TransferStockRequestScreen";
			this.Paint += new PaintEventHandler(this.TransferStockRequestScreen_Paint);
			this.Controls.SetChildIndex(this.TextRequestNumber, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.Controls.SetChildIndex(this.ButtonPost, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextWarehouseFrom, 0);
			this.Controls.SetChildIndex(this.TextWarehouseTo, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Every handler on this screen goes through this cast. If AppLogicEventHandler is an
		/// object of another type, the cast throws InvalidCastException.
		/// </summary>
		public TransferStockRequestEvents ScreenEvents
		{
			get { return (TransferStockRequestEvents)AppLogicEventHandler; }
		}

		public override string OKCaption
		{
			// The getter always returns the Transfer caption. A value set here only reaches the
			// base.
			get { return L.Transfer; }
			set { base.OKCaption = value; }
		}

		/// <summary>
		/// A new one-item array is built on each read, so the menu holds only Cancel.
		/// </summary>
		public override IEnumerable<OptionItem> Options
		{
			get
			{
				return new OptionItem[]
				{
					new OptionItem { Caption = L.Cancel, ID = OPTION_CANCEL }
				};
			}
		}

		/// <summary>
		/// Read straight from the repeater, which tracks paging itself.
		/// </summary>
		public int CurrentPageNum
		{
			get { return DataRepeater.CurrentPage; }
		}
		#endregion

		#region Constructor
		public TransferStockRequestScreen()
		{
			InitializeComponent();

			// Image and Warning make the boolean field render as a warning icon rather than as
			// text.
			ValueElementAvailableStocksInWarehouseForLines.ValueType = Types.Image;
			ValueElementAvailableStocksInWarehouseForLines.ImageType = ImageType.Cross;

			// The repeater draws each row with this panel's value elements.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
			// The repeater's own reload request takes the same path as the Reload button, with the
			// same argument.
			DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Both counts are passed straight to the repeater. The current data source is not touched.
		/// </summary>
		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
		{
			DataRepeater.TotalResultCount = totalResultCount;
			DataRepeater.TotalPages = totalPages;
		}

		/// <summary>
		/// The StockTransfer objects are changed in place: their UI properties are overwritten each
		/// time. The repeater then shows them through the value elements' DataField names.
		/// </summary>
		public void FillDataRepeater(List<StockTransfer> stockTransferRequests)
		{
			if (stockTransferRequests != null)
			{
				foreach (StockTransfer stockTransfer in stockTransferRequests)
				{
					// For DocNum 105 and DocEntry 23 this gives the label followed by ": 105 #23".
					stockTransfer.UIDocNum = string.Concat(L.RequestNumberShort, ": ", stockTransfer.DocNum, " #", stockTransfer.DocEntry);
					stockTransfer.UIDueDate = L.DueDateShort + ": " + Utility.ToUIString(stockTransfer.DueDate);
					stockTransfer.UILineCount = string.Concat(L.Lines, ": ", stockTransfer.LineCountOpen);
					stockTransfer.UITransferred = string.Concat(L.Transferred, ": ", stockTransfer.Pending);
					stockTransfer.UIRemarks = L.Remarks + ": " + stockTransfer.Comments;
					// The flag is inverted so the warning image shows for requests whose lines
					// lack stock in the warehouse, and stays hidden when stock is available.
					stockTransfer.UIAvailableStocksInWarehouseForLines = !stockTransfer.AvailableStocksInWarehouseForLines;
				}
			}
			// The data source is assigned even when the list is null, so a null result replaces
			// the previous rows instead of leaving them on screen.
			DataRepeater.DataSource = stockTransferRequests;
		}

		/// <summary>
		/// The base handling runs first, and then the app logic is told to transfer.
		/// </summary>
		public override void OnOKClicked()
		{
			base.OnOKClicked();
			ScreenEvents.OnTransfer_Pressed();
		}

		public override void OnOptionClicked(int id)
		{
			// Option ids other than OPTION_CANCEL are handled only by the base.
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_CANCEL:
					ScreenEvents.OnCancel_Pressed();
					break;
			}
		}

		/// <summary>
		/// A negative index passes the check. The value -1 is the one the designer sets for no
		/// focused row.
		/// </summary>
		public void FocusDataRepeater(int index)
		{
			// An index at or past the row count is ignored and the current focus is kept. The cast
			// assumes the data source implements ICollection, which List does.
			if (DataRepeater.DataSource != null && ((ICollection)DataRepeater.DataSource).Count > index)
			{
				DataRepeater.FocusedIndex = index;
			}
		}

		public void SetWarehouseFromText(string warehouseText)
		{
			TextWarehouseFrom.Text = warehouseText;
		}

		public void SetWarehouseToText(string warehouseText)
		{
			TextWarehouseTo.Text = warehouseText;
		}

		public void ClearRequestNumber()
		{
			TextRequestNumber.Text = string.Empty;
		}

		public void ClearWarehouseFrom()
		{
			TextWarehouseFrom.Text = string.Empty;
		}

		public void ClearWarehouseTo()
		{
			TextWarehouseTo.Text = string.Empty;
		}

		public void FocusOnRequestNumber()
		{
			TextRequestNumber.Focus();
		}

		public void FocusOnWarehouseFrom()
		{
			TextWarehouseFrom.Focus();
		}

		public void FocusOnWarehouseTo()
		{
			TextWarehouseTo.Focus();
		}

		/// <summary>
		/// Only visibility changes. Clicks still reach ButtonPost_Click whenever the button is
		/// shown.
		/// </summary>
		public void HidePostButton()
		{
			ButtonPost.Hide();
		}

		public void ShowPostButton()
		{
			ButtonPost.Show();
		}

		/// <summary>
		/// TranslateCaption stays false afterwards, so later captions are not translated either.
		/// </summary>
		public void SetCaptionWithoutTranslation(string caption)
		{
			// Translation is switched off before the caption is set, so the text is shown as
			// given.
			TranslateCaption = false;
			Caption = caption;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The true argument matches the one used by the repeater's own ReloadEvent.
		/// </summary>
		private void ButtonReload_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnReload_Pressed(true);
		}

		private void ButtonPost_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnPost_Pressed();
		}

		/// <summary>
		/// e.Cancel is never set, so focus leaves the field whatever the app logic returns.
		/// </summary>
		private void TextRequestNumber_TextBoxValidating(object sender, CancelEventArgs e)
		{
			// Paging resets only when the app logic returns true. A false result keeps the current
			// page.
			if (ScreenEvents.OnTextRequestNumber_Validating(TextRequestNumber.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		private void TextWarehouseFrom_TextBoxValidating(object sender, CancelEventArgs e)
		{
			if (ScreenEvents.OnTextWarehouseFrom_Validating(TextWarehouseFrom.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		private void TextWarehouseFrom_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnTextWarehouseFrom_CFL_Click();
			// Paging resets after every lookup, whatever the user picked or if nothing was picked.
			DataRepeater.ResetPaging();
		}

		private void TextWarehouseTo_TextBoxValidating(object sender, CancelEventArgs e)
		{
			if (ScreenEvents.OnTextWarehouseTo_Validating(TextWarehouseTo.Text))
			{
				DataRepeater.ResetPaging();
			}
		}

		/// <summary>
		/// Same order as the source lookup: the app logic runs first, then paging is reset.
		/// </summary>
		private void TextWarehouseTo_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnTextWarehouseTo_CFL_Click();
			DataRepeater.ResetPaging();
		}

		/// <summary>
		/// The cast relies on the rows being StockTransfer objects, as FillDataRepeater supplies. A
		/// row of another type would throw.
		/// </summary>
		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			ScreenEvents.OnFocused_Changed((StockTransfer)DataRepeater.FocusedItem);
		}

		/// <summary>
		/// Forwards the form's Paint event to the OnPaint overload that takes the sender and the
		/// arguments.
		/// </summary>
		private void TransferStockRequestScreen_Paint(object sender, PaintEventArgs e)
		{
			OnPaint(sender, e);
		}
		#endregion
	}
}
