/*
 * Runs the serial-number entry screen for one selected goods receipt PO line. The constructor flag
 * picks between two flows, a free goods receipt PO and a goods receipt. Serials come in by scan or
 * typing, by server generation or as a bare quantity. Each one is validated and appended to the
 * inherited in-memory list myBinLocationStocks, then OnReload redraws that list and the running
 * total. OnButtonDone_Click turns the list into transaction lines, has the server prepare them and
 * stores the returned head code on AppLogic; if the list is empty it deletes the prepared lines
 * instead. It then closes through OnCancel_Clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelmeDor;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class CreateGoodsReceiptPOQuantitiesSerialEvents : QuantitiesSerialBaseEvents
    {
        #region Fields

        /// <summary>
        /// Selects the flow. When true, lines are typed GoodsReceiptPO and get no account, currency
        /// or distribution rule, a zero price and the current date, and the head code goes to
        /// CurrentCreateGoodsReceiptPOTransactionHeadCode. When false, those values come from
        /// GoodsReceiptLinesEvents, the type is GoodsReceipt, the caption is set and the head code
        /// goes to CurrentCreateGoodsReceiptTransactionHeadCode. Only the true case can use quick
        /// refresh mode.
        /// </summary>
        protected readonly bool myIsFreeGRPO;
        /// <summary>
        /// Expiry and production dates from the last decoded batch barcode, used when the screen's
        /// custom date fields give no date. A non-batch scan leaves them unchanged, so earlier
        /// batch values carry over to later entries.
        /// </summary>
        protected DateTime myExpiryDate = Util.NULL_Date;
        protected DateTime myProductionDate = Util.NULL_Date;
       
        #endregion

        #region Constructors

        public CreateGoodsReceiptPOQuantitiesSerialEvents(bool isFreeGRPO)
        {
            myIsFreeGRPO = isFreeGRPO;
        }
        #endregion

        #region Properties

        #region View

        /// <summary>
        /// Narrows the base screen to the goods receipt serial screen interface; the cast throws if
        /// the base holds a screen of another type.
        /// </summary>
        protected MelneTor.Screens.IGoodsReceiptPOQuantitiesSerialScreen Screen
        {
            get
            {
                return (MelneTor.Screens.IGoodsReceiptPOQuantitiesSerialScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        #endregion

        #region Overrides

        protected override bool PrefillBinLocation
        {
            get { return true; }
        }

        #endregion

        #endregion

        #region Methods

        #region Overrides

        /// <summary>
        /// The warehouse must be resolved before any entry is added, because
        /// AddNewBinLocationStockToMyBinStocks and OnTextSerial_Validating read
        /// myWarehouse.BinActivated.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            if (!myIsFreeGRPO)
            {
                Screen.SetCaption("GoodsReceipt");
            }
            Screen.SetItem(AppLogic.SelectedGoodsReceiptPOLine.ItemCode + " * " + AppLogic.SelectedGoodsReceiptPOLine.ItemName);
            // For items managed on release only, the serial field is hidden, which leaves quantity
            // entry through OnButtonAdd_Click.
            if (AppLogic.SelectedGoodsReceiptPOLine.Item.SRIAndBatchManageMethod ==  VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
            {
                Screen.HideSerialField();
            }
            myWarehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);
            // The bin field is reset and the GS1-128 fill runs only once per screen instance, so
            // returning to the screen keeps what the user entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();

                FillFieldsByGS1128();
            }

            OnReload();

            // Cleared only after OnReload, because OnReload reads myFirstActivation to decide
            // whether to fetch prepared lines from the server.
            myFirstActivation = false;
        }

        public override void OnReload()
        {
            // False only for a free GRPO with quick refresh configured, and not on first
            // activation. For example, in the free flow with quick refresh on, a second reload
            // shows no wait cursor, does no server fetch and passes null to the repeater, while
            // the total is still updated. The non-free flow always takes the full path.
            bool isNotQuickRefreshMode = !myIsFreeGRPO || !AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode || myFirstActivation;
            try
            {
                if (isNotQuickRefreshMode)
                {
                    Screen.SetCursorToWait();
                }
                using (LMSServices services = new LMSServices())
                {
                    if (isNotQuickRefreshMode)
                    {   
                        // The prepared lines are fetched only on the first activation (or a details
                        // refresh) while the local list is empty. After that, a reload keeps the
                        // in-memory list, even when emptied, rather than overwriting it with server
                        // data.
                        if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        {
                            // An empty transaction line code is sent as "-1" instead of an empty
                            // string.
                            myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx,
                                string.IsNullOrEmpty(AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode) ? "-1" : AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);
                        }   
                    }   

                    // The list is guaranteed non-null after this point, which
                    // AddNewBinLocationStockToMyBinStocks and OnButtonDone_Click rely on.
                    if (myBinLocationStocks == null)
                    {   
                        myBinLocationStocks = new System.Collections.Generic.List<BinLocationStockSerial>();
                    }
                    else
                    {
                        // Drops entries with zero or negative quantity. An entry added through
                        // OnButtonAdd_Click with quantity 0 or -2 therefore disappears on the
                        // reload that follows it.
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
                    }

                    // Fills the UoM group details from the item's inventory UoM only when none are
                    // selected yet, so an existing selection is kept.
                    if(AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
                    }
                    if (isNotQuickRefreshMode)
                    {
                        Screen.FillDataRepeater(myBinLocationStocks);
                    }
                    else
                    {
                        Screen.FillDataRepeater(null);    
                    }
                    
                    // Shows the target quantity next to the sum of selected entries, in the unit
                    // chosen by GetUoMCodeForQty.
                    Screen.FillTotalQuantity(AppLogic.OverrideQuantity,
                        TotalSelectedQuantity,
                        GetUoMCodeForQty());
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally
            {
                // The cursor is reset only on the path that set it to wait, and this also runs
                // after a caught exception.
                if (isNotQuickRefreshMode)
                {
                    TrySetCursorToDefault();
                }
            }
        }

        /// <summary>
        /// Forces the full reload path: it fetches from the server if the list is null or empty,
        /// and it fills the repeater. Because OnReload catches all exceptions, the flag is always
        /// restored afterwards.
        /// </summary>
        public void OnReloadDetails()
        {
            myFirstActivation = true;
            OnReload();
            myFirstActivation = false;
        }

        /// <summary>
        /// Items with a negative UoM group use the inventory UoM name, falling back to the line's
        /// Unit when that name is empty. Other items use the inventory UoM's code, falling back to
        /// Unit when no inventory UoM object exists.
        /// </summary>
        private string GetUoMCodeForQty()
        {
            string uomCode;
            if (AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup < 0)
            {
                uomCode = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName;
                if(string.IsNullOrEmpty(uomCode))
                {
                    uomCode = AppLogic.SelectedGoodsReceiptPOLine.Unit;
                }
            }
            else
            {
                uomCode = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoM != null ? 
                    AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoM.UoMCode :
                     AppLogic.SelectedGoodsReceiptPOLine.Unit;
            }
            return uomCode;
        }

        /// <summary>
        /// Builds one entry from the current screen state. Parsed custom date fields take
        /// precedence over the barcode-derived dates. Bin fields are filled only when the warehouse
        /// is bin-activated and a bin is selected; otherwise they are Int32.MinValue and empty. The
        /// unit is always the item's inventory UoM.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks(string serialNumber, Decimal quantity)
        {
            DateTime? serialExpiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate"));
            DateTime? serialManufacturingDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate"));
            
            myBinLocationStocks.Add(new BinLocationStockSerial
            {
                BinInternalNumber = (myWarehouse.BinActivated ?
                    (myBinLocation != null ? myBinLocation.InternalNumber : Int32.MinValue) :
                    Int32.MinValue),   
                BinLocationCode = (myWarehouse.BinActivated ? 
                    (myBinLocation != null ? myBinLocation.BinLocationCode : string.Empty) :
                    string.Empty),
                ItemCode = AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
                ItemName = AppLogic.SelectedGoodsReceiptPOLine.ItemName,
                ItemType = BXMobileLMSData.ItemType.Serial,
                OnHandQuantity = quantity,
                SerialNumber = serialNumber,
                SerialExpiryDate = serialExpiryDate != null ? serialExpiryDate.GetValueOrDefault() : this.myExpiryDate,
                SerialManufacturingDate = serialManufacturingDate != null ? serialManufacturingDate.GetValueOrDefault() : this.myProductionDate,
                SerialAttribute1 = (string)Screen.Customization_GetFieldValue("#SerialAttribute1"),
                SerialAttribute2 = (string)Screen.Customization_GetFieldValue("#SerialAttribute2"),
                SerialDetails = (string)Screen.Customization_GetFieldValue("#SerialDetails"), 
                UoMEntry = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMEntry,
                UoM = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }
        /// <summary>
        /// Leaves the screen open on every failure: lost connection, wrong total, failed
        /// preparation or deletion, and exceptions. It closes only after the server calls succeed.
        /// </summary>
        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            try
            {
                Screen.SetCursorToWait();

                if(Screen.HasTotalQuantity)
                {
                    // Quantities are compared as formatted strings, so values that format the same
                    // under QuantityFormat count as equal. Returning here still runs the finally
                    // block, which resets the cursor.
                    if(TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }
                if (myBinLocationStocks.Count > 0)
                {
                    List<MobileTransactionParameters> sourceDocLines = new List<MobileTransactionParameters>();

                    // Groups entries by bin code. Entries without a bin share the empty-string
                    // key. The first entry of each group supplies the bin, item, UoM and warehouse
                    // for every line built from that group.
                    var bStocks = new Dictionary<string, List<BinLocationStockSerial>>();
                    foreach(BinLocationStockSerial stock in myBinLocationStocks)
                    {
                        string key = stock.BinLocationCode;
                        if (!bStocks.ContainsKey(key))
                            bStocks.Add(key, new List<BinLocationStockSerial> { stock });
                        else
                            bStocks[key].Add(stock);
                    }

                    foreach(List<BinLocationStockSerial> binStocks in bStocks.Values)
                    {
                        foreach (BinLocationStockSerial stock in binStocks)
                        {
                            // One transaction line per entry, each carrying a one-element serial
                            // list. Entries added by quantity have a null serial here. The
                            // attachment is taken from ImageCache, keyed by the serial, entry
                            // code, warehouse, bin and UoM.
                            sourceDocLines.Add(new MobileTransactionParameters
                            {
                                AccountCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.AccountNumber,
                                BaseDocEntry = AppLogic.SelectedGoodsReceiptPO.DocEntry,
                                BaseDocLine = AppLogic.SelectedGoodsReceiptPOLine.LineNumber,
                                BaseDocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
                                SerialExpiryDate = stock.SerialExpiryDate,
                                SerialManufacturingDate = stock.SerialManufacturingDate,
                                SerialAttribute1 = stock.SerialAttribute1,
                                SerialAttribute2 = stock.SerialAttribute2,
                                SerialDetails = stock.SerialDetails,
                                BatchNum = null,
                                BinCode = binStocks[0].BinLocationCode,
                                BinInternalNumber = binStocks[0].BinInternalNumber,
                                CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
                                CloseSourceLine = false,
                                Currency = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.Currency,
                                DistributionRuleCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.DistributionRule,
                                DocDate = myIsFreeGRPO ? DateTime.Now : AppLogic.SelectedGoodsReceiptPO.DocDate,
                                DocEntry = Int32.MinValue,
                                DocLine = Int32.MinValue,
                                DocType = myIsFreeGRPO ? BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO : BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.GoodsReceipt,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = myIsFreeGRPO ? 
                                (AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode) : 
                                (AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode),
                                ItemCode = binStocks[0].ItemCode,
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = stock.OnHandQuantity,
                                Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
                                SerialNumbers = new System.Collections.Generic.List<string> { stock.SerialNumber },
                                UnitPrice = myIsFreeGRPO ? 0.0m : GoodsReceiptLinesEvents.Price,
                                UoMAbsEntry = binStocks[0].UoMEntry,
                                UoMCode = binStocks[0].UoM,
                                WarehouseCode = binStocks[0].WarehouseCode,
                                AttachmentFileContents = ImageCache.Get(stock.SerialNumber,
                                        null,
                                        stock.TransactionEntryCode,
                                        binStocks[0].WarehouseCode,
                                        binStocks[0].BinLocationCode,
                                        binStocks[0].UoM,
                                        false)
                            });
                        }
                    }

                    using (LMSServices services = new LMSServices())
                    {
                        // The server returns the head code that groups the prepared lines. The
                        // cached images are removed before the result is checked, so they are
                        // removed whether or not preparation succeeded.
                        string headCode = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, sourceDocLines);
                        foreach(MobileTransactionParameters line in sourceDocLines)
                        {
                            ImageCache.Remove(line.SerialNumbers, line.WarehouseCode, line.BinCode, line.UoMCode);
                        }
                        if (string.IsNullOrEmpty(headCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
                            return;
                        }

                        // The head code is stored per flow, so the next Done in the same flow
                        // sends it back as HeadCode on its lines.
                        if (myIsFreeGRPO)
                        {
                            AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
                        }
                        else
                        {
                            AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = headCode;
                        }
                    }
                }
                else
                {
                    // An empty list means every entry was removed, so the lines previously
                    // prepared for this transaction line code are deleted on the server.
                    using (LMSServices services = new LMSServices())
                    {
                        if (!services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // This return skips OnCancel_Clicked, so the user stays on the screen after an
                // error.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }

            // Closes through the cancel path, which also re-enables item clearing on the calling
            // lines screen.
            OnCancel_Clicked();
        }

        /// <summary>
        /// If generation throws, the serial stays empty, and OnTextSerial_Validating returns at
        /// once on an empty value, so nothing is added.
        /// </summary>
        public void OnButtonNewSerial_Click()
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }
            string newSerialNumber = string.Empty;
            try
            {
                using (LMSServices services = new LMSServices())
                {
                    newSerialNumber = services.Services.GenerateSerialNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO", VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO, AppLogic.SelectedGoodsReceiptPO.DocEntry, AppLogic.SelectedGoodsReceiptPOLine.LineNumber, AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            Screen.SetSerial(newSerialNumber);
            OnTextSerial_Validating(newSerialNumber);
        }

        public void OnButtonAdd_Click()
        {
            string textQty = Screen.GetTextQuantity();

            // If text is not numeric value then return
            Decimal tempQty;
            try
            {
                // Decimal.Parse throws on null, non-numeric or overflowing text, and every such
                // case ends here. Zero and negative values pass this check but are removed by the
                // reload that follows.
                tempQty = Decimal.Parse(textQty);
            }
            catch
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
                return;
            }

            // Create new BinLocationStock by bin location and quantity fields.
            AddNewBinLocationStockToMyBinStocks(
                null, 
                tempQty);

            // Refresh the table control with new transactions created
            OnReload();

            Screen.SetOKButtonText(VelmeDor.L.Update);
            Screen.ClearSerialNumber();
            Screen.FocusOnFirstEmptyControl();
            Screen.ClearSpecialFields();
            Screen.ClearQuantityField();

            // Auto-completes: when the total reaches the target and the configuration allows
            // closing, Done runs immediately. The same check follows a serial scan.
            if(Screen.HasTotalQuantity)
            {
                decimal tempTotalQty = TotalSelectedQuantity;
                if(tempTotalQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) &&
                    !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                {
                    this.OnButtonDone_Click();
                }
            }
        }

        /// <summary>
        /// The checks run in this order: connection, empty input, bin requirement, barcode
        /// decoding, local duplicates, then the server stock and prepared checks when not in quick
        /// refresh mode. Each rejection returns before anything is added.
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

            // In a bin-activated warehouse a valid bin must already be selected.
            // OnTextBinLocation_Validating leaves myBinLocation null after any failed bin entry.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));

                return;
            }

            // The decoded barcode is stored on AppLogic.Me, so it remains readable by other code
            // after this method returns.
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);

            string serialToFind;
            if (AppLogic.Me.BarCodeDecoded != null &&
                AppLogic.Me.BarCodeDecoded.Type == BXMobileLMSData.Enums.VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedGoodsReceiptPOLine.ItemCode))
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

                // Both DateTime.MinValue and Util.NULL_Date mean the barcode carried no date.
                // Either one stores NULL_Date, so the custom fields or NULL_Date are used for the
                // entry.
                if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue &&
                    AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
                {
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                }
                else
                {
                    myExpiryDate = Util.NULL_Date;
                }
                if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue &&
                    AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
                {
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                }
                else
                {
                    myProductionDate = Util.NULL_Date;
                }

                serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
            }
            else
            {
                // For non-batch barcodes the decoded raw value is used as the serial. If decoding
                // returned null, the serial becomes an empty string, and that empty string still
                // goes through the checks below.
                serialToFind = AppLogic.Me.BarCodeDecoded != null ?
                                    AppLogic.Me.BarCodeDecoded.Value :
                                    "";
            }

            Screen.SetSerial(serialToFind);

            // Duplicates are matched case-insensitively against the list, so "ab12" is rejected
            // after "AB12" has been added. GetBinStockIfAlreadyAdded is checked as well.
            if (GetBinStockIfAlreadyAdded(serialToFind) != null ||
                (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
                Screen.ClearSerialNumber();
                Screen.FocusOnSerialNumber();
                return;                
            }

            try
            {
                // The server checks are skipped whenever quick refresh is configured, in either
                // flow. Without a selected bin, Int32.MinValue is sent as the bin number.
                if (!AppLogic.Configuration.GoodsReceiptPOQuickRefreshMode)
                {
                    using (LMSServices services = new LMSServices())
                    {
                        // Check whether serial already exists in stock or is already in use by another document
                        Decimal tempOnHandQty = services.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx,
                                                                        myBinLocation != null ?
                                                                                myBinLocation.InternalNumber :
                                                                                Int32.MinValue,
                                                                        AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode,
                                                                        AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
                                                                        serialToFind,
                                                                        AppLogic.Me.Employee.BranchId);

                        // Any positive available quantity means the serial already exists in
                        // stock, so it cannot be received again.
                        if (tempOnHandQty > 0)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyOnStock", serialToFind));
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return;
                        }
                        bool isPrepped = services.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.ItemCode, serialToFind);

                        if (isPrepped)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialToFind));
                            Screen.ClearSerialNumber();
                            Screen.FocusOnSerialNumber();
                            return;
                        }
                    }
                }
                // Each serial is added with quantity 1.
                AddNewBinLocationStockToMyBinStocks(serialToFind, 1);
                OnReload();

                Screen.SetOKButtonText(VelmeDor.L.Update);
                Screen.ClearSerialNumber();
                Screen.FocusOnFirstEmptyControl();
                Screen.ClearSpecialFields();

                if(Screen.HasTotalQuantity)
                {
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) &&
                        !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        this.OnButtonDone_Click();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Re-enables item clearing on the lines screen events that match the current flow before
        /// the base handling runs.
        /// </summary>
        public override void OnCancel_Clicked()
        {
            if (myIsFreeGRPO)
            {
                CreateGoodsReceiptPOLinesEvents.EnableItemClear = true;
            }
            else
            {
                GoodsReceiptLinesEvents.EnableItemClear = true;
            }

            base.OnCancel_Clicked();
        }
        /// <summary>
        /// myBinLocation is cleared first, so every failing path leaves no bin selected.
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
                {   // Non-existant Bin Code
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
                    Screen.FocusOnBinLocation();
                    return;
                }

                // The bin is displayed before the warehouse check. A bin from another warehouse
                // stays shown, but myBinLocation remains null, so serial validation still asks for
                // a bin.
                Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

                if (binLocation.WarehouseCode != AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode)
                {   // Wrong Warehouse ID
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode));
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
        #endregion
        #endregion
    }
}
