/*
 * A mobile Windows Forms screen for entering goods receipt lines against a purchase order. The
 * user fills in warehouse, item, unit of measure and quantity (plus a bin location in one mode),
 * and the entered lines are listed in a scrolling data repeater. Control events are forwarded to
 * the CreateGoodsReceiptPOLinesEvents object taken from AppLogicEventHandler; that object calls
 * back into the public Set, Clear, Focus and Fill methods here. The item-code filter, set by
 * SelectOrFilterByItemAndWarehouseCode and cleared by ClearFilter, limits which lines
 * FillDataRepeater shows. The bin location box exists only after ArrangeControls has run in
 * optimized serial handling mode; until then every bin location method returns early.
 */
namespace TalviVel.Screens
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using BXMobileClientFrameworkWM6.Controls;
	using MelneTor;
	using MelneTor.Events;
	using MelneTor.Screens;
	using BXMobileLMSData;
	using VelmeDor;
	using System.Drawing;
	using AppLogicBaseCustomization;

	/// <summary>
	/// Screen CreateGoodsReceiptPOLinesScreen
	/// </summary>
	public class CreateGoodsReceiptPOLinesScreen : LMSScreenBase, ICreateGoodsReceiptPOLinesScreen, IMScreenCustomizationServices
	{
		#region Private Constants

		/// <summary>
		/// The back option
		/// </summary>
		private const int OPTION_BACK = 1;

		#endregion Private Constants

		#region Private Fields

		/// <summary>
		/// The components
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The text supplier
		/// </summary>
		private BXLabelledStaticTextBox TextSupplier;

		/// <summary>
		/// The text item
		/// </summary>
		private BXLabelledSeparatorTextBox TextItem;

		/// <summary>
		/// The text uo m
		/// </summary>
		private BXLabelledStaticTextBox TextUoM;

		/// <summary>
		/// The text quantity
		/// </summary>
		private BXLabelledTextBox TextQuantity;

		/// <summary>
		/// The data repeater
		/// </summary>
		private BXDataRepeater DataRepeater;

		/// <summary>
		/// The scroll bar data repeater
		/// </summary>
		private VScrollBar ScrollBarDataRepeater;

		/// <summary>
		/// The panel data repeater
		/// </summary>
		private Panel PanelDataRepeater;

		/// <summary>
		/// The value element item
		/// </summary>
		private BXDataRepeaterValueElement ValueElementItem;

		/// <summary>
		/// The value element quantity
		/// </summary>
		private BXDataRepeaterValueElement ValueElementQuantity;

		/// <summary>
		/// The value element warehouse
		/// </summary>
		private BXDataRepeaterValueElement ValueElementWarehouse;

		/// <summary>
		/// The button add
		/// </summary>
		private BXButton ButtonAdd;

		/// <summary>
		/// The button poi
		/// </summary>
		private BXButton ButtonPOI;

		/// <summary>
		/// The button update
		/// </summary>
		private BXButton ButtonUpdate;

		/// <summary>
		/// The text warehouse
		/// </summary>
		private BXLabelledTextBox TextWarehouse;

		/// <summary>
		/// The item code filter
		/// </summary>
		// When we copy the already entered data only the elements with this code are set
		private string myItemCodeFilter;

		/// <summary>
		/// Null until ArrangeControls creates it, and it is created only when
		/// GoodsReceiptOptimizedSerialHandling is true, so each member that uses it checks for null
		/// first.
		/// </summary>
		private BXLabelledSeparatorTextBox TextBinLocation;

		#endregion Private Fields

		#region Other Methods

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonPOI = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.TextSupplier = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.TextWarehouse = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			//
			// ScrollBarDataRepeater
			//
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 119);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 146);
			this.ScrollBarDataRepeater.TabIndex = 11;
			//
			// PanelDataRepeater
			//
			this.PanelDataRepeater.Controls.Add(this.ValueElementWarehouse);
			this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
			this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 120);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(218, 38);
			this.PanelDataRepeater.Visible = false;
			// ValueElementWarehouse
			//
			this.ValueElementWarehouse.DataField = "UIWarehouse";
			this.ValueElementWarehouse.Location = new System.Drawing.Point(3, 20);
			this.ValueElementWarehouse.Name = "ValueElementWarehouse";
			this.ValueElementWarehouse.Size = new System.Drawing.Size(91, 15);
			this.ValueElementWarehouse.TabIndex = 15;
			this.ValueElementWarehouse.TabStop = false;
			this.ValueElementWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementWarehouse.UoM = "a";
			//
			// ValueElementItem
			//
			this.ValueElementItem.DataField = "UIItem";
			this.ValueElementItem.Location = new System.Drawing.Point(3, 3);
			this.ValueElementItem.Name = "ValueElementItem";
			this.ValueElementItem.Size = new System.Drawing.Size(212, 15);
			this.ValueElementItem.TabIndex = 13;
			this.ValueElementItem.TabStop = false;
			this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementItem.UoM = "a";
			//
			// ValueElementQuantity
			//
			this.ValueElementQuantity.DataField = "UIQuantity";
			this.ValueElementQuantity.Location = new System.Drawing.Point(95, 20);
			this.ValueElementQuantity.Name = "ValueElementQuantity";
			this.ValueElementQuantity.Size = new System.Drawing.Size(120, 15);
			this.ValueElementQuantity.TabIndex = 14;
			this.ValueElementQuantity.TabStop = false;
			this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueElementQuantity.UoM = "a";
			//
			// ButtonPOI
			//
			this.ButtonPOI.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			this.ButtonPOI.ForeColor = System.Drawing.Color.White;
			this.ButtonPOI.IsAccessible = false;
			this.ButtonPOI.Location = new System.Drawing.Point(197, 3);
			this.ButtonPOI.Name = "ButtonPOI";
			this.ButtonPOI.Size = new System.Drawing.Size(40, 21);
			this.ButtonPOI.TabIndex = 101;
			this.ButtonPOI.TabStop = false;
			this.ButtonPOI.Text = "POIShort";
			this.ButtonPOI.TranslateText = true;
			this.ButtonPOI.Visible = false;
			this.ButtonPOI.Click += new System.EventHandler(this.ButtonPOI_Click);
			//
			// ButtonUpdate
			//
			this.ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
			this.ButtonUpdate.ForeColor = System.Drawing.Color.White;
			this.ButtonUpdate.IsAccessible = false;
			this.ButtonUpdate.Location = new System.Drawing.Point(197, 95);
			this.ButtonUpdate.Name = "ButtonUpdate";
			this.ButtonUpdate.Size = new System.Drawing.Size(40, 21);
			this.ButtonUpdate.TabIndex = 7;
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
			this.ButtonAdd.Location = new System.Drawing.Point(157, 95);
			this.ButtonAdd.Name = "ButtonAdd";
			this.ButtonAdd.Size = new System.Drawing.Size(40, 21);
			this.ButtonAdd.TabIndex = 6;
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
			this.TextQuantity.Location = new System.Drawing.Point(2, 95);
			this.TextQuantity.MaxLength = 32767;
			this.TextQuantity.MultiLine = false;
			this.TextQuantity.Name = "TextQuantity";
			this.TextQuantity.PasswordChar = '\0';
			this.TextQuantity.ReadOnly = false;
			this.TextQuantity.Size = new System.Drawing.Size(155, 21);
			this.TextQuantity.TabIndex = 5;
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
			this.TextUoM.LabelWidthPercent = 30;
			this.TextUoM.Location = new System.Drawing.Point(3, 72);
			this.TextUoM.Name = "TextUoM";
			this.TextUoM.Size = new System.Drawing.Size(234, 21);
			this.TextUoM.TabIndex = 4;
			this.TextUoM.TabStop = false;
			this.TextUoM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TextUoM.TranslateCaption = true;
			this.TextUoM.CFLClick += new System.EventHandler(this.TextUoM_CFLClick);
			//
			// TextSupplier
			//
			this.TextSupplier.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextSupplier.Caption = "Supplier";
			this.TextSupplier.CFLButtonEnabled = false;
			this.TextSupplier.ForeColor = System.Drawing.Color.Black;
			this.TextSupplier.LabelWidthPercent = 30;
			this.TextSupplier.Location = new System.Drawing.Point(3, 3);
			this.TextSupplier.Name = "TextSupplier";
			this.TextSupplier.Size = new System.Drawing.Size(234, 21);
			this.TextSupplier.TabIndex = 0;
			this.TextSupplier.TabStop = false;
			this.TextSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.TextSupplier.TranslateCaption = true;
			//
			// DataRepeater
			//
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 119);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 146);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			//
			// TextItem
			//
			this.TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextItem.Caption = "Item";
			this.TextItem.CFLButtonEnabled = true;
			this.TextItem.ForeColor = System.Drawing.Color.Black;
			this.TextItem.IsRemoveSeparator = true;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new System.Drawing.Point(3, 49);
			this.TextItem.MaxLength = 32767;
			this.TextItem.MultiLine = false;
			this.TextItem.Name = "TextItem";
			this.TextItem.PasswordChar = '\0';
			this.TextItem.ReadOnly = false;
			this.TextItem.Separator = " * ";
			this.TextItem.Size = new System.Drawing.Size(234, 21);
			this.TextItem.TabIndex = 3;
			this.TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextItem.TranslateCaption = true;
			this.TextItem.CFLClick += new System.EventHandler(this.TextItem_CFLClick);
			this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
			//
			// TextWarehouse
			//
			this.TextWarehouse.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
			this.TextWarehouse.Caption = "Warehouse";
			this.TextWarehouse.CFLButtonEnabled = true;
			this.TextWarehouse.ForeColor = System.Drawing.Color.Black;
			this.TextWarehouse.LabelWidthPercent = 30;
			this.TextWarehouse.Location = new System.Drawing.Point(3, 26);
			this.TextWarehouse.MaxLength = 32767;
			this.TextWarehouse.MultiLine = false;
			this.TextWarehouse.Name = "TextWarehouse";
			this.TextWarehouse.PasswordChar = '\0';
			this.TextWarehouse.ReadOnly = false;
			this.TextWarehouse.Size = new System.Drawing.Size(234, 21);
			this.TextWarehouse.TabIndex = 1;
			this.TextWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextWarehouse.TranslateCaption = true;
			this.TextWarehouse.CFLClick += new System.EventHandler(this.TextWarehouse_CFLClick);
			this.TextWarehouse.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextWarehouse_TextBoxValidating);
			//
			// CreateGoodsReceiptPOLinesScreen
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "CreateGoodsReceiptPOShort";
			this.Controls.Add(this.TextWarehouse);
			this.Controls.Add(this.ButtonUpdate);
			this.Controls.Add(this.ButtonAdd);
			this.Controls.Add(this.ButtonPOI);
			this.Controls.Add(this.TextQuantity);
			this.Controls.Add(this.TextUoM);
			this.Controls.Add(this.TextSupplier);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextItem);
			this.Name = "CreateGoodsReceiptPOLinesScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateGoodsReceiptPOLinesScreen_Paint);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.TextSupplier, 0);
			this.Controls.SetChildIndex(this.TextUoM, 0);
			this.Controls.SetChildIndex(this.TextQuantity, 0);
			this.Controls.SetChildIndex(this.ButtonAdd, 0);
			this.Controls.SetChildIndex(this.ButtonUpdate, 0);
			this.Controls.SetChildIndex(this.ButtonPOI, 0);
			this.Controls.SetChildIndex(this.TextWarehouse, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Windows Form Designer generated code

		#endregion Other Methods

		#region Public Propeties

		/// <summary>
		/// Gets the screen events.
		/// </summary>
		/// <value>The screen events.</value>
		public CreateGoodsReceiptPOLinesEvents ScreenEvents
		{
			// Every handler in this screen goes through this property, so an AppLogicEventHandler
			// of any other type makes the cast throw InvalidCastException on first use.
			get { return (CreateGoodsReceiptPOLinesEvents)AppLogicEventHandler; }
		}

		/// <summary>
		/// Gets or sets the OK button caption
		/// </summary>
		public override string OKCaption
		{
			get
			{
				// The getter always returns the localized OK text from L, whatever was passed to
				// the setter.
				return L.OK;
			}

			set
			{
				base.OKCaption = value;
			}
		}

		#endregion Public Propeties

		#region Constructors and Destructors

		public CreateGoodsReceiptPOLinesScreen()
		{
			this.InitializeComponent();

			// The repeater draws each line through the hidden panel, whose three value elements
			// bind to UIItem, UIWarehouse and UIQuantity; those fields are filled in by
			// FillDataRepeater.
			this.DataRepeater.Visualizer = PanelDataRepeater;
			this.DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

		#endregion Constructors and Destructors

		#region Other Methods

		public void ArrangeControls()
		{
			// Only the optimized serial handling mode needs the extra bin location row; in any
			// other mode the designer layout is kept unchanged.
			if (!ScreenEvents.GoodsReceiptOptimizedSerialHandling)
			{
				return;
			}

			// Integer division gives the shift for one extra row; with the designer height of 21
			// this is 21 + 21 / 7 = 24 pixels.
			int difference = TextSupplier.Height + TextSupplier.Height / 7;
			//First shift down everything
			this.DataRepeater.Size = new Size(this.DataRepeater.Size.Width, this.DataRepeater.Size.Height - difference);
			// Because the repeater's height was first reduced by the same amount, its bottom edge
			// stays put: 119 + 146 = 265 before, and 143 + 122 = 265 after a 24-pixel shift.
			this.DataRepeater.Location = new Point(this.DataRepeater.Location.X, this.DataRepeater.Location.Y + difference);
			this.ScrollBarDataRepeater.Location = new Point(this.ScrollBarDataRepeater.Location.X, this.ScrollBarDataRepeater.Location.Y + difference);
			this.TextQuantity.Location = new Point(this.TextQuantity.Location.X, this.TextQuantity.Location.Y + difference);
			this.ButtonAdd.Location = new Point(this.ButtonAdd.Location.X, this.ButtonAdd.Location.Y + difference);
			this.ButtonUpdate.Location = new Point(this.ButtonUpdate.Location.X, this.ButtonUpdate.Location.Y + difference);
			this.TextUoM.Location = new Point(this.TextUoM.Location.X, this.TextUoM.Location.Y + difference);
			//We must add the binlocation control manually (the program election screen language doesn't work with this customized form)
			TextBinLocation = new BXLabelledSeparatorTextBox
			{
				Name = "TextBinLocation",
				TabIndex = 2,
				Enabled = false,
				Location = TextItem.Location,
				Size = TextItem.Size
			};
			// The caption is translated here directly and set without a second translation,
			// because this control is built in code rather than by the designer.
			TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("BinLocationShort"));
			// Bin location input is passed to the events object in the same way as the warehouse,
			// item and quantity boxes.
			TextBinLocation.TextBoxValidating += (sender, e) =>
			{
				ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
			}
			;
			// The item box moves only after TextBinLocation has copied its original location and
			// size, so the bin location takes the item's old row (y 49) and the item drops to y
			// 73.
			this.TextItem.Location = new Point(this.TextItem.Location.X, this.TextItem.Location.Y + difference);
			// In this mode the quantity caption is changed to name both a quantity and a serial.
			TextQuantity.SetCaptionWithoutTranslate(AppLogic.TranslateText("QuantityShort") + "/" + AppLogic.TranslateText("SerialShort"));
			//only now add the control, to prevent it being shifted by the two lines above
			this.Controls.Add(TextBinLocation);
			// Child index 0 brings the new box to the front of the z-order, as the designer code
			// does for the other controls.
			this.Controls.SetChildIndex(TextBinLocation, 0);
		}

		/// <summary>
		/// Fills the data repeater.
		/// </summary>
		/// <param name="goodsReceiptPOLines">The goods receipt PO lines.</param>
		public void FillDataRepeater(List<GoodsReceiptPOLine> goodsReceiptPOLines)
		{
			List<GoodsReceiptPOLine> correctGoodsReceiptPOLines;

			// An empty filter shows every line; a null input list stays null through the
			// null-conditional operators, and the repeater is then bound to null.
			if (!string.IsNullOrEmpty(this.myItemCodeFilter))
			{
				correctGoodsReceiptPOLines = goodsReceiptPOLines?.Where(line => line.ItemCode == this.myItemCodeFilter)?.ToList();
			}
			else
			{
				correctGoodsReceiptPOLines = goodsReceiptPOLines;
			}

			if (correctGoodsReceiptPOLines != null)
			{
				foreach (GoodsReceiptPOLine line in correctGoodsReceiptPOLines)
				{
					// The item column text is built from the localized label, e.g. ItemShort + ":
					// A100 * Bolt".
					line.UIItem = L.ItemShort + ": " + line.ItemCode + " * " + line.ItemName;

					// When the item has no purchase unit, its inventory unit name is used instead.
					string purchaseUnit = string.IsNullOrEmpty(line.Item.PurchaseUnit) ? line.Item.InventoryUoMName : line.Item.PurchaseUnit;
					// Items with UoMGroup of 0 or more take the line's UoMCode, and other items
					// take the line's Unit; in both cases an empty value falls back to
					// purchaseUnit.
					string uoMCode = line.Item.UoMGroup >= 0 ? (string.IsNullOrEmpty(line.UoMCode) ? purchaseUnit : line.UoMCode) : (string.IsNullOrEmpty(line.Unit) ? purchaseUnit : line.Unit);
					line.UIUoM = uoMCode;

					// For items without a UoM group the quantity is divided by
					// PurchaseItemPerUnit, e.g. 24 with 12 per unit gives 2; a PurchaseItemPerUnit
					// of zero makes the decimal division throw DivideByZeroException.
					decimal transformedQuantityToCurrentUoM = line.Quantity * (line.Item.UoMGroup >= 0 ? ScreenEvents.GetFromInventoryQtyMultiplier(line.Item, uoMCode) : ((decimal)1) / line.Item.PurchaseItemPerUnit);

					line.UIQuantity = transformedQuantityToCurrentUoM.ToString(ScreenEvents.QuantityFormat) + " " + line.UIUoM;
					line.UIWarehouse = L.WarehouseShort + ": " + line.WarehouseCode;
				}
			}

			// When a filter is active, ToList builds a new list, yet its elements are the same
			// line objects, so the UI fields set above also change the caller's lines.
			this.DataRepeater.DataSource = correctGoodsReceiptPOLines;
		}

		/// <summary>
		/// Actions performed when the OK button is clicked
		/// </summary>
		public override void OnOKClicked()
		{
			// The base OK handling runs before the back event is sent to the events object.
			base.OnOKClicked();
			ScreenEvents.OnBack_Pressed();
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			// The repeater's focused item is passed on as a GoodsReceiptPOLine, the element type
			// that FillDataRepeater binds.
			ScreenEvents.OnFocused_Changed((GoodsReceiptPOLine)DataRepeater.FocusedItem);
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonAdd_Click();
		}

		private void ButtonUpdate_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonUpdate_Click();
		}

		private void ButtonPOI_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonPOI_Click();
		}

		public void SelectOrFilterByItemAndWarehouseCode(string filterByItemCode, string filterByWarehouseCode, List<GoodsReceiptPOLine> goodsReceiptPOLines)
		{
			// Just focus the screen on this element if it is the only one, or filter the collection to only display those items
			if (goodsReceiptPOLines != null && goodsReceiptPOLines.Count > 1)
			{
				// Stays true until the first line that matches both item and warehouse has been
				// focused.
				bool markedFound = true;
				for (int i = 0; i < goodsReceiptPOLines.Count; i++)
				{
					GoodsReceiptPOLine goodsReceiptPOLine = goodsReceiptPOLines[i];

					// For lines [A/W1, B/W1, A/W1] filtered by A and W1, index 0 gets focus, and
					// the match at index 2 sets the item filter to A and reloads.
					if (goodsReceiptPOLine.ItemCode == filterByItemCode && goodsReceiptPOLine.WarehouseCode == filterByWarehouseCode)
					{
						if (markedFound)
						{
							DataRepeater.FocusedIndex = i;
							markedFound = false;
						}
						else
						{
							// The same item with the same quantity exists at least twice
							this.myItemCodeFilter = filterByItemCode;

							ScreenEvents.ReloadWithoutFocusChange(null, null, false);
							return;
						}
					}
				}

				// With one match or none, any earlier filter is cleared and the list is reloaded;
				// with one line or fewer nothing happens at all, and the filter is left as it was.
				this.myItemCodeFilter = string.Empty;

				ScreenEvents.ReloadWithoutFocusChange(null, null, false);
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
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Focus();
		}

		public void ClearItem()
		{
			this.TextItem.Text = string.Empty;
		}

		public void ClearWarehouse()
		{
			this.TextWarehouse.Text = string.Empty;
			// If the bin location box exists, it is cleared along with the warehouse.
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = string.Empty;
		}
		public void ClearBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = string.Empty;
		}

		public void SetUoMText(string uom)
		{
			// An empty or null argument shows the UoM code currently selected in the events
			// object.
			this.TextUoM.Text = string.IsNullOrEmpty(uom) ? ScreenEvents.SelectedUoMGroupDetailsUoMCode : uom;
		}

		public void SetItemText(string itemText)
		{
			this.TextItem.Text = itemText;
		}

		public void SetQuantity(decimal quantity)
		{
			// A quantity of zero leaves the box empty instead of showing a formatted 0.
			if (quantity == 0.0M)
			{
				this.TextQuantity.Text = string.Empty;
				return;
			}

			this.TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
		}

		public void SetWarehouseText(string whCode)
		{
			this.TextWarehouse.Text = whCode;
		}

		public void SetSupplierText(string cardCode, string cardName)
		{
			// Shown as code and name joined by " * ", the same separator used in the item text.
			this.TextSupplier.Text = cardCode + " * " + cardName;
		}

		public void SetBinLocation(string binLocation)
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = binLocation;
		}

		public void EnableBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Enabled = true;
			// Focus goes to the first field still needed: quantity when both bin location and item
			// are filled, item when only the bin location is filled, otherwise the bin location
			// itself.
			if (!string.IsNullOrEmpty(TextBinLocation.Text) && !string.IsNullOrEmpty(this.TextItem.Text))
			{
				this.TextQuantity.Focus();
				return;
			}
			if (!string.IsNullOrEmpty(TextBinLocation.Text))
			{
				this.TextItem.Focus();
				return;
			}
			TextBinLocation.Focus();
		}

		public void EnablePOI()
		{
			this.ButtonPOI.Visible = true;
			// Shrinks the supplier box so it ends at the POI button's left edge: 197 - 3 = 194
			// pixels in the designer layout.
			this.TextSupplier.Width = this.ButtonPOI.Left - TextSupplier.Left;
			this.TextSupplier.LabelWidthPercent = 37;
		}

		public void DisableBinLocation()
		{
			if (TextBinLocation == null)
			{
				return;
			}
			TextBinLocation.Text = string.Empty;
			TextBinLocation.Enabled = false;
			// After the bin location is cleared and disabled, focus goes to quantity if an item is
			// already entered, and to the item box otherwise.
			if (!string.IsNullOrEmpty(this.TextItem.Text))
			{
				this.TextQuantity.Focus();
				return;
			}
			this.TextItem.Focus();
		}

		public void EnableImageCapture()
		{
			// On this screen, image capture requests are accepted and do nothing.
			return;
		}

		public void DisableImageCapture()
		{
			return;
		}

		public void ClearFilter()
		{
			// A reload is requested only if a filter was actually active; the item box is cleared
			// in both cases.
			bool hasFilter = !string.IsNullOrEmpty(this.myItemCodeFilter);
			this.myItemCodeFilter = string.Empty;

			if (hasFilter)
			{
				ScreenEvents.OnReload();
			}

			this.ClearItem();
		}

		private void TextUoM_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnUoM_CFL_Click();
		}

		private void TextWarehouse_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnTextWarehouse_CFL_Click();
		}

		public void TryGetDataRepeaterFocused(out string itemCode, out string warehouseCode)
		{
			// We need to track the focused item in the dataRepeater
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
			{
				// Remember the selected sampleData
				GoodsReceiptPOLine line = DataRepeater.DataSource[DataRepeater.FocusedIndex] as GoodsReceiptPOLine;
				// The focused line's item and warehouse codes are the same keys that
				// TrySetDataRepeaterFocused searches for.
				itemCode = line.ItemCode;
				warehouseCode = line.WarehouseCode;
			}
			else
			{
				itemCode = warehouseCode = null;
			}
		}

		public void TrySetDataRepeaterFocused(string itemCode, string warehouseCode)
		{
			// Both codes are needed to find a line, so a missing one leaves the focus as it is.
			if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(warehouseCode))
			{
				return;
			}

			// We need to track the focused item in the dataRepeater
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
			{
				// FillDataRepeater binds a List<GoodsReceiptPOLine>, which allows FindIndex; when
				// several lines match, the first one gets focus.
				int index = (DataRepeater.DataSource as List<GoodsReceiptPOLine>).FindIndex(line => line.ItemCode == itemCode && line.WarehouseCode == warehouseCode);
				if (index < 0)
				{
					return;
				}

				if (DataRepeater.FocusedIndex != index)
				{
					DataRepeater.FocusedIndex = index;
				}
			}
		}

		public void SetDataRepeaterFocusedOnLastItem()
		{
			// We need to track the focused item in the dataRepeater
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
			{
				// Lines are appended at the end, so the last index points to the most recent line.
				int lastIndex = DataRepeater.DataSource.Count - 1;
				if (DataRepeater.FocusedIndex != lastIndex)
				{
					DataRepeater.FocusedIndex = lastIndex;
				}
			}
		}

		private void TextWarehouse_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextWarehouse_Validating(TextWarehouse.Text);
		}

		private void TextQuantity_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
		}

		private void TextItem_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnTextItem_CFLClick();
		}

		private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextItem_Validating(TextItem.Text);
		}

		private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
		{
			// Enter in the quantity box is marked handled so it does not trigger the form's
			// default OK action.
			if (((KeyPressEventArgs)e).KeyChar == '\r')
			{
				((KeyPressEventArgs)e).Handled = true; //We handle this here manually so the standard behaviour doesn't activate the standard accept button (OK)
				ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
				// After the events object has seen the text, the base class validation decides
				// whether Add is clicked in code.
				if (ValidateQuantityInnerTextBox(TextQuantity))
				{
					ButtonAdd.CustomClick();
				}
			}
		}

		#endregion Other Methods

		private void CreateGoodsReceiptPOLinesScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint events are passed to the base class OnPaint overload that takes the sender and
			// the event arguments.
			this.OnPaint(sender, e);
		}
	}
}
