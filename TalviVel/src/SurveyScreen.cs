/*
 * Survey entry screen: a read-only description, a button that starts the survey and a single
 * Cancel option. The presenter fills the description through SetTextInfo and enables or disables
 * the button through EnableSurveyButton. The button and the Cancel option each forward to
 * SurveyEvents, which is the screen's AppLogicEventHandler cast to that type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Screens;
using VelmeDor;
using System.Globalization;
using BXMobileClientFramework.Utilities;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFramework;
using MelneTor;
using MelneTor.Events;

namespace TalviVel.Screens
{
    public partial class SurveyScreen : LMSScreenBase, ISurveyScreen
    {
        #region ISurveyScreen Members

        public MelneTor.Events.SurveyEvents ScreenEvents
        {
            get { return (MelneTor.Events.SurveyEvents)this.AppLogicEventHandler; }
        }

        #endregion

        #region Constructors

        public SurveyScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Controls Handlers

        protected void ButtonSurvey_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnSurvey_Pressed();
        }
        #endregion

        #region LMSScreenBase overrides

        public override string OKCaption
        {
            get
            {
                // The OK caption is always empty for this screen.
                return string.Empty;
            }
        }

        const int OPTION_BACK = 1;
        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new OptionItem[]
                       {
                           new OptionItem
                               {
                                   Caption = VelmeDor.L.Cancel,
                                   ID = OPTION_BACK,
                               }
                       };
            }
        }

        /// <summary>
        /// The base handling runs first for every id. After that, only OPTION_BACK is routed to
        /// OnBack_Pressed.
        /// </summary>
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    this.ScreenEvents.OnBack_Pressed();
                    break;
            }
        }


        #endregion

        #region Public methods
        
        public void SetTextInfo(string infoText)
        {
            // Turns each two-character backslash-n sequence into a real line break, so the text
            // "A\nB" shows as two lines. infoText must not be null.
            this.TextInfo.Text = infoText.Replace("\\n", Environment.NewLine);           
        }

        public void EnableSurveyButton(bool isEnabled)
        {
            this.ButtonSurvey.Enabled = isEnabled;
        }
        #endregion

        #region Ovveridden methods

        private void SurveyScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }

        #endregion
    }
}
