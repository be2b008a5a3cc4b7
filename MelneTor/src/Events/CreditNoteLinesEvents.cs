/*
 * Lets the user prepare return quantities (credit-note lines) against the lines of the invoice
 * held in AppLogic.SelectedInvoice. OnActivate loads the lines through OnReload, which asks the
 * LMS service for them and refills the screen. The item and quantity fields go through
 * OnTextItem_Validating and OnTextQuantity_Validating, which decode scanned codes, select a line
 * and may call OnButtonAdd_Click. Add and Update either send a prepared transaction or delete
 * prepared ones and then reload, or, for bin, batch or serial cases, set AppLogic override values
 * and open a quantities screen. Selection state lives in AppLogic, and OnButtonDone_Click clears
 * it before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using Enums = BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// Event handler for the credit-note lines screen; the screen calls its public On… methods.
    /// </summary>
    public class CreditNoteLinesEvents : EventsBase
    {
        /// <summary>
        /// Stays true until the first OnActivate finishes, so that OnReload's finally block can
        /// rebuild UoM group details from a line that was already selected when the screen opened.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Lines last returned by GetARInvoiceLines; null before the first load or when the service
        /// returns null, so every reader checks for null.
        /// </summary>
        List<ARInvoiceLine> myInvoiceLines;
        /// <summary>
        /// Entered quantity in the selected UoM; Add, Update and the parameter builder read this
        /// field directly instead of going through the property.
        /// </summary>
        decimal myQuantity = 0;
        /// <summary>
        /// Group details used by the previous fill; OnReload compares them with the current ones to
        /// tell FillInvoiceLines whether the UoM changed.
        /// </summary>
        UoMGroupDetails myLastSelectedUoMGroupDetails = null;

        /// <summary>
        /// Casts base.Screen to the credit-note screen interface; the getter throws
        /// InvalidCastException if the base screen is some other type.
        /// </summary>
        protected new ICreditNoteLinesScreen Screen
        {
            get
            {
                return (ICreditNoteLinesScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Setting this property also shows the value on the screen; writing myQuantity directly
        /// would leave the field out of step.
        /// </summary>
        decimal Quantity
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

        /// <summary>
        /// Uses the code from the selected group details, or else the selected line's UoM, or else
        /// an empty string; ?? only skips null, so an empty group code still wins.
        /// </summary>
        public string UoM
        {
            get
            {
                return SelectedUoMGroupDetailsUoMCode ?? (AppLogic.SelectedInvoiceLine != null ? AppLogic.SelectedInvoiceLine.UoM : string.Empty);
            }
        }

        public ARInvoiceLine SelectedInvoiceLine
        {
            get
            {
                return AppLogic.SelectedInvoiceLine;
            }
        }

        /// <summary>
        /// The flag is cleared last because OnReload, called above it, relies on it still being
        /// true during the first activation.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Header reads as the document number and the customer name joined by " * ".
            Screen.SetInvoiceText(AppLogic.SelectedInvoice.DocNum + " * " + AppLogic.SelectedInvoice.CardName);

            Screen.ClearFilter();

            Quantity = 0;

            OnReload(true);
            
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating);

            myFirstActivation = false;
        }

        /// <summary>
        /// Reloads the invoice lines from the service and refills the screen; isActivation is false
        /// when called after an add, update or delete.
        /// </summary>
        public void OnReload(bool isActivation)
        {
            // Read before the refill so the same row can be focused again at the end.
            int lineNumber = Screen.TryGetDataRepeaterFocusedLineNumber();


            try
            {
                Screen.SetCursorToWait();

                using (LMSServices lmsServices = new LMSServices())
                {
                    myInvoiceLines = lmsServices.Services.GetARInvoiceLines(
                        AppLogic.BLRequestCtx,
                        AppLogic.SelectedInvoice.DocEntry,
                        AppLogic.Me.Employee.BranchId);
                }

                // Seeds the UoM group details only when none are set, from the selected line or
                // else the first line, using that line's group and UoM.
                if (myInvoiceLines != null && myInvoiceLines.Count > 0 && AppLogic.SelectedUoMGroupDetails == null)
                {
                    ARInvoiceLine line = AppLogic.SelectedInvoiceLine ?? myInvoiceLines[0];
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(line.Item.UoMGroup, line.UoM);
                }

                // The second argument is true when the group details differ from those used in the
                // previous fill; the third says whether a barcode has been decoded.
                Screen.FillInvoiceLines(myInvoiceLines, !(myLastSelectedUoMGroupDetails == AppLogic.SelectedUoMGroupDetails), AppLogic.Me.BarCodeDecoded != null);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // The finally block also runs after a service exception, so the UoM label and
                // cursor are reset either way; on the first activation with a preselected line,
                // the details are recomputed from the current UoM and the list is filled again.
                if (myFirstActivation && AppLogic.SelectedInvoiceLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedInvoiceLine.Item.UoMGroup, UoM);
                    Screen.FillInvoiceLines(myInvoiceLines, !(myLastSelectedUoMGroupDetails == AppLogic.SelectedUoMGroupDetails), AppLogic.Me.BarCodeDecoded != null);
                }

                // Saved for the comparison in the next reload.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // The label shows the selected UoM code if it is non-empty, otherwise the line's
                // UoM, otherwise the item's inventory UoM name; with no line at all it is cleared.
                if (AppLogic.SelectedInvoiceLine != null || (myInvoiceLines != null && myInvoiceLines.Count > 0))
                {
                    ARInvoiceLine line = AppLogic.SelectedInvoiceLine ?? myInvoiceLines[0];
                    string itemInventoryUoM = !string.IsNullOrEmpty(line.UoM) ? line.UoM : line.Item.InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? itemInventoryUoM : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                TrySetCursorToDefault();
            }

            // Focus is restored after returning from a screen whose name contains
            // "SelectionScreen", on any reload that is not an activation, or when
            // KeepFocusOnPreparedLine is configured.
            if (
                (!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen")) ||
                !isActivation ||
                AppLogic.Configuration.KeepFocusOnPreparedLine)
            {
                Screen.TrySetDataRepeaterFocusedLineNumber(lineNumber);
            }
        }

        /// <summary>
        /// Adds the entered quantity to what is already prepared for return on the selected line.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.SelectedInvoiceLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Totals the prepared quantity and the entered one in inventory units, multiplying the
            // converted entry by ItemsPerUnit when the item has no UoM group (UoMGroup < 0); e.g.
            // prepared 2, ItemsPerUnit 6 and a conversion result of 1 give 2*6 + 1*6 = 18.
            decimal invoiceLineQuantity =
                AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit +
                UoMToInventoryUoM(
                AppLogic.SelectedInvoiceLine.ItemCode,
                myQuantity,
                AppLogic.SelectedInvoiceLine.UIUoM) * (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ? AppLogic.SelectedInvoiceLine.ItemsPerUnit : 1);

            // Rounds to the digit count of Util.NFI so that tiny conversion remainders do not trip
            // the open-quantity check.
            invoiceLineQuantity = Math.Round(invoiceLineQuantity, Util.NFI.NumberDecimalDigits);

            // The limit is RemainingOpenQuantity * ItemsPerUnit; the message states the remainder
            // in the line's Unit, or in the item's inventory UoM name when Unit is empty.
            if (invoiceLineQuantity > AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit)
            {
                AppLogic.ShowWarningMessage(
                    AppLogic.TranslateText(
                        "QuantityExceedsOpenQuantity",
                        AppLogic.SelectedInvoiceLine.RemainingOpenQuantity + " " + (string.IsNullOrEmpty(AppLogic.SelectedInvoiceLine.Unit) ? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName : AppLogic.SelectedInvoiceLine.Unit)));

                return;
            }

            // A negative entry is accepted here as long as it does not push the total below zero.
            if (invoiceLineQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);

            // Serial-managed lines without a UoM group keep the raw count; otherwise the entry is
            // converted when group details are selected, or else multiplied by ItemsPerUnit.
            decimal quantity = AppLogic.SelectedInvoiceLine.ManageSerialNumbers && AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ?
                myQuantity :
                AppLogic.SelectedUoMGroupDetails != null ?
                    UoMToInventoryUoM(AppLogic.SelectedInvoiceLine.Item.ItemCode, myQuantity, AppLogic.SelectedInvoiceLine.UIUoM) :
                    myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

            // Bin-activated warehouses and batch or serial items need a quantities screen; with no
            // entry (0) the override is the whole remaining open quantity, e.g. remaining 4 with
            // ItemsPerUnit 6 gives 24.
            if (warehouse.BinActivated || AppLogic.SelectedInvoiceLine.Item.ManageBatchNumbers || AppLogic.SelectedInvoiceLine.Item.ManageSerialNumbers)
            {
                AppLogic.OverrideQuantity = myQuantity != 0 ?
                    AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit +
                        quantity *
                        (AppLogic.SelectedInvoiceLine.Item.ManageSerialNumbers && AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ? AppLogic.SelectedInvoiceLine.ItemsPerUnit : 1) :
                    AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // A zero entry has nothing to post; returning here still runs the finally
                    // block but skips the reload.
                    if (myQuantity == 0)
                    {
                        return;
                    }

                    Screen.SetCursorToWait();

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // When the new total is exactly zero, e.g. prepared 1 with ItemsPerUnit 6
                        // and an entry of -6, the prepared credit-note transactions for this line
                        // are deleted instead of posted.
                        if (AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit + quantity == 0)
                        {
                            bool result = lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry, AppLogic.SelectedInvoiceLine.LineNumber, Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice), Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.CreditNote));

                            if (!result)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedCreditNotesForARInvoiceLines"));
                                return;
                            }
                        }
                        else
                        {
                            // update is false, so the posted quantity includes what is already
                            // prepared.
                            string newTransaction = lmsServices.Services.PrepareMobileTransactionLines(
                                AppLogic.BLRequestCtx, GetTransactionParameters(AppLogic.SelectedInvoiceLine.Item, false));

                            if (string.IsNullOrEmpty(newTransaction))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfCreditNoteFailed"));
                                return;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors return before the reload, leaving the list as it was; the finally
                    // block still resets the cursor.
                    AppLogic.HandleException(ex);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }

                // The filter is cleared so the reloaded list shows every line.
                Screen.ClearFilter();
                OnReload(false);
            }
        }

        /// <summary>
        /// Replaces the prepared quantity of the selected line with the entered one, instead of
        /// adding to it.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (AppLogic.SelectedInvoiceLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Same open-quantity check as Add, but without the already prepared amount.
            decimal invoiceLineQuantity = UoMToInventoryUoM(
                AppLogic.SelectedInvoiceLine.ItemCode,
                myQuantity,
                AppLogic.SelectedInvoiceLine.UIUoM) * (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ? AppLogic.SelectedInvoiceLine.ItemsPerUnit : 1);

            invoiceLineQuantity = Math.Round(invoiceLineQuantity, Util.NFI.NumberDecimalDigits);

            if (invoiceLineQuantity > AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit)
            {
                AppLogic.ShowWarningMessage(
                    AppLogic.TranslateText(
                        "QuantityExceedsOpenQuantity",
                        AppLogic.SelectedInvoiceLine.RemainingOpenQuantity + " " + (string.IsNullOrEmpty(AppLogic.SelectedInvoiceLine.Unit) ? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName : AppLogic.SelectedInvoiceLine.Unit)));

                return;
            }

            // Unlike Add, a negative entry is refused outright here; this check comes after the
            // open-quantity check.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                return;
            }

            // Zero clears the line: its prepared transactions are deleted, with None as the target
            // document type rather than CreditNote, and the list is reloaded inside the using
            // block without a wait cursor.
            if (myQuantity == 0)
            {
                try
                {
                    using (LMSServices lmsServices = new LMSServices())
                    {
                        bool result = lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedInvoice.DocEntry, AppLogic.SelectedInvoiceLine.LineNumber, Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice), Enums.VVDocumentType.ToInt(Enums.VVDocumentType.VVDocumentTypeEnum.None));

                        if (!result)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedCreditNotesForARInvoiceLines"));
                            return;
                        }

                        OnReload(false);
                    }
                }
                catch (Exception ex)
                {
                    AppLogic.HandleException(ex);
                    return;
                }
                
                return;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);

            // The override is the entered quantity alone; for serial items without a UoM group it
            // is multiplied by ItemsPerUnit, e.g. 3 entered with ItemsPerUnit 6 gives 18.
            if (warehouse.BinActivated || AppLogic.SelectedInvoiceLine.Item.ManageBatchNumbers || AppLogic.SelectedInvoiceLine.Item.ManageSerialNumbers)
            {
                decimal quantity = AppLogic.SelectedInvoiceLine.ManageSerialNumbers && AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ?
                    myQuantity :
                    AppLogic.SelectedUoMGroupDetails != null ?
                        UoMToInventoryUoM(AppLogic.SelectedInvoiceLine.Item.ItemCode, myQuantity, AppLogic.SelectedInvoiceLine.UIUoM) :
                        myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

                AppLogic.OverrideQuantity =
                    quantity *
                    (AppLogic.SelectedInvoiceLine.Item.ManageSerialNumbers && AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0 ? AppLogic.SelectedInvoiceLine.ItemsPerUnit :1);
                    

                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    Screen.SetCursorToWait();

                    using (LMSServices lmsServices = new LMSServices())
                    {
                        // update is true, so only the entered quantity is sent, without the
                        // prepared amount.
                        string newTransaction = lmsServices.Services.PrepareMobileTransactionLines(
                            AppLogic.BLRequestCtx, GetTransactionParameters(AppLogic.SelectedInvoiceLine.Item, true));

                        if (string.IsNullOrEmpty(newTransaction))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfCreditNoteFailed"));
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
                    TrySetCursorToDefault();
                }

                Screen.ClearFilter();
                OnReload(false);
            }
        }

        /// <summary>
        /// Builds a single-element list describing one credit-note line based on the selected
        /// invoice line; int.MinValue and null fill the bin, document and batch or serial fields,
        /// which the direct path does not use. The item argument only decides the UoM handling.
        /// Quantity is the entry, converted with UoM when the item has a group or else multiplied
        /// by ItemsPerUnit, plus the prepared quantity when update is false; e.g. no group,
        /// ItemsPerUnit 6, entry 2 and prepared 1 give 12 + 6 = 18 for an add and 12 for an update.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(Item item, bool update)
        {
            List<MobileTransactionParameters> list = new List<MobileTransactionParameters>();

            list.Add(new MobileTransactionParameters()
            {
                BaseDocCardCode = AppLogic.SelectedInvoice.CardCode,
                BaseDocEntry = AppLogic.SelectedInvoice.DocEntry,
                BaseDocLine = AppLogic.SelectedInvoiceLine.LineNumber,
                BaseDocType = Enums.VVDocumentType.VVDocumentTypeEnum.ARInvoice,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CardCode = AppLogic.SelectedInvoice.CardCode,
                CloseSourceLine = false,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = Enums.VVDocumentType.VVDocumentTypeEnum.CreditNote,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = string.Empty,
                ItemCode = AppLogic.SelectedInvoiceLine.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity =
                    (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, myQuantity, UoM) : myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit) +
                    (update ? 0 :
                    (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity, AppLogic.SelectedInvoiceLine.UoM) : AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit)),
                SerialNumbers = null,
                UoMCode = UoM,
                WarehouseCode = AppLogic.SelectedInvoiceLine.WarehouseCode
            });

            return list;
        }

        /// <summary>
        /// Sets OverrideUoMCode to UoM for items with a UoM group, or else to the line's Unit, then
        /// opens the batch, serial or normal quantities screen based on the line's flags; the
        /// argument tells that screen whether a quantity was entered.
        /// </summary>
        private void OpenBinLocationSelector()
        {
            try
            {
                AppLogic.OverrideUoMCode = AppLogic.SelectedInvoiceLine.Item.UoMGroup >= 0 ? UoM : AppLogic.SelectedInvoiceLine.Unit;

                if (AppLogic.SelectedInvoiceLine.ManageBatchNumbers)
                {
                    AppLogic.NewCreditNoteQuantitiesBatchScreen(myQuantity != 0);
                }
                else if (AppLogic.SelectedInvoiceLine.ManageSerialNumbers)
                {
                    AppLogic.NewCreditNoteQuantitiesSerialScreen(myQuantity != 0);
                }
                else
                {
                    AppLogic.NewCreditNoteQuantitiesNormalScreen(myQuantity != 0);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Clears the shared selection and barcode state before closing, so the next opening of
        /// this screen or any other starts without a leftover line, UoM or barcode.
        /// </summary>
        public void OnButtonDone_Click()
        {
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.SelectedInvoiceLine = null;
            AppLogic.Me.BarCodeDecoded = null;

            Screen.CloseScreen();
        }

        /// <summary>
        /// UoM selection needs a selected line, because the choice is limited to that line's item.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if (AppLogic.SelectedInvoiceLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            OpenUoMSelectionForItem(AppLogic.SelectedInvoiceLine.ItemCode);
        }

        /// <summary>
        /// Opens label printing only when PrintingEnabled allows it, and sets the print button to
        /// match; the label quantity is the prepared quantity times ItemsPerUnit in the line's UoM.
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

            GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);

            AppLogic.NewPrintLabelsNormalScreen(AppLogic.SelectedInvoiceLine.ItemCode,
                AppLogic.SelectedInvoiceLine.ItemName,
                AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit,
                AppLogic.SelectedInvoiceLine.UoM
                );
        }

        /// <summary>
        /// Selects or filters the screen to the item when any loaded line has its code; otherwise
        /// it reports the code and refocuses the item field. The item text is set in both cases.
        /// </summary>
        void SelectFromList(Item item, string code, bool decoded)
        {
            if (myInvoiceLines != null && myInvoiceLines.Any(line => line.ItemCode == item.ItemCode))
            {
                Screen.SelectOrFilterByItemCode(item.ItemCode, myInvoiceLines);

                // For codes that are not batch barcodes, a barcode tied to a UoM switches the
                // group details and the line's UIUoM, and the line is selected again so the screen
                // shows the new UoM.
                if (!decoded)
                {
                    UoM foundUoM;
                    BarCodeExistsForItem(item, code, out foundUoM);

                    if (foundUoM != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(foundUoM.AbsEntry);
                        AppLogic.SelectedInvoiceLine.UIUoM = foundUoM.UoMCode;

                        Screen.SelectOrFilterByItemCode(item.ItemCode, myInvoiceLines);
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
        /// Handles a typed or scanned item code; the filter is cleared first, so an empty entry
        /// simply shows all lines.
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

                // Batch barcodes carry item codes and a quantity; the quantity is taken over and
                // added at once only when exactly one loaded line's item code is among the decoded
                // codes.
                if (AppLogic.Me.BarCodeDecoded.Type == Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    Item item;

                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        return;
                    }

                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    if (myInvoiceLines != null && myInvoiceLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else
                {
                    Item item;

                    if (!GetItem(out item, Screen.FocusOnItem))
                    {
                        return;
                    }

                    // Any other code only selects the item, passing false so SelectFromList checks
                    // for a UoM-specific barcode.
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Quantity is reset to 0 first, so any early return leaves the field at zero.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            Quantity = 0;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (AppLogic.SelectedInvoiceLine != null)
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

                UoM foundUoM;

                // A batch barcode must name the selected line's item; its quantity is taken over,
                // and Add runs only when the entered text is not just that quantity written in
                // QuantityFormat, so a plain typed number does not post.
                if (AppLogic.Me.BarCodeDecoded.Type == Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedInvoiceLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }

                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else if (AppLogic.Me.BarCodeDecoded != null)
                {
                    // A barcode of the selected item sets the quantity to 1 and, if it belongs to
                    // a specific UoM, switches the UoM label and group details;
                    // PostQuantityWhenScanningBarCode then posts at once.
                    if (BarCodeExistsForItem(AppLogic.SelectedInvoiceLine.Item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out foundUoM))
                    {
                        if (foundUoM != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(foundUoM.AbsEntry);
                            Screen.SetUoMText(foundUoM.UoMName);
                            AppLogic.SelectedInvoiceLine.UIUoM = foundUoM.UoMCode;
                        }

                        Quantity = 1;

                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                    else
                    {
                        // Text that is not a barcode of the item is read as a number after the
                        // decimal separator is normalised; if it does not parse, an error is shown
                        // and the quantity field regains focus.
                        text = Util.ReplaceDecimalSeparator(text);

                        if (Util.DecimalParseable(text))
                        {
                            Quantity = Util.DecimalParse(text);
                        }
                        else
                        {
                            AppLogic.ShowErrorMessage(
                                AppLogic.TranslateText("BarCodeNotExistForItem",
                                    AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", AppLogic.SelectedInvoiceLine.ItemCode));

                            Quantity = 0;

                            Screen.FocusOnQuantity();

                            return;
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
        /// Printing needs a selected line in a warehouse without bins, an item without batch or
        /// serial management, and a prepared return quantity above zero.
        /// </summary>
        private bool PrintingEnabled()
        {
            if (AppLogic.SelectedInvoiceLine == null)
            {
                return false;
            }

            Warehouse warehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);

            if (warehouse.BinActivated || AppLogic.SelectedInvoiceLine.Item.ManageBatchNumbers || AppLogic.SelectedInvoiceLine.Item.ManageSerialNumbers || AppLogic.SelectedInvoiceLine.PreparedForReturnQuantity <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes a newly focused row the current line; a null row only resets the quantity and
        /// keeps the previous selection.
        /// </summary>
        public void OnFocused_Changed(ARInvoiceLine invoiceLine)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            if (invoiceLine != null)
            {
                // In both branches this is the line's UIUoM, since the two codes are equal
                // whenever UoM is chosen.
                string uoMCode = invoiceLine.UoM != invoiceLine.UIUoM ? invoiceLine.UIUoM : invoiceLine.UoM;

                // Group details are set before the line so that UoM reflects the new row when the
                // label is written; an empty UoM falls back to the line's Unit.
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(invoiceLine.Item.UoMGroup, uoMCode);
                AppLogic.SelectedInvoiceLine = invoiceLine;

                if (!PrintingEnabled())
                {
                    Screen.DisablePrintButton();
                }
                else
                {
                    Screen.EnablePrintButton();
                }

                Screen.SetUoMText(String.IsNullOrEmpty(UoM) ? invoiceLine.Unit : UoM);
            }
            else
            {
                Quantity = 0;
            }
        }
    }
}
