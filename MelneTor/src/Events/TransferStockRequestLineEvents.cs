/*
 * Drives the screen for preparing stock transfer lines against a selected inventory transfer
 * request or, for non-standard transfer types, against a recommendation draft held on AppLogic.
 * OnActivate and OnReload fetch the open lines from the LMS service, filter and order them, choose
 * the UoM and prefill the quantity. The item, quantity and bin validators then update the
 * selection, the chosen bins and the entered quantity. The add and update buttons convert the
 * entry to inventory units and then prepare the line directly, delete its prepared lines, or hand
 * off to a batch, serial or normal quantities screen. Serial items under optimized handling are
 * posted one scan at a time, and each successful posting reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileClientFrameworkWM6.Utilities;

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler for the transfer request line screen; the cached lines, chosen bins and
    /// entered quantity below are the state its handlers share.
    /// </summary>
    public class TransferStockRequestLineEvents : EventsBase
    {
        /// <summary>
        /// When set, OnFocused_Changed does not make the focused row the selected line and zeroes
        /// the quantity instead; the bin clearing there still runs.
        /// </summary>
        public bool PreventFocusChange;
        /// <summary>
        /// True until the first OnActivate finishes; OnReload uses it to rebuild the UoM details
        /// from the selected line's own UoM and fill the list a second time.
        /// </summary>
        private bool myFirstActivation = true;
        
        /// <summary>
        /// Backing value for Quantity, in the displayed UoM and not yet converted to inventory
        /// units; assigning it directly skips the screen update.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Lines from the last successful load, after filtering and ordering; also searched by item
        /// code and summed to subtract this request's own pending quantities from prepared stock.
        /// </summary>
        private List<StockTransferLine> myStockTransferRequestLines;
        /// <summary>
        /// Set only by OnTextBinLocationFrom_Validating once the bin exists and lies in the line's
        /// source warehouse; null otherwise.
        /// </summary>
        private BinLocation myBinLocationFrom;
        /// <summary>
        /// Set only by OnTextBinLocationTo_Validating once the bin exists and lies in the line's
        /// destination warehouse; null otherwise.
        /// </summary>
        private BinLocation myBinLocationTo;
        /// <summary>
        /// UoM details as they stood at the end of the previous reload; a difference from
        /// AppLogic.SelectedUoMGroupDetails makes the next list fill pass true as its second
        /// argument.
        /// </summary>
        private UoMGroupDetails myLastSelectedUoMGroupDetails;

        #region Classes

        #region Screens
        /// <summary>
        /// Typed view of the base screen; the getter casts, so the base screen must implement
        /// ITransferStockRequestLineScreen.
        /// </summary>
        protected ITransferStockRequestLineScreen Screen
        {
            get { return (ITransferStockRequestLineScreen)base.Screen; }
            set { base.Screen = value; }
        }
        #endregion Screens

        #endregion Classes

        #region Properties

        #region Fields
        /// <summary>
        /// Setting the quantity also pushes it to the screen, so assignments through this property
        /// keep the field and the value in step.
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
        /// Prefers the code from the selected UoM group details, then the selected line's UoM, and
        /// is empty when no line is selected.
        /// </summary>
        public string UoM
        {
            get
            {
                return this.SelectedUoMGroupDetailsUoMCode ?? (SelectedStockTransferRequestLine == null ? string.Empty : SelectedStockTransferRequestLine.UoM);
            }
        }
        #endregion Fields

        public VVInventoryTransferType.VVInventoryTransferTypeEnum TransferType { get; set; }

        /// <summary>
        /// Any type other than Standard routes the two selection properties below to the
        /// recommendation draft instead of the transfer request.
        /// </summary>
        public bool IsForStrategies
        {
            get { return TransferType != VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard; }
        }

        /// <summary>
        /// Reads and writes whichever AppLogic selection matches the transfer type, so the handlers
        /// need no branch of their own.
        /// </summary>
        public StockTransfer SelectedStockTransferRequest
        {
            get
            {
                if (!IsForStrategies)
                    return AppLogic.Me.SelectedStockTransferRequest;
                return AppLogic.SelectedRecommendationDraft;
            }
            set
            {
                if (IsForStrategies)
                    AppLogic.SelectedRecommendationDraft = value;
                else
                    AppLogic.Me.SelectedStockTransferRequest = value;
            }
        }

        /// <summary>
        /// Same routing as SelectedStockTransferRequest, for the selected line.
        /// </summary>
        public StockTransferLine SelectedStockTransferRequestLine
        {
            get
            {
                if (!IsForStrategies)
                    return AppLogic.Me.SelectedStockTransferRequestLine;
                return AppLogic.SelectedRecommendationDraftLine;
            }
            set
            {
                if (IsForStrategies)
                    AppLogic.SelectedRecommendationDraftLine = value;
                else
                    AppLogic.Me.SelectedStockTransferRequestLine = value;
            }
        }

        public bool OptimizedSerialHandling
        {
            get { return AppLogic.Configuration.OptimizedSerialHandling; }
        }
        
        /// <summary>
        /// Both warehouse lookups read the selected line without a null check; the handlers that
        /// use them in this class test for a selected line first.
        /// </summary>
        public Warehouse SelectedSTRequestLineWHFrom
        {
            get { return GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeFrom); }
        }

        public Warehouse SelectedSTRequestLineWHTo
        {
            get { return GetWarehouse(SelectedStockTransferRequestLine.WarehouseCodeTo); }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Order matters: bins, filter and quantity are reset before the reload so AutoFillQuantity
        /// inside it can set the prefilled value, and myFirstActivation is cleared only after
        /// OnReload has used it.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            Screen.ClearBinLocationFrom();
            Screen.ClearBinLocationTo();

            // The number shown comes from the request or the draft, whichever the transfer type
            // selects.
            Screen.SetRequestNumberText(SelectedStockTransferRequest.DocNum);

            Screen.ClearFilter();

            Quantity = 0;

            OnReload(true);

            // Hooks up the item field's clear, focus, set-text and validation callbacks; scanned
            // or typed item codes end in OnTextItem_Validating.
            this.ItemFieldOnActivate(
                Screen.ClearItem
                , Screen.FocusOnItem
                , Screen.SetItemText
                , OnTextItem_Validating
                );

            myFirstActivation = false;
        }

        /// <summary>
        /// Reloads the open lines and refreshes the list, UoM text and prefilled quantity. With
        /// isActivation false, as after a post or delete, the focused row is always restored; on
        /// activation only after returning from a selection screen or when KeepFocusOnPreparedLine
        /// is set.
        /// </summary>
        public void OnReload(bool isActivation)
        {
            // keep position...
            int focusedLineNumber = Screen.TryGetDataRepeaterFocusedLineNumber();
            // Captured before the reload; when no row is focused, the first loaded line stands in
            // for the default UoM.
            StockTransferLine focusedSTLine = Screen.TryGetDataRepeaterFocusedTransferLine();

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices s = new LMSServices())
                {
                    // Strategies read the open draft lines and convert them to transfer lines;
                    // standard requests read the open request lines. Both are limited to the
                    // employee's branch.
                    myStockTransferRequestLines =
                        IsForStrategies ?
                        BXMobileLMSData.StockTransferLine.GetFromDraftLines(s.Services.GetOpenDocumentDraftLines(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, true, AppLogic.Me.Employee.BranchId)) :
                        s.Services.GetOpenStockTransferRequestLines(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, AppLogic.Me.Employee.BranchId);
                }
                if (myStockTransferRequestLines != null)
                {
                    if (IsForStrategies)
                    {
                        // Draft lines are kept by Quantity, request lines below by OpenQuantity;
                        // zero or negative values are dropped in both cases.
                        myStockTransferRequestLines = myStockTransferRequestLines.Where(l => l.Quantity > 0).ToList(); // only non-zero lines
                        if (AppLogic.Configuration.CompletedInventoryTransferRequestLinesLast)
                        {
                            // OrderBy is stable, so lines whose open quantity equals their pending
                            // quantity move to the end in their original order, e.g. [A done, B, C
                            // done] becomes [B, A, C].
                            myStockTransferRequestLines = myStockTransferRequestLines
                                .OrderBy(t => t.OpenQuantity == t.PendingQuantity ? 1 : 0) // make completed lines appear last
                                .ToList();
                        }
                    }
                    else
                    {
                        myStockTransferRequestLines = myStockTransferRequestLines.Where(l => l.OpenQuantity > 0).ToList(); // only open lines
                        if (AppLogic.Configuration.CompletedInventoryTransferRequestLinesLast)
                        {
                            myStockTransferRequestLines = myStockTransferRequestLines
                                .OrderBy(t => t.OpenQuantity == t.PendingQuantity ? 1 : 0) // make completed lines appear last
                                .ToList();
                        }
                    }
                }

                // Falls back to the first line so the default UoM below has an item to read from.
                if (focusedSTLine == null && myStockTransferRequestLines != null && myStockTransferRequestLines.Count > 0)
                {
                    focusedSTLine = myStockTransferRequestLines[0]; // select first line of request
                }
                if (AppLogic.SelectedUoMGroupDetails == null && myStockTransferRequestLines != null && myStockTransferRequestLines.Count > 0)
                {
                    // Defaults to the item's inventory UoM only when no UoM details are chosen
                    // yet, so an existing choice survives reloads.
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(focusedSTLine.Item.UoMGroup, focusedSTLine.Item.InventoryUoMName);
                }
                // The second argument is true when the UoM details differ from those of the
                // previous reload.
                Screen.FillStockTransferRequestLines(myStockTransferRequestLines,
                    myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
            }
            catch (Exception ex)
            {
                // Load errors are reported and the finally block still refreshes the UoM text and
                // quantity from whatever lines are held.
                AppLogic.HandleException(ex);
            }
            finally
            {
                // On the first activation only, the UoM details are rebuilt from the selected
                // line's own UoM and the list is filled again with that choice.
                if (myFirstActivation && SelectedStockTransferRequestLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(SelectedStockTransferRequestLine.Item.UoMGroup, SelectedStockTransferRequestLine.UoM);
                    Screen.FillStockTransferRequestLines(myStockTransferRequestLines,
                        myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
                }

                // Recorded here so the next reload can tell whether the UoM changed in between.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // UoM
                if (SelectedStockTransferRequestLine != null || (myStockTransferRequestLines != null && myStockTransferRequestLines.Count > 0))
                {
                    // The selected line wins over the focused one; the text then falls back from
                    // the selected details' code to the line's UoM and then to the item's
                    // inventory UoM name.
                    BXMobileLMSData.StockTransferLine line =
                           SelectedStockTransferRequestLine == null ? focusedSTLine : SelectedStockTransferRequestLine;
                    string uomCode = !string.IsNullOrEmpty(line.UoM) ? line.UoM : line.Item.InventoryUoMName;

                    Screen.SetUoMText(string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? uomCode : this.SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    // With neither a selected line nor any loaded line the UoM text is cleared.
                    Screen.SetUoMText(null);
                }

                // fill Qty...
                AutoFillQuantity();

                this.TrySetCursorToDefault();
            }

            // restore position...
            if (
                (!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))
                || !isActivation || AppLogic.Configuration.KeepFocusOnPreparedLine
                )
            {
                // Restores by row index rather than by line, so after lines drop out of the list
                // the index can land on another line.
                Screen.TrySetDataRepeaterFocusedLineNumber(focusedLineNumber);
            }
        }

        /// <summary>
        /// Opens the quantities screen matching how the line is managed, batch first, then serial,
        /// otherwise normal. The bool says whether a quantity was entered; the target quantity
        /// itself travels in AppLogic.OverrideQuantity, set by the caller.
        /// </summary>
        public void OpenTransferQuantitiesScreen()
        {
            try
            {
                // Items with a UoM group (UoMGroup 0 or more) pass the displayed UoM; items with a
                // negative group pass the line's own UoM.
                AppLogic.OverrideUoMCode = SelectedStockTransferRequestLine.Item.UoMGroup >= 0 ? UoM : SelectedStockTransferRequestLine.UoM;

                // Reset so the quantities screen opens without a distribution number filter marked
                // as filled.
                AppLogic.IsDistNumberFilterFilled = false;

                if (SelectedStockTransferRequestLine.ManageBatchNumbers)
                    AppLogic.NewTransferStocksQuantitiesBatchScreen(myQuantity != 0, TransferType);
                else if (SelectedStockTransferRequestLine.ManageSerialNumbers)
                    AppLogic.NewTransferStocksQuantitiesSerialScreen(myQuantity != 0, TransferType);
                else
                    AppLogic.NewTransferStocksQuantitiesNormalScreen(myQuantity != 0, TransferType);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// The UoM picker is offered for the selected line's item, so a line must be chosen first.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if (SelectedStockTransferRequestLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            this.OpenUoMSelectionForItem(SelectedStockTransferRequestLine.ItemCode);
        }

        /// <summary>
        /// Adds the entry on top of what is already prepared for the selected line; a negative
        /// entry reduces it. Checks run in order: connection, selected line, non-negative new
        /// total, warehouse stock flag, then the route: direct post, quantities screen, delete or
        /// prepare.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            StockTransferLine line = SelectedStockTransferRequestLine;

            if (line == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Example: pending 5 and an entry worth -6 inventory units gives -1 and is rejected;
            // an entry worth -5 gives exactly 0 and later deletes the prepared lines.
            if (line.PendingQuantity + SelectedUoMToInventoryUoM(line.ItemCode, myQuantity) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            if (!line.AvailableStocksInWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            // Direct path: a plain item (neither batch nor serial) under optimized handling, at
            // least one bin-activated warehouse, a bin chosen for each bin-activated side and a
            // non-zero entry. It posts with the chosen bins without opening the quantities screen.
            if (!line.Item.ManageSerialNumbers && !line.Item.ManageBatchNumbers &&
                (AppLogic.Configuration.OptimizedSerialHandling && (SelectedSTRequestLineWHFrom.BinActivated || SelectedSTRequestLineWHTo.BinActivated) &&
                (!SelectedSTRequestLineWHFrom.BinActivated || myBinLocationFrom != null) && (!SelectedSTRequestLineWHTo.BinActivated || myBinLocationTo != null) && myQuantity != 0))
            {
                // PostNormal reloads on success itself, so this handler returns at once.
                PostNormal(false);
                return;
            }

            // Converts the entry to inventory units: serial items without a UoM group keep the raw
            // count, selected UoM details convert from the line's UI UoM, otherwise the entry is
            // multiplied by ItemsPerUnit, e.g. 2 with ItemsPerUnit 6 gives 12.
            decimal qty = line.ManageSerialNumbers && line.Item.UoMGroup < 0 ? myQuantity :
                AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(line.Item.ItemCode, myQuantity, line.UIUoM) :
                myQuantity * line.ItemsPerUnit;
            // Bins, batches and serials need per-bin or per-number entry, so these lines go to the
            // quantities screen with the target total preset.
            if (SelectedSTRequestLineWHFrom.BinActivated || SelectedSTRequestLineWHTo.BinActivated
                || line.ManageBatchNumbers || line.ManageSerialNumbers)
            {
                decimal openQuantityInIU = IsForStrategies ? line.Quantity : line.OpenQuantity;
                // With no entry the preset is the whole open quantity (draft Quantity for
                // strategies) times ItemsPerUnit; otherwise pending plus the converted entry, e.g.
                // pending 4 plus 12 gives 16. Serial items without a UoM group also multiply the
                // entry by ItemsPerUnit.
                AppLogic.OverrideQuantity = myQuantity == 0 ? openQuantityInIU * line.ItemsPerUnit : line.PendingQuantity + qty *
                    ((line.ManageSerialNumbers && line.Item.UoMGroup < 0) ? line.ItemsPerUnit : 1);
                OpenTransferQuantitiesScreen();
                return;
            }

            try
            {
                // An empty entry on a plain line does nothing and the list is not reloaded.
                if (myQuantity == 0)
                    return;

                Screen.SetCursorToWait();

                using (LMSServices s = new LMSServices())
                {
                    // A new total of zero deletes the prepared stock transfer lines for this
                    // request line instead of preparing a zero line.
                    if ((line.PendingQuantity + qty) == 0)
                    {
                        bool result =
                            s.Services.DeletePreparedTransactions(
                                AppLogic.BLRequestCtx,
                                SelectedStockTransferRequest.DocEntry,
                                line.LineNumber,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest),
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));

                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedStockTransferLinesForStockTransferRequest"));
                            return;
                        }
                    }
                    else
                    {
                        // Availability is checked for the new total, pending plus entry, since
                        // that is what the prepared line will hold.
                        if (!NormalQuantitiesAvailableForNonBinManagedWH(line.PendingQuantity + qty))
                            return;

                        string err = s.Services.PrepareMobileTransactionLines(
                            AppLogic.BLRequestCtx,
                            GetTransactionParameters(false));

                        // An empty or null result from the service is treated as failure, and the
                        // list is not reloaded.
                        if (string.IsNullOrEmpty(err))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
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
                this.TrySetCursorToDefault();
            }

            // Reached only on success; clearing the filter lets the reload show every open line.
            Screen.ClearFilter();

            OnReload(false);
        }

        /// <summary>
        /// Replaces the prepared quantity of the selected line with the entry instead of adding to
        /// it. Zero deletes the prepared lines for the request line, passing None as the target
        /// document type; negative entries are rejected.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            StockTransferLine line = SelectedStockTransferRequestLine;

            if (line == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            if (myQuantity == 0)
            {
                try
                {
                    using (LMSServices s = new LMSServices())
                    {
                        bool result =
                            s.Services.DeletePreparedTransactions(
                                AppLogic.BLRequestCtx,
                                SelectedStockTransferRequest.DocEntry,
                                line.LineNumber,
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest),
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.None));

                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedStockTransferLinesForStockTransferRequest"));
                            return;
                        }

                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedStockTransferLinesForStockTransferRequestDeleted"));

                        // The reload runs inside the service block only after a successful delete;
                        // on failure the list stays as it was.
                        OnReload(false);
                    }
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                }
                return;
            }

            // Reached only for non-zero entries, since a zero entry deletes before this stock
            // check.
            if (!line.AvailableStocksInWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            // Same direct-post conditions as in OnButtonAdd, posting in update mode.
            if (!line.Item.ManageSerialNumbers && !line.Item.ManageBatchNumbers &&
                (AppLogic.Configuration.OptimizedSerialHandling && (SelectedSTRequestLineWHFrom.BinActivated || SelectedSTRequestLineWHTo.BinActivated) &&
                (!SelectedSTRequestLineWHFrom.BinActivated || myBinLocationFrom != null) && (!SelectedSTRequestLineWHTo.BinActivated || myBinLocationTo != null) && myQuantity != 0))
            {
                PostNormal(true);
                return;
            }

            // Same conversion as in OnButtonAdd, but the pending quantity is not added afterwards
            // because the entry is the new total.
            decimal qty = (line.ManageSerialNumbers && line.Item.UoMGroup < 0) ? myQuantity :
                AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(line.ItemCode, myQuantity, line.UIUoM) :
                myQuantity * line.ItemsPerUnit;
            
            if (SelectedSTRequestLineWHFrom.BinActivated || SelectedSTRequestLineWHTo.BinActivated || line.ManageBatchNumbers || line.ManageSerialNumbers)
            {
                // Presets the quantities screen with the converted entry alone, e.g. 2 units at
                // ItemsPerUnit 6 gives 12.
                AppLogic.OverrideQuantity = qty *
                    ((line.ManageSerialNumbers && line.Item.UoMGroup < 0) ? line.ItemsPerUnit : 1);
                OpenTransferQuantitiesScreen();
                return;
            }

            try
            {
                Screen.SetCursorToWait();

                // Availability is checked for the new total only, and
                // GetTransactionParameters(true) likewise leaves the pending quantity out.
                if (!NormalQuantitiesAvailableForNonBinManagedWH(qty))
                    return;

                using (LMSServices s = new LMSServices())
                {
                    string err = s.Services.PrepareMobileTransactionLines(
                        AppLogic.BLRequestCtx,
                        GetTransactionParameters(true));

                    if (string.IsNullOrEmpty(err))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
                        return;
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
                this.TrySetCursorToDefault();
            }

            Screen.ClearFilter();

            OnReload(false);
        }

        /// <summary>
        /// Checks the selected line's source warehouse for enough stock for neededQty, rounded
        /// first to the configured number of decimal digits. Prepared stock excludes what this
        /// request's loaded lines already hold for the same item and warehouse, so re-preparing a
        /// line does not count its own reservation twice.
        /// </summary>
        private bool NormalQuantitiesAvailableForNonBinManagedWH(decimal neededQty)
        {
            try
            {
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                decimal warehouseQty;
                decimal preparedQty;
                decimal availableQty;

                using (LMSServices s = new LMSServices())
                {
                    string itemCode = SelectedStockTransferRequestLine.ItemCode;
                    string whCode = SelectedStockTransferRequestLine.WarehouseCodeFrom;

                    warehouseQty = s.Services.GetAvailableNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, AppLogic.Me.Employee.BranchId);
                    preparedQty = s.Services.GetPreparedNormalStockQuantity(AppLogic.BLRequestCtx, int.MinValue, whCode, itemCode, int.MinValue, int.MinValue, int.MinValue);

                    // remove self...
                    decimal maxDraftQty =
                        myStockTransferRequestLines == null
                        ? 0
                        : myStockTransferRequestLines.Where(l => l.WarehouseCodeFrom == whCode && l.ItemCode == itemCode).Sum(l => l.PendingQuantity);
                    // Example: warehouse 100, prepared 40 and 15 pending on matching loaded lines
                    // gives prepared 25 and available 75; a need of 80 passes the on-hand check
                    // but fails the available-stock check.
                    preparedQty -= maxDraftQty;

                    availableQty = warehouseQty - preparedQty;

                    // The on-hand check runs first, so a shortage of physical stock is reported
                    // before a shortage caused by other preparations.
                    if (warehouseQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(
                            "NotEnoughCurrentStockForItem", new object[] { itemCode, warehouseQty }));
                        return false;
                    }
                    if (availableQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText(
                            "NotEnoughAvailableStockForItem", new object[] { itemCode, warehouseQty, 0, preparedQty, availableQty, neededQty }));
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // Any exception is reported and counts as not available.
                return false;
            }
        }

        /// <summary>
        /// Builds the single-entry prepare request for a line without bins or serials. With update
        /// false the pending quantity is added to the converted entry, so Add sends the new
        /// cumulative total; with update true the entry alone is sent.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            List<MobileTransactionParameters> list = new List<MobileTransactionParameters>();

            // IsDraft follows the transfer type here, while PostNormal and PostSerial derive it
            // from whether a recommendation draft is selected.
            list.Add(new MobileTransactionParameters()
            {
                BaseDocEntry = SelectedStockTransferRequest.DocEntry,
                BaseDocLine = SelectedStockTransferRequestLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CardCode = SelectedStockTransferRequest.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                IsDraft = IsForStrategies,
                ItemCode = SelectedStockTransferRequestLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = UoMToInventoryUoM(SelectedStockTransferRequestLine.ItemCode, myQuantity, UoM) +
                (update ? 0 : SelectedStockTransferRequestLine.PendingQuantity),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeFrom,
                ToWarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeTo,
                ToBinCode = null,
                ToBinInternalNumber = int.MinValue,
            }
            );

            return list;
        }

        /// <summary>
        /// Clears the shared selections on AppLogic and AppLogic.Me, namely bin, batch, UoM
        /// details, override UoM, selected line, decoded barcode and last destination, before
        /// closing, so none of them carries into the next screen.
        /// </summary>
        public void OnDone_Pressed()
        {
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            SelectedStockTransferRequestLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.LastSTRequestDestination = null;

            Screen.CloseScreen();
        }

        /// <summary>
        /// Selects or filters the list by the item when any loaded line has its item code and
        /// returns true; otherwise shows a message, focuses the item field and returns false. The
        /// item text is set in both cases.
        /// </summary>
        private bool SelectFromList(Item item, string code, bool decoded)
        {
            bool selected = false;
            if (myStockTransferRequestLines != null &&
                myStockTransferRequestLines.Any(line => line.ItemCode == item.ItemCode))
            {
                selected = true;
                Screen.SelectOrFilterByItemCode(item.ItemCode, myStockTransferRequestLines);

                UoM uom;
                // When the scanned code is a UoM barcode for the item, those UoM details are
                // selected and the list is filtered again so it reflects that UoM.
                BarCodeExistsForItem(item, code, out uom);
                if (uom != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                    Screen.SelectOrFilterByItemCode(item.ItemCode, myStockTransferRequestLines);
                }
            }
            else
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", new object[] { item.ItemCode }));
                Screen.FocusOnItem();
            }

            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

            return selected;
        }

        /// <summary>
        /// Handles a typed or scanned item code. Batch barcodes must carry item codes; they select
        /// the item, take the barcode's quantity, check stock and add automatically only when
        /// exactly one loaded line matches. Other codes only select the item and check stock.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            // The filter is cleared first, so even an empty entry shows all lines again.
            Screen.ClearFilter();

            if (string.IsNullOrEmpty(code))
                return;

            try
            {
                // The decoded barcode is kept on AppLogic.Me, where the later steps and the
                // quantity handler read it again.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    BXMobileLMSData.Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;
                    if (!SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, true))
                        return;

                    // The barcode's quantity replaces any prefilled value before the stock check
                    // and the possible auto-add.
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    if (!IsStockAvailable(item))
                        return;
                    if (myStockTransferRequestLines != null)
                    {
                        // Example: a barcode listing items X and Y against loaded lines for X and
                        // Z matches one line and posts; against lines for X and Y it matches two
                        // and stops at selection.
                        if (myStockTransferRequestLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                }
                else
                {
                    BXMobileLMSData.Item item;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;
                    if (!SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, false))
                        return;

                    if (!IsStockAvailable(item))
                        return;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return;
            }
        }

        /// <summary>
        /// Checks only when optimized serial handling is on and a from bin is chosen; then the item
        /// needs stock above zero in that bin, queried by batch, serial or normal management.
        /// Otherwise it returns true without a service call.
        /// </summary>
        private bool IsStockAvailable(BXMobileLMSData.Item item)
        {
            if (AppLogic.Configuration.OptimizedSerialHandling && myBinLocationFrom != null)
            {
                using (LMSServices s = new LMSServices())
                {
                    bool available = false;

                    if (item.ManageBatchNumbers)
                    {
                        available = s.Services.GetAvailableBatchStockQuantity(
                            AppLogic.BLRequestCtx,
                            myBinLocationFrom.InternalNumber,
                            myBinLocationFrom.WarehouseCode,
                            item.ItemCode,
                            null,
                            AppLogic.Me.Employee.BranchId) > 0;
                    }
                    else if (item.ManageSerialNumbers)
                    {
                        available = s.Services.GetAvailableSerialStockQuantity(
                            AppLogic.BLRequestCtx,
                            myBinLocationFrom.InternalNumber,
                            myBinLocationFrom.WarehouseCode,
                            item.ItemCode,
                            null,
                            AppLogic.Me.Employee.BranchId) > 0;
                    }
                    else
                    {
                        available = s.Services.GetAvailableNormalStockQuantity(
                            AppLogic.BLRequestCtx,
                            myBinLocationFrom.InternalNumber,
                            myBinLocationFrom.WarehouseCode,
                            item.ItemCode,
                            AppLogic.Me.Employee.BranchId) > 0;
                    }

                    if (!available)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationStocksNotFound"));
                        Screen.FocusOnBinLocationFrom();
                        return false;
                    }
                }
            }
            
            return true;            
        }

        /// <summary>
        /// Validates one serial number for the selected line: it must exist, the chosen bin or
        /// source warehouse must hold enough of it, it must not already be prepared, and stock not
        /// allocated elsewhere must cover the need. Failures show a message and return false;
        /// exceptions count as not available.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty, string serialNumber)
        {
            try
            {
                neededQty = Math.Round(neededQty, Util.NFI.NumberDecimalDigits);

                decimal availableQty;

                // A selected bin stock record on AppLogic.Me overrides the line's source
                // warehouse, and in that case the allocation query uses StockTransfer as its
                // document type.
                string whCode = AppLogic.Me.SelectedBinLocationStockForTransfer != null ? AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode : SelectedStockTransferRequestLine.WarehouseCodeFrom;

                using (LMSServices s = new LMSServices())
                {
                    availableQty = s.Services.GetAvailableSerialStockQuantity(
                        AppLogic.BLRequestCtx,
                        myBinLocationFrom != null ? myBinLocationFrom.InternalNumber : int.MinValue,
                        whCode,
                        SelectedStockTransferRequestLine.ItemCode,
                        serialNumber,
                        AppLogic.Me.Employee.BranchId);

                    BXMobileLMSData.SerialNumberMaster sNumber =
                        s.Services.GetSerialNumber(AppLogic.BLRequestCtx, SelectedStockTransferRequestLine.ItemCode, serialNumber);
                    // An unknown serial stops here, before the allocation and prepared lookups are
                    // used.
                    if (sNumber == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialIDNotFound", new object[] { serialNumber }));
                        return false;
                    }

                    Dictionary<int, decimal> allocatedStocks =
                        sNumber == null ? null :
                        s.Services.GetAllocatedSerialStocks(AppLogic.BLRequestCtx,
                            whCode, // warehouse
                            SelectedStockTransferRequestLine.ItemCode,
                            sNumber.SystemSerialNumber,
                            SelectedStockTransferRequestLine == null ? -1 : SelectedStockTransferRequestLine.DocEntry,
                            SelectedStockTransferRequestLine == null ? -1 : SelectedStockTransferRequestLine.LineNumber,
                            AppLogic.Me.SelectedBinLocationStockForTransfer != null ? VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer) : VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest));

                    // Total of all allocations, or 0 when the service returns none.
                    decimal allocated =
                        allocatedStocks != null && allocatedStocks.Count > 0 ? allocatedStocks.Values.Sum() : 0;

                    bool prepared =
                        s.Services.IsPreparedSerialStock(AppLogic.BLRequestCtx, SelectedStockTransferRequestLine.ItemCode, serialNumber);

                    // The checks run in a fixed order, so a plain stock shortage is reported
                    // before the already-prepared and allocation messages.
                    if (availableQty < neededQty)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughCurrentStockForItem",
                            new object[] { SelectedStockTransferRequestLine.ItemCode, availableQty }));
                        return false;
                    }

                    if (prepared)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared",
                            new object[] { serialNumber }));
                        return false;
                    }

                    // Example: available 1, allocated 1 and need 1 gives 0 < 1, so the serial is
                    // refused and the allocating document entries are listed.
                    if ((availableQty - allocated) < neededQty)
                    {
                        string deliveries = string.Empty;
                        if (allocatedStocks != null && allocatedStocks.Count > 0)
                        {
                            foreach (int docEntry in allocatedStocks.Keys)
                                deliveries += docEntry + ", ";
                            // Strips the trailing separator, e.g. "12, 17, " becomes "12, 17".
                            if (deliveries.Length > 1)
                                deliveries = deliveries.Substring(0, deliveries.Length - 2);
                        }

                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("NotEnoughAllocatedStockForItem",
                            new object[] { SelectedStockTransferRequestLine.ItemCode, availableQty, allocated, deliveries }));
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
        /// Reads the quantity field as a serial number, a batch barcode, a UoM barcode or a plain
        /// number, in that order. The quantity is zeroed first, so any early return leaves it at 0
        /// unless a branch sets it.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if (string.IsNullOrEmpty(text))
                return;

            // Let's see if the text is a barcode before we do anything else.
            SoundSettings.IsBarcodeScanning = true;

            if (SelectedStockTransferRequestLine != null)
            {
                //Serial numbers will always be scanned. Never manually enter qty for serial numbers
                if (SelectedStockTransferRequestLine.Item.ManageSerialNumbers && AppLogic.Configuration.OptimizedSerialHandling)
                {
                    // Each bin check applies only to a bin-activated warehouse, and both must pass
                    // before the serial is checked and posted with the chosen bins.
                    if (SelectedSTRequestLineWHFrom.BinActivated && myBinLocationFrom == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidFromLocationFirst"));
                        Screen.FocusOnQuantity();
                        return;
                    }
                    if (SelectedSTRequestLineWHTo.BinActivated && myBinLocationTo == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidToLocationFirst"));
                        Screen.FocusOnQuantity();
                        return;
                    }

                    // Checks a single unit of the typed serial; on failure focus moves to the item
                    // field.
                    if (!QuantitiesAvailable(1, text))
                    {
                        Screen.FocusOnItem();
                        return;
                    }

                    PostSerial(text);
                    return;
                }

                // Are we trying to scan a barcode for quantity?
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode must name the selected line's item; its quantity then
                    // becomes the entry.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(SelectedStockTransferRequestLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    // Posts automatically only when the typed text differs from the decoded
                    // quantity formatted with QuantityFormat; text equal to that formatted
                    // quantity just fills the field.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else if (AppLogic.Me.BarCodeDecoded != null)
                {
                    // normal barcode. maybe UoM bar code?
                    UoM uom;
                    // A barcode of the line's item sets quantity 1; when it maps to a UoM, that
                    // UoM becomes the selection, the UoM text and the line's UI UoM, so the 1
                    // counts in that unit.
                    if (BarCodeExistsForItem(
                        SelectedStockTransferRequestLine.Item,
                        AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value,
                        out uom))
                    {
                        // uom
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText(uom.UoMName);
                            SelectedStockTransferRequestLine.UIUoM = uom.UoMCode;
                        }
                        // item
                        Quantity = 1;

                        // Posting the scanned unit at once depends on
                        // PostQuantityWhenScanningBarCode.
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            OnButtonAdd_Click();
                    }
                    else
                    {
                        // quantity?
                        text = Util.ReplaceDecimalSeparator(text);
                        // Otherwise the text is read as a number after normalising the decimal
                        // separator; unparseable text is reported as an unknown barcode for the
                        // item and the quantity stays 0.
                        if (Util.DecimalParseable(text))
                            Quantity = Util.DecimalParse(text);
                        else
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem"
                                , new object[] { 
                                    AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, 
                                    SelectedStockTransferRequestLine.ItemCode}));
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
        /// Prefills the quantity for the selected line per PrefillQtyForTransferRequest: None
        /// leaves it untouched, One uses 1, RemainingQuantity uses the open quantity less the
        /// pending quantity divided by ItemsPerUnit. The value is scaled to the UI UoM, rounded and
        /// floored at 0.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (SelectedStockTransferRequestLine == null || AppLogic.Configuration.PrefillQtyForTransferRequest == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            UoMGroupDetails uomIU = GetUoMGroupDetails(SelectedStockTransferRequestLine.Item.UoMGroup, SelectedStockTransferRequestLine.UoM);
            UoMGroupDetails uomUI = GetUoMGroupDetails(SelectedStockTransferRequestLine.Item.UoMGroup, SelectedStockTransferRequestLine.UIUoM);

            decimal val = 0;
            if (AppLogic.Configuration.PrefillQtyForTransferRequest ==
                VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                val = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForTransferRequest ==
                VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Example: open 10, pending 12 and ItemsPerUnit 4 gives 10 - 3 = 7; pending 48
                // gives -2, which the last step turns into 0.
                val = SelectedStockTransferRequestLine.OpenQuantity - (SelectedStockTransferRequestLine.PendingQuantity / SelectedStockTransferRequestLine.ItemsPerUnit);
            }

            // Scales by the conversion rate between the line's UoM details and its UI UoM details.
            val = val * GetConversionRate(uomIU, uomUI);
            // Formatting with QuantityFormat and parsing back rounds the value to the digits that
            // format shows.
            double k = double.Parse(val.ToString(QuantityFormat));
            Quantity = (decimal.Parse(k.ToString(QuantityFormat)) < 0) ? 0 : decimal.Parse(k.ToString(QuantityFormat));
        }

        /// <summary>
        /// Resolves the from bin; myBinLocationFrom is cleared first, so an empty, unknown or
        /// wrong-warehouse code leaves no bin chosen. A bin from another warehouse is still shown
        /// in the field but not kept.
        /// </summary>
        public void OnTextBinLocationFrom_Validating(string code)
        {
            try
            {
                myBinLocationFrom = null;

                if (string.IsNullOrEmpty(code))
                    return;

                BinLocation bin = GetBinLocation(code);
                if (bin == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
                    Screen.FocusOnBinLocationFrom();
                    return;
                }

                Screen.SetBinLocationFrom(bin.BinLocationCode +
                    (!string.IsNullOrEmpty(bin.Description) ? " * " + bin.Description : string.Empty));

                if (bin.WarehouseCode != SelectedStockTransferRequestLine.WarehouseCodeFrom)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { SelectedStockTransferRequestLine.WarehouseCodeFrom }));
                    Screen.FocusOnBinLocationFrom();
                    return;
                }

                myBinLocationFrom = bin;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Same rules as the from bin, checked against the line's destination warehouse.
        /// </summary>
        public void OnTextBinLocationTo_Validating(string code)
        {
            try
            {
                myBinLocationTo = null;

                if (string.IsNullOrEmpty(code))
                    return;

                BinLocation bin = GetBinLocation(code);
                if (bin == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
                    Screen.FocusOnBinLocationTo();
                    return;
                }

                Screen.SetBinLocationTo(bin.BinLocationCode +
                    (!string.IsNullOrEmpty(bin.Description) ? " * " + bin.Description : string.Empty));

                if (bin.WarehouseCode != SelectedStockTransferRequestLine.WarehouseCodeTo)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { SelectedStockTransferRequestLine.WarehouseCodeTo }));
                    Screen.FocusOnBinLocationTo();
                    return;
                }

                myBinLocationTo = bin;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        #region Manage Transactions
        /// <summary>
        /// Prepare stock transfer lines for Normal Managed Items
        /// </summary>
        private void PostNormal(bool update)
        {
            // Sends one prepare request with the chosen bins and the entry converted to inventory
            // units; update false sets IsSimpleAddMode. BaseDocEntry and BaseDocLine come from the
            // transfer request selection when set, otherwise from the recommendation draft.
            List<MobileTransactionParameters> parameters = new List<MobileTransactionParameters>();

            decimal conversionRateFromBaseToInventory;
            if (SelectedStockTransferRequestLine.Item.UoMGroup < 0)
                conversionRateFromBaseToInventory = 1 / SelectedStockTransferRequestLine.ItemsPerUnit;
            else
                conversionRateFromBaseToInventory = GetFromInventoryQtyMultiplier(SelectedStockTransferRequestLine.ItemCode, SelectedStockTransferRequestLine.UoM);

            parameters.Add(new MobileTransactionParameters()
            {
                IsSimpleAddMode = !update,

                BaseDocEntry = AppLogic.Me.SelectedStockTransferRequest == null ? AppLogic.SelectedRecommendationDraft.DocEntry : AppLogic.Me.SelectedStockTransferRequest.DocEntry,
                BaseDocLine = AppLogic.Me.SelectedStockTransferRequestLine == null ? (AppLogic.SelectedRecommendationDraftLine == null ? int.MinValue : AppLogic.SelectedRecommendationDraftLine.LineNumber) : AppLogic.Me.SelectedStockTransferRequestLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest,
                BatchNum = null,
                BinCode = myBinLocationFrom == null ? string.Empty : myBinLocationFrom.BinLocationCode,
                BinInternalNumber = myBinLocationFrom == null ? int.MinValue : myBinLocationFrom.InternalNumber,
                CardCode = SelectedStockTransferRequest.CardCode,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                IsDraft = AppLogic.SelectedRecommendationDraft != null,
                ItemCode = SelectedStockTransferRequestLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = UoMToInventoryUoM(SelectedStockTransferRequestLine.ItemCode, myQuantity, UoM),
                SerialNumbers = null,
                ToBinCode = myBinLocationTo == null ? string.Empty : myBinLocationTo.BinLocationCode,
                ToBinInternalNumber = myBinLocationTo == null ? int.MinValue : myBinLocationTo.InternalNumber,
                ToWarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeTo,
                UoMCode = SelectedStockTransferRequestLine.UoM,
                WarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeFrom,
            }
            );

            string err;
            using (LMSServices s = new LMSServices())
            {
                err = s.Services.PrepareMobileTransactionLines(
                    AppLogic.BLRequestCtx,
                    parameters);

                // On failure nothing is reset or reloaded, so the entry stays for another try.
                if (string.IsNullOrEmpty(err))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                    return;
                }
            }

            // reset
            myQuantity = 0;
            // Zeroing the field and the value, then reloading, shows the new pending quantity and
            // returns focus to the item for the next scan.
            Quantity = 0;

            OnReload(false);

            Screen.FocusOnItem();
        }

        /// <summary>
        /// Prepare stock transfer lines for Serial Managed Items
        /// </summary>
        private void PostSerial(string serialNumber)
        {
            // Prepares exactly one unit identified by the scanned serial number, always in simple
            // add mode, with the chosen bins.
            List<MobileTransactionParameters> parameters = new List<MobileTransactionParameters>();

            decimal conversionRateFromBaseToInventory;
            if (SelectedStockTransferRequestLine.Item.UoMGroup < 0)
                conversionRateFromBaseToInventory = 1 / SelectedStockTransferRequestLine.ItemsPerUnit;
            else
                conversionRateFromBaseToInventory = GetFromInventoryQtyMultiplier(SelectedStockTransferRequestLine.ItemCode, SelectedStockTransferRequestLine.UoM);

            parameters.Add(new MobileTransactionParameters()
            {
                IsSimpleAddMode = true,

                BaseDocEntry = AppLogic.Me.SelectedStockTransferRequest == null ? AppLogic.SelectedRecommendationDraft.DocEntry : AppLogic.Me.SelectedStockTransferRequest.DocEntry,
                BaseDocLine = AppLogic.Me.SelectedStockTransferRequestLine == null ? (AppLogic.SelectedRecommendationDraftLine == null ? int.MinValue : AppLogic.SelectedRecommendationDraftLine.LineNumber) : AppLogic.Me.SelectedStockTransferRequestLine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest,
                BatchNum = null,
                BinCode = myBinLocationFrom == null ? string.Empty : myBinLocationFrom.BinLocationCode,
                BinInternalNumber = myBinLocationFrom == null ? int.MinValue : myBinLocationFrom.InternalNumber,
                CardCode = SelectedStockTransferRequest.CardCode,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                IsDraft = AppLogic.SelectedRecommendationDraft != null,
                ItemCode = SelectedStockTransferRequestLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = 1,
                SerialNumbers = new List<string>() { serialNumber },
                ToBinCode = myBinLocationTo == null ? string.Empty : myBinLocationTo.BinLocationCode,
                ToBinInternalNumber = myBinLocationTo == null ? int.MinValue : myBinLocationTo.InternalNumber,
                ToWarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeTo,
                UoMCode = SelectedStockTransferRequestLine.UoM,
                WarehouseCode = SelectedStockTransferRequestLine.WarehouseCodeFrom,
            }
            );

            // Saved before posting so the reload can show whether the server added anything.
            decimal prevPendingQty = SelectedStockTransferRequestLine.PendingQuantity;
            string err;
            using (LMSServices s = new LMSServices())
            {
                err = s.Services.PrepareMobileTransactionLines(
                    AppLogic.BLRequestCtx,
                    parameters);

                if (string.IsNullOrEmpty(err))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                    return;
                }
            }

            // reset
            Quantity = 0;

            OnReload(false);

            // An unchanged pending quantity after a successful call is reported as the serial
            // already being prepared; focus returns to the item field either way.
            if (prevPendingQty == SelectedStockTransferRequestLine.PendingQuantity)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared",
                    new object[] { serialNumber }));
                Screen.FocusOnItem();
            }
            else
            {
                Screen.FocusOnItem();
            }
        }
        #endregion Manage Transactions

        /// <summary>
        /// Runs when the focused row changes. Bins are cleared when the new row's source or
        /// destination warehouse differs from the selected line's, or either is null. Unless
        /// PreventFocusChange is set, the row becomes the selected line with its UoM and a
        /// prefilled quantity; otherwise the quantity is zeroed.
        /// </summary>
        public void OnFocused_Changed(StockTransferLine stockTransferRequestLine)
        {
            // Without a live connection nothing changes, not even the bins or the selection.
            if (!IsServerConnectionAlive())
                return;

            // Compares against the previous selection, which is why the bin checks run before the
            // selected line is replaced.
            if (stockTransferRequestLine == null || SelectedStockTransferRequestLine == null ||
                SelectedStockTransferRequestLine.WarehouseCodeFrom != stockTransferRequestLine.WarehouseCodeFrom)
            {
                myBinLocationFrom = null;
                Screen.ClearBinLocationFrom();
            }

            if (stockTransferRequestLine == null || SelectedStockTransferRequestLine == null ||
                SelectedStockTransferRequestLine.WarehouseCodeTo != stockTransferRequestLine.WarehouseCodeTo)
            {
                myBinLocationTo = null;
                Screen.ClearBinLocationTo();
            }

            if (!PreventFocusChange && stockTransferRequestLine != null)
            {
                // A UI UoM that differs from the line's UoM takes precedence when choosing the UoM
                // details.
                string uoM = (stockTransferRequestLine.UoM != stockTransferRequestLine.UIUoM ?
                    stockTransferRequestLine.UIUoM : stockTransferRequestLine.UoM);

                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(stockTransferRequestLine.Item.UoMGroup, uoM);
                SelectedStockTransferRequestLine = stockTransferRequestLine;
                Screen.SetUoMText(string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? stockTransferRequestLine.UoM : this.SelectedUoMGroupDetailsUoMCode);

                AutoFillQuantity();
            }
            else
            {
                Quantity = 0;
            }
        }
        #endregion Methods
    }
}
