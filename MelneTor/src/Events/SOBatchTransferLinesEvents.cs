/*
 * Lets a user scan batches, collect their bin stock as pending transfers for the selected sales
 * order, and save them as stock-transfer mobile transactions into one destination bin. OnReload
 * fetches the order lines from the server, and UpdateAllLines merges the session-wide
 * AppLogic.Me.SelectedBatchStockTransfers list into them before the screen is refilled. Scans,
 * deletes and focus changes all edit that shared list or the working line list, then reload.
 * OnDone_Pressed replaces the saved transactions for the order and, on success, clears all session
 * selections through OnCancel_Pressed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using VelmeDor;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

namespace MelneTor.Events
{
	/// <summary>
	/// Per-screen state lives in the fields, while selections shared with other screens live on
	/// AppLogic.Me and AppLogic.
	/// </summary>
	public class SOBatchTransferLinesEvents: EventsBase
	{
		/// <summary>
		/// Marker line number: it is the base line of every saved transaction, and the line and
		/// visual number of lines that match no order line for their item and warehouse; such lines
		/// show an empty line number.
		/// </summary>
		private const int SOBatchTransferBaseLineNum = -999;
		/// <summary>
		/// Working list: server lines plus lines added for unmatched transfers, replaced wholesale
		/// by each reload and by MergeLinesWithSameBatches.
		/// </summary>
		private List<SalesOrderLine> mySalesOrderLines;
		/// <summary>
		/// Compared by reference with AppLogic.SelectedUoMGroupDetails so FillSalesOrderLines is
		/// told whether the unit group changed since the last fill.
		/// </summary>
		private UoMGroupDetails myLastSelectedUoMGroupDetails;
		/// <summary>
		/// True until the first OnActivate completes, so saved transactions are loaded into the
		/// transfer list only once.
		/// </summary>
		private bool myFirstActivation = true;
		/// <summary>
		/// Destination bin; null when none was entered or the last entry did not resolve, which
		/// blocks OnDone_Pressed while transfers exist.
		/// </summary>
		private BinLocation myBinLocationTo;
		/// <summary>
		/// Last scanned batch number, used only to order matching lines first in GetSOLinesForUI.
		/// </summary>
		private string myBatchNumber;
		/// <summary>
		/// Set during OnDelete_Pressed so focus events raised while the list is rebuilt do not
		/// replace the selected line.
		/// </summary>
		private bool PreventFocusChange = false;
		/// <summary>
		/// Determines whether sscanned item will be first selected object in the list.
		/// </summary>
		private bool LastScannedBatchFirst = true;

		protected new ISOBatchTransferLinesScreen Screen
		{
			// The cast throws if the base screen is not this screen type.
			get { return (ISOBatchTransferLinesScreen)base.Screen; }
			set { base.Screen = value; }
		}

		private string UoM
		{
			get
			{
				// Falls back to the selected line's unit code, and to an empty string when no line
				// is selected.
				return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.Me.SelectedSalesOrderLine == null ? string.Empty : AppLogic.Me.SelectedSalesOrderLine.UoMCode);
			}
		}


		#region Overrides

		/// <summary>
		/// Called every time the screen is activated.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
			Screen.SetDocNumberText(AppLogic.Me.SelectedSalesOrder.DocNum);
			// Runs before the flag is cleared, so this first reload loads the saved transfers and
			// restores the destination bin.
			OnReload(true);
			myFirstActivation = false;
			// Cleared after the reload so the item selection is reset each time the screen is
			// activated.
			AppLogic.SelectedItem = null;
		}

		#endregion


		/// <summary>
		/// Thin wrapper over GetItem, used when building the display rows.
		/// </summary>
		public Item GetLineItem(string itemCode)
		{
			return GetItem(itemCode);
		}

		/// <summary>
		/// isActivation false means a reload after a scan or delete, which always restores the
		/// previous focus.
		/// </summary>
		public void OnReload(bool isActivation)
		{
			if (!IsServerConnectionAlive())
				return;

			// Focus is captured before the list is refilled so it can be restored at the end.
			string focusedItem = Screen.TryGetDataRepeaterFocusedItem();
			string focusedWH = Screen.TryGetDataRepeaterFocusedWH();
			string focusedBin = Screen.TryGetDataRepeaterFocusedBin();
			SalesOrderLine focusedSOLine = Screen.TryGetDataRepeaterFocusedOrderLine();
			
			try
			{
				Screen.SetCursorToWait();

				using (LMSServices services = new LMSServices())
				{
					mySalesOrderLines = services.Services.GetSalesOrderLines(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesOrder.DocEntry, true, true, false, AppLogic.Me.Employee.BranchId, AppLogic.Me.Employee.EmployeeID, null);

					if (myFirstActivation)
						AppLogic.Me.SelectedBatchStockTransfers = services.Services.GetMobileTransactionsConvertedToBatchTransfers(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesOrder.DocEntry, SOBatchTransferBaseLineNum, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

					if (myFirstActivation && AppLogic.Me.SelectedBatchStockTransfers != null && AppLogic.Me.SelectedBatchStockTransfers.Count > 0)
						OnTextBinLocationTo_Validating(AppLogic.Me.SelectedBatchStockTransfers[0].ToBinLocationCode);
				}

				if (focusedSOLine == null && mySalesOrderLines != null && mySalesOrderLines.Count > 0)
					focusedSOLine = mySalesOrderLines[0];

				if (AppLogic.SelectedUoMGroupDetails == null && mySalesOrderLines != null && mySalesOrderLines.Count > 0)
				{
					// Without a unit group, the focused line's item inventory unit is used,
					// falling back to its inventory unit name.
					Item item = GetItem(focusedSOLine.ItemCode);
					AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, item.InventoryUoM != null ? item.InventoryUoM.UoMCode : item.InventoryUoMName);
				}

				Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs even after a failed fetch: on first activation the selected line's own unit
				// code overrides the one chosen above.
				if (myFirstActivation && AppLogic.Me.SelectedSalesOrderLine != null)
				{
					Item item = GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode);
					AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, AppLogic.Me.SelectedSalesOrderLine.UoMCode);
					Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
				}

				// Recorded after the fills so the next fill only reports a change if the unit
				// group moves again.
				myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

				if (AppLogic.Me.SelectedSalesOrderLine != null || mySalesOrderLines != null && mySalesOrderLines.Count > 0)
				{
					SalesOrderLine focusedLine = AppLogic.Me.SelectedSalesOrderLine ?? focusedSOLine;

					// Seeds the shared batch selection from the focused line only when none is set
					// yet.
					if (string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber) && !string.IsNullOrEmpty(focusedLine.DistNumber))
						AppLogic.Me.SelectedBatchNumber = focusedLine.DistNumber;
				}

				// Merges the transfer list into whatever lines are held, even if the fetch failed.
				UpdateAllLines();
				TrySetCursorToDefault();
			}

			var screenName = AppLogic.Me.LastClosedScreenName;
			// Focus is restored when returning from a details or stock info screen, on
			// non-activation reloads, or when configuration asks for it.
			if ((!string.IsNullOrEmpty(screenName) && (screenName.Contains("DetailsScreen") || screenName.Contains("StockInfoScreen")))
				|| !isActivation
				|| AppLogic.Configuration.KeepFocusOnPreparedLine)
			{
				Screen.TrySetDataRepeaterFocusedItemAndLocation(focusedItem, focusedWH, focusedBin);
			}
		}

		/// <summary>
		/// Returns null when no lines are loaded, otherwise one display row per line.
		/// </summary>
		private List<SalesOrderLineUI> GetSOLinesForUI()
		{
			List<SalesOrderLineUI> soLinesUI = null;

			if (mySalesOrderLines != null)
			{
				var soLines = mySalesOrderLines;

				// Stable split: lines whose batch equals the scanned one, ignoring case, come
				// first in their original order, then all the rest.
				if (LastScannedBatchFirst && !string.IsNullOrEmpty(myBatchNumber))
				{
					soLines = new List<SalesOrderLine>();
					foreach (var l in mySalesOrderLines)
					{
						if (!string.IsNullOrEmpty(l.DistNumber) && l.DistNumber.ToLower() == myBatchNumber.ToLower())
							soLines.Add(l);
					}
					foreach (var l in mySalesOrderLines)
					{
						if (string.IsNullOrEmpty(l.DistNumber) || l.DistNumber.ToLower() != myBatchNumber.ToLower())
							soLines.Add(l);
					}
				}

				soLinesUI = new List<SalesOrderLineUI>();
				foreach (SalesOrderLine line in soLines)
				{
					var soLineUI = new SalesOrderLineUI();
					var item = GetLineItem(line.ItemCode);
					soLineUI.UILineStatus = line.LineStatus == VVLineStatus.VVLineStatusEnum.Open ? L.Open : L.Closed;
					// Lines numbered with the marker show no line number.
					soLineUI.UILineNumber = line.VisualOrder == SOBatchTransferBaseLineNum ? string.Empty : L.LineNumShort + line.VisualOrder;
					soLineUI.UIItemCode = L.ItemShort + ": " + line.ItemCode + " * " + item.ItemName;
					line.UIUoMCode = string.IsNullOrEmpty(line.UoMCode) ? item.InventoryUoMName : line.UoMCode;
					// Shows prepared, then remaining when nonzero, then the unit, such as "3 / 10
					// KG"; lines added for unmatched transfers have 0 remaining and show only the
					// prepared amount.
					soLineUI.UIQuantityDetails = line.PreparedForTransfer.ToString(QuantityFormat) + (line.RemainingOpenQuantity == 0 ? string.Empty : " / " + line.RemainingOpenQuantity.ToString(QuantityFormat)) + " " + line.UIUoMCode;
					soLineUI.UIDistNumber = line.DistNumber;
					// Because || binds tighter than ?:, this is true only when the line has no
					// available stock and the item is an inventory item.
					soLineUI.UIAvailableStocksInWarehouse = line.AvailableStocksInWarehouse || !item.IsInventoryItem ? false : true;
					soLineUI.UIWarehouse = string.IsNullOrEmpty(line.BinCode) ? L.WarehouseShort + ": " + line.WarehouseCode : L.FirstBin + ": " + line.BinCode;
					// Lines with 0 remaining count as prepared even at 0 prepared.
					soLineUI.UIIsPrepared = line.PreparedForTransfer >= line.RemainingOpenQuantity;
					soLineUI.UIUoMCode = line.UIUoMCode;
					SalesOrderLineUI.FillFieldsForUILine(soLineUI, line);
					soLinesUI.Add(soLineUI);
				}
			}

			return soLinesUI;
		}

		public void OnFindStocks_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			if (AppLogic.Me.SelectedSalesOrderLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			// The batch is passed only for batch-managed lines.
			AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedSalesOrderLine.WarehouseCode, null, AppLogic.Me.SelectedSalesOrderLine.ItemCode, AppLogic.Me.SelectedSalesOrderLine.ManageBatchNumbers ? AppLogic.Me.SelectedSalesOrderLine.DistNumber : string.Empty, false, false);
		}

		public void OnDetails_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			// Details need a selected line with a batch and a nonzero prepared amount, and at
			// least one pending transfer.
			if (AppLogic.Me.SelectedSalesOrderLine == null || string.IsNullOrEmpty(AppLogic.Me.SelectedSalesOrderLine.DistNumber) || AppLogic.Me.SelectedSalesOrderLine.PreparedForTransfer == 0 || AppLogic.Me.SelectedBatchStockTransfers == null || AppLogic.Me.SelectedBatchStockTransfers.Count < 1)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectACompletedLine"));
				return;
			}
			// The details screen reads the batch from the shared selection.
			AppLogic.Me.SelectedBatchNumber = AppLogic.Me.SelectedSalesOrderLine.DistNumber;
			AppLogic.NewSOBatchTransferDetailsScreen();
		}

		public void OnCancel_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			// Clears every selection shared through AppLogic, so the next screen starts without
			// this order's state.
			AppLogic.Me.SelectedBinLocationCode = null;
			AppLogic.Me.SelectedBatchNumber = null;
			AppLogic.SelectedUoMGroupDetails = null;
			AppLogic.OverrideUoMCode = null;
			AppLogic.Me.SelectedSalesOrderLine = null;
			AppLogic.Me.BarCodeDecoded = null;
			AppLogic.LastSTRequestDestination = null;
			AppLogic.Me.SelectedBatchStockTransfers = null;
			Screen.CloseScreen();
		}

		public void OnDone_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			// A destination is needed only when there is something to transfer; with none, the
			// saved transactions are just deleted.
			if (myBinLocationTo == null && AppLogic.Me.SelectedBatchStockTransfers != null && AppLogic.Me.SelectedBatchStockTransfers.Count > 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
				Screen.FocusOnBinLocationTo();
				return;
			}

			using (LMSServices services = new LMSServices())
			{
				// Existing transactions for the order's stock-transfer head code are deleted
				// first, so the saved set is replaced rather than added to.
				string headCode = services.Services.GetHeadCodeForSalesOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesOrder.DocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer), true, false);
				services.Services.DeleteMobileTransactionsForHeadCode(AppLogic.BLRequestCtx, headCode);
			}

			if (AppLogic.Me.SelectedBatchStockTransfers != null && AppLogic.Me.SelectedBatchStockTransfers.Count > 0)
			{
				List<MobileTransactionParameters> mobileTransactionsParameters = new List<MobileTransactionParameters>();

				foreach (BinStockTransferBatch transfer in AppLogic.Me.SelectedBatchStockTransfers)
				{
					// Transfers of other item types are not saved.
					if (transfer.ItemType == ItemType.Batch)
					{
						// Skips transfers already at the destination: the same source bin code, or
						// no bins on either side and the transfer's own source and destination
						// warehouses equal.
						if ((!string.IsNullOrEmpty(transfer.FromBinLocationCode) && transfer.FromBinLocationCode == myBinLocationTo.BinLocationCode) || (string.IsNullOrEmpty(transfer.FromBinLocationCode) && string.IsNullOrEmpty(myBinLocationTo.BinLocationCode) && transfer.FromWarehouseCode == transfer.ToWarehouseCode))
							continue;

						Item item = null;
						// When the transfer carries no unit, the item's inventory unit name is
						// used.
						if (string.IsNullOrEmpty(transfer.UoM))
							item = GetItem(transfer.ItemCode);

						mobileTransactionsParameters.Add(new MobileTransactionParameters()
						{
							BaseDocEntry = AppLogic.Me.SelectedSalesOrder.DocEntry,
							BaseDocLine = SOBatchTransferBaseLineNum,
							BaseDocType = VVDocumentType.VVDocumentTypeEnum.SalesOrder,
							BatchNum = transfer.BatchNumber,
							BinCode = transfer.FromBinLocationCode,
							BinInternalNumber = transfer.FromBinInternalNumber,
							CardCode = AppLogic.Me.SelectedSalesOrder.CardCode,
							DocEntry = int.MinValue,
							DocLine = int.MinValue,
							DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = string.Empty,
							IsDraft = false,
							ItemCode = transfer.ItemCode,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = transfer.Quantity,
							SerialNumbers = null,
							ToBinCode = myBinLocationTo.BinLocationCode,
							ToBinInternalNumber = myBinLocationTo.InternalNumber,
							ToWarehouseCode = myBinLocationTo.WarehouseCode,
							UoMCode = item == null ? transfer.UoM : item.InventoryUoMName,
							WarehouseCode = transfer.FromWarehouseCode,
						});
					}
				}


				using (LMSServices services = new LMSServices())
				{
					string result = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionsParameters);
					// An empty result leaves the screen open with the transfer list and selections
					// kept.
					if (string.IsNullOrEmpty(result))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
						return;
					}
				}
			}

			// Success closes the screen and clears the shared state.
			OnCancel_Pressed();
		}

		public void OnDelete_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			if (mySalesOrderLines == null || mySalesOrderLines.Count < 1)
				return;

			if (AppLogic.Me.SelectedSalesOrderLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			// Focus events raised while reloading are ignored until the list is rebuilt below.
			PreventFocusChange = true;

			// A line matches the selection by line number, item, warehouse and batch, so lines of
			// other bins of the same batch are cleared too.
			foreach (SalesOrderLine line in mySalesOrderLines)
			{
				if (line.LineNumber != AppLogic.Me.SelectedSalesOrderLine.LineNumber)
					continue;
				if (line.ItemCode != AppLogic.Me.SelectedSalesOrderLine.ItemCode)
					continue;
				if (line.WarehouseCode != AppLogic.Me.SelectedSalesOrderLine.WarehouseCode)
					continue;
				if (line.DistNumber != AppLogic.Me.SelectedSalesOrderLine.DistNumber)
					continue;

				line.PreparedForTransfer = 0;
			}

			if (AppLogic.Me.SelectedBatchStockTransfers != null)
			{
				// Removes transfers of the selected batch and item from the selected warehouse
				// across all source bins.
				AppLogic.Me.SelectedBatchStockTransfers.RemoveAll(bs => 
					bs.BatchNumber == AppLogic.Me.SelectedSalesOrderLine.DistNumber && 
					bs.ItemCode == AppLogic.Me.SelectedSalesOrderLine.ItemCode && 
					bs.FromWarehouseCode == AppLogic.Me.SelectedSalesOrderLine.WarehouseCode );
			}

			// Drops lines with nothing prepared and nothing open, the lines that existed only for
			// transfers.
			mySalesOrderLines.RemoveAll(l => l.PreparedForTransfer == 0 && l.RemainingOpenQuantity == 0);
			// The reload replaces the line list with fresh server lines, so the zeroing is applied
			// again below.
			OnReload(false);

			foreach (SalesOrderLine line in mySalesOrderLines)
			{
				if (line.LineNumber != AppLogic.Me.SelectedSalesOrderLine.LineNumber)
					continue;
				if (line.ItemCode != AppLogic.Me.SelectedSalesOrderLine.ItemCode)
					continue;
				if (line.WarehouseCode != AppLogic.Me.SelectedSalesOrderLine.WarehouseCode)
					continue;
				if (line.DistNumber != AppLogic.Me.SelectedSalesOrderLine.DistNumber)
					continue;

				line.PreparedForTransfer = 0;
			}

			// Focus changes are allowed again before the first line is selected, so that selection
			// takes effect.
			PreventFocusChange = false;

			Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
			Screen.FocusOnFirstListElement();
			if (mySalesOrderLines != null && mySalesOrderLines.Count > 0)
				OnFocused_Changed(mySalesOrderLines[0]);
		}

		public void OnTextBatch_Validating(string code)
		{		
			if (!IsServerConnectionAlive())
				return;

			// Cleared first so an empty scan also ends the batch-first ordering on the next
			// refill.
			myBatchNumber = string.Empty;

			if (string.IsNullOrEmpty(code))
				return;

			try
			{
				Screen.SetCursorToWait();

				AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
				// Batch barcodes must contain a batch number; any other barcode uses its decoded
				// value as the batch number.
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
				{
					if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
						Screen.FocusOnBatch();
						return;
					}

					myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
				}
				else
					myBatchNumber = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";


				using (LMSServices services = new LMSServices())
				{
					if (AppLogic.Me.SelectedBatchStockTransfers == null)
						AppLogic.Me.SelectedBatchStockTransfers = new List<BinStockTransferBatch>();

					// Only the batch number and branch are given as filters.
					var stocks = services.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, myBatchNumber, true, AppLogic.Me.Employee.BranchId);
					
					if (stocks == null || stocks.Count < 1)
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("StockNotFound"));
						Screen.FocusOnBatch();
						return;
					}
					
					foreach (BinLocationStockBatch stock in stocks)
					{
						// Replaces any transfer for the same item, batch, warehouse and bin, so
						// rescanning refreshes the quantity instead of adding a duplicate.
						AppLogic.Me.SelectedBatchStockTransfers.RemoveAll(bs => bs.ItemCode == stock.ItemCode 
																						&& bs.BatchNumber == stock.BatchNumber
																						&& bs.FromWarehouseCode == stock.WarehouseCode 
																						&& bs.FromBinLocationCode == stock.BinLocationCode);

						var transfer = new BinStockTransferBatch();
						transfer.BatchInternalNumber = stock.BatchInternalNumber;
						transfer.BatchNumber = stock.BatchNumber;
						transfer.CardCode = AppLogic.Me.SelectedSalesOrder.CardCode;
						transfer.FromBinInternalNumber = stock.BinInternalNumber;
						transfer.FromBinLocationCode = stock.BinLocationCode;
						transfer.FromWarehouseCode = stock.WarehouseCode;
						transfer.ItemCode = stock.ItemCode;
						transfer.ItemName = stock.ItemName;
						transfer.ItemType = stock.ItemType;
						transfer.QtyMultiplier = stock.QuantityMultiplier;
						// The whole on-hand quantity of each bin is taken.
						transfer.Quantity = stock.OnHandQuantity;
						transfer.UoM = stock.UoM;
						AppLogic.Me.SelectedBatchStockTransfers.Add(transfer);
					}

					OnReload(false);
				}

				// The list is refocused on its first element and the first working line becomes
				// the selection.
				if (LastScannedBatchFirst)
				{
					Screen.FocusOnFirstListElement();
					if (mySalesOrderLines != null && mySalesOrderLines.Count > 0)
						OnFocused_Changed(mySalesOrderLines[0]);
				}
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
		/// Each transfer is matched to one line, or a line is added for it, and that line's
		/// prepared amount is set, not added, so repeated calls give the same result.
		/// </summary>
		private void UpdateAllLines()
		{
			if (AppLogic.Me.SelectedBatchStockTransfers == null)
				AppLogic.Me.SelectedBatchStockTransfers = new List<BinStockTransferBatch>();
			
			if (mySalesOrderLines == null)
				mySalesOrderLines = new List<SalesOrderLine>();

			foreach (BinStockTransferBatch transfer in AppLogic.Me.SelectedBatchStockTransfers)
			{

				// An exact match needs item, batch, warehouse and bin.
				SalesOrderLine line = mySalesOrderLines.FirstOrDefault(l => l.ItemCode == transfer.ItemCode && l.DistNumber == transfer.BatchNumber && l.WarehouseCode == transfer.FromWarehouseCode && l.BinCode == transfer.FromBinLocationCode);
				if (line == null)
				{
					// Otherwise an unbatched, unbinned line of the item in that warehouse is taken
					// and given the transfer's bin and batch, so it is not matched again this way.
					line = mySalesOrderLines.FirstOrDefault(l => l.ItemCode == transfer.ItemCode && string.IsNullOrEmpty(l.DistNumber) && l.WarehouseCode == transfer.FromWarehouseCode && string.IsNullOrEmpty(l.BinCode));
					if (line == null)
					{
						SalesOrderLine lineNew = new SalesOrderLine();

						// A new line copies line number, unit and visual order from the first line
						// of the item in that warehouse, or uses the marker when there is none.
						SalesOrderLine firstLineOfItem = mySalesOrderLines.FirstOrDefault(l => l.ItemCode == transfer.ItemCode && l.WarehouseCode == transfer.FromWarehouseCode);

						lineNew.AvailableStocksInWarehouse = true;
						lineNew.BinCode = transfer.FromBinLocationCode;
						lineNew.BinNumber = transfer.FromBinInternalNumber;
						lineNew.DistNumber = transfer.BatchNumber;
						lineNew.DocEntry = AppLogic.Me.SelectedSalesOrder.DocEntry;
						lineNew.ItemCode = transfer.ItemCode;
						lineNew.ManageBatchNumbers = transfer.ItemType == ItemType.Batch;
						lineNew.ManageSerialNumbers = transfer.ItemType == ItemType.Serial;
						lineNew.LineNumber = firstLineOfItem == null ? SOBatchTransferBaseLineNum : firstLineOfItem.LineNumber;
						lineNew.LineStatus = VVLineStatus.VVLineStatusEnum.Open;
						// Prepared amount in order units: 24 on hand with 12 items per unit gives
						// 2; an ItemsPerUnit of 0 is treated as 1.
						lineNew.PreparedForTransfer = transfer.Quantity / (firstLineOfItem == null || firstLineOfItem.ItemsPerUnit == 0 ? 1 : firstLineOfItem.ItemsPerUnit);
						lineNew.RemainingOpenQuantity = 0;
						lineNew.UoMCode = firstLineOfItem == null ? transfer.UoM : firstLineOfItem.UoMCode;
						lineNew.UoMEntry = firstLineOfItem == null ? 0 : firstLineOfItem.UoMEntry;
						lineNew.VisualOrder = firstLineOfItem == null ? SOBatchTransferBaseLineNum : firstLineOfItem.VisualOrder;
						lineNew.WarehouseCode = transfer.FromWarehouseCode;
						mySalesOrderLines.Add(lineNew);
					}
					else
					{
						line.BinCode = transfer.FromBinLocationCode;
						line.BinNumber = transfer.FromBinInternalNumber;
						line.DistNumber = transfer.BatchNumber;
						line.PreparedForTransfer = transfer.Quantity / (line.ItemsPerUnit == 0 ? 1 : line.ItemsPerUnit);
					}
				}
				else
				{
					line.PreparedForTransfer = transfer.Quantity / (line.ItemsPerUnit == 0 ? 1 : line.ItemsPerUnit);
				}
			}

			// Merging must follow the matching, because lines claimed or added above can share an
			// item, warehouse and batch.
			MergeLinesWithSameBatches();

			Screen.ClearBatch();
			Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
		}

		/// <summary>
		/// Collapses lines with equal item, warehouse and batch into the first one, keeping
		/// first-occurrence order.
		/// </summary>
		private void MergeLinesWithSameBatches()
		{
			List<SalesOrderLine> sols = new List<SalesOrderLine>();
			foreach (SalesOrderLine line in mySalesOrderLines)
			{
				var l = sols.FirstOrDefault(s => s.ItemCode == line.ItemCode && s.WarehouseCode == line.WarehouseCode && s.DistNumber == line.DistNumber);
				if (l == null)
				{
					sols.Add(line);
					continue;
				}

				var binCodes = new List<string>();
				binCodes.Add(line.BinCode);
				binCodes.Add(l.BinCode);
				// The sorted first code is kept, so "B-02" and "A-01" give "A-01", and an empty or
				// null bin sorts first, leaving the merged line without a bin so it shows its
				// warehouse.
				binCodes.Sort();
				l.BinCode = binCodes[0];

				// Both prepared and remaining amounts are summed into the kept line.
				l.PreparedForTransfer += line.PreparedForTransfer;
				l.RemainingOpenQuantity += line.RemainingOpenQuantity;
			}

			mySalesOrderLines = sols;
		}

		public void OnTextBinLocationTo_Validating(string code)
		{
			if (!IsServerConnectionAlive())
				return;

			try
			{
				// Reset first so an empty or unknown code leaves no destination.
				myBinLocationTo = null;

				if (string.IsNullOrEmpty(code))
					return;

				BinLocation b = GetBinLocation(code);
				if (b == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
					Screen.FocusOnBinLocationTo();
					return;
				}

				// Shows the bin code, followed by " * " and the description when there is one.
				Screen.SetBinLocationToText(b.BinLocationCode + (!string.IsNullOrEmpty(b.Description) ? " * " + b.Description : string.Empty));
				myBinLocationTo = b;
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		public void OnFocused_Changed(SalesOrderLine salesOrderLine)
		{
			if (!IsServerConnectionAlive())
				return;

			if (!PreventFocusChange && salesOrderLine != null)
			{
				// Prefers the displayed unit, which GetSOLinesForUI set to the item's inventory
				// unit when the line had none.
				string uoMCode = salesOrderLine.UoMCode != salesOrderLine.UIUoMCode ? salesOrderLine.UIUoMCode : salesOrderLine.UoMCode;
				var item = GetItem(salesOrderLine.ItemCode);
				AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, uoMCode);
				AppLogic.Me.SelectedSalesOrderLine = salesOrderLine;
			}

			// Runs even while focus changes are blocked, keeping the shared batch in step with the
			// selected line.
			AppLogic.Me.SelectedBatchNumber = AppLogic.Me.SelectedSalesOrderLine == null ? null : AppLogic.Me.SelectedSalesOrderLine.DistNumber;
		}
	}
}
