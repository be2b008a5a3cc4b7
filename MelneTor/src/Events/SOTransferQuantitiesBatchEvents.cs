/*
 * Screen logic for moving batch-managed stock for one sales order line, holding the pending
 * transfer lines in memory until Done. OnActivate sets up the source warehouse, an optional sticky
 * destination and any scanned batch or quantity, then calls OnReload. OnReload loads the lines
 * from the service once, drops lines with no positive quantity and sends copies and totals to the
 * screen. Add and Update check the locations, convert the entered quantity to inventory units and
 * check stock, then merge into a matching line or append a new one. Done sends every line for
 * preparation, or deletes prepared transactions when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
	/// <summary>
	/// Shares myFromLocation, myToLocation, myFromWarehouse, myToWarehouse and myItemCode with the
	/// base events class; every route check and line match here reads them.
	/// </summary>
	public class SOTransferQuantitiesBatchEvents : SOTransferQuantitiesBaseEvents
	{
		/// <summary>
		/// Stays null until the first OnReload, which fills it from the service or with an empty
		/// list. Quantities are kept in inventory units. The lookup and Add/Update methods use it
		/// without a null check, so OnReload must run first.
		/// </summary>
		private List<BinStockTransferBatch> myTransfers;

		/// <summary>
		/// Is set after a batch lookup succeeds, from a batch barcode or from a prefilled unique
		/// batch. It is reset to null on clear and at the start of batch validation; CheckLocations
		/// refuses to continue while it is null.
		/// </summary>
		private string myBatchNumber;

		/// <summary>
		/// Holds the amount as typed, in the selected UoM; it is only converted to inventory units
		/// when a line is stored or checked.
		/// </summary>
		private decimal myQuantity;

		/// <summary>
		/// Casts on every read, so the screen held by the base class must implement this interface.
		/// </summary>
		protected new ITransferStocksQuantitiesBatchScreen Screen
		{
			get { return (ITransferStocksQuantitiesBatchScreen) base.Screen; }
			set { base.Screen = value; }
		}

		/// <summary>
		/// Write through this property rather than the field so the screen shows the same value;
		/// ClearFieldsAndSetFocus and the validators depend on that.
		/// </summary>
		private decimal Quantity
		{
			get { return myQuantity; }
			set
			{
				myQuantity = value;
				Screen.SetQuantity(myQuantity);
			}
		}
		
		/// <summary>
		/// Falls back only when the selected code is null, not when it is empty. The result is part
		/// of the key used to match existing lines.
		/// </summary>
		public string UoM
		{
			get { return SelectedUoMGroupDetailsUoMCode ?? SelectedSalesOrderLine.UoMCode; }
		}

		/// <summary>
		/// Sums every line whatever its route, batch or UoM.
		/// </summary>
		private decimal TotalSelectedQuantity
		{
			get
			{
				decimal result = 0;
				if (myTransfers != null)
				{
					result += myTransfers.Sum(t => t.Quantity);
				}
				// Rounds to the number format's decimal digits, e.g. with 2 digits 1.004 + 2 gives
				// 3.00.
				return Math.Round(result, Util.NFI.NumberDecimalDigits);
			}
		}

		/// <summary>
		/// The order of calls matters: the from warehouse and any sticky destination must be set
		/// before OnReload, and the preselected bin and batch are validated only after the focus
		/// flag is released.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
			// While this flag is set, OnFocused_Changed does not copy a row into the entry fields.
			myPreventFocusChange = true;
			
			Item item = GetItem(SelectedSalesOrderLine.ItemCode); 
			Screen.SetDisplayData(item.ItemCode, item.ItemName, null);

			Warehouse fromWarehouse = GetWarehouse(SelectedSalesOrderLine.WarehouseCode);
			// The from-bin field is enabled only for bin-activated warehouses. myFromWarehouse is
			// always the line's warehouse at this point.
			if (fromWarehouse.BinActivated)
			{
				Screen.EnableBinLocationFrom();
			}
			else
			{
				Screen.DisableBinLocationFrom(fromWarehouse.WarehouseCode);
			}
			myFromWarehouse = fromWarehouse;

			// Reuses the last destination so the user does not retype it for each line. Only the
			// bin code is shown here; the warehouse comes from the stored location.
			if (AppLogic.Configuration.StickyDestinationLocationForTransfers && AppLogic.LastSTRequestDestination != null)
			{
				myToLocation = AppLogic.LastSTRequestDestination;
				myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
				Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
			}

			// Resets before the barcode fill, so on later activations the quantity starts at zero.
			Quantity = 0.0m;
			
			// A batch barcode decoded before the screen opened is applied only once.
			if (myFirstActivation)
			{
				FillFieldsByGS1128();
			}
			OnReload();
			
			myPreventFocusChange = false;
			myFirstActivation = false;
			
			// A bin chosen elsewhere and stored on AppLogic.Me is shown and validated like typed
			// input. The stored value is cleared below so it is used once.
			if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
			{
				Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
				OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
			}

			// The stored batch is cleared by OnTextBatch_Validating itself.
			if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
			{
				Screen.SetBatchNumber(AppLogic.Me.SelectedBatchNumber, false);
				OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
			}
			
			// Clears AppLogic.SelectedItem, set outside this class, so a later screen does not see
			// it.
			AppLogic.SelectedItem = null;
			AppLogic.Me.SelectedBinLocationCode = null;
		}

		/// <summary>
		/// Rebuilds the repeater and totals from myTransfers. The service is called only while the
		/// list is null, so lines added or changed locally survive later reloads.
		/// </summary>
		public void OnReload()
		{
			Item item = GetItem(SelectedSalesOrderLine.ItemCode);
			string defaultUoMToBeDisplayed = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? item.InventoryUoMName : AppLogic.OverrideUoMCode;
			try
			{
				Screen.SetCursorToWait();
				using (LMSServices svc = new LMSServices())
				{
					// Asks the service for the transactions already stored for this sales order
					// line as stock transfers, converted to batch transfer lines.
					if (myTransfers == null && SelectedSalesOrder != null && SelectedSalesOrderLine != null)
					{
						myTransfers = svc.Services.GetMobileTransactionsConvertedToBatchTransfers(
							AppLogic.BLRequestCtx,
							SelectedSalesOrder.DocEntry,
							SelectedSalesOrderLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
					}
					if (myTransfers == null)
					{
						myTransfers = new List<BinStockTransferBatch>();
					}

					// Drops lines at zero or below. This is how an Update to 0, or an Add that
					// brings a line down to 0, removes that line.
					myTransfers.RemoveAll(stock => stock.Quantity <= 0);
					foreach (var stock in myTransfers)
					{
						// For a negative UoMEntry the multiplier is 1/ItemsPerUnit, e.g. 12 items
						// per unit gives 1/12. Otherwise it comes from the line's UoM.
						stock.QtyMultiplier = SelectedSalesOrderLine.UoMEntry < 0
							                      ? 1/SelectedSalesOrderLine.ItemsPerUnit
							                      : GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
					}
					// The repeater receives new objects, so myTransfers itself is not handed to
					// the screen.
					var list = new List<BinStockTransferBatch>();
					foreach (var transfer in myTransfers)
					{
						list.Add(new BinStockTransferBatch
						         	{
						         		FromBinInternalNumber = transfer.FromBinInternalNumber,
						         		FromBinLocationCode = transfer.FromBinLocationCode,
						         		FromWarehouseCode = transfer.FromWarehouseCode,
						         		BatchInternalNumber = transfer.BatchInternalNumber,
						         		BatchNumber = transfer.BatchNumber,
						         		CardCode = transfer.CardCode,
						         		ItemCode = transfer.ItemCode,
						         		ItemName = transfer.ItemName,
						         		ItemType = transfer.ItemType,
						         		QtyMultiplier = transfer.QtyMultiplier,
						         		Quantity = transfer.Quantity,
						         		ToBinInternalNumber = transfer.ToBinInternalNumber,
						         		ToBinLocationCode = transfer.ToBinLocationCode,
						         		ToWarehouseCode = transfer.ToWarehouseCode,
						         		UoM = transfer.UoM
						         	});
					}

					Screen.FillDataRepeater(list);

					// Makes sure a UoM selection exists before it is used for display and
					// conversion.
					if (AppLogic.SelectedUoMGroupDetails == null)
					{
						FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);
					}

					// An OverrideQuantity of zero means the line's remaining open quantity is
					// shown as the target.
					decimal openQty = (AppLogic.OverrideQuantity == 0
						                   ? SelectedSalesOrderLine.RemainingOpenQuantity
						                   : AppLogic.OverrideQuantity);
					// Divides inventory amounts into the shown UoM. For a negative UoMEntry with
					// 12 items per unit, a selected total of 36 shows as 3. Otherwise a multiplier
					// of 0.5 gives a factor of 2.
					decimal conversionFactor = (SelectedSalesOrderLine.UoMEntry < 0)
						                           ? SelectedSalesOrderLine.ItemsPerUnit
						                           : ((decimal)1 / GetFromInventoryQtyMultiplier(myItemCode, AppLogic.OverrideUoMCode));
					Screen.FillTotalQuantity(openQty / conversionFactor, TotalSelectedQuantity / conversionFactor, 1, AppLogic.OverrideUoMCode);
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs even if loading failed, so the UoM label and cursor are always restored.
				Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? defaultUoMToBeDisplayed : SelectedUoMGroupDetailsUoMCode);
				TrySetCursorToDefault();
			}
		}

		/// <summary>
		/// Takes the batch and quantity from a decoded batch barcode. The batch is not looked up
		/// here; QuantitiesAvailable looks it up when Add or Update runs.
		/// </summary>
		protected void FillFieldsByGS1128()
		{
			if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
				Screen.SetBatchNumber(myBatchNumber, false);
				Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
			}
		}

		/// <summary>
		/// neededQty is the total for the current batch and route in inventory units. It must pass
		/// two checks: stock minus what is already prepared for this line, and warehouse-wide stock
		/// minus what other documents have allocated. On failure it shows a message and returns
		/// false; exceptions are handled and also give false.
		/// </summary>
		private bool QuantitiesAvailable(decimal neededQty)
		{
			try
			{
				// Rounding matches TotalSelectedQuantity, so the comparisons use the shown
				// precision.
				neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

				string fromWarehouseCode = SelectedSalesOrderLine.WarehouseCode;
				int soDocEntry = SelectedSalesOrderLine.DocEntry;
				int soLineNum = SelectedSalesOrderLine.LineNumber;
				int myDocType = VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder);
				using (LMSServices svc = new LMSServices())
				{
					Batch batch = svc.Services.GetBatch(AppLogic.BLRequestCtx, myItemCode, myBatchNumber);
					if (batch == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", myBatchNumber));
						return false;
					}

					// Int32.MinValue as the bin stands for no chosen bin. The warehouse is the
					// sales order line's warehouse, not myFromWarehouse.
					decimal stockedQty = svc.Services.GetAvailableBatchStockQuantity(AppLogic.BLRequestCtx, (myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue), fromWarehouseCode, myItemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);
					decimal preparedQty = svc.Services.GetPreparedBatchStockQuantity(AppLogic.BLRequestCtx, (myFromLocation != null ? myFromLocation.InternalNumber : int.MinValue), fromWarehouseCode, myItemCode, batch.BatchNumber, soDocEntry, soLineNum, myDocType);
					// For example: stocked 10, prepared 4, needed 7 gives 6 < 7, so it fails. The
					// message lists the prepared amount only when it is above zero.
					if ((stockedQty - preparedQty) < neededQty)
					{
						string msg = preparedQty > 0
							             ? AppLogic.TranslateText("NotEnoughStockForItem", myItemCode, stockedQty, preparedQty,
							                                      stockedQty - preparedQty, neededQty)
							             : AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, stockedQty);
						AppLogic.ShowErrorMessage(msg);
						return false;
					}

					// Int32.MinValue is passed for the bin whatever bin is chosen, so this amount
					// is checked across the warehouse.
					decimal availableQty = svc.Services.GetAvailableBatchStockQuantity(AppLogic.BLRequestCtx, int.MinValue, fromWarehouseCode, myItemCode, batch.BatchNumber, AppLogic.Me.Employee.BranchId);
					Dictionary<int, decimal> allocatedStocks = (batch != null) ? svc.Services.GetAllocatedBatchStocks(AppLogic.BLRequestCtx, fromWarehouseCode, myItemCode, batch.SysNumber, soDocEntry, soLineNum, myDocType) : null;
					// Quantities held by other documents are summed as locked; no allocations
					// means nothing is locked.
					decimal lockedQty = (allocatedStocks != null && allocatedStocks.Count > 0) ? allocatedStocks.Values.Sum() : 0m;
					if ((availableQty - lockedQty) < neededQty)
					{
						// Builds the list of allocating documents for the message, e.g. keys 101
						// and 205 become "101, 205" once the trailing ", " is cut.
						String transactions = String.Empty;
						if (allocatedStocks != null && allocatedStocks.Count > 0)
						{
							foreach (int docEntry in allocatedStocks.Keys)
							{
								transactions += docEntry + ", ";
							}
							if (transactions.Length > 1)
							{
								transactions = transactions.Substring(0, transactions.Length - 2);
							}
						}
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem", myItemCode, availableQty, lockedQty, transactions));
						return false;
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
				return false;
			}
		}

		/// <summary>
		/// Checks, in order, that both ends are filled, that the ends differ, that bin-activated
		/// warehouses have a bin and that a batch is set. As a side effect it fills a missing
		/// warehouse from the chosen bin's warehouse, which the later checks and line building rely
		/// on.
		/// </summary>
		private bool CheckLocations()
		{
			if (myFromLocation == null && myFromWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("FromBinLocation"));
				return false;
			}
			if (myToLocation == null && myToWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("ToBinLocation"));
				return false;
			}
			// Only bin codes are compared, not their warehouses.
			if (myToLocation != null && myFromLocation != null && myFromLocation.BinLocationCode == myToLocation.BinLocationCode)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
				return false;
			}
			// Without any bins, the two warehouse objects are compared with ==.
			if (myToLocation == null && myFromLocation == null && myFromWarehouse == myToWarehouse)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
				return false;
			}

			// After the first check, myFromWarehouse is null only when a from bin exists, so this
			// fills it before BinActivated is read.
			if (myFromWarehouse == null && myFromLocation != null)
			{
				myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);
			}
			if (myFromWarehouse.BinActivated && myFromLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));
				return false;
			}

			if (myToWarehouse == null && myToLocation != null)
			{
				myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
			}
			if (myToWarehouse.BinActivated && myToLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));
				return false;
			}

			// Comes last, so location errors are reported before a missing batch.
			if (myBatchNumber == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BatchNumber"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the first line with the same route, batch, item and UoM. For each end, the bin
		/// code is compared when a bin is chosen, otherwise the warehouse code. The batch is
		/// compared case-insensitively; the UoM needs an exact match, unlike GetSelectedQuantity,
		/// which treats null and empty as equal.
		/// </summary>
		private BinStockTransferBatch GetBinStockTransferIfAlreadyAdded()
		{
			if (myFromLocation != null && myToLocation != null)
			{
				return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode
				                                       && t.ToBinLocationCode == myToLocation.BinLocationCode
				                                       && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                       && t.ItemCode == myItemCode
				                                       && t.UoM == UoM);
			}
			if (myFromLocation == null && myToLocation != null)
			{
				return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode
				                                       && t.ToBinLocationCode == myToLocation.BinLocationCode
				                                       && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                       && t.ItemCode == myItemCode
				                                       && t.UoM == UoM);
			}
			if (myFromLocation != null && myToLocation == null)
			{
				return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode
				                                       && t.ToWarehouseCode == myToWarehouse.WarehouseCode
				                                       && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                       && t.ItemCode == myItemCode
				                                       && t.UoM == UoM);
			}
			return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode
			                                       && t.ToWarehouseCode == myToWarehouse.WarehouseCode
			                                       && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
			                                       && t.ItemCode == myItemCode
			                                       && t.UoM == UoM);
		}

		/// <summary>
		/// Sums the lines for the current route, batch and item. With ignoreUoM true it counts
		/// every UoM; with false it counts only the current UoM, with null and empty treated as the
		/// same.
		/// </summary>
		private decimal GetSelectedQuantity(bool ignoreUoM)
		{
			List<BinStockTransferBatch> transfers = null;
			if (myFromLocation != null && myToLocation != null)
			{
				transfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode
				                                   && t.ToBinLocationCode == myToLocation.BinLocationCode
				                                   && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                   && t.ItemCode == myItemCode
				                                   && (ignoreUoM || t.UoM == UoM || (String.IsNullOrEmpty(t.UoM) && String.IsNullOrEmpty(UoM)))).ToList();
			}
			else if (myFromLocation == null && myToLocation != null)
			{
				transfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode
				                                   && t.ToBinLocationCode == myToLocation.BinLocationCode
				                                   && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                   && t.ItemCode == myItemCode
				                                   && (ignoreUoM || t.UoM == UoM || (String.IsNullOrEmpty(t.UoM) && String.IsNullOrEmpty(UoM)))).ToList();
			}
			else if (myFromLocation != null && myToLocation == null)
			{
				transfers = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode
				                                   && t.ToWarehouseCode == myToWarehouse.WarehouseCode
				                                   && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                   && t.ItemCode == myItemCode
				                                   && (ignoreUoM || t.UoM == UoM || (String.IsNullOrEmpty(t.UoM) && String.IsNullOrEmpty(UoM)))).ToList();
			}
			else
			{
				transfers = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode
				                                   && t.ToWarehouseCode == myToWarehouse.WarehouseCode
				                                   && t.BatchNumber.ToLower() == myBatchNumber.ToLower()
				                                   && t.ItemCode == myItemCode
				                                   && (ignoreUoM || t.UoM == UoM || (String.IsNullOrEmpty(t.UoM) && String.IsNullOrEmpty(UoM)))).ToList();
			}
			// An empty match gives 0.
			return transfers != null ? transfers.Sum(t => t.Quantity) : 0;
		}

		/// <summary>
		/// Adds the converted quantity to a matching line or appends a new one, then reloads,
		/// clears the fields and may finish the screen.
		/// </summary>
		public void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive()) return;
			if (!CheckLocations()) return;
			// Zero is ignored without a message. A negative amount is allowed so an existing line
			// can be reduced.
			if (myQuantity == 0)
			{
				return;
			}

			// Without a UoM selection the amount is multiplied by ItemsPerUnit, e.g. 3 × 12 = 36.
			decimal qty = AppLogic.SelectedUoMGroupDetails != null
				              ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
				              : myQuantity*SelectedSalesOrderLine.ItemsPerUnit;
			// Looked up before the stock check so a reduction can be rejected first.
			BinStockTransferBatch transferAlreadyAdded = GetBinStockTransferIfAlreadyAdded();
			// For example: an existing line of 10 with -4 entered becomes 6, while -12 entered
			// would give -2 and is rejected. With no matching line, a negative amount is appended,
			// and OnReload then drops that line.
			if (transferAlreadyAdded != null && transferAlreadyAdded.Quantity + qty < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			// Checks the whole amount for this batch and route across all UoMs plus the new
			// amount, e.g. 20 already added + 5 needs 25 available.
			if (!QuantitiesAvailable(GetSelectedQuantity(true) + qty)) return;

			// AddNewBinStockTransferToMyTransfers recomputes the amount from myQuantity rather
			// than using qty.
			if (transferAlreadyAdded == null)
			{
				AddNewBinStockTransferToMyTransfers();
			}
			else
			{
				transferAlreadyAdded.Quantity += qty;
			}
			OnReload();
			ClearFieldsAndSetFocus();
			CheckQuantitiesDone();
		}

		/// <summary>
		/// Replaces the matching line's amount instead of adding to it. The stock check runs before
		/// the line is looked up.
		/// </summary>
		public void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive()) return;
			if (!CheckLocations()) return;

			// Zero passes this check: the line is set to 0 and OnReload then drops it.
			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			decimal qty = AppLogic.SelectedUoMGroupDetails != null
				              ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
				              : myQuantity*SelectedSalesOrderLine.ItemsPerUnit;
			// Amount of this batch and route after the change: all its lines minus the current
			// entry's old amount plus the new one, e.g. 30 selected, old entry 10, new 15 gives 35.
			decimal sumAllTransfers = GetSelectedQuantity(true) + qty - GetSelectedQuantity(false);

			// A failed check leaves myTransfers unchanged.
			if (!QuantitiesAvailable(sumAllTransfers)) return;
			BinStockTransferBatch transferAlreadyAdded = GetBinStockTransferIfAlreadyAdded();
			if (transferAlreadyAdded == null)
			{
				AddNewBinStockTransferToMyTransfers();
			}
			else
			{
				// Sets rather than adds, so the stored amount equals the newly converted quantity.
				transferAlreadyAdded.Quantity = qty;
			}
			OnReload();
			ClearFieldsAndSetFocus();
			CheckQuantitiesDone();
		}
		
		/// <summary>
		/// Finishes the screen automatically once the selected total reaches the target, unless the
		/// configuration turns this off.
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
				return;
			
			if (SelectedSalesOrderLine == null)
				return;
			
			// When the screen shows a target total, the selected total must equal OverrideQuantity
			// once both are formatted with QuantityFormat.
			if (Screen.HasTotalQuantity)
			{
				decimal totalSelectedQtyUoM = TotalSelectedQuantity;
				if (totalSelectedQtyUoM.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					OnButtonDone_Click();
				}
			}
			else
			{
				decimal remainingQty = SelectedSalesOrderLine.RemainingOpenQuantity;
				decimal totalSelectedQtyUoM = TotalSelectedQuantity;
				// Otherwise it finishes when the total reaches at least remaining × ItemsPerUnit,
				// e.g. remaining 2 with 12 items per unit finishes at 24. Both sides are parsed
				// from formatted strings, so they are compared at the shown precision.
				if (decimal.Parse(totalSelectedQtyUoM.ToString(QuantityFormat)) >= decimal.Parse((remainingQty * SelectedSalesOrderLine.ItemsPerUnit).ToString(QuantityFormat)))
				{
					OnButtonDone_Click();
				}
			}
		}

		/// <summary>
		/// Uses the Quantity property so the screen is reset too. The batch is cleared both in the
		/// field and on the screen before the base class clears the rest.
		/// </summary>
		protected override void ClearFieldsAndSetFocus()
		{
			// Clear
			Quantity = 0.0m;
			myBatchNumber = null;
			Screen.ClearBatchNumber();
			base.ClearFieldsAndSetFocus();
		}

		/// <summary>
		/// Builds a line from the current selection. An empty bin code and Int32.MinValue mark an
		/// end without a bin, and a missing warehouse falls back to the bin's warehouse. The amount
		/// is converted the same way Add and Update convert it.
		/// </summary>
		private void AddNewBinStockTransferToMyTransfers()
		{
			Item item = GetItem(SelectedSalesOrderLine.ItemCode);
			myTransfers.Add(new BinStockTransferBatch
				                {
					                CardCode = SelectedSalesOrder.CardCode,
					                FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : string.Empty,
					                FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue,
					                FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
					                ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : string.Empty,
					                ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : Int32.MinValue,
					                ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
					                BatchNumber = myBatchNumber,
					                ItemCode = myItemCode,
					                ItemName = item.ItemName,
					                ItemType = ItemType.Batch,
					                Quantity = (AppLogic.SelectedUoMGroupDetails != null
						                            ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
						                            : myQuantity*SelectedSalesOrderLine.ItemsPerUnit),
					                UoM = UoM
				                });
		}

		public void OnTextUoM_Pressed()
		{
			OpenUoMSelectionForItem(myItemCode);
		}
		
		/// <summary>
		/// Ends the screen by sending the lines for preparation, or by deleting prepared
		/// transactions when no line is left. OnCancel_Pressed is reached only when neither a
		/// check, a failed preparation nor an exception returned first.
		/// </summary>
		public void OnButtonDone_Click()
		{
			if (!IsServerConnectionAlive()) return;
			try
			{
				// With a target shown, a total that does not match at display precision keeps the
				// screen open with a warning.
				if (Screen.HasTotalQuantity && TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
					return;
				}

				// Each line becomes one transaction parameter set that carries its own batch
				// number.
				if (myTransfers.Count > 0)
				{
					// Sets the override quantity to the selected total once preparation succeeds.
					List<MobileTransactionParameters> parameters = myTransfers.Select(
						transfer =>
						NewMobileTransactionParametersForTransfer(transfer, null, transfer.BatchNumber))
						.ToList();
					
					// A false result keeps the screen and the list as they are.
					if( !TransferStocksPrepareLine(parameters))
						return;
					AppLogic.OverrideQuantity = TotalSelectedQuantity;
				}
				else if (SelectedSalesOrderLine != null)
				{
					// An empty list removes anything prepared earlier for this sales order line as
					// a stock transfer.
					using (LMSServices svc = new LMSServices())
					{
						svc.Services.DeletePreparedTransactions(
							AppLogic.BLRequestCtx,
							SelectedSalesOrderLine.DocEntry,
							SelectedSalesOrderLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
				return;
			}
			// Exceptions return above, so the screen is left open after an error.
			OnCancel_Pressed();
		}

		/// <summary>
		/// Resolves typed or scanned text to a batch that the server knows for this item.
		/// myBatchNumber stays null unless the lookup succeeds.
		/// </summary>
		public void OnTextBatch_Validating(string batchText)
		{
			try
			{
				// Clears first, so empty or invalid input leaves no batch set.
				AppLogic.Me.SelectedBatchNumber = null;
				myBatchNumber = null;
				if (string.IsNullOrEmpty(batchText)) return;

				using (LMSServices svc = new LMSServices())
				{
					// The decoded barcode is stored on AppLogic.Me, where FillFieldsByGS1128,
					// OnFocused_Changed and the quantity validator read it later.
					AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
					string barCodeValue;
					if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
					{
						if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return;
						}
						if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return;
						}
						barCodeValue = AppLogic.Me.BarCodeDecoded.BatchNumber;
					}
					else
					{
						// For a non-batch barcode the decoded value is looked up as the batch; if
						// decoding returned null, an empty string is looked up.
						barCodeValue = AppLogic.Me.BarCodeDecoded != null
							               ? AppLogic.Me.BarCodeDecoded.Value
							               : "";
					}
					// A lookup that finds nothing leaves the typed text on the screen and moves
					// focus back to the batch field.
					Batch batch = svc.Services.GetBatch(AppLogic.BLRequestCtx, myItemCode, barCodeValue);
					
					if (batch == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", barCodeValue));
						Screen.FocusOnBatchNumber();
						return;
					}
					
					// Stores the batch number the server returns rather than the typed text.
					myBatchNumber = batch.BatchNumber;
					if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
					{
						Screen.SetBatchNumber(myBatchNumber, false);
						// A zero quantity in the barcode keeps the quantity already entered.
						if (AppLogic.Me.BarCodeDecoded.Quantity != 0.0m)
						{
							Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Runs the base validation first, then may prefill the batch.
		/// </summary>
		public override void OnTextFromLocation_Validating(string fromLocation)
		{
			base.OnTextFromLocation_Validating(fromLocation);
			try
			{
				string batchNumberToFill = null;
				// When enabled, asks for the only batch of the item at the typed bin, or at the
				// line's warehouse when the text is empty. A batch found this way is set without
				// going through OnTextBatch_Validating.
				if (SelectedSalesOrderLine != null && AppLogic.Configuration.PrefillUniqueBatchesForIssues)
				{
					batchNumberToFill =
						GetUniqueBatchForItemAndBinOrWarehouse(SelectedSalesOrderLine.ItemCode,
						                                       String.IsNullOrEmpty(fromLocation)
							                                       ? SelectedSalesOrderLine.WarehouseCode
							                                       : fromLocation);
					if (!string.IsNullOrEmpty(batchNumberToFill))
					{
						myBatchNumber = batchNumberToFill;
						Screen.SetBatchNumber(batchNumberToFill, false);
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Sets Quantity from a batch barcode, an item barcode or a typed number. It starts at 0 so
		/// any rejected input leaves zero. When DecodeBarCode returns null the text is not parsed
		/// and Quantity stays 0.
		/// </summary>
		public void OnTextQuantity_Validating(string text)
		{
			Quantity = 0;
			if (string.IsNullOrEmpty(text))
				return;

			AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
			// A batch barcode must list the current item; its quantity is then used as given.
			if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
					Quantity = 0;
					return;
				}
				Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
			}
			else if (AppLogic.Me.BarCodeDecoded != null)
			{
				// An item barcode counts as one unit of the barcode's UoM and switches the UoM
				// selection when the barcode has one.
				Item item = GetItem(myItemCode);
				UoM uom;
				if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
				{
					if (uom != null)
					{
						AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
						Screen.SetUoMText(uom.UoMName);
					}
					// With PostQuantityWhenScanningBarCode on, each scan is added at once through
					// the normal Add checks.
					Quantity = 1;
					if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
					{
						OnButtonAdd_Click();
					}
					return;
				}
				// The decimal separator is changed through Util before parsing; text that still
				// does not parse is reported as an unknown barcode for the item.
				text = Util.ReplaceDecimalSeparator(text);
				if (Util.DecimalParseable(text))
					Quantity = Util.DecimalParse(text);
				else
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, myItemCode));
					Quantity = 0;
					Screen.FocusOnQuantity();
				}
			}
		}

		/// <summary>
		/// Opens the stock info screen for the current item and batch, filtered to the chosen bin.
		/// </summary>
		public void OnFindStocks_Pressed()
		{
			if (!IsServerConnectionAlive()) return;
			// Searches the chosen from warehouse first, then the line's warehouse, and passes null
			// when neither exists.
			string warehouseToSearch = myFromWarehouse != null
				                           ? myFromWarehouse.WarehouseCode
				                           : SelectedSalesOrderLine != null
					                             ? SelectedSalesOrderLine.WarehouseCode
					                             : null;
			AppLogic.NewStockInfoScreen(warehouseToSearch, myFromLocation != null ? myFromLocation.BinLocationCode : null,
			                            myItemCode, myBatchNumber, AppLogic.Configuration.AllowSelectingFindStocksLocation,
			                            AppLogic.Configuration.AllowSelectingFindStocksBatch);
		}

		/// <summary>
		/// Copies the focused row's UoM, locations and batch into the entry fields, but not its
		/// quantity. With a sticky destination, while the focus flag is set, or with no row, it
		/// only resets the quantity.
		/// </summary>
		public void OnFocused_Changed(BinStockTransferBatch batchStockTransfer)
		{
			if (!myPreventFocusChange && !AppLogic.Configuration.StickyDestinationLocationForTransfers && batchStockTransfer != null)
			{
				//Change UoM to the UoM of the transfer
				Item item = GetItem(batchStockTransfer.ItemCode);
				AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, batchStockTransfer.UoM);

				// An empty bin code means the row moves stock between warehouses, so the warehouse
				// code is shown instead.
				string fromLocation = !String.IsNullOrEmpty(batchStockTransfer.FromBinLocationCode)
					                      ? batchStockTransfer.FromBinLocationCode
					                      : batchStockTransfer.FromWarehouseCode;
				string toLocation = !String.IsNullOrEmpty(batchStockTransfer.ToBinLocationCode)
					                    ? batchStockTransfer.ToBinLocationCode
					                    : batchStockTransfer.ToWarehouseCode;
				Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? batchStockTransfer.UoM : SelectedUoMGroupDetailsUoMCode);
				Screen.FillAndValidateLocations(fromLocation, toLocation, batchStockTransfer.BatchNumber);
			}
			else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				// Keeps a quantity that came from a scanned batch barcode and clears any other.
				Quantity = 0;
			}
		}
	}
}
