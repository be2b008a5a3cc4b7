/*
 * Shows a stock query screen, built on QueryStocksScreen, prefilled with a location, item and
 * batch from the caller. The constructor fills the filter fields and sets the mode flags.
 * ValidateData then runs each field through the screen's validating events and reloads, so it
 * belongs after construction. The designer layout sets fonts and positions and starts the filter
 * fields disabled.
 */
using System;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6;

using MelneTor.Events;
using MelneTor.Screens;
using MelneTor;
using VelmeDor;

namespace TalviVel.Screens
{
    public class StockInfoScreen : QueryStocksScreen
    {
        #region Constructor
        public StockInfoScreen(string warehouse, string binLocation, string itemCode, string batch,
         bool selectionEnabled, bool batchSelectionEnabled)
            : base()
        {
            InitializeComponent();
            // Bin location wins; the warehouse is shown only when binLocation is null or empty,
            // e.g. binLocation "" and warehouse "W1" give "W1".
            this.TextWHBinLocation.Text = String.IsNullOrEmpty(binLocation) ? warehouse : binLocation;
            this.TextItem.Text = itemCode;
            this.TextItem.CFLButtonEnabled = false;
            this.TextBatch.Text = batch;

            IsStockInfo = true;
            IsLocationSelectionEnabled = selectionEnabled;
            IsBatchSelectionEnabled = batchSelectionEnabled;

            if (IsLocationSelectionEnabled)
            {
                // The OK caption becomes the localized Select text only in location-selection
                // mode; otherwise the base caption stays.
                myOKCaption = VelmeDor.L.Select;
            }

        }
        #endregion

        #region Screen Overrides

        public void ValidateData()
        {
            // Validation runs in the order location, item, batch, matching the order the fields
            // were filled.
            ScreenEvents.OnTextWHBinLocation_Validating(this.TextWHBinLocation.Text);
            ScreenEvents.OnTextItem_Validating(this.TextItem.Text, false);
            ScreenEvents.OnTextSerialBatch_Validating(this.TextBatch.Text);

            //The filters are disabled - should not allow changing them.
            this.TextWHBinLocation.Enabled = String.IsNullOrEmpty(this.TextWHBinLocation.Text);
            // A field stays editable only when empty, so caller-supplied values stay locked after
            // the validating events run.
            this.TextItem.Enabled = String.IsNullOrEmpty(this.TextItem.Text);
            // Reload comes last so the query uses the validated filters.
            ScreenEvents.OnReload_Pressed(false);
        }

        #endregion Screen Overrides

        #region EventHandlers
        private void StockInfoScreen_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(sender, e);
        }

        #endregion EventHandlers

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps disposal from
            // throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Screen Components
        private System.ComponentModel.IContainer components;        // Required designer variable.

        private void InitializeComponent()
        {
            this.PanelDataRepeater.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 73);
            // 
            // ValueElementItemCode
            // 
            this.ValueElementItemCode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementQuantity
            // 
            this.ValueElementQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ValueElementBinLocation
            // 
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 72);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 166);
            // 
            // TextWHBinLocation
            // 
            this.TextWHBinLocation.CFLButtonEnabled = false;
            this.TextWHBinLocation.Enabled = false;
            this.TextWHBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextItem
            // 
            this.TextItem.Enabled = false;
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextBatch
            // 
            this.TextBatch.Enabled = false;
            this.TextBatch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // DataRepeater
            // 
            this.DataRepeater.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.DataRepeater.Location = new System.Drawing.Point(2, 72);
            this.DataRepeater.Size = new System.Drawing.Size(220, 166);
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ButtonSerialBatchDetails
            // 
            this.ButtonSerialBatchDetails.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextUoM.Visible = false;
            // 
            // StockInfoScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.Caption = "StockInfo";
            this.IsFocusingEnabled = false;
            this.Name = "StockInfoScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.StockInfoScreen_Paint);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
