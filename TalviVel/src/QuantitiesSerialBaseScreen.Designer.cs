#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;
using VelmeDor;
using BXMobileLMSData;
using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;

#endregion

namespace TalviVel.Screens
{
	public class QuantitiesSerialBaseScreen : LMSScreenBase, IQuantitiesSerialBaseScreen
	{
		#region Private Const Values

		const int OPTION_CANCEL = 1;

		#endregion

		#region Private Variables

		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Protected Members

        protected BXLabelledSeparatorTextBox TextBinLocation;
		protected BXDataRepeater DataRepeater;
		protected Panel PanelDataRepeater;
		protected VScrollBar ScrollBarDataRepeater;
		protected BXLabelledStaticTextBox TextItem;
		protected BXButton ButtonPrint;
		protected BXButton ButtonDelete;
		protected BXLabelledStaticTextBox TextTotalQuantity;
		protected BXLabelledSeparatorTextBox TextSerial;
		private BXDataRepeaterValueElement DataRepeaterValueElementSerialNumber;
		protected BXDataRepeaterValueElement ValueElementBinLocation;
        protected BXDataRepeaterValueElement ValueElementRejected;
        protected BXButton ButtonDummy;

		#endregion

        #region Public Properties

        public virtual QuantitiesSerialBaseEvents ScreenEvents 
        {
            get
            {
                return (QuantitiesSerialBaseEvents)AppLogicEventHandler;
            }
        }

        string ItemCodeFilter { get; set; }

        public override string OKCaption
        {
            get
            {
                return myOKCaption;
            }
            set
            {
                base.OKCaption = myOKCaption = value;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] { new OptionItem { Caption = L.Cancel, ID = OPTION_CANCEL } };
            }
        }

        public bool HasTotalQuantity { get; set; }

        #endregion

        #region Protected Members

        protected string myOKCaption = VelmeDor.L.Done;

		#endregion

		#region Public Methods

		public QuantitiesSerialBaseScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

		public void FillDataRepeater(List<BinLocationStockSerial> selectedBinLocationStocks)
		{
			if (selectedBinLocationStocks != null)
			{
				foreach (BinLocationStockSerial binLocationStockSerial in selectedBinLocationStocks)
				{
					binLocationStockSerial.UIBinLocationCode = string.IsNullOrEmpty(binLocationStockSerial.BinLocationCode) ? 
                        L.WarehouseShort + ": " + binLocationStockSerial.WarehouseCode : binLocationStockSerial.BinLocationCode;


                    binLocationStockSerial.UISerialNumber = binLocationStockSerial.OnHandQuantity == 1 && !string.IsNullOrEmpty(binLocationStockSerial.SerialNumber) ?
                        L.SerialNumberShort + ": " + binLocationStockSerial.SerialNumber : L.Quantity + ": " + binLocationStockSerial.OnHandQuantity;

                    binLocationStockSerial.UIRejected = L.Rejected + ": " + (binLocationStockSerial.Rejected ? L.Yes : L.No);
                }
			}

			DataRepeater.DataSource = selectedBinLocationStocks;
		}

		#endregion

