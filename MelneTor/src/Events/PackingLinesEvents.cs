/*
 * Manages packing of the selected delivery into numbered packages. The first activation fills the
 * header with the delivery number, the customer and the comma-joined sales order numbers. Every
 * activation clears the filter and reloads the delivery's packages while keeping the focused
 * package. The current package number, myPackageNum, can come from typed text, from a number the
 * service generates, or from a focused package row. int.MinValue there means none, and Pack and
 * Clear refuse any value of 0 or below. Pack gathers the items still to pack and opens the
 * quantities screen; Clear empties the package on the server and reloads.
 */
using BXMobileLMSData;
using MelneTor.Screens;
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;

namespace MelneTor.Events
{
    public class PackingLinesEvents : EventsBase
    {
        /// <summary>
        /// Holds int.MinValue when no valid package number is set. Pack and Clear reject any value
        /// of 0 or below.
        /// </summary>
        public int myPackageNum = int.MinValue;
        private List<DeliveryPackage> myDeliveryPackages = null;
        /// <summary>
        /// Limits the header fill to the first activation of this instance; later activations only
        /// clear the filter and reload.
        /// </summary>
        private bool myFirstActivation = true;
        protected new IPackingLinesScreen Screen
        { 
            get
            {
                return (IPackingLinesScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }
       
        public override void OnActivate()
        {
            base.OnActivate();
            if (myFirstActivation)
            {
                string salesOrderNumbers = string.Empty;
                using (var lmsSvc = new LMSServices())
                {
                    var salesOrderNums = lmsSvc.Services.GetSalesOrderNumbersForDelivery(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry, AppLogic.Me.Employee.BranchId);
                    foreach (int docNum in salesOrderNums)
                    {
                        salesOrderNumbers += docNum + ", ";
                    }
                    // Delivery orders 5001 and 5002 give "5001, 5002, ", which is trimmed to
                    // "5001, 5002". An empty list leaves the string empty because the length check
                    // fails.
                    if (salesOrderNumbers.Length > 1) salesOrderNumbers = salesOrderNumbers.Substring(0, salesOrderNumbers.Length - 2);
                }
                Screen.SetDeliveryText(AppLogic.Me.SelectedDelivery.DocNum.ToString(CultureInfo.InvariantCulture));
                Screen.SetCustomerText(AppLogic.Me.SelectedDelivery.CardCode + " * " + AppLogic.Me.SelectedDelivery.CardName);
                Screen.SetSalesOrderText(salesOrderNumbers);
            }
            Screen.ClearFilter();
            OnReload();
            myFirstActivation = false;
        }

        public void OnReload()
        {
            // The focused package number is read before reloading, because the refill replaces the
            // rows.
            int focusedPackageNumber = Screen.TryGetDataRepeaterFocusedPackageNumber();
            try
            {
                Screen.SetCursorToWait();

                using (var lmsSvc = new LMSServices())
                {
                    myDeliveryPackages = lmsSvc.Services.GetDeliveryPackages(AppLogic.BLRequestCtx, new List<int> { AppLogic.Me.SelectedDelivery.DocEntry });
                }

                Screen.FillDeliveryPackages(myDeliveryPackages);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                TrySetCursorToDefault();
            }
            // Sits outside try/finally, so the focus is restored even when loading fails.
            Screen.TrySetDataRepeaterFocusedPackageNumber(focusedPackageNumber);
        }
        #region Packing Actions

        public void OnButtonPack_Click()
        {
            if (myPackageNum <= 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterValidPackageNumber"));
                return;
            }

            List<ItemInPackage> items = PackingQuantitiesEvents.GetItemsToDisplay(AppLogic.Me.SelectedDelivery.DocEntry, false, null, null);
            // A null or empty list means nothing in the delivery is left to pack, so the
            // quantities screen is not opened.
            if (items == null || items.Count == 0)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("AllItemsArePackedForDelivery", AppLogic.Me.SelectedDelivery.DocNum));
                return;
            }
            AppLogic.NewPackingQuantitiesScreen(myPackageNum, items);
        }

        public void OnButtonClearPackage_Click()
        {            
            if (myPackageNum <= 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterValidPackageNumber"));
                return;
            }

            try
            {
                using (var lmsSvc = new LMSServices())
                {
                    lmsSvc.Services.ClearDeliveryPackage(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.SelectedDelivery.DocEntry, myPackageNum);
                }
            }
            catch (Exception ex)
            {
                // Returns before the refresh, so after a failure the screen keeps the old list.
                AppLogic.HandleException(ex);
                return;
            }
            
            //Refresh the UI
            Screen.FillDeliveryPackages(null);
            OnReload();
        }

        public void OnNewPackage_Click()
        {
            if (!IsServerConnectionAlive()) return;

            string packageNumText = string.Empty;
            try
            {
                using (var lmsSvc = new LMSServices())
                {
                    packageNumText = lmsSvc.Services.GenerateDeliveryPackageNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.SelectedDelivery.DocEntry);
                    // An empty response leaves no package number. Non-numeric text makes int.Parse
                    // throw, and the catch below resets the number and clears the field.
                    if (string.IsNullOrEmpty(packageNumText))
                        myPackageNum = int.MinValue;
                    else
                        myPackageNum = int.Parse(packageNumText);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                myPackageNum = int.MinValue;
                Screen.ClearPackageNum();
                return;
            }

            Screen.SetPackageNum(packageNumText);
            // Goes through the same validation as typed text. Because myPackageNum already holds
            // the parsed number, old and new values match, so SelectFromList is not called from
            // here.
            OnTextPackageNum_Validating(packageNumText);
        }

        public void OnBack_Click()
        {
            this.Screen.CloseScreen();
        }

        public void OnTextPackageNum_Validating(string packageNumText)
        {
            // The old value is kept so that the list selection changes only when the number
            // actually changes.
            int oldPackageNum = myPackageNum;
            myPackageNum = int.MinValue;
            if (string.IsNullOrEmpty(packageNumText)) return;
            try
            {
                // On a parse failure the number stays int.MinValue after the error message, so
                // Pack and Clear will refuse it.
                myPackageNum = int.Parse(packageNumText);
            }
            catch
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterValidPackageNumber"));
            }

            // Typing 7 while 7 is already current triggers no reselection; typing 8 does.
            if (oldPackageNum != myPackageNum) SelectFromList();
        }
        #endregion
        private void SelectFromList()
        {
            // The screen is selected or filtered only when a loaded package has this number; an
            // unknown number leaves the list as it is.
            if (myDeliveryPackages != null && myDeliveryPackages.Any(line => line.PackageNum == myPackageNum))
            {
                Screen.SelectOrFilterByPackageNum(myPackageNum, myDeliveryPackages);
            }
        }

        public void OnFocused_Changed(DeliveryPackage deliveryPackage)
        {
            if (deliveryPackage != null)
            {
                AppLogic.Me.SelectedDeliveryPackage = deliveryPackage;
                // The focused package becomes the one Pack and Clear act on. The text field is set
                // directly here, without going through OnTextPackageNum_Validating.
                myPackageNum = deliveryPackage.PackageNum;
                Screen.SetPackageNum(myPackageNum.ToString(CultureInfo.InvariantCulture));
            }
        }    
    }
}
