/*
 * Drives a serial-number quantity screen for goods received against a purchase order or an A/P
 * reserve invoice, and for goods returned against a goods return request. A local list of serial
 * stock lines, myBinLocationStocks, is loaded from the server's prepared transactions on first
 * activation, grows as serials are scanned, generated or added by quantity, and is pushed to the
 * screen with a running total by OnReload. OnButtonDone_Click checks the total and then either
 * sends every line as a prepared mobile transaction or, if the list is empty, deletes the line's
 * earlier preparations. OnActivate has to run before scanning, because it sets myWarehouse, which
 * validation and line building read.
 */
namespace MelneTor.Events
{
  using MelneTor.Screens;
  using BXMobileLMSData;

  using System;
  using System.Collections.Generic;
  using System.Linq;

  using BXMobileLMSData.Enums;

  /// <summary>
  /// The document-dependent properties below are recomputed from AppLogic on every access, so they
  /// always follow the document and line selected at the moment of the call.
  /// </summary>
  public class GoodsReceiptPOQuantitiesSerialEvents : QuantitiesSerialBaseEvents
  {
    protected override bool PrefillBinLocation
    {
      get { return true; }
    }

    /// <summary>
    /// Goods return requests are read through SelectedPurchaseOrderLine, like purchase orders, so
    /// only A/P reserve invoices use SelectedAPReserveInvoiceLine.
    /// </summary>
    private bool IsPurchaseOrderOrGoodsReturnRequest
    {
      get { return AppLogic.SelectedPurchaseDocument.IsPurchaseOrder || AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest; }
    }

    /// <summary>
    /// Hides the base Screen with a typed view; the getter casts the stored screen, so a base
    /// screen not implementing this interface throws InvalidCastException here.
    /// </summary>
    protected new IGoodsReceiptPOQuantitiesSerialScreen Screen
    {
      get { return (IGoodsReceiptPOQuantitiesSerialScreen) base.Screen; }
      set { base.Screen = value; }
    }

    /// <summary>
    /// Source document kind; anything that is neither a purchase order nor a goods return request
    /// falls through to APReserveInvoice.
    /// </summary>
    private VVDocumentType.VVDocumentTypeEnum BaseDocType
    {
      get
      {
        if (AppLogic.SelectedPurchaseDocument.IsPurchaseOrder) return VVDocumentType.VVDocumentTypeEnum.PurchaseOrder;
        if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest) return VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest;
        return VVDocumentType.VVDocumentTypeEnum.APReserveInvoice;
      }
    }

    /// <summary>
    /// Target document kind: GoodsReturn for a return request, otherwise GoodsReceiptPO, which also
    /// covers A/P reserve invoices.
    /// </summary>
    private VVDocumentType.VVDocumentTypeEnum DocType
    {
      get { return AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? VVDocumentType.VVDocumentTypeEnum.GoodsReturn : VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO; }
    }

