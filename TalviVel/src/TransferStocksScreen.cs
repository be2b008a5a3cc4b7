/*
 * Shows the stock transfer screen, built on the stock query screen, with Reload and Post buttons
 * added under the data repeater. The inherited print button and unit box are hidden. The OK
 * command caption always reads the localized transfer text. User actions go to the screen's events
 * object: OK transfers a line, option 1 goes back, Reload and Post raise their events, and each
 * focus change in the repeater passes the focused row. Focusing starts off in InitializeComponent
 * and is turned on by the first paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BXMobileLMSData;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    /// <summary>
    /// A Transfer Stock screen class which enables to transfer stock between warehouses and bin locations, 
    /// by enabling the user to transfer stock per scanned bin, per item or for all filtered items, 
    /// and with the ability to perform the transaction via the reload and post buttons.
    /// </summary>
    public class TransferStocksScreen : QueryStocksScreen, ITransferStocksScreen
    {
        #region DESIGNER

        private IContainer components;
        private BXButton ButtonReload;
        private BXButton ButtonPost;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shrinks nothing inherited but moves the repeater up to y=72 with height 166, freeing
        /// y=240 for the new buttons; Post starts hidden until ShowPostButton is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonReload = new BXButton();
            this.ButtonPost = new BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new Point(3, 73);
            // 
            // ValueElementItemCode
            // 
            this.ValueElementItemCode.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.ValueElementBinLocation.TabIndex = 14;
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new Point(222, 72);
            this.ScrollBarDataRepeater.Size = new Size(15, 166);
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // TextItem
            // 
            this.TextItem.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.DataRepeater.Location = new Point(2, 72);
            this.DataRepeater.Size = new Size(220, 166);
            this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.ButtonPrint.Visible = false;
            // 
            // ButtonSerialBatchDetails
            // 
            this.ButtonSerialBatchDetails.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.ButtonSerialBatchDetails.TabIndex = 100;
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.TextUoM.Visible = false;
            // 
            // ButtonReload
            // 
            this.ButtonReload.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonReload.ForeColor = Color.White;
            this.ButtonReload.IsAccessible = false;
            this.ButtonReload.Location = new Point(2, 240);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new Size(70, 25);
            this.ButtonReload.TabIndex = 4;
            this.ButtonReload.TabStop = false;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.TranslateText = true;
            this.ButtonReload.Click += new EventHandler(this.ButtonReload_Click);
            // 
            // ButtonPost
            // 
            this.ButtonPost.BackColor = Color.FromArgb(35, 29, 75);
            this.ButtonPost.ForeColor = Color.White;
            this.ButtonPost.IsAccessible = false;
            this.ButtonPost.Location = new Point(80, 240);
            this.ButtonPost.Name = "ButtonPost";
            this.ButtonPost.Size = new Size(70, 25);
            this.ButtonPost.TabIndex = 101;
            this.ButtonPost.TabStop = false;
            this.ButtonPost.Text = "Post";
            this.ButtonPost.TranslateText = true;
            this.ButtonPost.Visible = false;
            this.ButtonPost.Click += new EventHandler(this.ButtonPost_Click);
            // 
            // TransferStocksScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Caption = "StockTransfer";
            this.Controls.Add(this.ButtonPost);
            this.Controls.Add(this.ButtonReload);
            this.IsFocusingEnabled = false;
            this.Name = "TransferStocksScreen";
            this.Paint += new PaintEventHandler(this.TransferStocksScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.ButtonReload, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonSerialBatchDetails, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextWHBinLocation, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ButtonPost, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region SCREEN EVENT HANDLING

        /// <summary>
        /// Gets the screen's events handler.
        /// </summary>
        public TransferStocksEvents ScreenEvents
        {
            // Casting fails with InvalidCastException if AppLogicEventHandler is of another type.
            get { return (TransferStocksEvents)AppLogicEventHandler; }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the caption of the OK command.
        /// </summary>
        public override string OKCaption
        {
            // The getter ignores any value stored through the setter and always returns the
            // localized transfer text.
            get { return VelmeDor.L.Transfer; }
            set { base.OKCaption = value; }
        }

        #endregion

        #region CONSTRUCTION

        /// <summary>
        /// Transfer Stocks Screen C'tor.
        /// </summary>
        public TransferStocksScreen()
        {
            InitializeComponent();
            // Detaches the inherited print handler; the button is also hidden, so it raises
            // nothing.
            ButtonPrint.Click -= ButtonPrint_Click;
        }

        #endregion
        
        #region EVENT HANDLERS

        /// <summary>
        /// Methods for ScreenCommand button's events.
        /// </summary>    
        /// <param name="id">Option Id</param>
        public override void OnOptionClicked(int id)
        {
            // Only id 1 is handled; every other option id is ignored.
            switch (id)
            {
                case 1: // Back
                    ScreenEvents.OnBack_Pressed();
                    return;
            }
        }

        /// <summary>
        /// OK Command button's event.
        /// </summary>
        public override void OnOKClicked()
        {
            ScreenEvents.OnTransferLine_Pressed();
        }

        /// <summary>
        /// Hide Post Button. 
        /// </summary>
        public void HidePostButton()
        {
            ButtonPost.Hide();
        }

        /// <summary>
       /// Show Post Button.
       /// </summary>
        public void ShowPostButton()
        {
            ButtonPost.Show();
        }

        /// <summary>
        /// Event handler for selecting, navigating or loading an item in the DataRepeater element.
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused item must be a BinLocationStock or null; another type throws
            // InvalidCastException.
            ScreenEvents.OnFocused_Changed((BinLocationStock)DataRepeater.FocusedItem);
        }

        /// <summary>
        /// Reload button's event handler
        /// </summary>       
        private void ButtonReload_Click(object sender, EventArgs e)
        {
            // Passes true on each user reload.
            ScreenEvents.OnReload_Pressed(true);
        }

        /// <summary>
        /// Post button's event handler
        /// </summary>        
        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPost_Pressed();
        }

        /// <summary>
        /// Paint event handler.
        /// </summary>        
        private void TransferStocksScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Focusing is enabled here, so it stays off until the screen has painted once; it is
            // set before OnPaint runs.
            IsFocusingEnabled = true;
            OnPaint(sender, e);
        } 
        #endregion
    }
}
