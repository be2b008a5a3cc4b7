/*
 * Shows deliveries in a paged list and passes each user action to a PackingEvents handler, which
 * it gets by casting AppLogicEventHandler. The handler sends data back in two ways:
 * FillDataRepeater builds the display strings that the list's value elements bind to by DataField
 * name, and SetDataRepeaterTotalPages sets the paging counts. When the delivery-number box is
 * validated, the handler decides whether paging is reset. A zero-sized button sends any focus it
 * receives back to that box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;
using BXMobileLMSData;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.Utilities;
using VelmeDor;

namespace TalviVel.Screens
{
    public class PackingScreen : LMSScreenBase, IPackingScreen
    {
        #region private fields
        private const int OPTION_BACK = 1;
        private System.ComponentModel.IContainer components;
        private BXDataRepeater DataRepeater;
        private BXButton ButtonReload;
        private System.Windows.Forms.Panel PanelDataRepeater;
        private BXDataRepeaterValueElement ValueElementDocNumber;
        private BXDataRepeaterValueElement ValueElementDocDueDate;
        private BXDataRepeaterValueElement ValueElementCustomer;
        private VScrollBar ScrollBarDataRepeater;
        private BXDataRepeaterValueElement ValueElementPacked;
        private BXLabelledTextBox TextDeliveryDocNum;
        private BXDataRepeaterValueElement ValueElementRemarks;
        private BXButton ButtonDummy;
        #endregion

        #region public functions
        /// <summary>
        /// Returns the packing screen events class
        /// </summary>
        public PackingEvents ScreenEvents
        {
            get
            {
                // The cast throws if the assigned handler is not a PackingEvents. Every handler
                // below goes through this property.
                return (PackingEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return L.Pack;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] {
                    new OptionItem() {Caption = L.Back, ID = OPTION_BACK}
                };
            }
        }

        public PackingScreen()
        {
            InitializeComponent();

            // The hidden panel holds value elements whose DataField values are UIDocNum,
            // UICustomer, UIDueDate, UIPacked and UIRemarks. These names must match the properties
            // filled in FillDataRepeater.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            // The repeater's own reload request makes the same OnReload_Pressed(true) call as the
            // Reload button.
            DataRepeater.ReloadEvent += (sender, e) => ScreenEvents.OnReload_Pressed(true);
        }

        public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
        {
            DataRepeater.TotalResultCount = totalResultCount;
            DataRepeater.TotalPages = totalPages;
        }

        public int CurrentPageNum
        {
            get { return DataRepeater.CurrentPage; }
        }

        public void FillDataRepeater(List<Delivery> deliveries)
        {
            // A null list skips formatting but is still assigned as the DataSource below.
            if (deliveries != null)
            {
                foreach (Delivery delivery in deliveries)
                {
                    // For example, CardCode "C1" and CardName "Shop" give "C1 * Shop".
                    delivery.UICustomer = delivery.CardCode + " * " + delivery.CardName;
                    delivery.UIDueDate = L.DueDateShort + ": " + Utility.ToUIString(delivery.DocDueDate);
                    delivery.UIDocNum = L.DocNumShort + delivery.DocNum;
                    // For example, 2 packed lines out of 5 packable lines give PackedShort + ": 2
                    // / 5".
                    delivery.UIPacked = L.PackedShort + ": " + delivery.LineCountPacked + " / " + delivery.LineCountPackableTotal;
                    delivery.UIRemarks = L.Remarks + ": " + delivery.Remarks;
                }
            }
            // This is assigned only after the UI strings are set, so the bound elements read the
            // filled values.
            DataRepeater.DataSource = deliveries;
        }
        #endregion

        #region UI handlers
        /// <summary>
        /// Handles the reload button click event
        /// </summary>
        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed(true);
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // Only OPTION_BACK is handled here. Any other id reaches only the base class.
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnPack_Pressed();
        }
        #endregion

        private void TextDeliveryDocNum_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // The handler's return value decides whether paging restarts. e.Cancel is never set,
            // so focus can always leave the box.
            if (ScreenEvents.OnTextDeliveryDocNumber_Validating(TextDeliveryDocNum.Text))
            {
                DataRepeater.ResetPaging();
            }
        }

        public void FocusDataRepeater(int index)
        {
            // Focus on item
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > index)
            {
                // This is applied only when a source exists and the index is below its item count.
                DataRepeater.FocusedIndex = index;
            }
        }

        public void ClearDocNumber()
        {
            TextDeliveryDocNum.Text = string.Empty;
        }

        public void FocusOnDocNumber()
        {
            TextDeliveryDocNum.Focus();
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The cast expects Delivery items, as FillDataRepeater supplies.
            ScreenEvents.OnFocused_Changed((Delivery)DataRepeater.FocusedItem);
        }

        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            // ButtonDummy is 0×0 with TabIndex 13, so when tabbing lands on it, focus returns to
            // the number box.
            FocusOnDocNumber();
        }

        private void PackingScreen_Paint(object sender, PaintEventArgs e)
        {
            // The paint event is passed on to the two-argument OnPaint overload.
            this.OnPaint(sender, e);
        }

        #region component implementation
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            this.PanelDataRepeater = new System.Windows.Forms.Panel();
            this.ValueElementRemarks = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementPacked = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocDueDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementCustomer = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ValueElementDocNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            this.TextDeliveryDocNum = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.ButtonDummy = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 27);
            this.ScrollBarDataRepeater.LargeChange = 1;
            this.ScrollBarDataRepeater.Maximum = 0;
            this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 210);
            this.ScrollBarDataRepeater.TabIndex = 11;
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
            this.PanelDataRepeater.Controls.Add(this.ValueElementPacked);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
            this.PanelDataRepeater.Controls.Add(this.ValueElementCustomer);
            this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 29);
            this.PanelDataRepeater.Name = "PanelDataRepeater";
            this.PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            this.PanelDataRepeater.Visible = false;
            // 
            // ValueElementRemarks
            // 
            this.ValueElementRemarks.DataField = "UIRemarks";
            this.ValueElementRemarks.Location = new System.Drawing.Point(3, 37);
            this.ValueElementRemarks.Name = "ValueElementRemarks";
            this.ValueElementRemarks.Size = new System.Drawing.Size(213, 15);
            this.ValueElementRemarks.TabIndex = 16;
            this.ValueElementRemarks.TabStop = false;
            this.ValueElementRemarks.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementRemarks.UoM = "a";
            // 
            // ValueElementPacked
            // 
            this.ValueElementPacked.DataField = "UIPacked";
            this.ValueElementPacked.Location = new System.Drawing.Point(116, 20);
            this.ValueElementPacked.Name = "ValueElementPacked";
            this.ValueElementPacked.Size = new System.Drawing.Size(100, 15);
            this.ValueElementPacked.TabIndex = 15;
            this.ValueElementPacked.TabStop = false;
            this.ValueElementPacked.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueElementPacked.UoM = "a";
            // 
            // ValueElementDocDueDate
            // 
            this.ValueElementDocDueDate.DataField = "UIDueDate";
            this.ValueElementDocDueDate.Location = new System.Drawing.Point(3, 20);
            this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
            this.ValueElementDocDueDate.Size = new System.Drawing.Size(112, 15);
            this.ValueElementDocDueDate.TabIndex = 14;
            this.ValueElementDocDueDate.TabStop = false;
            this.ValueElementDocDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementDocDueDate.UoM = "a";
            // 
            // ValueElementCustomer
            // 
            this.ValueElementCustomer.DataField = "UICustomer";
            this.ValueElementCustomer.Location = new System.Drawing.Point(81, 3);
            this.ValueElementCustomer.Name = "ValueElementCustomer";
            this.ValueElementCustomer.Size = new System.Drawing.Size(135, 15);
            this.ValueElementCustomer.TabIndex = 13;
            this.ValueElementCustomer.TabStop = false;
            this.ValueElementCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ValueElementCustomer.UoM = "a";
            // 
            // ValueElementDocNumber
            // 
            this.ValueElementDocNumber.DataField = "UIDocNum";
            this.ValueElementDocNumber.Location = new System.Drawing.Point(3, 3);
            this.ValueElementDocNumber.Name = "ValueElementDocNumber";
            this.ValueElementDocNumber.Size = new System.Drawing.Size(77, 15);
            this.ValueElementDocNumber.TabIndex = 12;
            this.ValueElementDocNumber.TabStop = false;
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
            this.ButtonReload.TabIndex = 5;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // DataRepeater
            // 
            this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.DataRepeater.FocusedIndex = -1;
            this.DataRepeater.ForeColor = System.Drawing.Color.Black;
            this.DataRepeater.Location = new System.Drawing.Point(2, 27);
            this.DataRepeater.Name = "DataRepeater";
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.DataRepeater.Size = new System.Drawing.Size(220, 210);
            this.DataRepeater.TabIndex = 10;
            this.DataRepeater.TabStop = false;
            this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextDeliveryDocNum
            // 
            this.TextDeliveryDocNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextDeliveryDocNum.Caption = "Delivery";
            this.TextDeliveryDocNum.CFLButtonEnabled = false;
            this.TextDeliveryDocNum.ForeColor = System.Drawing.Color.Black;
            this.TextDeliveryDocNum.LabelWidthPercent = 30;
            this.TextDeliveryDocNum.Location = new System.Drawing.Point(3, 3);
            this.TextDeliveryDocNum.MaxLength = 32767;
            this.TextDeliveryDocNum.MultiLine = false;
            this.TextDeliveryDocNum.Name = "TextDeliveryDocNum";
            this.TextDeliveryDocNum.PasswordChar = '\0';
            this.TextDeliveryDocNum.ReadOnly = false;
            this.TextDeliveryDocNum.Size = new System.Drawing.Size(234, 21);
            this.TextDeliveryDocNum.TabIndex = 0;
            this.TextDeliveryDocNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.TextDeliveryDocNum.TranslateCaption = true;
            this.TextDeliveryDocNum.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDeliveryDocNum_TextBoxValidating);
            // 
            // ButtonDummy
            // 
            this.ButtonDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonDummy.IsAccessible = false;
            this.ButtonDummy.Location = new System.Drawing.Point(0, 0);
            this.ButtonDummy.Name = "ButtonDummy";
            this.ButtonDummy.Size = new System.Drawing.Size(0, 0);
            this.ButtonDummy.TabIndex = 13;
            this.ButtonDummy.TranslateText = true;
            this.ButtonDummy.GotFocus += new System.EventHandler(this.ButtonDummy_GotFocus);
            // 
            // PackingScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Packing";
            this.Controls.Add(this.ButtonDummy);
            this.Controls.Add(this.TextDeliveryDocNum);
            this.Controls.Add(this.ScrollBarDataRepeater);
            this.Controls.Add(this.PanelDataRepeater);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.DataRepeater);
            this.Name = "PackingScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PackingScreen_Paint);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextDeliveryDocNum, 0);
            this.Controls.SetChildIndex(this.ButtonDummy, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
