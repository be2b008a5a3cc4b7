using MelneTor.Screens;

namespace MelneTor.Events
{
    /// <summary>
    ///  Holds the inventory counting documents data and handles  inventory counting documents values changed event
    ///  and manage quick inventory counting activities.
    /// </summary>
    public class QuickInventoryCountingEvents : InventoryCountingEvents
    {
        ///<summary>
        /// The handler of the current screen.
        /// </summary>
        protected new IQuickInventoryCountingScreen Screen
        {
            // Hides the base Screen with the quick counting screen type; the cast fails if another
            // screen type is attached.
            get { return (IQuickInventoryCountingScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Opens the quick inventory counting location screen
        /// </summary>
        public override void OnCount_Pressed()
        {
            // Same checks as the base method, but opens the quick counting location screen
            // instead.
            if (IsServerConnectionAlive() == false)
            {
                return;
            }
            if (AppLogic.SelectedInventoryCountingDocument == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            AppLogic.NewQuickInventoryCountingLocationScreen();
        }

        /// <summary>
        ///  Clears selected inventory counting and closes current screen 
        /// </summary>
        public override void OnBack_Pressed()
        {
            // Clearing the selection makes IsComingFromMainMenu true on the next activation, so no
            // reload or refocus happens.
            AppLogic.SelectedInventoryCountingDocument = null;
            ((ILMSScreen)Screen).CloseScreen();
        }

    }
}
