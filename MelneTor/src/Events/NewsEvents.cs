/*
 * Runs the news screen: activation shows the translated description, three buttons open configured
 * addresses through Process.Start, and Back closes the screen.
 */
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSServices;
using System.Diagnostics;

namespace MelneTor.Events
{
    public class NewsEvents : EventsBase
    {
        #region Properties

        protected INewsScreen Screen
        {
            get { return ((INewsScreen)(base.Screen)); }
            set { base.Screen = value; }
        }

        #endregion

        #region EventHandlers

        #region OnActivate
        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetTextInfo(AppLogic.TranslateText("NewsDescription"));
        }
        #endregion

        public void OnNews_Pressed()
        {
            // The configured address is passed to Process.Start with null arguments; the same call
            // pattern opens the release notes and roadmap addresses below.
            Process.Start(AppLogic.Configuration.ProductNewsURL, null);
        }

        public void OnBack_Pressed()
        {
            Screen.CloseScreen();
        }

        public void OnReleaseNotes_Pressed()
        {
            Process.Start(AppLogic.Configuration.ReleaseNotesURL, null);
        }

        public void OnProductRoadmap_Pressed()
        {
            Process.Start(AppLogic.Configuration.ProductRoadmapURL, null);
        }
        #endregion
    }
}
