/*
 * Runs the serial-number step of a sales return, taking items back against either a delivery line
 * or a sales return request line. On first activation it loads the source line's allocations,
 * falling back to the base document line or the customer's delivered stock. It shows the first
 * allocated bin and fetches serials already prepared on the server. Each scanned serial is checked
 * against those allocations, the local list, current stock and server-side preparations before
 * being added as a one-unit entry. Done turns the list into one prepared transaction line per
 * serial, or deletes earlier preparations when the list is empty. The validation handlers read
 * myDeliveryAllocations, which only OnActivate fills, so activation must come first.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BxServiceCommon.Data;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

#endregion

namespace MelneTor.Events
{
    /// <summary>
    /// Works on the inherited state myWarehouse, myBinLocation, myBinLocationStocks and
    /// myFirstActivation, which the handlers below read and change in turn.
    /// </summary>
    public class SalesReturnQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        /// <summary>
        /// Allocations of the source line, loaded once on first activation; they are the only
        /// serials and bin codes a scan or bin entry is accepted against.
        /// </summary>
        private List<DocLineAllocation> myDeliveryAllocations;

        /// <summary>
        /// Hides the base Screen with the sales-return interface; the getter casts, so a base
        /// screen of another type throws InvalidCastException on first access.
        /// </summary>
        protected new ISalesReturnQuantitiesSerialScreen Screen
        {
            get { return (ISalesReturnQuantitiesSerialScreen) base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Picks the source document type (return request or delivery) passed to every server call
        /// here, and the screen layout through ScreenId.
        /// </summary>
        public SalesReturnType SalesReturnType { get; private set; }

        public SalesReturnQuantitiesSerialEvents(SalesReturnType salesReturnType)
        {
            SalesReturnType = salesReturnType;
        }

        /// <summary>
        /// Only ByRequest gets its own layout; every other value falls to the default screen id.
        /// </summary>
        public static string ScreenId(SalesReturnType salesReturnType)
        {
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    return "SalesReturnQuantitiesSerialByRequestScreen";
                default:
                    return "SalesReturnQuantitiesSerialScreen";
            }
        }

        /// <summary>
        /// Header and warehouse are refreshed on every activation, but bin reset, GS1-128 prefill,
        /// allocation loading and the original-bin display run only the first time, so returning to
        /// the screen keeps the user's entries.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            Screen.SetItem(AppLogic.SelectedDeliveryLine.ItemCode + " * " + AppLogic.SelectedDeliveryLine.ItemName);

            myWarehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);

            if (myFirstActivation)
            {
                ResetBinLocationField();

                FillFieldsByGS1128();

                // Must run before FillOriginalBinLocation, which reads the first allocation from
                // this list.
                myDeliveryAllocations = GetDocLineAllocations();

                FillOriginalBinLocation();
            }

            // OnReload has to run before the flag is cleared, because it fetches stocks from the
            // server only while myFirstActivation is still true.
            OnReload();
            myFirstActivation = false;
        }

        /// <summary>
        /// Lookup in up to two steps: allocations of the selected line itself, then, only if none
        /// are found, a single fallback whose result is returned even when it is empty too.
        /// </summary>
        private List<DocLineAllocation> GetDocLineAllocations()
        {
            var docLinesAllocation = new List<DocLineAllocation>();

            using (LMSServices services = new LMSServices())
            {
                // Queries with the current delivery's DocEntry and the line number, typed as a
                // return request or a delivery depending on SalesReturnType.
                docLinesAllocation = services.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx,
                    AppLogic.Me.SelectedDelivery.DocEntry, AppLogic.SelectedDeliveryLine.LineNumber,
                    VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest
                        ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                        : VVDocumentType.VVDocumentTypeEnum.Delivery), AppLogic.SelectedDeliveryLine.ItemCode,
                    AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.Me.Employee.BranchId);

                if (docLinesAllocation.Count < 1)
                {
                    // A request line whose base is not a delivery has no delivery allocations to
                    // follow, so the customer's delivered stock of this item and warehouse is used
                    // instead.
                    if (SalesReturnType == SalesReturnType.ByRequest &&
                        VVDocumentType.ToEnum(AppLogic.SelectedDeliveryLine.BaseType) !=
                        VVDocumentType.VVDocumentTypeEnum.Delivery)
                    {
                        docLinesAllocation = services.Services.GetDeliveredStockForCustomer(AppLogic.BLRequestCtx,
                            AppLogic.Me.SelectedDelivery.CardCode,
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest),
                            AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode,
                            AppLogic.Me.Employee.BranchId);
                    }
                    else
                    {
                        // Every other case, including plain delivery returns, follows BaseEntry,
                        // BaseLine and BaseType to the allocations of the line this one was copied
                        // from.
                        docLinesAllocation = services.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx,
                            AppLogic.SelectedDeliveryLine.BaseEntry, AppLogic.SelectedDeliveryLine.BaseLine,
                            VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedDeliveryLine.BaseType)),
                            AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode,
                            AppLogic.Me.Employee.BranchId);
                    }
                }
                return docLinesAllocation;
            }
        }

        /// <summary>
        /// With bins activated it shows the first allocation's bin code, or an empty string when
        /// there are no allocations; otherwise it shows the warehouse code and passes true for the
        /// second argument.
        /// </summary>
        private void FillOriginalBinLocation()
        {
            var firstAllocation = myDeliveryAllocations == null || myDeliveryAllocations.Count == 0
                ? string.Empty
                : myDeliveryAllocations[0].BinCode;

            Screen.SetLocationOriginal(myWarehouse.BinActivated ? firstAllocation : myWarehouse.WarehouseCode,
                !myWarehouse.BinActivated);
        }

        /// <summary>
        /// Rebuilds the serial list and the totals shown; the wait cursor is restored in finally
        /// whether loading succeeds or throws.
        /// </summary>
        public override void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();

                using (LMSServices services = new LMSServices())
                {
                    #region Get myBinLocationStocks if list is NullOrEmpty

                    // Stocks are loaded from the server only on the first activation while the list
                    // is empty, so serials scanned in this session are not overwritten on reload,
                    // and removing every serial keeps the list empty.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    {
                        myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToSerialStocks(
                            AppLogic.BLRequestCtx, AppLogic.SelectedDeliveryLine.DocEntry,
                            AppLogic.SelectedDeliveryLine.LineNumber,
                            VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest
                                ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                                : VVDocumentType.VVDocumentTypeEnum.Delivery),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));
                    }

                    #endregion

                    #region remove items which are already in sales return

                    if (myBinLocationStocks == null)
                    {
                        myBinLocationStocks = new List<BinLocationStockSerial>();
                    }
                    else
                    {
                        // Entries with zero or negative on-hand quantity are dropped so they
                        // neither appear in the repeater nor count toward the selected total.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    // UoM group details are filled from the item's inventory UoM only when nothing
                    // has set them yet.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                    }

                    #endregion

                    Screen.FillDataRepeater(myBinLocationStocks);

                    #region Calculate Multiplier

                    if (myBinLocationStocks != null)
                    {
                        foreach (var stock in myBinLocationStocks)
                        {
                            // A negative UoMGroup marks the alternative-UoM case, where the
                            // multiplier is the reciprocal of ItemsUnitMsr; otherwise it is looked
                            // up per item and UoM from the inventory conversion.
                            stock.QuantityMultiplier = AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0
                                ? 1/AppLogic.SelectedDeliveryLine.ItemsUnitMsr
                                : GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                        }
                    }

                    #endregion

                    // An OverrideQuantity of zero means no override, so the line's remaining open
                    // quantity is shown as the target instead.
                    var qty = AppLogic.OverrideQuantity != 0
                        ? AppLogic.OverrideQuantity
                        : AppLogic.SelectedDeliveryLine.RemainingOpenQuantity;

                    Screen.FillTotalQuantity(qty, TotalSelectedQuantity, GetUoMCodeForQty());
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Chooses the UoM label for the target quantity: for the alternative-UoM case the
        /// inventory UoM name, else the inventory UoM's code; either falls back to the line's Unit
        /// when missing.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            string uoMCode;

            if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
            {
                // Alternative UoM
                uoMCode = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(uoMCode))
                {
                    uoMCode = AppLogic.SelectedDeliveryLine.Unit;
                }
            }
            else
            {
                uoMCode = AppLogic.SelectedDeliveryLine.Item.InventoryUoM != null
                    ? AppLogic.SelectedDeliveryLine.Item.InventoryUoM.UoMCode
                    : AppLogic.SelectedDeliveryLine.Unit;
            }

            return uoMCode;
        }

        /// <summary>
        /// Each scan adds exactly one unit; with bins off the bin fields get int.MinValue and an
        /// empty code, the same no-bin values the serial stock query below uses. OnHandQuantity 1
        /// keeps the entry through the RemoveAll in OnReload.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            myBinLocationStocks.Add(new BinLocationStockSerial
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoM = AppLogic.SelectedDeliveryLine.UoMCodeIfBaseUnit,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        public override void OnButtonDone_Click()
        {
            // Returns before any work when the server is unreachable, leaving the screen and list
            // unchanged.
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                // The selected total may not exceed the open quantity scaled by ItemsUnitMsr and
                // rounded to the configured decimals; for example open quantity 3 with
                // ItemsUnitMsr 1 and four serials scanned gives 4 > 3 and a warning.
                if (TotalSelectedQuantity >
                    Math.Round(AppLogic.SelectedDeliveryLine.RemainingOpenQuantity *
                               AppLogic.SelectedDeliveryLine.ItemsUnitMsr, AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(
                        AppLogic.TranslateText("QuantityExceedsOpenQuantity",
                            AppLogic.SelectedDeliveryLine.RemainingOpenQuantity + " " +
                            (string.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.Unit)
                                ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName
                                : AppLogic.SelectedDeliveryLine.Unit)));
                    return;
                }

                // When the screen shows a target total, the selection must equal the override
                // exactly as formatted with QuantityFormat, so digits beyond that format's
                // precision are ignored.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) !=
                        AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // A non-empty list is prepared on the server; an empty one removes every prepared
                // return for this line.
                if (myBinLocationStocks.Count > 0)
                {
                    var mobileTransactionParams = new List<MobileTransactionParameters>();

                    // Groups serials by bin code; with bins off every entry has the empty code, so
                    // they all land in one group.
                    Dictionary<string, List<BinLocationStockSerial>> binLocationWithSerials =
                        new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach (BinLocationStockSerial serial in myBinLocationStocks)
                    {
                        var binLocationCode = serial.BinLocationCode;
                        if (!binLocationWithSerials.ContainsKey(binLocationCode))
                        {
                            binLocationWithSerials.Add(binLocationCode, new List<BinLocationStockSerial> {serial});
                        }
                        else
                        {
                            binLocationWithSerials[binLocationCode].Add(serial);
                        }
                    }
                    // Emits one parameter per serial with Quantity 1, but bin, item, UoM,
                    // warehouse and multiplier come from the group's first entry and apply to
                    // every serial in that group.
                    foreach (var binLocationWithSerial in binLocationWithSerials.Values)
                    {
                        foreach (var currentSerialAndBatchNumber in binLocationWithSerial)
                        {
                            // ItemsPerUnit is the reciprocal of the multiplier, so a multiplier of
                            // 0.25 gives 4; a zero multiplier falls back to 1 to avoid dividing by
                            // zero. Attachments are looked up in ImageCache by serial, entry code,
                            // warehouse, bin and UoM.
                            mobileTransactionParams.Add(new MobileTransactionParameters
                            {
                                BaseDocCardCode = AppLogic.Me.SelectedDelivery.CardCode,
                                BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                                BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                                BaseDocType = SalesReturnType == SalesReturnType.ByRequest
                                    ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                                    : VVDocumentType.VVDocumentTypeEnum.Delivery,
                                BatchNum = null,
                                BinCode = binLocationWithSerial[0].BinLocationCode,
                                BinInternalNumber = binLocationWithSerial[0].BinInternalNumber,
                                CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                                CloseSourceLine = false,
                                DocEntry = int.MinValue,
                                DocLine = int.MinValue,
                                DocType = VVDocumentType.VVDocumentTypeEnum.SalesReturn,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = string.Empty,
                                ItemCode = binLocationWithSerial[0].ItemCode,
                                ItemsPerUnit = binLocationWithSerial[0].QuantityMultiplier == 0
                                    ? 1.0m
                                    : 1.0m/binLocationWithSerial[0].QuantityMultiplier,
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = 1,
                                SerialNumbers = new List<string> {currentSerialAndBatchNumber.SerialNumber},
                                UoMCode = binLocationWithSerial[0].UoM,
                                WarehouseCode = binLocationWithSerial[0].WarehouseCode,
                                AttachmentFileContents =
                                    ImageCache.Get(currentSerialAndBatchNumber.SerialNumber, null,
                                        currentSerialAndBatchNumber.TransactionEntryCode,
                                        binLocationWithSerial[0].WarehouseCode,
                                        binLocationWithSerial[0].BinLocationCode,
                                        binLocationWithSerial[0].UoM, false)
                            });
                        }
                    }

                    using (LMSServices services = new LMSServices())
                    {
                        // Sends all lines in one call; the returned string is what decides success
                        // below.
                        var fullErrorDescription =
                            services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                mobileTransactionParams);

                        // Remove image from cache for delivery lines because prepared transactions are now on server
                        foreach (var parameter in mobileTransactionParams)
                        {
                            ImageCache.Remove(parameter.SerialNumbers, parameter.WarehouseCode, parameter.BinCode,
                                parameter.UoMCode);
                        }

                        // An empty description is treated as failure and keeps the screen open;
                        // any non-empty text lets the flow close the screen.
                        if (string.IsNullOrEmpty(fullErrorDescription))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfSalesReturnsFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // No Serials were prepared, so delete all previously prepared sales returns for this delivery line
                    using (LMSServices services = new LMSServices())
                    {
                        // Deletes by the delivery's DocEntry and line number with the same source
                        // type used when preparing, and SalesReturn as the target type.
                        var success = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                            AppLogic.Me.SelectedDelivery.DocEntry, AppLogic.SelectedDeliveryLine.LineNumber,
                            VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest
                                ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest
                                : VVDocumentType.VVDocumentTypeEnum.Delivery),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("CouldNotDeletePreparedSalesReturnsForDeliveryLines"));

                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On an exception the method returns before OnCancel_Clicked, so the screen stays
                // open; the cursor is still restored in finally.
                AppLogic.HandleException(e);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only after a successful prepare or delete, then hands off to
            // OnCancel_Clicked.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Checks in order: connection, non-empty text, bin chosen when required, barcode decoding,
        /// membership in the source allocations, local duplicates, current stock, server
        /// preparation; any failure clears the field and returns without adding.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (string.IsNullOrEmpty(serialNoText))
            {
                return;
            }

            // With bins activated a serial cannot be placed without a bin, so focus goes back to
            // the bin field.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                                          AppLogic.TranslateText("BinLocation"));
                Screen.ClearSerialNumber();
                Screen.FocusOnBinLocation();

                return;
            }

            // The decoded barcode is stored on the shared AppLogic.Me object before being
            // inspected here.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind;
            // A batch-type barcode must carry this line's item code and a serial number; any other
            // decoded type uses its whole value as the serial, and a failed decode gives an empty
            // string.
            if (AppLogic.Me.BarCodeDecoded != null &&
                AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedDeliveryLine.ItemCode))
                {
                    AppLogic.ShowErrorMessage(
                        AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));

                    Screen.ClearSerialNumber();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainSerialNumber"));
                    Screen.ClearSerialNumber();
                    return;
                }

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetSerial(serialToFind);

            // An empty or unknown serial fails here, since allocations without a DistNumber never
            // enter the list of allowed serials.
            if (!FoundInOriginalSerials(serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // The local duplicate check ignores case, and also asks the base helper
            // GetBinStockIfAlreadyAdded.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null || (myBinLocationStocks != null
                                                                    &&
                                                                    myBinLocationStocks.Any(
                                                                        stock =>
                                                                            stock.SerialNumber.ToLower() ==
                                                                            serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                using (LMSServices services = new LMSServices())
                {
                    // Any positive available stock for this serial, at the selected bin or with
                    // int.MinValue when none is set, means it is already on stock and cannot be
                    // returned again.
                    var quantity = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx,
                        myBinLocation != null ? myBinLocation.InternalNumber : int.MinValue,
                        AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.SelectedDeliveryLine.ItemCode,
                        serialToFind, AppLogic.Me.Employee.BranchId);
                    if (quantity > 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", serialToFind));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }

                    // Also refused when the server already holds a preparation creating this
                    // serial for the item, for example from another device or line.
                    var serialAlreadyPrepared = services.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx,
                        AppLogic.SelectedDeliveryLine.ItemCode, serialToFind);
                    if (serialAlreadyPrepared)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialToFind));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                }

                // After the add, OnReload refreshes the list and total, and CheckQuantitiesDone
                // may then finish the screen on its own.
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                OnReload();
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();

                Screen.ClearSpecialFields();
                CheckQuantitiesDone();
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Allowed serials are the distinct DistNumbers of the source allocations, limited to the
        /// chosen bin when bins are on and the configuration requires the same location;
        /// myBinLocation is set in that case because the serial handler returns earlier without a
        /// bin. Matching here is case-sensitive.
        /// </summary>
        private bool FoundInOriginalSerials(string currentSerialNumber)
        {
            var originalSerials = new List<string>();
            myDeliveryAllocations.Where(
                alloc =>
                    (!myWarehouse.BinActivated || !AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame ||
                     alloc.BinInternalNumber == myBinLocation.InternalNumber) &&
                    !string.IsNullOrEmpty(alloc.DistNumber)).ToList().ForEach(alloc =>
                    {
                        if (!originalSerials.Contains(alloc.DistNumber))
                        {
                            originalSerials.Add(alloc.DistNumber);
                        }
                    });

            // The error lists the allowed serials joined by commas, for example "A, B, " is
            // trimmed to "A, B"; an empty list stays an empty string.
            if (!originalSerials.Contains(currentSerialNumber))
            {
                var allocSerials = string.Empty;
                foreach (var serial in originalSerials)
                {
                    allocSerials += serial + ", ";
                }

                if (allocSerials.Length > 1)
                {
                    allocSerials = allocSerials.Substring(0, allocSerials.Length - 2);
                }

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberMustBeTheSameAsInTheDelivery",
                    Environment.NewLine + allocSerials));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Auto-completes the screen unless configuration turns it off: with a target total the
        /// selection must equal the override, otherwise it must reach the open quantity times
        /// ItemsUnitMsr, e.g. open 2 with ItemsUnitMsr 1 closes on the second serial.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
            {
                return;
            }

            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) ==
                    AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                }
            }
            else
            {
                // Formatting and parsing both sides rounds them to QuantityFormat precision before
                // comparing, so tiny fractional differences do not block completion.
                if (Decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= Decimal.Parse(
                         (AppLogic.SelectedDeliveryLine.RemainingOpenQuantity *
                          AppLogic.SelectedDeliveryLine.ItemsUnitMsr).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// check if it exists as bincode in warehouse selected
        /// </summary>
        /// <param name="code"></param>
        public override void OnTextBinLocation_Validating(String code)
        {
            try
            {
                // Clearing the bin first means any failed check below leaves no bin selected; it
                // is assigned only after every check passes.
                myBinLocation = null;
                if (string.IsNullOrEmpty(code))
                {
                    ResetBinLocationField();
                    return;
                }

                var binLocationResult = GetBinLocation(code);

                if (binLocationResult == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The found bin is displayed before the warehouse check, so a bin from another
                // warehouse stays shown while myBinLocation remains null.
                Screen.SetBinLocation(binLocationResult.BinLocationCode +
                                      (!String.IsNullOrEmpty(binLocationResult.Description)
                                          ? (" * " + binLocationResult.Description)
                                          : string.Empty));


                if (binLocationResult.WarehouseCode != AppLogic.SelectedDeliveryLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse",
                        AppLogic.SelectedDeliveryLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // With the same-location rule on, a bin absent from the source allocations is
                // refused; FoundInOriginalBinLocations shows the error and clears the field
                // itself.
                if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame &&
                    !FoundInOriginalBinLocations(binLocationResult.BinLocationCode))
                {
                    return;
                }

                myBinLocation = binLocationResult;
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Builds the distinct non-empty bin codes from all source allocations and compares
        /// exactly; on a mismatch it clears the bin, refocuses the field and lists the allowed
        /// codes, trimmed the same way as the serial list.
        /// </summary>
        private bool FoundInOriginalBinLocations(string currentBinLocationCode)
        {
            var originalBinCodes = new List<string>();
            myDeliveryAllocations.Where(alloc => !string.IsNullOrEmpty(alloc.BinCode))
                .ToList()
                .ForEach(alloc =>
                {
                    if (!originalBinCodes.Contains(alloc.BinCode))
                    {
                        originalBinCodes.Add(alloc.BinCode);
                    }
                });

            if (!originalBinCodes.Contains(currentBinLocationCode))
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
                Screen.FocusOnBinLocation();

                var allocBins = string.Empty;
                foreach (var bin in originalBinCodes)
                {
                    allocBins += bin + ", ";
                }

                if (allocBins.Length > 1)
                {
                    allocBins = allocBins.Substring(0, allocBins.Length - 2);
                }

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheDelivery",
                    Environment.NewLine + allocBins));
                return false;
            }

            return true;
        }
    }
}
