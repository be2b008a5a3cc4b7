/*
 * Handles a screen that prints bin location labels from a bin code mask and a number of copies.
 * The mask is checked against the server for how many bin locations it matches, and a print
 * request then goes to the selected printer. RefreshInfo keeps the matched count in
 * myNumberOfBinLocationsFound and shows it as info text, and printing is refused while the count
 * is zero. After a successful print the inputs are reset and the count goes back to zero.
 */
using System;

using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    public class PrintLocationLabelsEvents : EventsBase
    {
        #region Protected fields
        /// <summary>
        /// Hides the base Screen with this screen's interface; the getter casts, so a base screen
        /// of another type throws InvalidCastException.
        /// </summary>
        protected new IPrintLocationLabelsScreen Screen
        {
            get { return (IPrintLocationLabelsScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion

        #region Overriden methods
        public override void OnActivate()
        {
            base.OnActivate();
            Screen.FillPrinter(AppLogic.Me.SelectedPrinter);
            // The info text is set up only on the first activation, so returning from printer
            // selection keeps the count from an earlier validation.
            if (myFirstActivation)
            {
                RefreshInfo(0);
                myFirstActivation = false;
            }
        }
        #endregion

        #region Public methods

        public void OnPrint_Pressed(string binCodeMask, string copiesText)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.Me.SelectedPrinter == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAPrinterFirst"));
                return;
            }

            // validate that a valid Bin Location was entered previously
            if (!OnTextBinCodeMask_Validating(Screen.GetBinCodeMask()))
            {
                // A non-empty mask that fails has already shown its message during validation;
                // only the empty mask needs one here.
                if (string.IsNullOrEmpty(Screen.GetBinCodeMask()))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                }
                return;
            }

            if (myNumberOfBinLocationsFound == 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                return;
            }

            // Any parse failure (empty, non-numeric or overflowing text) or a value below 1 ends
            // in the catch. For example, "0" is rejected and "3" gives three copies.
            int copies = 0;
            try
            {
                copies = int.Parse(copiesText);
                if (copies < 1)
                {
                    throw new Exception("Quantity is less than 1");
                }
            }
            catch
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                Screen.FocusOnCopies();
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices serviceClient = new LMSServices())
                {
                    // The mask is sent rather than a list of bins, so the service matches the bin
                    // locations. The printed mask is the binCodeMask argument, while validation
                    // used the screen's current mask.
                    serviceClient.Services.PrintLabels(AppLogic.BLRequestCtx, new PrintingParameters
                    {
                        PrinterCode = AppLogic.Me.SelectedPrinter.Code,
                        Copies = copies,
                        LabelType = VVLabelType.VVLabelTypeEnum.BinLocation,
                        LayoutSet = null,
                        BinCodeMask = binCodeMask,
                        BranchID = AppLogic.Me.Employee.BranchId,
                    });
                }

                // Inputs are reset only after the request succeeds; on an exception they stay in
                // place for another attempt.
                Screen.ClearBinCodeMask();
                Screen.ResetCopies();
                RefreshInfo(0);
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnBack_Pressed()
        {
            Screen.CloseScreen();
        }

        public void OnTextPrinter_CFLClick()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            AppLogic.NewPrinterSelectionScreen();
        }

        public bool OnTextBinCodeMask_Validating(string binCodeMask)
        {
            if (!IsServerConnectionAlive())
            {
                return false;
            }

            // An empty mask resets the count to zero without showing an error.
            if (string.IsNullOrEmpty(binCodeMask))
            {
                RefreshInfo(0);
                return false;
            }

            try
            {
                using (LMSServices serviceClient = new LMSServices())
                {
                    int locationNumber = serviceClient.Services.GetBinLocationsNumberForBinCodeMask(AppLogic.BLRequestCtx, binCodeMask, AppLogic.Me.Employee.BranchId);

                    // A count below 1 means the mask matches no bin location. The count is reset
                    // so that OnPrint_Pressed refuses to print.
                    if (locationNumber < 1)
                    {
                        RefreshInfo(0);
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                        return false;
                    }

                    RefreshInfo(locationNumber);
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return false;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Stores the count and picks the info text: below 1 it says nothing will print, otherwise
        /// the count fills the translated message, for example 4 matching bins.
        /// </summary>
        void RefreshInfo(int foundLocations)
        {
            myNumberOfBinLocationsFound = foundLocations;
            if (myNumberOfBinLocationsFound < 1)
            {
                Screen.SetTextInfo(AppLogic.TranslateText("NoLabelsWillBePrinted"));
                return;
            }
            Screen.SetTextInfo(AppLogic.TranslateText("LabelsWillBePrintedForBinLocations", myNumberOfBinLocationsFound));
        }
        #endregion
        #region Private fields
        /// <summary>
        /// Last count passed to RefreshInfo; it is zero until a mask validates.
        /// </summary>
        int myNumberOfBinLocationsFound;
        bool myFirstActivation = true;
        #endregion
    }
}
