/*
 * Drives the sales return quantity screen for one selected delivery line, or return request line
 * when the type is ByRequest. On activation it loads the line's original allocations and any
 * previously prepared mobile transactions into a local per-bin stock list. The user then adds to
 * or overwrites per-bin quantities in that list, checked against the open quantity and, when
 * configured, against the originally allocated location. Done turns every list entry into a mobile
 * transaction parameter and sends them for preparation, or deletes the prepared transactions when
 * the list is empty. The handlers share base-class state (myBinLocationStocks, myWarehouse,
 * myBinLocation, myQuantity) plus the allocations loaded here, so OnActivate must run before any
 * button handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
    #region Base

    /// <summary>
    /// Sales return variant of the quantity events; the SalesReturnType fixed at construction
    /// decides whether the return request or the delivery is used as base document type in every
    /// service call, and which screen id is used.
    /// </summary>
    public class SalesReturnQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        #region Properties

        /// <summary>
        /// Hides the base Screen with the narrower sales return interface; the getter casts, so it
        /// throws InvalidCastException if a different screen type was assigned to the base
        /// property.
        /// </summary>
        protected new ISalesReturnQuantitiesNormalScreen Screen
        {
            get { return (ISalesReturnQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Surcharged from QuantitiesNormalBaseEvents
        /// </summary>
        public override string UoM
        {
            // Picks the unit by precedence: the selected UoM group code first, then the delivery
            // line's unit, and finally the item's inventory UoM name; new stock entries are
            // stamped with this value.
            get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedDeliveryLine.Unit ?? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName; }
        }
        
        /// <summary>
        /// Set once in the constructor; read by ScreenId callers and by every service call that
        /// needs the base document type.
        /// </summary>
        public SalesReturnType SalesReturnType { get; private set; }

        /// <summary>
        /// Original allocations of the line, loaded only on first activation; used to limit
        /// quantities per location and to validate bin codes.
        /// </summary>
        private List<DocLineAllocation> myDeliveryAllocations;

        #endregion

        #region Screen control event handling methods

        public SalesReturnQuantitiesNormalEvents(SalesReturnType salesReturnType)
        {
            SalesReturnType = salesReturnType;
        }

        /// <summary>
        /// Only ByRequest has its own screen id; every other return type falls through to the
        /// default id.
        /// </summary>
        public static string ScreenId(SalesReturnType salesReturnType)
        {
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    return "SalesReturnQuantitiesNormalByRequestScreen";
                default:
                    return "SalesReturnQuantitiesNormalScreen";
            }
        }

        /// <summary>
        /// myPreventFocusChange stays raised while fields are filled and is cleared at the end; the
        /// entered quantity is reset on every activation.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            myPreventFocusChange = true;

            Screen.SetItem(AppLogic.SelectedDeliveryLine.ItemCode + " * " + AppLogic.SelectedDeliveryLine.ItemName);
            myWarehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            Quantity = 0;
            // Bin field reset, GS1-128 fill, allocation load and original location display happen
            // only the first time; later activations keep the loaded allocations and local edits.
            if(myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
                myDeliveryAllocations = GetDocLineAllocations();
                FillOriginalBinLocation();
            }
            // Runs before myFirstActivation is cleared, so OnReload can still refetch stocks when
            // the list came back empty.
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
        }

        /// <summary>
        /// Allocation can only be obtained from the delivery
        /// </summary>
        /// <returns></returns>
        private List<DocLineAllocation> GetDocLineAllocations()
        {
            var allocations = new List<DocLineAllocation>();
            // First asks for the allocations of this line in the selected document, using the
            // return request type for ByRequest and the delivery type otherwise.
            using (var lms = new LMSServices())
            {
                allocations = lms.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry,
                    AppLogic.SelectedDeliveryLine.LineNumber,
                    VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                    AppLogic.SelectedDeliveryLine.ItemCode,
                    AppLogic.SelectedDeliveryLine.WarehouseCode,
                    AppLogic.Me.Employee.BranchId);
                // When nothing is found, queries again using the line's base document entry, line
                // and type instead.
                if (allocations.Count < 1)
                {
                    allocations = lms.Services.GetAllocationsForDocLine(AppLogic.BLRequestCtx, AppLogic.SelectedDeliveryLine.BaseEntry,
                        AppLogic.SelectedDeliveryLine.BaseLine,
                        VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedDeliveryLine.BaseType)),
                        AppLogic.SelectedDeliveryLine.ItemCode,
                        AppLogic.SelectedDeliveryLine.WarehouseCode,
                        AppLogic.Me.Employee.BranchId);
                }
            }
            return allocations;
        }

        private void FillOriginalBinLocation()
        {
            // Uses the bin code of the first allocation, or an empty string when there are no
            // allocations.
            var firstAllocation = myDeliveryAllocations == null || myDeliveryAllocations.Count == 0 ? string.Empty : myDeliveryAllocations[0].BinCode;
            // Bin-managed warehouses show the bin code; others show the warehouse code, and the
            // second argument is true exactly when the warehouse is not bin-managed.
            Screen.SetLocationOriginal(myWarehouse.BinActivated ? firstAllocation : myWarehouse.WarehouseCode, !myWarehouse.BinActivated);
        }

        /// <summary>
        /// Entry method for refreshing data while the screen is open
        /// </summary>
        public override void OnReload()
        {
            // Display unit for the totals: the override UoM code when one is set, otherwise the
            // item's inventory UoM name.
            var uoMCode = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
            try
            {
                Screen.SetCursorToWait();
                // The stock list is fetched only when it is null, or on first activation when it
                // is empty, so later reloads keep the user's local additions; after that, null
                // becomes an empty list and entries with zero or negative on-hand quantity are
                // dropped, which is how an entry updated to zero disappears.
                using (var lms = new LMSServices())
                {
                    //based solely on mobile transactions
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = lms.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx,
                            AppLogic.SelectedDeliveryLine.DocEntry, AppLogic.SelectedDeliveryLine.LineNumber,
                            VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));

                    //load datasource
                    if (myBinLocationStocks == null)
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    else
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

                    if (myBinLocationStocks != null)
                        foreach (var stockNormal in myBinLocationStocks)
                        {
                            // For a negative UoMGroup, each entry takes the override UoM or the
                            // inventory UoM and a multiplier of 1 / ItemsUnitMsr (ItemsUnitMsr 12
                            // gives 1/12); otherwise the multiplier comes from the entry's own
                            // UoM.
                            if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
                            {
                                stockNormal.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(stockNormal.UoM))
                                    stockNormal.UoM = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
                                stockNormal.QuantityMultiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                            }
                            else
                                stockNormal.QuantityMultiplier = GetFromInventoryQtyMultiplier(stockNormal.ItemCode, stockNormal.UoM);
                        }

                    // Ensures a selected UoM group detail exists before the display multiplier
                    // below is chosen.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                    }
                }
                // The repeater is filled after the list is cleaned, so removed zero entries are
                // not shown.
                Screen.FillDataRepeater(myBinLocationStocks);

                // Converts inventory quantities for display: 1 / ItemsUnitMsr without group
                // details, else the multiplier for the display unit.
                var uoMQtyMultiplier = AppLogic.SelectedUoMGroupDetails == null ?
                    1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr :
                    GetFromInventoryQtyMultiplier(AppLogic.SelectedDeliveryLine.ItemCode, uoMCode);

                // The target total is OverrideQuantity unless it is zero, in which case the line's
                // remaining open quantity is used.
                var total = AppLogic.OverrideQuantity != 0 ?
                    AppLogic.OverrideQuantity : AppLogic.SelectedDeliveryLine.RemainingOpenQuantity;

                Screen.FillTotalQuantity(total, TotalSelectedQuantity, uoMQtyMultiplier, uoMCode);
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Set in finally so the UoM label is updated even when loading failed; the group's
                // UoM code wins over the display unit.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uoMCode : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Adds an entry in inventory units; for warehouses without bins the internal number is
        /// int.MinValue and the bin code is empty instead of bin values.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(decimal quantity)
        {
            myBinLocationStocks.Add(new BinLocationStockNormal
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = quantity,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        /// <summary>
        /// Method called when selecting the item description button to modify the UoM selection
        /// </summary>
        public override void OnTextUoM_Pressed()
        {
            // Without a selected line there is no item to choose units for, so an error is shown
            // instead.
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.SelectedDeliveryLine.ItemCode);
        }

        /// <summary>
        /// Method called to add new bin stock to method
        /// </summary>
        public override void OnButtonAdd_Click()
        {
            // Adds the entered quantity to the existing entry for the same location, or creates a
            // new entry.
            if (!IsServerConnectionAlive())
                return;

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }
            // Only zero is rejected here, so a negative quantity can reduce an existing entry.
            if (myQuantity == 0)
                return;

            // Converts the entry to inventory units: through the selected UoM group, or by
            // multiplying by ItemsUnitMsr (2 × 12 = 24).
            var uom = AppLogic.SelectedUoMGroupDetails != null ?
                SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) :
                myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            var stockIfExists = GetBinStockIfAlreadyAdded();
            // A negative entry may lower an existing entry but never take it below zero.
            if (stockIfExists != null && stockIfExists.OnHandQuantity + uom < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // The ternary binds looser than the multiplication, so only RemainingOpenQuantity is
            // multiplied by ItemsUnitMsr; a non-zero OverrideQuantity is used as it is. Remaining
            // 5, ItemsUnitMsr 12 gives 60.
            var roundedOpenQuantity = Math.Round(AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.SelectedDeliveryLine.RemainingOpenQuantity *
                AppLogic.SelectedDeliveryLine.ItemsUnitMsr, AppLogic.Configuration.DecimalPlacesQuantities);

            // The rounded sum of all entries plus the new amount must not exceed that limit;
            // existing 50 plus 24 makes 74, which exceeds 60 and is rejected.
            if ((myBinLocationStocks == null ? 0 : Math.Round(myBinLocationStocks.Sum(s => s.OnHandQuantity) + uom, AppLogic.Configuration.DecimalPlacesQuantities)) > roundedOpenQuantity)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", roundedOpenQuantity));
                return;
            }

            try
            {
                // Finds the allocation by warehouse code when bins are off and by bin internal
                // number otherwise; SingleOrDefault throws when more than one matches, and the
                // catch passes that to HandleException.
                var currentAlloc = myDeliveryAllocations.SingleOrDefault(alloc =>
                    !myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber);

                if (stockIfExists != null)
                {
                    // With the same-location setting on, the combined quantity may not exceed what
                    // was originally allocated at this location.
                    if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && stockIfExists.OnHandQuantity + uom > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }
                    stockIfExists.OnHandQuantity += uom;
                }
                else
				{
				    if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && uom > currentAlloc.Quantity)
				    {
				        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
				        Screen.FocusOnQuantity();
				        return;
				    }
					AddNewBinLocationStockToMyBinStocks(uom);
				}

                // The list is already non-null, so OnReload only cleans and redisplays it; the
                // fields are then reset, and CheckQuantitiesDone may submit and close the screen.
                OnReload();
                ResetBinLocationField();
                Quantity = 0;
                Screen.FocusOnFirstEmptyControl();
                CheckQuantitiesDone();
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Method called to update the quantity of this bin
        /// </summary>
        public override void OnButtonUpdate_Click()
        {
            // Same flow as Add, except that the entered quantity replaces the existing entry
            // instead of adding to it.
            if (!IsServerConnectionAlive())
                return;

            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }
            // Zero is accepted here, so an entry can be set to zero, and the next OnReload then
            // removes it.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            var uom = AppLogic.SelectedUoMGroupDetails != null ?
                SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) :
                myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            // Same limit expression as in Add but without rounding, and only the new value is
            // compared, not the sum with other entries.
            var roundedOpenQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
            if (uom > roundedOpenQuantity)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", roundedOpenQuantity));
                return;
            }

            try
            {
                var currentAlloc = myDeliveryAllocations.SingleOrDefault(alloc =>
                    !myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber);

                var stockIfExists = GetBinStockIfAlreadyAdded();
                if (stockIfExists != null)
                {
                    // With the same-location setting on, the new value alone must fit within the
                    // allocated quantity.
                    if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && uom > currentAlloc.Quantity)
                    {
                        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
                        Screen.FocusOnQuantity();
                        return;
                    }
                    stockIfExists.OnHandQuantity = uom;
                }
                else
				{
				    if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && uom > currentAlloc.Quantity)
				    {
				        ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
				        Screen.FocusOnQuantity();
				        return;
				    }
					AddNewBinLocationStockToMyBinStocks(uom);
				}

                OnReload();
                ResetBinLocationField();
                Quantity = 0;
                Screen.FocusOnFirstEmptyControl();
                CheckQuantitiesDone();
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Warns with the warehouse code or bin code, followed by a line break and the allocated
        /// quantity.
        /// </summary>
        private void ShowQtyExceedsOpenQtyErrorMessage(DocLineAllocation currentAlloc)
        {
            if (!myWarehouse.BinActivated)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForWarehouse",
                    myWarehouse.WarehouseCode + Environment.NewLine,
                    currentAlloc.Quantity));
            }
            else
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForBinLocation",
                    myBinLocation.BinLocationCode + Environment.NewLine,
                    currentAlloc.Quantity));
            }
        }

        /// <summary>
        /// Checks if current quantities are equal to open quantity
        /// </summary>
        private void CheckQuantitiesDone()
        {
            // A configuration flag turns off automatic submission when the quantities are
            // complete.
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;
            // With a total field, the selected total must equal OverrideQuantity. Without one, it
            // must reach remaining × ItemsUnitMsr. Both sides are formatted with QuantityFormat
            // first, so the comparison uses display precision.
            if (Screen.HasTotalQuantity)
            {
                var selQty = TotalSelectedQuantity;
                if (selQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    OnButtonDone_Click();
            }
            else
            {
                var selQty = TotalSelectedQuantity;
                if (decimal.Parse(selQty.ToString(QuantityFormat)) >=
                    decimal.Parse((AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr).ToString(QuantityFormat)))
                    OnButtonDone_Click();
            }
        }

        /// <summary>
        /// Method called to submit results
        /// </summary>
        public override void OnButtonDone_Click()
        {
            // Validates the total, then either prepares one mobile transaction per entry or
            // deletes the prepared ones, and closes the screen only on success.
            if (!IsServerConnectionAlive())
                return;

            try
            {
                // The upper limit here is the rounded remaining open quantity × ItemsUnitMsr;
                // OverrideQuantity is not used for this check.
                Screen.SetCursorToWait();

                //check max quantity
                if (TotalSelectedQuantity > Math.Round(AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr, AppLogic.Configuration.DecimalPlacesQuantities))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr));
                    return;
                }

                //check min quantity
                if (Screen.HasTotalQuantity)
                {
                    // With a total field, the selected total must match OverrideQuantity at
                    // display format or nothing is sent.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) !=  AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                //call to service
                if (myBinLocationStocks.Count > 0)
                {
                    // One parameter per entry, carrying the entry's quantity and UoM; DocEntry and
                    // DocLine are int.MinValue since the return document does not exist yet.
                    List<MobileTransactionParameters> mobTransParams = new List<MobileTransactionParameters>();

                    foreach (var transaction in myBinLocationStocks)
                    {
                        // Attachments are read from ImageCache using the item, entry code,
                        // warehouse, bin and UoM of the entry.
                        mobTransParams.Add(new MobileTransactionParameters
                        {
                            BaseDocCardCode = AppLogic.Me.SelectedDelivery.CardCode,
                            BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                            BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                            BaseDocType = SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery,
                            BatchNum = null,
                            BinCode = transaction.BinLocationCode,
                            BinInternalNumber = transaction.BinInternalNumber,
                            CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = VVDocumentType.VVDocumentTypeEnum.SalesReturn,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = string.Empty,
                            ItemCode = transaction.ItemCode,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = transaction.OnHandQuantity,
                            SerialNumbers = null,
                            UoMCode = transaction.UoM,
                            WarehouseCode = transaction.WarehouseCode,
                            AttachmentFileContents = ImageCache.Get(transaction.ItemCode, null, transaction.TransactionEntryCode, transaction.WarehouseCode, transaction.BinLocationCode, transaction.UoM, true)
                        });
                    }

                    using (var lms = new LMSServices())
                    {
                        // Cached images are removed right after the call, before the result is
                        // checked; an exception from the call skips that removal.
                        var result = lms.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobTransParams);

                        //delete the cache afterwards
                        foreach (var param in mobTransParams)
                            ImageCache.Remove(param.ItemCode, param.WarehouseCode, param.BinCode, param.UoMCode);

                        // A null or empty result counts as failure; returning here keeps the
                        // screen open.
                        if (string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfSalesReturnsFailed"));
                            return;
                        }
                    }
                }
                else
                {
                    // An empty list means every quantity was cleared, so prepared transactions of
                    // this line for the base type are deleted instead.
                    using (var lms = new LMSServices())
                    {
                        var result = lms.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry,
                            AppLogic.SelectedDeliveryLine.LineNumber,
                            VVDocumentType.ToInt(SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));

                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedSalesReturnsForDeliveryLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning keeps the screen open after an error; the finally block still restores
                // the cursor.
                AppLogic.HandleException(ex);
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Reached only when nothing above returned, so the screen closes only after a
            // successful service call.
            OnCancel_Clicked();
        }

        /// <summary>
        /// Method called on text code bin location validating
        /// </summary>
        public override void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first so that any failed check leaves no bin selected.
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
                // The bin text is shown before the warehouse check, so a bin from another
                // warehouse stays visible while myBinLocation remains null.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));
                if (binLocation.WarehouseCode != AppLogic.SelectedDeliveryLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedDeliveryLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // With the same-location setting on, the bin must be one of the allocation bins;
                // FoundInOriginalBinLocations clears the field itself on failure.
                if (AppLogic.Configuration.SalesReturnDocLocationMustBeTheSame && !FoundInOriginalBinLocations(binLocation.BinLocationCode))
                    return;

                myBinLocation = binLocation;
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Collects the distinct non-empty bin codes of the allocations and compares the code
        /// exactly, with the default case-sensitive string comparison.
        /// </summary>
        private bool FoundInOriginalBinLocations(string currentBinLocationCode)
        {
            var originalBinCodes = new List<string>();
            myDeliveryAllocations.Where(alloc => !string.IsNullOrEmpty(alloc.BinCode)).ToList().ForEach(alloc =>
            {
                if (!originalBinCodes.Contains(alloc.BinCode))
                    originalBinCodes.Add(alloc.BinCode);
            });

            if (!originalBinCodes.Contains(currentBinLocationCode))
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
                Screen.FocusOnBinLocation();

                // Joins the codes as "A1, B2, " and cuts the final separator to "A1, B2"; with no
                // codes the text stays empty.
                var originalLocations = string.Empty;

                foreach (var binCode in originalBinCodes)
                    originalLocations += binCode + ", ";

                if (originalLocations.Length > 1)
                    originalLocations = originalLocations.Substring(0, originalLocations.Length - 2);

                AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheDelivery",
                    Environment.NewLine + originalLocations));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method called on text quantity validating
        /// </summary>
        /// <param name="text"></param>
        public override void OnTextQuantity_Validating(string text)
        {
            // Validates using the item of the selected delivery line.
            OnTextQuantity_Validating(text, AppLogic.SelectedDeliveryLine.Item);
        }

        /// <summary>
        /// Method called on bin location stock change
        /// </summary>
        /// <param name="normalStock"></param>
        public override void OnFocused_Changed(BinLocationStockNormal normalStock)
        {
            base.OnFocused_Changed(normalStock);
            // When the base selection leaves nothing selected and entries exist, the first entry
            // becomes the default selection.
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                mySelectedBinLocationStock = myBinLocationStocks[0];
        }
        #endregion
    }

    #endregion
}
