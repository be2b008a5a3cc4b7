/*
 * Drives the screen where batch quantities are picked for one delivery line. It keeps a working
 * list of bin and batch stock entries, first filled from the transactions already prepared on the
 * server for the line. Add and Update change that list in place and then call OnReload, which
 * drops empty entries and redraws the list and totals. Done sends the whole list to the server as
 * mobile transaction lines, or deletes the prepared lines when the list is empty. The batch field
 * can be filled from a decoded barcode, from a unique batch found for the chosen bin, or from
 * values that another screen left on AppLogic.Me. Quantities are kept in inventory UoM, and the
 * fields inherited from the base class (myBatchNumber, myBinLocation, myWarehouse, myQuantity,
 * myFirstActivation) carry the current input between handlers.
 */
namespace MelneTor.Events
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using AppLogicBaseCustomization;

	using BLServicesBaseInterfaces;
	using BXMobileLMSData;
	using BXMobileLMSData.Enums;

    public class CreateDeliveryQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        /// <summary>
        /// Gives the base Screen the delivery-specific type so calls such as SetItem, SetBatch and
        /// FillDataRepeater can be made. The getter casts, so a screen of any other type throws
        /// InvalidCastException on first access.
        /// </summary>
        protected new MelneTor.Screens.ICreateDeliveryQuantitiesBatchScreen Screen
        {
            get { return (MelneTor.Screens.ICreateDeliveryQuantitiesBatchScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Prefers the UoM code picked from the item's UoM group. It falls back to the delivery
        /// line's UoM only when that code is null, because ?? tests for null only and returns an
        /// empty string unchanged.
        /// </summary>
        public override string UoM
        {
            get
            {
                return (SelectedUoMGroupDetailsUoMCode)
                    ?? AppLogic.SelectedDeliveryLine.UoM;
            }
        }

        #region Custom Events methods

        /// <summary>
        /// The inherited focus flag stays set while the header, warehouse and quantity are filled
        /// and the list is reloaded. It is cleared again afterwards.
        /// </summary>
        public override void OnActivate()
		{
            base.OnActivate();

            myPreventFocusChange = true;
            Screen.SetItem(AppLogic.SelectedDeliveryLine.ItemCode + " * " + AppLogic.SelectedDeliveryLine.ItemName);
            myWarehouse = GetWarehouse(AppLogic.SelectedDeliveryLine.WarehouseCode);
            Quantity = 0;

            // Resetting the bin field and the GS1-128 prefill run only on the first activation, so
            // later activations skip them.
            if (myFirstActivation)
            {
                ResetBinLocationField();
                FillFieldsByGS1128();
            }

            OnReload();
            myPreventFocusChange = false;

            // Cleared only after OnReload, because OnReload reads this flag to decide whether
            // stocks are fetched from the server.
            myFirstActivation = false;

            // A bin code chosen on another screen is run through the same validation as typed
            // input, so it can still prefill a unique batch.
            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
            {
                Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
                OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
            }

            if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
            {
                Screen.SetBatch(AppLogic.Me.SelectedBatchNumber);
                OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
            }

            // These handoff values are cleared after use so that the next activation does not
            // apply them again.
            AppLogic.SelectedItem = null;
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
        }

        /// <summary>
        /// The UoM used for the total display is the override UoM when one is set, otherwise the
        /// item's inventory UoM name. Each reload applies the multipliers again and fills the
        /// repeater from the current list.
        /// </summary>
        public override void OnReload()
        {
            var tempUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode)
                            ? AppLogic.SelectedDeliveryLine.Item.InventoryUoMName
                            : AppLogic.OverrideUoMCode;

            try
            {
                Screen.SetCursorToWait();

                using (LMSServices ws = new LMSServices())
                {
                    // Stocks are loaded from the server only on the first activation while the list
                    // is empty. After that it is the working copy that Add and Update change, even
                    // when emptied, and a reload must not overwrite it.
                    if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
                        myBinLocationStocks = ws.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx,
                            string.IsNullOrEmpty(AppLogic.SelectedDeliveryLine.TransactionLineCode)
                                ? "-666"
                                : AppLogic.SelectedDeliveryLine.TransactionLineCode);

                    // A null result from the server becomes an empty list. Otherwise entries with
                    // zero or negative on-hand quantity are removed, so an Update that sets a
                    // batch to 0 takes it out of the list on this reload.
                    if (myBinLocationStocks == null)
						myBinLocationStocks = new List<BinLocationStockBatch>();
                    else
                        myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);

                    if (myBinLocationStocks != null)
                        foreach (var stock in myBinLocationStocks)
                        {
                            // For an item with no UoM group, the multiplier is the inverse of the
                            // line's units per measure. For example, ItemsUnitMsr 12 gives 1/12,
                            // so 24 inventory units show as 2.
                            if (AppLogic.SelectedDeliveryLine.Item.UoMGroup < 0)
                            {
                                // item without UoM group fill quantity multiplier
                                // by selected UoM or inventory UoM

                                stock.UoM = AppLogic.OverrideUoMCode;

                                if (string.IsNullOrEmpty(stock.UoM))
                                    stock.UoM = AppLogic.SelectedDeliveryLine.Item.InventoryUoMName;

                                stock.QuantityMultiplier = 1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr;
                            }
                            else
                            {
                                // For an item with a UoM group, the multiplier comes from the
                                // group lookup for the entry's own UoM.
                                stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
                            }
                        }

                    // ensure inventory uom object
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode);
                }

                // Runs even when the list is empty, so deleted entries disappear from the screen.
                Screen.FillDataRepeater(myBinLocationStocks);

                // Chosen the same way as the per-entry multiplier: a group lookup for the display
                // UoM when group details exist, otherwise 1 divided by units per measure.
                var qtyMultiplier = AppLogic.SelectedUoMGroupDetails != null
                                        ? GetFromInventoryQtyMultiplier(AppLogic.SelectedDeliveryLine.ItemCode, tempUoM)
                                        : (1 / AppLogic.SelectedDeliveryLine.ItemsUnitMsr);
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, qtyMultiplier, tempUoM);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
            finally
            {
                // Sits in finally so the UoM label is set and the cursor restored even when
                // loading failed and the exception was handled.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? tempUoM : SelectedUoMGroupDetailsUoMCode);
                TrySetCursorToDefault();
            }
		}

        /// <summary>
        /// Builds a new entry from the current input. When the warehouse is not bin-managed,
        /// Int32.MinValue and an empty code stand for "no bin". The quantity is converted to
        /// inventory UoM the same way as in Add and Update: without group details, 2 units with
        /// ItemsUnitMsr 12 are stored as 24.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            myBinLocationStocks.Add(new BinLocationStockBatch
            {
                BatchNumber = myBatchNumber,
                BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : Int32.MinValue,
                BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
                ItemCode = AppLogic.SelectedDeliveryLine.ItemCode,
                ItemName = AppLogic.SelectedDeliveryLine.ItemName,
                ItemType = ItemType.Batch,
                OnHandQuantity = (AppLogic.SelectedUoMGroupDetails != null) ?
                                    SelectedUoMToInventoryUoM(AppLogic.SelectedDeliveryLine.ItemCode, myQuantity) :
                                    (myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr),
                UoMEntry = (AppLogic.SelectedUoMGroupDetails != null) ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedDeliveryLine.UoMEntry,
                UoM = UoM,
                WarehouseCode = myWarehouse.WarehouseCode
            });
        }

        #endregion

        #region Handle Events methods

        public override void OnTextUoM_Pressed()
        {
            if (AppLogic.SelectedDeliveryLine == null)
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
            else
                OpenUoMSelectionForItem(AppLogic.SelectedDeliveryLine.ItemCode);
        }
		
        /// <summary>
        /// Checks run in this order: live connection, bin when the warehouse is bin-managed, batch,
        /// then quantity. A zero quantity returns silently with no message. A negative quantity can
        /// reduce an existing entry, so the per-entry check below keeps the entry at zero or more:
        /// 10 on hand with -4 leaves 6, while -12 would give -2 and is rejected.
        /// </summary>
        public override void OnButtonAdd_Click()
		{
            if (!IsServerConnectionAlive())
                return;

            if (myWarehouse.BinActivated
                && myBinLocation == null
            )
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity == 0)
                return;

            var quantityInInventoryUoM = (AppLogic.SelectedUoMGroupDetails != null) ?
                                            SelectedUoMToInventoryUoM(
                                                    AppLogic.SelectedDeliveryLine.ItemCode,
                                                    myQuantity
                                            ) :
                                            (myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr);

            BinLocationStockBatch binStock = GetBinStockIfAlreadyAdded();
            if (binStock != null
                && binStock.OnHandQuantity + quantityInInventoryUoM < 0
            )
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // jei kiekis tikrinamas ir jis neislenda uz ribu
            if (!QuantitiesAvailable(GetSelectedQuantity(true) + quantityInInventoryUoM))
                return;

            try
            {
                // Add accumulates. A bin and batch pair already in the list has its quantity
                // increased rather than getting a second entry.
                if (binStock != null)
                    binStock.OnHandQuantity += quantityInInventoryUoM;
                else
                    AddNewBinLocationStockToMyBinStocks();

                // Redraws the list and totals, and removes the entry if the addition brought it to
                // zero.
                OnReload();

                // Input is cleared and focus moves to the batch field, ready for the next scan.
                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

				// The totals are compared as strings formatted with QuantityFormat, so differences
				// below the display precision count as equal. When they match, the screen
				// completes itself unless the configuration turns this off.
				if (Screen.HasTotalQuantity)
					if(TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
						OnButtonDone_Click();
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}
		
		/// <summary>
		/// Update differs from Add in that it replaces the entry's quantity instead of adding to
		/// it. Zero is accepted, and the next reload then removes the entry; negative quantities
		/// are rejected.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
            if (!IsServerConnectionAlive())
                return;

            if (myWarehouse.BinActivated
                && myBinLocation == null
            )
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
                return;
            }

            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Converted to inventory UoM by the same rule as Add, so the value written to the
            // entry is in inventory units.
            var quantityInInventoryUoM = (AppLogic.SelectedUoMGroupDetails != null) ?
                                            SelectedUoMToInventoryUoM(
                                                    AppLogic.SelectedDeliveryLine.ItemCode,
                                                    myQuantity
                                            ) :
                                            (myQuantity * AppLogic.SelectedDeliveryLine.ItemsUnitMsr);

            // jei kiekis tikrinamas ir jis neislenda uz ribu
            if (quantityInInventoryUoM != 0.0000M
                && !QuantitiesAvailable(TotalSelectedQuantity + quantityInInventoryUoM - GetSelectedQuantity(false))
            )
                return;

            try
            {
                BinLocationStockBatch binStock = GetBinStockIfAlreadyAdded();
                // The entry's quantity is overwritten: an entry holding 10 and updated with 3 ends
                // at 3. When no matching entry exists, a new one is added.
                if (binStock != null)
                    binStock.OnHandQuantity = quantityInInventoryUoM;

                else
                    AddNewBinLocationStockToMyBinStocks();

                // Reloading here is what drops an entry that was updated to zero.
                OnReload();

                Quantity = 0;
                myBatchNumber = null;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                // Uses the same formatted-total auto-complete rule as Add.
                if (Screen.HasTotalQuantity)
                    if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat) && !AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                        OnButtonDone_Click();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
		}

        /// <summary>
        /// Calls the base availability check with the selected delivery line's item, warehouse and
        /// base document reference.
        /// </summary>
        private bool QuantitiesAvailable(decimal neededQuantity)
        {
            return QuantitiesAvailable(
                    neededQuantity,
                    AppLogic.SelectedDeliveryLine.ItemCode,
                    AppLogic.SelectedDeliveryLine.WarehouseCode,
                    AppLogic.SelectedDeliveryLine.BaseEntry,
                    AppLogic.SelectedDeliveryLine.BaseLine,
                    AppLogic.SelectedDeliveryLine.BaseType
            );
        }
		
        /// <summary>
        /// Done is refused while a shown total differs from the required quantity. The early
        /// returns inside try skip OnCancel_Clicked, so the screen stays open on a warning or a
        /// server failure.
        /// </summary>
        public override void OnButtonDone_Click()
		{
            if (!IsServerConnectionAlive())
                return;

            try
            {
                Screen.SetCursorToWait();

                if (Screen.HasTotalQuantity && TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                    return;
                }

                // Each list entry becomes one transaction line. HeadCode passes on the current
                // transaction head code, or an empty string when there is none.
                if (myBinLocationStocks.Count > 0)
                {
                    //sukuriame eilutes
                    List<MobileTransactionParameters> mobileTranParams = new List<MobileTransactionParameters>();
                    foreach (var batch in myBinLocationStocks)
                    {
                        // ItemsPerUnit is the inverse of the entry's multiplier, so 0.25 gives 4.
                        // A zero multiplier falls back to 1 so no division by zero occurs.
                        mobileTranParams.Add(
                            new MobileTransactionParameters
                            {
                                BaseDocEntry = AppLogic.Me.SelectedDelivery.DocEntry,
                                BaseDocLine = AppLogic.SelectedDeliveryLine.LineNumber,
                                BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
                                BatchNum = batch.BatchNumber,
                                BinCode = batch.BinLocationCode,
                                BinInternalNumber = batch.BinInternalNumber,
                                CardCode = AppLogic.Me.SelectedDelivery.CardCode,
                                CloseSourceLine = false,
                                DocEntry = Int32.MinValue,
                                DocLine = Int32.MinValue,
                                DocType = VVDocumentType.VVDocumentTypeEnum.Delivery,
                                EmployeeID = AppLogic.Me.Employee.EmployeeID,
                                HeadCode = AppLogic.CurrentCreateDeliveryTransactionHeadCode == null ? String.Empty : AppLogic.CurrentCreateDeliveryTransactionHeadCode,
                                ItemCode = batch.ItemCode,
                                ItemsPerUnit = batch.QuantityMultiplier == 0.0000M ? 1.0M : (1.0M / batch.QuantityMultiplier),
                                OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
                                PostingDate = DateTime.Now,
                                Quantity = batch.OnHandQuantity,
                                SerialNumbers = null,
                                UoMAbsEntry = batch.UoMEntry,
                                UoMCode = batch.UoM,
                                WarehouseCode = AppLogic.SelectedDeliveryLine.WarehouseCode
                            }
                        );
                    }
                    using (LMSServices ws = new LMSServices())
                    {
                        // An empty or null code from the server counts as failure. Otherwise the
                        // code is kept so later calls pass it on as HeadCode.
                        string transCode = ws.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTranParams);
                        if (string.IsNullOrEmpty(transCode))
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
                            return;
                        }

                        AppLogic.CurrentCreateDeliveryTransactionHeadCode = transCode;
                    }
                }
                else
                {
                    //istriname visas eilutes
                    using (LMSServices ws = new LMSServices())
                    {
                        // An empty list means every batch was removed, so the lines already
                        // prepared for this delivery line are deleted on the server instead.
                        bool result = ws.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedDeliveryLine.TransactionLineCode);
                        if (!result)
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
				// Returning here keeps the screen open after a handled exception; finally still
				// restores the cursor.
				return;
			}
            finally
            {
                TrySetCursorToDefault();
            }

			// Reached only when preparing or deleting succeeded, and it leaves the screen through
			// the cancel path.
			OnCancel_Clicked();
		}

		/// <summary>
		/// myBatchNumber is cleared first, so any failed check leaves no batch selected and Add or
		/// Update then asks for one. Empty text is accepted as valid.
		/// </summary>
		public override bool OnTextBatch_Validating(string batchText)
		{
			try
			{
				myBatchNumber = null;

				if (string.IsNullOrEmpty(batchText)) return true;

				using (LMSServices ws = new LMSServices())
				{
					AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

					string batchNumber;
					// A batch barcode must name the line's item and carry a batch number. For any
					// other decode result, its Value is used, or an empty string when decoding
					// returned nothing.
					if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
					{
						if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedDeliveryLine.ItemCode))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return false;
						}

						if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return false;
						}

						batchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
					}
					else
					{
						batchNumber = (AppLogic.Me.BarCodeDecoded != null)
										? AppLogic.Me.BarCodeDecoded.Value
										: "";
					}

					// check if batch exists
					Batch batch = ws.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.SelectedDeliveryLine.ItemCode, batchNumber);
					// The batch must exist on the server for the line's item; otherwise focus
					// returns to the batch field.
					if (batch == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", batchNumber));
						Screen.FocusOnBatchNumber();
						return false;
					}

                    myBatchNumber = batch.BatchNumber;

                    // Only a batch barcode writes the batch back to the field, and only a non-zero
                    // barcode quantity replaces the entered quantity.
                    if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    {
                        Screen.SetBatch(myBatchNumber);
                        if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                            Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    }
                }
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}

			// Also returned after a handled exception, with myBatchNumber possibly still null.
			return true;
        }

        public override bool OnTextBinLocation_Validating(string code)
        {
            // The base validation runs first and its result is ignored; this override always
            // returns true.
            base.OnTextBinLocation_Validating(code);

            try
            {
                string prefilledBatch = null;

                if (AppLogic.Configuration.PrefillUniqueBatchesForIssues)
                {
                    // Looks for a unique batch by bin code when the warehouse is bin-managed, and
                    // by warehouse code otherwise.
                    prefilledBatch = GetUniqueBatchForItemAndBinOrWarehouse(
                                                    AppLogic.SelectedDeliveryLine.ItemCode,
                                                    myWarehouse.BinActivated
                                                            ? code
                                                            : myWarehouse.WarehouseCode
                    );

                    // A prefilled batch is assigned directly, without the server check in
                    // OnTextBatch_Validating, and focus jumps to quantity.
                    if (!string.IsNullOrEmpty(prefilledBatch))
                    {
                        myBatchNumber = prefilledBatch;
                        Screen.SetBatch(prefilledBatch);
                        Screen.FocusOnQuantity();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }

            return true;
        }

        public override void OnCancel_Clicked()
        {
            // Sets the static flag on the delivery lines events before the base cancel runs.
            CreateDeliveryLinesEvents.EnableItemClear = true;
            base.OnCancel_Clicked();
        }

        public override void OnTextQuantity_Validating(string text)
        {
            // Passes the delivery line's item so the base quantity validation can use it.
            OnTextQuantity_Validating(text, AppLogic.SelectedDeliveryLine.Item);
        }

        public void OnFindStocks_Pressed()
		{
            if (!IsServerConnectionAlive())
                return;

            // Opens the stock info screen filtered by the line's warehouse and item and by the
            // current bin and batch. The bin is null when none is chosen. Configuration decides
            // whether location and batch can be selected there.
            AppLogic.NewStockInfoScreen(
                                        AppLogic.SelectedDeliveryLine.WarehouseCode,
										myBinLocation != null ? myBinLocation.BinLocationCode : null,
										AppLogic.SelectedDeliveryLine.ItemCode,
										myBatchNumber,
										AppLogic.Configuration.AllowSelectingFindStocksLocation,
										AppLogic.Configuration.AllowSelectingFindStocksBatch
										);
        }

		#endregion
	}
}
