using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;

namespace MelneTor.Events
{
    /// <summary>
    /// Represents the screen specific event handler class 
    /// </summary>
    public class BusinessPlaceSelectionEvents : EventsBase
    {
        /// <summary>
        /// Hides the base property so handlers reach the business place screen members; the cast
        /// fails if the base screen is of another type.
        /// </summary>
        protected new IBusinessPlaceSelectionScreen Screen
        {
            get { return (IBusinessPlaceSelectionScreen)base.Screen; }
            set { base.Screen = value; }
        }
        private BusinessPlace mySelectedBusinessPlace;

        /// <summary>
        /// It's called before the screen is shown to the user.
        /// All settings which are independed from the user interaction should be done here.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            OnReload();
        }

        #region Event handling methods
        /// <summary>
        /// This is called when the user pressed the reload button.
        /// </summary>
        public void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices srv = new LMSServices())
                {
                    List<BusinessPlace> list = srv.Services.GetBusinessPlacesForEmployeeID(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID);
                    // With no business places for this employee, the previous selection is cleared
                    // so no place stays selected that the employee may not use.
                    if(list.Count == 0)
                    {
                        AppLogic.SelectedBusinessPlace = null;
                    }
                    Screen.FillBusinessPlaces(list);
                    // Focus goes to the current selection, which may be null.
                    Screen.FocusOnBusinessPlace(AppLogic.SelectedBusinessPlace);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnCancel_Clicked() 
        {
            Screen.CloseScreen();
        }
        
        /// <summary>
        /// This is called when the user chose a business place.
        /// The focused business place becomes the selected one and the screen is closed.
        /// </summary>
        public void OnChoose_Clicked()
        {
            // Only a focused place is taken; if focus never changed, null is assigned and the
            // selection is cleared.
            AppLogic.SelectedBusinessPlace = mySelectedBusinessPlace;
            Screen.CloseScreen();
        }

        public void OnFocused_Changed(BusinessPlace businessPlace)
        {
            // A null focus change keeps the last focused place, so a cleared focus does not lose
            // the choice.
            if (businessPlace != null)
            {
                this.mySelectedBusinessPlace = businessPlace;
            }
        }
        #endregion
    }
}
