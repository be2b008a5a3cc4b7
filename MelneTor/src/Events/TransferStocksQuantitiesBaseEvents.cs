/*
 * Drives the screen where a stock transfer's source and destination are entered: each typed
 * location is checked against bins, warehouses without bins, the selected request line and, for
 * strategy transfers, the draft's recommended bins, and the result is kept in the my fields.
 * TransferType decides whether SelectedStockTransferRequest and its line read and write AppLogic's
 * recommendation draft or its stock transfer request, so it has to be set before OnActivate or any
 * validation runs. OnActivate loads the recommended bins for drafts, and for plain multi-item
 * transfers restores the last accepted locations that the validating handlers store in
 * TransferStocksEvents. NewMobileTransactionParametersForTransfer turns a transfer into service
 * parameters, and TransferStocksPrepareLine prepares them, posting at once only for a single free
 * transfer. Most state is shared through AppLogic and TransferStocksEvents statics rather than
 * held here.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    /// <summary>
    /// Base logic for entering transfer quantities and locations. The myRec fields hold the bins
    /// recommended by a draft; the my fields hold what the user confirmed.
    /// </summary>
    public class TransferStocksQuantitiesBaseEvents : EventsBase
    {
        #region Variables

        /// <summary>
        /// Stays null unless OnActivate runs for a strategy transfer and the service returns a bin;
        /// while null, an empty or bracketed source entry leaves the field as it is and the
        /// recommended-bin match check is skipped.
        /// </summary>
        protected BinLocation myRecFromLocation = null;
        /// <summary>
        /// Set by OnActivate from the last source text or by OnTextFromLocation_Validating once a
        /// bin passes every check; it stays null when the source is a warehouse without bins, which
        /// is then held in myFromWarehouse only.
        /// </summary>
        protected BinLocation myFromLocation = null;
        /// <summary>
        /// Filled together with myRecFromLocation; it is the bin OnTextToLocation_Validating
        /// compares a typed destination against unless the configuration allows a different one.
        /// </summary>
        protected BinLocation myRecToLocation = null;
        protected BinLocation myToLocation = null;
        /// <summary>
        /// Holds either a source warehouse without bins accepted by OnTextFromLocation_Validating
        /// or the warehouse of the accepted source bin, looked up again from the bin's warehouse
        /// code.
        /// </summary>
        protected Warehouse myFromWarehouse = null;
        protected Warehouse myToWarehouse = null;
        protected bool myPreventFocusChange = false;

        #endregion

        #region Private

        /// <summary>
        /// Hides the base property with the screen type this class needs; the getter casts, so a
        /// base screen that does not implement ITransferStocksQuantitiesBaseScreen throws
        /// InvalidCastException on first use.
        /// </summary>
        protected new Screens.ITransferStocksQuantitiesBaseScreen Screen
        {
            get { return (Screens.ITransferStocksQuantitiesBaseScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Depends on TransferType, because the line is read from the draft or from the request
        /// according to IsForStrategies.
        /// </summary>
        public bool IsFromTransferRequest
        {
            get { return SelectedStockTransferRequestLine != null; }
        }

        protected string myItemCode
        {
            get
            {
                // Without a selected line the item comes from
                // AppLogic.Me.SelectedBinLocationStockForTransfer, which must then be set or this
                // getter throws.
                if (!IsFromTransferRequest)
                {
                    return AppLogic.Me.SelectedBinLocationStockForTransfer.ItemCode;
                }

                return SelectedStockTransferRequestLine.ItemCode;
            }
        }

        public VVInventoryTransferType.VVInventoryTransferTypeEnum TransferType { get; set; }

        /// <summary>
        /// Every transfer type other than Standard counts as strategy-driven and works on
        /// recommendation drafts.
        /// </summary>
        public bool IsForStrategies
        {
            get
            {
                if (TransferType != VVInventoryTransferType.VVInventoryTransferTypeEnum.Standard)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reads and writes the draft or the request in AppLogic, chosen by TransferType. Set
        /// TransferType before using this property.
        /// </summary>
        public StockTransfer SelectedStockTransferRequest
        {
            get
            {
                if (IsForStrategies)
                {
                    return AppLogic.SelectedRecommendationDraft;
                }
                else
                {
                    return AppLogic.Me.SelectedStockTransferRequest;
                }
                
            }
            set
            {
                if (IsForStrategies)
                {
                    AppLogic.SelectedRecommendationDraft = value;
                }
                else
                {
                    AppLogic.Me.SelectedStockTransferRequest = value;
                }
            }
        }

        public StockTransferLine SelectedStockTransferRequestLine
        {
            get
            {
                if (IsForStrategies)
                {
                    return AppLogic.SelectedRecommendationDraftLine;
                }
                else
                {
                    return AppLogic.Me.SelectedStockTransferRequestLine;
                }
            }
            set
            {
                if (IsForStrategies)
                {
                    AppLogic.SelectedRecommendationDraftLine = value;
                }
                else
                {
                    AppLogic.Me.SelectedStockTransferRequestLine = value;
                }
            }
        }

        protected bool IsOverrideUoMStockTransferRequest
        {
            // True only when a request or draft line is selected and AppLogic.OverrideUoMCode
            // holds a code; OnCancel_Pressed clears that code only when no line is selected, so
            // for a line the override survives a cancel.
            get { return this.IsFromTransferRequest && !string.IsNullOrEmpty(AppLogic.OverrideUoMCode); }
        }

        /// <summary>
        /// Last-used locations are restored only for plain multi-item transfers. For drafts, the
        /// recommended bins are shown only where no location was restored.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Reads the multi-item flag straight from the configuration; requests, drafts and
            // single transfers start without restored locations.
            if (AppLogic.Configuration.MultiItemStockTransfersEnabled && !IsFromTransferRequest && !IsForStrategies)
            {
                if (!string.IsNullOrEmpty(TransferStocksEvents.LastFromLocationText))
                {
                    // The saved text is the raw entry the user typed, not the display text with a
                    // description. Validated bins are shown with false, while recommended bins are
                    // shown with true.
                    Screen.SetFromBinLocation(TransferStocksEvents.LastFromLocationText, false);
                    myFromLocation = GetBinLocation(TransferStocksEvents.LastFromLocationText);
                }
                if (!string.IsNullOrEmpty(TransferStocksEvents.LastToLocationText))
                {
                    Screen.SetToBinLocation(TransferStocksEvents.LastToLocationText, false);
                    myToLocation = GetBinLocation(TransferStocksEvents.LastToLocationText);
                }
            }

            if (IsForStrategies)
            {
                // Both the draft and its selected line must exist here: their DocEntry and
                // LineNumber are read without null checks, and OnActivate has no handler, so a
                // missing one throws out of activation.
                using (var lmsService = new LMSServices())
                {
                    // The bool argument selects the bin: false gives the source, true gives the
                    // destination.
                    myRecFromLocation = lmsService.Services.GetBinLocationForDocumentDraftEntry(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, SelectedStockTransferRequestLine.LineNumber, false, AppLogic.Me.Employee.BranchId);
                    myRecToLocation = lmsService.Services.GetBinLocationForDocumentDraftEntry(AppLogic.BLRequestCtx, SelectedStockTransferRequest.DocEntry, SelectedStockTransferRequestLine.LineNumber, true, AppLogic.Me.Employee.BranchId);
                }

                // myFromLocation is null at this point unless an earlier validation on this same
                // instance accepted a bin, because the restore above never runs for strategy
                // transfers.
                if (myRecFromLocation != null && myFromLocation == null)
                {
                    // Only the text is shown; myFromLocation stays null until the field validates
                    // and the entry matches the recommended bin.
                    Screen.SetFromBinLocation(myRecFromLocation.BinLocationCode, true);
                }
                if (myRecToLocation != null && myToLocation == null)
                {
                    Screen.SetToBinLocation(myRecToLocation.BinLocationCode, true);
                }
            }
        }

        public void OnCancel_Pressed()
        {
            // For a request or draft line the UoM group details and override code stay in
            // AppLogic, so the unit chosen for that line is kept.
            if (!IsFromTransferRequest)
            {
                AppLogic.SelectedUoMGroupDetails = null;
                AppLogic.OverrideUoMCode = null;
            }
            // The selected bin, batch and decoded barcode are cleared on every cancel, with or
            // without a line, before the screen closes.
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.Me.BarCodeDecoded = null;
            Screen.CloseScreen();
        }

        #endregion

        #region Protected

        /// <summary>
        /// Static, so it reads the global selections instead of TransferType. When both a request
        /// and a draft are selected, the request's entry wins. int.MinValue marks unset numbers,
        /// and IsDraft is true whenever a draft is selected.
        /// </summary>
        public static MobileTransactionParameters NewMobileTransactionParametersForTransfer(BinStockTransfer transfer, List<string> serialNumbers, string batchNumber)
        {
            // Generate Transfer parameters
            bool isFromReq = AppLogic.Me.SelectedStockTransferRequest != null || AppLogic.SelectedRecommendationDraft != null;

            BXMobileLMSData.MobileTransactionParameters parameters = new BXMobileLMSData.MobileTransactionParameters()
            {
                BaseDocEntry = isFromReq ? ((AppLogic.Me.SelectedStockTransferRequest != null) ? AppLogic.Me.SelectedStockTransferRequest.DocEntry : AppLogic.SelectedRecommendationDraft.DocEntry) : int.MinValue,
                BaseDocLine = AppLogic.Me.SelectedStockTransferRequestLine != null ? AppLogic.Me.SelectedStockTransferRequestLine.LineNumber : AppLogic.SelectedRecommendationDraftLine != null ? AppLogic.SelectedRecommendationDraftLine.LineNumber : int.MinValue,
                BaseDocType = isFromReq ? VVDocumentType.VVDocumentTypeEnum.InventoryTransferRequest : VVDocumentType.VVDocumentTypeEnum.None,
                BatchNum = batchNumber,
                BinCode = transfer.FromBinLocationCode,
                BinInternalNumber = transfer.FromBinInternalNumber,
                CardCode = transfer.CardCode,
                DocEntry = int.MinValue,
                DocLine = int.MinValue,
                DocType = VVDocumentType.VVDocumentTypeEnum.StockTransfer,
                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                HeadCode = System.String.Empty,
                IsDraft = (AppLogic.SelectedRecommendationDraft != null),
                ItemCode = transfer.ItemCode,
                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                PostingDate = DateTime.Now,
                Quantity = transfer.Quantity,
                SerialNumbers = serialNumbers,
                ToBinCode = transfer.ToBinLocationCode,
                ToBinInternalNumber = transfer.ToBinInternalNumber,
                ToWarehouseCode = transfer.ToWarehouseCode,
                UoMCode = transfer.UoM,
                WarehouseCode = transfer.FromWarehouseCode
            };

            return parameters;
        }


        /// <summary>
        /// Returns true without posting when lines are only collected: multi-item mode, or a
        /// request or draft line is selected. Only a single free transfer posts at once.
        /// </summary>
        protected bool TransferStocksPrepareLine(List<MobileTransactionParameters> transactionParams)
            {
                // The cursor change and all service calls share one try, so any exception,
                // including the rethrow from the posting block below, ends in HandleException and
                // a false result.
                try
                {
                    Screen.SetCursorToWait();

                    using (LMSServices lmsService = new LMSServices())
                    {
                        // The whole list is prepared in one call under one head code; a null or
                        // empty code means the preparation failed.
                        String sHeadCode = lmsService.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactionParams);

                        if (String.IsNullOrEmpty(sHeadCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfStockTransferLinesFailed"));
                            return false;
                        }
                        else if (TransferStocksEvents.MultiItemStockTransfersEnabled && !IsFromTransferRequest && !IsForStrategies)
                        {
                            // For free multi-item transfers the lines are only prepared and
                            // success is reported without posting. The flag is read from
                            // TransferStocksEvents here, not from AppLogic.Configuration as in
                            // OnActivate.
                            return true;
                        }
                        else if (SelectedStockTransferRequestLine == null)
                        {
                            // No request or draft line is selected, so this is a single free
                            // transfer and the prepared head is posted right away.
                            try
                            {
                                // Sent to PostStockTransfers together with the head code, with one
                                // entry added per prepared parameter.
                                var detailedMobileLogList = new List<BXMobileLMSData.DetailedMobileLogData>();
                                foreach (var parameter in transactionParams)
                                {
                                    // When detailed logging is off, a null entry is still added,
                                    // so the list keeps one entry per parameter.
                                    BXMobileLMSData.DetailedMobileLogData detailedMobileLog = null;

                                    // GetDocNumber is called per parameter only when detailed
                                    // logging is enabled; with it off, no extra service call is
                                    // made for a line.
                                    if (AppLogic.Configuration.DetailedMobileLog)
                                    {
                                        var docNum = lmsService.Services.GetDocNumber(AppLogic.BLRequestCtx, parameter.DocEntry,
                                        VVDocumentType.ToInt(parameter.DocType));

                                        if (parameter.SerialNumbers != null && parameter.SerialNumbers.Count > 0)
                                        {
                                            foreach (var serialNumber in parameter.SerialNumbers)
                                            {
                                                detailedMobileLog = GetMobileLogData(parameter, docNum, serialNumber, "StockTransfer");
                                            }
                                        }
                                        else
                                        {
                                            detailedMobileLog = GetMobileLogData(parameter, docNum, null, "StockTransfer");
                                        }
                                    }

                                    detailedMobileLogList.Add(detailedMobileLog);
                                }
                                // Custom field values are read from the screen at posting time and
                                // sent with the post.
                                var customFieldValues = Screen.Customization_GetFieldValues();
                                // Exactly one head code is posted; the returned list holds the
                                // entries of the created stock transfer documents, each turned
                                // into a document number below.
                                List<int> lstStockTransferDocEntries = lmsService.Services.PostStockTransfers(AppLogic.BLRequestCtx, new List<string>() { sHeadCode }, AppLogic.Me.Employee.EmployeeID, IsForStrategies, detailedMobileLogList, customFieldValues, AppLogic.Me.Employee.BranchId);

                                // A null result shows an information message and returns false
                                // without cancelling the head, since no exception was thrown.
                                if (lstStockTransferDocEntries == null)
                                {
                                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForStockTransferRequest"));
                                    return false;
                                }
                                else
                                {
                                    // Example: two created documents numbered 12 and 15 give the
                                    // translated prefix plus ": ", then "12, " and "15, " before
                                    // the trailing separator is cut.
                                    String message = AppLogic.TranslateText("SuccessfullyPostedStockTransfers") + ": ";
                                    foreach (int docEntry in lstStockTransferDocEntries)
                                    {
                                        String docNum = lmsService.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer));
                                        message += docNum + ", ";
                                    }
                                    // Strips the trailing ", ". Example: "...: 12, 15, " becomes
                                    // "...: 12, 15". If no entries come back, the ": " is removed
                                    // instead.
                                    if (message.Length > 1)
                                    {
                                        message = message.Substring(0, message.Length - 2);
                                    }
                                    AppLogic.ShowInformationMessage(message);
                                    return true;
                                }
                            }
                            catch
                            {
                                // Cancels the prepared head so it is not left pending. The rethrow
                                // reaches the outer handler, which returns false.
                                lmsService.Services.CancelPreparedHead(AppLogic.BLRequestCtx, sHeadCode);
                                throw;
                            }
                        }
                        else
                        {
                            // A request or draft line is selected: the lines are prepared under
                            // the head and true is returned without posting.
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // HandleException reports the error; callers only see false and cannot tell a
                    // failed preparation from a failed post.
                    AppLogic.HandleException(ex);

                    return false;
                }
                finally
                {
                    // Runs on every exit, including the early returns inside the using block, so
                    // the wait cursor does not outlast this method.
                    this.TrySetCursorToDefault();
                }
            }

        /// <summary>
        /// Date keeps only the day, Time keeps hours and minutes, and seconds go in Second.
        /// BatchSerial uses the batch number when one is set, otherwise the serial number.
        /// </summary>
        public static BXMobileLMSData.DetailedMobileLogData GetMobileLogData(BXMobileLMSData.MobileTransactionParameters parameters, String docNum, String serialNumber, String module)
        {
            // Example: a PostingDate of 14:35:52 gives a Date at midnight of that day, a Time of
            // 14:35 and a Second of 52. BaseDocNum stays null and CreatedDocEntry and
            // CreatedDocType keep their unset values, since no created document is known here.
            var mobileLog = new BXMobileLMSData.DetailedMobileLogData()
            {
                Action = "Transfer",
                BaseDocEntry = parameters.BaseDocEntry,
                BaseDocLine = parameters.BaseDocLine,
                BaseDocNum = null,
                BaseDocType = parameters.BaseDocType,
                BatchSerial = string.IsNullOrEmpty(parameters.BatchNum) ? serialNumber: parameters.BatchNum,
                BinCode = parameters.BinCode,
                BinCodeTo = parameters.ToBinCode,
                CreatedDocEntry = int.MinValue,
                CreatedDocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.None,
                Date = new DateTime(parameters.PostingDate.Year, parameters.PostingDate.Month, parameters.PostingDate.Day),
                DocEntry = parameters.DocEntry,
                DocLine = parameters.DocLine,
                DocNum = docNum,
                DocType = parameters.DocType,
                EmployeeID = parameters.EmployeeID,
                ItemCode = parameters.ItemCode,
                ManageBatchNumbers = string.IsNullOrEmpty(parameters.BatchNum),
                ManageSerialNumbers = string.IsNullOrEmpty(serialNumber),
                Module = module,
                Quantity = parameters.Quantity,
                Second = parameters.PostingDate.Second,
                Time = new TimeSpan(parameters.PostingDate.Hour, parameters.PostingDate.Minute, 0),
                WarehouseCode = parameters.WarehouseCode,
                WarehouseCodeTo = parameters.ToWarehouseCode,
            };
            return mobileLog;
        }

        /// <summary>
        /// Resets only when the field is editable, so a fixed location survives. For drafts, an
        /// empty entry or one shaped like "&lt;...&gt;" restores the recommended bin. A bin code is
        /// looked up before a warehouse code.
        /// </summary>
        public virtual void OnTextFromLocation_Validating(string fromLocation)
        {
            try
            {
                // Clearing happens before any check, so on an editable field an empty or rejected
                // entry leaves no location from an earlier entry behind.
                if (Screen.IsFromLocationEnabled)
                {
                    myFromLocation = null;
                    myFromWarehouse = null;
                }

                // The bracket check applies only to strategy transfers; for other types an entry
                // such as "<A-01>" is looked up like any other text.
                if (string.IsNullOrEmpty(fromLocation) || (IsForStrategies && fromLocation.StartsWith("<") && fromLocation.EndsWith(">")))
                {
                    // Without a recommended bin the method returns with no source chosen and the
                    // field left as entered.
                    if (myRecFromLocation != null)
                    {
                        Screen.SetFromBinLocation(myRecFromLocation.BinLocationCode, true);
                    }
                    return;
                }

                // The text is tried as a bin code first and only then as a warehouse code, so a
                // code used for both resolves to the bin.
                BinLocation binLocation = GetBinLocation(fromLocation);

                if (binLocation == null)
                {
                    Warehouse warehouse = GetWarehouse(fromLocation);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", fromLocation));
                        Screen.FocusOnFromLocation();
                        return;
                    }
                    // A warehouse that uses bins is rejected, because a bin has to be named for
                    // it.
                    if (warehouse.BinActivated == false)
                    {
                        // A warehouse without bins is accepted only when it is the expected
                        // source: the request line's source warehouse, or the warehouse of the
                        // selected stock.
                        if (warehouse.WarehouseCode == (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.WarehouseCodeFrom : AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode))
                        {
                            // The source is held as a warehouse only; myFromLocation stays null.
                            myFromWarehouse = warehouse;
                        }
                        else
                        {
                            // When no line is selected the expected warehouse comes from
                            // AppLogic.Me.SelectedBinLocationStockForTransfer, which must then be
                            // set.
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseFromShouldBe", (SelectedStockTransferRequestLine != null ? SelectedStockTransferRequestLine.WarehouseCodeFrom : AppLogic.Me.SelectedBinLocationStockForTransfer.WarehouseCode)));
                            Screen.FocusOnFromLocation();
                        }
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", fromLocation));
                        Screen.FocusOnFromLocation();
                    }
                }
                else
                {
                    // The display text is the code, then " * " and the description when one
                    // exists. Example: "A-01 * Shelf".
                    Screen.SetFromBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty), false);
                    // The bin text is already shown at this point, so a bin rejected by the checks
                    // below stays visible, with focus back on the field and no location stored.
                    if (this.SelectedStockTransferRequestLine != null)
                    {
                        if (binLocation.WarehouseCode != this.SelectedStockTransferRequestLine.WarehouseCodeFrom)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", fromLocation, this.SelectedStockTransferRequestLine.WarehouseCodeFrom));
                            Screen.FocusOnFromLocation();
                            return;
                        }
                    }
                    // A draft's source bin must always match the recommended one.
                    if (IsForStrategies && myRecFromLocation != null && binLocation.BinLocationCode != myRecFromLocation.BinLocationCode)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationMustBeSameAsRecommendedBinLocation"));
                        Screen.FocusOnFromLocation();
                        return;
                    }
                    // Reached only after every check passes; on a disabled field this replaces the
                    // location kept earlier.
                    myFromLocation = binLocation;
                    myFromWarehouse = GetWarehouse(myFromLocation.WarehouseCode);
                    // Stored so that OnActivate can restore this location on the next item.
                    TransferStocksEvents.LastFromLocationText = fromLocation;
                }
            }
            catch (Exception ex)
            {
                // Failures are reported and not rethrown; the locations stay as they were cleared
                // at the start or, on a disabled field, as before.
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Mirrors OnTextFromLocation_Validating for the destination, with three differences: it
        /// records the bin lookup in AppLogic.LastSTRequestDestination, accepts any warehouse
        /// without bins when no line is selected, and lets the configuration allow a bin other than
        /// the recommended one.
        /// </summary>
        public void OnTextToLocation_Validating(string toLocation)
        {
            try
            {
                if (Screen.IsToLocationEnabled)
                {
                    myToLocation = null;
                    myToWarehouse = null;
                }

                // LastSTRequestDestination is cleared for empty input and stays null when the
                // entry is a warehouse, because the bin lookup result is stored before the null
                // check.
                if (string.IsNullOrEmpty(toLocation) || (IsForStrategies && toLocation.StartsWith("<") && toLocation.EndsWith(">")))
                {
                    AppLogic.LastSTRequestDestination = null;
                    if (myRecToLocation != null)
                    {
                        Screen.SetToBinLocation(myRecToLocation.BinLocationCode, true);
                    }
                    return;
                }

                BinLocation binLocation = GetBinLocation(toLocation);
                AppLogic.LastSTRequestDestination = binLocation;
                if (binLocation == null)
                {
                    Warehouse warehouse = GetWarehouse(toLocation);
                    if (warehouse == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", toLocation));
                        Screen.FocusOnToLocation();
                        return;
                    }
                    if (warehouse.BinActivated == false)
                    {
                        // With a request or draft line, a destination warehouse without bins must
                        // be the line's WarehouseCodeTo.
                        if (this.SelectedStockTransferRequestLine != null)
                        {
                            if (warehouse.WarehouseCode == this.SelectedStockTransferRequestLine.WarehouseCodeTo)
                            {
                                myToWarehouse = warehouse;
                            }
                            else
                            {
                                AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseToShouldBe", this.SelectedStockTransferRequestLine.WarehouseCodeTo));
                                Screen.FocusOnToLocation();
                            }
                        }
                        else
                        {
                            // Without a line, any warehouse without bins is accepted as the
                            // destination.
                            myToWarehouse = warehouse;
                        }
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIsBinActivated", toLocation));
                        Screen.FocusOnToLocation();
                    }
                }
                else
                {
                    // As for the source, the text is shown before the line check, so a rejected
                    // bin stays displayed.
                    Screen.SetToBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty), false);
                    if (this.SelectedStockTransferRequestLine != null)
                    {
                        if (binLocation.WarehouseCode != this.SelectedStockTransferRequestLine.WarehouseCodeTo)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", toLocation, this.SelectedStockTransferRequestLine.WarehouseCodeTo));
                            Screen.FocusOnToLocation();
                            return;
                        }
                    }
                    // The destination may differ from the draft's recommended bin only when
                    // AllowDifferentTargetBinLocationThanSTDraft is enabled.
                    if (IsForStrategies && myRecToLocation != null && AppLogic.Configuration.AllowDifferentTargetBinLocationThanSTDraft == false && binLocation.BinLocationCode != myRecToLocation.BinLocationCode)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationMustBeSameAsRecommendedBinLocation"));
                        Screen.FocusOnToLocation();
                        return;
                    }
                    myToLocation = binLocation;
                    myToWarehouse = GetWarehouse(myToLocation.WarehouseCode);
                    // Saved for OnActivate, which restores it only for plain multi-item transfers.
                    TransferStocksEvents.LastToLocationText = toLocation;
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        protected bool myFirstActivation = true;

        /// <summary>
        /// With StickyDestinationLocationForTransfers on, the destination is kept for the next
        /// entry. Disabled fields are never cleared.
        /// </summary>
        protected virtual void ClearFieldsAndSetFocus()
        {
            // Only an editable source is cleared, so a location the screen keeps fixed stays for
            // the next entry.
            if (Screen.IsFromLocationEnabled)
            {
                myFromLocation = null;
                Screen.ClearFromLocation();
            }

            if (Screen.IsToLocationEnabled)
            {
                // With the sticky option on, both myToLocation and the destination text are left
                // as they are.
                if (!AppLogic.Configuration.StickyDestinationLocationForTransfers)
                {
                    myToLocation = null;
                    Screen.ClearToLocation();
                }
            }

            // Focusing is switched back on before the focus call; which control receives focus is
            // decided by the screen.
            Screen.IsFocusingEnabled = true;
            Screen.FocusOnFirstEmptyControl();
        }
        #endregion
    }
}
