/*
 * A Windows Mobile form that lists sales orders in a data repeater and passes button, menu,
 * customer-field and list-focus actions to a CreateSOWithBatchEvents handler, which holds the
 * screen's logic. The handler drives the form back through FillDataRepeater, the show and hide
 * methods for Resume and Post, the customer-text methods and FocusDataRepeater. FillDataRepeater
 * writes display strings into the UI fields of each SalesOrder before binding. The hidden panel's
 * value elements show those fields by their DataField names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    public class CreateSOWithBatchScreen : LMSScreenBase, ICreateSOWithBatchScreen
    {
        private IContainer components;
		private BXLabelledSeparatorTextBox TextCustomer;
		private BXDataRepeater DataRepeater;
		private BXButton ButtonReload;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementHeadCode;
		private BXDataRepeaterValueElement ValueElementDeliveryDate;
		private BXDataRepeaterValueElement ValueElementCustomer;
		private VScrollBar ScrollBarDataRepeater;
		private BXDataRepeaterValueElement ValueElementLines;
        private BXButton ButtonResume;
        private BXButton ButtonPost;
		/// <summary>
		/// Menu ID returned by Options, which holds this single entry, and matched in
		/// OnOptionClicked.
		/// </summary>
		const int OPTION_BACK = 2;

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
			this.ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
			this.PanelDataRepeater = new System.Windows.Forms.Panel();
			this.ValueElementLines = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementDeliveryDate = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementCustomer = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ValueElementHeadCode = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
			this.ButtonReload = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
			this.TextCustomer = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
			this.ButtonResume = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.ButtonPost = new BXMobileClientFrameworkWM6.Controls.BXButton();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 28);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 209);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementLines);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDeliveryDate);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCustomer);
			this.PanelDataRepeater.Controls.Add(this.ValueElementHeadCode);
			this.PanelDataRepeater.Location = new System.Drawing.Point(3, 29);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new System.Drawing.Size(219, 38);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementLines
			// 
			this.ValueElementLines.DataField = "UILineCount";
			this.ValueElementLines.Location = new System.Drawing.Point(118, 20);
			this.ValueElementLines.Name = "ValueElementLines";
			this.ValueElementLines.Size = new System.Drawing.Size(98, 15);
			this.ValueElementLines.TabIndex = 15;
			this.ValueElementLines.TabStop = false;
			this.ValueElementLines.Text = "UILineCount";
			this.ValueElementLines.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ValueElementLines.UoM = "a";
			// 
			// ValueElementDeliveryDate
			// 
			this.ValueElementDeliveryDate.DataField = "UIDocDueDate";
			this.ValueElementDeliveryDate.Location = new System.Drawing.Point(3, 20);
			this.ValueElementDeliveryDate.Name = "ValueElementDeliveryDate";
			this.ValueElementDeliveryDate.Size = new System.Drawing.Size(114, 15);
			this.ValueElementDeliveryDate.TabIndex = 14;
			this.ValueElementDeliveryDate.TabStop = false;
			this.ValueElementDeliveryDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementDeliveryDate.UoM = "a";
			// 
			// ValueElementCustomer
			// 
			this.ValueElementCustomer.DataField = "UICardCode";
			this.ValueElementCustomer.Location = new System.Drawing.Point(81, 3);
			this.ValueElementCustomer.Name = "ValueElementCustomer";
			this.ValueElementCustomer.Size = new System.Drawing.Size(135, 15);
			this.ValueElementCustomer.TabIndex = 13;
			this.ValueElementCustomer.TabStop = false;
			this.ValueElementCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementCustomer.UoM = "a";
			// 
			// ValueElementHeadCode
			// 
			this.ValueElementHeadCode.DataField = "UIHeadCode";
			this.ValueElementHeadCode.Location = new System.Drawing.Point(3, 3);
			this.ValueElementHeadCode.Name = "ValueElementHeadCode";
			this.ValueElementHeadCode.Size = new System.Drawing.Size(77, 15);
			this.ValueElementHeadCode.TabIndex = 12;
			this.ValueElementHeadCode.TabStop = false;
			this.ValueElementHeadCode.Text = "DocNumber";
			this.ValueElementHeadCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ValueElementHeadCode.UoM = "a";
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonReload.ForeColor = System.Drawing.Color.White;
			this.ButtonReload.IsAccessible = false;
			this.ButtonReload.Location = new System.Drawing.Point(2, 240);
			this.ButtonReload.Name = "ButtonReload";
			this.ButtonReload.Size = new System.Drawing.Size(75, 25);
			this.ButtonReload.TabIndex = 1;
			this.ButtonReload.Text = "Reload";
			this.ButtonReload.TranslateText = true;
			this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = System.Drawing.Color.Black;
			this.DataRepeater.Location = new System.Drawing.Point(2, 28);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new System.Drawing.Size(220, 209);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new System.EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// TextCustomer
			// 
			this.TextCustomer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.TextCustomer.Caption = "Customer";
			this.TextCustomer.CFLButtonEnabled = true;
			this.TextCustomer.ForeColor = System.Drawing.Color.Black;
			this.TextCustomer.IsRemoveSeparator = true;
			this.TextCustomer.LabelWidthPercent = 30;
			this.TextCustomer.Location = new System.Drawing.Point(3, 3);
			this.TextCustomer.MaxLength = 32767;
			this.TextCustomer.MultiLine = false;
			this.TextCustomer.Name = "TextCustomer";
			this.TextCustomer.PasswordChar = '\0';
			this.TextCustomer.ReadOnly = false;
			this.TextCustomer.Separator = " * ";
			this.TextCustomer.Size = new System.Drawing.Size(234, 21);
			this.TextCustomer.TabIndex = 0;
			this.TextCustomer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.TextCustomer.TranslateCaption = true;
			this.TextCustomer.CFLClick += new System.EventHandler(this.TextCustomer_CFLClick);
			this.TextCustomer.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCustomer_TextBoxValidating);
			// 
			// ButtonResume
			// 
			this.ButtonResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonResume.ForeColor = System.Drawing.Color.White;
			this.ButtonResume.IsAccessible = false;
			this.ButtonResume.Location = new System.Drawing.Point(82, 240);
			this.ButtonResume.Name = "ButtonResume";
			this.ButtonResume.Size = new System.Drawing.Size(75, 25);
			this.ButtonResume.TabIndex = 2;
			this.ButtonResume.Text = "Resume";
			this.ButtonResume.TranslateText = true;
			this.ButtonResume.Visible = false;
			this.ButtonResume.Click += new System.EventHandler(this.ButtonResume_Click);
			// 
			// ButtonPost
			// 
			this.ButtonPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
			this.ButtonPost.ForeColor = System.Drawing.Color.White;
			this.ButtonPost.IsAccessible = false;
			this.ButtonPost.Location = new System.Drawing.Point(162, 240);
			this.ButtonPost.Name = "ButtonPost";
			this.ButtonPost.Size = new System.Drawing.Size(75, 25);
			this.ButtonPost.TabIndex = 3;
			this.ButtonPost.Text = "Post";
			this.ButtonPost.TranslateText = true;
			this.ButtonPost.Visible = false;
			this.ButtonPost.Click += new System.EventHandler(this.ButtonPost_Click);
			// 
			// CreateSOWithBatchScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "CreateBatchSalesOrderShort";
			this.Controls.Add(this.ButtonPost);
			this.Controls.Add(this.ButtonResume);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextCustomer);
			this.Name = "CreateSOWithBatchScreen";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateSOWithBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextCustomer, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonResume, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        /// <summary>
        /// A direct cast, so attaching a handler of any other type throws InvalidCastException on
        /// first use.
        /// </summary>
        public CreateSOWithBatchEvents ScreenEvents
        {
            get { return (CreateSOWithBatchEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.New;}
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[] {
                    new OptionItem() { Caption = L.Back, ID = OPTION_BACK }
               };
            }
        }

        #region ICreateSalesOrderWithBatchScreen Members
        public CreateSOWithBatchScreen()
        {
            InitializeComponent();
            // The hidden panel serves as the row template, so its value elements must keep
            // DataField names that match the UI properties set in FillDataRepeater.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;

        }

        /// <summary>
        /// Formats each order in place and then binds the list. A null or empty list hides Resume
        /// and Post. A non-empty list leaves their visibility unchanged.
        /// </summary>
        public void FillDataRepeater(List<SalesOrder> salesOrders)
        {
            if (salesOrders != null)
            {
                foreach (SalesOrder salesOrder in salesOrders)
                {
                    // For example, CardCode "C001" and CardName "Shop" give "C001 * Shop", which
                    // uses the same separator as the customer field.
                    salesOrder.UICardCode = salesOrder.CardCode + " * " + salesOrder.CardName;
                    // When the due date equals the Util.NULL_Date sentinel, the label ends after
                    // "Date: " with no value.
                    salesOrder.UIDocDueDate = L.Date + ": " + (salesOrder.DocDueDate != Util.NULL_Date ? BXMobileClientFrameworkWM6.Utilities.Utility.ToUIString(salesOrder.DocDueDate) : "");
                    salesOrder.UIHeadCode = L.LineNumShort + salesOrder.HeadCode;
                    // Shows only the open line count, not the total.
                    salesOrder.UILineCount = L.Lines + ": " + salesOrder.LineCountOpen;
                }
            }

            DataRepeater.DataSource = salesOrders;

            if (salesOrders == null || salesOrders.Count == 0)
            {
                HideResumeButton();
                HidePostButton();
            }
        }

        #endregion

        #region IScreenControl Members

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // The base handling runs before the handler reacts to the OK button, which is
            // captioned New.
            ScreenEvents.OnNew_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
                // Other IDs get only the base handling.
                default:
                    break;
            }
        }

        #endregion

        #region  ICreateSalesOrderScreen Members

        private void TextCustomer_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextCustomer_CFLClick();
        }


        private void TextCustomer_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Passes the current text to the handler and never sets e.Cancel, so validation never
            // holds focus in the field.
            ScreenEvents.OnTextCustomer_Validating(TextCustomer.Text);
        }
        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed();
        }

        private void ButtonResume_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnResume_Pressed();
        }
        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPost_Clicked();
        }

        #endregion

        #region ICreateBatchSalesOrderScreen Members


        public void FocusOnCustomer()
        {
            this.TextCustomer.Focus();
        }

        public void SetCustomerText(string customerText)
        {
            TextCustomer.Text = customerText;
        }

        public void ClearCustomer()
        {
            TextCustomer.Text = String.Empty;
        }

        public string GetCustomerText()
        {
            return TextCustomer.Text;
        }


        public void ShowResumeButton()
        {
            this.ButtonResume.Show();
        }

        public void HideResumeButton()
        {
            this.ButtonResume.Hide();
        }   
        
        public void ShowPostButton()
        {
            this.ButtonPost.Show();
        }

        public void HidePostButton()
        {
            this.ButtonPost.Hide();
        }
        #endregion

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((SalesOrder)DataRepeater.FocusedItem);
        }

        #region ICreateSOWithBatchScreen Members


        public void FocusDataRepeater(int index)
        {
            // Indexes at or beyond the bound count are ignored. For example, with 3 orders, index
            // 3 does nothing and index 2 focuses the last row.
            if(DataRepeater.DataSource != null && DataRepeater.DataSource.Count > index)
                DataRepeater.FocusedIndex = index;
        }

        #endregion

        private void CreateSOWithBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            // Sends the form's paint event to the inherited OnPaint overload.
            OnPaint(sender, e);
        }
    }
}
