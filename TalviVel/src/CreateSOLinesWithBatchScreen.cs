/*
 * Shows bin-location stock lines on a Windows Mobile screen used to create sales order lines by
 * batch or serial number, and passes user actions on to the app logic. The app logic pushes data
 * in through FillDataRepeater, SetCustomerText, SetBatchSerialText and FocusOnBatchSerial.
 * FillDataRepeater turns each BinLocationStock into display strings, which the hidden row template
 * reads by field name. Input flows back out: Done, the Cancel option, the Delete button,
 * validation of the batch/serial box and focus changes in the list each call one method on
 * ScreenEvents. ScreenEvents casts AppLogicEventHandler on every access, so these calls need that
 * handler to be set and to be of type CreateSOLinesWithBatchEvents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using System.ComponentModel;
using VelmeDor;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6;

namespace TalviVel.Screens
{
    public class CreateSOLinesWithBatchScreen : LMSScreenBase, ICreateSOLinesWithBatchScreen
    {
        /// <summary>
        /// Ties the option built in Options to the case in OnOptionClicked; both read this
        /// constant, so changing its value keeps them in step.
        /// </summary>
        const int OPTION_CANCEL = 1;
        private IContainer components;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonDelete;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBinCode;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementBatchSerial;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        private System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantity;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextBatchSerial;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox StaticTextCustomer;

        /// <summary>
        /// A handler of another type makes the cast throw InvalidCastException; a null handler
        /// passes the cast, and the member call that follows then throws.
        /// </summary>
        public CreateSOLinesWithBatchEvents ScreenEvents { get { return (CreateSOLinesWithBatchEvents)this.AppLogicEventHandler; } }

        public override string OKCaption
        {
            get
            {
                // The OK key shows the localized Done text, and pressing it runs OnOKClicked.
                return L.Done;
            }
        }

        public override IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get 
            {
                // A new one-element array is built on each read, so the menu holds only Cancel,
                // with ID OPTION_CANCEL.
                return new BXMobileClientFrameworkWM6.UI.OptionItem[]
                {
                    new BXMobileClientFrameworkWM6.UI.OptionItem()
                    {
                        Caption = L.Cancel,
                        ID = OPTION_CANCEL,
                    },
                };
            }
        }

        #region Constructor

        public CreateSOLinesWithBatchScreen()
        {
            // Must run before the next lines, since DataRepeater, PanelDataRepeater and
            // ScrollBarDataRepeater are created inside it.
            InitializeComponent();
            // PanelDataRepeater is a hidden row template whose value elements bind to the UI*
            // fields set in FillDataRepeater.
            DataRepeater.Visualizer = this.PanelDataRepeater;
            DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Writes the four UI* display fields into each item in place, so the caller's objects are
        /// changed, then binds that same list to the repeater.
        /// </summary>
        public void FillDataRepeater(List<BinLocationStock> listForDataSource)
        {
            if (listForDataSource != null)
            {
                foreach (var item in listForDataSource)
                {
                    // A stock line with no bin code shows its warehouse instead, e.g.
                    // L.WarehouseShort + ": " + "01".
                    item.UIBinLocationCode = string.IsNullOrEmpty(item.BinLocationCode) ? L.WarehouseShort + ": " + item.WarehouseCode : item.BinLocationCode;
                    // ItemCode "A12" with ItemName "Bolt" shows as "A12 * Bolt".
                    item.UIItemCode = item.ItemCode + " * " + item.ItemName;
                    // Only batch and serial items show a number; any other item type shows an
                    // empty string.
                    item.UIBatchSerial = item.ItemType == ItemType.Batch ? item.BatchNumber : item.ItemType == ItemType.Serial ? item.SerialNumber : string.Empty;
                    // An on-hand quantity of 5 in "kg" shows as "5 kg" after formatting with
                    // QuantityFormat.
                    item.UIOnHandQuantity = item.OnHandQuantity.ToString(ScreenEvents.QuantityFormat) + " " + item.UoM;
                }
            }
            // Assigned even when the list is null, so a null list clears the repeater instead of
            // keeping old rows.
            this.DataRepeater.DataSource = listForDataSource;
        }

        #endregion

        #region Control Events

        public override void OnOKClicked()
        {
            // The base handler runs before the done event is raised to the app logic.
            base.OnOKClicked();
            ScreenEvents.OnDone_Click();
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs for every id before the switch.
            base.OnOptionClicked(id);

            // Only the cancel option is handled; other ids reach only the base handler.
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Click();
                    break;
            }
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // No row or index is passed; which line to delete is left to the app logic.
            ScreenEvents.OnDelete_Click();
        }

        private void TextBatchSerial_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // e.Cancel is never set, so leaving the box is never blocked here; the app logic
            // receives the raw text.
            ScreenEvents.OnTextBatchSerial_Validating(TextBatchSerial.Text);
        }

        #endregion

        /// <summary>
        /// Sets the customer label and text
        /// </summary>
        /// <param name="customerText">customer label</param>
        public void SetCustomerText(string customerText)
        {
            // Only the value text changes; the "Customer" caption is set in InitializeComponent
            // and translated.
            StaticTextCustomer.Text = customerText;
        }

        /// <summary>
        /// Sets the batch/serial label and text
        /// </summary>
        /// <param name="batchSerialText">batch/serial label</param>
        public void SetBatchSerialText(string batchSerialText)
        {
            // Replaces the whole value text; the caption stays the translated "BatchOrSerialShort"
            // key.
            TextBatchSerial.Text = batchSerialText;
        }

        /// <summary>
        /// sends focus to the batch text box
        /// </summary>
        public void FocusOnBatchSerial()
        {
            this.TextBatchSerial.Focus();
        }

        /// <summary>
        /// event sent when the selected datarepeater item is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // FocusedItem is cast to BinLocationStock, so the data source must hold only
            // BinLocationStock items.
            ScreenEvents.OnFocused_Changed((BinLocationStock)DataRepeater.FocusedItem);
        }

        #region Events

        private void CreateSOLinesWithBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion

        #region Dispose / Cleanup

        protected override void Dispose( bool disposing )
        {
            // The designer container is disposed only when disposing is true and the container
            // exists; the base call runs in every case.
            if( disposing && components != null )
                components.Dispose();
            
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementQuantity = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBatchSerial = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementBinCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonDelete = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextBatchSerial = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            this.StaticTextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 189);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchSerial);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIOnHandQuantity";
            this.ValueElementQuantity.Location = new System.Drawing.Point(134, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new System.Drawing.Size(82, 15);
            this.ValueElementQuantity.TabIndex = 15;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementBatchSerial
            // 
            this.ValueElementBatchSerial.DataField = "UIBatchSerial";
            this.ValueElementBatchSerial.Location = new System.Drawing.Point(3, 20);
            this.ValueElementBatchSerial.Name = "ValueElementBatchSerial";
            this.ValueElementBatchSerial.Size = new System.Drawing.Size(130, 15);
            this.ValueElementBatchSerial.TabIndex = 14;
            this.ValueElementBatchSerial.TabStop = false;
            this.ValueElementBatchSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBatchSerial.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new System.Drawing.Point(118, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new System.Drawing.Size(98, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementBinCode
            // 
            this.ValueElementBinCode.DataField = "UIBinLocationCode";
            this.ValueElementBinCode.Location = new System.Drawing.Point(3, 3);
            this.ValueElementBinCode.Name = "ValueElementBinCode";
            this.ValueElementBinCode.Size = new System.Drawing.Size(114, 15);
            this.ValueElementBinCode.TabIndex = 12;
            this.ValueElementBinCode.TabStop = false;
            this.ValueElementBinCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementBinCode.UoM = "a";
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDelete.ForeColor = System.Drawing.Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new System.Drawing.Point(2, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(90, 25);
            this.ButtonDelete.TabIndex = 2;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 189);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextBatchSerial
            // 
            this.TextBatchSerial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBatchSerial.Caption = "BatchOrSerialShort";
            this.TextBatchSerial.CFLButtonEnabled = false;
            this.TextBatchSerial.ForeColor = System.Drawing.Color.Black;
            this.TextBatchSerial.IsRemoveSeparator = true;
            this.TextBatchSerial.LabelWidthPercent = 30;
            this.TextBatchSerial.Location = new System.Drawing.Point(3, 26);
            this.TextBatchSerial.MaxLength = 32767;
            this.TextBatchSerial.MultiLine = false;
            this.TextBatchSerial.Name = "TextBatchSerial";
            this.TextBatchSerial.PasswordChar = '\0';
            this.TextBatchSerial.ReadOnly = false;
            this.TextBatchSerial.Separator = " * ";
            this.TextBatchSerial.Size = new System.Drawing.Size(234, 21);
            this.TextBatchSerial.TabIndex = 1;
            this.TextBatchSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextBatchSerial.TranslateCaption = true;
            this.TextBatchSerial.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextBatchSerial_TextBoxValidating);
            // 
            // StaticTextCustomer
            // 
            this.StaticTextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.StaticTextCustomer.Caption = "Customer";
            this.StaticTextCustomer.CFLButtonEnabled = false;
            this.StaticTextCustomer.ForeColor = System.Drawing.Color.Black;
            this.StaticTextCustomer.LabelWidthPercent = 30;
            this.StaticTextCustomer.Location = new System.Drawing.Point(3, 3);
            this.StaticTextCustomer.Name = "StaticTextCustomer";
            this.StaticTextCustomer.Size = new System.Drawing.Size(234, 21);
            this.StaticTextCustomer.TabIndex = 0;
            this.StaticTextCustomer.TabStop = false;
            this.StaticTextCustomer.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.StaticTextCustomer.TranslateCaption = true;
            // 
            // CreateSOLinesWithBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreateBatchSalesOrderShort";
            this.Controls.Add(this.StaticTextCustomer);
            this.Controls.Add(this.TextBatchSerial);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.DataRepeater);
            this.Name = "CreateSOLinesWithBatchScreen";
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextBatchSerial, 0);
            this.Controls.SetChildIndex(this.StaticTextCustomer, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
