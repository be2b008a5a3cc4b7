/*
 * Drives the screen where a sales order line's item is split into normal stock transfers between
 * bins or warehouses. OnActivate prepares the fields and calls OnReload, which loads the line's
 * transfer rows from the server into myTransfers on first use and refreshes the list and totals.
 * Add and Update check the locations and stock, convert the entered quantity to inventory units,
 * change myTransfers and reload. Done prepares the rows on the server, or deletes the line's
 * prepared transactions, and then calls OnCancel_Pressed. State is shared through myTransfers,
 * myQuantity, the base class's location fields and AppLogic values such as
 * SelectedUoMGroupDetails, OverrideQuantity and BarCodeDecoded.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
#endregion

namespace MelneTor.Events
{
  public class SOTransferQuantitiesNormalEvents : SOTransferQuantitiesBaseEvents
	{
		/// <summary>
		/// Working list of transfer rows for the order line. Quantities are kept in inventory UoM,
		/// while each row's UoM string records the unit the operator used. It stays null until
		/// OnReload first fills it, and later reloads keep local edits instead of fetching again.
		/// </summary>
		private List<BinStockTransferNormal> myTransfers = null;
		/// <summary>
		/// Entered quantity in the selected UoM. It is written through the Quantity property so the
		/// screen shows the same value, while the click handlers read it directly.
		/// </summary>
		private decimal myQuantity = 0;

		/// <summary>
		/// Hides the base Screen with the normal-transfer interface. The getter casts, so the base
		/// screen must implement ITransferStocksQuantitiesNormalScreen.
		/// </summary>
		protected new ITransferStocksQuantitiesNormalScreen Screen
		{
			get { return (ITransferStocksQuantitiesNormalScreen) base.Screen; }
			set { base.Screen = value; }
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
				Screen.SetQuantity(myQuantity);
			}
		}

		public string UoM
		{
			// An empty selected UoM code is not null, so it wins over the order line's UoM code.
			// The fallback applies just when no code is selected.
			get { return SelectedUoMGroupDetailsUoMCode ?? SelectedSalesOrderLine.UoMCode; }
		}

		private decimal TotalSelectedQuantity
		{
			get
			{
				decimal totalQuantity = 0;
				if (myTransfers != null)
					totalQuantity += myTransfers.Sum(t => t.Quantity);
				// Sums the rows in inventory units and rounds to the number format's decimal
				// digits. Math.Round on decimal rounds midpoints to even, so with 2 digits, 1.005
				// + 2 gives 3.00.
				return Math.Round(totalQuantity, Util.NFI.NumberDecimalDigits);
			}
		}

    #region Overrides of LMSEvents<ITransferStocksQuantitiesNormalScreen>

    public override void OnActivate()
    {
      base.OnActivate();
      // While this flag is set, OnFocused_Changed does not copy a focused row's locations and UoM
      // into the fields. Focus changes during activation therefore leave them alone and only reset
      // Quantity, unless a batch barcode is decoded.
      myPreventFocusChange = true;

      Item item = GetItem(SelectedSalesOrderLine.ItemCode);
      Screen.SetDisplayData(item.ItemCode, item.ItemName);

      Warehouse warehouse = GetWarehouse(SelectedSalesOrderLine.WarehouseCode);
      
      // A bin-activated warehouse needs a source bin. Otherwise the source field is disabled and
      // fixed to the warehouse code.
      if (warehouse.BinActivated)
        Screen.EnableBinLocationFrom();
      else
        Screen.DisableBinLocationFrom(warehouse.WarehouseCode);

      myFromWarehouse = warehouse;
      // With sticky destinations configured, the last transfer request's destination bin and its
      // warehouse are restored as the target.
      if ((AppLogic.Configuration.StickyDestinationLocationForTransfers) && (AppLogic.LastSTRequestDestination != null))
      {
        myToLocation = AppLogic.LastSTRequestDestination;
        myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
        Screen.SetToBinLocation(AppLogic.LastSTRequestDestination.BinLocationCode, false);
      }
      
      // Quantity is cleared before the barcode prefill, so on first activation a decoded batch
      // barcode quantity is the value that remains; later activations start at 0.
      Quantity = 0;
      
      if (myFirstActivation)
        FillFieldsByGS1128();

      OnReload();
      myPreventFocusChange = false;
      myFirstActivation = false;
      
      // A bin picked elsewhere and stored on AppLogic.Me is applied as the source and validated as
      // if typed. It and SelectedItem are then cleared, so the selection is used once.
      if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
      {
        Screen.SetFromBinLocation(AppLogic.Me.SelectedBinLocationCode, false);
        OnTextFromLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
      }
      AppLogic.SelectedItem = null;
      AppLogic.Me.SelectedBinLocationCode = null;
    }

    /// <summary>
    /// Fetches the line's rows from the server while myTransfers is null, normalises them, shows a
    /// filtered copy in the list and refreshes the total and UoM labels. OnActivate, Add and Update
    /// call it after changing state.
    /// </summary>
    public void OnReload()
    {
	    BinLocationStock selectedStock = AppLogic.Me.SelectedBinLocationStockForTransfer;
      Item item = GetItem(SelectedSalesOrderLine.ItemCode);
      string salesUoMName = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? item.InventoryUoMName : AppLogic.OverrideUoMCode;
      try
      {
        Screen.SetCursorToWait();
        using (LMSServices client = new LMSServices())
        {
          if (myTransfers == null && SelectedSalesOrder != null && SelectedSalesOrderLine != null)
            myTransfers = client.Services.GetMobileTransactionsConvertedToNormalTransfers(AppLogic.BLRequestCtx,
              SelectedSalesOrder.DocEntry, SelectedSalesOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

          if (myTransfers == null)
            myTransfers = new List<BinStockTransferNormal>();

          // Rows with a zero or negative quantity are dropped from the working list, so updating a
          // route to 0 removes it.
          myTransfers.RemoveAll(stock => stock.Quantity <= 0);

          // With a manual UoM (UoMEntry below 0) and ItemsPerUnit 12, each row gets the multiplier
          // 1/12. Otherwise the multiplier comes from the row's own item and UoM.
          foreach (BinStockTransferNormal transfer in myTransfers)
            transfer.QtyMultiplier = SelectedSalesOrderLine.UoMEntry < 0
              ? 1 / SelectedSalesOrderLine.ItemsPerUnit // the document quantities are defined manually
              : GetFromInventoryQtyMultiplier(transfer.ItemCode, transfer.UoM);

          // The list is shown from fresh copies, so the selected-stock filter below removes rows
          // from the display without touching myTransfers.
          List<BinStockTransferNormal> copiedTransferList = new List<BinStockTransferNormal>();
          foreach (BinStockTransferNormal transfer in myTransfers)
          {
            copiedTransferList.Add(new BinStockTransferNormal()
            {
              CardCode = transfer.CardCode,
              FromBinInternalNumber = transfer.FromBinInternalNumber,
              FromBinLocationCode = transfer.FromBinLocationCode,
              FromWarehouseCode = transfer.FromWarehouseCode,
              FrozenByDocument = transfer.FrozenByDocument,
              IsFrozen = transfer.IsFrozen,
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

	        if (selectedStock != null && copiedTransferList.Count > 0)
	        {
		        // Because && binds tighter than ||, a row is kept only when it has the selected
		        // stock's item code and item type and shares either its bin code or its warehouse
		        // code.
		        var filteredTransferList = copiedTransferList.Where(transfer => transfer.FromBinLocationCode != selectedStock.BinLocationCode &&
		                                                                        transfer.FromWarehouseCode != selectedStock.WarehouseCode ||
		                                                                        transfer.ItemCode != selectedStock.ItemCode || transfer.ItemType != selectedStock.ItemType).ToList();

		        foreach (BinStockTransferNormal stock in filteredTransferList)
			        copiedTransferList.Remove(stock);
	        }
	        
	        Screen.FillDataRepeater(copiedTransferList);

          if (AppLogic.SelectedUoMGroupDetails == null)
            FillSelectedUoMGroupDetailsWithInventoryUoM(myItemCode);

          // The target quantity is the override quantity, or the line's remaining open quantity
          // when the override is 0.
          decimal quantity = AppLogic.OverrideQuantity;
          if (quantity == 0)
            quantity = SelectedSalesOrderLine.RemainingOpenQuantity;
          // Both shown figures are divided by the same divider. With a manual UoM and ItemsPerUnit
          // 12, a selected total of 24 is shown as 2; otherwise the divider is the inverse of the
          // override UoM's inventory multiplier.
          decimal divider = SelectedSalesOrderLine.UoMEntry < 0
            ? SelectedSalesOrderLine.ItemsPerUnit
            : 1 / GetFromInventoryQtyMultiplier(myItemCode, AppLogic.OverrideUoMCode);
          Screen.FillTotalQuantity(quantity / divider, TotalSelectedQuantity / divider, 1, AppLogic.OverrideUoMCode);
        }
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }
      finally
      {
        // This runs after errors too, so the UoM label is set even when loading fails. It prefers
        // the selected UoM code, then the override UoM code, then the item's inventory UoM name.
        Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? salesUoMName : SelectedUoMGroupDetailsUoMCode);
        TrySetCursorToDefault();
      }
    }

    /// <summary>
    /// Only a decoded batch barcode sets the quantity here; other barcode types leave it unchanged.
    /// </summary>
    protected void FillFieldsByGS1128()
    {
      if ((AppLogic.Me.BarCodeDecoded != null) && (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
    }

    /// <summary>
    /// Checks an amount in inventory units against stock in the order line's warehouse, at the
    /// source bin when one is chosen; Int32.MinValue is passed as the bin number when none is. It
    /// returns false after showing a message or handling an exception.
    /// </summary>
    private bool QuantitiesAvailable(decimal neededQty)
    {
      try
      {
        // Rounded to the same digits as TotalSelectedQuantity, so both sides of the comparison
        // have matching precision.
        neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);
        string warehouseCode = SelectedSalesOrderLine.WarehouseCode;
        int wesDocEntry = SelectedSalesOrderLine != null ? SelectedSalesOrderLine.DocEntry : -1;
        int wesLineNumber = SelectedSalesOrderLine != null ? SelectedSalesOrderLine.LineNumber : -1;
        int objectType = VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder);

        using (LMSServices client = new LMSServices())
        {
          decimal currentStockQty = client.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx,
            myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue, warehouseCode, myItemCode, AppLogic.Me.Employee.BranchId);
          decimal preparedStockQty = client.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx,
            myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue,
            warehouseCode, myItemCode, wesDocEntry, wesLineNumber, objectType);
          // The checks run in order: physical stock first, then stock left after prepared
          // quantities. Example: current 10, prepared 4 and needed 7 pass the first test but fail
          // the second, since 6 < 7.
          decimal availableQty = currentStockQty - preparedStockQty;
          if (currentStockQty < neededQty)
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem", myItemCode, currentStockQty));
            return false;
          }
          else if (availableQty < neededQty)
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAvailableStockForItem",
              myItemCode, currentStockQty, 0, preparedStockQty, availableQty, neededQty));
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
    /// Validates source and target in order and stops at the first failure with a message. It also
    /// fills myFromWarehouse and myToWarehouse from the chosen bins, which the route lookups and
    /// AddNewBinStockTransferToMyTransfers read afterwards, so callers run it first.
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
      if (myToLocation != null && myFromLocation != null && myFromLocation.BinLocationCode == myToLocation.BinLocationCode)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
        return false;
      }
      // With no bin on either side, the warehouses themselves must differ.
      if (myToLocation == null && myFromLocation == null && myFromWarehouse == myToWarehouse)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("FromAndToBinLocationsMustBeDifferent"));
        return false;
      }
      if (myFromWarehouse == null && myFromLocation != null)
        myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);

      // A bin-activated warehouse cannot be used without a bin on that side; the same rule is
      // applied to the target below.
      if (myFromWarehouse.BinActivated && myFromLocation == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myFromWarehouse.WarehouseCode));
        return false;
      }

      if (myToWarehouse == null && myToLocation != null)
        myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);

        if (myToWarehouse.BinActivated && myToLocation == null)
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", myToWarehouse.WarehouseCode));
          return false;
        }

      return true;
    }

    /// <summary>
    /// Finds the row for the current route, item and UoM, matching each side by bin code when a bin
    /// is chosen and by warehouse code otherwise. The UoM must be an exact string match here,
    /// whereas GetSelectedQuantity also treats null and empty as equal.
    /// </summary>
    private BinStockTransferNormal GetBinStockTransferIfAlreadyAdded()
    {
      if (myFromLocation != null && myToLocation != null)
        return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
          t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode && t.UoM == UoM);
      if (myFromLocation == null && myToLocation != null)
        return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
          t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode && t.UoM == UoM);
      if (myFromLocation != null && myToLocation == null)
        return myTransfers.FirstOrDefault(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
          t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode && t.UoM == UoM);
      return myTransfers.FirstOrDefault(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
        t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode && t.UoM == UoM);
    }

    /// <summary>
    /// Sums inventory quantities for the current route and item, matched as in
    /// GetBinStockTransferIfAlreadyAdded. With ignoreUoM set, rows in any UoM count; otherwise only
    /// rows in the current UoM count, with null and empty treated as the same.
    /// </summary>
    private decimal GetSelectedQuantity(bool ignoreUoM)
    {
      List<BinStockTransferNormal> transferList = null;
      if (myFromLocation != null && myToLocation != null)
        transferList = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
          t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
          (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
      else if (myFromLocation == null && myToLocation != null)
        transferList = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
          t.ToBinLocationCode == myToLocation.BinLocationCode && t.ItemCode == myItemCode &&
          (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
      else if (myFromLocation != null && myToLocation == null)
        transferList = myTransfers.Where(t => t.FromBinLocationCode == myFromLocation.BinLocationCode &&
          t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
          (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();
      else
        transferList = myTransfers.Where(t => t.FromWarehouseCode == myFromWarehouse.WarehouseCode &&
          t.ToWarehouseCode == myToWarehouse.WarehouseCode && t.ItemCode == myItemCode &&
          (ignoreUoM || t.UoM == UoM || (string.IsNullOrEmpty(t.UoM) && string.IsNullOrEmpty(UoM)))).ToList();

      if (transferList != null)
        return transferList.Sum(t => t.Quantity);
      return 0;
    }

    public void OnButtonAdd_Click()
    {
      if (!IsServerConnectionAlive())
        return;
      if (!CheckLocations())
        return;
      // A zero quantity does nothing. Negative quantities pass and can reduce an existing row.
      if (myQuantity == 0)
        return;

      // Converts to inventory units, either through the selected UoM group details or by
      // ItemsPerUnit; for example, 3 with ItemsPerUnit 12 gives 36.
      decimal selectedQuantity = AppLogic.SelectedUoMGroupDetails != null
        ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
        : myQuantity * SelectedSalesOrderLine.ItemsPerUnit;
      BinStockTransferNormal transfer = GetBinStockTransferIfAlreadyAdded();
      // A negative entry may not take the row below zero: a row of 10 with -12 entered would give
      // -2 and is rejected.
      if (transfer != null && (transfer.Quantity + selectedQuantity) < 0)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
        return;
      }
      // Stock is checked for the route's total in all UoMs plus the new amount; for example, 20
      // already on the route with 36 added needs 56.
      if (!QuantitiesAvailable(GetSelectedQuantity(true) + selectedQuantity))
        return;

      if (transfer == null)
        AddNewBinStockTransferToMyTransfers();
      else
        transfer.Quantity += selectedQuantity;

      // Refreshes the list and totals, clears the entry and may close the screen once the target
      // is reached.
      OnReload();
      ClearFieldsAndSetFocus();
      CheckQuantitiesDone();
    }

    public void OnButtonUpdate_Click()
    {
      if (!IsServerConnectionAlive())
        return;
      if (!CheckLocations())
        return;
      // Zero passes here: it sets the row to 0, and OnReload then drops that row from myTransfers.
      if (myQuantity < 0)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
        return;
      }

      decimal selectedQuantity = AppLogic.SelectedUoMGroupDetails != null
        ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
        : myQuantity * SelectedSalesOrderLine.ItemsPerUnit;
      // The route's amount in all units, with its current amount replaced by the new one, is
      // checked against stock.
      decimal totalSelectedQuantity = GetSelectedQuantity(true) + selectedQuantity - GetSelectedQuantity(false);
      // Example: 10 in this UoM and 5 in another, with 8 entered, gives 15 + 8 - 10 = 13 to check.
      if (!QuantitiesAvailable(totalSelectedQuantity))
        return;

      // An existing row's quantity is replaced, not added to.
      BinStockTransferNormal transfer = GetBinStockTransferIfAlreadyAdded();
      if (transfer == null)
        AddNewBinStockTransferToMyTransfers();
      else
        transfer.Quantity = selectedQuantity;

      OnReload();
      ClearFieldsAndSetFocus();
      CheckQuantitiesDone();
    }
    
    /// <summary>
    /// Calls OnButtonDone_Click once the selection reaches its target, unless configured to keep
    /// screens open. With a total-quantity field, the formatted total must equal the override
    /// quantity; otherwise it must reach the remaining open quantity times ItemsPerUnit.
    /// </summary>
    private void CheckQuantitiesDone()
    {
      if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
        return;
      if (SelectedSalesOrderLine == null)
        return;
      if (Screen.HasTotalQuantity)
      {
        decimal qty = TotalSelectedQuantity;
        if (qty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
          OnButtonDone_Click();
      }
      else
      {
        decimal remainingOpenQuantity = SelectedSalesOrderLine.RemainingOpenQuantity;
        decimal totalSelectedQuantity = TotalSelectedQuantity;
        // Formatting with QuantityFormat and parsing back drops any digits beyond the format
        // before comparing.
        if (decimal.Parse(totalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((remainingOpenQuantity * SelectedSalesOrderLine.ItemsPerUnit).ToString(QuantityFormat)))
          OnButtonDone_Click();
      }
    }

    protected override void ClearFieldsAndSetFocus()
    {
      // Resetting through the property clears the screen field as well.
      Quantity = 0;
      base.ClearFieldsAndSetFocus();
    }

    /// <summary>
    /// Builds a row for the current route. A missing bin is stored as an empty code with
    /// Int32.MinValue as its number, and the warehouse falls back to the bin's warehouse; the
    /// quantity is computed as in the click handlers.
    /// </summary>
    private void AddNewBinStockTransferToMyTransfers()
    {
      Item item = GetItem(SelectedSalesOrderLine.ItemCode);
      myTransfers.Add(new BinStockTransferNormal
      {
        CardCode = SelectedSalesOrder.CardCode,
        FromBinLocationCode = myFromLocation != null ? myFromLocation.BinLocationCode : string.Empty,
        FromBinInternalNumber = myFromLocation != null ? myFromLocation.InternalNumber : Int32.MinValue,
        FromWarehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : myFromLocation.WarehouseCode,
        ToBinLocationCode = myToLocation != null ? myToLocation.BinLocationCode : string.Empty,
        ToBinInternalNumber = myToLocation != null ? myToLocation.InternalNumber : Int32.MinValue,
        ToWarehouseCode = myToWarehouse != null ? myToWarehouse.WarehouseCode : myToLocation.WarehouseCode,
        FrozenByDocument = 0,
        IsFrozen = false,
        ItemCode = myItemCode,
        ItemName = item.ItemName,
        ItemType = ItemType.Normal,
        Quantity = AppLogic.SelectedUoMGroupDetails != null 
            ? SelectedUoMToInventoryUoM(myItemCode, myQuantity)
            : myQuantity * SelectedSalesOrderLine.ItemsPerUnit,// !!! This value is in inventory UoM !!!
            UoM = UoM
      });
    }
    #endregion

    public void OnTextUoM_Pressed()
    {
      OpenUoMSelectionForItem(myItemCode);
    }

    public void OnButtonDone_Click()
    {
      if (!IsServerConnectionAlive())
        return;

      try
      {
	      // With a total-quantity field, the formatted total must equal the override quantity, or
	      // the screen stays open with a warning.
	      if (Screen.HasTotalQuantity)
	      {
		      if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
				  {
					  AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
					  return;
				  }
	      }
	      
        // If rows exist, they are prepared on the server, and a failed preparation keeps the
        // screen open. With no rows, the line's prepared transfer transactions are deleted
        // instead.
        if (myTransfers.Count > 0)
        {
          // Sets the override quantity to the selected total once preparation succeeds.
          var transfersForPosting = myTransfers.Select(transfer => NewMobileTransactionParametersForTransfer(transfer, null, null)).ToList();

          if (!TransferStocksPrepareLine(transfersForPosting))
            return;
          AppLogic.OverrideQuantity = TotalSelectedQuantity;
        }
        else if (SelectedSalesOrderLine != null)
        {
          using (LMSServices client = new LMSServices())
          {
            client.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, SelectedSalesOrderLine.DocEntry,
              SelectedSalesOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
          }
        }
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
        return;
      }

      // Reached after a successful preparation or deletion, or when there is nothing to post;
      // errors return earlier, so within this method the screen is left only here.
      OnCancel_Pressed();
    }

    public void OnTextQuantity_Validating(string text)
    {
      // Quantity is cleared first, so paths that set nothing else leave it at 0.
      Quantity = 0;
      if (string.IsNullOrEmpty(text))
        return;
      
      // The decoded barcode is stored on AppLogic.Me, where FillFieldsByGS1128 and
      // OnFocused_Changed read it.
      AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
      if ((AppLogic.Me.BarCodeDecoded != null) && (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
      {
        // A batch barcode must carry this screen's item code; its quantity is then used.
        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItemCode))
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
		  Quantity = 0;
          return;
        }
        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
        return;
      }
      // If DecodeBarCode returns null, none of these steps run and Quantity stays 0.
      if (AppLogic.Me.BarCodeDecoded != null)
      {
        Item item = GetItem(myItemCode);
        UoM barCodeUoM;
        // An item barcode counts as one unit, in the barcode's UoM when it has one. With
        // PostQuantityWhenScanningBarCode set, that unit is added at once.
        if (BarCodeExistsForItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out barCodeUoM))
        {
          if (barCodeUoM != null)
          {
            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(barCodeUoM.AbsEntry);
            Screen.SetUoMText(barCodeUoM.UoMName);
          }
          Quantity = 1;
          if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
            OnButtonAdd_Click();
          return;
        }
        // Text that is not an item barcode is tried as a number after normalising the decimal
        // separator.
        text = Util.ReplaceDecimalSeparator(text);
        if (Util.DecimalParseable(text))
        {
          Quantity = Util.DecimalParse(text);
          return;
        }
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, myItemCode));
        Quantity = 0;
        Screen.FocusOnQuantity();
      }
    }

    public void OnFindStocks_Pressed()
    {
      if (!IsServerConnectionAlive())
        return;

      // Opens stock info for the item at the source bin if one is chosen. The warehouse is the
      // source warehouse, falling back to the order line's warehouse.
      string warehouseCode = myFromWarehouse != null ? myFromWarehouse.WarehouseCode : SelectedSalesOrderLine != null ? SelectedSalesOrderLine.WarehouseCode : null;
      AppLogic.NewStockInfoScreen(warehouseCode, myFromLocation != null ? myFromLocation.BinLocationCode : null, myItemCode, string.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
    }
    
    public void OnFocused_Changed(BinStockTransferNormal normalStockTransfer)
    {
      // With a row focused, outside activation and without sticky destinations, the row's UoM and
      // locations are loaded into the fields, with bin codes preferred over warehouse codes.
      // Otherwise the quantity is reset unless a batch barcode is decoded, which keeps a scanned
      // batch quantity.
      if ((!myPreventFocusChange) && (!AppLogic.Configuration.StickyDestinationLocationForTransfers) && (normalStockTransfer != null))
      {
        Item item = GetItem(normalStockTransfer.ItemCode);
        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, normalStockTransfer.UoM);
        
        string fromLocation = !string.IsNullOrEmpty(normalStockTransfer.FromBinLocationCode) ? normalStockTransfer.FromBinLocationCode : normalStockTransfer.FromWarehouseCode;
        string toLocation = !string.IsNullOrEmpty(normalStockTransfer.ToBinLocationCode) ? normalStockTransfer.ToBinLocationCode : normalStockTransfer.ToWarehouseCode;

        Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? normalStockTransfer.UoM : SelectedUoMGroupDetailsUoMCode);
        Screen.FillAndValidateLocations(fromLocation, toLocation);
      }
      else if ((AppLogic.Me.BarCodeDecoded == null) || (AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode))
      {
        Quantity = 0;
      }
    }
  }
}
