/*
 * A Windows Forms screen for receipts from production that extends a base quantities-and-batch
 * screen with a Rejected check box and a New batch button. Clicks on the button and changes to the
 * check box go to the logic layer through ScreenEvents. The logic layer can also set the rejected
 * flag by calling FillAndValidateRejected. InitializeComponent restyles and moves controls
 * inherited from the base, adds the two new controls and sets their stacking order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BXMobileClientFramework.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using BxServiceClientLib;
using VelmeDor;


namespace TalviVel.Screens
{
    /// <summary>
    /// Implements the logic layer's screen interface, so logic code can push the rejected flag into
    /// this screen.
    /// </summary>
    public class ReceiptFromProductionQuantitiesBatchScreen : QuantitiesBatchBaseScreen, MelneTor.Screens.IReceiptFromProductionQuantitiesBatchScreen
    {

        #region Data

        private System.ComponentModel.IContainer components;
        private BXMobileClientFrameworkWM6.Controls.BXLabelledCheckBox CheckBoxRejected;
        private BXMobileClientFrameworkWM6.Controls.BXButton ButtonNewBatch;


        #endregion //Data

        #region Events

        /// <summary>
        /// Typed view of the inherited AppLogicEventHandler, used by every handler in this class to
        /// reach the logic layer.
        /// </summary>
        public MelneTor.Events.ReceiptFromProductionQuantitiesBatchEvents ScreenEvents
        {
            get
            {

                // The cast throws InvalidCastException if the screen was given an event handler of
                // any other type.
                return (MelneTor.Events.ReceiptFromProductionQuantitiesBatchEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return base.OKCaption;
            }
            set
            {
                // Keeps myOKCaption in step with the base caption so the two never differ after a
                // set.
                base.OKCaption = myOKCaption = value;
            }
        }



        #endregion //Events

        #region Constructor

        public ReceiptFromProductionQuantitiesBatchScreen()
        {

            InitializeComponent();
            // Runs after InitializeComponent so the localized OK text is the one left in place.
            myOKCaption = VelmeDor.L.OK;
        }

        #endregion // Constructor

        #region Event Handlers


        /// <summary>
        /// The screen does not create a batch itself; it only reports the click.
        /// </summary>
        private void ButtonNewBatch_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonNewBatch_Click();
        }

        private void CheckBoxRejected_CheckStateChanged(object sender, EventArgs e)
        {
            // Only the resulting checked flag is passed on, not the full check state.
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(CheckBoxRejected.Checked);
            
        }

        #endregion // Event Handlers


        #region IReceiptFromProductionQuantitiesBatchScreen Memebers


        /// <summary>
        /// Setting Checked alone is not relied on to reach the logic layer, so the logic layer is
        /// notified directly even when the value is unchanged. If the value does change, the
        /// CheckStateChanged handler may report it a second time.
        /// </summary>
        public void FillAndValidateRejected(bool rejected)
        {
            CheckBoxRejected.Checked = rejected;
            ScreenEvents.OnCheckBoxRejected_CheckStateChanged(rejected);
        }

        #endregion // IReceiptFromProductionQuantitiesBatchScreen Memebers


        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Gives the inherited controls tab indexes 4 to 9, running from the check box through
        /// quantity, add, update and print to the total. It then calls SetChildIndex with 0 on each
        /// listed control in turn, so the last one moved, ButtonNewBatch, ends up in front.
        /// </summary>
        private void InitializeComponent()
        {
            CheckBoxRejected = new BXMobileClientFrameworkWM6.Controls.BXLabelledCheckBox();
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
            this.DataRepeater.Location = new System.Drawing.Point(2, 139);
            this.DataRepeater.Size = new System.Drawing.Size(220, 99);
            // 
            // PanelDataRepeater
            // 
            this.PanelDataRepeater.Location = new System.Drawing.Point(3, 140);
            // 
            // ScrollBarDataRepeater
            // 
            this.ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 139);
            this.ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 99);
            // 
            // TextItem
            // 
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // TextQuantity
            // 
            this.TextQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextQuantity.Location = new System.Drawing.Point(2, 116);
            this.TextQuantity.TabIndex = 5;
            // 

            // ButtonUpdate
            // 
            this.ButtonUpdate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonUpdate.Location = new System.Drawing.Point(197, 116);
            this.ButtonUpdate.TabIndex = 7;
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonPrint.TabIndex = 8;
            // 
            // TextTotalQuantity
            // 
            this.TextTotalQuantity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.TextTotalQuantity.TabIndex = 9;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ButtonAdd.Location = new System.Drawing.Point(157, 116);
            this.ButtonAdd.TabIndex = 6;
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
            this.ValueElementBinLocation.Size = new System.Drawing.Size(132, 15);
            // 
            // ValueElementRejected
            // 
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.ValueElementRejected.Location = new System.Drawing.Point(136, 3);
            this.ValueElementRejected.Size = new System.Drawing.Size(80, 15);
            // 
            // TextUoM
            // 
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);

            //
            // CheckBoxRejected
            //
            this.CheckBoxRejected.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxRejected.Location = new System.Drawing.Point(73, 95);
            this.CheckBoxRejected.Name = "CheckBoxRejected";
            this.CheckBoxRejected.Text = "Rejected";
            this.CheckBoxRejected.TabIndex = 4;
            CheckBoxRejected.CheckStateChanged += new System.EventHandler(CheckBoxRejected_CheckStateChanged);

            // 
            // ButtonNewBatch
            // 
            


            this.ButtonNewBatch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(29)))), ((int)(((byte)(75)))));
            this.ButtonNewBatch.ForeColor = System.Drawing.Color.White;
            this.ButtonNewBatch.IsAccessible = false;
            this.ButtonNewBatch.Location = new System.Drawing.Point(198, 49);
            this.ButtonNewBatch.Name = "ButtonNewBatch";
            this.ButtonNewBatch.Size = new System.Drawing.Size(39, 21);
            this.ButtonNewBatch.TabIndex = 19;
            this.ButtonNewBatch.TabStop = false;
            this.ButtonNewBatch.Text = "New";
            this.ButtonNewBatch.TranslateText = true;
            this.ButtonNewBatch.Click += new System.EventHandler(this.ButtonNewBatch_Click);
            // 
            // ReceiptFromProductionQuantitiesBatchScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "ReceiptFromProductionShort";
            this.Controls.Add(this.ButtonNewBatch);
            this.Controls.Add(this.CheckBoxRejected);
            this.IsFocusingEnabled = false;
            this.Name = "ReceiptFromProductionQuantitiesBatchScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReceiptFromProductionQuantitiesBatchScreen_Paint);
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.Controls.SetChildIndex(this.TextBinLocation, 0);
            this.Controls.SetChildIndex(this.DataRepeater, 0);
            this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
            this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
            this.Controls.SetChildIndex(this.TextItem, 0);
            this.Controls.SetChildIndex(this.CheckBoxRejected, 0);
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
        #endregion Component Designer generated code

        /// <summary>
        /// Without this handler the base screen's sender-taking OnPaint would not run for this
        /// screen's Paint event.
        /// </summary>
        private void ReceiptFromProductionQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            // Hands the screen's Paint event to the OnPaint overload that takes the sender.
            OnPaint(sender, e);
        }

    }
}
