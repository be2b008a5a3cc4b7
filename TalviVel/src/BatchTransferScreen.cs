/*
 * Presents a batch transfer as a list of bin location stock rows plus two text fields, one for
 * batch or serial number and one for the destination bin. Every user action (Done, the Cancel
 * option, Delete, leaving either text field, moving focus in the list) is passed to the
 * BatchTransferEvents handler. That handler drives the screen back through the public setter and
 * focus methods. Rows must go through FillDataRepeater, because the repeater's value elements bind
 * by name to the UI-prefixed fields it computes.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;

using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;

using AppLogicBaseCustomization;


using BXMobileLMSData;
#endregion

namespace TalviVel.Screens
{
    public class BatchTransferScreen : LMSScreenBase, IBatchTransferScreen
    {
        #region Constants
        private const int OPTION_CANCEL = 1;
        #endregion

        #region Properties



        public BatchTransferEvents ScreenEvents
        {
            get
            {
                // A direct cast, so an AppLogicEventHandler of any other type throws
                // InvalidCastException on first use.
                return (BatchTransferEvents)this.AppLogicEventHandler;
            }
        }
        public override string OKCaption
        {
            get
            {
                return VelmeDor.L.Done;
            }
        }
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] 
                {
                    new OptionItem
                    {
                        Caption = VelmeDor.L.Cancel, ID = OPTION_CANCEL
                    }  
                } ;
            }
        }
        #endregion

        #region Constructors
        public BatchTransferScreen()
        {
            InitializeComponent();

            // The hidden panel holding the four value elements is handed to the repeater as its
            // row visualizer.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }
        #endregion

        #region Public Methods
        public void FillDataRepeater(List<BinLocationStock> listForDataSource)
        {
            if (listForDataSource != null)
            {
                foreach (BinLocationStock detail in listForDataSource)
                {
                    // With an empty BinLocationCode and WarehouseCode "01", the row shows
                    // L.WarehouseShort + ": 01".
                    detail.UIBinLocationCode = string.IsNullOrEmpty(detail.BinLocationCode) ? L.WarehouseShort + ": " + detail.WarehouseCode : detail.BinLocationCode;
                    detail.UIItemCode = detail.ItemCode + " * " + detail.ItemName;
                    // Items that are neither batch nor serial show an empty string in this column.
                    detail.UIBatchSerial = detail.ItemType == ItemType.Batch ? detail.BatchNumber : (detail.ItemType == ItemType.Serial ? detail.SerialNumber : string.Empty);
                    // Reads QuantityFormat from the events object, so the handler must already be
                    // attached before rows are filled.
                    detail.UIOnHandQuantity = detail.OnHandQuantity.ToString(ScreenEvents.QuantityFormat) + " " + detail.UoM;
                }
            }

            // Runs even for a null list, which skips the loop and clears the repeater's source.
            this.DataRepeater.DataSource = listForDataSource;           
        }

        #endregion

        #region Action handlers

        #region OK
        public override void OnOKClicked()
        {
            base.OnOKClicked();

            // The base handling runs first, then the application logic is told the screen is done.
            ScreenEvents.OnDone_Click();
        }
        #endregion

        #region Options
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_CANCEL:

                    ScreenEvents.OnCancel_Click();
                    break;

                // Any other option ID gets only the base handling.
                default:
                    break;

            }
        }
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnDelete_Click();
        }
        private void TextBatchSerial_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // The text goes to the logic, but e.Cancel is never set, so leaving the field is not
            // blocked here.
            this.ScreenEvents.OnTextBatchNumber_Validating(TextBatchSerial.Text);
        }
        private void TextBinLocationTo_TextBoxValidating(object sender, CancelEventArgs e)
        {
            this.ScreenEvents.OnTextBinLocationTo_Validating(TextBinLocationTo.Text);
        }

        /// <summary>
        /// Lets the logic overwrite the field, for example to clear it after a scan is accepted.
        /// </summary>
        public void SetBatchNumberText(string batchSerialText)
        {
            TextBatchSerial.Text = batchSerialText;
        }
        public void FocusOnBatchNumber()
        {
            TextBatchSerial.Focus();
        }
        public void SetBinLocationToText(string binLocationText)
        {
            TextBinLocationTo.Text = binLocationText;
        }
        public void FocusOnBinLocationTo()
        {
            TextBinLocationTo.Focus();
        }
        #endregion

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The cast assumes the data source holds BinLocationStock items, as FillDataRepeater
            // supplies.
            this.ScreenEvents.OnFocused_Changed((BinLocationStock)this.DataRepeater.FocusedItem);
        }
        #endregion

        #region Auto-Generated Code

        private void BatchTransferScreen_Paint(object sender, PaintEventArgs e)
        {
            // Routes the form's Paint event into the two-argument OnPaint inherited from the
            // screen base.
            this.OnPaint(sender, e);
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new VScrollBar();
            this.PanelDataRepeater = new Panel();
            this.ValueElementQuantity = new BXDataRepeaterValueElement();
            this.ValueElementBatchSerial = new BXDataRepeaterValueElement();
            this.ValueElementItem = new BXDataRepeaterValueElement();
            this.ValueElementBinCode = new BXDataRepeaterValueElement();
            this.ButtonDelete = new BXButton();
            this.DataRepeater = new BXDataRepeater();
            this.TextBatchSerial = new BXLabelledSeparatorTextBox();
            this.TextBinLocationTo = new BXLabelledSeparatorTextBox();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Location = new Point(222, 49);
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new Size(15, 189);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementQuantity);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBatchSerial);
            this.PanelDataRepeater.Controls.Add(this.ValueElementItem);
            this.PanelDataRepeater.Controls.Add(this.ValueElementBinCode);
            this.PanelDataRepeater.Location = new Point(3, 50);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new Size(219, 38);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.DataField = "UIOnHandQuantity";
            this.ValueElementQuantity.Location = new Point(134, 20);
            this.ValueElementQuantity.Name = "ValueElementQuantity";
            this.ValueElementQuantity.Size = new Size(82, 15);
            this.ValueElementQuantity.TabIndex = 15;
            this.ValueElementQuantity.TabStop = false;
            this.ValueElementQuantity.TextAlign = HorizontalAlignment.Right;
            this.ValueElementQuantity.UoM = "a";
            // 
            // ValueElementBatchSerial
            // 
            this.ValueElementBatchSerial.DataField = "UIBatchSerial";
            this.ValueElementBatchSerial.Location = new Point(3, 20);
            this.ValueElementBatchSerial.Name = "ValueElementBatchSerial";
            this.ValueElementBatchSerial.Size = new Size(130, 15);
            this.ValueElementBatchSerial.TabIndex = 14;
            this.ValueElementBatchSerial.TabStop = false;
            this.ValueElementBatchSerial.TextAlign = HorizontalAlignment.Left;
            this.ValueElementBatchSerial.UoM = "a";
            // 
            // ValueElementItem
            // 
            this.ValueElementItem.DataField = "UIItemCode";
            this.ValueElementItem.Location = new Point(118, 3);
            this.ValueElementItem.Name = "ValueElementItem";
            this.ValueElementItem.Size = new Size(98, 15);
            this.ValueElementItem.TabIndex = 13;
            this.ValueElementItem.TabStop = false;
            this.ValueElementItem.TextAlign = HorizontalAlignment.Left;
            this.ValueElementItem.UoM = "a";
            // 
            // ValueElementBinCode
            // 
            this.ValueElementBinCode.DataField = "UIBinLocationCode";
            this.ValueElementBinCode.Location = new Point(3, 3);
            this.ValueElementBinCode.Name = "ValueElementBinCode";
            this.ValueElementBinCode.Size = new Size(114, 15);
            this.ValueElementBinCode.TabIndex = 12;
            this.ValueElementBinCode.TabStop = false;
            this.ValueElementBinCode.TextAlign = HorizontalAlignment.Left;
            this.ValueElementBinCode.UoM = "a";
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonDelete.ForeColor = Color.White;
            this.ButtonDelete.IsAccessible = false;
            this.ButtonDelete.Location = new Point(2, 240);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new Size(90, 25);
            this.ButtonDelete.TabIndex = 2;
            this.ButtonDelete.TabStop = false;
            this.ButtonDelete.Text = "Delete";
            this.ButtonDelete.TranslateText = true;
            this.ButtonDelete.Click += new EventHandler(this.ButtonDelete_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = Color.Black;
            this.DataRepeater.Location = new Point(2, 49);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new Size(220, 189);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextBatchSerial
            // 
            this.TextBatchSerial.BackColor = Color.FromArgb(247, 247, 247);
            this.TextBatchSerial.Caption = "BatchNumberShort";
            this.TextBatchSerial.CFLButtonEnabled = false;
            this.TextBatchSerial.ForeColor = Color.Black;
            this.TextBatchSerial.IsRemoveSeparator = true;
            this.TextBatchSerial.LabelWidthPercent = 30;
            this.TextBatchSerial.Location = new Point(3, 3);
            this.TextBatchSerial.MaxLength = 32767;
            this.TextBatchSerial.MultiLine = false;
            this.TextBatchSerial.Name = "TextBatchSerial";
            this.TextBatchSerial.PasswordChar = '\0';
            this.TextBatchSerial.ReadOnly = false;
            this.TextBatchSerial.Separator = " * ";
            this.TextBatchSerial.Size = new Size(234, 21);
            this.TextBatchSerial.TabIndex = 0;
            this.TextBatchSerial.TextAlign = HorizontalAlignment.Left;
            this.TextBatchSerial.TranslateCaption = true;
            this.TextBatchSerial.TextBoxValidating += new CancelEventHandler(this.TextBatchSerial_TextBoxValidating);
            // 
            // TextBinLocationTo
            // 
            this.TextBinLocationTo.BackColor = Color.FromArgb(247, 247, 247);
            this.TextBinLocationTo.Caption = "BinLocationToShort";
            this.TextBinLocationTo.CFLButtonEnabled = false;
            this.TextBinLocationTo.ForeColor = Color.Black;
            this.TextBinLocationTo.IsRemoveSeparator = true;
            this.TextBinLocationTo.LabelWidthPercent = 30;
            this.TextBinLocationTo.Location = new Point(3, 26);
            this.TextBinLocationTo.MaxLength = 32767;
            this.TextBinLocationTo.MultiLine = false;
            this.TextBinLocationTo.Name = "TextBinLocationTo";
            this.TextBinLocationTo.PasswordChar = '\0';
            this.TextBinLocationTo.ReadOnly = false;
            this.TextBinLocationTo.Separator = " * ";
            this.TextBinLocationTo.Size = new Size(234, 21);
            this.TextBinLocationTo.TabIndex = 1;
            this.TextBinLocationTo.TextAlign = HorizontalAlignment.Left;
            this.TextBinLocationTo.TranslateCaption = true;
            this.TextBinLocationTo.TextBoxValidating += new CancelEventHandler(this.TextBinLocationTo_TextBoxValidating);
            // 
            // BatchTransferScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "BatchTransferShort";
            this.Controls.Add(this.TextBinLocationTo);
            this.Controls.Add(this.TextBatchSerial);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonDelete);
            this.Controls.Add(this.DataRepeater);
            this.Name = "BatchTransferScreen";
            this.Paint += new PaintEventHandler(this.BatchTransferScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonDelete, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextBatchSerial, 0);
            this.Controls.SetChildIndex(this.TextBinLocationTo, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each value element's DataField must match a UI-prefixed property filled in
        /// FillDataRepeater, or that column stays blank.
        /// </summary>
        private BXDataRepeater DataRepeater;
        private BXButton ButtonDelete;
        private Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementBinCode;
        private BXDataRepeaterValueElement ValueElementBatchSerial;
        private BXDataRepeaterValueElement ValueElementItem;
        private VScrollBar ScrollBarDataRepeater;
        private BXDataRepeaterValueElement ValueElementQuantity;
        private BXLabelledSeparatorTextBox TextBatchSerial;
        private BXLabelledSeparatorTextBox TextBinLocationTo;

        #endregion
    }
}
