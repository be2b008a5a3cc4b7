/*
 * Drives the sales-return lines screen: it loads the lines of the selected delivery or return
 * request from LMSServices and keeps the focused line and its UoM group details in shared AppLogic
 * state. It also turns typed quantities or scanned barcodes into prepared return transactions.
 * OnActivate resets the screen and calls OnReload, which fetches the lines, chooses UoM group
 * details if none are set, fills the repeater and restores focus. Add and Update check the entered
 * quantity against the line's remaining open quantity scaled by ItemsUnitMsr. Lines in
 * bin-activated warehouses or with batch or serial management go to a quantities screen with
 * AppLogic.OverrideQuantity preset; others are prepared or deleted through the service and then
 * reloaded, and OnButtonDone_Click clears the shared selection before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class SalesReturnLinesEvents : EventsBase
    {
        /// <summary>
        /// Lines from the last successful fetch in OnReload; null before the first load, and left
        /// unchanged if a later fetch throws.
        /// </summary>
        private List<DeliveryLine> myDeliveryLines = null;
        /// <summary>
        /// Backing field for Quantity, in the unit shown on screen; Add and Update read it directly
        /// and convert it with UoMToInventoryUoM using the line's UIUoM.
        /// </summary>
        private decimal myQuantity = 0;
        /// <summary>
        /// True until the end of the first OnActivate; OnReload uses it to fill the lines a second
        /// time once group details for the selected line are known.
        /// </summary>
        private bool myFirstActivation = true;
        /// <summary>
        /// Group details used by the previous fill; comparing them with
        /// AppLogic.SelectedUoMGroupDetails tells FillDeliveryLines whether the UoM changed since
        /// then.
        /// </summary>
        private UoMGroupDetails myLastSelectedUoMGroupDetails = null;

        public SalesReturnLinesEvents(SalesReturnType salesReturnType)
        {
            SalesReturnType = salesReturnType;
        }

        public static string ScreenId(SalesReturnType salesReturnType)
        {
            // Only ByRequest gets its own screen; every other value, including undefined enum
            // values, maps to the delivery-based screen.
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    return "SalesReturnLineByRequestScreen";
                case SalesReturnType.BasedOnDelivery:
                default:
                    return "SalesReturnLineScreen";
            }
        }

        protected ISalesReturnLinesScreen Screen
        {
            // Casts the base screen, so a screen that does not implement ISalesReturnLinesScreen
            // throws InvalidCastException on first use.
            get { return (ISalesReturnLinesScreen)base.Screen; }
            set { base.Screen = value; }
        }

        private decimal Quantity
        {
            get
            {
                return myQuantity;
            }
            // Setting the property also pushes the value to the screen; writing myQuantity
            // directly would leave the quantity field showing the old value.
            set
            {
                myQuantity = value;
                Screen.SetQuantity(myQuantity);
            }
        }

        public string UoM
        {
            // Resolution order: the selected group details' UoM code whenever it is non-null (an
            // empty code is returned as is), then the selected line's UoM, and an empty string
            // when no line is selected.
            get
            {
                if (SelectedUoMGroupDetailsUoMCode != null)
                    return SelectedUoMGroupDetailsUoMCode;
                if (AppLogic.SelectedDeliveryLine == null)
                    return String.Empty;
                return AppLogic.SelectedDeliveryLine.UoM;
            }
        }

        public DeliveryLine SelectedDeliveryLine
        {
            get { return AppLogic.SelectedDeliveryLine; }
        }

        public SalesReturnType SalesReturnType
        {
            get;
            private set;
        }

        public override void OnActivate()
        {
            // Order matters: Quantity is cleared before OnReload, and myFirstActivation is reset
            // only after OnReload so the reload during this activation still sees true.
            // AppLogic.Me.SelectedDelivery must be set, since its DocNum and CardName are read
            // directly.
            base.OnActivate();
            if (AppLogic.Configuration.FolioNumberingEnabled)
                Screen.EnablePOI();
            Screen.SetDeliveryText(AppLogic.Me.SelectedDelivery.DocNum + " * " + AppLogic.Me.SelectedDelivery.CardName);
            Screen.ClearFilter();
            Quantity = 0;
            OnReload(true);
            // Wires the item field's clear, focus and text callbacks, with OnTextItem_Validating
            // as the handler for entered item codes or barcodes.
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating);
            myFirstActivation = false;
        }

        public void OnReload(bool isActivation)
        {
            // Captured before the refill so the same repeater row can be focused again at the end.
            int linenumber = Screen.TryGetDataRepeaterFocusedLineNumber();
            try
            {
                try
                {
                    Screen.SetCursorToWait();
                    using (LMSServices service = new LMSServices())
                    {
                        // Both branches fetch lines for the single DocEntry of the selected
                        // delivery; only the service method differs with the return type.
                        switch (SalesReturnType)
                        {
                            case SalesReturnType.ByRequest:
                                myDeliveryLines = service.Services.GetSalesReturnRequestLines(AppLogic.BLRequestCtx, new List<int>() { AppLogic.Me.SelectedDelivery.DocEntry });
                                break;
                            case SalesReturnType.BasedOnDelivery:
                            default:
                                myDeliveryLines = service.Services.GetDeliveryLines(AppLogic.BLRequestCtx, new List<int>() { AppLogic.Me.SelectedDelivery.DocEntry });
                                break;
                        }
                    }
                    // Group details are only chosen when none are selected yet, taking the
                    // selected line or, failing that, the first loaded line.
                    if (myDeliveryLines != null && myDeliveryLines.Count > 0
                        && AppLogic.SelectedUoMGroupDetails == null)
                    {
                        DeliveryLine deliveryLine = AppLogic.SelectedDeliveryLine ?? myDeliveryLines[0];
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(deliveryLine.Item.UoMGroup, deliveryLine.UoM);
                    }
                    // The second argument is true when the group details differ from the previous
                    // fill; the third is true while a decoded barcode is held.
                    Screen.FillDeliveryLines(myDeliveryLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails,
                        AppLogic.Me.BarCodeDecoded != null);
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                }
            }
            finally
            {
                // select the first AppLogic.FocusedDeliveryLine, cos we need to select the UoMGroupDetails,
                // so the FillDeliveryLines will fill the unitmsr and remainingopenquantities for the expanded lines
                if (myFirstActivation && AppLogic.SelectedDeliveryLine != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedDeliveryLine.Item.UoMGroup, UoM);
                    Screen.FillDeliveryLines(myDeliveryLines, myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails,
                        AppLogic.Me.BarCodeDecoded != null);
                }
                // Recorded after any refill so the next reload compares against what the grid was
                // last filled with.
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // Runs in the finally block, so the UoM text is updated even after a failed fetch.
                // Example: no group code selected, line UoM empty and item inventory UoM name "EA"
                // gives "EA".
                if (AppLogic.SelectedDeliveryLine != null || (myDeliveryLines != null && myDeliveryLines.Count > 0))
                {
                    // The first line is only reached when no line is selected, and the condition
                    // above guarantees the list is non-empty.
                    DeliveryLine deliveryLine = AppLogic.SelectedDeliveryLine ?? myDeliveryLines[0];
                    string possibleUoM = !String.IsNullOrEmpty(deliveryLine.UoM) ? deliveryLine.UoM : deliveryLine.Item.InventoryUoMName;
                    Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode)
                        ? possibleUoM
                        : SelectedUoMGroupDetailsUoMCode);
                }
                else
                {
                    Screen.SetUoMText(null);
                }

                TrySetCursorToDefault();
            }
            // Focus is restored when the last closed screen's name contains "SelectionScreen", on
            // any reload that is not an activation, or when KeepFocusOnPreparedLine is configured;
            // otherwise the repeater keeps whatever focus the fill gave it.
            if ((!String.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName)
                    && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))
                || (!isActivation || AppLogic.Configuration.KeepFocusOnPreparedLine))
                Screen.TrySetDataRepeaterFocusedLineNumber(linenumber);
        }

        /// <summary>
        /// Adds the entered quantity on top of what is already prepared for the selected line.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Total in inventory terms: prepared quantity times ItemsUnitMsr plus the converted
            // entry, the entry scaled again by ItemsUnitMsr only when the item has no UoM group.
            // Example: prepared 2, ItemsUnitMsr 6, no group, entry converting to 1 gives 12 + 6 =
            // 18, which passes against remaining 3 (18) but fails against remaining 2 (12).
            decimal tmpQuantity = ((AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity) * (AppLogic.SelectedDeliveryLine.ItemsUnitMsr))
                + UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity, AppLogic.SelectedDeliveryLine.UIUoM)
                * (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ? AppLogic.SelectedDeliveryLine.ItemsUnitMsr : 1);
            // Rounded to the configured number of decimal digits before the limit check, so
            // conversion remainders beyond that precision do not count.
            tmpQuantity = Math.Round(tmpQuantity, Util.NFI.NumberDecimalDigits);

            if (tmpQuantity > (AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr))
            {
                // The message shows the remaining open quantity with the line's Unit, or the
                // item's inventory UoM name when Unit is empty.
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity",
                        AppLogic.SelectedDeliveryLine.RemainingOpenQuantity + " "
                        + (String.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.Unit) ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName : AppLogic.SelectedDeliveryLine.Unit)));
                return;
            }
            else
            {
                // A negative total can only come from a negative entry larger than what is already
                // prepared.
                if (tmpQuantity < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                    return;
                }
            }
            Warehouse warehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);

            // Entry in inventory terms: for serial-managed lines without a UoM group the raw entry
            // is kept, because it is scaled by ItemsUnitMsr below; otherwise it is converted with
            // UoMToInventoryUoM when group details are selected, else multiplied by ItemsUnitMsr.
            decimal tmpOpenQuantity = AppLogic.SelectedDeliveryLine.ManageSerialNumbers && AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ?
                myQuantity :
                (AppLogic.SelectedUoMGroupDetails != null
                    ? UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.Item.ItemCode, myQuantity, AppLogic.SelectedDeliveryLine.UIUoM)
                    : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr);

            if (warehouse.BinActivated || AppLogic.SelectedDeliveryLine.Item.ManageBatchNumbers || AppLogic.SelectedDeliveryLine.Item.ManageSerialNumbers)
            {
                // With a non-zero entry the selector opens with prepared plus new quantity; with
                // zero it opens with the whole remaining open quantity, e.g. remaining 3 at
                // ItemsUnitMsr 6 gives 18.
                AppLogic.OverrideQuantity = (myQuantity != 0)
                    ? (AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr)
                    + tmpOpenQuantity * (AppLogic.SelectedDeliveryLine.Item.ManageSerialNumbers && AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ? AppLogic.SelectedDeliveryLine.ItemsUnitMsr : 1)
                    : (AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr);
                OpenBinLocationSelector();
            }
            else
            {
                try
                {
                    // check zeroQuantity going to prepare the selection screen, so the user has the possibility to prepare the zeroQuantity with bin selection
                    if (myQuantity == 0)
                        return;
                    // Returns inside this try still run the finally block, so the cursor is reset
                    // even when the click ends early.
                    Screen.SetCursorToWait();
                    using (LMSServices service = new LMSServices())
                    {
                        // A total of zero clears the line's preparation. Example: prepared 2 at
                        // ItemsUnitMsr 1 and an entry of -2 that converts unchanged gives 2 + (-2)
                        // = 0, so the prepared transactions are deleted instead of posted.
                        if (((AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr)
                            + tmpOpenQuantity) == 0)
                        {
                            // Deletes with the delivery or return request as the base document
                            // type and SalesReturn as the target type.
                            bool success = service.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry, AppLogic.SelectedDeliveryLine.LineNumber,
                                VVDocumentType.ToInt(this.SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                                VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesReturn));
                            if (!success)
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedSalesReturnsForDeliveryLines"));
                                return;
                            }
                        }
                        else
                        {
                            // update is false, so the transaction quantity includes the already
                            // prepared amount as well as the new entry.
                            List<MobileTransactionParameters> mtp = GetTransactionParameters(AppLogic.SelectedDeliveryLine.Item, false);
                            string msg = service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mtp);
                            // Cached attachments for each prepared line are dropped whether or not
                            // the service reported success.
                            foreach (MobileTransactionParameters m in mtp)
                                ImageCache.Remove(m.ItemCode, m.WarehouseCode, m.BinCode, m.UoMCode);
                            // The service's message is the success signal: null or empty means the
                            // preparation failed.
                            if (String.IsNullOrEmpty(msg))
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfSalesReturnsFailed"));
                                return;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception ends the click without clearing the filter or reloading.
                    AppLogic.HandleException(e);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }
                Screen.ClearFilter();
                // A non-activation reload, so the previously focused row gets focus back.
                OnReload(false);
            }
        }

        /// <summary>
        /// Replaces the line's prepared quantity with the entered one instead of adding to it.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }

            // Unlike Add, only the entered quantity is checked against the open quantity; the
            // already prepared amount is not added.
            decimal tmpQuantity = UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity, AppLogic.SelectedDeliveryLine.UIUoM) * (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ? AppLogic.SelectedDeliveryLine.ItemsUnitMsr : 1);
            tmpQuantity = Math.Round(tmpQuantity, Util.NFI.NumberDecimalDigits);
            if (tmpQuantity > (AppLogic.SelectedDeliveryLine.RemainingOpenQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr))
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity",
                        AppLogic.SelectedDeliveryLine.RemainingOpenQuantity + " "
                        + (String.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.Unit) ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName : AppLogic.SelectedDeliveryLine.Unit)));
                return;
            }
            else
            {
                // The sign check uses the raw entry, not the converted and rounded value.
                if (myQuantity < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                    return;
                }
            }
            decimal convertedQuantity;
            // A zero entry deletes every prepared transaction for this line, passing None as the
            // target type where Add passes SalesReturn.
            if (myQuantity == 0)
            {
                try
                {
                    using (LMSServices service = new LMSServices())
                    {
                        bool success = service.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry, AppLogic.SelectedDeliveryLine.LineNumber,
                            VVDocumentType.ToInt(this.SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery),
                            VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.None));
                        if (!success)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedSalesReturnsForDeliveryLines"));
                            return;
                        }
                        OnReload(false);
                        return;
                    }
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                    return;
                }
            }
            else
            {
                Warehouse warehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);

                // Same routing as Add, but the override quantity is the converted entry alone,
                // because an update replaces what is prepared.
                if (warehouse.BinActivated || AppLogic.SelectedDeliveryLine.Item.ManageBatchNumbers || AppLogic.SelectedDeliveryLine.Item.ManageSerialNumbers)
                {
                    convertedQuantity = AppLogic.SelectedDeliveryLine.ManageSerialNumbers && AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ?
                        myQuantity :
                        (
                            AppLogic.SelectedUoMGroupDetails != null
                            ? UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.Item.ItemCode, myQuantity, AppLogic.SelectedDeliveryLine.UIUoM)
                            : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr
                        );
                    // Serial-managed items without a UoM group are scaled by ItemsUnitMsr here,
                    // e.g. entry 2 at ItemsUnitMsr 6 presets 12.
                    AppLogic.OverrideQuantity = convertedQuantity * (AppLogic.SelectedDeliveryLine.Item.ManageSerialNumbers && AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0 ? AppLogic.SelectedDeliveryLine.ItemsUnitMsr : 1);
                    OpenBinLocationSelector();
                    return;
                }

                try
                {
                    Screen.SetCursorToWait();
                    using (LMSServices service = new LMSServices())
                    {
                        // update is true, so the prepared amount is left out and the entry becomes
                        // the new quantity.
                        List<MobileTransactionParameters> mtp = GetTransactionParameters(AppLogic.SelectedDeliveryLine.Item, true);
                        string msg = service.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mtp);
                        foreach (MobileTransactionParameters m in mtp)
                            ImageCache.Remove(m.ItemCode, m.WarehouseCode, m.BinCode, m.UoMCode);
                        if (String.IsNullOrEmpty(msg))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfSalesReturnsFailed"));
                            return;
                        }
                    }
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                    return;
                }
                finally
                {
                    TrySetCursorToDefault();
                }
            }
            Screen.ClearFilter();
            OnReload(false);
        }

        public void OnButtonPOI_Click()
        {
            // GetTransactionParametersForHead reads the selected line, so the folio screen needs a
            // selected line.
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            AppLogic.NewFolioNumberingScreen(GetTransactionParametersForHead());
        }

        private MobileTransactionParameters GetTransactionParametersForHead()
        {
            // Only base-document, card, employee, posting time, originator and folio fields carry
            // values; the numeric document and bin fields get int.MinValue and the batch and bin
            // codes null.
            return new MobileTransactionParameters()
            {
                BaseDocCardCode = AppLogic.Me.SelectedDelivery.CardCode,
                BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                BaseDocType = SalesReturnType == SalesReturnType.ByRequest ? VVDocumentType.VVDocumentTypeEnum.SalesReturnRequest : VVDocumentType.VVDocumentTypeEnum.Delivery,
                BatchNum = null,
                BinCode = null,
                BinInternalNumber = int.MinValue,
                CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.SalesReturn,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = String.Empty,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                POI = AppLogic.Me.SelectedDelivery.SalesReturnPOI,
                FolioNumberFrom = AppLogic.Me.SelectedDelivery.SalesReturnFolioNumberFrom,
                FolioNumberTo = AppLogic.Me.SelectedDelivery.SalesReturnFolioNumberTo
            };
        }

        /// <summary>
        /// Builds a one-element list for PrepareMobileTransactionLines from the head parameters
        /// plus the selected line's item, quantity, UoM, warehouse and cached attachments.
        /// </summary>
        private List<MobileTransactionParameters> GetTransactionParameters(Item item, bool update)
        {
            List<MobileTransactionParameters> mtps = new List<MobileTransactionParameters>();
            MobileTransactionParameters mtp = GetTransactionParametersForHead();
            mtp.CloseSourceLine = false;
            mtp.ItemCode = AppLogic.SelectedDeliveryLine.ItemCode;
            // With a UoM group, the entry is converted from the current UoM and the prepared
            // amount from the line's UoM; without one, both are multiplied by ItemsUnitMsr.
            // Example: no group, ItemsUnitMsr 6, entry 1, prepared 2 gives 6 + 12 = 18, or 6 when
            // update is true.
            mtp.Quantity =
                (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity, UoM) : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr)
                + (update ? 0 :
                    (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity, AppLogic.SelectedDeliveryLine.UoM) : AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr));
            mtp.SerialNumbers = null;
            mtp.UoMCode = UoM;
            mtp.WarehouseCode = AppLogic.SelectedDeliveryLine.WarehouseCode;
            // Attachments are looked up by item, the line's TransactionLineCode, warehouse and
            // UoM; the callers remove the matching cache entries after the service call.
            mtp.AttachmentFileContents = ImageCache.Get(mtp.ItemCode, AppLogic.SelectedDeliveryLine.TransactionLineCode, null, mtp.WarehouseCode, null, mtp.UoMCode, true);
            mtps.Add(mtp);
            return mtps;
        }

        private void OpenBinLocationSelector()
        {
            try
            {
                // Grouped items pass the resolved UoM to the next screen; items without a group
                // pass the line's Unit.
                AppLogic.OverrideUoMCode = AppLogic.SelectedDeliveryLine.Item.UoMGroup >= 0 ? UoM : AppLogic.SelectedDeliveryLine.Unit;
                // Batch management is checked before serial management, and any other line opens
                // the bin locations screen; the flag tells the screen whether a non-zero quantity
                // was entered. Exceptions are handled here, so the calling click carries on.
                if (AppLogic.SelectedDeliveryLine.ManageBatchNumbers)
                    AppLogic.NewSalesReturnQuantitiesBatchScreen(SalesReturnType, myQuantity != 0);
                else if (AppLogic.SelectedDeliveryLine.ManageSerialNumbers)
                    AppLogic.NewSalesReturnQuantitiesSerialScreen(SalesReturnType, myQuantity != 0);
                else // bin locations
                    AppLogic.NewSalesReturnQuantitiesNormalScreen(SalesReturnType, myQuantity != 0);
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        public void OnButtonDone_Click()
        {
            // Clears the shared selection so the next time the screen opens no batch, UoM, line or
            // barcode is carried over.
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.SelectedDeliveryLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        public void OnUoM_CFL_Click()
        {
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            // Opens the UoM selection for the item of the selected line.
            OpenUoMSelectionForItem(AppLogic.SelectedDeliveryLine.ItemCode);
        }

        public void OnPrint_Click()
        {
            if (!IsServerConnectionAlive())
                return;
            // The print button is also enabled or disabled here, so its state follows the current
            // line even when printing is refused.
            if (!PrintingEnabled())
            {
                Screen.DisablePrintButton();
                return;
            }
            else
                Screen.EnablePrintButton();

            Warehouse warehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            // Prints labels for the prepared quantity scaled by ItemsUnitMsr, in the line's UoM.
            AppLogic.NewPrintLabelsNormalScreen(AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.ItemName,
                AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr,
                        AppLogic.SelectedDeliveryLine.UoM);
        }

        /// <summary>
        /// Select an specific item from the current line list. If there is no match show and information message
        /// </summary>
        /// <param name="code">barcode. must not be null</param>
        private void SelectFromList(Item item, string code, bool decoded)
        {
            // a line with this itemcode exists. So we can filter for this item.
            if (myDeliveryLines != null && myDeliveryLines.Any(delegate(DeliveryLine line) { return line.ItemCode == item.ItemCode; }))
            {
                // Filters or selects the item's lines before any UoM from the barcode is applied.
                Screen.SelectOrFilterByItemCode(item.ItemCode, myDeliveryLines);

                // the barcode UoM indicates the line we have to select.
                if (!decoded)
                {
                    UoM UoM = null;
                    // When the barcode is tied to a specific UoM, the group details and the
                    // selected line's UIUoM are switched to it and the selection is repeated so
                    // the line shows in that UoM.
                    this.BarCodeExistsForItem(item, code, out UoM);
                    if (UoM != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(UoM.AbsEntry);
                        AppLogic.SelectedDeliveryLine.UIUoM = UoM.UoMCode;
                        Screen.SelectOrFilterByItemCode(item.ItemCode, myDeliveryLines);
                    }
                }
            }
            // no line with this itemcode was found. Show an information message
            else
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", item.ItemCode));
                Screen.FocusOnItem();
            }

            // Runs in both branches, so the item text shows the item even when no line matched.
            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
        }

        public void OnTextItem_Validating(string code)
        {
            // The filter is cleared on every entry, so an empty code simply removes the previous
            // filter.
            Screen.ClearFilter();
            if (String.IsNullOrEmpty(code))
                return;
            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
                // Batch barcodes must name at least one item code; the barcode's quantity is then
                // taken over as the entered quantity.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;

                    // decoded is true here, so SelectFromList skips the UoM lookup by barcode.
                    SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", true);
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                    // Posts at once only when exactly one loaded line has one of the decoded item
                    // codes; with two matching lines the user must pick one and press Add.
                    if (myDeliveryLines != null && myDeliveryLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
                        OnButtonAdd_Click();
                }
                else // assume it is a barcode
                {
                    Item item = null;
                    if (!GetItem(out item, Screen.FocusOnItem))
                        return;

                        // Plain item barcodes only select the line; nothing is posted.
                        SelectFromList(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", false);
                }
            }
            catch (Exception e) // we have to catch it here, cos app.validating would cancel the event
            {
                AppLogic.HandleException(e);
            }
        }


        private void ToggleCameraButton()
        {
        }

        public void OnTextQuantity_Validating(string text)
        {
            // Cleared first, so every early return below leaves the quantity at zero.
            Quantity = 0;
            if (String.IsNullOrEmpty(text))
                return;
            if (AppLogic.SelectedDeliveryLine != null)
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch barcode must carry the selected line's item code; otherwise the
                    // quantity stays zero.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedDeliveryLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    // When the decoded quantity, formatted with QuantityFormat, equals the text,
                    // the input is treated as a typed number and left for the user to confirm; any
                    // other text counts as a scan and is posted at once.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                        return;
                    }
                }
                else if (AppLogic.Me.BarCodeDecoded != null)
                {
                    UoM UoM = null;
                    // A barcode belonging to the selected item means one unit of it, in the
                    // barcode's UoM when one is linked; it is posted at once only when
                    // PostQuantityWhenScanningBarCode is configured.
                    if (BarCodeExistsForItem(AppLogic.SelectedDeliveryLine.Item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out UoM))
                    {
                        if (UoM != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(UoM.AbsEntry);
                            Screen.SetUoMText(UoM.UoMName);
                            AppLogic.SelectedDeliveryLine.UIUoM = UoM.UoMCode;
                        }
                        Quantity = 1;
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            OnButtonAdd_Click();
                    }
                    else
                    {
                        // Text that is not a barcode for the item is parsed as a number after the
                        // decimal separator is normalised; text that does not parse raises the
                        // error and refocuses the quantity field.
                        text = Util.ReplaceDecimalSeparator(text);
                        if (Util.DecimalParseable(text))
                            Quantity = Util.DecimalParse(text);
                        else
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", AppLogic.SelectedDeliveryLine.ItemCode));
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

        #region event handler

        private bool PrintingEnabled()
        {
            // Printing needs a selected line in a warehouse without bins, an item without batch or
            // serial management, and a prepared quantity above zero.
            if (AppLogic.SelectedDeliveryLine == null)
                return false;
            Warehouse warehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            if (warehouse.BinActivated || AppLogic.SelectedDeliveryLine.Item.ManageBatchNumbers
                || AppLogic.SelectedDeliveryLine.Item.ManageSerialNumbers || AppLogic.SelectedDeliveryLine.PreparedForReturnQuantity <= 0)
                return false;
            return true;
        }

        public void OnFocused_Changed(DeliveryLine deliveryLine)
        {
            if (!IsServerConnectionAlive())
                return;

            if (deliveryLine != null)
            {
                // The chosen code equals the line's UIUoM either way, so group details follow the
                // UoM last shown for this line.
                string uoM = deliveryLine.UoM != deliveryLine.UIUoM ? deliveryLine.UIUoM : deliveryLine.UoM;
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(deliveryLine.Item.UoMGroup, uoM);
                // Set before PrintingEnabled runs, because that check reads
                // AppLogic.SelectedDeliveryLine.
                AppLogic.SelectedDeliveryLine = deliveryLine;
                if (!PrintingEnabled())
                {
                    Screen.DisablePrintButton();
                }
                else
                    Screen.EnablePrintButton();
                // Falls back to the line's Unit when the resolved UoM is empty.
                Screen.SetUoMText(!String.IsNullOrEmpty(UoM) ? UoM : deliveryLine.Unit);
                ToggleCameraButton();
            }
            else
            {
                // Losing focus only clears the quantity; the previously selected line stays in
                // AppLogic.
                Quantity = 0;
            }
        }

        #endregion
    }
}
