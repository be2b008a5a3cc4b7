/*
 * A credit-note quantities screen that builds on the shared quantities base screen and adds a
 * read-only "original bin" field. The constructor creates that field and restyles the inherited
 * controls. SetLocationOriginal then fills the field's caption and text. The screen expects its
 * event handler to be a CreditNoteQuantitiesNormalEvents.
 */
using BXMobileClientFramework;
using BXMobileClientFrameworkWM6.Controls;
using System.Windows.Forms;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using System.Drawing;

namespace TalviVel.Screens
{
    public class CreditNoteQuantitiesNormalScreen : QuantitiesNormalBaseScreen, ICreditNoteQuantitiesNormalScreen
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Read-only field showing where the credited goods came from.
        /// </summary>
        protected BXLabelledStaticTextBox TextBinLocationOriginal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex call moves a control to index 0. A later call pushes earlier ones
        /// back, so TextUoM, set last, ends up front-most. Layout stays suspended until every
        /// change is made.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBinLocationOriginal = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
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
            // ValueElementBinLocation
            //
            this.ValueElementBinLocation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            //
            // ValueElementRejected
            //
            this.ValueElementRejected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            //
            // TextItem
            //
            this.TextItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            //
            // TextUoM
            //
            this.TextUoM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            //
            // TextBinLocationOriginal
            //
            this.TextBinLocationOriginal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.TextBinLocationOriginal.Caption = "OriginalBin";
            this.TextBinLocationOriginal.CFLButtonEnabled = false;
            this.TextBinLocationOriginal.ForeColor = System.Drawing.Color.Black;
            this.TextBinLocationOriginal.LabelWidthPercent = 30;
            this.TextBinLocationOriginal.Location = new System.Drawing.Point(3, 26);
            this.TextBinLocationOriginal.Name = "TextBinLocationOriginal";
            this.TextBinLocationOriginal.Size = new System.Drawing.Size(234, 21);
            this.TextBinLocationOriginal.TabIndex = 15;
            this.TextBinLocationOriginal.TabStop = false;
            this.TextBinLocationOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TextBinLocationOriginal.TranslateCaption = true;
            //
            // CreditNoteQuantitiesNormalScreen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "CreditNote";
            this.Controls.Add(this.TextBinLocationOriginal);
            this.Name = "CreditNoteQuantitiesNormalScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CreditNoteQuantitiesNormalScreen_Paint);
            this.Controls.SetChildIndex(this.TextBinLocationOriginal, 0);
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
            this.Controls.SetChildIndex(this.TextUoM, 0);
            this.PanelDataRepeater.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Properties implementation (ICreditNoteQuantitiesNormalScreen)

        public CreditNoteQuantitiesNormalEvents ScreenEvents
        {
            // The cast throws if AppLogicEventHandler is some other event type, so this screen
            // must be paired with CreditNoteQuantitiesNormalEvents.
            get { return (CreditNoteQuantitiesNormalEvents)AppLogicEventHandler; }
        }

        #endregion

        public CreditNoteQuantitiesNormalScreen()
        {
            // TextBinLocationOriginal is created here, so SetLocationOriginal fails if called
            // before construction.
            this.InitializeComponent();
        }

        #region ICreditNoteQuantitiesNormalScreen implementation

        public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
        {
            // The caption is translated here and set without a second translation, because
            // TranslateCaption is on and would otherwise translate the already translated text.
            // The key depends on whether the code is a warehouse or a bin.
            TextBinLocationOriginal.SetCaptionWithoutTranslate(AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
            // The code is shown exactly as given, with no translation.
            TextBinLocationOriginal.Text = locationCode;
        }

        #endregion

        private void CreditNoteQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards Paint to the base OnPaint(sender, e) overload.
            this.OnPaint(sender, e);
        }
    }
}