    /// <summary>
    /// This and the following Selected... properties each pick the same field from the purchase
    /// order line or the A/P reserve invoice line, using IsPurchaseOrderOrGoodsReturnRequest.
    /// </summary>
    private int SelectedPurchaseDocumentLineDocEntry
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.DocEntry : AppLogic.Me.SelectedAPReserveInvoiceLine.DocEntry; }
    }

    private int SelectedPurchaseDocumentLineLineNumber
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.LineNumber : AppLogic.Me.SelectedAPReserveInvoiceLine.LineNumber; }
    }

    private Item SelectedPurchaseDocumentLineItem
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.Item : AppLogic.Me.SelectedAPReserveInvoiceLine.Item; }
    }

    private string SelectedPurchaseDocumentLineItemCode
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemCode : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode; }
    }

    private string SelectedPurchaseDocumentLineItemName
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemName : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemName; }
    }

    private string SelectedPurchaseDocumentLineWarehouseCode
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode : AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode; }
    }

    private decimal SelectedPurchaseDocumentLineRemainingOpenQuantity
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.RemainingOpenQuantity : AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity; }
    }

    private decimal SelectedPurchaseDocumentLineItemsPerUnit
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit; }
    }

    private string SelectedPurchaseDocumentLineUnit
    {
      get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.Unit : AppLogic.Me.SelectedAPReserveInvoiceLine.Unit; }
    }

    /// <summary>
    /// myFirstActivation stays true through OnReload and is cleared only afterwards, so the first
    /// OnReload always does a full, server-backed refresh even in quick refresh mode.
    /// </summary>
    public override void OnActivate()
    {
      base.OnActivate();

      // Purchase orders keep the screen's default caption; only the other two kinds replace it.
      if (!AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
      {
        if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
          Screen.SetCaption("GoodsReturnShort");
        else
          Screen.SetCaption("APReserveInvoiceShort");
      }

      Screen.SetItem(SelectedPurchaseDocumentLineItemCode + " * " + SelectedPurchaseDocumentLineItemName);

      // The serial field is hidden for items managed on release only, except on goods return
      // requests, where serials are still entered.
      if (SelectedPurchaseDocumentLineItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnReleaseOnly && !AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
        Screen.HideSerialField();

      // Must be set before any scan or add, since bin checks and new lines read BinActivated and
      // WarehouseCode from it.
      myWarehouse = GetWarehouse(SelectedPurchaseDocumentLineWarehouseCode);

      // The bin field reset and the GS1-128 prefill happen only once, so returning to the screen
      // does not wipe what the user entered.
      if (myFirstActivation)
      {
        ResetBinLocationField();

        FillFieldsByGS1128();
      }

      OnReload();

      myFirstActivation = false;
    }

    public override void OnReload()
    {
      // Full refresh unless quick refresh mode is on; the first activation and OnReloadDetails
      // force it because myFirstActivation is true then.
      bool refreshFullData = !AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode || myFirstActivation;

      try
      {
        if (refreshFullData)
          Screen.SetCursorToWait();

        using (LMSServices lmsServices = new LMSServices())
        {
          // Quick refreshes never call the server, so they also skip the wait cursor and the list
          // replacement.
          if (refreshFullData)
          {
            // The server list is fetched only on the first activation (or a details refresh) while
            // the local list is empty, so serials added or deleted on the device are not replaced
            // on a later full reload.
            if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
              myBinLocationStocks = lmsServices.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber,
                VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
          }

          // Lines with zero or negative on-hand quantity are dropped here, so an Add with quantity
          // 0 or -2 leaves no trace after the reload.
          if (myBinLocationStocks == null)
            myBinLocationStocks = new List<BinLocationStockSerial>();
          else
            myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

          // Ensures UoM group details exist before GetFromInventoryQtyMultiplier is used in the
          // loop below.
          if (AppLogic.SelectedUoMGroupDetails == null)
            FillSelectedUoMGroupDetailsWithInventoryUoM(SelectedPurchaseDocumentLineItemCode);

          if (refreshFullData)
            Screen.FillDataRepeater(myBinLocationStocks);
          else
            // This is intentional, because then the other fields can be updated too (just setting again the same
            // list will not update the quantities after a new serial number is added, since the list is the same
            Screen.FillDataRepeater(null);

          if (myBinLocationStocks != null)
          {
            foreach (BinLocationStockSerial stock in myBinLocationStocks)
            {
              // Items without a UoM group (negative UoMGroup) use the inverse of ItemsPerUnit; for
              // example, 12 per unit gives a multiplier of 1/12. Grouped items ask the UoM
              // conversion for each line's own UoM.
              if (SelectedPurchaseDocumentLineItem.UoMGroup < 0)
                stock.QuantityMultiplier = 1 / SelectedPurchaseDocumentLineItemsPerUnit;
              else
                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
            }
          }

          // A nonzero override wins: with an override of 5 and 10 still open, the screen shows 5
          // as the target.
          decimal remainingOpenQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : SelectedPurchaseDocumentLineRemainingOpenQuantity;

          Screen.FillTotalQuantity(remainingOpenQuantity, TotalSelectedQuantity, GetUoMCodeForQty());
        }
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }
      finally
      {
        // The cursor is reset only when this call set it to wait, matching the condition at the
        // top.
        if (refreshFullData)
          TrySetCursorToDefault();
      }
    }

    /// <summary>
    /// Forces a full refresh and, if the local list is empty, a new server fetch, whatever the
    /// quick refresh setting is; the flag is then cleared again so later reloads act normally.
    /// </summary>
    public void OnReloadDetails()
    {
      myFirstActivation = true;
      OnReload();
      myFirstActivation = false;
    }

    /// <summary>
    /// Without a UoM group, the inventory UoM name is used, falling back to the line unit when that
    /// name is empty. With a group, the inventory UoM code is used, or the line unit when the item
    /// has no inventory UoM.
    /// </summary>
    private string GetUoMCodeForQty()
    {
      string retVal;

      if (SelectedPurchaseDocumentLineItem.UoMGroup < 0)
      {
        retVal = SelectedPurchaseDocumentLineItem.InventoryUoMName;

        if (string.IsNullOrEmpty(retVal))
          retVal = SelectedPurchaseDocumentLineUnit;
      }
      else
        retVal = SelectedPurchaseDocumentLineItem.InventoryUoM != null ? SelectedPurchaseDocumentLineItem.InventoryUoM.UoMCode : SelectedPurchaseDocumentLineUnit;

      return retVal;
    }

    /// <summary>
    /// Dates from the last decoded batch barcode, used when the customization date fields give no
    /// date. They persist until the next batch-type scan resets them, so a plain scan in between
    /// keeps the earlier values.
    /// </summary>
    protected DateTime myExpiryDate = BXMobileLMSData.Util.NULL_Date;
    protected DateTime myProductionDate = BXMobileLMSData.Util.NULL_Date;

    /// <summary>
    /// Builds one line from the current screen state. The bin is recorded only when the warehouse
    /// is bin-activated and a bin is chosen; otherwise it gets int.MinValue and string.Empty as "no
    /// bin". serialNumber is null for quantity-only lines from OnButtonAdd_Click.
    /// </summary>
    private void AddNewBinLocationStockToMyBinStocks(string serialNumber, decimal quantity)
    {
      // Dates typed into the customization fields take precedence; the barcode dates apply only
      // when ParseDate yields null.
      DateTime? tmpSerialExpiryDate = AppLogic.ParseDate((string) Screen.Customization_GetFieldValue("#SerialExpirationDate"));
      DateTime? tmpSerialManufacturingDate = AppLogic.ParseDate((string) Screen.Customization_GetFieldValue("#SerialManufacturingDate"));

      myBinLocationStocks.Add(
        new BinLocationStockSerial
        {
          BinInternalNumber = myWarehouse.BinActivated ? (myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue) : int.MinValue,
          BinLocationCode = myWarehouse.BinActivated ? (myBinLocation != null ? myBinLocation.BinLocationCode : string.Empty) : string.Empty,
          ItemCode = SelectedPurchaseDocumentLineItemCode,
          ItemName = SelectedPurchaseDocumentLineItemName,
          ItemType = ItemType.Serial,
          OnHandQuantity = quantity,
          SerialNumber = serialNumber,
          SerialExpiryDate = tmpSerialExpiryDate ?? myExpiryDate,
          SerialManufacturingDate = tmpSerialManufacturingDate ?? myProductionDate,
          SerialAttribute1 = (string) Screen.Customization_GetFieldValue("#SerialAttribute1"),
          SerialAttribute2 = (string) Screen.Customization_GetFieldValue("#SerialAttribute2"),
          SerialDetails = (string) Screen.Customization_GetFieldValue("#SerialDetails"),
          UoM = IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.UoMCodeIfBaseUnit : AppLogic.Me.SelectedAPReserveInvoiceLine.UoMCodeIfBaseUnit,
          WarehouseCode = myWarehouse.WarehouseCode
        }
        );
    }

    /// <summary>
    /// Every path, including early returns and exceptions, resets the cursor in finally. Only a
    /// successful run reaches OnCancel_Clicked at the end and leaves the screen.
    /// </summary>
    public override void OnButtonDone_Click()
    {
      if (!IsServerConnectionAlive())
        return;

      try
      {
        Screen.ProcessEventHandlers();
        Screen.SetCursorToWait();

        // Only A/P reserve invoice lines are capped here, at remaining open units times items per
        // unit, rounded to the configured decimals. Example: 2 open × 6 per unit = 12; selecting
        // 13 warns with an excess of 1.
        if (!IsPurchaseOrderOrGoodsReturnRequest)
        {
          decimal remainingOpenQuantity = AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit;

          if (TotalSelectedQuantity > Math.Round(remainingOpenQuantity, AppLogic.Configuration.DecimalPlacesQuantities))
          {
            AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity",
              TotalSelectedQuantity - remainingOpenQuantity));

            return;
          }
        }

        // When the screen shows a total (override) quantity, the selection must match it exactly;
        // both sides are compared as strings in QuantityFormat, so only differences within that
        // precision count.
        if (Screen.HasTotalQuantity)
        {
          if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
          {
            AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
            return;
          }
        }

        // An empty list does not mean "nothing to do": it deletes the transactions already
        // prepared for this line, so removing every serial undoes an earlier preparation.
        if (myBinLocationStocks.Count > 0)
        {
          List<MobileTransactionParameters> mobileTransactionsParameters = new List<MobileTransactionParameters>();
          // Lines are grouped by bin code, and all lines without a bin share the empty-string key.
          // Within a group, bin, item, UoM, warehouse and ItemsPerUnit come from the first entry,
          // while serial, dates, attributes and quantity come from each line.
          Dictionary<string, List<BinLocationStockSerial>> binStocks = new Dictionary<string, List<BinLocationStockSerial>>();

          foreach (BinLocationStockSerial binLocationStock in myBinLocationStocks)
          {
            string key = binLocationStock.BinLocationCode;

            if (!binStocks.ContainsKey(key))
              binStocks.Add(key, new List<BinLocationStockSerial> {binLocationStock});
            else
              binStocks[key].Add(binLocationStock);
          }

          foreach (List<BinLocationStockSerial> stocks in binStocks.Values)
          {
            foreach (BinLocationStockSerial stock in stocks)
            {
              // One transaction per serial line. DocEntry and DocLine are int.MinValue, and
              // ItemsPerUnit is the inverse of the multiplier (1/12 gives 12), with 1 used when
              // the multiplier is zero.
              mobileTransactionsParameters.Add(
                new MobileTransactionParameters
                {
                  BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                  BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                  BaseDocLine = SelectedPurchaseDocumentLineLineNumber,
                  BaseDocType = BaseDocType,
                  SerialExpiryDate = stock.SerialExpiryDate,
                  SerialManufacturingDate = stock.SerialManufacturingDate,
                  SerialAttribute1 = stock.SerialAttribute1,
                  SerialAttribute2 = stock.SerialAttribute2,
                  SerialDetails = stock.SerialDetails,
                  BatchNum = null,
                  BinCode = stocks[0].BinLocationCode,
                  BinInternalNumber = stocks[0].BinInternalNumber,
                  CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                  CloseSourceLine = false,
                  DocEntry = int.MinValue,
                  DocLine = int.MinValue,
                  DocType = DocType,
                  EmployeeID = AppLogic.Me.Employee.EmployeeID,
                  HeadCode = string.Empty,
                  ItemCode = stocks[0].ItemCode,
                  ItemsPerUnit = stocks[0].QuantityMultiplier == 0.0m ? 1.0m : 1.0m / stocks[0].QuantityMultiplier,
                  OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                  PostingDate = DateTime.Now,
                  Quantity = stock.OnHandQuantity,
                  SerialNumbers = new List<string> {stock.SerialNumber},
                  UoMCode = stocks[0].UoM,
                  WarehouseCode = stocks[0].WarehouseCode,
                  AttachmentFileContents = ImageCache.Get(stock.SerialNumber, null, stock.TransactionEntryCode, stocks[0].WarehouseCode, stocks[0].BinLocationCode, stocks[0].UoM, false)
                }
                );
            }
          }

          using (LMSServices lmsServices = new LMSServices())
          {
            // A null or empty key string counts as failure; the screen then stays open with an
            // error.
            string binTransferDocKeys = lmsServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionsParameters);

            // Remove the cached images of the lines that were sent for preparation
            foreach (MobileTransactionParameters param in mobileTransactionsParameters)
              ImageCache.Remove(param.SerialNumbers, param.WarehouseCode, param.BinCode, param.UoMCode);

            // The cached images are removed above before this check, so they are gone even when
            // preparation reports failure.
            if (string.IsNullOrEmpty(binTransferDocKeys))
            {
              AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
              return;
            }
          }
        }
        else
        {
          using (LMSServices lmsServices = new LMSServices())
          {
            // A false result keeps the screen open, with a message chosen by document kind.
            if (!lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, SelectedPurchaseDocumentLineLineNumber,
              VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType)))
            {
              if (AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine"));
              else if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine"));
              else
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine"));

              return;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are reported and the screen stays open; the return skips the close below.
        AppLogic.HandleException(ex);

        return;
      }
      finally
      {
        TrySetCursorToDefault();
      }

      OnCancel_Clicked();
    }

    /// <summary>
    /// If generation throws, resultSerialNumber stays empty, and the validation call below returns
    /// at its empty check without adding anything.
    /// </summary>
    public void OnButtonNewSerial_Click()
    {
      if (!IsServerConnectionAlive())
        return;

      string resultSerialNumber = string.Empty;

      try
      {
        using (LMSServices lmsServices = new LMSServices())
        {
          resultSerialNumber = lmsServices.Services.GenerateSerialNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO",
            BaseDocType, AppLogic.SelectedPurchaseDocument.DocEntry, SelectedPurchaseDocumentLineLineNumber, SelectedPurchaseDocumentLineItemCode);
        }
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }

      Screen.SetSerial(resultSerialNumber);
      OnTextSerial_Validating(resultSerialNumber);
    }

    /// <summary>
    /// Adds a quantity-only line with no serial. Decimal.Parse uses the current culture, and any
    /// parse failure, including empty input, shows the numeric-value error.
    /// </summary>
    public void OnButtonAdd_Click()
    {
      string quantityString = Screen.GetTextQuantity();

      decimal quantity;

      try
      {
        quantity = Decimal.Parse(quantityString);
      }
      catch
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
        return;
      }

      AddNewBinLocationStockToMyBinStocks(null, quantity);
      OnReload();

      Screen.SetOKButtonText(VelmeDor.L.Update);

      Screen.ClearSerialNumber();
      Screen.FocusOnSerialNumber();
      Screen.ClearSpecialFields();
      Screen.ClearQuantityField();

      // May call OnButtonDone_Click itself and close the screen once the target is reached.
      CheckQuantitiesDone();
    }

    /// <summary>
    /// Runs its checks in this order: connection, empty input, required bin, barcode decode,
    /// duplicate check, return availability, and then, outside quick refresh mode, server stock
    /// checks. Each rejection clears the field and stops, and a line is added only if all of them
    /// pass.
    /// </summary>
    public override void OnTextSerial_Validating(string serialNoText)
    {
      if (!IsServerConnectionAlive())
        return;

      if (string.IsNullOrEmpty(serialNoText))
        return;

      // A bin-activated warehouse needs a bin chosen first, so that the new line is tied to a bin.
      if (myWarehouse.BinActivated && myBinLocation == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
        return;
      }

      string serialToFind;

      // A batch-type barcode must name the selected line's item and carry a serial. Its dates
      // replace the stored ones unless they equal DateTime.MinValue or NULL_Date, in which case
      // the stored ones are reset to NULL_Date.
      AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

      if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
      {
        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedPurchaseDocumentLineItemCode))
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
          Screen.ClearSerialNumber();

          return;
        }

        if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
          Screen.ClearSerialNumber();

          return;
        }

        if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != BXMobileLMSData.Util.NULL_Date)
          myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
        else
          myExpiryDate = BXMobileLMSData.Util.NULL_Date;

        if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != BXMobileLMSData.Util.NULL_Date)
          myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
        else
          myProductionDate = BXMobileLMSData.Util.NULL_Date;

        serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
      }
      else
        serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";

      Screen.SetSerial(serialToFind);

      // Duplicates are matched case-insensitively against the local list, so "ab12" is rejected
      // when "AB12" was already scanned.
      if (GetBinStockIfAlreadyAdded(serialToFind) != null || myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower()))
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
        Screen.ClearSerialNumber();
        Screen.FocusOnSerialNumber();

        return;
      }

      // Only goods return requests can fail this; receipts always pass.
      if (!QuantitiesAvailable(1, serialToFind))
      {
        Screen.ClearSerialNumber();
        Screen.FocusOnSerialNumber();

        return;
      }

      try
      {
        // Quick refresh mode skips every server stock check below and adds the serial directly.
        if (!AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode)
        {
          using (LMSServices lmsServices = new LMSServices())
          {
            decimal availableOnHandQty = lmsServices.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, 
              myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue, SelectedPurchaseDocumentLineWarehouseCode, SelectedPurchaseDocumentLineItemCode, serialToFind, AppLogic.Me.Employee.BranchId);

            // A return needs the serial to be on stock, unless the item is managed on release
            // only. A receipt needs it not to be on stock yet, so an available quantity of 1
            // rejects the scan.
            if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
            {
              if (availableOnHandQty == 0 && SelectedPurchaseDocumentLineItem.SRIAndBatchManageMethod != VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
              {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchOrSerialNotFound", serialToFind));

                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();

                return;
              }
            }
            else if (availableOnHandQty > 0)
            {
              AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", serialToFind));

              Screen.ClearSerialNumber();
              Screen.FocusOnSerialNumber();

              return;
            }

            // This check applies to returns and receipts alike.
            bool alreadyPrepared = lmsServices.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx, SelectedPurchaseDocumentLineItemCode, serialToFind);

            if (alreadyPrepared)
            {
              AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialToFind));

              Screen.ClearSerialNumber();
              Screen.FocusOnSerialNumber();

              return;
            }
          }
        }

        // Each scanned serial counts as quantity 1.
        AddNewBinLocationStockToMyBinStocks(serialToFind, 1);
        OnReload();

        Screen.SetOKButtonText(VelmeDor.L.Update);

        Screen.ClearSerialNumber();
        Screen.FocusOnSerialNumber();
        Screen.ClearSpecialFields();

        CheckQuantitiesDone();
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }
    }

    /// <summary>
    /// For goods return requests this delegates to the base overload, treating the check as a batch
    /// check when the item is managed on every transaction.
    /// </summary>
    private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
    {
      if (!AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
        return true;

      bool isBatchCheck = SelectedPurchaseDocumentLineItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction;
      
      return QuantitiesAvailable(neededQty, serialNumber, isBatchCheck, SelectedPurchaseDocumentLineItemCode,
        SelectedPurchaseDocumentLineWarehouseCode, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType));
    }

    /// <summary>
    /// The configuration can switch auto-completion off entirely.
    /// </summary>
    private void CheckQuantitiesDone()
    {
      if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
        return;

      // With a total quantity shown, completion needs an exact match with the override in
      // QuantityFormat. Otherwise it needs the total to reach remaining open times items per unit:
      // 1.5 open × 4 = 6, so a total of 6 completes.
      if (Screen.HasTotalQuantity)
      {
        if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
          OnButtonDone_Click();
      }
      else
      {
        // Both sides go through QuantityFormat and back, so they are rounded to the same precision
        // before the comparison.
        if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat))
              >= decimal.Parse((SelectedPurchaseDocumentLineRemainingOpenQuantity * SelectedPurchaseDocumentLineItemsPerUnit).ToString(QuantityFormat)))
          OnButtonDone_Click();
      }
    }

    /// <summary>
    /// myBinLocation is cleared first, so any failure below, including a bin in another warehouse,
    /// leaves no bin selected.
    /// </summary>
    public override void OnTextBinLocation_Validating(string code)
    {
      try
      {
        myBinLocation = null;

        if (string.IsNullOrEmpty(code))
        {
          ResetBinLocationField();
          return;
        }

        BinLocation binLocation = GetBinLocation(code);

        if (binLocation == null)
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
          Screen.FocusOnBinLocation();

          return;
        }

        // The code and description are shown before the warehouse check, so a rejected bin still
        // appears in the field while focus returns to it.
        Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

        if (binLocation.WarehouseCode != SelectedPurchaseDocumentLineWarehouseCode)
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", SelectedPurchaseDocumentLineWarehouseCode));
          Screen.FocusOnBinLocation();

          return;
        }

        myBinLocation = binLocation;
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }
    }
  }
}
