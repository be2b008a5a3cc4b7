/*
 * Backs a screen with three labelled text boxes for a POI number and a folio number range, and
 * hands every user action to a FolioNumberingEvents object. The constructor stores that object as
 * the screen's event handler and passes it the transaction parameters, so it must run before any
 * click or validation can reach ScreenEvents. Validation of each box forwards the box's current
 * text to the events object. The events object drives the screen back through the Set and Focus
 * methods. OK triggers the update action, and the single menu option triggers the back action.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
    public class FolioNumberingScreen : LMSScreenBase, IFolioNumberingScreen
	{
        #region --- Fields ---

        /// <summary>
        /// ID of the only option item, captioned Cancel; OnOptionClicked matches on this value, so
        /// both must change together.
        /// </summary>
        private const int OPTION_DETAILS = 2;

        #endregion

        #region --- Constructors ---

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public FolioNumberingScreen(FolioNumberingEvents appLoginEventHandler, MobileTransactionParameters transactionParameters)
		{
			InitializeComponent();

		    // ScreenEvents casts this field, so it has to hold a FolioNumberingEvents before any
		    // event handler runs.
		    AppLogicEventHandler = appLoginEventHandler;
            // The transaction parameters go to the events object; the screen keeps no copy of
            // them.
            appLoginEventHandler.SetMobileTransactionParameters(transactionParameters);
		}

        #endregion

        #region --- Overrides ---

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region VS Designer generated code

        /// <summary>
        /// Builds the three text boxes, stacked at y = 3, 26 and 49, each 21 pixels high, and wires
        /// their validating events.
        /// </summary>
        private void InitializeComponent()
        {
            this.POINumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.FolioNumberFrom = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.FolioNumberTo = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            this.SuspendLayout();
            // 
            // POINumber
            // 
            this.POINumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.POINumber.Caption = "POIShort";
            this.POINumber.CFLButtonEnabled = false;
            this.POINumber.ForeColor = System.Drawing.Color.Black;
            this.POINumber.LabelWidthPercent = 35;
            this.POINumber.Location = new System.Drawing.Point(3, 3);
            this.POINumber.MaxLength = 32767;
            this.POINumber.MultiLine = false;
            this.POINumber.Name = "POINumber";
            this.POINumber.PasswordChar = '\0';
            this.POINumber.ReadOnly = false;
            this.POINumber.Size = new System.Drawing.Size(234, 21);
            this.POINumber.TabIndex = 1;
            this.POINumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.POINumber.TranslateCaption = true;
            this.POINumber.TextBoxValidating += new CancelEventHandler(POINumber_TextBoxValidating);
            this.SuspendLayout();
           // 
            // FolioNumberFrom
            // 
            this.FolioNumberFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.FolioNumberFrom.Caption = "FolioNumberFrom";
            this.FolioNumberFrom.CFLButtonEnabled = false;
            this.FolioNumberFrom.ForeColor = System.Drawing.Color.Black;
            this.FolioNumberFrom.LabelWidthPercent = 35;
            this.FolioNumberFrom.Location = new System.Drawing.Point(3, 26);
            this.FolioNumberFrom.MaxLength = 32767;
            this.FolioNumberFrom.MultiLine = false;
            this.FolioNumberFrom.Name = "FolioNumberFrom";
            this.FolioNumberFrom.PasswordChar = '\0';
            this.FolioNumberFrom.ReadOnly = false;
            this.FolioNumberFrom.Size = new System.Drawing.Size(234, 21);
            this.FolioNumberFrom.TabIndex = 2;
            this.FolioNumberFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FolioNumberFrom.TranslateCaption = true;
            this.FolioNumberFrom.TextBoxValidating += new CancelEventHandler(FolioNumberFrom_TextBoxValidating);
            this.SuspendLayout();
            // 
            // FolioNumberTo
            // 
            this.FolioNumberTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.FolioNumberTo.Caption = "FolioNumberTo";
            this.FolioNumberTo.CFLButtonEnabled = false;
            this.FolioNumberTo.ForeColor = System.Drawing.Color.Black;
            this.FolioNumberTo.LabelWidthPercent = 35;
            this.FolioNumberTo.Location = new System.Drawing.Point(3, 49);
            this.FolioNumberTo.MaxLength = 32767;
            this.FolioNumberTo.MultiLine = false;
            this.FolioNumberTo.Name = "FolioNumberTo";
            this.FolioNumberTo.PasswordChar = '\0';
            this.FolioNumberTo.ReadOnly = false;
            this.FolioNumberTo.Size = new System.Drawing.Size(234, 21);
            this.FolioNumberTo.TabIndex = 3;
            this.FolioNumberTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FolioNumberTo.TranslateCaption = true;
            this.FolioNumberTo.TextBoxValidating += new CancelEventHandler(FolioNumberTo_TextBoxValidating);
            // 
            // FolioNumberingScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Folio";
            this.Controls.Add(this.POINumber);
            this.Controls.Add(this.FolioNumberFrom);
            this.Controls.Add(this.FolioNumberTo);
            this.IsLoginScreen = true;
            this.Name = "FolioNumberingScreen";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FolioNumberingScreen_Paint);
            this.Controls.SetChildIndex(this.POINumber, 0);
            this.Controls.SetChildIndex(this.FolioNumberFrom, 0);
            this.Controls.SetChildIndex(this.FolioNumberTo, 0);
            this.ResumeLayout(false);
            this.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        #region --- Properties ---

        /// <summary>
        /// Gets the screen events.
        /// </summary>
        /// <value>The screen events.</value>
        public FolioNumberingEvents ScreenEvents
        {
            // Throws InvalidCastException if the handler is not a FolioNumberingEvents; the
            // constructor's assignment rules that out for this screen.
            get { return (FolioNumberingEvents)(AppLogicEventHandler); }
        }

        /// <summary>
        /// Gets or sets the ok caption.
        /// </summary>
        /// <value>The ok caption.</value>
        public override string OKCaption
        {
            // The getter ignores anything stored through the setter, so the OK caption always
            // reads as the Update text.
            get { return L.Update; }
            set { base.OKCaption = value; }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <value>The options.</value>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new one-item array is built on every read.
                return new OptionItem[]
                           {
                               new OptionItem { Caption = L.Cancel, ID = OPTION_DETAILS }
                           };
            }
        }

        /// <summary>
        /// Gets a value indicating whether ok is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if [ok enabled]; otherwise, <c>false</c>.
        /// </value>
        public override bool OKEnabled
        {
            get { return true; }
        }

        #endregion

        #region --- Methods ---

        public override void OnOKClicked()
        {
            ScreenEvents.OnUpdate_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            // The base handler runs before this screen's own option handling.
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_DETAILS:

                    // The option captioned Cancel leads to the back action.
                    ScreenEvents.OnBack_Pressed();

                    break;
            }
        }

        /// <summary>
        /// Set and Focus methods only touch the controls, so validation or update logic lives in
        /// the events object that calls them.
        /// </summary>
        public void SetPOI(string value)
        {
            this.POINumber.Text = value;
        }

        public void SetFolioNumberFrom(string value)
        {
            this.FolioNumberFrom.Text = value;
        }

        public void SetFolioNumberTo(string value)
        {
            this.FolioNumberTo.Text = value;
        }

        public void FocusOnPOI()
        {
            this.POINumber.Focus();
        }

        public void FocusOnFolioNumberFrom()
        {
            this.FolioNumberFrom.Focus();
        }

        public void FocusOnFolioNumberTo()
        {
            this.FolioNumberTo.Focus();
        }

        void POINumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Only the text is passed on and e.Cancel is never set, so these handlers never stop
            // focus from leaving a box.
            ScreenEvents.POINumber_TextBoxValidating(this.POINumber.Text);
        }

        void FolioNumberFrom_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.FolioNumberFrom_TextBoxValidating(this.FolioNumberFrom.Text);
        }

        void FolioNumberTo_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.FolioNumberTo_TextBoxValidating(this.FolioNumberTo.Text);
        }

        private void FolioNumberingScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards painting to the two-argument OnPaint with the same sender and arguments.
            OnPaint(sender, e);
        }


        #endregion

        private IContainer components;
        private BXLabelledTextBox POINumber;
        private BXLabelledTextBox FolioNumberFrom;
        private BXLabelledTextBox FolioNumberTo;
    }
}
