/*
 * Lets the user choose one of the active printers assigned to the current employee and stores it
 * as AppLogic.Me.SelectedPrinter. Activation reloads the list, and focus changes remember a
 * candidate. Choose commits that candidate, while Cancel leaves the current choice unchanged.
 */
using BXMobileLMSData;
using MelneTor.Screens;
using System;
using System.Collections.Generic;

namespace MelneTor.Events
{
    public class PrinterSelectionEvents : EventsBase
    {
        /// <summary>
        /// Stays null until a non-null line is focused, so pressing Choose first sets the selected
        /// printer to null.
        /// </summary>
        private Printer mySelectedPrinter;

        protected IPrinterSelectionScreen Screen
        {
            get { return (IPrinterSelectionScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            OnReload();
        }

        public void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices lmsServices = new LMSServices())
                {
                    List<Printer> printers = lmsServices.Services.GetActivePrintersByEmployeeID(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID);
                    // With no active printers, the stored choice is cleared before focusing, so
                    // FocusOnPrinter receives null.
                    if (printers.Count == 0)
                    {
                        AppLogic.Me.SelectedPrinter = null;
                    }
                    Screen.FillPrinterLines(printers);
                    Screen.FocusOnPrinter(AppLogic.Me.SelectedPrinter);
                }
            }
            catch (Exception x)
            {
                AppLogic.HandleException(x);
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

        public void OnChoose_Clicked()
        {
            AppLogic.Me.SelectedPrinter = mySelectedPrinter;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Null focus events are ignored, keeping the last focused printer.
        /// </summary>
        public void OnFocused_Changed(Printer printerLine)
        {
            if (printerLine != null)
            {
                mySelectedPrinter = printerLine;
            }
        }
    }
}
