/*
 * Drives a screen that lists the lines of the selected sales order and lets the user prepare
 * delivery quantities for them. OnReload fetches the lines from LMSServices, and GetSOLinesForUI
 * turns them into display rows. The user's quantity is typed or taken from a scanned barcode and
 * held in myQuantity. Add and Update either hand the quantity to a batch, serial or bin quantity
 * screen through AppLogic.OverrideQuantity, or check stock and call PrepareMobileTransactionLines,
 * then reload. The selected line, UoM group details, batch number and decoded barcode live on
 * AppLogic, are shared with other screens, and are cleared by OnButtonDone_Click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using VelmeDor;

namespace MelneTor.Events
{
	public class SalesIssueLinesEvents : EventsBase
	{
		//Private members

		private List<SalesOrderLine> mySalesOrderLines;
		
		/// <summary>
		/// Quantity entered by the user in the unit shown on screen, not in inventory units; Add
		/// and Update read this field directly.
		/// </summary>
		private decimal myQuantity;
		
		/// <summary>
		/// UoM group details in effect at the previous fill, compared in OnReload to tell
		/// FillSalesOrderLines whether the unit changed.
		/// </summary>
		private UoMGroupDetails myLastSelectedUoMGroupDetails;
		
		protected ISalesIssueOrderLinesScreen Screen
		{
			get
			{
				return (ISalesIssueOrderLinesScreen)base.Screen;
			}
			set
			{
				base.Screen = value;
			}
		}

		/// <summary>
		/// Read from shared AppLogic state, so OnFocused_Changed, OnButtonDone_Click or another
		/// screen can change it between calls.
		/// </summary>
		private SalesOrderLine SelectedLine
		{
			get
			{
				return AppLogic.Me.SelectedSalesOrderLine;
			}
		}

		private decimal Quantity
		{
			get
			{
				return myQuantity;
			}
			set
			{
				myQuantity = value;
				// Every assignment goes through here so the quantity field on screen always
				// matches myQuantity.
				Screen.SetQuantity(myQuantity);
			}
		}

		private string UoM
		{
			get
			{
				// Prefers the code from the selected UoM group details, then the selected line's
				// UoMCode, and yields an empty string when no line is selected.
				return SelectedUoMGroupDetailsUoMCode ?? (SelectedLine == null ? string.Empty : SelectedLine.UoMCode);
			}
		}

		//Events

		public override void OnActivate()
		{
			// Quantity is reset before OnReload. myFirstActivation is cleared only at the end, so
			// the extra refill in OnReload's finally block runs on the first activation only.
			base.OnActivate();

			Screen.SetSalesOrderText(AppLogic.Me.SelectedSalesDocument.DocNum + " * " + AppLogic.Me.SelectedSalesDocument.CardName);
			Screen.ClearFilter();
			Quantity = 0;
			OnReload();
			ItemFieldOnActivate(() => Screen.ClearItem(), () => Screen.FocusOnItem(), text => Screen.SetItemText(text), OnTextItem_Validating);
			myFirstActivation = false;
		}

		/// <summary>
		/// True until the first OnActivate finishes; read by OnReload to recompute UoM group
		/// details once for a preselected line.
		/// </summary>
		private bool myFirstActivation = true;

		public Item GetLineItem(string itemCode)
		{
			return GetItem(itemCode);
		}

		public void OnReload()
		{
			// Captured before the refill so the focused row can be restored at the end when the
			// condition below holds.
			var lasFocIn = Screen.TryGetDataRepeaterFocusedLineNumber();
			try
			{
				Screen.SetCursorToWait();
				using (var services = new LMSServices())
				{
					mySalesOrderLines = services.Services.GetSalesOrderLines(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, false, false, false, 
						AppLogic.Me.Employee.BranchId, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.SelectedSalesIssueHeadCode);
				}
				// Picks default UoM group details only when none are selected yet, using the
				// selected line or else the first fetched line.
				if (mySalesOrderLines != null && mySalesOrderLines.Count > 0 && AppLogic.SelectedUoMGroupDetails == null)
				{
					SalesOrderLine line = SelectedLine ?? mySalesOrderLines[0];
					AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(line.ItemCode).UoMGroup, line.UoMCode);
				}

				// The second argument is true when the UoM group details differ from those at the
				// last fill; the third is true when a barcode has been decoded.
				Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails, AppLogic.Me.BarCodeDecoded != null);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs even if the fetch threw. On the first activation with a preselected line,
				// it recomputes UoM group details from UoM and fills the list again.
				if (myFirstActivation && SelectedLine != null)
				{
					AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(SelectedLine.ItemCode).UoMGroup, UoM);
					Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails, AppLogic.Me.BarCodeDecoded != null);
				}
				myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;
				if (SelectedLine != null || (mySalesOrderLines != null && mySalesOrderLines.Count > 0))
				{
					SalesOrderLine line = SelectedLine ?? mySalesOrderLines[0];
					// A batch number already chosen is kept; the line's DistNumber is used only
					// when none is set.
					if (string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber) && !string.IsNullOrEmpty(line.DistNumber))
					{
						AppLogic.Me.SelectedBatchNumber = line.DistNumber;
					}
					// Unit text falls back from the selected group's code, to the line's UoMCode,
					// to the item's inventory UoM name.
					var UoMCode = !string.IsNullOrEmpty(line.UoMCode) ? line.UoMCode : GetItem(line.ItemCode).InventoryUoMName;
					Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? UoMCode : SelectedUoMGroupDetailsUoMCode);
				}
				else
				{
					Screen.SetUoMText(null);
				}
				TrySetCursorToDefault();
			}
			// && binds tighter than ||, so focus is restored when the last closed screen's name
			// contains "SelectionScreen", or whenever KeepFocusOnPreparedLine is set.
			if (!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen") || AppLogic.Configuration.KeepFocusOnPreparedLine)
			{
				Screen.TrySetDataRepeaterFocusedLineNumber(lasFocIn);
			}
		}

		/// <summary>
		/// Adds myQuantity to what is already prepared for the selected line, so the result is the
		/// line's new total.
		/// </summary>
		public void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}
			
			if (SelectedLine == null)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
			
			// Rejects an entry that would push the prepared total below zero. Example: Delivered 2
			// × ItemsPerUnit 6 = 12; entering -15 gives -3 and is rejected, while -12 gives 0 and
			// leads to deletion below.
			if ((SelectedLine.Delivered * SelectedLine.ItemsPerUnit) + UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, SelectedLine.UIUoMCode) < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			if (!SelectedLine.AvailableStocksInWarehouse)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
				return;
			}

			var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
			var item = GetItem(SelectedLine.ItemCode);
			// Serial items without a UoM group (UoMGroup < 0) keep the raw entry. Otherwise the
			// entry is converted with UoMToInventoryUoM when group details are selected, or
			// multiplied by ItemsPerUnit, e.g. 3 × 6 = 18.
			var unmodifiedQ = item.ManageSerialNumbers && item.UoMGroup < 0 ? myQuantity : (AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, SelectedLine.UIUoMCode) : myQuantity * SelectedLine.ItemsPerUnit);

			if (warehouse.BinActivated || item.ManageBatchNumbers || item.ManageSerialNumbers)
			{
				// Sums over every loaded line sharing the selected LineNumber, in base units.
				var preparedQuantityForSelectedLineBase = mySalesOrderLines == null ? 0 : mySalesOrderLines.Where(l => l.LineNumber == SelectedLine.LineNumber).Sum(l => l.Delivered * l.ItemsPerUnit);
				var remainingQuantityForSelectedLineBase = mySalesOrderLines == null ? 0 : mySalesOrderLines.Where(l => l.LineNumber == SelectedLine.LineNumber).Sum(l =>l.RemainingOpenQuantity * l.ItemsPerUnit);
				// A nonzero entry yields prepared plus new, e.g. 12 + 18 = 30; serial items
				// without a group are scaled by ItemsPerUnit. A zero entry preloads the whole
				// remaining open quantity.
				AppLogic.OverrideQuantity = myQuantity != 0 ? preparedQuantityForSelectedLineBase + (unmodifiedQ * (item.ManageSerialNumbers && item.UoMGroup < 0 ? SelectedLine.ItemsPerUnit : 1)) : remainingQuantityForSelectedLineBase;
				// Batch, serial and bin-managed stock is posted from the quantity screens, so this
				// returns before any posting here.
				OpenBinLocationSelector();
				return;
			}

			try
			{
				// With nothing entered for unmanaged stock there is nothing to post; the finally
				// block still resets the cursor.
				if (myQuantity == 0)
				{
					return;
				}

				Screen.SetCursorToWait();
				using (var services = new LMSServices())
				{
					// A new total of zero deletes the prepared delivery lines for this order line
					// instead of preparing a zero line.
					if ((SelectedLine.Delivered * SelectedLine.ItemsPerUnit) + unmodifiedQ == 0)
					{
						bool deletedSuccessfully = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, SelectedLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));
						if (!deletedSuccessfully)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine"));
							return;
						}
					}
					else
					{
						// Checks stock for the new total, not only the increment.
						if (!NormalQuantitiesAvailableForNonBinManagedWH((SelectedLine.Delivered * SelectedLine.ItemsPerUnit) + unmodifiedQ)) return;
						// update is false, so GetTransactionParameters adds the already delivered
						// quantity and the server receives the total.
						var res = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(item.UoMGroup, false));
						if (string.IsNullOrEmpty(res))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
				// Returning here skips the reload and the quantity reset after a failure.
				return;
			}
			finally
			{
				TrySetCursorToDefault();
			}

			Screen.ClearFilter();
			OnReload();
			Quantity = 0;
		}

		/// <summary>
		/// Replaces the prepared quantity with myQuantity instead of adding to it.
		/// </summary>
		public void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}
			
			if (SelectedLine == null)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
			
			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
				return;
			}
			
			// Zero means clear: prepared lines are deleted and the list reloaded, without opening
			// any quantity screen.
			if (myQuantity == 0)
			{
				try
				{
					using (var services = new LMSServices()) {
						bool deletedSuccessfully = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, SelectedLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));
						if (!deletedSuccessfully)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine"));
							return;
						}
						OnReload();
					}
				}
				catch (Exception ex)
				{
					AppLogic.HandleException(ex);
				}
				return;
			}
			
			if (!SelectedLine.AvailableStocksInWarehouse)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
				return;
			}

			var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
			var item = GetItem(SelectedLine.ItemCode);
			var unmodifiedQ = item.ManageSerialNumbers && item.UoMGroup < 0 ? myQuantity : (AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, SelectedLine.UIUoMCode) : myQuantity * SelectedLine.ItemsPerUnit);
			
			if (warehouse.BinActivated || item.ManageBatchNumbers || item.ManageSerialNumbers)
			{
				// Unlike Add, the existing prepared quantity is not added, since the entry
				// replaces it.
				AppLogic.OverrideQuantity = unmodifiedQ * (item.ManageSerialNumbers && item.UoMGroup < 0 ? SelectedLine.ItemsPerUnit : 1);
				OpenBinLocationSelector();
				return;
			}

			try
			{
				Screen.SetCursorToWait();
				// Checks stock for the replacement quantity alone.
				if (NormalQuantitiesAvailableForNonBinManagedWH(unmodifiedQ))
				{
					using (var services = new LMSServices())
					{
						// update is true, so Delivered is not added to the posted quantity.
						var res = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, GetTransactionParameters(item.UoMGroup, true));
						if (string.IsNullOrEmpty(res))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
							return;
						}
					}
				}
				else
				{
					return;
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
				return;
			}
			finally
			{
				TrySetCursorToDefault();
			}

			// Unlike Add, the entered quantity is left in place after the reload.
			Screen.ClearFilter();
			OnReload();
		}

		/// <summary>
		/// Builds the single delivery line sent to PrepareMobileTransactionLines. With UoMGroup
		/// &lt; 0, entry 3, ItemsPerUnit 6 and Delivered 2, Quantity is 18 + 12 = 30 for Add, or 18
		/// for Update.
		/// </summary>
		private List<MobileTransactionParameters> GetTransactionParameters(int itemUoMGroup, bool update)
		{
			var result = new List<MobileTransactionParameters>();
			result.Add(new MobileTransactionParameters
			{
				BaseDocCardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
				BaseDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry,
				BaseDocLine = SelectedLine.LineNumber,
				BaseDocType = VVDocumentType.VVDocumentTypeEnum.SalesOrder,
				BatchNum = null,
				BinCode = null,
				BinInternalNumber = int.MinValue,
				CardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
				CloseSourceLine = false,
				DocEntry = int.MinValue,
				DocLine = int.MinValue,
				DocType = VVDocumentType.VVDocumentTypeEnum.Delivery,
				EmployeeID = AppLogic.Me.Employee.EmployeeID,
				HeadCode = string.Empty,
				ItemCode = SelectedLine.ItemCode,
				OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
				PostingDate = DateTime.Now,
				Quantity = (itemUoMGroup >= 0 ? UoMToInventoryUoM(SelectedLine.ItemCode, myQuantity, UoM) : myQuantity * SelectedLine.ItemsPerUnit) + (update ? 0 : itemUoMGroup >= 0 ? UoMToInventoryUoM(SelectedLine.ItemCode, SelectedLine.Delivered, SelectedLine.UoMCode) : SelectedLine.Delivered * SelectedLine.ItemsPerUnit),
				SerialNumbers = null,
				UoMCode = UoM,
				WarehouseCode = SelectedLine.WarehouseCode
			});
			return result;
		}
		
		/// <summary>
		/// The UoM is UoM when the item has a UoM group, else the line's Unit. Batch is tested
		/// before serial, so an item flagged for both opens the batch screen. Exceptions are
		/// handled here, so callers return normally.
		/// </summary>
		private void OpenBinLocationSelector()
		{
			try
			{
				var item = GetItem(SelectedLine.ItemCode);
				AppLogic.OverrideUoMCode = item.UoMGroup >= 0 ? UoM : SelectedLine.Unit;
				if (item.ManageBatchNumbers)
				{
					AppLogic.NewSalesIssueQuantitiesBatchScreen(myQuantity != 0);
				}
				else if (item.ManageSerialNumbers)
				{
					AppLogic.NewSalesIssueQuantitiesSerialScreen(myQuantity != 0);
				}
				else
				{
					AppLogic.NewSalesIssueQuantitiesNormalScreen(myQuantity != 0);
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Non-inventory items always pass. Otherwise both current stock and stock not already
		/// prepared elsewhere must cover neededQty; errors are shown and yield false.
		/// </summary>
		private bool NormalQuantitiesAvailableForNonBinManagedWH(decimal neededQty)
		{
			if (!GetItem(SelectedLine.ItemCode).IsInventoryItem)
				return true;
			try
			{
				// Rounded to the display precision so comparisons match the quantities shown.
				neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
				using (var services = new LMSServices())
				{
					var itemCode = SelectedLine.ItemCode;
					var whCode = SelectedLine.WarehouseCode;
					var stock = services.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, AppLogic.Me.Employee.BranchId);
					var prepared = services.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, int.MinValue, int.MinValue, int.MinValue);
					var prepared2 = mySalesOrderLines == null ? 0 : mySalesOrderLines.Where(l => l.WarehouseCode == whCode && l.ItemCode == itemCode)
																		.Sum(l => l.Delivered * l.ItemsPerUnit);
					// This order's own prepared quantity for the same item and warehouse is
					// removed from the service total, so it is not counted twice. Example: stock
					// 100, service total 40 of which this order holds 12, so prepared is 28 and
					// available 72; needing 80 fails the second check.
					prepared -= prepared2;
					var availableQty = stock - prepared;
					if (stock < neededQty)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", itemCode, stock));
						return false;
					}
					if (availableQty < neededQty)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem", itemCode, stock, 0, prepared, availableQty, neededQty));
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
		/// Clears the shared selection so the next order starts fresh; OnReload only picks default
		/// UoM group details while they are null.
		/// </summary>
		public void OnButtonDone_Click()
		{
			AppLogic.Me.SelectedBatchNumber = null;
			AppLogic.SelectedUoMGroupDetails = null;
			AppLogic.OverrideUoMCode = null;
			AppLogic.Me.SelectedSalesOrderLine = null;
			AppLogic.Me.BarCodeDecoded = null;
			Screen.CloseScreen();
		}
		
		/// <summary>
		/// Unit selection needs an item, so a line must be selected first.
		/// </summary>
		public void OnUoM_CFL_Click()
		{
			if (SelectedLine == null)
			{
				AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
			OpenUoMSelectionForItem(SelectedLine.ItemCode);
		}

		/// <summary>
		/// PrintingEnabled is checked again at click time and also sets the button state. It
		/// returns false without a selected line, so SelectedLine is non-null past this point.
		/// </summary>
		public void OnPrint_Click()
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}
			if (!PrintingEnabled())
			{
				Screen.DisablePrintButton();
				return;
			}
			Screen.EnablePrintButton();
			var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
			// Labels are printed for the prepared quantity in base units, Delivered ×
			// ItemsPerUnit, with the line's UoMCode.
			AppLogic.NewPrintLabelsNormalScreen(SelectedLine.ItemCode, GetItem(SelectedLine.ItemCode).ItemName, SelectedLine.Delivered * SelectedLine.ItemsPerUnit, SelectedLine.UoMCode);
		}

		/// <summary>
		/// For a non-decoded code, a barcode unit for the item switches the selected UoM group and
		/// the line's UIUoMCode. The list is then selected again so rows show in that unit.
		/// </summary>
		private void SelectFromList(Item item, string code, bool decoded)
		{
			if (mySalesOrderLines != null && mySalesOrderLines.Any(line => line.ItemCode == item.ItemCode))
			{
				Screen.SelectOrFilterByItemCode(item.ItemCode, GetSOLinesForUI());
				if (!decoded)
				{
					UoM uom;
					BarCodeExistsForItem(item, code, out uom);
					if (uom != null)
					{
						AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
						SelectedLine.UIUoMCode = uom.UoMCode;
						Screen.SelectOrFilterByItemCode(item.ItemCode, GetSOLinesForUI());
					}
				}
			}
			else
			{
				AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", item.ItemCode));
				Screen.FocusOnItem();
			}
			Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
		}

		/// <summary>
		/// Returns null when no lines are loaded. Only the selected line is shown in the chosen
		/// unit: with Delivered 2, ItemsPerUnit 6 and a multiplier of 1, it shows 12; other lines
		/// show stored quantities.
		/// </summary>
		private List<SalesOrderLineUI> GetSOLinesForUI()
		{
			List<SalesOrderLineUI> result = null;
            if (mySalesOrderLines != null)
            {
                result = new List<SalesOrderLineUI>();
                foreach (var orderLine in mySalesOrderLines)
                {
                    var salesOrderLineUI = new SalesOrderLineUI();
                    Item item = GetLineItem(orderLine.ItemCode);
                    salesOrderLineUI.UIItemCode = L.ItemShort + ": " + orderLine.ItemCode + " * " + item.ItemName;
                    salesOrderLineUI.UILineNumber = L.LineNumShort + orderLine.VisualOrder;

					decimal prepared, remaining;
					string uom;
					decimal m;
					if (SelectedLine != null && orderLine.LineNumber == SelectedLine.LineNumber)
					{
						uom = (item.UoMGroup >= 0) ? UoM : (string.IsNullOrEmpty(orderLine.Unit) ? item.InventoryUoMName : orderLine.Unit);
						m = GetFromInventoryQtyMultiplier(item, uom);
						// Writes the display unit back onto the order line; Add, Update and
						// OnFocused_Changed later read UIUoMCode from it.
						orderLine.UIUoMCode = uom;
						prepared = orderLine.Delivered * (item.UoMGroup >= 0 ? (orderLine.ItemsPerUnit * m) : (decimal)1);
						remaining = orderLine.RemainingOpenQuantity * (item.UoMGroup >= 0 ? (orderLine.ItemsPerUnit * m) : (decimal)1);
					}
					else
					{
						prepared = orderLine.Delivered;
						remaining = orderLine.RemainingOpenQuantity;
						orderLine.UIUoMCode = item.UoMGroup >= 0 ? orderLine.UoMCode : orderLine.Unit;
					}
                    salesOrderLineUI.UIQuantityDetails = 
						prepared.ToString(QuantityFormat) + " / " + 
						remaining.ToString(QuantityFormat) + " " + orderLine.UIUoMCode;
					// Non-inventory items are always shown as available.
					salesOrderLineUI.UIAvailableStocksInWarehouse = orderLine.AvailableStocksInWarehouse || !item.IsInventoryItem;
                    salesOrderLineUI.UILineStatus = orderLine.LineStatus == VVLineStatus.VVLineStatusEnum.Open ? L.Open : L.Closed;
                    salesOrderLineUI.UIWarehouse = string.IsNullOrEmpty(orderLine.SpecialBinCode) ? (L.WarehouseShort + ": " + orderLine.WarehouseCode) :
						(L.Bin + ": " + orderLine.SpecialBinCode);
					// A line counts as prepared once prepared reaches remaining, e.g. 12 / 12.
					salesOrderLineUI.UIIsPrepared = prepared >= remaining;
					salesOrderLineUI.UIDistNumber = orderLine.DistNumber;
					salesOrderLineUI.UIUoMCode = orderLine.UIUoMCode;
                    SalesOrderLineUI.FillFieldsForUILine(salesOrderLineUI, orderLine);
                    result.Add(salesOrderLineUI);
                }
            }
            return result;
		}

		/// <summary>
		/// Batch barcodes set the quantity from the label and post automatically when exactly one
		/// loaded line's item is in the barcode. Other codes select the item and reload the list.
		/// </summary>
		public void OnTextItem_Validating(string code)
		{
			Screen.ClearFilter();
			if (string.IsNullOrEmpty(code))
			{
				return;
			}
			try
			{
				AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
				{
					if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
						return;
					}
					Item item = null;
					if (!GetItem(out item, () => Screen.FocusOnItem()))
						return;
					if (AppLogic.Me.BarCodeDecoded != null && !string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.OldItemCode))
					{
						// With an old item code, the barcode unit is looked up by that code
						// (decoded false); otherwise the lookup is skipped.
						SelectFromList(item, AppLogic.Me.BarCodeDecoded.OldItemCode, false);
					}
					else
					{
						SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, true);
					}
					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
					if (mySalesOrderLines != null)
					{
						if (mySalesOrderLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
						{
							OnButtonAdd_Click();
						}
					}
				}
				else
				{
					Item item = null;
					if (!GetItem(out item, () => Screen.FocusOnItem()))
						return;
					SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, false);
					// Recorded before OnReload, so the reload does not report a unit change caused
					// by the scan.
					myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;
					OnReload();
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Resets the quantity first, so any rejected input leaves zero.
		/// </summary>
		public void OnTextQuantity_Validating(string text)
		{
			Quantity = 0;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			if (SelectedLine != null)
			{
				AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
				UoM prepBarCodeLocUoM;
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
				{
					if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedLine.ItemCode))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
						Quantity = 0;
						return;
					}
					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
					// A batch barcode whose formatted quantity differs from the text was a scanned
					// label, not a typed number, and is posted at once.
					if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
					{
						OnButtonAdd_Click();
						return;
					}
				}
				else if (AppLogic.Me.BarCodeDecoded != null)
				{
					if (BarCodeExistsForItem(GetItem(SelectedLine.ItemCode), AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, out prepBarCodeLocUoM))
					{
						if (prepBarCodeLocUoM != null)
						{
							AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(prepBarCodeLocUoM.AbsEntry);
							Screen.SetUoMText(prepBarCodeLocUoM.UoMName);
							SelectedLine.UIUoMCode = prepBarCodeLocUoM.UoMCode;
						}
						// A matching item barcode counts as one unit, in the barcode's unit if it
						// has one, and is posted only when PostQuantityWhenScanningBarCode is set.
						Quantity = 1;
						if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
						{
							OnButtonAdd_Click();
							return;
						}
					}
					else
					{
						// Text that is not the item's barcode is tried as a typed number after
						// normalizing the decimal separator.
						text = Util.ReplaceDecimalSeparator(text);
						if (Util.DecimalParseable(text))
						{
							Quantity = Util.DecimalParse(text);
							return;
						}
						else
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, SelectedLine.ItemCode));
							Quantity = 0;
							Screen.FocusOnQuantity();
						}
						return;
					}
				}
			}
			else
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				Quantity = 0;
				Screen.FocusOnQuantity();
			}
		}
	
		/// <summary>
		/// Quick label printing only applies to a selected, already prepared line in a warehouse
		/// without bins for items without batch or serial numbers.
		/// </summary>
		private bool PrintingEnabled()
		{
			if (SelectedLine == null)
			{
				return false;
			}
			var warehouse = GetWarehouse(SelectedLine.WarehouseCode);
			var item = GetItem(SelectedLine.ItemCode);
			if (warehouse.BinActivated || item.ManageBatchNumbers || item.ManageSerialNumbers || SelectedLine.Delivered <= 0)
			{
				return false;
			}
			return true;
		}
		
		public void OnFocused_Changed(SalesOrderLine salesOrderLine)
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}
			if (salesOrderLine != null)
			{
				// Prefers the unit shown in the list when it differs from the line's stored unit,
				// so the displayed unit carries over to selection.
				var uomCode = salesOrderLine.UoMCode != salesOrderLine.UIUoMCode ? salesOrderLine.UIUoMCode : salesOrderLine.UoMCode;
				AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(GetItem(salesOrderLine.ItemCode).UoMGroup, uomCode);
				AppLogic.Me.SelectedSalesOrderLine = salesOrderLine;
				if (!PrintingEnabled())
				{
					Screen.DisablePrintButton();
				}
				else
				{
					Screen.EnablePrintButton();
				}
				Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? salesOrderLine.UoMCode : SelectedUoMGroupDetailsUoMCode);
			}
			else
			{
				Quantity = 0;
			}
			// A null argument leaves the shared selected line unchanged, so its batch number is
			// taken again here.
			AppLogic.Me.SelectedBatchNumber = AppLogic.Me.SelectedSalesOrderLine == null ? null : AppLogic.Me.SelectedSalesOrderLine.DistNumber;
		}
	}
}
