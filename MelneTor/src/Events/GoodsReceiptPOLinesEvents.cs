/*
 * Runs the screen where a user prepares received or returned quantities against the lines of the
 * selected purchase document, which is either a purchase order or a goods return request. Lines
 * are loaded through LMSServices into myPurchaseOrderLines. The current line, item and UoM group
 * details live in shared AppLogic state, which other screens and the posting methods also read.
 * Input from the item, bin and quantity fields passes through the validating handlers, which
 * decode barcodes, select a line, set Quantity and may call OnButtonAdd_Click. Add and update then
 * prepare the line directly, delete its prepared transactions, or hand the line to a batch, serial
 * or normal quantity screen through AppLogic.OverrideQuantity and OverrideUoMCode. After each
 * successful post, OnReload refreshes one line or all lines and restores the grid focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileClientFrameworkWM6.Utilities;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6;
using MelneTor.Screens;

namespace MelneTor.Events
{
    /// <summary>
    /// The screen calls the public On... methods of this class, and the class writes back to the
    /// screen through the Screen property.
    /// </summary>
    public class GoodsReceiptPOLinesEvents : EventsBase
    {
        #region Privates
        /// <summary>
        /// Lines of the selected document as last loaded. A full reload replaces the list; a
        /// single-line reload only patches Received and RemainingOpenQuantity of the matching
        /// entry.
        /// </summary>
        private List<PurchaseOrderLine> myPurchaseOrderLines;
        /// <summary>
        /// Set only when OnTextBinLocation_Validating finds the bin and it lies in the selected
        /// line's warehouse. It is cleared at the start of every bin validation and when focus
        /// moves to a line in another warehouse. A non-null value is one of the conditions for the
        /// direct PostNormal path.
        /// </summary>
        private BinLocation myBinLocation;
        /// <summary>
        /// True until the end of the first OnActivate. While it is true, OnReload's finally block
        /// recomputes the UoM group details from UoM and fills the grid a second time.
        /// </summary>
        private bool myFirstActivation = true;
        /// <summary>
        /// Backing value read directly by the posting code. Writing through Quantity instead also
        /// updates the quantity field on screen.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Compared by reference with AppLogic.SelectedUoMGroupDetails to tell
        /// FillPurchaseOrderLines whether the UoM changed since the last reload. It is updated at
        /// the end of every OnReload.
        /// </summary>
        private UoMGroupDetails myLastSelectedUoMGroupDetails;
        private bool myIsGoodsReturn;
        protected IGoodsReceiptPOLinesScreen Screen
        {
            get { return (IGoodsReceiptPOLinesScreen)base.Screen; }
            set { base.Screen = value; }
        }
        /// <summary>
        /// The setter pushes every new value to the screen, so assigning Quantity = 0 also clears
        /// the field the user sees.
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
        #endregion

        #region Properties
        /// <summary>
        /// Uses the selected UoM group's code first, then the selected line's UoM. It falls back to
        /// an empty string when no line is selected.
        /// </summary>
        public string UoM
        {
            get { return SelectedUoMGroupDetailsUoMCode ?? ((AppLogic.Me.SelectedPurchaseOrderLine != null) ? AppLogic.Me.SelectedPurchaseOrderLine.UoM : string.Empty); }
        }

        public PurchaseOrderLine SelectedPurchaseOrderLine
        {
            get { return AppLogic.Me.SelectedPurchaseOrderLine; }
        }

        public bool GoodsReceiptOptimizedSerialHandling { get { return AppLogic.Configuration.OptimizedSerialHandling; } }

        /// <summary>
        /// Dereferences the selected line, so it must only be read while a line is selected.
        /// </summary>
        public Warehouse SelectedPurchaseOrderLineWarehouse { get { return GetWarehouse(AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode); } }

        /// <summary>
        /// The source document type is GoodsReturnRequest or PurchaseOrder, and DocType below gives
        /// the matching target type, GoodsReturn or GoodsReceiptPO. Both are sent with every
        /// prepared transaction and deletion.
        /// </summary>
        private VVDocumentType.VVDocumentTypeEnum BaseDocType { get { return AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest : VVDocumentType.VVDocumentTypeEnum.PurchaseOrder; } }

        private VVDocumentType.VVDocumentTypeEnum DocType { get { return AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? VVDocumentType.VVDocumentTypeEnum.GoodsReturn : VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO; } }
        #endregion

        /// <summary>
        /// Order matters here. The quantity is zeroed before the full reload so AutoFillQuantity
        /// can refill it, and the item field is wired to ItemValidate afterwards. myFirstActivation
        /// is cleared last so that this reload still sees it as true.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            Screen.ClearBinLocation();
            Screen.SetPurchaseOrderText(AppLogic.SelectedPurchaseDocument.DocNum + " * " + AppLogic.SelectedPurchaseDocument.CardName);
            Screen.SetBaseDocumentLabelCaption(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest);
            Screen.ClearFilter(false);
            Quantity = 0;
            OnReload(null, true);
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, ItemValidate);
            myFirstActivation = false;
        }

        /// <summary>
        /// With a line number, only that line's Received and RemainingOpenQuantity are refetched;
        /// with null, the whole list is reloaded. When quick refresh mode is off, the number is
        /// discarded, so every call becomes a full reload.
        /// </summary>
        public void OnReload(int? purchaseOrderLineNum, bool isActivation)
        {
            if (!AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode)
                purchaseOrderLineNum = null;

            // The focused row is captured before the grid is refilled so it can be restored at the
            // end.
            int focusedRowNumber = Screen.TryGetDataRepeaterFocusedLineNumber();

            try
            {
                Screen.SetCursorToWait();
                using (var services = new LMSServices())
                {
                    if (purchaseOrderLineNum != null)
                    {
                        var poLine = AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? services.Services.GetGoodsReturnRequestLine(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, (int)purchaseOrderLineNum) : services.Services.GetPurchaseOrderLine(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, (int)purchaseOrderLineNum);
                        // First throws if no cached line has this number. Only the two quantity
                        // fields are copied, so other state on the cached line object, such as
                        // UIUoM, survives the refresh.
                        var index = myPurchaseOrderLines.IndexOf(myPurchaseOrderLines.First(x => x.LineNumber == (int)purchaseOrderLineNum));
                        myPurchaseOrderLines[index].Received = poLine.Received;
                        myPurchaseOrderLines[index].RemainingOpenQuantity = poLine.RemainingOpenQuantity;
                    }
                    else
                    {
                        myPurchaseOrderLines = AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? services.Services.GetGoodsReturnRequestLines(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry) : services.Services.GetPurchaseOrderLines(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry);
                    }
                }

                if (myPurchaseOrderLines != null && myPurchaseOrderLines.Count > 0)
                {
                    // When nothing is selected yet, the first line becomes the selection. Its UoM
                    // group details are derived from the line's own UoM if none are set.
                    if (AppLogic.Me.SelectedPurchaseOrderLine == null)
                        AppLogic.Me.SelectedPurchaseOrderLine = myPurchaseOrderLines[0];

                    if (AppLogic.SelectedUoMGroupDetails == null)
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup, AppLogic.Me.SelectedPurchaseOrderLine.UoM);
                }

                // Returning from a screen whose name contains "SelectionScreen" leaves
                // AppLogic.SelectedItem untouched. In every other case it is reset to the selected
                // line's item.
                if (string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) || !AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))
                    AppLogic.SelectedItem = AppLogic.Me.SelectedPurchaseOrderLine.Item;
                // This is a reference comparison, so a different details object with equal values
                // still counts as a change.
                bool uoMGroupDetailsChanged = myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails;
                Screen.FillPurchaseOrderLines(myPurchaseOrderLines, uoMGroupDetailsChanged, AppLogic.Me.BarCodeDecoded != null, purchaseOrderLineNum);
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
            finally
            {
                // A finally block, so this also runs after an exception was handled above. On the
                // first activation only, the group details are recomputed from UoM and the grid is
                // refilled.
                if (myFirstActivation && AppLogic.Me.SelectedPurchaseOrderLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup, UoM);
                    Screen.FillPurchaseOrderLines(myPurchaseOrderLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails, AppLogic.Me.BarCodeDecoded != null, null);
                }
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;
                // The UoM label shows the selected group's code, else the line's UoM, else the
                // item's inventory UoM name; it is cleared when there is no line at all.
                if (AppLogic.Me.SelectedPurchaseOrderLine != null || (myPurchaseOrderLines != null && myPurchaseOrderLines.Count > 0))
                {
                    var line = AppLogic.Me.SelectedPurchaseOrderLine ?? myPurchaseOrderLines[0];
                    string whsUoM = !string.IsNullOrEmpty(line.UoM) ? line.UoM : line.Item.InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? whsUoM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }
                // After every reload, the quantity may be overwritten by the prefill setting.
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
            // this is the last operation, focus the correct row and column
            bool keepFocus = (!(string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) || !AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))) || (!isActivation) || AppLogic.Configuration.KeepFocusOnPreparedLine;
            if (keepFocus)
                Screen.TrySetDataRepeaterFocusedLineNumber(focusedRowNumber);
        }
        /// <summary>
        /// Add treats myQuantity as an increment on top of what the line has already received.
        /// Update, by contrast, treats it as the new total.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            try
            {
                if (!IsServerConnectionAlive())
                    return;

                PurchaseOrderLine selectedPurchaseOrderLine = AppLogic.Me.SelectedPurchaseOrderLine;
                if (selectedPurchaseOrderLine == null)
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                    return;
                }

                // Negative entries are allowed as corrections as long as the resulting total in
                // inventory units stays at or above zero. For example, with Received 3 and
                // ItemsPerUnit 2, the existing total is 6: a converted quantity of -4 leaves 2 and
                // passes, while -8 leaves -2 and is rejected.
                if ((selectedPurchaseOrderLine.Received * selectedPurchaseOrderLine.ItemsPerUnit + UoMToInventoryUoM(selectedPurchaseOrderLine.ItemCode, myQuantity, selectedPurchaseOrderLine.UIUoM)) < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                    return;
                }

                #region GoodsReceipt
                // A plain item with optimized serial handling on, a bin-activated warehouse, a
                // chosen bin and a nonzero quantity is posted at once, without opening a
                // quantities screen.
                if (!selectedPurchaseOrderLine.Item.ManageSerialNumbers && !selectedPurchaseOrderLine.Item.ManageBatchNumbers && AppLogic.Configuration.OptimizedSerialHandling && SelectedPurchaseOrderLineWarehouse.BinActivated && myBinLocation != null && myQuantity != 0)
                {
                    PostNormal(false);
                    return;
                }

                // A serial item without a UoM group keeps the raw quantity. If group details are
                // selected, the quantity is converted from the selected UoM code; otherwise it is
                // multiplied by ItemsPerUnit. For example, 3 × 12 = 36.
                decimal newQuantity = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? myQuantity : (AppLogic.SelectedUoMGroupDetails != null) ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity, AppLogic.SelectedUoMGroupDetails.UoMCode) : myQuantity * AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit;

                // Bin, batch and serial lines are finished on a separate quantities screen.
                // OverrideQuantity carries the intended total: what was already received plus the
                // new amount. A zero quantity instead proposes the remaining open quantity.
                if (SelectedPurchaseOrderLineWarehouse.BinActivated || selectedPurchaseOrderLine.ManageBatchNumbers || selectedPurchaseOrderLine.ManageSerialNumbers)
                {
                    if (myQuantity != 0)
                    {
                        AppLogic.OverrideQuantity = selectedPurchaseOrderLine.Received * selectedPurchaseOrderLine.ItemsPerUnit + newQuantity * (selectedPurchaseOrderLine.ManageSerialNumbers && selectedPurchaseOrderLine.Item.UoMGroup < 0 ? selectedPurchaseOrderLine.ItemsPerUnit : 1);
                    }
                    else
                        AppLogic.OverrideQuantity = selectedPurchaseOrderLine.RemainingOpenQuantity * selectedPurchaseOrderLine.ItemsPerUnit;
                    OpenBinLocationSelector();
                }
                else
                {
                    try
                    {
                        // On the plain path, a zero quantity does nothing. The return still runs
                        // the finally block that resets the cursor.
                        if (myQuantity == 0) return;
                        Screen.SetCursorToWait();
                        using (var services = new LMSServices())
                        {
                            // A total of exactly zero deletes the line's prepared transactions
                            // instead of preparing a zero line. For example, Received 2 with
                            // ItemsPerUnit 1 plus a quantity of -2 gives 0.
                            if ((selectedPurchaseOrderLine.Received * selectedPurchaseOrderLine.ItemsPerUnit + newQuantity) == 0)
                            {
                                var success = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, selectedPurchaseOrderLine.LineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
                                if (!success)
                                {
                                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine"));
                                    return;
                                }

                                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine"));
                            }
                            else
                            {
                                // GetTransactionParameters(false) sends the cumulative quantity.
                                // The cached images are dropped for each parameter after the call,
                                // whatever the result.
                                var transactionParameters = GetTransactionParameters(false);
                                var success = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParameters);
                                foreach (var transactionParameter in transactionParameters)
                                    ImageCache.Remove(transactionParameter.ItemCode, transactionParameter.WarehouseCode, transactionParameter.BinCode, transactionParameter.UoMCode);

                                // A null or empty result string is treated as failure.
                                if (string.IsNullOrEmpty(success))
                                {
                                    AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // This return leaves before the screen is reset; both finally blocks still
                        // restore the cursor.
                        AppLogic.HandleException(exc);
                        return;
                    }
                    finally
                    {
                        TrySetCursorToDefault();
                    }

                    // if we get to here everything worked -> ready for next input
                    Screen.ClearFilter(true);
                    Quantity = 0;
                    OnReload(selectedPurchaseOrderLine.LineNumber, false);
                    Screen.FocusOnItem();
                }
                #endregion GoodsReceipt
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
        /// Update replaces the line's prepared quantity instead of adding to it. A negative
        /// quantity is rejected, and zero deletes the prepared transactions.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            PurchaseOrderLine selectedPurchaseOrderLine = AppLogic.Me.SelectedPurchaseOrderLine;
            if (selectedPurchaseOrderLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }
            else if (myQuantity == 0)
            {
                try
                {
                    using (LMSServices services = new LMSServices())
                    {
                        // Unlike the zero total in Add, which passes DocType, this deletion passes
                        // None as the target type.
                        bool success = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, selectedPurchaseOrderLine.LineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.None));
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine" : "CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine"));
                            return;
                        }

                        AppLogic.ShowInformationMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparedQuantitiesSuccessfullyDeletedForGoodsReturnLine" : "PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine"));
                        Screen.ClearFilter(true);
                        OnReload(selectedPurchaseOrderLine.LineNumber, false);
                    }
                }
                catch (Exception exc)
                {
                    AppLogic.HandleException(exc);
                }
            }
            else if (!selectedPurchaseOrderLine.Item.ManageSerialNumbers && !selectedPurchaseOrderLine.Item.ManageBatchNumbers && AppLogic.Configuration.OptimizedSerialHandling && SelectedPurchaseOrderLineWarehouse.BinActivated && myBinLocation != null && myQuantity != 0)
            {
                // With update true, PostNormal sends IsSimpleAddMode as false.
                PostNormal(true);
            }
            else
            {
                if (SelectedPurchaseOrderLineWarehouse.BinActivated || selectedPurchaseOrderLine.ManageBatchNumbers || selectedPurchaseOrderLine.ManageSerialNumbers)
                {
                    // The conversion here uses the line's UIUoM rather than the selected group's
                    // code. Unlike Add, OverrideQuantity holds only the new quantity and does not
                    // include Received.
                    decimal newQuantity = (selectedPurchaseOrderLine.ManageSerialNumbers && selectedPurchaseOrderLine.Item.UoMGroup < 0) ? myQuantity : (AppLogic.SelectedUoMGroupDetails != null) ? UoMToInventoryUoM(selectedPurchaseOrderLine.ItemCode, myQuantity, selectedPurchaseOrderLine.UIUoM) : myQuantity * selectedPurchaseOrderLine.ItemsPerUnit;
                    AppLogic.OverrideQuantity = newQuantity * (selectedPurchaseOrderLine.ManageSerialNumbers && selectedPurchaseOrderLine.Item.UoMGroup < 0 ? selectedPurchaseOrderLine.ItemsPerUnit : 1);
                    OpenBinLocationSelector();
                }
                else
                {
                    try
                    {
                        Screen.SetCursorToWait();
                        using (var services = new LMSServices())
                        {
                                // GetTransactionParameters(true) leaves Received out of the
                                // quantity.
                                List<MobileTransactionParameters> transactionParameters = GetTransactionParameters(true);
                                string success = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParameters);
                                foreach (var transactionParameter in transactionParameters)
                                    ImageCache.Remove(transactionParameter.ItemCode, transactionParameter.WarehouseCode, transactionParameter.BinCode, transactionParameter.UoMCode);
                            if (string.IsNullOrEmpty(success))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
                                return;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        AppLogic.HandleException(exc);
                        return;
                    }
                    finally
                    {
                        TrySetCursorToDefault();
                    }

                    // if we get to here everything worked -> ready for next input
                    Screen.ClearFilter(true);
                    Quantity = 0;
                    OnReload(selectedPurchaseOrderLine.LineNumber, false);
                }
            }
        }

        /// <summary>
        /// Builds a single transaction for the selected line. int.MinValue fills DocEntry, DocLine
        /// and BinInternalNumber, and no bin code is set. The quantity is myQuantity converted to
        /// inventory units, plus Received when not updating. For example, with no UoM group,
        /// ItemsPerUnit 6, myQuantity 2 and Received 3: an add sends 12 + 18 = 30, and an update
        /// sends 12.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(bool update)
        {
            var transactionParameters = new List<MobileTransactionParameters>();

            PurchaseOrderLine selectedPurchaseOrderLine = AppLogic.Me.SelectedPurchaseOrderLine;
            transactionParameters.Add(new MobileTransactionParameters
            {
                BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                BaseDocLine = selectedPurchaseOrderLine.LineNumber,
                BaseDocType = BaseDocType,
                BatchNum = null, //not handled yet
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = DocType,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = selectedPurchaseOrderLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = System.DateTime.Now,
                Quantity = (selectedPurchaseOrderLine.Item.UoMGroup >= 0 ? UoMToInventoryUoM(selectedPurchaseOrderLine.ItemCode, myQuantity, UoM) : (myQuantity * selectedPurchaseOrderLine.ItemsPerUnit)) + (update ? 0 : (selectedPurchaseOrderLine.Item.UoMGroup >= 0 ? UoMToInventoryUoM(selectedPurchaseOrderLine.ItemCode, selectedPurchaseOrderLine.Received, selectedPurchaseOrderLine.UoM) : selectedPurchaseOrderLine.Received * selectedPurchaseOrderLine.ItemsPerUnit)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = selectedPurchaseOrderLine.WarehouseCode,
                AttachmentFileContents = ImageCache.Get(selectedPurchaseOrderLine.ItemCode, selectedPurchaseOrderLine.TransactionLineCode, null, selectedPurchaseOrderLine.WarehouseCode, null, UoM, true)
            });
            return transactionParameters;
        }
        /// <summary>
        /// Items with a UoM group pass the current UoM to the next screen; items without one pass
        /// the line's Unit. Batch lines take precedence over serial lines, and everything else goes
        /// to the normal screen. The flag passed on tells the screen whether a quantity was
        /// entered.
        /// </summary>
        private void OpenBinLocationSelector()
        {

            try
            {
                AppLogic.OverrideUoMCode = AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup >= 0 ? UoM : AppLogic.Me.SelectedPurchaseOrderLine.Unit;
                if (AppLogic.Me.SelectedPurchaseOrderLine.ManageBatchNumbers)
                {
                    AppLogic.NewGoodsReceiptPOQuantitiesBatchScreen(myQuantity != 0);
                }
                else if (AppLogic.Me.SelectedPurchaseOrderLine.ManageSerialNumbers)
                {
                    AppLogic.NewGoodsReceiptPOQuantitiesSerialScreen(myQuantity != 0 );
                }
                else
                {
                    AppLogic.NewGoodsReceiptPOQuantitiesNormalScreen(myQuantity != 0);
                }
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Clearing the shared selection state means the next OnReload starts from the first line
        /// and recomputes the group details.
        /// </summary>
        public void OnButtonDone_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedPurchaseOrderLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Requires a selected line before opening the UoM choice for its item.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if (AppLogic.Me.SelectedPurchaseOrderLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.Me.SelectedPurchaseOrderLine.ItemCode);
        }

        /// <summary>
        /// PrintingEnabled is checked again here because the line's state may have changed since
        /// the button was last toggled. The label quantity is Received × ItemsPerUnit in the line's
        /// UoM.
        /// </summary>
        public void OnPrint_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (!PrintingEnabled())
            {
                Screen.DisablePrintButton();
                return;
            }
            else
            {
                Screen.EnablePrintButton();
                AppLogic.NewPrintLabelsNormalScreen(AppLogic.Me.SelectedPurchaseOrderLine.ItemCode, AppLogic.Me.SelectedPurchaseOrderLine.ItemName, AppLogic.Me.SelectedPurchaseOrderLine.Received * AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit, AppLogic.Me.SelectedPurchaseOrderLine.UoM);
            }
        }

        /// <summary>
        /// If any loaded line has this item, the grid selects or filters to it. For a barcode that
        /// is not a batch barcode, the UoM bound to that barcode switches the group details and the
        /// line's UIUoM, and the grid is selected again so it reflects the new UoM. If no line has
        /// the item, the selection is cleared and the selected line is set to null.
        /// </summary>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            if (myPurchaseOrderLines != null && myPurchaseOrderLines.Any(line => line.ItemCode == item.ItemCode))
            {
                Screen.SelectOrFilterByItemCode(item.ItemCode, myPurchaseOrderLines);
                if (!decoded)
                {
                    UoM uom;
                    BarCodeExistsForItem(item, code, out uom);
                    if (uom != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        AppLogic.Me.SelectedPurchaseOrderLine.UIUoM = uom.UoMCode;

                        Screen.SelectOrFilterByItemCode(item.ItemCode, myPurchaseOrderLines);
                    }
                }
                Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", new object[] { item.ItemCode }));
                Screen.ClearSelection();
                AppLogic.Me.SelectedPurchaseOrderLine = null;
                Screen.FocusOnItem();
            }
        }

        /// <summary>
        /// Adapter used as the item field's callback in OnActivate; it discards the bool result.
        /// </summary>
        private void ItemValidate(string code)
        {
            OnTextItem_Validating(code);
        }
        /// <summary>
        /// Returns false on any failure so the field keeps focus, and returns true for empty input.
        /// A batch barcode must carry item codes; it sets the item, UoM and quantity, and adds
        /// automatically when exactly one loaded line matches those codes. Any other code selects
        /// the item and reloads, either that line in quick refresh mode or the whole list.
        /// </summary>
        public bool OnTextItem_Validating(string code)
        {
            Screen.ClearFilter(true);

            if (string.IsNullOrEmpty(code))
                return true;

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return false;
                    }

                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return false;
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    // SetUoMForNewItem reads AppLogic.SelectedItem, so this assignment must come
                    // first.
                    AppLogic.SelectedItem = item;
                    SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded.OldItemCode);

                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    // toggling the add button may have changed some views
                    if (myPurchaseOrderLines != null)
                    {
                        if (myPurchaseOrderLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
                            OnButtonAdd_Click();
                    }
                }
                else
                {
                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return false;
                    if (item != null)
                    {
                        SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                    }
                    if (AppLogic.Me.SelectedPurchaseOrderLine != null && AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode)
                        OnReload(AppLogic.Me.SelectedPurchaseOrderLine.LineNumber, false);
                    else
                        OnReload(null, false);
                }
                return true;
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
                return false;
            }
        }
        private void ToggleCameraButton()
        {
        }

        /// <summary>
        /// Items with a UoM group switch to the UoM bound to the scanned code. If there is none,
        /// they use the item's purchase UoM entry, or the inventory entry when the purchase entry
        /// is negative. Items without a group drop the group details and show the purchase unit or
        /// inventory UoM name.
        /// </summary>
        private void SetUoMForNewItem(Item item, string scannedCode)
        {
            // if the item isn't inventory uom -> try to set the uom defined in the barcode
            if (item.UoMGroup >= 0)
            {
                UoM uom;
                bool success = BarCodeExistsForItem(item, scannedCode, out uom);

                // if uomgroupdetails is unchanged -> no steps are needed to change behavior
                // if they are null -> we need to slect one, cannot keep the UoM as is, since it has a uom group intervention
                // if its a barcode based text -> it may have changed compared to the previously selcted one, and we need to 
                //     check the barcoding system to get a matching one
                if ((AppLogic.PreviousItemCodeUoM == item.ItemCode) && AppLogic.SelectedUoMGroupDetails != null
                    && AppLogic.SelectedUoMGroupDetails.UoMGroupAbsEntry == item.UoMGroup && uom != null && AppLogic.SelectedUoMGroupDetails.UoMCode == uom.UoMCode)
                {
                    return;
                }

                // This reads AppLogic.SelectedItem rather than the item parameter; the caller sets
                // both to the same item before calling.
                int absEntryNeeded = AppLogic.SelectedItem.PurchaseUoMEntry >= 0 ? AppLogic.SelectedItem.PurchaseUoMEntry : AppLogic.SelectedItem.InventoryUoMEntry;
                if (uom != null)
                    absEntryNeeded = uom.AbsEntry;

                using (var services = new LMSServices())
                {
                    // The group list is queried only when the barcode matched or nothing is
                    // selected yet. The first detail whose UoMAbsEntry equals the target wins; if
                    // none matches, the previous selection stays.
                    if (success || AppLogic.SelectedUoMGroupDetails == null)
                    {
                        var list = services.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx, AppLogic.SelectedItem.UoMGroup);
                        foreach (var details in list)
                            if (details.UoMAbsEntry == absEntryNeeded)
                            {
                                AppLogic.SelectedUoMGroupDetails = details;
                                AppLogic.PreviousItemCodeUoM = item.ItemCode;
                                break;
                            }
                    }
                }
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }
            else
            {
                AppLogic.SelectedUoMGroupDetails = null;
                string whsUoM = !string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit) ? AppLogic.SelectedItem.PurchaseUnit : AppLogic.SelectedItem.InventoryUoMName;
                Screen.SetUoMText(whsUoM);
            }
        } 

        /// <summary>
        /// The bin is cleared first, so empty input or any failed check leaves no bin selected. The
        /// bin text is shown before the warehouse check, and a bin from another warehouse is shown
        /// but not kept.
        /// </summary>
        public void OnTextBinLocation_Validating(string code)
        {
            try
            {
                myBinLocation = null;

                if (string.IsNullOrEmpty(code))
                    return;

                BinLocation b = GetBinLocation(code);
                if (b == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
                    Screen.FocusOnBinLocation();
                    return;
                }
                Screen.SetBinLocation(b.BinLocationCode + (!string.IsNullOrEmpty(b.Description) ? " * " + b.Description : string.Empty));

                if (b.WarehouseCode != AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode }));
                    Screen.FocusOnBinLocation();
                    return;
                }
                myBinLocation = b;
            }
            catch (Exception exc)
            {
                AppLogic.HandleException(exc);
            }
        }

        /// <summary>
        /// Quantity is reset first, so any rejected input leaves 0. With optimized serial handling
        /// on, a serial item's text is a serial number and is posted at once; a bin-activated
        /// warehouse requires a bin first. Otherwise the text is decoded as a barcode, then tried
        /// as an item barcode, and finally parsed as a plain number.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if (string.IsNullOrEmpty(text))
                return;

            SoundSettings.IsBarcodeScanning = true;
            if (AppLogic.Me.SelectedPurchaseOrderLine != null)
            {
                if (AppLogic.Me.SelectedPurchaseOrderLine.Item.ManageSerialNumbers && AppLogic.Configuration.OptimizedSerialHandling)
                {
                    if (SelectedPurchaseOrderLineWarehouse.BinActivated && myBinLocation == null)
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

                    if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedPurchaseOrderLine.ItemCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                            Quantity = 0;
                            return;
                        }

                        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                        // Auto-add runs only when the text differs from the barcode's formatted
                        // quantity. Typing the number itself just sets the quantity.
                        if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                            OnButtonAdd_Click();
                    }
                    else if (AppLogic.Me.BarCodeDecoded != null)
                    {
                        UoM uom;
                        if (BarCodeExistsForItem(AppLogic.Me.SelectedPurchaseOrderLine.Item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
                        {
                            if (uom != null)
                            {
                                var uoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                                AppLogic.SelectedUoMGroupDetails = uoMGroupDetails;
                                Screen.SetUoMText(uom.UoMName);
                                AppLogic.Me.SelectedPurchaseOrderLine.UIUoM = uom.UoMCode;
                            }
                            // A recognised item barcode counts as one unit, posted immediately
                            // only when PostQuantityWhenScanningBarCode is set.
                            Quantity = 1;
                            if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                                OnButtonAdd_Click();
                        }
                        else
                        {
                            text = Util.ReplaceDecimalSeparator(text);
                            if (Util.DecimalParseable(text))
                            {
                                Quantity = Util.DecimalParse(text);
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", new object[] { AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", AppLogic.Me.SelectedPurchaseOrderLine.ItemCode }));
                                Quantity = 0;
                                Screen.FocusOnQuantity();
                            }
                        }
                    }
                }
            }
            else
            {
                // With no selected line, only a parseable number is taken; other text leaves the
                // quantity at 0 without a message.
                text = Util.ReplaceDecimalSeparator(text);
                if (Util.DecimalParseable(text))
                {
                    Quantity = Util.DecimalParse(text);
                }
            }
        }

        /// <summary>
        /// Does nothing when no line is selected or prefill is None. One gives 1, and
        /// RemainingQuantity gives the remaining open quantity minus what was received. For
        /// example, remaining 10 with Received 4 and no UoM group at ItemsPerUnit 2 gives 10 − 8 =
        /// 2. The value is then scaled from the line's UoM to its UI UoM.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (AppLogic.Me.SelectedPurchaseOrderLine == null || AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            var uoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup, AppLogic.Me.SelectedPurchaseOrderLine.UoM);
            var uiUoMGroupDetails = GetUoMGroupDetails(AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup, AppLogic.Me.SelectedPurchaseOrderLine.UIUoM);
           
            decimal newValue = 0;
            if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                newValue = 1;
            }
            else if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                newValue = AppLogic.Me.SelectedPurchaseOrderLine.RemainingOpenQuantity - AppLogic.Me.SelectedPurchaseOrderLine.Received * (AppLogic.Me.SelectedPurchaseOrderLine.Item.UoMGroup >= 0 ? 1 : AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit);
            }

            newValue *= GetConversionRate(uoMGroupDetails, uiUoMGroupDetails);
            // Rounding to QuantityFormat through double. A negative result, when more was received
            // than remains, is clamped to 0.
            double quantity = double.Parse(newValue.ToString(QuantityFormat));
            Quantity = (decimal.Parse(quantity.ToString(QuantityFormat)) < 0) ? 0 : decimal.Parse(quantity.ToString(QuantityFormat));
        }

        /// <summary>
        /// Printing is allowed only for a selected line in a warehouse without bins, with neither
        /// batch nor serial management, and with something already received.
        /// </summary>
        private bool PrintingEnabled()
        {
            if (AppLogic.Me.SelectedPurchaseOrderLine == null)
                return false;
            // wenn BinLocatoinen aktiv sind ist printing nicht erlaubt
            if (SelectedPurchaseOrderLineWarehouse.BinActivated)
                return false;
            // noch nicht prepariert oder batch/serial
            if (AppLogic.Me.SelectedPurchaseOrderLine.ManageBatchNumbers || AppLogic.Me.SelectedPurchaseOrderLine.ManageSerialNumbers ||
                AppLogic.Me.SelectedPurchaseOrderLine.Received <= 0)
                return false;
            return true;
        }

        /// <summary>
        /// Posts the new quantity straight to the chosen bin, without including Received. For an
        /// item without a UoM group, the factor is 1 / ItemsPerUnit and the sent ItemsPerUnit is
        /// its reciprocal. For example, 4 becomes 0.25 and is sent as 4 again; a factor of 0 is
        /// sent as 1.
        /// </summary>
        private void PostNormal(bool update)
        {
            List<MobileTransactionParameters> transactionParameters = new List<MobileTransactionParameters>();

          
            decimal itemsPerUnit = 0.0m;
           
            PurchaseOrderLine selectedPurchaseOrderLine = AppLogic.Me.SelectedPurchaseOrderLine;
            if (selectedPurchaseOrderLine.Item.UoMGroup < 0)
            {
                itemsPerUnit = 1 / selectedPurchaseOrderLine.ItemsPerUnit;
            }
            else
            {
                itemsPerUnit = GetFromInventoryQtyMultiplier(selectedPurchaseOrderLine.ItemCode, selectedPurchaseOrderLine.UoM);
            }
            transactionParameters.Add(new MobileTransactionParameters
            {
                IsSimpleAddMode = !update,
                BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                BaseDocLine = selectedPurchaseOrderLine.LineNumber,
                BaseDocType = BaseDocType,
                BatchNum = null,
                BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
                BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = DocType,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = selectedPurchaseOrderLine.ItemCode,
                ItemsPerUnit = itemsPerUnit == 0.0m ? 1.0m : 1.0m / itemsPerUnit ,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = System.DateTime.Now,
                Quantity = (selectedPurchaseOrderLine.Item.UoMGroup >= 0 ? UoMToInventoryUoM(selectedPurchaseOrderLine.ItemCode, myQuantity, UoM) : (myQuantity * selectedPurchaseOrderLine.ItemsPerUnit)),
                SerialNumbers = null,
                UoMCode = selectedPurchaseOrderLine.UoMCodeIfBaseUnit,
                WarehouseCode = selectedPurchaseOrderLine.WarehouseCode
            });

            using (LMSServices services = new LMSServices())
            {
                string success = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParameters);
                if (string.IsNullOrEmpty(success))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
                    // On failure the entered quantity is kept, so the user can retry.
                    return;
                }

            }
            // if we get to here everything worked -> ready for next input
            myQuantity = 0;
            Quantity = 0;
            OnReload(selectedPurchaseOrderLine.LineNumber, false);
            Screen.FocusOnItem();
        }

        /// <summary>
        /// Posts one serial number as quantity 1 in simple add mode. Received is captured before
        /// the call and compared after reloading the line; if it did not change, the serial number
        /// is reported as already prepared.
        /// </summary>
        private void PostSerial(string serialNumber)
        {
            List<MobileTransactionParameters> transactionParameters = new List<MobileTransactionParameters>();

            decimal itemsPerUnit = 0.0m;
            PurchaseOrderLine selectedPurchaseOrderLine = AppLogic.Me.SelectedPurchaseOrderLine;
            if (selectedPurchaseOrderLine.Item.UoMGroup < 0)
            {
                itemsPerUnit = 1 / selectedPurchaseOrderLine.ItemsPerUnit;
            }
            else
            {
                itemsPerUnit = GetFromInventoryQtyMultiplier(selectedPurchaseOrderLine.ItemCode, selectedPurchaseOrderLine.UoM);
            }
            transactionParameters.Add(new MobileTransactionParameters
            {
                IsSimpleAddMode = true,
                BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
                BaseDocLine = selectedPurchaseOrderLine.LineNumber,
                BaseDocType = BaseDocType,
                BatchNum = null,
                BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
                BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
                CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = DocType,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = selectedPurchaseOrderLine.ItemCode,
                ItemsPerUnit =  itemsPerUnit == 0.0m ? 1.0m : 1.0m / itemsPerUnit,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = System.DateTime.Now,
                Quantity = 1,
                SerialNumbers = new List<string>{serialNumber},
                UoMCode = selectedPurchaseOrderLine.UoMCodeIfBaseUnit,
                WarehouseCode = selectedPurchaseOrderLine.WarehouseCode
            });

            decimal oldReceived = selectedPurchaseOrderLine.Received;
            using (LMSServices services = new LMSServices())
            {
                string success = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParameters);
                if (string.IsNullOrEmpty(success))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
                    return;
                }
            }

            // if we get to here everything worked -> ready for next input
            Quantity = 0;
            OnReload(selectedPurchaseOrderLine.LineNumber, false);

            if (oldReceived == AppLogic.Me.SelectedPurchaseOrderLine.Received)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", new object[] { serialNumber }));
                Screen.FocusOnItem();
            }
            else
                Screen.FocusOnItem();
        }

        /// <summary>
        /// The bin is cleared when there is no line to compare, or when the new line's warehouse
        /// differs from the previous one; this check runs before the selection is replaced. A UIUoM
        /// that differs from the line's UoM takes priority for the group details. The print button,
        /// UoM label and prefilled quantity then follow the new line, and a null line only zeroes
        /// the quantity.
        /// </summary>
        public void OnFocused_Changed(PurchaseOrderLine poLine)
        {
            if (!IsServerConnectionAlive())
                return;
            if (poLine == null || AppLogic.Me.SelectedPurchaseOrderLine == null || AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode != poLine.WarehouseCode)
            {
                myBinLocation = null;
                Screen.ClearBinLocation();
            }
            if (poLine != null)
            {
                string newUoM = poLine.UoM != poLine.UIUoM ? poLine.UIUoM : poLine.UoM;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(poLine.Item.UoMGroup, newUoM);
                AppLogic.Me.SelectedPurchaseOrderLine = poLine;

                AppLogic.SelectedItem = poLine.Item;

                if (!PrintingEnabled())
                {
                    Screen.DisablePrintButton();
                }
                else
                {
                    Screen.EnablePrintButton();
                }

                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? poLine.UoM : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                ToggleCameraButton();
            }
            else
                Quantity = 0;
        }
    }
}
