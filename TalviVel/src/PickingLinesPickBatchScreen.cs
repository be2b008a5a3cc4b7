/*
 * Shows one pick-list line for batch picking. SetDisplayData fills the header fields, and the user
 * then enters a bin location, a batch and a quantity. Each control event passes the current text
 * to the PickingLinesPickBatchEvents object, which calls back into the public Clear, Focus, Set,
 * Enable and Disable methods to update the screen. Posting runs only after the quantity check
 * passes. A zero-size button acts as a focus trap that sends the cursor to the next field still to
 * fill. Name-based field methods let customization code read and write controls.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using AppLogicBaseCustomization;

#endregion

namespace TalviVel.Screens
{
    public class PickingLinesPickBatchScreen : LMSScreenBase, IPickingLinesPickBatchScreen, IMScreenCustomizationServices
    {
        #region Variables

        private const int OPTION_BACK = 2;

        #endregion

        public PickingLinesPickBatchEvents ScreenEvents
        {
            // The cast throws if the handler is of another type, and every event forward on this
            // screen goes through it.
            get { return (PickingLinesPickBatchEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Post; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new array is built on each read, and Back is the only option.
                return new OptionItem[]
                {
                    new OptionItem { Caption = L.Back, ID = OPTION_BACK }
                };
            }
        }

        #region Constructor

        public PickingLinesPickBatchScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Funcs

        public void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, PickListLine selectedPickListLine,
           decimal openQuantity, string openUoM, PickListLineSerBatBin selectedPickListLineSBB, string uniqueBatchNumber, string uom)
        {
            // Example: an entry of 15 shows as "15 * " followed by the UI-formatted date.
            TextPickList.Text = pickListAbsEntry + " * " + Utility.ToUIString(pickListPickDate);
            // When the customer code is empty the field is blank, even if a name exists.
            TextCustomer.Text = string.IsNullOrEmpty(selectedPickListLine.CustomerCode) ? string.Empty : selectedPickListLine.CustomerCode + " * " + (selectedPickListLine.CustomerName);
            // The item code comes from the serial/batch/bin row, but the name comes from the pick
            // line.
            TextItem.Text = selectedPickListLineSBB.ItemCode + " * " + selectedPickListLine.ItemName;

            SetOpenQuantity(openQuantity, openUoM);

            TextRecBatch.Text = selectedPickListLineSBB.BatchNumber;
            LabelUoMQuantity.Text = uom;

            // When no unique batch is supplied, any batch text already in the field is kept.
            if (!string.IsNullOrEmpty(uniqueBatchNumber))
                TextBatch.Text = uniqueBatchNumber;
        }

        #endregion

        #region Event methods

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_BACK: ScreenEvents.OnBack_Pressed(false);
                    break;
            }
        }
        public override void OnOKClicked()
        {
            // The quantity check's result decides whether posting happens; a false result leaves
            // the screen as it is.
            base.OnOKClicked();

            //Only on POST button is press the validation on the quantity is performed. 
            if (!ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text))
                return;

            ScreenEvents.OnPost_Pressed();
        }

        #region Controls events

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextUoM_Pressed();
        }
        
        private void TextBinLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // None of these validating handlers set e.Cancel, so focus can always leave the field,
            // and the event object's result is discarded.
            ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
        }

        private void TextBatch_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextBatch_Validating(TextBatch.Text, true);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        #endregion

        #region IBatchListScreen events

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearBinLocation()
        {
            TextBinLocation.Text = string.Empty;
        }

        public void ClearBatchNumber()
        {
            TextBatch.Text = string.Empty;
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnBinLocation()
        {
            TextBinLocation.Focus();
        }

        public void FocusOnBatchNumber()
        {
            TextBatch.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void SetBatch(string batchNumber)
        {
            TextBatch.Text = batchNumber;
        }

        public void SetBinLocation(string binLocation)
        {
            TextBinLocation.Text = binLocation;
        }

        public void SetUoMText()
        {
            // Both the UoM field and the label beside the quantity get the same text. The selected
            // UoM code is used, or else the inventory UoM name of the selected line's item.
            TextUoM.Text = LabelUoMQuantity.Text = (!string.IsNullOrEmpty(ScreenEvents.SelectedUoMGroupDetailsUoMCode)) ? ScreenEvents.SelectedUoMGroupDetailsUoMCode : ScreenEvents.SelectedPickListLine.Item.InventoryUoMName;
        }

        //Only sets the quantity but does not send events and/or run validations.
        public void SetQuantity(decimal quantity)
        {
            // A zero quantity shows an empty field rather than a formatted zero.
            TextQuantity.Text = quantity == 0.0M ? string.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void SetOpenQuantity(decimal openQuantity, string uom)
        {
            // Shows the quantity formatted with QuantityFormat, then one space, then the unit
            // text.
            TextOpenQty.Text = openQuantity.ToString(ScreenEvents.QuantityFormat) + " " + uom;
        }

        public void SetItem(Item item)
        {
            // The name is appended only while TextItem is enabled. Example: code A1 with name Bolt
            // shows "A1 * Bolt" when enabled and "A1" when disabled.
            TextItem.Text = item == null ? string.Empty : item.ItemCode + ((TextItem.Enabled) ? " * " + item.ItemName : string.Empty);
        }

        public void SetStaticItem(Item item)
        {
            // Unlike SetItem, the static field always shows the name.
            StaticTextItem.Text = item == null ? string.Empty : item.ItemCode + " * " + item.ItemName;
        }

        public void DisableBinLocation(string text)
        {
            // Reuses the recommended-bin field to show the warehouse and hides bin entry. Because
            // of this, ButtonDummy_GotFocus skips the bin field, since it checks Visible.
            TextRecBin.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
            TextRecBin.Text = text;
            TextRecBin.Enabled = false;
            TextBinLocation.Hide();
        }

        public void EnableBinLocation(string recBinLoc)
        {
            // Reverses DisableBinLocation by restoring the caption, the text and the visible bin
            // input.
            TextRecBin.SetCaptionWithoutTranslate(AppLogic.TranslateText("RecommendedBinShort"));
            TextRecBin.Enabled = true;
            TextRecBin.Text = recBinLoc;
            TextBinLocation.Show();
        }

        public void DisableItem()
        {
            TextItem.Enabled = false;
        }

        public void EnableItem()
        {
            TextItem.Enabled = true;
        }

		public void HideCustomer()
		{
			// StaticTextItem sits at the same position as TextCustomer, so it takes the customer's
			// slot.
			TextCustomer.Hide();
			StaticTextItem.Show();
		}
                
		#endregion

		#region IMScreenCustomizationServices Members

		public bool GetFieldExists(string fieldName)
		{
			// Searches only the direct children of the screen, matching the Name exactly and
			// case-sensitively.
			foreach (Control ctrl in Controls)
			{
				if (ctrl.Name == fieldName)
				{
					return true;
				}
			}
			return false;

		}

		public string GetFieldText(string fieldName)
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl.Name == fieldName)
				{
					return ctrl.Text;
				}
			}
			// Null marks a missing control, as distinct from one whose text is empty.
			return null;
		}

		/// <summary>
		/// If no control name matches, nothing changes and no error is raised.
		/// </summary>
		public void SetFieldText(string fieldName, string text)
		{
			foreach (Control ctrl in Controls)
			{
				if (ctrl.Name == fieldName)
				{
					ctrl.Text = text;
					break;
				}
			}
		}
       
		#endregion


		#endregion

		#region Event Handlers

		private void ButtonFindStocks_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnFindStocks_Pressed();
		}
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            // Focus goes to the bin field if it is visible and empty, else to the batch field if
            // it is visible, else to the quantity field. A bin that already has text goes on to
            // the batch field.
            if (TextBinLocation.Visible && string.IsNullOrEmpty(TextBinLocation.Text))
            {
                TextBinLocation.Focus();
            }
            else if (TextBatch.Visible)
            {
                TextBatch.Focus();
            }
            else
            {
                TextQuantity.Focus();
            }
        }
        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // The cast assumes the control raises this event with KeyPressEventArgs.
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
                MainForm.OnOKClickedBeforeAfter();
                ButtonDummy_GotFocus(null, null);
            }
        }
		private void PickingLinesBatchScreen_Paint(object sender, PaintEventArgs e)
		{
			// Forwards to the base OnPaint overload that takes a sender and event arguments.
			OnPaint(sender, e);
		}
		#endregion

        #region Designer

        private IContainer components;

        private BXLabelledStaticTextBox TextPickList;
        private BXLabelledStaticTextBox TextCustomer;
        private BXLabelledSeparatorTextBox TextBinLocation;
        private BXLabelledSeparatorTextBox TextItem;
        private BXLabelledStaticTextBox TextOpenQty;
        private BXLabelledStaticTextBox TextRecBin;
        private BXLabelledTextBox TextQuantity;
        private BXLabelledStaticTextBox LabelUoMQuantity;
        private BXLabelledStaticTextBox TextRecBatch;

        private BXLabelledTextBox TextBatch;
        private BXButton ButtonFindStocks;
        private BXLabelledStaticTextBox TextUoM;
        /// <summary>
        /// Zero-size button with the highest tab index. When it gets focus it sends focus back to a
        /// real input field.
        /// </summary>
        private BXButton ButtonDummy;
        private BXLabelledStaticTextBox StaticTextItem;

        protected override void Dispose(bool disposing)
        {
            // The components container is never assigned here, so this check decides whether it is
            // disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) call moves a control to the front, so the last call,
        /// StaticTextItem, ends up frontmost. TabStop is left unset only on TextBinLocation,
        /// TextBatch, TextQuantity and ButtonDummy; every other control opts out.
        /// </summary>
        private void InitializeComponent()
        {
            TextBinLocation = new BXLabelledSeparatorTextBox();
            TextCustomer = new BXLabelledStaticTextBox();
            TextPickList = new BXLabelledStaticTextBox();
            TextItem = new BXLabelledSeparatorTextBox();
            TextOpenQty = new BXLabelledStaticTextBox();
            TextRecBin = new BXLabelledStaticTextBox();
            TextQuantity = new BXLabelledTextBox();
            LabelUoMQuantity = new BXLabelledStaticTextBox();
            TextRecBatch = new BXLabelledStaticTextBox();
            TextBatch = new BXLabelledTextBox();
            ButtonFindStocks = new BXButton();
            TextUoM = new BXLabelledStaticTextBox();
            ButtonDummy = new BXButton();
            StaticTextItem = new BXLabelledStaticTextBox();
            SuspendLayout();
            // 
            // TextBinLocation
            // 
            TextBinLocation.BackColor = Color.FromArgb(247, 247, 247);
            TextBinLocation.Caption = "BinLocationShort";
            TextBinLocation.CFLButtonEnabled = false;
            TextBinLocation.ForeColor = Color.Black;
            TextBinLocation.IsRemoveSeparator = true;
            TextBinLocation.LabelWidthPercent = 30;
            TextBinLocation.Location = new Point(3, 118);
            TextBinLocation.MaxLength = 32767;
            TextBinLocation.MultiLine = false;
            TextBinLocation.Name = "TextBinLocation";
            TextBinLocation.PasswordChar = '\0';
            TextBinLocation.ReadOnly = false;
            TextBinLocation.Separator = " * ";
            TextBinLocation.Size = new Size(234, 21);
            TextBinLocation.TabIndex = 5;
            TextBinLocation.TextAlign = HorizontalAlignment.Left;
            TextBinLocation.TranslateCaption = true;
            TextBinLocation.TextBoxValidating += new CancelEventHandler(TextBinLocation_TextBoxValidating);
            // 
            // TextCustomer
            // 
            TextCustomer.BackColor = Color.FromArgb(247, 247, 247);
            TextCustomer.Caption = "Customer";
            TextCustomer.CFLButtonEnabled = false;
            TextCustomer.ForeColor = Color.Black;
            TextCustomer.LabelWidthPercent = 30;
            TextCustomer.Location = new Point(3, 26);
            TextCustomer.Name = "TextCustomer";
            TextCustomer.Size = new Size(234, 21);
            TextCustomer.TabIndex = 1;
            TextCustomer.TabStop = false;
            TextCustomer.TextAlign = ContentAlignment.TopLeft;
            TextCustomer.TranslateCaption = true;
            // 
            // TextPickList
            // 
            TextPickList.BackColor = Color.FromArgb(247, 247, 247);
            TextPickList.Caption = "PickList";
            TextPickList.CFLButtonEnabled = false;
            TextPickList.ForeColor = Color.Black;
            TextPickList.LabelWidthPercent = 30;
            TextPickList.Location = new Point(3, 3);
            TextPickList.Name = "TextPickList";
            TextPickList.Size = new Size(234, 21);
            TextPickList.TabIndex = 0;
            TextPickList.TabStop = false;
            TextPickList.TextAlign = ContentAlignment.TopLeft;
            TextPickList.TranslateCaption = true;
            // 
            // TextItem
            // 
            TextItem.BackColor = Color.FromArgb(247, 247, 247);
            TextItem.Caption = "Item";
            TextItem.CFLButtonEnabled = false;
            TextItem.ForeColor = Color.Black;
            TextItem.IsRemoveSeparator = true;
            TextItem.LabelWidthPercent = 30;
            TextItem.Location = new Point(3, 49);
            TextItem.MaxLength = 32767;
            TextItem.MultiLine = false;
            TextItem.Name = "TextItem";
            TextItem.PasswordChar = '\0';
            TextItem.ReadOnly = false;
            TextItem.Separator = " * ";
            TextItem.Size = new Size(234, 21);
            TextItem.TabIndex = 2;
            TextItem.TabStop = false;
            TextItem.TextAlign = HorizontalAlignment.Left;
            TextItem.TranslateCaption = true;
            TextItem.TextBoxValidating += new CancelEventHandler(TextItem_TextBoxValidating);
            // 
            // TextOpenQty
            // 
            TextOpenQty.BackColor = Color.FromArgb(247, 247, 247);
            TextOpenQty.Caption = "OpenQuantityShort";
            TextOpenQty.CFLButtonEnabled = false;
            TextOpenQty.ForeColor = Color.Black;
            TextOpenQty.LabelWidthPercent = 30;
            TextOpenQty.Location = new Point(3, 72);
            TextOpenQty.Name = "TextOpenQty";
            TextOpenQty.Size = new Size(234, 21);
            TextOpenQty.TabIndex = 3;
            TextOpenQty.TabStop = false;
            TextOpenQty.TextAlign = ContentAlignment.TopLeft;
            TextOpenQty.TranslateCaption = true;
            TextOpenQty.UoM = "";
            // 
            // TextRecBin
            // 
            TextRecBin.BackColor = Color.FromArgb(247, 247, 247);
            TextRecBin.Caption = "RecommendedBinShort";
            TextRecBin.CFLButtonEnabled = false;
            TextRecBin.ForeColor = Color.Black;
            TextRecBin.LabelWidthPercent = 30;
            TextRecBin.Location = new Point(3, 95);
            TextRecBin.Name = "TextRecBin";
            TextRecBin.Size = new Size(234, 21);
            TextRecBin.TabIndex = 4;
            TextRecBin.TabStop = false;
            TextRecBin.TextAlign = ContentAlignment.TopLeft;
            TextRecBin.TranslateCaption = true;
            // 
            // TextQuantity
            // 
            TextQuantity.BackColor = Color.FromArgb(247, 247, 247);
            TextQuantity.Caption = "Quantity";
            TextQuantity.CFLButtonEnabled = false;
            TextQuantity.ForeColor = Color.Black;
            TextQuantity.LabelWidthPercent = 47;
            TextQuantity.Location = new Point(3, 210);
            TextQuantity.MaxLength = 32767;
            TextQuantity.MultiLine = false;
            TextQuantity.Name = "TextQuantity";
            TextQuantity.PasswordChar = '\0';
            TextQuantity.ReadOnly = false;
            TextQuantity.Size = new Size(150, 21);
            TextQuantity.TabIndex = 9;
            TextQuantity.TextAlign = HorizontalAlignment.Left;
            TextQuantity.TranslateCaption = true;
            TextQuantity.TextBoxValidating += new CancelEventHandler(TextQuantity_TextBoxValidating);
            TextQuantity.TextBoxKeyPressed += new EventHandler(TextQuantity_TextBoxKeyPressed);
            // 
            // LabelUoMQuantity
            // 
            LabelUoMQuantity.BackColor = Color.FromArgb(247, 247, 247);
            LabelUoMQuantity.Caption = "";
            LabelUoMQuantity.CFLButtonEnabled = false;
            LabelUoMQuantity.ForeColor = Color.Black;
            LabelUoMQuantity.LabelWidthPercent = 0;
            LabelUoMQuantity.Location = new Point(153, 210);
            LabelUoMQuantity.Name = "LabelUoMQuantity";
            LabelUoMQuantity.Size = new Size(84, 21);
            LabelUoMQuantity.TabIndex = 10;
            LabelUoMQuantity.TabStop = false;
            LabelUoMQuantity.TextAlign = ContentAlignment.TopLeft;
            LabelUoMQuantity.TranslateCaption = true;
            LabelUoMQuantity.UoM = "";
            // 
            // TextRecBatch
            // 
            TextRecBatch.BackColor = Color.FromArgb(247, 247, 247);
            TextRecBatch.Caption = "RecommendedBatchShort";
            TextRecBatch.CFLButtonEnabled = false;
            TextRecBatch.ForeColor = Color.Black;
            TextRecBatch.LabelWidthPercent = 30;
            TextRecBatch.Location = new Point(3, 141);
            TextRecBatch.Name = "TextRecBatch";
            TextRecBatch.Size = new Size(234, 21);
            TextRecBatch.TabIndex = 6;
            TextRecBatch.TabStop = false;
            TextRecBatch.TextAlign = ContentAlignment.TopLeft;
            TextRecBatch.TranslateCaption = true;
            // 
            // TextBatch
            // 
            TextBatch.BackColor = Color.FromArgb(247, 247, 247);
            TextBatch.Caption = "BatchNumberShort";
            TextBatch.CFLButtonEnabled = false;
            TextBatch.ForeColor = Color.Black;
            TextBatch.LabelWidthPercent = 30;
            TextBatch.Location = new Point(3, 164);
            TextBatch.MaxLength = 32767;
            TextBatch.MultiLine = false;
            TextBatch.Name = "TextBatch";
            TextBatch.PasswordChar = '\0';
            TextBatch.ReadOnly = false;
            TextBatch.Size = new Size(234, 21);
            TextBatch.TabIndex = 7;
            TextBatch.TextAlign = HorizontalAlignment.Left;
            TextBatch.TranslateCaption = true;
            TextBatch.TextBoxValidating += new CancelEventHandler(TextBatch_TextBoxValidating);
            // 
            // ButtonFindStocks
            // 
            ButtonFindStocks.BackColor = Color.FromArgb(35, 29, 75);
            ButtonFindStocks.ForeColor = Color.White;
            ButtonFindStocks.IsAccessible = false;
            ButtonFindStocks.Location = new Point(2, 240);
            ButtonFindStocks.Name = "ButtonFindStocks";
            ButtonFindStocks.Size = new Size(90, 25);
            ButtonFindStocks.TabIndex = 11;
            ButtonFindStocks.TabStop = false;
            ButtonFindStocks.Text = "FindStocks";
            ButtonFindStocks.TranslateText = true;
            ButtonFindStocks.Click += new EventHandler(ButtonFindStocks_Click);
            // 
            // TextUoM
            // 
            TextUoM.BackColor = Color.FromArgb(247, 247, 247);
            TextUoM.Caption = "UoM";
            TextUoM.CFLButtonEnabled = true;
            TextUoM.ForeColor = Color.Black;
            TextUoM.LabelWidthPercent = 30;
            TextUoM.Location = new Point(3, 187);
            TextUoM.Name = "TextUoM";
            TextUoM.Size = new Size(234, 21);
            TextUoM.TabIndex = 8;
            TextUoM.TabStop = false;
            TextUoM.TextAlign = ContentAlignment.TopLeft;
            TextUoM.TranslateCaption = true;
            TextUoM.CFLClick += new EventHandler(TextUoM_CFLClick);
            // 
            // ButtonDummy
            // 
            ButtonDummy.BackColor = Color.FromArgb(35, 29, 75);
            ButtonDummy.IsAccessible = false;
            ButtonDummy.Location = new Point(0, 0);
            ButtonDummy.Name = "ButtonDummy";
            ButtonDummy.Size = new Size(0, 0);
            ButtonDummy.TabIndex = 12;
            ButtonDummy.TranslateText = true;
            ButtonDummy.GotFocus += new EventHandler(ButtonDummy_GotFocus);
            // 
            // StaticTextItem
            // 
            StaticTextItem.BackColor = Color.FromArgb(247, 247, 247);
            StaticTextItem.Caption = "Item";
            StaticTextItem.CFLButtonEnabled = false;
            StaticTextItem.ForeColor = Color.Black;
            StaticTextItem.LabelWidthPercent = 30;
            StaticTextItem.Location = new Point(3, 26);
            StaticTextItem.Name = "StaticTextItem";
            StaticTextItem.Size = new Size(234, 21);
            StaticTextItem.TabIndex = 13;
            StaticTextItem.TabStop = false;
            StaticTextItem.TextAlign = ContentAlignment.TopLeft;
            StaticTextItem.TranslateCaption = true;
            StaticTextItem.Visible = false;
            // 
            // PickingLinesPickBatchScreen
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Caption = "Picking";
            Controls.Add(StaticTextItem);
            Controls.Add(ButtonDummy);
            Controls.Add(LabelUoMQuantity);
            Controls.Add(TextRecBin);
            Controls.Add(TextUoM);
            Controls.Add(TextBinLocation);
            Controls.Add(TextQuantity);
            Controls.Add(TextOpenQty);
            Controls.Add(TextBatch);
            Controls.Add(TextRecBatch);
            Controls.Add(TextItem);
            Controls.Add(TextCustomer);
            Controls.Add(TextPickList);
            Controls.Add(ButtonFindStocks);
            Name = "PickingLinesPickBatchScreen";
            Paint += new PaintEventHandler(PickingLinesBatchScreen_Paint);
            Controls.SetChildIndex(ButtonFindStocks, 0);
            Controls.SetChildIndex(TextPickList, 0);
            Controls.SetChildIndex(TextCustomer, 0);
            Controls.SetChildIndex(TextItem, 0);
            Controls.SetChildIndex(TextRecBatch, 0);
            Controls.SetChildIndex(TextBatch, 0);
            Controls.SetChildIndex(TextOpenQty, 0);
            Controls.SetChildIndex(TextQuantity, 0);
            Controls.SetChildIndex(TextBinLocation, 0);
            Controls.SetChildIndex(TextUoM, 0);
            Controls.SetChildIndex(TextRecBin, 0);
            Controls.SetChildIndex(LabelUoMQuantity, 0);
            Controls.SetChildIndex(ButtonDummy, 0);
            Controls.SetChildIndex(StaticTextItem, 0);
            ResumeLayout(false);
        }

        #endregion
    }
}
