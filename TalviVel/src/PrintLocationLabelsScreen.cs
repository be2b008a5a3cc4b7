/*
 * A location-label printing screen. The user enters a bin code mask and a label count and picks a
 * printer through the choose-from-list button. Print sends the mask and the count text to
 * PrintLocationLabelsEvents, which fills the info text and the printer and can reset or focus
 * fields. When the panel is resized, its child controls are scaled in proportion to the panel's
 * last recorded size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    public partial class PrintLocationLabelsScreen : LMSScreenBase, IPrintLocationLabelsScreen
    {
        /// <summary>
        /// Must equal the ID in Options for OnOptionClicked to handle Back.
        /// </summary>
        const int OPTION_BACK = 1;

        #region Properties

        public PrintLocationLabelsEvents ScreenEvents
        {
            get
            {
                return (PrintLocationLabelsEvents)AppLogicEventHandler;
            }
        }

        public override IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                // A new list is built on every read.
                return new List<BXMobileClientFrameworkWM6.UI.OptionItem>
                {
                    new BXMobileClientFrameworkWM6.UI.OptionItem { Caption = L.Back, ID = OPTION_BACK }
                };
            }
        }

        public override string OKCaption
        {
            get
            {
                // There is no setter, so the OK button always reads L.Print.
                return L.Print;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Panel height at the last resize, used as the baseline for the next scale factor.
        /// </summary>
        int myPanelLocationLabelsHeight;
        /// <summary>
        /// Panel width at the last resize, used the same way for horizontal scaling.
        /// </summary>
        int myPanelLocationLabelsWidth;

        #endregion

        #region Constructors

        public PrintLocationLabelsScreen()
        {
            InitializeComponent();

            // The baseline is taken after InitializeComponent, when the designer size is in place.
            myPanelLocationLabelsHeight = PanelLocationLabels.Height;
            myPanelLocationLabelsWidth = PanelLocationLabels.Width;
            // The handler is attached after the baseline is recorded, so the first resize already
            // has a reference size.
            this.PanelLocationLabels.Resize += new EventHandler(PanelLocationLabels_Resize);

            // The label count starts at "1", the same value ResetCopies restores.
            TextLabels.Text = "1";
        }
        #endregion

        #region Methods

        private void PanelLocationLabels_Resize(object sender, EventArgs e)
        {
            // Guards against dividing by zero. If either baseline was zero, it stays zero, and no
            // resize ever scales the children.
            if (myPanelLocationLabelsHeight != 0 && myPanelLocationLabelsWidth != 0)
            {
                // For example, a width going from 234 to 468 gives a factor of 2.0, so a child at
                // Left 3 with Width 228 becomes Left 6 and Width 456.
                float myPanelWidthFactor = PanelLocationLabels.Width * 1.0f / myPanelLocationLabelsWidth;
                float myPanelHeightFactor = PanelLocationLabels.Height * 1.0f / myPanelLocationLabelsHeight;
                foreach (Control myItem in PanelLocationLabels.Controls)
                {
                    myItem.Left = (int)(myItem.Left * myPanelWidthFactor);
                    myItem.Top = (int)(myItem.Top * myPanelHeightFactor);
                    // The int casts truncate, so repeated resizes can add up small rounding losses
                    // in position and size.
                    myItem.Size = new Size((int)(myItem.Width * myPanelWidthFactor), (int)(myItem.Height * myPanelHeightFactor));
                }
                // The baseline is updated so the next resize scales from the current size, not the
                // designer size.
                myPanelLocationLabelsHeight = PanelLocationLabels.Height;
                myPanelLocationLabelsWidth = PanelLocationLabels.Width;
            }
        }

        public void FillPrinter(Printer printer)
        {
            // A null printer clears the field instead of showing a stale description.
            if (printer == null)
            {
                TextPrinter.Text = string.Empty;
            }
            else
            {
                TextPrinter.Text = printer.Description;
            }
        }

        #region Event Handlers

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // Both values are passed as raw text; the count is not parsed or checked here.
            ScreenEvents.OnPrint_Pressed(TextBinCodeMask.Text, TextLabels.Text);
        }

        public override void OnOptionClicked(int id)
        {
            // The base handling runs before Back is dispatched.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;

                default:
                    break;
            }
        }

        private void TextPrinter_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextPrinter_CFLClick();
        }

        /// <summary>
        /// e.Cancel is never set, so focus always leaves the mask box after the events object is
        /// told.
        /// </summary>
        private void TextBinCodeMask_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ScreenEvents.OnTextBinCodeMask_Validating(TextBinCodeMask.Text);
        }

        #endregion

        #region IPrintLocationLabelsScreen Implementation

        public void SetTextInfo(string infoText)
        {
            TextInfo.Text = infoText;
        }

        public void ClearBinCodeMask()
        {
            TextBinCodeMask.Text = string.Empty;
        }

        public void ResetCopies()
        {
            // Restores the default label count of "1".
            TextLabels.Text = "1";
        }

        public void FocusOnCopies()
        {
            TextLabels.Focus();
        }

        public string GetBinCodeMask()
        {
            return TextBinCodeMask.Text;
        }

        #endregion

        /// <summary>
        /// The paint event is passed on to the base screen's OnPaint.
        /// </summary>
        private void PrintLocationLabelsScreen_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(sender, e);
        }
        #endregion

        #region Disposer

        /// <summary>
        /// Disposes the designer's components container, when there is one, before the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #endregion
    }
}
