/*
 * Lets the user pick a bin location by its code and then send the screen's customized field values
 * to the server as that bin's attributes. OnBinLocation_Validating resolves the code into
 * myBinLocation, and OnUpdate_Clicked reads that field. A successful validation must therefore
 * come before an update, and a failed or empty validation leaves the field null, which blocks the
 * update.
 */
using System;
using System.Collections.Generic;

using MelneTor.Screens;
using BXMobileLMSData.Enums;
using BXMobileLMSClient;
using BXMobileLMSData;

namespace MelneTor.Events
{
    public class BinAttributesEvents : EventsBase
    {
        /// <summary>
        /// Hides the base screen property with the bin-attributes view; the getter casts, so
        /// whatever screen is assigned must implement IBinAttributesScreen.
        /// </summary>
        new protected IBinAttributesScreen Screen
        {
            get { return (IBinAttributesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Set only by a successful OnBinLocation_Validating and read by OnUpdate_Clicked; null
        /// means no valid bin is chosen.
        /// </summary>
        protected BinLocation myBinLocation;

        public void OnBinLocation_Validating(string binCode)
        {
            // The cached bin locations are cleared so GetBinLocation sees current data. The field
            // is reset so a failed or empty lookup cannot leave an earlier bin selected.
            LMSClient.ClearCache(typeof(BinLocation));
            myBinLocation = null;

            if (String.IsNullOrEmpty(binCode))
                return;

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices gateway = new LMSServices())
                {
                    BinLocation binLocation = GetBinLocation(binCode);
                    // A null result means the code did not resolve: an error is shown and
                    // myBinLocation stays null.
                    if (binLocation == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", binCode));
                        return;
                    }
                    myBinLocation = binLocation;
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetCursorToDefault();
            }
        }

        public void OnUpdate_Clicked(bool updateEnabled)
        {
            // Both guards run before the wait cursor. updateEnabled comes from the caller and says
            // whether there is anything to send.
            if (myBinLocation == null || String.IsNullOrEmpty(myBinLocation.BinLocationCode))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                return;
            }

            if (!updateEnabled)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseAddBinAttributesToUpdate"));
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices gateway = new LMSServices())
                {                    
                    // The screen's customization fields go to the server as a name-to-value
                    // dictionary for this bin code. The success message shows only if
                    // SetBinLocation returns without throwing.
                    Dictionary<string, object> attributeDictionary = Screen.Customization_GetFieldValues();
                    gateway.Services.SetBinLocation(AppLogic.BLRequestCtx, myBinLocation.BinLocationCode, attributeDictionary);
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("SuccessfullyUpdatedBinAttributes"));
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                Screen.SetCursorToDefault();
            }
        }

        public void OnBack_Clicked()
        {
            Screen.CloseScreen();
        }
        

    }
}
