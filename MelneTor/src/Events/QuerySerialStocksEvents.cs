/*
 * Handles the actions of a screen that lists serial-number stock for one bin location stock line.
 * It takes that line from AppLogic.SelectedBinLocationStock, which the stock query screen sets
 * when a row gets focus. Reload asks the server for serial lines of the same warehouse, bin and
 * item. The focus handler remembers the last non-null row, and print opens the serial label screen
 * for that row.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using BXMobileLMSData;

namespace MelneTor.Events
{
    public class QuerySerialStocksEvents : EventsBase
    {
        #region Events
        /// <summary>
        /// Casts the base screen on every access, so the get throws an InvalidCastException if a
        /// screen of another type was assigned.
        /// </summary>
        protected IQuerySerialStocksScreen Screen
        {
            get { return (IQuerySerialStocksScreen) (base.Screen); }
            set { base.Screen = value; }
        }
        
        /// <summary>
        /// Stays null until a row first gets focus, and keeps the last row when focus moves to no
        /// row.
        /// </summary>
        private BinLocationStockSerial mySelectedBinStock;

        public override void OnActivate()
        {
            base.OnActivate();

            Screen.SetDisplayData(AppLogic.SelectedBinLocationStock);
        }

        public void OnReload_Pressed()
        {
            if(!IsServerConnectionAlive())return;

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices Services = new LMSServices())
                {

                    String whCode = AppLogic.SelectedBinLocationStock.WarehouseCode;
                    String locCode = AppLogic.SelectedBinLocationStock.BinLocationCode;
                    String item = AppLogic.SelectedBinLocationStock.ItemCode;
                    // The typed serial is sent as a filter only when the server finds a serial
                    // master for this item and that text. Otherwise an empty string is sent in its
                    // place.
                    String serial = Services.Services.GetSerialNumber(AppLogic.BLRequestCtx, item, Screen.SerialNumber) == null ? String.Empty : Screen.SerialNumber;


                    List<BinLocationStockSerial> list = Services.Services.GetBinLocationStocksSerial(AppLogic.BLRequestCtx, whCode, locCode, item, serial,false, AppLogic.Me.Employee.BranchId);
                    Screen.FillLocationStocks(list);
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // Runs in finally, so the wait cursor is reset even when the lookup or the fill
                // throws.
                TrySetCursorToDefault();
            }

        }


        public void OnBack_Pressed()
        {
            Screen.CloseScreen();
        }

        #endregion

        #region Handlers
        public void OnFocused_Changed(BinLocationStockSerial binStockSerial)
        {
            if (binStockSerial != null)
                mySelectedBinStock = binStockSerial;
        }

        #endregion Handlers

        public void OnPrint_Pressed()
        {
            if(!IsServerConnectionAlive())return;

            // Passes the row's on-hand quantity and UoM along with item and serial to the label
            // screen.
            if (mySelectedBinStock != null)
                AppLogic.NewPrintLabelsSerialScreen(mySelectedBinStock.ItemCode, mySelectedBinStock.ItemName, mySelectedBinStock.SerialNumber, mySelectedBinStock.OnHandQuantity, mySelectedBinStock.UoM);
            else
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
        }
    }
}
