/*
 * Drives the login screen: an employee ID is resolved on the server, checked for being active and
 * allowed on the terminal, and stored on AppLogic.Me with a default printer and business place.
 * OnLoginPressed then sends the password and, on success, loads configuration and opens the main
 * menu. OnEmployeeIDScanned takes a loginPressed flag; when it is true the printer and business
 * place are left as they are. Both picker handlers require a resolved employee first.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;

namespace MelneTor.Events
{
    public class LoginEvents : EventsBase
    {
        protected new ILoginScreen Screen
        {
            get { return (ILoginScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override void OnActivate()
        {
            // With no employee the session is reset and the screen cleared; otherwise only printer
            // and business place are redrawn, keeping the current selections.
            if (AppLogic.Me.Employee == null)
            {
                base.OnActivate();
                Screen.ClearEmployee();
                AppLogic.Me.Reset();
            }
            else
            {
                Screen.FillPrinter(AppLogic.Me.SelectedPrinter);
                Screen.FillBusinessPlace(AppLogic.SelectedBusinessPlace);
            }
        }

        public bool OnEmployeeIDScanned(string employeeID, bool loginPressed)
        {
            // An empty ID clears employee and business place; the error is shown only when
            // loginPressed is true.
            if (string.IsNullOrEmpty(employeeID))
            {
                AppLogic.Me.Employee = null;
                Screen.ClearEmployee();
                AppLogic.SelectedBusinessPlace = null;
                Screen.ClearBusinessPlace(); 

                if(loginPressed)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseTypeAValidEmployeeIDFirst"));                    
                    Screen.FocusOnEmployeeID();
                }

                return false;
            }

            try
            {
                using (LMSServices lmsServices = new LMSServices())
                {
                    Employee item = null;

                    try
                    {
                        // A failure here is reported with the server URL and returns false, apart
                        // from the outer catch.
                        item = lmsServices.Services.GetEmployeeDetailsByPINCode(AppLogic.BLRequestCtx, employeeID);
                    }
                    catch (Exception exc)
                    {
                        AppLogic.HandleException(exc, AppLogic.BLServerCfg.ServerURL);
                        return false;
                    }

                    if (item == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NoEmployeeFoundForID", employeeID));
                        Screen.FocusOnEmployeeID();
                    }
                    else
                    {
                        // An inactive employee clears the stored one and returns at once, skipping
                        // the fill at the end.
                        if (!item.IsActive)
                        {
                            AppLogic.Me.Employee = null;
                            Screen.ClearEmployee();
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("EmployeeIsInactive"));
                            Screen.FocusOnEmployeeID();
                            return false;
                        }
                        else
                        {
                            // Setting item to null makes the tail store no employee and return
                            // false.
                            if (!item.CanUseLMSTerminal)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotAnLMSEmployee", item.FirstName, item.LastName));
                                item = null;
                                Screen.FocusOnEmployeeID();
                            }
                            else if (AppLogic.Me.Employee == null || AppLogic.Me.Employee.EmployeeID != item.EmployeeID)
                            {
                                // Printer and business place are fetched only for a different
                                // employee than the stored one, so rescanning the same ID keeps
                                // earlier choices.
                                GetPrinter(loginPressed, lmsServices, item);
                                GetBusinessPlace(loginPressed, lmsServices, item);
                            }
                        }
                    }

                    if (item != null)
                    {
                        // BranchId becomes -1 without multiple branches, 0 when none is selected,
                        // else the selected branch; OnLoginPressed blocks any value below 1 only
                        // when MultipleBranches is set.
                        item.BranchId = !AppLogic.AdminInfo.MultipleBranches ? -1 : (AppLogic.SelectedBusinessPlace == null ? 0 : AppLogic.SelectedBusinessPlace.BranchId);
                        
                        if (AppLogic.AdminInfo.Country == C.COUNTRYCODE_Korean
                            || AppLogic.AdminInfo.Country == C.COUNTRYCODE_Brazilian)
                        {
                            List<BusinessPlace> bps = lmsServices.Services.GetBusinessPlacesForEmployeeID(AppLogic.BLRequestCtx, item.EmployeeID);   
                            // Only a single business place is chosen automatically; with none or
                            // several, the current selection stays.
                            if (bps.Count == 1)
                                AppLogic.SelectedBusinessPlace = bps[0];

                            Screen.FillBusinessPlace(AppLogic.SelectedBusinessPlace);
                        }
                    }

                    // The result is stored even when null, which empties ContextUser and turns
                    // diagnostic logging off with employee ID 0.
                    Screen.FillEmployee(item);
                    AppLogic.Me.Employee = item;
                    AppLogic.BLServerCfg.ContextUser = item == null ? string.Empty : item.EmployeeID.ToString();
                    AppLogic.EnableDiagnosticLogging(item != null && item.DiagnosticLoggingEnable, item == null ? 0 : item.EmployeeID);

                    // Returns true only when an employee was stored.
                    return !(item == null);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return false;
            }
        }

        private void GetPrinter(bool loginPressed, LMSServices lmsServices, Employee employee)
        {
            // The first active printer becomes the default only when not loginPressed; when the
            // list is empty the selection is cleared either way.
            List<Printer> pr = lmsServices.Services.GetActivePrintersByEmployeeID(AppLogic.BLRequestCtx, employee.EmployeeID);
            if (pr.Count > 0)
            {
                if (!loginPressed)
                {
                    AppLogic.Me.SelectedPrinter = pr[0];
                    Screen.FillPrinter(AppLogic.Me.SelectedPrinter);
                }
            }
            else
            {
                AppLogic.Me.SelectedPrinter = null;
                Screen.ClearPrinter();
            }
        }

        /// <summary>
        /// Nothing changes on login press; otherwise an employee with BranchId above 0 gets that
        /// business place loaded, and any other value clears it.
        /// </summary>
        private void GetBusinessPlace(bool loginPressed, LMSServices lmsServices, Employee employee)
        {
            if (loginPressed)
                return;

            if (employee.BranchId > 0)
            { 
                if (!loginPressed)
                {
                    AppLogic.SelectedBusinessPlace = lmsServices.Services.GetBusinessPlaceByID(AppLogic.BLRequestCtx, employee.BranchId);
                    Screen.FillBusinessPlace(AppLogic.SelectedBusinessPlace);
                }
            }
            else
            {
                AppLogic.SelectedBusinessPlace = null;
                Screen.ClearBusinessPlace();
            }

        }

        public void OnLoginPressed(string password)
        {
            if (AppLogic.Me.Employee == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseTypeAValidEmployeeIDFirst"));
                Screen.FocusOnEmployeeID();
                return;
            }

            // Employee, branch and connection are checked before the password is sent to the
            // server.
            if (AppLogic.Me.Employee.BranchId < 1 && AppLogic.AdminInfo.MultipleBranches)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectBusinessPlaceFirst"));
                return;
            }

            if (!IsServerConnectionAlive())
                return;

            try
            {
                // The password sits in the request context before TryLogin; it is cleared on a
                // rejected login and on any exception, which is rethrown to the outer handler.
                AppLogic.BLServerCfg.ContextPassword = password;
                
                try
                {
                    Screen.SetCursorToWait();

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        if (lmsServices.Services.TryLogin(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, password))
                        {
                            // Configuration is loaded first because the message timeout is read
                            // from it.
                            AppLogic.GetConfiguration();
                            Screen.SetMessageTimeout(AppLogic.Configuration.MessageTimeout);
                            AppLogic.NewMainMenuScreen();
                        }
                        else 
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PasswordInvalid"));
                            AppLogic.BLServerCfg.ContextPassword = "";
                        }
                    }
                }
                catch
                {
                    AppLogic.BLServerCfg.ContextPassword = "";
                    throw;
                }
                finally
                {
                    Screen.SetCursorToDefault();
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        public void OnComboBoxBusinessPlace_CFLClick()
        {
            if (AppLogic.Me.Employee == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseTypeAValidEmployeeIDFirst"));
                Screen.FocusOnEmployeeID();
                return;
            }

            // An employee with an assigned branch cannot pick another business place.
            if (AppLogic.Me.Employee.BranchId > 0)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("BusinessPlaceAlreadyAssignedForUser"));
                return;
            }

            AppLogic.NewBusinessPlaceSelectionScreen();
        }

        public void OnComboBoxPrinter_CFLClick()
        {
            if (AppLogic.Me.Employee == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseTypeAValidEmployeeIDFirst"));
                Screen.FocusOnEmployeeID();
                return;
            }

            AppLogic.NewPrinterSelectionScreen();
        }
    }
}
