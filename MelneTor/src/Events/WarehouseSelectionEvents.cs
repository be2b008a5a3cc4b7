/*
 * Lets the user pick a warehouse and stores it in AppLogic as the source or target warehouse,
 * depending on the screen's IsTargetWarehouse flag. Activation fills the list and focuses the
 * current choice. Focus changes track the highlighted warehouse, Choose checks it and stores it,
 * and Cancel closes without changing anything.
 */
namespace MelneTor.Events
{
    #region References
    using System;
    using MelneTor.Screens;
    using BXMobileLMSData;
    #endregion

    public class WarehouseSelectionEvents : EventsBase
    {
        #region Event Handlers
        /// <summary>
        /// The last focused warehouse; it stays null until a focus event, and Choose then stores
        /// null.
        /// </summary>
        private Warehouse mySelectedWarehouse;

        protected new IWarehouseSelectionScreen Screen
        {
            get
            {
                return (IWarehouseSelectionScreen)base.Screen;
            }

            set
            {
                base.Screen = value;
            }
        }
        #endregion

        #region Methods
        public override void OnActivate()
        {
            base.OnActivate();

            try
            {
                Screen.SetCursorToWait();

                System.Collections.Generic.List<Warehouse> warehouses = GetWarehouses();
                Screen.FillWarehouses(warehouses);
                // The current source or target warehouse is focused, matching where Choose will
                // write.
                Screen.TryFocusOnWarehouse(Screen.IsTargetWarehouse ? AppLogic.SelectedWarehouseTo : AppLogic.SelectedWarehouse);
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

        /// <summary>
        /// BinOrWHCode is cleared before any check, so it is cleared even when the choice is
        /// refused. A bin-managed warehouse is refused when the screen allows only non-bin-managed
        /// ones. A null selection passes the check.
        /// </summary>
        public void OnChoose_Clicked()
        {
            QueryStocksEvents.BinOrWHCode = string.Empty;

            if (Screen.OnlyNonBinManaged && mySelectedWarehouse != null && mySelectedWarehouse.BinActivated)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectANonBinManagedWarehouse"));
                return;
            }

            if (Screen.IsTargetWarehouse)
            {
                AppLogic.SelectedWarehouseTo = mySelectedWarehouse;
            }
            else
            {
                AppLogic.SelectedWarehouse = mySelectedWarehouse;
            }

            Screen.CloseScreen();
        }

        public void OnCancel_Clicked()
        {
            Screen.CloseScreen();
        }

        public void OnFocused_Changed(Warehouse warehouse)
        {
            mySelectedWarehouse = warehouse;
        }
        #endregion
    }
}
