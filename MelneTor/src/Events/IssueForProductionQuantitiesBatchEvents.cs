/*
 * Runs the screen where batches, and bins when the warehouse uses them, are chosen for issue
 * against the selected production order line. The choices are kept in a local list of batch stock
 * rows, which is sent to the server as prepared transactions. Activation sets up the item, the
 * warehouse and any bin or batch carried over in AppLogic. OnReload then loads the rows when
 * needed, drops rows with no quantity, sets each row's multiplier and repaints the totals. Add and
 * Update check bin, batch and quantity, then change or append a row and reload; once the selected
 * total reaches the target they may call Done. Done posts every row, or deletes the prepared
 * transactions when the list is empty, and then closes through cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using VelmeDor;

namespace MelneTor.Events
{
	public class IssueForProductionQuantitiesBatchEvents : QuantitiesBatchBaseEvents
	{
		/// <summary>
		/// Casts the base screen to the issue-for-production interface; if a screen of another type
		/// is attached, the cast throws InvalidCastException.
		/// </summary>
		protected new IIssueForProductionQuantitiesBatchScreen Screen
		{
			get
			{
				return (IIssueForProductionQuantitiesBatchScreen) base.Screen;
			}
			set
			{
				base.Screen = value;
			}
		}

		/// <summary>
		/// Uses the chosen UoM group detail code and falls back to the line's UoM only when that
		/// code is null; an empty string is returned as it is.
		/// </summary>
		public override string UoM
		{
			get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.Me.SelectedProductionOrderLine.UoM; }
		}

		public override void OnActivate()
		{
			base.OnActivate();

			// Held true while code fills the fields and cleared only after OnReload has run.
			myPreventFocusChange = true;

			Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);
			myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
			// The quantity is reset to zero on every activation, not only the first.
			Quantity = 0;

			if(myFirstActivation)
			{
				ResetBinLocationField();
				FillFieldsByGS1128();
			}

			OnReload();

			myPreventFocusChange = false;

			// Cleared after OnReload because OnReload's fetch condition reads this flag on the
			// first pass.
			myFirstActivation = false;

			// The bin is applied before the batch. Bin validation may prefill a unique batch, and
			// the batch validation that follows clears it and sets the carried-over batch, so the
			// explicit batch wins.
			if(!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
			{
				Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
				OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
			}

			if(!String.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber))
			{
				Screen.SetBatch(AppLogic.Me.SelectedBatchNumber);
				OnTextBatch_Validating(AppLogic.Me.SelectedBatchNumber);
			}

			// Cleared so the same item and bin are not applied again on the next activation;
			// SelectedBatchNumber is cleared inside OnTextBatch_Validating instead.
			AppLogic.SelectedItem = null;
			AppLogic.Me.SelectedBinLocationCode = null;
		}

		public override void OnReload()
		{
			// Fallback label text for the UoM field, shown in the finally block when no UoM group
			// detail code is set.
			String itemUoM = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

			try
			{
				Screen.SetCursorToWait();
				using(LMSServices services = new LMSServices())
				{
					// Stocks are fetched from the server only when the list is null, or empty on
					// the first activation. Otherwise the local list, which may hold changes not
					// yet saved, is kept.
					if(myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
					{
						// Loads the stored mobile transactions for this order line, converted to
						// batch stock rows, with the production order as base type and issue for
						// production as target type.
						myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
					}
					// A null result becomes an empty list. Otherwise rows at or below zero are
					// dropped, so a row updated to 0 disappears on the next reload.
					if(myBinLocationStocks == null)
					{
						myBinLocationStocks = new List<BinLocationStockBatch>();
					}
					else
					{
						myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
					}

					if(myBinLocationStocks != null)
					{
						foreach(BinLocationStockBatch binStock in myBinLocationStocks)
						{
							// For a negative UoM group, the row is relabelled with the override
							// UoM code at multiplier 1; otherwise the multiplier comes from the
							// conversion for the row's item and UoM.
							if(AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
							{
								binStock.UoM = AppLogic.OverrideUoMCode;
								binStock.QuantityMultiplier = 1;
							}
							else
							{
								binStock.QuantityMultiplier = GetFromInventoryQtyMultiplier(binStock.ItemCode, binStock.UoM);
							}
						}
					}

					if(AppLogic.SelectedUoMGroupDetails == null)
					{
						FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
					}
				}

				Screen.FillDataRepeater(myBinLocationStocks);

				// Target total: the override quantity when it is nonzero, else planned minus
				// issued. For example, planned 10 and issued 4 give 6.
				decimal totalQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity;
				
				Screen.FillTotalQuantity(totalQuantity, TotalSelectedQuantity, GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);

				// Only warehouses without bins prefill a unique batch here; bin warehouses do it
				// in OnTextBinLocation_Validating once a bin is known.
				if(!myWarehouse.BinActivated)
				{
					String batch = null;

					if(AppLogic.Configuration.PrefillUniqueBatchesForIssues)
					{
						batch = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myWarehouse.WarehouseCode);
						if(!String.IsNullOrEmpty(batch))
						{
							myBatchNumber = batch;
							Screen.SetBatch(batch);
							Screen.FocusOnQuantity();
						}
					}
				}
			}
			catch(Exception ex)
			{
				// After an exception the finally block still sets the UoM text and runs the
				// quantity prefill.
				AppLogic.HandleException(ex);
			}
			finally
			{
				Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? itemUoM : SelectedUoMGroupDetailsUoMCode);

				AutoFillQuantity();

				this.TrySetCursorToDefault();
			}
		}

		/// <summary>
		/// Selects the first row when none is focused, then prefills the quantity as configured:
		/// None leaves it unchanged, One sets 1 and RemainingQuantity sets what is still missing.
		/// </summary>
		private void AutoFillQuantity()
		{
			if(mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
			{
				mySelectedBinLocationStock = myBinLocationStocks[0];
			}

			if(AppLogic.Me.SelectedProductionOrderLine == null || AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
			{
				return;
			}

			if(AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
			{
				Quantity = 1;
			}
			else if(AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
			{
				// Remaining amount in inventory UoM. For example, with no total field, planned 10,
				// issued 4 and 2.5 already selected, the result is 3.5; it is then scaled by the
				// multiplier for the current UoM.
				decimal totalQuantity = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity) - TotalSelectedQuantity;
				totalQuantity = totalQuantity * GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, this.UoM);

				// Going through QuantityFormat strings rounds the value to display precision
				// before it is assigned; a negative remainder is set to 0.
				double preciseQuantity = Double.Parse(totalQuantity.ToString(QuantityFormat));

				Quantity = Decimal.Parse(preciseQuantity.ToString(QuantityFormat)) < 0 ? 0 : Decimal.Parse(preciseQuantity.ToString(QuantityFormat));
			}
		}

		/// <summary>
		/// Appends a row built from the current batch, bin and quantity; the quantity is converted
		/// to inventory UoM. binStocks refers to the same list as myBinLocationStocks, which
		/// OnReload keeps non-null.
		/// </summary>
		protected void AddNewBinLocationStockToMyBinStocks()
		{
			List<BinLocationStockBatch> binStocks = myBinLocationStocks;

			BinLocationStockBatch newBinStock = new BinLocationStockBatch()
			{
				BatchNumber = myBatchNumber,
				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : Int32.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : String.Empty,
				ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
				ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
				ItemType = ItemType.Batch,
				OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity),
				UoM = UoM,
				WarehouseCode = myWarehouse.WarehouseCode
			};

			binStocks.Add(newBinStock);
		}

		/// <summary>
		/// The UoM picker needs a selected line, because it lists the UoMs of that line's item.
		/// </summary>
		public override void OnTextUoM_Pressed()
		{
			if(AppLogic.Me.SelectedProductionOrderLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
		}

		/// <summary>
		/// Adds the entered quantity to a matching row or creates a new row. A zero quantity is
		/// ignored with no message. A negative quantity is allowed so long as an existing row does
		/// not drop below zero.
		/// </summary>
		public override void OnButtonAdd_Click()
		{
			if(!IsServerConnectionAlive()) { return; }

			if(myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}

			if(myBatchNumber == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
				return;
			}

			if(myQuantity == 0)
			{
				return;
			}

			decimal quantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

			BinLocationStockBatch binStock = GetBinStockIfAlreadyAdded();
			// For example, a row holding 5 rejects -6; -5 leaves 0, and OnReload then removes the
			// row.
			if(binStock != null && binStock.OnHandQuantity + quantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			// The amount passed to the availability check is GetSelectedQuantity(true) plus the
			// converted quantity.
			if(!QuantitiesAvailable(GetSelectedQuantity(true) + quantity))
			{
				return;
			}

			try
			{
				if(binStock != null)
				{
					binStock.OnHandQuantity += quantity;
				}
				else
				{
					AddNewBinLocationStockToMyBinStocks();
				}

				// The list is already non-null and the first activation is over, so this reload
				// only repaints and prefills, with no server fetch.
				OnReload();

				// The quantity is cleared only when prefill is None; otherwise the
				// AutoFillQuantity run inside OnReload has already set the next value.
				if(AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
				{
					Quantity = 0;
				}

				myBatchNumber = null;

				Screen.SetOKButtonText(VelmeDor.L.Update);
				Screen.ClearBatchNumber();
				Screen.FocusOnBatchNumber();
				Screen.ClearSpecialFields();

				// May call OnButtonDone_Click, which posts the rows and closes the screen.
				CheckQuantitiesDone();
			}
			catch(Exception ex)
			{
				AppLogic.HandleException(ex);
			}
 		}

		/// <summary>
		/// Sets a row's quantity to the entered value instead of adding to it. Zero is accepted and
		/// removes the row on reload; only negative values are rejected.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
			if(!IsServerConnectionAlive()) { return; }

			if(myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}

			if(myBatchNumber == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Batch"));
				return;
			}

			if(myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			decimal quantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

			// The availability check is skipped for zero. Otherwise the amount checked is
			// SelectedQuantity plus the new quantity minus GetSelectedQuantity(false).
			if(quantity != Decimal.Zero && !QuantitiesAvailable(SelectedQuantity + quantity - GetSelectedQuantity(false)))
			{
				return;
			}

			try
			{
				BinLocationStockBatch binStock = GetBinStockIfAlreadyAdded();
				if(binStock != null)
				{
					binStock.OnHandQuantity = quantity;
				}
				else
				{
					AddNewBinLocationStockToMyBinStocks();
				}

				OnReload();

				if(AppLogic.Configuration.PrefillQtyForIssueForProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
				{
					Quantity = 0;
				}

				myBatchNumber = null;

				Screen.SetOKButtonText(VelmeDor.L.Update);
				Screen.ClearBatchNumber();
				Screen.FocusOnBatchNumber();
				Screen.ClearSpecialFields();

				CheckQuantitiesDone();
			}
			catch(Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Finishes the screen automatically unless configured not to. With a total field, both
		/// totals must match as QuantityFormat strings, so differences below its precision are
		/// ignored. Without one, the selected total must reach the remaining planned minus issued
		/// quantity.
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if(AppLogic.Configuration.DontCloseScreensWithCompletedQty)
			{
				return;
			}

			if(Screen.HasTotalQuantity)
			{
				decimal totalSelectedQty = TotalSelectedQuantity;

				if(totalSelectedQty.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
				OnButtonDone_Click();
			}
			}
			else
			{
				decimal totalSelectedQty = TotalSelectedQuantity;

				if(Decimal.Parse(totalSelectedQty.ToString(QuantityFormat)) >= Decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity).ToString(QuantityFormat)))
				{
					OnButtonDone_Click();
			}
		}
		}

		/// <summary>
		/// Checks availability for this line's item, warehouse, order entry and line number, with
		/// production order as the document type.
		/// </summary>
		private bool QuantitiesAvailable(decimal neededQuantity)
		{
			return QuantitiesAvailable(neededQuantity, 
				AppLogic.Me.SelectedProductionOrderLine.ItemNo, 
				myWarehouse.WarehouseCode, 
				AppLogic.Me.SelectedProductionOrder.AbsEntry, 
				AppLogic.Me.SelectedProductionOrderLine.LineNumber,
				VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder));
		}

		public void OnFindStocks_Pressed()
		{
			if(!IsServerConnectionAlive()) { return; }

			// A missing bin is passed as null, so the stock search is not limited to a bin.
			AppLogic.NewStockInfoScreen(AppLogic.Me.SelectedProductionOrderLine.Warehouse, myBinLocation == null ? null : myBinLocation.BinLocationCode, AppLogic.Me.SelectedProductionOrderLine.ItemNo, myBatchNumber, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
		}

		/// <summary>
		/// With a total field, Done refuses unless the selected total matches the override quantity
		/// exactly. It then posts one transaction line per row, or deletes the prepared
		/// transactions for the line when no rows remain.
		/// </summary>
		public override void OnButtonDone_Click()
		{
			if(!IsServerConnectionAlive()) { return; }

			try
			{
				Screen.SetCursorToWait();
				if(Screen.HasTotalQuantity)
				{
					decimal totalSelectedQty = TotalSelectedQuantity;

					if(totalSelectedQty.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}

				{
					if(myBinLocationStocks.Count > 0)
					{
						List<MobileTransactionParameters> mobileParameters = new List<MobileTransactionParameters>();

						foreach(BinLocationStockBatch binStock in myBinLocationStocks)
						{
							// Quantity is the row's on-hand value, held in inventory UoM, and is
							// sent with the row's UoM code.
							mobileParameters.Add(new MobileTransactionParameters()
							{
								BaseDocEntry = AppLogic.Me.SelectedProductionOrder.AbsEntry,
                                BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
								BaseDocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
								BatchNum = binStock.BatchNumber,
								BinCode = binStock.BinLocationCode,
								BinInternalNumber = binStock.BinInternalNumber,
								CloseSourceLine = false,
								DocEntry = Int32.MinValue,
								DocLine = Int32.MinValue,
								DocType = BXMobileLMSData.Enums.VVDocumentType.VVDocumentTypeEnum.IssueForProduction,
								EmployeeID = AppLogic.Me.Employee.EmployeeID,
								HeadCode = String.Empty,
								ItemCode = binStock.ItemCode,
								OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
								PostingDate = DateTime.Now,
								Quantity = binStock.OnHandQuantity,
								SerialNumbers = null,
								UoMCode = binStock.UoM,
								WarehouseCode = binStock.WarehouseCode
							});
						}

						using(LMSServices services = new LMSServices())
						{
							String msg = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileParameters);
							// A null or empty reply from the server counts as failure, and the
							// screen stays open.
							if(String.IsNullOrEmpty(msg))
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfProductionOrderLinesFailed"));
								return;
							}
						}
					}
					else
					{
						using(LMSServices services = new LMSServices())
						{
							Boolean ok = services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrder.AbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.IssueForProduction));
							if(!ok)
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
								return;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				AppLogic.HandleException(ex);
				return;
			}
			finally
			{
				this.TrySetCursorToDefault();
			}

			// Reached only on success, because every failure path returns earlier.
			OnCancel_Clicked();
		}

		/// <summary>
		/// Clears the previous batch first, so a failed lookup leaves no batch set. Empty text
		/// clears the field and is accepted. Exceptions are handled, but the method still returns
		/// true.
		/// </summary>
		public override bool OnTextBatch_Validating(String batchText)
		{
			try
			{
				AppLogic.Me.SelectedBatchNumber = null;
				myBatchNumber = null;

				if(String.IsNullOrEmpty(batchText))
				{
					Screen.ClearBatchNumber();
					return true;
				}

				using(LMSServices services = new LMSServices())
				{
					String batchToGet = null;

					AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
					// A batch barcode must name the line's item and carry a batch number; any
					// other decoded value is used as the batch code as it is.
					if(AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
					{
						if(!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return false;
						}

						if(String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
							myBatchNumber = null;
							Screen.ClearBatchNumber();
							return false;
						}

						batchToGet = AppLogic.Me.BarCodeDecoded.BatchNumber;
					}
					else
					{
						// When decoding yields null, the lookup runs with an empty code.
						batchToGet = AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value;
					}

					Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrderLine.ItemNo, batchToGet);
					if(batch == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", batchToGet));
						Screen.FocusOnBatchNumber();
						return false;
					}

					myBatchNumber = batch.BatchNumber;

					// Only for batch barcodes is the field rewritten with the resolved batch, and
					// a nonzero quantity in the barcode is applied.
					if(AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
					{
						Screen.SetBatch(myBatchNumber);
						if(AppLogic.Me.BarCodeDecoded.Quantity != 0)
						{
							Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
						}
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				AppLogic.HandleException(ex);
				return true;
			}
		}

		/// <summary>
		/// Clears the current bin first. A found bin is shown as its code plus description and
		/// switches myWarehouse to the bin's warehouse.
		/// </summary>
		public override bool OnTextBinLocation_Validating(String code)
		{
			try
			{
				myBinLocation = null;

				if(String.IsNullOrEmpty(code))
				{
					ResetBinLocationField();
					return true;
				}

				BinLocation binLocation = GetBinLocation(code);

				if(binLocation == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
					Screen.FocusOnBinLocation();
					return false;
				}


				Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));
				myBinLocation = binLocation;
				myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);

				String batch = null;

				if(AppLogic.Configuration.PrefillUniqueBatchesForIssues)
				{
					// With prefill on, a batch that is unique in the bin is filled in and focus
					// moves to the quantity field.
					batch = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myBinLocation == null ? myWarehouse.WarehouseCode : myBinLocation.BinLocationCode);
					if(!String.IsNullOrEmpty(batch))
					{
						myBatchNumber = batch;
						Screen.SetBatch(batch);
						Screen.FocusOnQuantity();
					}
				}

				return true;
			}
			catch(Exception ex)
			{
				AppLogic.HandleException(ex);
				return false;
			}
		}

		public override void OnTextQuantity_Validating(String text)
		{
            // Checks the typed quantity against the line's item.
            OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrderLine.Item);
		}

		public override void OnFocused_Changed(BinLocationStockBatch batchStock)
		{
			base.OnFocused_Changed(batchStock);
			// A newly focused row can change the remaining amount, so the quantity prefill runs
			// again.
			AutoFillQuantity();
		}
	}
}
