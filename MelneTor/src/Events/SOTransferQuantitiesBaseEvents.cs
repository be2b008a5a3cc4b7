/*
 * Handles the events of a screen that moves stock quantities between bin locations or warehouses
 * for the selected sales order line. The two validating handlers resolve typed text first as a bin
 * location and then as a warehouse, and store the result in protected fields. The static builder
 * turns a bin stock transfer into transaction parameters that point to the selected sales order
 * line. TransferStocksPrepareLine sends a list of these parameters to the service. The selection
 * state lives on AppLogic.Me, so a sales order and a line must be selected before most members are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;

namespace MelneTor.Events
{
	public class SOTransferQuantitiesBaseEvents : EventsBase
	{
		protected bool myFirstActivation = true;
		protected BXMobileLMSData.BinLocation myFromLocation;
		protected BXMobileLMSData.BinLocation myToLocation;
		protected BXMobileLMSData.Warehouse myFromWarehouse;
		protected BXMobileLMSData.Warehouse myToWarehouse;
		protected bool myPreventFocusChange;

		protected new ITransferStocksQuantitiesBaseScreen Screen { get { return (ITransferStocksQuantitiesBaseScreen)base.Screen; } set { base.Screen = value; } }
		/// <summary>
		/// Reads through AppLogic.Me, so it fails if no sales order line is selected.
		/// </summary>
		protected string myItemCode { get { return AppLogic.Me.SelectedSalesOrderLine.ItemCode; } }
		public BXMobileLMSData.SalesOrder SelectedSalesOrder { get { return AppLogic.Me.SelectedSalesOrder; } set { AppLogic.Me.SelectedSalesOrder = value; } }
		public BXMobileLMSData.SalesOrderLine SelectedSalesOrderLine { get { return AppLogic.Me.SelectedSalesOrderLine; } set { AppLogic.Me.SelectedSalesOrderLine = value; } }

		/// <summary>
		/// Resets the selected bin, batch and decoded barcode on AppLogic.Me before closing, so the
		/// next screen does not start with values chosen here.
		/// </summary>
		public void OnCancel_Pressed()
		{
			AppLogic.Me.SelectedBinLocationCode = null;
			AppLogic.Me.SelectedBatchNumber = null;
			AppLogic.Me.BarCodeDecoded = null;
			Screen.CloseScreen();
		}


		/// <summary>
		/// Reads the selected sales order and line from AppLogic.Me, so both must be set. They
		/// become the base document. The source bin and warehouse come from the From fields of the
		/// transfer and the destination from its To fields. PostingDate is the device's local time
		/// at the moment of the call.
		/// </summary>
		public static BXMobileLMSData.MobileTransactionParameters  NewMobileTransactionParametersForTransfer(
		    BXMobileLMSData.BinStockTransfer transfer, List<string> serialNumbers, string batchNumber)
		{
		    	return new BXMobileLMSData.MobileTransactionParameters
				{
						BaseDocEntry = AppLogic.Me.SelectedSalesOrder.DocEntry,
						BaseDocLine = AppLogic.Me.SelectedSalesOrderLine.LineNumber,
						BaseDocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.SalesOrder,
						BatchNum = batchNumber,
						BinCode = transfer.FromBinLocationCode,
						BinInternalNumber = transfer.FromBinInternalNumber,
						CardCode = transfer.CardCode,
						DocEntry = Int32.MinValue,
						DocLine = Int32.MinValue,
						DocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.StockTransfer,
						EmployeeID = AppLogic.Me.Employee.EmployeeID,
						HeadCode = String.Empty,
						IsDraft = false,
						ItemCode = transfer.ItemCode,
						OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
						PostingDate = DateTime.Now,
						Quantity = transfer.Quantity,
						SerialNumbers = serialNumbers,
						ToBinCode = transfer.ToBinLocationCode,
						ToBinInternalNumber = transfer.ToBinInternalNumber,
						ToWarehouseCode = transfer.ToWarehouseCode,
						UoMCode = transfer.UoM,
						WarehouseCode = transfer.FromWarehouseCode,
				};
		}

		/// <summary>
		/// Returns true only when the service returns a non-empty head code, and the code itself is
		/// not kept. Exceptions are reported through AppLogic.HandleException and give false. The
		/// finally block restores the cursor on every return path.
		/// </summary>
		protected bool TransferStocksPrepareLine(List<BXMobileLMSData.MobileTransactionParameters> transactionParams)
		{

			try
			{
				Screen.SetCursorToWait();
				using (var LMSServices = new LMSServices())
				{
					string headCode = LMSServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParams);
					if (String.IsNullOrEmpty(headCode))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
						return false;
					}
					
					return true;
				}
			}
			catch (Exception exc)
			{
				AppLogic.HandleException(exc);
				return false;
			}
			finally
			{
				TrySetCursorToDefault();
			}
		}


	

		public virtual void OnTextFromLocation_Validating( string fromLocation)
		{
			try
			{
				// The stored location is cleared only when the field can be edited. When the field
				// is locked, empty text keeps the earlier resolved location.
				if (Screen.IsFromLocationEnabled)
				{
					myFromLocation = null;
					myFromWarehouse = null;
				}

				if (string.IsNullOrEmpty(fromLocation))
				{
					return;
				}
				
				
				// A bin lookup is tried before a warehouse lookup. Text that matches both a bin
				// code and a warehouse code is therefore taken as a bin.
				BXMobileLMSData.BinLocation binLocation = GetBinLocation(fromLocation);
				if (binLocation == null)
				{
					BXMobileLMSData.Warehouse warehouse = GetWarehouse(fromLocation);
					if (warehouse == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", fromLocation));
						Screen.FocusOnFromLocation();
					}
					else if (warehouse.BinActivated == false )
					{
						// A warehouse without bins is accepted only if it is the warehouse of the
						// order line.
						if (warehouse.WarehouseCode == SelectedSalesOrderLine.WarehouseCode)
							myFromWarehouse = warehouse;
						else
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseFromShouldBe", SelectedSalesOrderLine.WarehouseCode));
							Screen.FocusOnFromLocation();
						}
					}
					else
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", fromLocation));
						Screen.FocusOnFromLocation();
					}
				}
				else
				{
					// Shows the code plus the description, for example "A-01 * Shelf". It is shown
					// before the warehouse check, so a rejected bin still appears in the field.
					Screen.SetFromBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty), isRecommended: false);

					if ((SelectedSalesOrderLine != null)
					    && (binLocation.WarehouseCode != SelectedSalesOrderLine.WarehouseCode))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", fromLocation, SelectedSalesOrderLine.WarehouseCode));
						Screen.FocusOnFromLocation();
					}
					else
					{
						myFromLocation = binLocation;
						myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);
						// Keeps the raw typed text in a static field on TransferStocksEvents and
						// not the resolved code.
						TransferStocksEvents.LastFromLocationText = fromLocation;
					}
				}
			}
			catch (Exception exc)
			{
				AppLogic.HandleException (exc);
			}
		}
		
		/// <summary>
		/// Unlike the source, the destination warehouse is not checked against the warehouse of the
		/// order line.
		/// </summary>
		public void OnTextToLocation_Validating( string toLocation)
		{
			try
			{
				if (Screen.IsToLocationEnabled) 
				{
					myToLocation = null;
					myToWarehouse = null;
				}
				if (string.IsNullOrEmpty(toLocation))
				{
					return;
				}

				BXMobileLMSData.BinLocation binLocation = GetBinLocation(toLocation);
        // Stored before any check, so it holds null when the text is a warehouse or is unknown.
        AppLogic.LastSTRequestDestination = binLocation;
				if (binLocation == null)
				{
					BXMobileLMSData.Warehouse warehouse = GetWarehouse(toLocation);
					if (warehouse == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", toLocation));
						Screen.FocusOnToLocation();
					}
					else if (warehouse.BinActivated == false)
						myToWarehouse = warehouse;
					else
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", toLocation));
						Screen.FocusOnToLocation();
					}
				}
				else
				{	
					Screen.SetToBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty), isRecommended: false);
					myToLocation = binLocation;
					myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
					TransferStocksEvents.LastToLocationText = toLocation;
				}
			}
			catch (Exception exc)
			{
				AppLogic.HandleException (exc);
			}
		}

		/// <summary>
		/// The source is cleared whenever its field is enabled. The destination stays in place when
		/// StickyDestinationLocationForTransfers is true, so the next transfer reuses it. The
		/// warehouse fields are not reset here.
		/// </summary>
		protected virtual void ClearFieldsAndSetFocus()
		{
			if (Screen.IsFromLocationEnabled)
			{
				myFromLocation = null;
				Screen.ClearFromLocation();
			}
			
			if (Screen.IsToLocationEnabled && AppLogic.Configuration.StickyDestinationLocationForTransfers == false) 
			{
				myToLocation = null;
				Screen.ClearToLocation();
			}

			Screen.IsFocusingEnabled = true;
			Screen.FocusOnFirstEmptyControl();
		}
	}
}
