/*
 * Drives a screen that lists batch stock for the bin location stock already selected in AppLogic.
 * Activation shows that stock. Reload either confirms a batch choice or queries the service again
 * and refills the list. Focus changes remember the last non-null row, which print uses to open a
 * label screen.
 */
using System;
using System.Collections.Generic;

using BxServiceCommon.Data;

using MelneTor.Screens;
using BXMobileLMSData;


namespace MelneTor.Events
{
	public class QueryBatchStocksEvents : EventsBase {
		private BinLocationStockBatch mySelectedBinStock;

		protected IQueryBatchStocksScreen Screen
		{
		    get { return (IQueryBatchStocksScreen) base.Screen; }
		    set { base.Screen = value; }
		}

		public override void OnActivate() {
			base.OnActivate();
			Screen.SetDisplayData(AppLogic.SelectedBinLocationStock);
		}
		
		public void OnBack_Pressed()
		{
			// Clearing the batch number on back means leaving here chooses no batch, unlike
			// confirming through reload.
			AppLogic.Me.SelectedBatchNumber = null;
			Screen.CloseScreen();
		}

		
		public void OnReload_Pressed(bool buttonPressed)
		{
			// With batch selection enabled, a pressed reload acts as a confirm: it stores the
			// chosen batch number and closes. Any other call re-queries stock instead.
			if(buttonPressed && Screen.IsBatchSelectionEnabled)
			{
				AppLogic.Me.SelectedBatchNumber = Screen.GetSelectedBatchNumber();
				Screen.CloseScreen();
			}
			else
			{
				if (!IsServerConnectionAlive())
				{
					return;
				}

				try
				{
					Screen.SetCursorToWait();
					ReloadLocationStocks();
				}
				catch (Exception e)
				{
					AppLogic.HandleException(e);
				}
				finally
				{
					// Runs after both success and failure, so the wait cursor set before reloading
					// is always reset.
					TrySetCursorToDefault();
				}
			}
		}

		private void ReloadLocationStocks()
		{
			using (var lmsServices = new LMSServices())
			{
				string warehouseCode = AppLogic.SelectedBinLocationStock.WarehouseCode;
				string binLocation = AppLogic.SelectedBinLocationStock.BinLocationCode;
				string itemCode = AppLogic.SelectedBinLocationStock.ItemCode;

				// Filter by batch only when the entered batch exists
				var filterValue = lmsServices.Services.GetBatch(AppLogic.BLRequestCtx, itemCode,
				                                                Screen.BatchNumber) == null
				                  	? string.Empty
				                  	: Screen.BatchNumber;
				// The batch filter is empty when the entered batch is not found for the item, so
				// the query then covers every batch in the bin.
				List<BinLocationStockBatch> locationStocks = lmsServices.Services.GetBinLocationStocksBatch(
					AppLogic.BLRequestCtx, warehouseCode, binLocation, itemCode, filterValue, false,AppLogic.Me.Employee.BranchId);
				Screen.FillLocationStocks(locationStocks);
			}
		}

		public void OnFocused_Changed( BinLocationStockBatch binStockBatch )
		{
			if (binStockBatch != null)
			{
				// Null focus events leave the earlier row in place, so print keeps using the last
				// real selection.
				mySelectedBinStock = binStockBatch;
			}
		}

		public void OnPrint_Pressed()
		{
			if( !IsServerConnectionAlive() )
			{
				return;
			}

			if( mySelectedBinStock != null )
			{
				AppLogic.NewPrintLabelsBatchScreen( mySelectedBinStock.ItemCode, mySelectedBinStock.ItemName, 
											   mySelectedBinStock.BatchNumber, mySelectedBinStock.OnHandQuantity, mySelectedBinStock.UoM);
			}
			else
			{
				// Reached when no row has ever been focused since this instance was created.
				AppLogic.ShowErrorMessage( AppLogic.TranslateText( "PleaseSelectALineFirst" ) );
			}
		}
	}
}
