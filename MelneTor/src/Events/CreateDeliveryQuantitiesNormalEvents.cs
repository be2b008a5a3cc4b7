/*
 * Lets the user split the selected delivery line's quantity across bins of its warehouse, keeping
 * the chosen amounts as a list of BinLocationStockNormal rows stored in inventory units.
 * OnActivate sets up the item and warehouse, and on first activation also clears the bin field and
 * calls FillFieldsByGS1128. It then calls OnReload, which loads and prunes the rows, gives each
 * row its UoM multiplier and redraws the list and totals. Add and Update convert the typed amount
 * into inventory units, check stock, change or append a row and reload. Either one may trigger
 * Done when the total reaches the target. Done sends the rows to PrepareMobileTransactionLines, or
 * deletes lines prepared earlier when no rows remain, and closes the screen only when that
 * succeeds. The row list, warehouse, bin, quantity and first-activation flag are fields shared
 * with the base class.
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
    /// Screen for splitting the selected delivery line's quantity across bin locations; the
    /// collected rows are sent to the server as prepared transaction lines when Done is pressed.
    /// </summary>
    public class CreateDeliveryQuantitiesNormalEvents : QuantitiesNormalBaseEvents
    {
        /// <summary>
        /// Hides the base Screen with the typed interface; the getter casts, so a screen of another
        /// type throws InvalidCastException on first use.
        /// </summary>
        protected new ICreateDeliveryQuantitiesNormalScreen Screen
        {
            get { return (ICreateDeliveryQuantitiesNormalScreen)base.Screen; }
            set { base.Screen = value; }
        }

        public override string UoM
        {
            get
            {
                // A UoM picked through the UoM selection takes precedence; otherwise the delivery
                // line's own UoM is used, and new rows take this value.
                return SelectedUoMGroupDetailsUoMCode == null ? AppLogic.SelectedDeliveryLine.UoM : SelectedUoMGroupDetailsUoMCode;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // Held true while the fields are filled and the list is reloaded, and set back to
            // false once the reload has finished.
            myPreventFocusChange = true;
            Screen.SetItem(string.Format("{0} * {1}", AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.ItemName));
            myWarehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            // The typed quantity is cleared on every activation, so an old value cannot be added
            // by accident.
            Quantity = Convert.ToDecimal(0);
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }
            // Must run before myFirstActivation becomes false, because OnReload fetches stocks
            // from the server only while that flag is true.
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
            
            // A bin code left in AppLogic.Me is written into the field and validated as if the
            // user had typed it.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }
            // Both selections are cleared so they are not applied again on the next activation.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
        }

        public override void OnReload()
        {
            // Computed outside the try block so the finally block can still use it; the override
            // UoM code wins over the item's inventory UoM.
            string specifiedUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();
                using (LMSServices client = new LMSServices())
                {
                    // Stocks are fetched only on the first activation while the list is empty, so
                    // rows added, edited or emptied on this screen survive later reloads. A line
                    // with no transaction line code is queried with "-666" in its place.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                    { myBinLocationStocks = client.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx, string.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.TransactionLineCode) ? "-666" : AppLogic.SelectedDeliveryLine.TransactionLineCode); }
                    if (myBinLocationStocks == null)
                    {
                        // A null reply becomes an empty list, so Add, Count and the loop over rows
                        // in Done never meet null.
                        myBinLocationStocks = new List<BinLocationStockNormal>();
                    }
                    else
                    {
                        // Rows whose quantity has dropped to zero or below are removed here, so an
                        // Update to zero takes a bin out of the list.
                        myBinLocationStocks.RemoveAll(delegate(BinLocationStockNormal stock) { return stock.OnHandQuantity <= 0; });
                    }

                    if (myBinLocationStocks != null)
                    {
                        foreach (BinLocationStockNormal oCollection in myBinLocationStocks)
                        {
                            // A negative UoM group means the item has no group; the row then takes
                            // the override or inventory UoM, and its multiplier is the inverse of
                            // ItemsUnitMsr, e.g. 12 per unit gives 1/12.
                            if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
                            {
                                oCollection.UoM = AppLogic.OverrideUoMCode;
                                if (string.IsNullOrEmpty(oCollection.UoM))
                                {
                                    oCollection.UoM = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;
                                }
                                oCollection.QuantityMultiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                            }
                            else
                            {
                                // Items that have a UoM group take the multiplier for the row's
                                // own UoM.
                                oCollection.QuantityMultiplier = GetFromInventoryQtyMultiplier(oCollection.ItemCode, oCollection.UoM);
                            }
                        }
                    }

                    // Filled only when nothing is selected, so a UoM the user picked survives
                    // later reloads.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                    {
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                    }
                }
                // The list is drawn after the cleanup above, so rows that dropped to zero vanish
                // from the screen.
                Screen.FillDataRepeater(myBinLocationStocks);

                decimal multiplier;
                if (AppLogic.SelectedUoMGroupDetails != null)
                {
                    // The multiplier converts inventory units back to specifiedUoM; without a
                    // group, 36 stored units at ItemsUnitMsr 12 show as 36 × 1/12 = 3.
                    multiplier = GetFromInventoryQtyMultiplier(AppLogic.SelectedDeliveryLine.ItemCode, specifiedUoM);
                }
                else
                {
                    // With no UoM group details, inventory quantity is converted back by dividing
                    // by ItemsUnitMsr.
                    multiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                }

                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, multiplier, specifiedUoM);
            }
            catch (Exception ex)
            {
                // On failure the list keeps whatever state it reached, and the finally block still
                // sets the label and cursor.
                AppLogic.HandleException(ex);
            }
            finally
            {
                // Runs in finally so the UoM label is set even when loading fails.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? specifiedUoM : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Builds a row from myQuantity, myWarehouse and myBinLocation, and callers check first
        /// that a bin is set when bins are active. QuantityMultiplier is not set here; the OnReload
        /// that each caller runs next fills it in.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            // Stored quantity is in inventory units: 3 units at ItemsUnitMsr 12 is stored as 36.
            // Without bin management the bin fields hold int.MinValue and an empty code.
            myBinLocationStocks.Add(new BinLocationStockNormal
            {
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                FrozenByDocument = 0,
                IsFrozen = false,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Normal,
                OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr,
                UoMEntry = AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedDeliveryLine.UoMEntry,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        public override void OnTextUoM_Pressed()
        {
            // The UoM list depends on the line's item, so without a line there is nothing to
            // offer.
            if (AppLogic.SelectedDeliveryLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.SelectedDeliveryLine.ItemCode);
        }

        public override void OnButtonAdd_Click()
        {
            // Every change is refused while the server is unreachable, because the stock check and
            // the reload both need it.
            if (!IsServerConnectionAlive()) return;

            // A bin is required only when the warehouse has bins activated.
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(string.Format("{0} {1}", AppLogic.TranslateText("PleaseFillField"), AppLogic.TranslateText("BinLocation")));
                return;
            }

            // Zero adds nothing. Negative amounts are allowed and reduce an existing row, but
            // never below zero.
            if (myQuantity == 0)
            {
                return;
            }

            // Converts to inventory units; without UoM group details, 3 typed at ItemsUnitMsr 12
            // becomes 36.
            decimal quantCorrected = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            // An existing row for the same bin is reused, so the amount is added to it instead of
            // creating a second row for that bin.
            BinLocationStockNormal oBinLocStock = GetBinStockIfAlreadyAdded();
            // Example: a row holds 36, and typing -4 at ItemsUnitMsr 12 gives -48; 36 - 48 is
            // below zero, so the entry is rejected.
            if (oBinLocStock != null && oBinLocStock.OnHandQuantity + quantCorrected < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Availability is checked against the quantity already chosen plus this addition.
            if (!QuantitiesAvailable(this.GetSelectedQuantity(true) + quantCorrected))
            {
                return;
            }

            try
            {
                if (oBinLocStock != null)
                {
                    oBinLocStock.OnHandQuantity += quantCorrected;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                // Reloads before the field is reset, so the list and totals already include this
                // change when the target is compared.
                OnReload();
                ResetBinLocationField();
                // The field is emptied so the next entry starts from zero.
                Quantity = 0;
                Screen.FocusOnBinLocation();

                if (Screen.HasTotalQuantity)
                {
                    // Totals are compared as formatted strings, so values that differ only beyond
                    // QuantityFormat's precision count as equal and the screen closes on its own.
                    if ((TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat)) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        // Done repeats its own total check and closes the screen only if it
                        // succeeds.
                        OnButtonDone_Click();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        public override void OnButtonUpdate_Click()
        {
            if (!IsServerConnectionAlive()) return;

            // The cast to object makes this a plain reference check that ignores any overloaded ==
            // operator.
            if (myWarehouse.BinActivated && (object)myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(string.Format("{0} {1}", AppLogic.TranslateText("PleaseFillField"), AppLogic.TranslateText("BinLocation")));
                return;
            }

            // Update replaces a row's quantity rather than adding to it, so zero is allowed and
            // removes the row on reload, while negatives are rejected.
            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Uses the same conversion as Add, so stored quantities always stay in inventory
            // units.
            decimal quantCorrected = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr;

            // A zero replacement only lowers the total, so it skips the stock check.
            if (quantCorrected != 0)
            {
                // The row's current quantity is subtracted so the stock check sees the total after
                // the replacement.
                if (!QuantitiesAvailable(this.TotalSelectedQuantity + quantCorrected - this.GetSelectedQuantity(false)))
                {
                    return;
                }
            }

            try
            {
                // If no row exists yet, a zero Update appends a zero row, which the following
                // reload removes again.
                BinLocationStockNormal oBinLocStock = GetBinStockIfAlreadyAdded();
                if (oBinLocStock != null)
                {
                    // Set, not added: Update overwrites the bin's quantity.
                    oBinLocStock.OnHandQuantity = quantCorrected;
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }
                OnReload();
                ResetBinLocationField();
                Quantity = 0;
                Screen.FocusOnBinLocation();
                if (Screen.HasTotalQuantity)
                {
                    if ((TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat)) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                    {
                        OnButtonDone_Click();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Items that are not inventory items always pass the check.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQty)
        {
            if (!AppLogic.SelectedDeliveryLine.Item.IsInventoryItem)
            {
                return true;
            }

            // Other items are checked by the base overload against the line's item, warehouse and
            // base document reference.
            return QuantitiesAvailable(neededQty, AppLogic.SelectedDeliveryLine.ItemCode, AppLogic.SelectedDeliveryLine.WarehouseCode, AppLogic.SelectedDeliveryLine.BaseEntry, AppLogic.SelectedDeliveryLine.BaseLine, AppLogic.SelectedDeliveryLine.BaseType);
        }

        #region events
        public void OnFindStocks_Pressed()
        {
            if (!IsServerConnectionAlive()) return;

            // Opens the stock lookup for the line's warehouse and item, starting from the current
            // bin if one is set; configuration flags decide whether a location or batch can be
            // picked there.
            AppLogic.NewStockInfoScreen(AppLogic.SelectedDeliveryLine.WarehouseCode, myBinLocation == null ? null : myBinLocation.BinLocationCode, AppLogic.SelectedDeliveryLine.ItemCode, string.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
        }

        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive()) return;

            try
            {
                Screen.SetCursorToWait();
                if (Screen.HasTotalQuantity)
                {
                    // Totals are compared as formatted strings; on a mismatch a warning is shown,
                    // the screen stays open and the finally block still restores the cursor.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

                // An empty list deletes any lines prepared earlier for this delivery line, instead
                // of sending an empty batch.
                if (myBinLocationStocks.Count > 0)
                {
                    // Each row becomes one transaction parameter, and every row refers to the same
                    // delivery and line.
                    List<MobileTransactionParameters> mobileTransactions = new List<MobileTransactionParameters>();

                    foreach (BinLocationStockNormal oLocStock in myBinLocationStocks)
                    {
                        // ItemsPerUnit inverts the row's multiplier (1/12 gives 12), and a zero
                        // multiplier is sent as 1 so the division never fails.
                        mobileTransactions.Add(new MobileTransactionParameters
                        {
                            BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                            BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                            BaseDocType = Enums.VVDocumentType.VVDocumentTypeEnum.None,
                            BatchNum = null,
                            BinCode = oLocStock.BinLocationCode,
                            BinInternalNumber = oLocStock.BinInternalNumber,
                            CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                            CloseSourceLine = false,
                            DocEntry = int.MinValue,
                            DocLine = int.MinValue,
                            DocType = Enums.VVDocumentType.VVDocumentTypeEnum.Delivery,
                            EmployeeID = AppLogic.Me.Employee.EmployeeID,
                            HeadCode = AppLogic.CurrentCreateDeliveryTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateDeliveryTransactionHeadCode,
                            ItemCode = oLocStock.ItemCode,
                            ItemsPerUnit = oLocStock.QuantityMultiplier == 0.0M ? 1.0M : 1.0M / oLocStock.QuantityMultiplier,
                            OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                            PostingDate = DateTime.Now,
                            Quantity = oLocStock.OnHandQuantity,
                            SerialNumbers = null,
                            UoMAbsEntry = oLocStock.UoMEntry,
                            UoMCode = oLocStock.UoM,
                            WarehouseCode = AppLogic.SelectedDeliveryLine.WarehouseCode,
                        });
                    }

                    using (LMSServices client = new LMSServices())
                    {
                        string transGuid;
                        transGuid = client.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactions);
                        // A null or empty GUID counts as failure, so the screen stays open and the
                        // rows are kept.
                        if (string.IsNullOrEmpty(transGuid))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }
                        else
                        {
                            // The returned GUID becomes the head code, so later lines for this
                            // delivery are prepared under the same head.
                            AppLogic.CurrentCreateDeliveryTransactionHeadCode = transGuid;
                        }
                    }
                }
                else
                {
                    using (LMSServices client = new LMSServices())
                    {
                        // Deletion uses the line's transaction line code; if it fails, the screen
                        // stays open.
                        if (!client.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedDeliveryLine.TransactionLineCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLines"));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                // On failure the screen stays open; OnCancel_Clicked runs only after success.
                return;
            }
            finally
            {
                TrySetCursorToDefault();
            }
            // Reached only when no earlier return happened, so the screen closes only after the
            // rows were prepared or deleted.
            OnCancel_Clicked();
        }

        public override void OnCancel_Clicked()
        {
            // Set before the base cancel closes the screen, so the delivery lines screen can clear
            // its item.
            CreateDeliveryLinesEvents.EnableItemClear = true;
            base.OnCancel_Clicked();
        }

        public override void OnTextQuantity_Validating(string text)
        {
            // Validates the typed quantity against the delivery line's item.
            OnTextQuantity_Validating(text, AppLogic.SelectedDeliveryLine.Item);
        }
        #endregion
    }
}
