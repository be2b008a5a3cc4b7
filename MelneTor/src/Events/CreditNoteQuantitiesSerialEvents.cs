/*
 * Runs a screen where serial numbers are scanned back into stock against the selected AR invoice
 * line to prepare a credit note. On first activation it loads the line's allocations, falling back
 * to the base document line. Those allocations then limit which serials are accepted and, when
 * configured, which bin locations are. Each accepted serial becomes a one-unit row in the
 * inherited myBinLocationStocks list, and OnReload redraws the screen from that list. Done either
 * sends one mobile transaction line per bin code for preparation or, when no rows remain, deletes
 * transactions prepared earlier for this invoice line.
 */
namespace MelneTor.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using MelneTor.Screens;

    /// <summary>
    /// A warehouse with bins needs a validated bin location before any serial is accepted, because
    /// new rows take their bin from myBinLocation.
    /// </summary>
    public class CreditNoteQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        #region private vars
        /// <summary>
        /// Allocations of the invoice line, or of its base line, loaded once on first activation;
        /// FoundInOriginalSerials, FoundInOriginalBinLocations and FillOriginalBinLocation all read
        /// this list.
        /// </summary>
        private List<DocLineAllocation> myInvoiceAllocations;
        #endregion

        #region Properties
        /// <summary>
        /// Hides the base Screen and casts it to the credit note interface, so base.Screen must
        /// hold an ICreditNoteQuantitiesSerialScreen or the getter throws InvalidCastException.
        /// </summary>
        protected new ICreditNoteQuantitiesSerialScreen Screen
        {
            get { return (ICreditNoteQuantitiesSerialScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Order matters: myWarehouse must be set before FillOriginalBinLocation, and allocations
        /// must be loaded before it too. OnReload runs while myFirstActivation is still true, so it
        /// may fetch stock from the server; the flag is cleared only afterwards.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            Screen.SetItem(AppLogic.SelectedInvoiceLine.ItemCode + " * " + AppLogic.SelectedInvoiceLine.ItemName);

            myWarehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);

            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
                myInvoiceAllocations = GetDocLineAllocations();
                FillOriginalBinLocation();
            }

            OnReload();

            myFirstActivation = false;
        }
		
		/// <summary>
		/// Queries allocations for the invoice's DocEntry and line number as an AR invoice, and
		/// returns the service's list unchanged.
		/// </summary>
		private List<DocLineAllocation> GetDocLineAllocations()
        {
            List<DocLineAllocation> allocations = new List<DocLineAllocation>();
            using (LMSServices svc = new LMSServices())
            {
                allocations = svc.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry, AppLogic.SelectedInvoiceLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice), AppLogic.SelectedInvoiceLine.ItemCode, AppLogic.SelectedInvoiceLine.WarehouseCode, AppLogic.Me.Employee.BranchId);
                // When the invoice line itself has no allocations, the query is repeated with the
                // line's base entry, base line and base document type, so serials come from the
                // source document.
                if (allocations.Count < 1)
                    allocations = svc.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.SelectedInvoiceLine.BaseEntry, AppLogic.SelectedInvoiceLine.BaseLine, VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedInvoiceLine.BaseType)), AppLogic.SelectedInvoiceLine.ItemCode, AppLogic.SelectedInvoiceLine.WarehouseCode, AppLogic.Me.Employee.BranchId);
                return allocations;
            }
        }

        /// <summary>
        /// Shows the first allocation's bin code, or an empty string when there are none. For a
        /// warehouse without bins it shows the warehouse code instead and passes true as the second
        /// argument.
        /// </summary>
        private void FillOriginalBinLocation()
        {
            string origBinCode = (myInvoiceAllocations == null || myInvoiceAllocations.Count == 0) ? string.Empty : myInvoiceAllocations[0].BinCode;
            Screen.SetLocationOriginal(myWarehouse.BinActivated ? origBinCode : myWarehouse.WarehouseCode, !myWarehouse.BinActivated);
        }

        /// <summary>
        /// Exceptions are passed to AppLogic.HandleException, and the cursor is reset in the
        /// finally block whether or not loading succeeded.
        /// </summary>
        public override void OnReload()
        {
            try
            {
                Screen.SetCursorToWait();
                using (LMSServices svc = new LMSServices())
                {
                    // Stock is loaded from the server only on the first activation while the local
                    // list is empty. After that, serials scanned or deleted locally are kept and
                    // are not overwritten on a reload.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = svc.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx, AppLogic.SelectedInvoiceLine.DocEntry, AppLogic.SelectedInvoiceLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote));

                    // A null result becomes an empty list, so later Add calls and Count checks can
                    // rely on a list. Otherwise rows with zero or negative on-hand quantity are
                    // dropped before display.
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockSerial>();
                    else
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

                    // Falls back to the item's inventory UoM details when no UoM group details
                    // were selected yet; GetFromInventoryQtyMultiplier below may depend on them.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode);

                    // The repeater gets the same row objects whose QuantityMultiplier is set just
                    // below.
                    Screen.FillDataRepeater(myBinLocationStocks);
                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockSerial stock in myBinLocationStocks)
                        {
                            // A negative UoMGroup means the item has no UoM group, so the
                            // multiplier is the inverse of ItemsPerUnit: with 12 items per unit
                            // each serial counts as 1/12 of a unit. A zero ItemsPerUnit throws
                            // DivideByZeroException, which the catch below handles.
                            if (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0)
                                stock.QuantityMultiplier = 1 / AppLogic.SelectedInvoiceLine.ItemsPerUnit;
                            else
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                        }
                    }

                    // An OverrideQuantity of zero means no override, so the target is the line's
                    // remaining open quantity.
                    decimal totalQty = (AppLogic.OverrideQuantity == 0) ? AppLogic.SelectedInvoiceLine.RemainingOpenQuantity : AppLogic.OverrideQuantity;
                    Screen.FillTotalQuantity(totalQty, TotalSelectedQuantity, GetUoMCodeForQty());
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
        /// Picks the UoM label for the total quantity. Without a UoM group it uses the inventory
        /// UoM name, falling back to the line's Unit when that name is empty. With a group it uses
        /// the inventory UoM code, or the line's Unit when no inventory UoM object exists.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            string uomCode;

            if (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0)
            {
                uomCode = AppLogic.SelectedInvoiceLine.Item.InventoryUoMName;
                if (string.IsNullOrEmpty(uomCode))
                    uomCode = AppLogic.SelectedInvoiceLine.Unit;
            }
            else
            {
                uomCode = AppLogic.SelectedInvoiceLine.Item.InventoryUoM == null ? AppLogic.SelectedInvoiceLine.Unit : AppLogic.SelectedInvoiceLine.Item.InventoryUoM.UoMCode;
            }

            return uomCode;
        }

        /// <summary>
        /// Each scanned serial is one unit of on-hand stock. Bin fields are filled only for
        /// warehouses with bins; otherwise they use int.MinValue and an empty code.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(string serialNumber)
        {
            myBinLocationStocks.Add(new BinLocationStockSerial()
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedInvoiceLine.ItemCode,
                ItemName = AppLogic.SelectedInvoiceLine.ItemName,
                ItemType = ItemType.Serial,
                OnHandQuantity = 1,
                SerialNumber = serialNumber,
                UoM = AppLogic.SelectedInvoiceLine.UoMCodeIfBaseUnit,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
        /// Any failed check, failed service call or exception returns early and leaves the screen
        /// open; the screen closes only when everything succeeds.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                // The selected quantity is compared in items: with 2 open units and 12 items per
                // unit, the limit is 24, rounded to the configured quantity decimals, so selecting
                // 25 is refused.
                if (TotalSelectedQuantity > Math.Round(AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", new object[] { AppLogic.SelectedInvoiceLine.RemainingOpenQuantity + " " + (string.IsNullOrEmpty(AppLogic.SelectedInvoiceLine.Unit) ? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName : AppLogic.SelectedInvoiceLine.Unit) }));
                    return;
                }
                // When the screen shows a total quantity, the selection must equal
                // OverrideQuantity exactly. Both are compared as formatted strings, so differences
                // finer than QuantityFormat are ignored.
                if (Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                using (LMSServices svc = new LMSServices())
                {
                    if (myBinLocationStocks.Count > 0)
                    {
                        List<MobileTransactionParameters> mobileTransList = new List<MobileTransactionParameters>();
                        // Rows are grouped by bin code so that each bin gets one transaction line;
                        // in a warehouse without bins every row has an empty code and falls into a
                        // single group.
                        Dictionary<string, List<BinLocationStockSerial>> groupedByBinCode = new Dictionary<string, List<BinLocationStockSerial>>();

                        foreach (BinLocationStockSerial selectedBatch in myBinLocationStocks)
                        {
                            string binCode = selectedBatch.BinLocationCode;
                            if (!groupedByBinCode.ContainsKey(binCode))
                                groupedByBinCode.Add(binCode, new List<BinLocationStockSerial>() { selectedBatch });
                            else
                                groupedByBinCode[binCode].Add(selectedBatch);
                        }

                        // Bin, item, UoM, warehouse and multiplier come from the group's first
                        // row, so rows within one bin are expected to share them.
                        foreach (List<BinLocationStockSerial> allStocks in groupedByBinCode.Values)
                        {
                            List<string> serialMixesInBinStocks = new List<string>();
                            foreach (BinLocationStockSerial binLocSerial in allStocks)
                                serialMixesInBinStocks.Add(binLocSerial.SerialNumber);
 
                            // ItemsPerUnit is the inverse of the stored multiplier: 1/12 gives
                            // back 12, and a zero multiplier is treated as 1. Quantity is 1 for
                            // each line while SerialNumbers carries every serial in the bin.
                            mobileTransList.Add(new MobileTransactionParameters()
                            {
                                BaseDocCardCode = AppLogic.SelectedInvoice.CardCode,
                                BaseDocEntry = AppLogic.SelectedInvoice.DocEntry,
                                BaseDocLine = AppLogic.SelectedInvoiceLine.LineNumber,
                                BaseDocType = VVDocumentType.VVDocumentTypeEnum.ARInvoice,
                                BatchNum = null,
                                BinCode = allStocks[0].BinLocationCode,
                                BinInternalNumber = allStocks[0].BinInternalNumber,
                                CardCode = AppLogic.SelectedInvoice.CardCode,
                                CloseSourceLine = false,
                                DocEntry = int.MinValue,
                                DocLine = int.MinValue,
                                DocType = VVDocumentType.VVDocumentTypeEnum.CreditNote,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = string.Empty,
                                ItemCode = allStocks[0].ItemCode,
                                ItemsPerUnit = allStocks[0].QuantityMultiplier == 0.0m ? 1.0m : 1.0m / allStocks[0].QuantityMultiplier,
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = 1,
                                SerialNumbers = serialMixesInBinStocks,
                                UoMCode = allStocks[0].UoM,
                                WarehouseCode = allStocks[0].WarehouseCode
                            });
                        }
                        // An empty or null head code counts as failure; the error is shown and the
                        // screen stays open.
                        string headCode = svc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransList);
                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfCreditNoteFailed"));
                            return;
                        }
                    }
                    else
                    {
                        // With no rows left, transactions prepared earlier for this AR invoice
                        // line as a credit note are deleted. Clearing every serial and pressing
                        // Done therefore removes an earlier preparation.
                        if (!svc.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry, AppLogic.SelectedInvoiceLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote)))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedCreditNotesForARInvoiceLines"));
                            return;
                        }
                    }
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

            // Reached only after a successful preparation or deletion; closing goes through the
            // cancel handler.
            OnCancel_Clicked();
        }

        /// <summary>
        /// A serial must pass, in order: bin chosen if needed, barcode decode and item match,
        /// presence in the invoice allocations, not already scanned, not on stock, and not already
        /// prepared. Each failure clears the serial field and returns.
        /// </summary>
        public override void OnTextSerial_Validating(string serialNoText)
        {
            if (!IsServerConnectionAlive())
                return;

            if (string.IsNullOrEmpty(serialNoText))
                return;

            // Checked before decoding because the new row and the allocation filter both read
            // myBinLocation when bins are active.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                Screen.ClearSerialNumber();
                Screen.FocusOnBinLocation();
                return;
            }

            string serialToFind;

            // The decoded barcode is stored on AppLogic.Me, so it remains visible to other code
            // after this handler returns.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);
            // A batch-type barcode must name the line's item and carry a serial number; only its
            // SerialNumber part is used.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedInvoiceLine.ItemCode))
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

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                // A null decode yields an empty string. It is then rejected below, because empty
                // DistNumbers are filtered out of the original serials.
                serialToFind = AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value;
            }

            Screen.SetSerial(serialToFind);

            if (!FoundInOriginalSerials(serialToFind))
            {
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            // Duplicates are checked both through the base lookup and in the local list, ignoring
            // case by comparing lowercased values.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", new object[] { serialToFind }));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;
            }

            try
            {
                using (LMSServices svc = new LMSServices())
                {
                    // A returned serial must not already be on hand. Without a bin location,
                    // int.MinValue is passed as the bin number.
                    decimal serStockQty = svc.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx, myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber, AppLogic.SelectedInvoiceLine.WarehouseCode, AppLogic.SelectedInvoiceLine.ItemCode, serialToFind, AppLogic.Me.Employee.BranchId);
                    if (serStockQty > 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", new object[] { serialToFind }));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                    // A serial already queued for creation by another preparation is refused as
                    // well.
                    bool isPredefined = svc.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx, AppLogic.SelectedInvoiceLine.ItemCode, serialToFind);
                    if (isPredefined)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", new object[] { serialToFind }));
                        Screen.ClearSerialNumber();
                        Screen.FocusOnSerialNumber();
                        return;
                    }
                }

                // After the row is added, OnReload redraws the list and totals.
                // CheckQuantitiesDone may then call OnButtonDone_Click and close the screen.
                AddNewBinLocationStockToMyBinStocks(serialToFind);

                OnReload();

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
        /// Collects the distinct non-empty serial numbers of the allocations. When the warehouse
        /// has bins and the configuration requires the same location, only allocations in the
        /// chosen bin count. myBinLocation is non-null there because the caller checked it first.
        /// </summary>
        private bool FoundInOriginalSerials(string currentSerialNumber)
        {
            List<string> originalSerials = new List<string>();

            myInvoiceAllocations.Where(alloc => (!myWarehouse.BinActivated || !AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame || alloc.BinInternalNumber == myBinLocation.InternalNumber) && !string.IsNullOrEmpty(alloc.DistNumber)).ToList().ForEach(alloc =>
            {
                if (!originalSerials.Contains(alloc.DistNumber))
                    originalSerials.Add(alloc.DistNumber);
            });

            if (!originalSerials.Contains(currentSerialNumber))
            {
                // Joins the allowed serials with ", " and then strips the trailing separator: "A,
                // B, " becomes "A, B". An empty list leaves the string empty.
                string serialsString = string.Empty;
                foreach (string osn in originalSerials)
                    serialsString += osn + ", ";

                if (serialsString.Length > 1)
                    serialsString = serialsString.Substring(0, serialsString.Length - 2);
 
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberMustBeTheSameAsInTheARInvoice", new object[] { Environment.NewLine + serialsString }));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes automatically once the target is reached, unless configuration keeps screens
        /// open. With an override, the totals must match exactly. Otherwise the total must reach
        /// the open quantity in items: 2 units of 12 needs 24 serials.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else
            {
                // Both sides are formatted with QuantityFormat and parsed back, so they are
                // compared at the same rounding.
                if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit).ToString(QuantityFormat)))
                    OnButtonDone_Click();
            }
        }

        /// <summary>
        /// myBinLocation is cleared first and set only after every check passes, so any failure
        /// leaves no bin selected and blocks serial scanning in bin warehouses.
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

                BinLocation binLoc = GetBinLocation(code);
                if (binLoc == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The code and description are shown before the warehouse check, so a bin from
                // another warehouse stays visible alongside the error.
                Screen.SetBinLocation(binLoc.BinLocationCode + (!string.IsNullOrEmpty(binLoc.Description) ? " * " + binLoc.Description : string.Empty));

                if (binLoc.WarehouseCode != AppLogic.SelectedInvoiceLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { AppLogic.SelectedInvoiceLine.WarehouseCode }));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // On a mismatch, FoundInOriginalBinLocations has already cleared the field and
                // shown the allowed codes.
                if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && !FoundInOriginalBinLocations(binLoc.BinLocationCode))
                    return;

                myBinLocation = binLoc;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Accepts only bin codes that appear in the non-empty BinCode values of the allocations.
        /// On a miss it clears both state and field, then lists the allowed codes joined the same
        /// way as the serials.
        /// </summary>
        private bool FoundInOriginalBinLocations(string currentBinLocationCode)
        {
            List<string> originalBinCodes = new List<string>();

            myInvoiceAllocations.Where(alloc => !string.IsNullOrEmpty(alloc.BinCode)).ToList().ForEach(alloc =>
            {
                if (!originalBinCodes.Contains(alloc.BinCode))
                    originalBinCodes.Add(alloc.BinCode);
            });

            if (!originalBinCodes.Contains(currentBinLocationCode))
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
                Screen.FocusOnBinLocation();

                string binCodesString = string.Empty;
                foreach (string bc in originalBinCodes)
                    binCodesString += bc + ", ";

                if (binCodesString.Length > 1)
                    binCodesString = binCodesString.Substring(0, binCodesString.Length - 2);

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheARInvoice", new object[] { Environment.NewLine + binCodesString }));
                return false;
            }

            return true;
        }
        #endregion
    }
}
