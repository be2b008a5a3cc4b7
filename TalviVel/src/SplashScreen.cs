/*
 * Shows an image filling the screen with a company-name label over it, rescales that label for the
 * current display, and after three seconds reports completion through the screen's event handler.
 * The constructor shrinks the label on square displays, OnScreenActivate scales it for a 480x640
 * Windows CE device or a full-screen desktop and then starts the timer, and SetAdminInfo fills in
 * the label text. Choosing the Exit option closes the main form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;
using BxServiceCommon.Data;

namespace TalviVel.Screens
{
    public partial class SplashScreen : LMSScreenBase, ISplashScreen
    {
        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="SplashScreen"/> class.
        /// </summary>
        public SplashScreen()
        {
            this.InitializeComponent();
            Rectangle rct = Screen.PrimaryScreen.Bounds;
            // The height is compared with the width, so this branch runs only on a square display,
            // e.g. 240x240 turns the 144-pixel label into 110 pixels (144 / 1.3 = 110.7,
            // truncated).
            if (rct.Height == Screen.PrimaryScreen.Bounds.Width)
            {
                this.LabelCompanyName.Width = (int)(this.LabelCompanyName.Width / 1.3);
                this.LabelCompanyName.Location = new Point(this.LabelCompanyName.Location.X + 2, this.LabelCompanyName.Location.Y-5);
            }
        }
        #endregion

        #region override methods
        /// <summary>
        /// Gets the ScreenEvents of the splash screen.
        /// </summary>
        /// <value>The ScreenEvents.</value>
        public SplashEvents ScreenEvents
        {
            get
            {
                // The handler is cast through object so the compiler accepts the conversion, and
                // it throws InvalidCastException at run time if the handler is not a SplashEvents.
                return (SplashEvents)(object)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// Gets or sets the OK caption.
        /// </summary>
        public override string OKCaption
        {
            // The setter still stores the value in the base, but reading it here always yields an
            // empty string.
            get { return string.Empty; }
            set { base.OKCaption = value; }
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // Exit is the only option, and its ID matches the case handled in OnOptionClicked.
                return new[] { new OptionItem() { Caption = L.Exit, ID = OPTION_EXIT } };
            }
        }

        /// <summary>
        /// Called when [screen activate].
        /// </summary>
        public override void OnScreenActivate()
        {
            if (base.IsWindowsCE && Screen.PrimaryScreen.Bounds.Width == 480 && Screen.PrimaryScreen.Bounds.Height == 640)
            {
                // Doubles the label's size, position and font, e.g. 144x13 at (92,246) in 7-point
                // type becomes 288x26 at (184,492) in 14-point type.
                this.LabelCompanyName.Size = new Size(this.LabelCompanyName.Width * 2, this.LabelCompanyName.Height * 2);
                this.LabelCompanyName.Location = new Point(this.LabelCompanyName.Location.X * 2, this.LabelCompanyName.Location.Y * 2);
                this.LabelCompanyName.Font = new Font(this.LabelCompanyName.Font.Name, this.LabelCompanyName.Font.Size * 2, this.LabelCompanyName.Font.Style);
            }
            else if (this.MainForm.IsDesktopFullScreen)
            {
                // The (int) cast truncates each ratio, e.g. a 1024x768 screen gives 4 horizontally
                // (4.27) and 2 vertically (2.4), and the font then grows by the smaller factor, 2.
                float horizontalLevelRatio = (int)(Screen.PrimaryScreen.Bounds.Width * 1d / 240);
                float verticalLevelRatio = (int)(Screen.PrimaryScreen.Bounds.Height * 1d / 320);
                this.LabelCompanyName.Size = new Size((int)(this.LabelCompanyName.Width * horizontalLevelRatio), (int)(this.LabelCompanyName.Height * verticalLevelRatio));
                // The label is pinned to the form's bottom-right corner with a 5-pixel margin.
                this.LabelCompanyName.Location = new Point(this.Width - this.LabelCompanyName.Width - 5, this.Height - this.LabelCompanyName.Height - 5);
                this.LabelCompanyName.Font = new Font(this.LabelCompanyName.Font.Name, this.LabelCompanyName.Font.Size * Math.Min(horizontalLevelRatio, verticalLevelRatio), this.LabelCompanyName.Font.Style);
            }

            this.myTimer = new Timer();
            myTimer.Interval = 3000;
            myTimer.Tick += new System.EventHandler(this.TimerTick);
            myTimer.Enabled = true;
        }

        /// <summary>
        /// Called when [option clicked].
        /// </summary>
        /// <param name="id">The id.</param>
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_EXIT:
                    this.MainForm.Close();
                    break;
            }
        }
        #endregion
        private const int OPTION_EXIT = 1;
        void TimerTick(object sender, EventArgs e)
        {
            // Disabling the timer first keeps it from firing again, so Done is raised once for
            // this timer.
            this.myTimer.Enabled = false;
            this.ScreenEvents.Done();

        }
        #region ISplashScreen Members
        public void SetAdminInfo(AdminInfo adminInfo)
        {
            base.TranslateCaption = false;
            base.Caption = string.Empty;
            // Ampersands are doubled so the label shows a literal "&" instead of treating it as a
            // mnemonic prefix.
            this.LabelCompanyName.Text = adminInfo.CompanyName;
            if (this.LabelCompanyName.Text != null)
                this.LabelCompanyName.Text = this.LabelCompanyName.Text.Replace("&", "&&");
        }
        #endregion
    }
}
