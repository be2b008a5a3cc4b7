/*
 * Builds a stock-transfer list by batch number and posts it to a chosen destination bin. Each
 * scanned batch number is queried for its bin stocks, and these replace earlier lines of the same
 * batch in myBinStocks. The destination goes into myBinLocationTo. OnDone_Click turns batch lines
 * into transfer parameters, prepares them on the server under a head code, and posts that head,
 * cancelling the prepared head if any later step throws. Row focus is kept in shared
 * AppLogic.SelectedBinLocationStock, which OnDelete_Click removes from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using BXMobileLMSServices;

namespace MelneTor.Events
{
  public class BatchTransferEvents : EventsBase
  {
    #region Properties

    /// <summary>
    /// Typed view of the base screen; the cast throws if the screen does not implement
    /// IBatchTransferScreen.
    /// </summary>
    protected new IBatchTransferScreen Screen
    {
      get { return (IBatchTransferScreen) base.Screen; }
      set { base.Screen = value; }
    }

    #endregion

    #region Events
    public void OnDelete_Click()
    {
      if (myBinStocks == null || myBinStocks.Count < 1 || AppLogic.SelectedBinLocationStock == null)
      {
        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
        return;
      }

      // List.Remove drops the first element that Equals the focused stock and does nothing if none
      // matches.
      myBinStocks.Remove(AppLogic.SelectedBinLocationStock);
      Screen.FillDataRepeater(myBinStocks);
    }

    /// <summary>
    /// Returns true only after a successful post. GetTransfersFromStocks reports its own validation
    /// errors and returns an empty list, so the early false here shows no further message.
    /// </summary>
    public bool OnDone_Click()
    {
      try
      {
        // The cast holds because GetTransfersFromStocks only creates BinStockTransferBatch
        // entries.
        var transfers = GetTransfersFromStocks().Select(transfer => TransferStocksQuantitiesBaseEvents.NewMobileTransactionParametersForTransfer(transfer, null, ((BinStockTransferBatch)transfer).BatchNumber)).ToList();
        if (transfers == null || transfers.Count == 0)
          return false;

        Screen.SetCursorToWait();

        using (var services = new LMSServices())
        {
          string headCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transfers);
          if (string.IsNullOrEmpty(headCode))
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
            return false;
          }

          // From here on a head exists on the server, so any failure cancels it before rethrowing
          // to the outer handler. That handler reports the error and returns false.
          try
          {
            var mobileLogs = new List<DetailedMobileLogData>();
            foreach (var transfer in transfers)
            {
              DetailedMobileLogData mobileLog = null;
              // With detailed logging off a null entry is still added, keeping one log slot per
              // transfer.
              if (AppLogic.Configuration.DetailedMobileLog)
              {
                string docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, transfer.DocEntry, VVDocumentType.ToInt(transfer.DocType));
                mobileLog = TransferStocksQuantitiesBaseEvents.GetMobileLogData(transfer, docNum, null, "BatchTransfer");
              }

              mobileLogs.Add(mobileLog);
            }

            var posPrintSettings = Screen.Customization_GetFieldValues();
            var docEntries = services.Services.PostStockTransfers(AppLogic.BLRequestCtx, new List<string> { headCode }, AppLogic.Me.Employee.EmployeeID, false, mobileLogs, posPrintSettings, AppLogic.Me.Employee.BranchId);
            if (docEntries == null)
            {
              AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForStockTransfers"));
              return false;
            }

            string infoText = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
            foreach (int docEntry in docEntries)
            {
              var docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
              infoText += (docNum + ", ");
            }
            // Trims the trailing ", ", or ": " when no documents came back.
            if (infoText.Length > 1)
              infoText = infoText.Substring(0, infoText.Length - 2);

            // The posted lines are cleared and focus returns to the batch field, ready for the
            // next batch.
            myBinStocks.Clear();
            Screen.FillDataRepeater(myBinStocks);
            Screen.FocusOnBatchNumber();

            AppLogic.ShowInformationMessage(infoText);

            return true;
          }
          catch
          {
            services.Services.CancelPreparedHead(AppLogic.BLRequestCtx, headCode);
            throw;
          }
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

    /// <summary>
    /// Validates the list and destination first, showing an error and returning an empty list if
    /// either is missing. Only batch-managed stock lines become transfers; other item types are
    /// skipped. Each transfer moves the line's full on-hand quantity, converted from the selected
    /// unit of measure to the inventory unit.
    /// </summary>
    private List<BinStockTransfer> GetTransfersFromStocks()
    {
      var transfers = new List<BinStockTransfer>();

      if (myBinStocks == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationStocksNotFound"));
        Screen.FocusOnBatchNumber();
        return transfers;
      }

      if (myBinLocationTo == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
        Screen.FocusOnBinLocationTo();
        return transfers;
      }

      foreach (BinLocationStock binStock in myBinStocks)
      {
        if (binStock.ItemType == ItemType.Batch)
        {
          transfers.Add(new BinStockTransferBatch
          {
            FromBinLocationCode = binStock.BinLocationCode,
            FromBinInternalNumber = binStock.BinInternalNumber, 
            FromWarehouseCode = binStock.WarehouseCode,
            ToBinLocationCode = myBinLocationTo.BinLocationCode,
            ToBinInternalNumber = myBinLocationTo.InternalNumber,
            ToWarehouseCode = myBinLocationTo.WarehouseCode,
            BatchInternalNumber = binStock.BatchInternalNumber,
            BatchNumber = binStock.BatchNumber,
            ItemCode = binStock.Item.ItemCode,
            ItemName = binStock.Item.ItemName,
            ItemType = ItemType.Batch,
            Quantity = SelectedUoMToInventoryUoM(binStock.Item.ItemCode, binStock.OnHandQuantity),
            UoM = binStock.UoM,
          }); 
        }
      }
      return transfers;
    }

    /// <summary>
    /// Clears the shared selections used here before closing; with no server connection the screen
    /// stays open.
    /// </summary>
    public void OnCancel_Click()
    {
      if (!IsServerConnectionAlive())
        return;

      AppLogic.SelectedUoMGroupDetails = null;
      AppLogic.OverrideUoMCode = null;
      AppLogic.SelectedBinLocationStock = null;
      AppLogic.Me.BarCodeDecoded = null;
      AppLogic.SelectedWarehouse = null;
      AppLogic.SelectedItem = null;

      Screen.CloseScreen();
    }
    #endregion

    #region Text box events

    public void OnTextBatchNumber_Validating(string batchNumberText)
    {
      if (!IsServerConnectionAlive())
        return;

      // Empty input is ignored, so the current list is kept.
      if (string.IsNullOrEmpty(batchNumberText))
        return;

      try
      {
        Screen.SetCursorToWait();

        QueryAndLoadBatchLines(batchNumberText);
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }
      finally
      {
        TrySetCursorToDefault();
      }
    }

    /// <summary>
    /// Queries bin stocks for the batch number across all items, warehouses and bins in the
    /// employee's branch. On a hit, existing batch lines with the same number, compared
    /// case-insensitively, are replaced, so rescanning a batch does not duplicate it. The filter
    /// also drops batch lines whose batch number is empty, while lines of other item types are
    /// kept. On a miss the list is unchanged and a warning is shown.
    /// </summary>
    private void QueryAndLoadBatchLines(string batchText)
    {
      using (var services = new LMSServices())
      {
        List<BinLocationStockBatch> binStocks = services.Services.GetBinLocationStocksBatch(AppLogic.BLRequestCtx, string.Empty, string.Empty, string.Empty, batchText, true, AppLogic.Me.Employee.BranchId);

        if (binStocks != null && binStocks.Count > 0)
        {
          if (myBinStocks != null)
            myBinStocks = myBinStocks.Where(s => s.ItemType != ItemType.Batch || 
                                                 (!string.IsNullOrEmpty(s.BatchNumber) && 
                                                  s.BatchNumber.ToLower() != batchText.ToLower())).ToList();
          else
            myBinStocks = new List<BinLocationStock>();

          myBinStocks.AddRange(BinLocationStockBatch.ToBinLocationStocks(binStocks));
        }
        else
        {
          AppLogic.ShowWarningMessage(AppLogic.TranslateText("StockNotFound"));
        }

        if (myBinStocks != null)
        {
          foreach (var stock in this.myBinStocks)
          {
            // Null bin codes are normalised to empty strings before display.
            if (stock.BinLocationCode == null)
              stock.BinLocationCode = string.Empty;
          }
        }

        Screen.FillDataRepeater(myBinStocks);
        // The batch field is cleared and refocused after every lookup, hit or miss, for the next
        // scan.
        Screen.SetBatchNumberText(string.Empty);
        Screen.FocusOnBatchNumber();
      }
    }

    public void OnTextBinLocationTo_Validating(string code)
    {
      try
      {
        // Reset first so that an empty, unknown or failing entry leaves no destination;
        // GetTransfersFromStocks then refuses to build transfers.
        myBinLocationTo = null;

        if (string.IsNullOrEmpty(code))
        {
          return;
        }
        var binLoc = GetBinLocation(code);
        if (binLoc == null)
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
          Screen.FocusOnBinLocationTo();
          return;
        }

        // Shows "code * description", or just the code when the description is empty.
        Screen.SetBinLocationToText(binLoc.BinLocationCode + (!string.IsNullOrEmpty(binLoc.Description) ? " * " + binLoc.Description : string.Empty));
        myBinLocationTo = binLoc;
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }
    }
    #endregion

    #region Data repeater events

    public void OnFocused_Changed(BinLocationStock binStock)
    {
      AppLogic.SelectedBinLocationStock = binStock;
    }
    #endregion


    /// <summary>
    /// Lines shown in the repeater; null until the first successful batch lookup.
    /// </summary>
    private List<BinLocationStock> myBinStocks;
    /// <summary>
    /// Destination bin for every transfer built by GetTransfersFromStocks.
    /// </summary>
    private BinLocation myBinLocationTo;
  }
}
