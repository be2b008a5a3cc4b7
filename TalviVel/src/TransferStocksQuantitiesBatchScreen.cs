/*
 * Runs the mobile form where a user enters the from and to locations, batch, unit of measure and
 * quantity for one item of a stock transfer, and lists the batch lines already chosen in a
 * scrolling data repeater. The screen holds no transfer rules. Every button, menu option, field
 * validation and focus change is passed to ScreenEvents, and that handler drives the screen back
 * through the public Set, Fill, Clear, Focus and Enable/Disable methods. The location boxes have
 * two modes: when enabled they take a bin code, and when disabled they show a fixed warehouse text
 * that the Clear and Fill methods leave unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using BXMobileLMSData;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
	/// <summary>
	/// Screen for entering the batch quantities of a stock transfer.
	/// </summary>
	public class TransferStocksQuantitiesBatchScreen : LMSScreenBase, ITransferStocksQuantitiesBatchScreen
	{
		#region Constructor

		public TransferStocksQuantitiesBatchScreen()
			: base()
		{
			InitializeComponent();
			// The controls exist only after InitializeComponent, so the repeater is wired here.
			// The hidden PanelDataRepeater becomes its Visualizer, and its value elements are
			// bound to the UI* properties that FillDataRepeater fills in.
			DataRepeater.Visualizer = this.PanelDataRepeater;
			DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
		} 

		#endregion

		#region UI Elements

		private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextToLocation;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextFromLocation;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextItem;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextTotalQuantity;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
		protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
		protected BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextBatch;
		protected System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
		protected System.Windows.Forms.Panel PanelDataRepeater;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementToBinLocation;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBatchNumber;
		protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementFromBinLocation;
		private BXMobileClientFrameworkWM6.Controls.BXButton ButtonFindStocks;
		private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;

		#endregion

		#region Properties

		public new TransferStocksQuantitiesBatchEvents ScreenEvents
		{
			get
			{
				// The base handler is cast on every access, so a handler of any other type throws
				// InvalidCastException here.
				return (TransferStocksQuantitiesBatchEvents)AppLogicEventHandler;
			}
		}

		/// <summary>
		/// The same id is used in Options to build the menu entry and in OnOptionClicked to
		/// recognise it.
		/// </summary>
		private const int OPTION_CANCEL = 2;

		public override string OKCaption
		{
			get
			{
				// Shows "Post" only when the screen was not opened from a transfer request and
				// multi-item transfers are off. Either caption leads to the same
				// OnButtonDoneOrPost_Click call.
				if (!ScreenEvents.IsFromTransferRequest && !TransferStocksEvents.MultiItemStockTransfersEnabled)
				{
					return L.Post;
				}
				else
				{
					return L.Done;
				}
			}
		}

		public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
		{
			get
			{
				yield return new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL };
			}
		}

		public bool HasTotalQuantity { get; set; }

		public bool IsFromLocationEnabled
		{
			get
			{
				// This reflects the flag that DisableBinLocationFrom, EnableBinLocationFrom and
				// FillAndDisableFromLocation switch.
				return TextFromLocation.Enabled;
			}
		}

		public bool IsToLocationEnabled
		{
			get
			{
				return TextToLocation.Enabled;
			}
		}
		
		#endregion

		#region Overrides
		
		public override void OnOptionClicked(int id)
		{
			// The base handling runs first. Ids other than OPTION_CANCEL reach only the base.
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_CANCEL:
					ScreenEvents.OnCancel_Pressed();
					break;
			}
		}
		
		public override void OnOKClicked()
		{
			base.OnOKClicked();

			ScreenEvents.OnButtonDoneOrPost_Click();
		}
		#endregion

		#region Methods

		protected void ButtonUpdate_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonUpdate_Click();
		}

		protected void ButtonAdd_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonAdd_Click();
		}
		
		void ButtonFindStocks_Click(object sender, System.EventArgs e)
		{
			ScreenEvents.OnFindStocks_Pressed();
		}

		private void TextFromLocation_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			// These Validating handlers never set e.Cancel, so focus can always leave the field;
			// any reaction to bad input comes from ScreenEvents.
			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
		}

		private void TextToLocation_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
		}

		private void TextBatch_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextBatch_Validating(TextBatch.Text); 
		}

		private void TextQuantity_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);  
		}

		private void TextUoM_CFLClick(object sender, System.EventArgs e)
		{
			ScreenEvents.OnTextUoM_Pressed(); 
		}

		public void ClearFromLocation()
		{
			// A disabled field holds the warehouse text set by DisableBinLocationFrom, and
			// returning here keeps that text.
			if (!TextFromLocation.Enabled) return;

			TextFromLocation.Text = string.Empty;
		}

		public void ClearToLocation()
		{
			if (!TextToLocation.Enabled) return;

			TextToLocation.Text = string.Empty;
		}

		public void ClearBatchNumber()
		{
			TextBatch.Text = string.Empty;
		}

		public void FocusOnFromLocation()
		{
			TextFromLocation.Focus();
		}

		public void FocusOnToLocation()
		{
			TextToLocation.Focus();
		}

		public void FocusOnBatchNumber()
		{
			TextBatch.Focus();
		}

		public void FocusOnQuantity()
		{
			TextQuantity.Focus();
		}

		public void SetFromBinLocation(string binLocation, bool isRecommended)
		{
			// A recommended value is wrapped in angle brackets: "A-01" becomes "<A-01>", otherwise
			// it stays "A-01".
			TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetToBinLocation(string binLocation, bool isRecommended)
		{
			TextToLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetBatchNumber(string batchNumber, bool isRecommended)
		{
			TextBatch.Text = string.Format("{0}" + batchNumber + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetUoMText(string uomName)
		{
			TextUoM.Text = uomName;
		}

		public void SetQuantity(decimal quantity)
		{
			// A zero quantity leaves the box empty instead of showing "0".
			TextQuantity.Text = quantity == 0.0M ? string.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
		}

		public void DisableBinLocationFrom(string text)
		{
			// The caption switches to the warehouse label and the field becomes read-only display
			// text. EnableBinLocationFrom restores the bin caption but keeps the current text.
			TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseFromShort"));
			TextFromLocation.Text = text;
			TextFromLocation.Enabled = false;
		}

		public void EnableBinLocationFrom()
		{
			TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("FromBinLocationShort"));
			TextFromLocation.Enabled = true;
		}

		public void DisableBinLocationTo(string text)
		{
			TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseToShort"));
			TextToLocation.Text = text;
			TextToLocation.Enabled = false;
		}

		public void EnableBinLocationTo()
		{
			TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("ToBinLocationShort"));
			TextToLocation.Enabled = true;
		}

		public void FillAndValidateLocations(string fromLocationCode, string toLocationCode, string batchNumber)
		{
			// Disabled location boxes keep their text, yet all three validations below still run
			// on whatever the fields now contain.
			if (TextFromLocation.Enabled)
			{
				TextFromLocation.Text = fromLocationCode;
			}
			if (TextToLocation.Enabled)
			{
				TextToLocation.Text = toLocationCode;
			}
			TextBatch.Text = batchNumber;

			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
			ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
			ScreenEvents.OnTextBatch_Validating(TextBatch.Text);
		}

		public void FillDataRepeater(List<BinStockTransferBatch> selectedBinStockTransfersBatch)
		{
			// With a null list the loop is skipped and the repeater is simply given null as its
			// source.
			if(selectedBinStockTransfersBatch != null)
				foreach (var bin in selectedBinStockTransfersBatch)
				{
					// An empty bin code falls back to the warehouse code; for example, no bin and
					// warehouse "01" shows as the From label followed by ": 01".
					bin.UIFromBinLocationCode = L.From + ": " + (!string.IsNullOrEmpty(bin.FromBinLocationCode) ? bin.FromBinLocationCode : bin.FromWarehouseCode);
					bin.UIToBinLocationCode = L.To + ": " + (!string.IsNullOrEmpty(bin.ToBinLocationCode) ? bin.ToBinLocationCode : bin.ToWarehouseCode);
					bin.UIBatchNumber = L.BatchShort + ": " + bin.BatchNumber;
					// The displayed quantity is multiplied by QtyMultiplier: Quantity 2 with
					// multiplier 12 shows 24 in QuantityFormat, followed by the UoM.
					bin.UIQuantity = (bin.Quantity * bin.QtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + bin.UoM;
				}
			DataRepeater.DataSource = selectedBinStockTransfersBatch;
		}

		public void SetDisplayData(string itemCode, string itemName, string uniqueBatchNumber)
		{
			TextItem.Text = itemCode + " * " + itemName;

			// The batch box is overwritten only when a single batch is supplied, otherwise its
			// current text stays.
			if (!string.IsNullOrEmpty(uniqueBatchNumber))
			{
				TextBatch.Text = uniqueBatchNumber;
			}
		}

		public void FillAndDisableFromLocation(string binLocationFrom)
		{
			TextFromLocation.Text = binLocationFrom;
			// Validation runs before the field is disabled, so ScreenEvents still sees the new bin
			// code.
			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
			TextFromLocation.Enabled = false; 
		}

		public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
		{
			// Both figures use the same multiplier: selected 3 and total 5 with multiplier 10 give
			// "30", the Of label, "50" and the uom.
			TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
		}
		private void DataRepeater_GotFocus(object sender, System.EventArgs e)
		{
			// When the repeater receives focus, it selects the first row and raises the
			// focus-change handling by hand. A null or empty source leaves the selection
			// unchanged, and the cast requires the source to be a collection.
			if ((DataRepeater.DataSource != null) && (((ICollection)DataRepeater.DataSource).Count > 0))
			{
				DataRepeater.FocusedIndex = 0;
				DataRepeater_FocusedChanged(sender, e);
			}
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			// The focused row, cast to BinStockTransferBatch, is passed to ScreenEvents.
			ScreenEvents.OnFocused_Changed((BinStockTransferBatch)DataRepeater.FocusedItem);
		}

		private void TextQuantity_TextBoxKeyPressed(object sender, System.EventArgs e)
		{
			KeyPressEventArgs keyArgs = (KeyPressEventArgs)e;
			if (keyArgs.KeyChar == '\r')
			{
				// Marking Enter as handled stops the text box from processing it. Validation is
				// then called directly, because pressing Enter does not move focus out of the box,
				// and Add is clicked only when ValidateQuantityInnerTextBox accepts the text.
				keyArgs.Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
				if (ValidateQuantityInnerTextBox(TextQuantity))
				{
					ButtonAdd.CustomClick();
				}
			}
		}

		private void TransferStocksBatchQuantitiesScreen_Paint(object sender, PaintEventArgs e)
		{
			// The form's own Paint event is passed to the base OnPaint overload that takes the
			// sender.
			this.OnPaint(sender, e);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are disposed only on an explicit Dispose call, and the base class
			// is always cleaned up afterwards.
			if (disposing)
			{				
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void InitializeComponent()
		{
			this.TextToLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.TextFromLocation = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.TextTotalQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.TextBatch = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementToBinLocation = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementBatchNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementFromBinLocation = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonFindStocks = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// TextToLocation
			// 
			this.TextToLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextToLocation.Caption = "To";
			this.TextToLocation.CFLButtonEnabled = false;
			this.TextToLocation.ForeColor = System.Drawing.Color.Black;
			this.TextToLocation.IsRemoveSeparator = true;
			this.TextToLocation.LabelWidthPercent = 30;
			this.TextToLocation.Location = new System.Drawing.Point(3, 49);
			this.TextToLocation.MaxLength = 32767;
			this.TextToLocation.MultiLine = false;
			this.TextToLocation.Name = "TextToLocation";
			this.TextToLocation.PasswordChar = '\0';
			this.TextToLocation.ReadOnly = false;
			this.TextToLocation.Separator = " * ";
			this.TextToLocation.Size = new System.Drawing.Size(234, 21);
			this.TextToLocation.TabIndex = 2;
			this.TextToLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextToLocation.TranslateCaption = true;
			this.TextToLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextToLocation_TextBoxValidating);
			// 
			// TextFromLocation
			// 
			this.TextFromLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextFromLocation.Caption = "From";
			this.TextFromLocation.CFLButtonEnabled = false;
			this.TextFromLocation.ForeColor = System.Drawing.Color.Black;
			this.TextFromLocation.IsRemoveSeparator = true;
			this.TextFromLocation.LabelWidthPercent = 30;
			this.TextFromLocation.Location = new System.Drawing.Point(3, 26);
			this.TextFromLocation.MaxLength = 32767;
			this.TextFromLocation.MultiLine = false;
			this.TextFromLocation.Name = "TextFromLocation";
			this.TextFromLocation.PasswordChar = '\0';
			this.TextFromLocation.ReadOnly = false;
			this.TextFromLocation.Separator = " * ";
			this.TextFromLocation.Size = new System.Drawing.Size(234, 21);
			this.TextFromLocation.TabIndex = 1;
			this.TextFromLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextFromLocation.TranslateCaption = true;
			this.TextFromLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextFromLocation_TextBoxValidating);
			// 
			// TextItem
			// 
			this.TextItem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextItem.Caption = "Item";
			this.TextItem.CFLButtonEnabled = false;
			this.TextItem.ForeColor = System.Drawing.Color.Black;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new System.Drawing.Point(3, 3);
			this.TextItem.Name = "TextItem";
			this.TextItem.Size = new System.Drawing.Size(234, 21);
			this.TextItem.TabIndex = 0;
			this.TextItem.TabStop = false;
			this.TextItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TextItem.TranslateCaption = true;
			// 
			// TextTotalQuantity
			// 
			this.TextTotalQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextTotalQuantity.Caption = "TransferredShort";
			this.TextTotalQuantity.CFLButtonEnabled = false;
			this.TextTotalQuantity.ForeColor = System.Drawing.Color.Black;
			this.TextTotalQuantity.LabelWidthPercent = 25;
			this.TextTotalQuantity.Location = new System.Drawing.Point(93, 244);
			this.TextTotalQuantity.Name = "TextTotalQuantity";
			this.TextTotalQuantity.Size = new System.Drawing.Size(145, 21);
			this.TextTotalQuantity.TabIndex = 8;
			this.TextTotalQuantity.TabStop = false;
			this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.TextTotalQuantity.TranslateCaption = true;
			// 
			// ButtonUpdate
			// 
			this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
			this.ButtonUpdate.IsAccessible = false;
			this.ButtonUpdate.Location = new System.Drawing.Point(196, 118);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(41, 21);
			this.ButtonUpdate.TabIndex = 6;
			this.ButtonUpdate.TabStop = false;
			this.ButtonUpdate.Text = "UpdateShort";
			this.ButtonUpdate.TranslateText = true;
			this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
			// 
			// ButtonAdd
			// 
			this.ButtonAdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonAdd.ForeColor = System.Drawing.Color.White;
			this.ButtonAdd.IsAccessible = false;
			this.ButtonAdd.Location = new System.Drawing.Point(155, 118);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(41, 21);
			this.ButtonAdd.TabIndex = 5;
			this.ButtonAdd.TabStop = false;
			this.ButtonAdd.Text = "Add";
			this.ButtonAdd.TranslateText = true;
			this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			// 
			// TextQuantity
			// 
			this.TextQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextQuantity.Caption = "Quantity";
			this.TextQuantity.CFLButtonEnabled = false;
			this.TextQuantity.ForeColor = System.Drawing.Color.Black;
			this.TextQuantity.LabelWidthPercent = 47;
			this.TextQuantity.Location = new System.Drawing.Point(1, 118);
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
			this.TextQuantity.TextBoxKeyPressed += new System.EventHandler(this.TextQuantity_TextBoxKeyPressed);
			// 
			// TextBatch
			// 
			this.TextBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextBatch.Caption = "Batch";
			this.TextBatch.CFLButtonEnabled = false;
			this.TextBatch.ForeColor = System.Drawing.Color.Black;
			this.TextBatch.LabelWidthPercent = 30;
			this.TextBatch.Location = new System.Drawing.Point(3, 72);
			this.TextBatch.MaxLength = 32767;
			this.TextBatch.MultiLine = false;
			this.TextBatch.Name = "TextBatch";
			this.TextBatch.PasswordChar = '\0';
			this.TextBatch.ReadOnly = false;
			this.TextBatch.Size = new System.Drawing.Size(234, 21);
			this.TextBatch.TabIndex = 3;
			this.TextBatch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextBatch.TranslateCaption = true;
			this.TextBatch.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBatch_TextBoxValidating);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 141);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 97);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 141);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 97);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.GotFocus += new System.EventHandler(this.DataRepeater_GotFocus);
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
			this.PanelDataRepeater.Controls.Add(this.ValueElementToBinLocation);
			this.PanelDataRepeater.Controls.Add(this.ValueElementBatchNumber);
			this.PanelDataRepeater.Controls.Add(this.ValueElementFromBinLocation);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 142);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementQuantity
			// 
			this.ValueElementQuantity.DataField = "UIQuantity";
			this.ValueElementQuantity.Location = new System.Drawing.Point(109, 37);
			this.ValueElementQuantity.Name = "ValueElementQuantity";
			this.ValueElementQuantity.Size = new System.Drawing.Size(107, 15);
			this.ValueElementQuantity.TabIndex = 15;
			this.ValueElementQuantity.TabStop = false;
			this.ValueElementQuantity.Text = "Qty";
			this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueElementQuantity.UoM = "a";
			// 
			// ValueElementToBinLocation
			// 
			this.ValueElementToBinLocation.DataField = "UIToBinLocationCode";
			this.ValueElementToBinLocation.Location = new System.Drawing.Point(3, 20);
			this.ValueElementToBinLocation.Name = "ValueElementToBinLocation";
			this.ValueElementToBinLocation.Size = new System.Drawing.Size(213, 15);
			this.ValueElementToBinLocation.TabIndex = 14;
			this.ValueElementToBinLocation.TabStop = false;
			this.ValueElementToBinLocation.Text = "ToBin";
			this.ValueElementToBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementToBinLocation.UoM = "a";
			// 
			// ValueElementBatchNumber
			// 
			this.ValueElementBatchNumber.DataField = "UIBatchNumber";
			this.ValueElementBatchNumber.Location = new System.Drawing.Point(3, 37);
			this.ValueElementBatchNumber.Name = "ValueElementBatchNumber";
			this.ValueElementBatchNumber.Size = new System.Drawing.Size(105, 15);
			this.ValueElementBatchNumber.TabIndex = 13;
			this.ValueElementBatchNumber.TabStop = false;
			this.ValueElementBatchNumber.Text = "Qty";
			this.ValueElementBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementBatchNumber.UoM = "a";
			// 
			// ValueElementFromBinLocation
			// 
			this.ValueElementFromBinLocation.DataField = "UIFromBinLocationCode";
			this.ValueElementFromBinLocation.Location = new System.Drawing.Point(3, 3);
			this.ValueElementFromBinLocation.Name = "ValueElementFromBinLocation";
			this.ValueElementFromBinLocation.Size = new System.Drawing.Size(213, 15);
			this.ValueElementFromBinLocation.TabIndex = 12;
			this.ValueElementFromBinLocation.TabStop = false;
			this.ValueElementFromBinLocation.Text = "FromBin";
			this.ValueElementFromBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementFromBinLocation.UoM = "a";
			// 
			// ButtonFindStocks
			// 
			this.ButtonFindStocks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonFindStocks.ForeColor = System.Drawing.Color.White;
			this.ButtonFindStocks.IsAccessible = false;
			this.ButtonFindStocks.Location = new System.Drawing.Point(2, 240);
			this.ButtonFindStocks.Name = "ButtonFindStocks";
			this.ButtonFindStocks.Size = new System.Drawing.Size(90, 25);
			this.ButtonFindStocks.TabIndex = 7;
			this.ButtonFindStocks.TabStop = false;
			this.ButtonFindStocks.Text = "FindStocks";
			this.ButtonFindStocks.TranslateText = true;
			this.ButtonFindStocks.Click += new System.EventHandler(this.ButtonFindStocks_Click);
			// 
			// TextUoM
			// 
			this.TextUoM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextUoM.Caption = "UoM";
			this.TextUoM.CFLButtonEnabled = true;
			this.TextUoM.ForeColor = System.Drawing.Color.Black;
			this.TextUoM.LabelWidthPercent = 30;
			this.TextUoM.Location = new System.Drawing.Point(3, 95);
			this.TextUoM.Name = "TextUoM";
			this.TextUoM.Size = new System.Drawing.Size(234, 21);
			this.TextUoM.TabIndex = 13;
			this.TextUoM.TabStop = false;
			this.TextUoM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TextUoM.TranslateCaption = true;
			this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
			// 
			// TransferStocksQuantitiesBatchScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "StockTransfer";
			this.Controls.Add(this.TextUoM);
			this.Controls.Add(this.ButtonFindStocks);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextBatch);
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.TextQuantity);
			this.Controls.Add(this.TextTotalQuantity);
			this.Controls.Add(this.TextToLocation);
			this.Controls.Add(this.TextFromLocation);
			this.Controls.Add(this.TextItem);
			this.Name = "TransferStocksQuantitiesBatchScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransferStocksBatchQuantitiesScreen_Paint);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.TextFromLocation, 0);
			this.Controls.SetChildIndex(this.TextToLocation, 0);
			this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
			this.Controls.SetChildIndex(this.TextQuantity, 0);
			this.Controls.SetChildIndex(this.ButtonAdd, 0);
			this.Controls.SetChildIndex(this.ButtonUpdate, 0);
			this.Controls.SetChildIndex(this.TextBatch, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonFindStocks, 0);
			this.Controls.SetChildIndex(this.TextUoM, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
