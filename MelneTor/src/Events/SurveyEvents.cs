/*
 * Drives a survey screen: activation shows translated text and enables the survey button only for
 * an employee who hasn't completed it, and pressing that button records completion, opens the
 * configured feedback URL and closes the screen.
 */
using MelneTor;
using MelneTor.Screens;
using System.Diagnostics;

namespace MelneTor.Events
{
    public class SurveyEvents : EventsBase
    {
        /// <summary>
        /// Getter casts the base screen, so a non-ISurveyScreen screen throws InvalidCastException
        /// here.
        /// </summary>
        protected new ISurveyScreen Screen
        {
            get { return (ISurveyScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetTextInfo(AppLogic.TranslateText("SurveyDescription", new object[0]));
            Screen.EnableSurveyButton(!AppLogic.Me.Employee.SurveyCompleted);
        }

        #region Events

        public void OnSurvey_Pressed()
        {
            // Completion is recorded before the launch, so the button stays disabled on later
            // activations even if Process.Start throws.
            AppLogic.Me.MarkSurveyCompletedForEmployee();
            Process.Start(AppLogic.Configuration.FeedbackSurveyURL, null);
            Screen.CloseScreen();
        }

        public void OnBack_Pressed()
        {
            Screen.CloseScreen();
        }

        #endregion
    }
}
