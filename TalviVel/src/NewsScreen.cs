/*
 * Shows a read-only news text with two buttons and sends every user action to the NewsEvents
 * object taken from AppLogicEventHandler. OK opens the release notes, the single option goes back,
 * and the News and Roadmap buttons each raise their own event. The text is set through
 * SetTextInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using MelneTor;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using AppLogicBaseCustomization;
using BXMobileLMSData;

namespace TalviVel.Screens
{
    /// <summary>
    /// News screen
    /// </summary>
    public partial class NewsScreen : LMSScreenBase, INewsScreen
    {
        const int OPTION_BACK = 1;

        public MelneTor.Events.NewsEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.NewsEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return L.NewPMXVersion;
            }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // The option is captioned Cancel but carries OPTION_BACK, which OnOptionClicked
                // maps to OnBack_Pressed.
                return new OptionItem[] 
                {
                    new OptionItem() { Caption = L.Cancel, ID = OPTION_BACK } 
                };
            }
        }

        public NewsScreen()
        {
            InitializeComponent();
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnReleaseNotes_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }

        /// <summary>
        /// Wired to the button's Click event in InitializeComponent.
        /// </summary>
        protected void ButtonNews_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnNews_Pressed();
        }

        protected void ButtonRoadmap_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnProductRoadmap_Pressed();
        }

        public void SetTextInfo(string infoText)
        {
            // Turns the two-character sequence backslash-n into real line breaks, so "A\nB" as
            // literal text shows A and B on separate lines; a null infoText throws
            // NullReferenceException.
            TextInfo.Text = infoText.Replace("\\n", Environment.NewLine);
        }

        private void NewsScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
