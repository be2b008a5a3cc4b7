/*
 * Drives a handheld screen where goods are received against the lines of a selected purchase
 * document and prepared on the server as Goods Receipt PO lines based on those reserve invoice
 * lines. OnActivate resets the screen and calls OnReload, which fetches the lines, fills the
 * repeater, works out the unit of measure to show and prefills the quantity. Item scans select or
 * filter lines, and the quantity field takes a number, a barcode or a serial number. Add and
 * Update then post straight to the server, delete prepared lines, or pass a target quantity and
 * UoM through AppLogic to a batch, serial or normal quantity screen. Most state is shared on
 * AppLogic (selected line, UoM group details, decoded barcode), so a line must be focused through
 * OnFocused_Changed before the quantity and posting actions do anything.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Utilities;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;

#endregion

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler behind the reserve invoice lines screen; it reads and writes shared AppLogic
    /// state and talks to the server only through short-lived LMSServices instances.
    /// </summary>
    public class GoodsReceiptPOAPReserveInvoiceLinesEvents : EventsBase
    {
        #region Constructors

        #endregion

        #region Fields

        /// <summary>
        /// True until the end of the first OnActivate; OnReload reads it in its finally block so
        /// that, on the very first load only, the UoM details are rebuilt from an already selected
        /// line.
        /// </summary>
        private bool myFirstActivation = true;
        /// <summary>
        /// Lines fetched by the last OnReload; stays null until then, and stays at its old value if
        /// the service call throws.
        /// </summary>
        private List<APReserveInvoiceLine> myReserveInvoiceLines;
        /// <summary>
        /// Set only when OnTextBinLocation_Validating finds a bin in the selected line's warehouse;
        /// cleared on every new bin entry and when focus moves to a line in another warehouse. When
        /// non-null, it enables the direct PostNormal path and supplies the bin code and number for
        /// posting.
        /// </summary>
        private BinLocation myBinLocation;
        /// <summary>
        /// Quantity as typed, in the unit shown on screen, not yet converted to inventory units;
        /// set it through the Quantity property so the screen field stays in step.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// UoM details in effect at the end of the previous reload; compared by reference with
        /// AppLogic.SelectedUoMGroupDetails to tell FillReserveInvoiceLines whether the unit
        /// changed.
        /// </summary>
        private UoMGroupDetails myLastSelectedUoMGroupDetails;

        #endregion

        #region Properties

        /// <summary>
        /// Narrows the base screen to this screen's interface; the cast throws if the base screen
        /// is of another type.
        /// </summary>
        protected IGoodsReceiptPOAPReserveInvoiceLinesScreen Screen
        {
            get { return (IGoodsReceiptPOAPReserveInvoiceLinesScreen) base.Screen; }
            set => base.Screen = value;
        }

        /// <summary>
        /// Every assignment also pushes the value to the screen, so resetting to 0 clears the
        /// visible field as well.
        /// </summary>
        private decimal Quantity
        {
            get => myQuantity;
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }

        /// <summary>
        /// Unit code in effect: the code of the selected UoM group details if any, otherwise the
        /// selected line's own UoM, and an empty string when no line is selected.
        /// </summary>
        public string UoM
        {
            get
            {
                string uoM;

                // The assignment inside the condition evaluates SelectedUoMGroupDetailsUoMCode
                // once and reuses it as the result when it is not null.
                return (uoM = SelectedUoMGroupDetailsUoMCode) == null ?
                    AppLogic.Me.SelectedAPReserveInvoiceLine == null ? string.Empty : AppLogic.Me.SelectedAPReserveInvoiceLine.UoM : uoM;
            }
        }

        #endregion

        #region Overrided/Inherited Methods
        public APReserveInvoiceLine SelectedAPReserveInvoiceLine => AppLogic.Me.SelectedAPReserveInvoiceLine;

        public bool GoodsReceiptOptimizedSerialHandling => AppLogic.Configuration.OptimizedSerialHandling;

        /// <summary>
        /// Looks the warehouse up again on each access and dereferences the selected line, so
        /// callers check that a line is selected first.
        /// </summary>
        public Warehouse SelectedAPReserveInvoiceLineWarehouse =>
            GetWarehouse(AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode);
        /// <summary>
        /// Resets bin, header, filter and quantity before reloading; the header shows document
        /// number and business partner name joined by " * ".
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            Screen.ClearBinLocation();
            Screen.SetPurchaseDocumentText(AppLogic.SelectedPurchaseDocument.DocNum + " * " +
                                           AppLogic.SelectedPurchaseDocument.CardName);
            Screen.ClearFilter();
            Quantity = 0;

            // Passes isActivation as true, so the focused row is restored only under the
            // conditions checked at the end of OnReload.
            OnReload(true);

            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextValidate);
            // Cleared only after OnReload has run, so that first reload still sees the flag as
            // true.
            myFirstActivation = false;
        }

        /// <summary>
        /// Wraps the bool-returning validator so it fits the callback that ItemFieldOnActivate
        /// takes; the result is dropped.
        /// </summary>
        private void OnTextValidate(string code)
        {
            OnTextItem_Validating(code);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reloads the lines from the server and refreshes the list, UoM text and prefilled
        /// quantity; isActivation is false when called after a post or delete.
        /// </summary>
        public void OnReload(bool isActivation)
        {
            // Taken before the list is refilled, so the same row number can be focused again at
            // the end.
            int rowFocus = Screen.TryGetDataRepeaterFocusedLineNumber();

            try
            {
                Screen.SetCursorToWait();
                // Cleared so that a later Add computes its quantity from the selected line and not
                // from an item scanned before the reload.
                AppLogic.SelectedItem = null;
                using(var lmsServices = new LMSServices())
                {
                    myReserveInvoiceLines =
                        lmsServices.Services.GetAPReserveInvoiceLines(
                            AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry);
                }

                // Picks a default unit only when none is selected yet, using the selected line or,
                // failing that, the first fetched line.
                if(myReserveInvoiceLines != null && myReserveInvoiceLines.Count > 0 &&
                   AppLogic.SelectedUoMGroupDetails == null)
                {
                    var riLine = AppLogic.Me.SelectedAPReserveInvoiceLine ?? myReserveInvoiceLines[0];
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(riLine.Item.UoMGroup, riLine.UoM);
                }

                // The second argument is true when the UoM details object differs from the one at
                // the previous reload; the third is true when a barcode is still decoded.
                Screen.FillReserveInvoiceLines(myReserveInvoiceLines,
                    myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails,
                    AppLogic.Me.BarCodeDecoded != null);
            }
            catch(Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // The finally block runs even when the fetch failed, so the UoM text, prefill and
                // cursor are always reset; on the first activation with a preselected line the UoM
                // details are rebuilt from the UoM property and the list is filled again.
                if(myFirstActivation && AppLogic.Me.SelectedAPReserveInvoiceLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails =
                        GetUoMGroupDetails(AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup,
                            UoM);

                    Screen.FillReserveInvoiceLines(myReserveInvoiceLines,
                        myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails,
                        AppLogic.Me.BarCodeDecoded != null);
                }

                // Recorded here so the next reload can detect a unit change.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // Shows the unit of the selected line or, if none, of the first line; an empty
                // line UoM falls back to the item's inventory UoM name, and a selected UoM code
                // overrides both. With no line and no fetched lines the text is cleared.
                if(AppLogic.Me.SelectedAPReserveInvoiceLine != null ||
                   myReserveInvoiceLines != null && myReserveInvoiceLines.Count > 0)
                {
                    var reserveInvoiceLine = AppLogic.Me.SelectedAPReserveInvoiceLine ?? myReserveInvoiceLines[0];
                    string inventoryUOM = string.IsNullOrEmpty(reserveInvoiceLine.UoM) ? reserveInvoiceLine.Item.InventoryUoMName : reserveInvoiceLine.UoM;

                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? inventoryUOM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                // Runs after the UoM details are settled, because the prefill converts between the
                // line's UoM and its UIUoM.
                AutoFillQuantity();

                TrySetCursorToDefault();
            }

            // Row focus is restored when returning from a screen whose name contains
            // "SelectionScreen", on any reload that is not an activation, or when the
            // configuration asks to keep focus on the prepared line.
            if((!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) &&
                AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen")) || !isActivation ||
               AppLogic.Configuration.KeepFocusOnPreparedLine)
                Screen.TrySetDataRepeaterFocusedLineNumber(rowFocus);
        }


        /// <summary>
        /// Adds the typed quantity on top of what is already received on the selected line, either
        /// posting directly, deleting the prepared lines when the total reaches zero, or opening a
        /// quantity screen.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if(!IsServerConnectionAlive()) return;

            if(AppLogic.Me.SelectedAPReserveInvoiceLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Negative input is allowed to reduce the received total but not below zero. Example:
            // Received 2 with ItemsPerUnit 6 gives 12 inventory units; a converted entry of -3
            // leaves 9 and passes, while -15 gives -3 and is rejected.
            if(AppLogic.Me.SelectedAPReserveInvoiceLine.Received*AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit +
                UoMToInventoryUoM(AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode, myQuantity, AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Fast path for items without serial or batch numbers in a bin-activated warehouse
            // when optimized handling is on and a bin and a nonzero quantity are set: one line is
            // posted in add mode with no quantity screen.
            if(!AppLogic.Me.SelectedAPReserveInvoiceLine.Item.ManageSerialNumbers &&
               !AppLogic.Me.SelectedAPReserveInvoiceLine.Item.ManageBatchNumbers &&
               AppLogic.Configuration.OptimizedSerialHandling &&
               SelectedAPReserveInvoiceLineWarehouse.BinActivated && myBinLocation != null &&
               myQuantity != 0)
            {
                PostNormal(false);
                return;
            }

            // Quantity in inventory units. Serial-managed items without a UoM group keep the raw
            // count; otherwise the entry is converted through the selected unit or multiplied by
            // ItemsPerUnit.
            decimal quantity;
                        
            if(AppLogic.SelectedItem != null)
            {
                // A scanned item converts from the unit code of the selected UoM details, while
                // the line path below converts from the line's UIUoM.
                quantity = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0
                               ? myQuantity
                               : (AppLogic.SelectedUoMGroupDetails != null
                                      ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity,
                                          AppLogic.SelectedUoMGroupDetails.UoMCode)
                                      : myQuantity*AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit);

            }
            else
            {
                quantity = AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers && AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup < 0
                               ? myQuantity
                               : (AppLogic.SelectedUoMGroupDetails != null
                                      ? UoMToInventoryUoM(AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode, myQuantity,
                                          AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM)
                                      : myQuantity*AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit);
            }

            // Lines that need a bin, batch or serial numbers go through a quantity screen, which
            // receives its target total in AppLogic.OverrideQuantity.
            if(SelectedAPReserveInvoiceLineWarehouse.BinActivated ||
               AppLogic.Me.SelectedAPReserveInvoiceLine.ManageBatchNumbers ||
               AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers)
            {
                // With no quantity typed, the target is the remaining open quantity times
                // ItemsPerUnit; otherwise it is the received total plus the new quantity. Example:
                // Received 2, ItemsPerUnit 6 and a converted quantity of 12 give 24. The
                // serial-without-group case multiplies by ItemsPerUnit because that quantity was
                // left unconverted.
                AppLogic.OverrideQuantity = myQuantity == 0
                                                ? AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity*
                                                AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit
                                                : AppLogic.Me.SelectedAPReserveInvoiceLine.Received*AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit+
                                                  quantity*(AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers && AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup < 0 ? AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit : decimal.One);

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // A zero quantity does nothing on this path; the return still runs the finally
                    // block, which resets the cursor.
                    if(myQuantity == 0) return;
                    Screen.SetCursorToWait();
                    using(var lmsServices = new LMSServices())
                    {
                        // A new total of zero deletes the prepared Goods Receipt PO lines for this
                        // reserve invoice line instead of posting. Example: Received 1,
                        // ItemsPerUnit 4 and a converted quantity of -4 give 0.
                        if(AppLogic.Me.SelectedAPReserveInvoiceLine.Received * AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit + quantity == 0)
                        {
                            var success =
                                lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                AppLogic.SelectedPurchaseDocument.
                                                                                    DocEntry,
                                                                                AppLogic.Me.
                                                                                    SelectedAPReserveInvoiceLine.
                                                                                    LineNumber,
                                                                                VVDocumentType
                                                                                    .ToInt(
                                                                                        VVDocumentType.VVDocumentTypeEnum
                                                                                            .APReserveInvoice),
                                                                                VVDocumentType
                                                                                    .ToInt(
                                                                                        VVDocumentType.VVDocumentTypeEnum
                                                                                            .GoodsReceiptPO));

                            if(!success)
                            {
                                AppLogic.ShowErrorMessage(
                                    AppLogic.TranslateText(
                                        "CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine"));
                                return;
                            }
                            AppLogic.ShowInformationMessage(
                                AppLogic.TranslateText(
                                    "PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine"));
                        }

                        else
                        {
                            // Built in add mode, so the received quantity is added back in and the
                            // server gets the new total.
                            var parameters = GetTransactionParameters(false);

                            var result = lmsServices.Services.PrepareMobileTransactionLines(
                                AppLogic.BLRequestCtx, parameters);

                            // Cached attachments for these parameters are dropped after the call,
                            // whether or not it succeeded.
                            foreach(var p in parameters)
                                ImageCache.Remove(p.ItemCode, p.WarehouseCode, p.BinCode, p.UoMCode);

                            // A null or empty result from the service counts as a failed
                            // preparation.
                            if(string.IsNullOrEmpty(result))
                            {
                                AppLogic.ShowErrorMessage(
                                    AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                                return;
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    AppLogic.HandleException(e);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                // Reached only after a successful post or delete, because the failure and
                // exception branches return first.
                Screen.ClearFilter();
                Quantity = 0;
                OnReload(false);
            }
        }


        /// <summary>
        /// Replaces the prepared quantity of the selected line instead of adding to it: zero
        /// deletes the prepared lines, and a positive quantity is posted or passed on without
        /// adding Received.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if(!IsServerConnectionAlive()) return;

            if(AppLogic.Me.SelectedAPReserveInvoiceLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Unlike Add, negative input is rejected outright here.
            if(myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " +
                                          AppLogic.TranslateText("Quantity"));
                return;
            }

            if(myQuantity == 0)
            {
                try
                {
                    using(var lmsServices = new LMSServices())
                    {
                        // Same delete as in Add, except that the target document type is None
                        // instead of GoodsReceiptPO.
                        var success = lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                                                                                      AppLogic.SelectedPurchaseDocument.
                                                                                          DocEntry,
                                                                                      AppLogic.Me.SelectedAPReserveInvoiceLine.
                                                                                          LineNumber,
                                                                                              VVDocumentType.ToInt(
                                                                                                  VVDocumentType
                                                                                                      .VVDocumentTypeEnum
                                                                                                      .APReserveInvoice),
                                                                                              VVDocumentType.ToInt(VVDocumentType
                                                                                                                       .VVDocumentTypeEnum
                                                                                                                       .None));
                        if(!success)
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine"));
                            return;
                        }
                        AppLogic.ShowInformationMessage(
                            AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForAPReserveInvoiceLine"));
                        // Reloads only after a successful delete; a failed delete returns with the
                        // list unchanged.
                        OnReload(false);
                    }
                }
                catch(Exception e)
                {
                    AppLogic.HandleException(e);
                }
            }

            else if(!AppLogic.Me.SelectedAPReserveInvoiceLine.Item.ManageSerialNumbers &&
                    !AppLogic.Me.SelectedAPReserveInvoiceLine.Item.ManageBatchNumbers &&
                    AppLogic.Configuration.OptimizedSerialHandling &&
                    SelectedAPReserveInvoiceLineWarehouse.BinActivated && myBinLocation != null && myQuantity != 0)
            {
                PostNormal(true);
            }
            else if(SelectedAPReserveInvoiceLineWarehouse.BinActivated ||
                    AppLogic.Me.SelectedAPReserveInvoiceLine.ManageBatchNumbers ||
                    AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers)
            {
                // Same conversion as the line path of Add.
                var quantity = AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers && AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup < 0
                                   ? myQuantity
                                   : (AppLogic.SelectedUoMGroupDetails != null
                                          ? UoMToInventoryUoM(
                                              AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode, myQuantity,
                                              AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM)
                                          : myQuantity*AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit);
                // The target is the new quantity alone, with no received amount added, since
                // Update replaces it.
                AppLogic.OverrideQuantity = quantity * (AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers && AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup < 0 ? AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit : decimal.One);

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    Screen.SetCursorToWait();

                    using(var lmsServices = new LMSServices())
                    {
                        // Built in update mode, so the received quantity is not added to the
                        // posted quantity.
                        var parameters = GetTransactionParameters(true);

                        var result = lmsServices.Services.PrepareMobileTransactionLines(
                            AppLogic.BLRequestCtx, parameters);

                        foreach(var p in parameters)
                            ImageCache.Remove(p.ItemCode, p.WarehouseCode, p.BinCode, p.UoMCode);

                        if(string.IsNullOrEmpty(result))
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                            return;
                        }
                    }
                }
                catch(Exception e)
                {
                    AppLogic.HandleException(e);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                Screen.ClearFilter();
                Quantity = 0;
                OnReload(false);
            }
        }

        /// <summary>
        /// Builds a one-element parameter list for posting the selected line as a Goods Receipt PO
        /// line based on the reserve invoice line; update decides whether the already received
        /// quantity is added.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            var results = new List<MobileTransactionParameters>();

            // Holds the selected reserve invoice line, not a warehouse.
            var selectedRIWarehouse = AppLogic.Me.SelectedAPReserveInvoiceLine;

            // Quantity converts the typed amount through the UoM property when the item has a UoM
            // group, and otherwise multiplies it by ItemsPerUnit; in add mode the received amount,
            // converted the same way, is added. Example without a group: ItemsPerUnit 6, typed 2
            // and Received 1 give 12 + 6 = 18 in add mode and 12 in update mode. The attachment
            // comes from ImageCache, keyed by item, transaction line code, warehouse and UoM.
            results.Add(new MobileTransactionParameters
                {
                    BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                    BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                    BaseDocLine = selectedRIWarehouse.LineNumber,
                    BaseDocType = VVDocumentType.VVDocumentTypeEnum.APReserveInvoice,
                    BatchNum = null,
                    BinCode = null,
                    BinInternalNumber = int.MinValue,
                    CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                    CloseSourceLine = false,
                    DocEntry = int.MinValue,
                    DocLine = int.MinValue,
                    DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
                    EmployeeID = AppLogic.Me.Employee.EmployeeID,
                    HeadCode = string.Empty,
                    ItemCode = selectedRIWarehouse.ItemCode,
                    OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                    PostingDate = DateTime.Now,
                    Quantity = (selectedRIWarehouse.Item.UoMGroup >= 0 ? UoMToInventoryUoM(selectedRIWarehouse.ItemCode, myQuantity, UoM) : myQuantity * selectedRIWarehouse.ItemsPerUnit)+(update ? 0 : (selectedRIWarehouse.Item.UoMGroup >= 0 ? UoMToInventoryUoM(selectedRIWarehouse.ItemCode, selectedRIWarehouse.Received, selectedRIWarehouse.UoM) : selectedRIWarehouse.Received * selectedRIWarehouse.ItemsPerUnit)),
                    SerialNumbers = null,
                    UoMCode = UoM,
                    WarehouseCode = selectedRIWarehouse.WarehouseCode,
                    AttachmentFileContents = ImageCache.Get(
                        selectedRIWarehouse.ItemCode, selectedRIWarehouse.TransactionLineCode, null,
                        selectedRIWarehouse.WarehouseCode, null, UoM, true)
                });

            return results;
        }

        /// <summary>
        /// Opens the quantity screen for the selected line, batch taking priority over serial, and
        /// tells it through the flag whether a quantity was typed. OverrideQuantity must be set
        /// beforehand, as both callers do.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                // Items with a UoM group pass the unit in effect; items without one pass the
                // line's Unit.
                AppLogic.OverrideUoMCode =
                    AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup >= 0
                        ? UoM
                        : AppLogic.Me.SelectedAPReserveInvoiceLine.Unit;

                if(AppLogic.Me.SelectedAPReserveInvoiceLine.ManageBatchNumbers)
                    AppLogic.NewGoodsReceiptPOQuantitiesBatchScreen(myQuantity != 0);
                else if(AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers)
                    AppLogic.NewGoodsReceiptPOQuantitiesSerialScreen(myQuantity != 0);
                else
                    AppLogic.NewGoodsReceiptPOQuantitiesNormalScreen(myQuantity != 0);
            }
            catch(Exception e)
            {
                // On any exception the message is shown and no quantity screen opens.
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Clears the shared selection, UoM, barcode and override values before closing, so they do
        /// not carry over into the next screen that reads them.
        /// </summary>
        public void OnButtonDone_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedAPReserveInvoiceLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Needs a selected line, since the UoM list is built from that line's item.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if(AppLogic.Me.SelectedAPReserveInvoiceLine == null)
            {
                AppLogic.ShowInformationMessage(
                    AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode);
        }

        /// <summary>
        /// Refreshes the print button state on each click and opens label printing only for lines
        /// that PrintingEnabled allows.
        /// </summary>
        public void OnPrint_Click()
        {
            if(!IsServerConnectionAlive()) return;

            if(!PrintingEnabled())
            {
                Screen.DisablePrintButton();
                return;
            }

            Screen.EnablePrintButton();

            // Label quantity is the received amount in inventory units, Received times
            // ItemsPerUnit, labelled with the line's UoM.
            AppLogic.NewPrintLabelsNormalScreen(AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode,
                                                AppLogic.Me.SelectedAPReserveInvoiceLine.ItemName,
                                                AppLogic.Me.SelectedAPReserveInvoiceLine.Received *
                                                AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit,
                                                AppLogic.Me.SelectedAPReserveInvoiceLine.UoM);
        }


        /// <summary>
        /// Selects or filters the list by a scanned item and, for barcodes that were not decoded as
        /// batch barcodes, switches the selected line to the unit tied to that barcode; the item
        /// text is set in both branches.
        /// </summary>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            // A scanned item that is not on any fetched line only produces a message and puts
            // focus back on the item field.
            if(myReserveInvoiceLines != null &&
               myReserveInvoiceLines.Any(
                   line => line.ItemCode == item.ItemCode))
            {
                Screen.SelectOrFilterByItemCode(item.ItemCode, myReserveInvoiceLines);

                if(!decoded)
                {
                    UoM uoMGroupDetails;
                    // Looks up which unit, if any, this barcode is registered for on the item.
                    BarCodeExistsForItem(item, code, out uoMGroupDetails);

                    if(uoMGroupDetails != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uoMGroupDetails.AbsEntry);
                        // Depends on a line being selected at this point; selection is then
                        // repeated with the new UIUoM in place.
                        AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM = uoMGroupDetails.UoMCode;
                        Screen.SelectOrFilterByItemCode(item.ItemCode, myReserveInvoiceLines);
                    }
                }
            }
            else
            {
                AppLogic.ShowInformationMessage(
                    AppLogic.TranslateText("ItemCodeNotFoundInList", item.ItemCode));
                Screen.FocusOnItem();
            }
            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
        }

        /// <summary>
        /// Validates the item field: an empty entry passes, batch barcodes select the item, set its
        /// unit and quantity and may post, and any other code just selects the item. Returns false
        /// when the item cannot be resolved or an exception occurs.
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            // The filter and previously scanned item are cleared even for an empty entry.
            Screen.ClearFilter();
            AppLogic.SelectedItem = null;

            if(string.IsNullOrEmpty(code))
            {
                return true;
            }
            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                // Batch barcodes carry item codes and a quantity; at least one item code is
                // required.
                if(AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if(!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return false;
                    }

                    Item item = null;

                    if(!GetItem(out item, Screen.FocusOnItem)) return false;

                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    // Set before SetUoMForNewItem, which reads AppLogic.SelectedItem and not its
                    // own item argument.
                    AppLogic.SelectedItem = item;
                    SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded.OldItemCode);

                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    if(myReserveInvoiceLines != null)
                    {
                        var uniqueLine = myReserveInvoiceLines.Count(
                            line =>
                            AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(
                                line.ItemCode));

                        // Posts at once only when exactly one fetched line carries one of the
                        // barcode's items; two lines for the same item give a count of 2 and leave
                        // the user to choose.
                        if(uniqueLine == 1) OnButtonAdd_Click();
                    }
                }
                else
                {
                    Item item = null;

                    if(!GetItem(out item, Screen.FocusOnItem)) return false;

                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                }
                return true;
            }
            catch(Exception e)
            {
                AppLogic.HandleException(e);
                return false;
            }
        }


        private void ToggleCameraButton()
        {
        }

        /// <summary>
        /// Picks the unit for a newly scanned item: the unit tied to the scanned barcode if there
        /// is one, otherwise the item's purchase UoM or, failing that, its inventory UoM. Must be
        /// called after AppLogic.SelectedItem is set to the same item.
        /// </summary>
        private void SetUoMForNewItem(Item item, string scannedCode)
        {
            if(item.UoMGroup >= 0)
            {
                UoM uoMGroupDetails;
                var barcodeExistsForItem = BarCodeExistsForItem(item, scannedCode, out uoMGroupDetails);

                // Keeps the current unit when the same item is scanned again with a barcode for
                // the same group and unit code, avoiding a server round trip.
                if(AppLogic.PreviousItemCodeUoM == item.ItemCode && AppLogic.SelectedUoMGroupDetails != null &&
                   AppLogic.SelectedUoMGroupDetails.UoMGroupAbsEntry == item.UoMGroup && uoMGroupDetails != null &&
                   AppLogic.SelectedUoMGroupDetails.UoMCode == uoMGroupDetails.UoMCode)
                {
                    return;
                }

                // A negative PurchaseUoMEntry falls back to the inventory unit entry.
                var defaultUOMAbsEntry = AppLogic.SelectedItem.PurchaseUoMEntry >= 0
                                             ? AppLogic.SelectedItem.PurchaseUoMEntry
                                             : AppLogic.SelectedItem.InventoryUoMEntry;

                if(uoMGroupDetails != null)
                {
                    defaultUOMAbsEntry = uoMGroupDetails.AbsEntry;
                }

                using(var lmsServices = new LMSServices())
                {
                    // The group list is fetched only when the barcode matched or no unit is
                    // selected yet; otherwise the existing selection stays.
                    if(barcodeExistsForItem || AppLogic.SelectedUoMGroupDetails == null)
                    {
                        var uomGroupDetailsList =
                            lmsServices.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx,
                                                                        AppLogic.SelectedItem.UoMGroup);
                        // Takes the first group entry whose UoM entry matches; if none matches,
                        // the selection and PreviousItemCodeUoM stay unchanged.
                        foreach(var uoMGroup in uomGroupDetailsList)
                        {
                            if(uoMGroup.UoMAbsEntry != defaultUOMAbsEntry) continue;
                            AppLogic.SelectedUoMGroupDetails = uoMGroup;
                            AppLogic.PreviousItemCodeUoM = item.ItemCode;
                            break;
                        }
                    }
                }

                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                // Items without a UoM group have no group details; the text shows the purchase
                // unit, or the inventory UoM name when the purchase unit is empty.
                AppLogic.SelectedUoMGroupDetails = null;
                var purchaseUoM = !string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit)
                                      ? AppLogic.SelectedItem.PurchaseUnit
                                      : AppLogic.SelectedItem.InventoryUoMName;

                Screen.SetUoMText(purchaseUoM);
            }
        }

        /// <summary>
        /// Validates a scanned or typed bin code: the bin must exist and belong to the selected
        /// line's warehouse before it is stored for posting.
        /// </summary>
        public void OnTextBinLocation_Validating(string code)
        {
            try
            {
                // Cleared first, so an empty entry, an unknown bin, a wrong warehouse or an
                // exception all leave no bin selected.
                myBinLocation = null;

                if(string.IsNullOrEmpty(code))
                {
                    return;
                }

                var binLocation = GetBinLocation(code);
                if(binLocation == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // Shows "code * description", or just the code when the description is empty; the
                // text is shown even when the warehouse check below then rejects the bin.
                Screen.SetBinLocation(binLocation.BinLocationCode +
                                         (!string.IsNullOrEmpty(binLocation.Description)
                                              ? " * " + binLocation.Description
                                              : string.Empty));

                if(binLocation.WarehouseCode != AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(
                        AppLogic.TranslateText("BinLocationShouldBeInWarehouse",
                                               AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode));
                    Screen.FocusOnBinLocation();
                    return;
                }

                myBinLocation = binLocation;
            }
            catch(Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Interprets the quantity field as a serial number, a batch barcode, an item barcode or a
        /// plain number, depending on the selected line and on what the text decodes to; the
        /// quantity is reset to 0 first, so every rejection leaves it at zero.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if(string.IsNullOrEmpty(text))
            {
                return;
            }

            BXMobileClientFrameworkWM6.Utilities.SoundSettings.IsBarcodeScanning = true;

            if(AppLogic.Me.SelectedAPReserveInvoiceLine != null)
            {
                // With optimized serial handling each entry is a serial number and is posted at
                // once as a single unit.
                if(AppLogic.Me.SelectedAPReserveInvoiceLine.Item.ManageSerialNumbers &&
                   AppLogic.Configuration.OptimizedSerialHandling)
                {
                    // Bin-activated warehouses need a valid bin before a serial can be posted.
                    if(SelectedAPReserveInvoiceLineWarehouse.BinActivated && myBinLocation == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
                        Screen.FocusOnQuantity();
                        return;
                    }

                    PostSerial(text);
                }
                else
                {
                    AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
                    UoM uoMGroupDetails;

                    if(AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        // The batch barcode must contain the selected line's item code.
                        if(!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode))
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                            Quantity = 0;
                            return;
                        }
                        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                        // When the typed text already equals the barcode quantity in
                        // QuantityFormat, only the field is filled; otherwise the text was a real
                        // barcode and Add runs straight away.
                        if(AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                    else if(AppLogic.Me.BarCodeDecoded != null)
                    {
                        // An item barcode switches the line to the barcode's unit and sets the
                        // quantity to one.
                        if(BarCodeExistsForItem(AppLogic.Me.SelectedAPReserveInvoiceLine.Item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "",
                                                out uoMGroupDetails))
                        {
                            if(uoMGroupDetails != null)
                            {
                                AppLogic.SelectedUoMGroupDetails =
                                    GetUoMGroupDetailsByUoM(uoMGroupDetails.AbsEntry);
                                Screen.SetUoMText(uoMGroupDetails.UoMName);
                                AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM = uoMGroupDetails.UoMCode; 
                            }

                            Quantity = 1;

                            // Posting on scan depends on the configuration; otherwise the user
                            // confirms with Add.
                            if(AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                                OnButtonAdd_Click();
                        }
                        else
                        {
                            // Text that is not an item barcode is read as a number after the
                            // decimal separator is normalized; anything else is shown as an
                            // unknown barcode.
                            text = Util.ReplaceDecimalSeparator(text);
                            if(Util.DecimalParseable(text))
                            {
                                Quantity = Util.DecimalParse(text);
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(
                                    AppLogic.TranslateText("BarCodeNotExistForItem", AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "",
                                                           AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode));
                                Quantity = 0;
                                Screen.FocusOnQuantity();
                                return;
                            }
                        }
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
        /// Prefills the quantity for the selected line from the configuration: None or no selected
        /// line leaves it unchanged, One gives 1, RemainingQuantity gives what is still open; any
        /// other setting gives 0.
        /// </summary>
        private void AutoFillQuantity()
        {
            if((AppLogic.Me.SelectedAPReserveInvoiceLine == null) ||
                        (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)) return;

            // The base unit is the line's UoM and the target is its UIUoM, so the prefill is shown
            // in the unit the user picked.
            var baseQuantityPreFill = GetUoMGroupDetails(
                AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup,
                AppLogic.Me.SelectedAPReserveInvoiceLine.UoM);
            var selectedQuantityPreFill =
                GetUoMGroupDetails(AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup,
                                   AppLogic.Me.SelectedAPReserveInvoiceLine.UIUoM);

            decimal newQuantity = 0;

            if(AppLogic.Configuration.PrefillQtyForGoodsReceiptPO ==
                   VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                newQuantity = 1;
            }
            else if(AppLogic.Configuration.PrefillQtyForGoodsReceiptPO ==
                    VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                // Received is already in the line's UoM for items with a UoM group and is scaled
                // by ItemsPerUnit otherwise. Example with a group: open 10 and received 4 give 6.
                newQuantity = AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity - 
                    AppLogic.Me.SelectedAPReserveInvoiceLine.Received * (AppLogic.Me.SelectedAPReserveInvoiceLine.Item.UoMGroup >= 0
                        ? 1
                        : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit);
            }

            newQuantity *= GetConversionRate(baseQuantityPreFill, selectedQuantityPreFill);

            // The round trip through QuantityFormat rounds the value to the displayed precision; a
            // negative result, such as open 10 and received 12, is clamped to 0.
            var tmpVal = double.Parse(newQuantity.ToString(QuantityFormat));
            Quantity = decimal.Parse(tmpVal.ToString(QuantityFormat)) < 0
                          ? 0
                          : decimal.Parse(tmpVal.ToString(QuantityFormat));
        }

        /// <summary>
        /// Printing is allowed only for a selected line with something received in a warehouse
        /// without bins and an item without batch or serial numbers.
        /// </summary>
        private bool PrintingEnabled()
        {
            if(AppLogic.Me.SelectedAPReserveInvoiceLine == null)
            {
                return false;
            }

            if(SelectedAPReserveInvoiceLineWarehouse.BinActivated ||
               AppLogic.Me.SelectedAPReserveInvoiceLine.ManageBatchNumbers ||
               AppLogic.Me.SelectedAPReserveInvoiceLine.ManageSerialNumbers
               || AppLogic.Me.SelectedAPReserveInvoiceLine.Received <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Posts the typed quantity for the selected line directly, with the entered bin, as one
        /// Goods Receipt PO line; update false sets simple add mode. Unlike
        /// GetTransactionParameters, the received amount is never added.
        /// </summary>
        private void PostNormal(bool update)
        {
            var results = new List<MobileTransactionParameters>();
            decimal inventoryRateRatio = 0.0M;

            var selRILine = AppLogic.Me.SelectedAPReserveInvoiceLine;

            // Without a UoM group the ratio is 1 / ItemsPerUnit, so the ItemsPerUnit passed below
            // comes back to the line's own value. Example: ItemsPerUnit 4 gives a ratio of 0.25
            // and then 4.
            if(selRILine.Item.UoMGroup < 0)
            {
                inventoryRateRatio = 1/ selRILine.ItemsPerUnit;
            }
            else
            {
                inventoryRateRatio = GetFromInventoryQtyMultiplier(selRILine.ItemCode, selRILine.UoM);
            }                                                     

            results.Add(new MobileTransactionParameters
            {               
                IsSimpleAddMode = !update,
                BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                BaseDocLine = selRILine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.APReserveInvoice,
                BatchNum = null,
                BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
                BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = selRILine.ItemCode,
                ItemsPerUnit = inventoryRateRatio == 0
                  ? 1.0M
                  : 1.0M / inventoryRateRatio,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = selRILine.Item.UoMGroup >= 0
                ? UoMToInventoryUoM(selRILine.ItemCode, myQuantity, UoM)
                : myQuantity * selRILine.ItemsPerUnit,
                SerialNumbers = null, 
                UoMCode = selRILine.UoMCodeIfBaseUnit,
                WarehouseCode = selRILine.WarehouseCode
            });

            using(var lmsServices = new LMSServices())
            {
                var result = lmsServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                                                                results);

                // On failure the typed quantity is kept and the list is not reloaded.
                if(string.IsNullOrEmpty(result))
                {                    
                    AppLogic.ShowErrorMessage(
                        AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                    return;
                }
            }

            myQuantity = 0;
            Quantity = 0;
            OnReload(false);
            Screen.FocusOnItem();
        }

        /// <summary>
        /// Posts one serial number as a single unit in add mode, then reloads and compares the
        /// line's Received with its value before the post to detect a serial that was already
        /// prepared.
        /// </summary>
        private void PostSerial(string serialNumber)
        {
            var results = new List<MobileTransactionParameters>();
            decimal inventoryRateRatio = 0.0M;

            var selRILine = AppLogic.Me.SelectedAPReserveInvoiceLine;

            if(selRILine.Item.UoMGroup < 0)
            {
                inventoryRateRatio = 1/selRILine.ItemsPerUnit;
            }
            else
            {
                inventoryRateRatio = GetFromInventoryQtyMultiplier(selRILine.ItemCode, selRILine.UoM);
            }

            results.Add(new MobileTransactionParameters
            {
                IsSimpleAddMode = true,
                BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                BaseDocLine = selRILine.LineNumber,
                BaseDocType = VVDocumentType.VVDocumentTypeEnum.APReserveInvoice,
                BatchNum = null,
                BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
                BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = selRILine.ItemCode,
                ItemsPerUnit = inventoryRateRatio == 0
                  ? 1.0M
                  : 1.0M / inventoryRateRatio,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = 1,
                SerialNumbers = new List<string> { serialNumber },
                UoMCode = selRILine.UoMCodeIfBaseUnit,
                WarehouseCode = selRILine.WarehouseCode
            });

            // Saved before posting; an unchanged Received after the reload means the server did
            // not count the serial.
            var plannedQuantity = selRILine.Received;

            using(var lmsServices = new LMSServices())
            {
                var result = lmsServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx,
                                                                                  results);

                if(string.IsNullOrEmpty(result))
                {
                    AppLogic.ShowErrorMessage(
                        AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                    return;
                }
            }
            Quantity = 0;
            OnReload(false);

            if(plannedQuantity == AppLogic.Me.SelectedAPReserveInvoiceLine.Received)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialNumber));
                Screen.FocusOnItem();
            }
            else
                Screen.FocusOnItem();
        }

        /// <summary>
        /// Called when the focused row changes: updates the selected line, its unit, the print
        /// button and the prefilled quantity, and drops the bin when the warehouse may have
        /// changed.
        /// </summary>
        public void OnFocused_Changed(APReserveInvoiceLine riLine)
        {
            if(!IsServerConnectionAlive()) return;
            // The bin is kept only when moving between two lines of the same warehouse.
            if(riLine == null || AppLogic.Me.SelectedAPReserveInvoiceLine == null ||
               AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode != riLine.WarehouseCode)
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
            }

            if(riLine != null)
            {
                // Resolves to UIUoM in both cases, since the two values are equal whenever UoM is
                // chosen.
                var uomToSet = riLine.UoM != riLine.UIUoM ? riLine.UIUoM : riLine.UoM;

                // The unit is set before the line is selected and before AutoFillQuantity, which
                // reads both.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(riLine.Item.UoMGroup, uomToSet);
                AppLogic.Me.SelectedAPReserveInvoiceLine = riLine;

                if(!PrintingEnabled())
                {
                    Screen.DisablePrintButton();
                }
                else
                {
                    Screen.EnablePrintButton();
                }

                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? riLine.UoM : SelectedUoMGroupDetailsUoMCode);

                AutoFillQuantity();
                ToggleCameraButton();
            }
            else
            {
                // With no focused row only the quantity is cleared; the previously selected line
                // stays in AppLogic.
                Quantity = 0;
            }
        }

        #endregion
    }
}
