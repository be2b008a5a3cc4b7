/*
 * Backs a sales issue details screen whose only action here closes the screen when Done is
 * pressed, reaching it through a typed cast of the base screen.
 */
using BXMobileLMSData;
using MelneTor.Screens;
using BXMobileLMSConfigService;

namespace MelneTor.Events
{
    public class SalesIssueDetailsEvents : EventsBase
    {
        //ISalesIssueDetailsScreen Screen
        protected ISalesIssueDetailsScreen Screen
        {
            get
            {
                return (ISalesIssueDetailsScreen)base.Screen;
            }
            set { base.Screen = value; }
        }

        //void OnButtonDone_Click()
        public void OnButtonDone_Click()
        {
            Screen.CloseScreen();
        }
    }
}
