/*
 * A stock-counting screen that shows a document number and remarks and takes a warehouse or bin
 * location. OK, the Back option, the location's choose-from-list button and its validation all go
 * to InventoryCountingLocationEvents. That events object drives the screen back through the
 * interface methods that set, clear, read and focus the fields. A zero-size ButtonDummy comes
 * after the location box in tab order and sends focus straight back, so tabbing never leaves the
 * location field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeDor;
using MelneTor.Events;
using MelneTor.Screens;


namespace TalviVel.Screens
{
    public partial class InventoryCountingLocationScreen : LMSScreenBase, IInventoryCountingLocationScreen
    {
        #region Fields

        /// <summary>
        /// Must equal the ID given in Options, or OnOptionClicked will not recognise the Back item.
        /// </summary>
        const int OPTION_BACK = 1;
        #endregion

        #region Properties

        public InventoryCountingLocationEvents ScreenEvents
        {
            get
            {
                return (InventoryCountingLocationEvents)AppLogicEventHandler;
            }
        }

        /// <summary>
        /// There is no setter, so the caption is always L.Count.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return L.Count;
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

        #endregion

        #region Constructors

        public InventoryCountingLocationScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public override void OnOptionClicked(int id)
        {
            // The base handling runs before the screen's own dispatch.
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

        #region Event Handlers

        public override void OnOKClicked()
        {
            // The base OK handling runs first, then the count request goes to the events object.
            base.OnOKClicked();
            ScreenEvents.OnCount_Pressed();
        }

        private void TextWHBinLocation_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnWHBinLocation_CFL_Click();
        }

        private void TextWHBinLocation_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sends the current text with the flag false. e.Cancel is never set, so validation
            // here never stops focus from leaving the box.
            ScreenEvents.OnTextWHBinLocation_Validating(TextWHBinLocation.Text, false);
        }

        #endregion

        #region IInventoryCountingLocationScreen Implementation

        /// <summary>
        /// Empties the location box so a new location can be entered.
        /// </summary>
        public void ClearWHBinLocation()
        {
            TextWHBinLocation.Text = string.Empty;
        }

        public void FocusOnWHBinLocation()
        {
            TextWHBinLocation.Focus();
        }

        public string GetWHBinLocationText()
        {
            return TextWHBinLocation.Text;
        }

        public void SetDocumentNumber(string docNum)
        {
            TextDocumentNumber.Text = docNum;
        }

        public void SetRemarks(string remarks)
        {
            TextRemarks.Text = remarks;
        }

        public void SetWHBinLocation(string location)
        {
            TextWHBinLocation.Text = location;
        }
        #endregion

        /// <summary>
        /// The dummy button has zero size and TabIndex 3, just after the location box, so focus
        /// that lands on it goes back to the location field.
        /// </summary>
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            this.FocusOnWHBinLocation();
        }

        /// <summary>
        /// The paint event is passed on to the base screen's OnPaint.
        /// </summary>
        private void InventoryCountingLocationScreen_Paint(object sender, PaintEventArgs e)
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
