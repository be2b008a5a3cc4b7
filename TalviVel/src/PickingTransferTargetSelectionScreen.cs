/*
 * Screen that asks the user for the target warehouse or bin location of an inventory transfer. OK,
 * the Cancel option, validation of the location text box and its choose-from-list button are each
 * forwarded to the screen's event handler, which holds the logic. That handler talks back through
 * the clear, focus and set methods to change the text box.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using MelneTor.Screens;
using MelneTor.Events;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    public partial class PickingTransferTargetSelectionScreen : LMSScreenBase, IPickingTransferTargetSelectionScreen    
    {
        #region Properties

        public PickingTransferTargetSelectionEvents ScreenEvents
        {
            // The base class's handler is cast to this screen's event type, so a handler of any
            // other type makes every access here throw.
            get { return (PickingTransferTargetSelectionEvents)AppLogicEventHandler; }
        }

        #endregion Properties

        #region Constructor

        public PickingTransferTargetSelectionScreen()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods

        public override string OKCaption
        {
            get
            {
                return L.Post;
            }
        }

        /// <summary>
        /// Option ID returned by Options and matched in OnOptionClicked; the two must stay equal
        /// for Cancel to reach the handler.
        /// </summary>
        const int OPTION_CANCEL = 1;

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[]
                {
                    new OptionItem()
                    {
                        Caption = L.Cancel,
                        ID = OPTION_CANCEL
                    }
                };
            }
        }

        public override void OnOKClicked()
        {
            // The base behaviour runs first, then the choice is handed to the handler, which reads
            // the location itself.
            base.OnOKClicked();

            ScreenEvents.OnChooseLocation_Click();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // IDs other than OPTION_CANCEL are left to the base call above.
            switch(id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Click();
                    break;
            }
        }

        public void ClearWHBinLocation()
        {
            TextWHBinLocation.Text = string.Empty;
        }

        public void FocusOnWHBinLocation()
        {
            TextWHBinLocation.Focus();
        }
        public void SetWHBinLocation(string locationText)
        {
            TextWHBinLocation.Text = locationText;
        }

        #endregion Methods

        #region EventHandling

        private void TextWHBinLocation_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the current text is passed on; e.Cancel is not set here, so this handler never
            // stops focus from leaving the box.
            ScreenEvents.OnTextWHBinLocation_Validating(TextWHBinLocation.Text);
        }

        private void TextWHBinLocation_CFLClick(object sender, System.EventArgs e)
        {
            ScreenEvents.OnTextWHBinLocation_CFLClick();
        }

        void TextBoxDummy_GotFocus(object sender, System.EventArgs e)
        {
            TextWHBinLocation.Focus();
        }

        #endregion EventHandling

        private void PickingTransferTargetSelectionScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Paint is routed to the base screen's two-argument OnPaint so the base can draw its
            // own parts.
            OnPaint(sender,e);
        }
    }
}
