/*
 * Builds the batch quantity screen on top of QuantitiesBatchBaseScreen by adding a New batch
 * button and setting fonts on the inherited controls. The constructor runs the layout first, then
 * sets the OK caption and, for returns, renames the screen and hides the button. Button clicks go
 * to the attached event handler through ScreenEvents, and caption changes are passed on to the
 * base class.
 */
using System;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6.Controls;

using AppLogicBaseCustomization;

using MelneTor.Events;
using MelneTor.Screens;
using System.Drawing;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Batch quantity entry for goods receipt, also reused for goods return through the constructor
    /// flag.
    /// </summary>
    public class GoodsReceiptPOQuantitiesBatchScreen : QuantitiesBatchBaseScreen, IGoodsReceiptPOQuantitiesBatchScreen
    {
        #region Constructor

        public GoodsReceiptPOQuantitiesBatchScreen(bool isGoodsReturn)
            : base()
        {
            // Layout must run before the return branch, because ButtonNewBatch is created there
            // and touching it earlier would throw a NullReferenceException.
            InitializeComponent();
            // Only the field is assigned here, not the OKCaption setter, so base.OKCaption is not
            // updated by this line.
            myOKCaption = VelmeDor.L.OK;

            if(isGoodsReturn)
            {
                // The name changes for returns so the screen is told apart from the receipt
                // variant.
                this.Name = "GoodsReturnQuantitiesBatchScreen";
                // A new batch can only be created on receipt, so the button is hidden for returns.
                ButtonNewBatch.Visible = false;
            }
        }

        #endregion Constructor

        #region ScreenEvents Property

        public GoodsReceiptPOQuantitiesBatchEvents ScreenEvents
        {
            get
            {
                // The cast assumes the attached handler is a GoodsReceiptPOQuantitiesBatchEvents;
                // any other type throws InvalidCastException on first access.
                return (GoodsReceiptPOQuantitiesBatchEvents)AppLogicEventHandler;
            }
        }

        #endregion
      
        #region Caption
        /// <summary>
        /// The getter returns the local copy, not the base value, so it only matches the display
        /// once the setter has run.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return myOKCaption;
            }
            set
            {
                // The local copy and the base caption are set together so the getter returns what
                // the base displays.
                base.OKCaption = myOKCaption = value;
            }
        }

        #endregion

        #region IGoodsReceiptPOQuantitiesBatchScreen Members

        public void SetCaption(string caption)
        {
            this.Caption = caption;
        }

        #endregion

        #region GoodsReceiptPOQuantitiesBatchScreen Event Handlers
        private void ButtonNewBatch_Click(object sender, EventArgs e)
        {
            // The screen only forwards the click; creating the batch is left to the event logic.
            ScreenEvents.OnButtonNewBatch_Click();
        }
        private void GoodsReceiptPOQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            // Painting is handed to the base screen's two-argument OnPaint.
            base.OnPaint(sender, e);
        }

        #endregion GoodsReceiptPOQuantitiesBatchScreen Event Handlers
      
     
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
            // Base disposal runs on both paths, so controls owned by the base screen are released
            // even when disposing is false.
            base.Dispose(disposing);
        }
        #region Screen Components


        private System.ComponentModel.IContainer components = null;        // Required designer variable.
        private BXButton ButtonNewBatch;

        /// <summary>
        /// Each SetChildIndex(…, 0) moves a control to the front in turn, so ButtonNewBatch, set
        /// last, ends up frontmost. Suspend and Resume make the layout apply in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonNewBatch = new BXMobileClientFrameworkWM6.Controls.BXButton();
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBinLocation
            // 
            this.TextBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextBatch
            // 
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextBatch.LabelWidthPercent = 36;
            this.TextBatch.Size = new System.Drawing.Size(195, 21);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonNewBatch
            // 
            this.ButtonNewBatch.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            this.ButtonNewBatch.ForeColor = System.Drawing.Color.White;
            this.ButtonNewBatch.IsAccessible = false;
            this.ButtonNewBatch.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewBatch.Name = "ButtonNewBatch";
            this.ButtonNewBatch.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewBatch.TabIndex = 17;
            this.ButtonNewBatch.TabStop = false;
            this.ButtonNewBatch.Text = "New";
            this.ButtonNewBatch.TranslateText = true;
            this.ButtonNewBatch.Click += new System.EventHandler(this.ButtonNewBatch_Click);
            // 
            // GoodsReceiptPOQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.Caption = "GoodsReceiptPOShort";
            this.Controls.Add(this.ButtonNewBatch);
            this.Name = "GoodsReceiptPOQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GoodsReceiptPOQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.TextQuantity, 0);
            this.Controls.SetChildIndex(this.ButtonAdd, 0);
            this.Controls.SetChildIndex(this.ButtonUpdate, 0);
            this.Controls.SetChildIndex(this.ButtonPrint, 0);
            this.Controls.SetChildIndex(this.TextTotalQuantity, 0);
            this.Controls.SetChildIndex(this.TextBatch, 0);
            this.Controls.SetChildIndex(this.ButtonNewBatch, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

   }
}
