/*
 * Shows the unit-of-measure group of AppLogic.SelectedItemForUoM with its detail lines and lets
 * the user pick one. OnActivate fills the screen from the service and refocuses the previously
 * chosen details. Focus changes track the current line, and OnChoose_Clicked publishes it as both
 * the selected details and the override UoM code.
 */
#region Usings

using BLServicesBaseInterfaces;
using MelneTor.Screens;
using BXMobileLMSData;
using System;
using System.Collections.Generic;

#endregion

namespace MelneTor.Events
{
    public class UoMSelectionEvents : EventsBase
    {
        #region Properties

        protected IUoMSelectionScreen Screen
        {
            get => (IUoMSelectionScreen)base.Screen;
            set => base.Screen = value;
        }

        #endregion

        public override void OnActivate()
        {
            base.OnActivate();
            try
            {
                Screen.SetCursorToWait();
                using (var s = new LMSServices())
                {
                    Screen.FillItem(AppLogic.SelectedItemForUoM);

                    UoMGroup group = s.Services.GetUoMGroup(AppLogic.BLRequestCtx, AppLogic.SelectedItemForUoM.UoMGroup);
                    // When the group lookup returns null, the item's raw group number is shown
                    // instead of a name.
                    Screen.FillUoMGroup(group != null ? group.GroupName : AppLogic.SelectedItemForUoM.UoMGroup.ToString());

                    List<UoMGroupDetails> lines =
                        s.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx, AppLogic.SelectedItemForUoM.UoMGroup);
                    Screen.FillUoMLines(lines);

                    // Refocuses the details chosen on an earlier visit so the last choice stays
                    // highlighted.
                    Screen.TryFocusOnUoMGroupDetails(AppLogic.SelectedUoMGroupDetails);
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

        public void OnChoose_Clicked()
        {
            if (mySelectedUoMGroupDetails == null)
                return;
            // Both values are written together, so SelectedUoMGroupDetails and OverrideUoMCode
            // always describe the same line.
            AppLogic.SelectedUoMGroupDetails = mySelectedUoMGroupDetails;
            // Requires a focused line; with none selected nothing is chosen.
            AppLogic.OverrideUoMCode = mySelectedUoMGroupDetails.UoMCode;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Cancel leaves the earlier AppLogic selection and override code unchanged.
        /// </summary>
        public void OnCancel_Clicked()
        {
            Screen.CloseScreen();
        }

        public void OnFocused_Changed(UoMGroupDetails uomLine)
        {
            mySelectedUoMGroupDetails = uomLine;
        }

        #region Fields

        private UoMGroupDetails mySelectedUoMGroupDetails;

        #endregion
    }
}