		#region Public Implementation

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_CANCEL:
					ScreenEvents.OnCancel_Clicked();
					break;
			}
		}

		public override void OnOKClicked()
		{
			base.OnOKClicked();
			ScreenEvents.OnButtonDone_Click();
		}

		#endregion

		#region Protected Implementation

		protected void OnPrint_Pressed(object sender, EventArgs e)
		{
			IsFocusingEnabled = false;
			ScreenEvents.OnPrint_Pressed();
		}

		protected void OnDelete_Pressed(object sender, EventArgs e)
		{
            ScreenEvents.OnButtonDelete_Clicked();
		}

		#endregion

		#region Presenter Methods

		public void SetOKButtonText(string text)
		{
			myOKCaption = text;
			MainForm.SetMenuOKText(text);
			MainForm.RefreshScreen(this);
		}

		public void FocusOnBinLocation()
		{
			TextBinLocation.Focus();
		}

		public void FocusOnSerialNumber()
		{
			TextSerial.Focus();
		}

		public void ClearBinLocation()
		{
			TextBinLocation.Text = string.Empty;
		}

        public void ClearSerialNumber()
        {
            TextSerial.Text = string.Empty;
        }

		public void SetItem(string item)
		{
			TextItem.Text = item;
		}

        public void SetBinLocation(string binLocationCode)
        {
            TextBinLocation.Text = binLocationCode;
        }

		public void SetSerial(string serial)
		{
			TextSerial.Text = serial;
		}

		// check should be done when user leaves text area
        protected void TextBinLocation_TextBoxValidating(object sender, CancelEventArgs e)
		{
            ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
		}

		private void TextSerial_TextBoxValidating(object sender, CancelEventArgs e)
		{
            ScreenEvents.OnTextSerial_Validating(TextSerial.Text);
		}

		public virtual void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, string uom)
		{
			TextTotalQuantity.Text = selectedBinQuantity.ToString(ScreenEvents.QuantityFormat) + " " + L.Of + " " + totalQuantity.ToString(ScreenEvents.QuantityFormat) + " " + uom;
		}

        public void FillAndValidateBinLocation(string binLocationCode)
        {
            if (!string.IsNullOrEmpty(binLocationCode))
            {
                TextBinLocation.Text = binLocationCode;
                ScreenEvents.OnTextBinLocation_Validating(binLocationCode);
            }
        }

		public void FillAndValidateSerialNumber(string serialNumber)
		{
			TextSerial.Text = serialNumber;
			ScreenEvents.OnTextSerial_Validating(serialNumber);
		}

        public void FillSpecialFields(BinLocationStockSerial stock)
        {
            if (null == stock)
            {
                return;
            }

            foreach (Control ctrl in Controls)
            {
                if (NamedCustomFields.SerialFields.Contains(ctrl.Name))
                {
                    switch(ctrl.Name)
                    {
                        case "#SerialExpirationDate":
                            if (stock.SerialExpiryDate.Year <= 1900)
                            {
                                ctrl.Text = string.Empty;
                                continue;
                            }
                            ctrl.Text = stock.SerialExpiryDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            continue;

                        case "#SerialManufacturingDate":
                            if (stock.SerialManufacturingDate.Year <= 1900)
                            {
                                ctrl.Text = string.Empty;
                                continue;
                            }

                            ctrl.Text = stock.SerialManufacturingDate.ToString(AppLogic.AdminInfo.DateFormatString);
                            continue;

                        case "#SerialDetails":
                            ctrl.Text = stock.SerialDetails;
                            continue;

                        case "#SerialAttribute1":
                            ctrl.Text = stock.SerialAttribute1;
                            continue;

                        case "#SerialAttribute2":
                            ctrl.Text = stock.SerialAttribute2;
                            continue;

                        case "#Location":
                            ctrl.Text = stock.Location;
                            continue;
                    }
                }
            }            
        }

        public void ClearSpecialFields()
        {
            foreach (Control ctrl in Controls)
            {
                if (NamedCustomFields.SerialFields.Contains(ctrl.Name))
                {
                    ctrl.Text = string.Empty;
                }
            }
        }

        public void DisableBinLocation(string text)
        {
            TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
            TextBinLocation.Text = text;
            TextBinLocation.Enabled = false;
        }

        public void EnableBinLocation()
        {
            TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("BinLocationShort"));
            TextBinLocation.Enabled = true;
        }

        public void EnableImageCapture()
        {
        }

        private void DataRepeater_GotFocus(object sender, EventArgs e)
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                DataRepeater.FocusedIndex = 0;

                DataRepeater_FocusedChanged(sender, e);
            }
        }
		
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            if(TextBinLocation.Visible && string.IsNullOrEmpty(TextBinLocation.Text))
            {
                TextBinLocation.Focus();
                return;
            }

            TextSerial.Focus();
        }

        protected void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((BinLocationStockSerial)DataRepeater.FocusedItem);
        }

		#endregion

		#region Component Designer Generated Code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.TextTotalQuantity = new BXLabelledStaticTextBox();
            this.ButtonPrint = new BXButton();
            this.ButtonDelete = new BXButton();
            this.TextItem = new BXLabelledStaticTextBox();
            this.ScrollBarDataRepeater = new VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementRejected = new BXDataRepeaterValueElement();
            this.DataRepeaterValueElementSerialNumber = new BXDataRepeaterValueElement();
            this.ValueElementBinLocation = new BXDataRepeaterValueElement();
            this.DataRepeater = new BXDataRepeater();
            this.TextBinLocation = new BXLabelledSeparatorTextBox();
            this.TextSerial = new BXLabelledSeparatorTextBox();
            this.ButtonDummy = new BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextTotalQuantity.Caption = "QuantityShort";
            this.TextTotalQuantity.CFLButtonEnabled = false;
            this.TextTotalQuantity.ForeColor = System.Drawing.Color.Black;
            this.TextTotalQuantity.LabelWidthPercent = 25;
            this.TextTotalQuantity.Location = new System.Drawing.Point(158, 244);
            this.TextTotalQuantity.Name = "TextTotalQuantity";
            this.TextTotalQuantity.Size = new System.Drawing.Size(80, 21);
            this.TextTotalQuantity.TabIndex = 5;
            this.TextTotalQuantity.TabStop = false;
            this.TextTotalQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.TextTotalQuantity.TranslateCaption = true;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonPrint.ForeColor = System.Drawing.Color.White;
            this.ButtonPrint.IsAccessible = false;
            this.ButtonPrint.Location = new System.Drawing.Point(2, 240);
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new System.Drawing.Size(75, 25);
            this.ButtonPrint.TabIndex = 3;
            this.ButtonPrint.TabStop = false;
            this.ButtonPrint.Text = "Print";
            this.ButtonPrint.TranslateText = true;
            this.ButtonPrint.Click += new System.EventHandler(this.OnPrint_Pressed);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(82, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(75, 25);
            this.ButtonDelete.TabIndex = 4;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.OnDelete_Pressed);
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
            this.TextItem.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.TextItem.TranslateCaption = true;
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 72);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 166);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementRejected);
            this.PanelDataRepeater.Controls.Add(this.DataRepeaterValueElementSerialNumber);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinLocation);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 73);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.DataField = "UIRejected";
            this.ValueElementRejected.Location = new System.Drawing.Point(0, 0);
            this.ValueElementRejected.Name = "ValueElementRejected";
            this.ValueElementRejected.Size = new System.Drawing.Size(0, 0);
            this.ValueElementRejected.TabIndex = 17;
            this.ValueElementRejected.TabStop = false;
            this.ValueElementRejected.Text = "Rejected";
            this.ValueElementRejected.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementRejected.UoM = "a";
            this.ValueElementRejected.Visible = false;
            // 
            // DataRepeaterValueElementSerialNumber
            // 
            this.DataRepeaterValueElementSerialNumber.DataField = "UISerialNumber";
            this.DataRepeaterValueElementSerialNumber.Location = new System.Drawing.Point(3, 20);
            this.DataRepeaterValueElementSerialNumber.Name = "DataRepeaterValueElementSerialNumber";
            this.DataRepeaterValueElementSerialNumber.Size = new System.Drawing.Size(213, 15);
            this.DataRepeaterValueElementSerialNumber.TabIndex = 13;
            this.DataRepeaterValueElementSerialNumber.TabStop = false;
            this.DataRepeaterValueElementSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.DataRepeaterValueElementSerialNumber.UoM = "a";
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.DataField = "UIBinLocationCode";
            this.ValueElementBinLocation.Location = new System.Drawing.Point(3, 3);
            this.ValueElementBinLocation.Name = "ValueElementBinLocation";
            this.ValueElementBinLocation.Size = new System.Drawing.Size(213, 15);
            this.ValueElementBinLocation.TabIndex = 12;
            this.ValueElementBinLocation.TabStop = false;
            this.ValueElementBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBinLocation.UoM = "a";
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 72);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 166);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.GotFocus += new System.EventHandler(this.DataRepeater_GotFocus);
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocation.Caption = "BinLocationShort";
            this.TextBinLocation.CFLButtonEnabled = false;
            this.TextBinLocation.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocation.IsRemoveSeparator = true;
            this.TextBinLocation.LabelWidthPercent = 30;
            this.TextBinLocation.Location = new System.Drawing.Point(3, 26);
            this.TextBinLocation.MaxLength = 32767;
            this.TextBinLocation.MultiLine = false;
            this.TextBinLocation.Name = "TextBinLocation";
            this.TextBinLocation.PasswordChar = '\0';
            this.TextBinLocation.ReadOnly = false;
            this.TextBinLocation.Separator = " * ";
            this.TextBinLocation.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocation.TabIndex = 1;
            this.TextBinLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBinLocation.TranslateCaption = true;
            this.TextBinLocation.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBinLocation_TextBoxValidating);
            // 
            // TextSerial
            // 
            this.TextSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextSerial.Caption = "SerialNumberShort";
            this.TextSerial.CFLButtonEnabled = false;
            this.TextSerial.ForeColor = System.Drawing.Color.Black;
            this.TextSerial.IsRemoveSeparator = true;
            this.TextSerial.LabelWidthPercent = 30;
            this.TextSerial.Location = new System.Drawing.Point(3, 49);
            this.TextSerial.MaxLength = 32767;
            this.TextSerial.MultiLine = false;
            this.TextSerial.Name = "TextSerial";
            this.TextSerial.PasswordChar = '\0';
            this.TextSerial.ReadOnly = false;
            this.TextSerial.Separator = " * ";
            this.TextSerial.Size = new System.Drawing.Size(234, 21);
            this.TextSerial.TabIndex = 2;
            this.TextSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextSerial.TranslateCaption = true;
            this.TextSerial.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextSerial_TextBoxValidating);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 10;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // QuantitiesSerialBaseScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.TextSerial);
            this.Controls.Add(this.TextTotalQuantity);
            this.Controls.Add(this.ButtonPrint);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.TextItem);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.DataRepeater);
            this.Controls.Add(this.TextBinLocation);
            this.Name = "QuantitiesSerialBaseScreen";
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextSerial, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
	}
}
