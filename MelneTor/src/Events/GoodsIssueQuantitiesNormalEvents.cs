/*
 * Runs the quantity-entry step for one goods issue line. It keeps a local list of per-bin stock
 * entries, first loaded from the server's prepared mobile transactions for the line, and lets the
 * user add to or overwrite a bin's quantity after converting it to inventory units and checking
 * availability. OnActivate sets myWarehouse before anything reads BinActivated. Add and Update
 * change myBinLocationStocks and then call OnReload, which drops empty entries, resets UoM
 * multipliers and redraws the list and totals. Done sends the list to the server as transaction
 * parameters, or deletes the line's prepared transactions when the list is empty, and closes the
 * screen only on success.
 */
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSConfigService;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
	public class GoodsIssueQuantitiesNormalEvents : QuantitiesNormalBaseEvents
	{
		/// <summary>
		/// Use this for type casting
		/// </summary>
		protected new IGoodsIssueQuantitiesNormalScreen Screen
		{
			get { return (IGoodsIssueQuantitiesNormalScreen)base.Screen; }
			set { base.Screen = value; }
		}

		public override string UoM
		{
			// A UoM chosen from the UoM group details takes precedence; otherwise the goods issue
			// line's own UoM code is used.
			get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsIssueLine.UoMCode; }
		}

		public override void OnActivate()
		{
			base.OnActivate();

			// Kept true while the fields are filled and OnReload runs, then cleared.
			myPreventFocusChange = true;
			Screen.SetItem(AppLogic.SelectedGoodsIssueLine.ItemCode + " * " + AppLogic.SelectedGoodsIssueLine.ItemName);
			// Add, Update and new stock entries read myWarehouse.BinActivated, so it must be set
			// before any of them run.
			myWarehouse = GetWarehouse(AppLogic.SelectedGoodsIssueLine.WarehouseCode);
			Quantity = 0;

			// The bin field reset and the GS1-128 prefill happen only on the first activation, so
			// later activations keep what was entered.
			if (myFirstActivation)
			{
				ResetBinLocationField();
				FillFieldsByGS1128();
			}

			OnReload();
			myPreventFocusChange = false;
			myFirstActivation = false;

			//set Bin Location if it has alredy been selected
			if (!String.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
			{
				// A bin code selected elsewhere is put in the field and run through the same
				// validation as typed input.
				Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
				OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
			}

			//null out selected item and bin
			AppLogic.SelectedItem = null;
			// Both selections are cleared so the next activation does not apply them again.
			AppLogic.Me.SelectedBinLocationCode = null;
		}

		public override void OnReload()
		{
			// Computed before the try block so the finally block can still label the UoM after an
			// error.
			string overrideUoM = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
			try
			{
				Screen.SetCursorToWait();

				using (var services = new LMSServices())
				{
					// Stocks are loaded from the server only when the local list is null, or empty
					// on the first activation, so lines added or emptied locally are not
					// overwritten.
					if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
						myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx, String.IsNullOrEmpty(AppLogic.SelectedGoodsIssueLine.TransactionLineCode) ? "-666" : AppLogic.SelectedGoodsIssueLine.TransactionLineCode);

					// Entries with zero or negative on-hand quantity are removed here, which is
					// how an Update to 0 deletes a bin's entry.
					if (myBinLocationStocks == null)
						myBinLocationStocks = new List<BinLocationStockNormal>();
					else
						myBinLocationStocks.RemoveAll((BinLocationStockNormal stock) => { return ((BinLocationStock)stock).OnHandQuantity <= 0; });

					if (myBinLocationStocks != null)
					{
						foreach (BinLocationStockNormal binStock in myBinLocationStocks)
						{
							#region Set fromInvQtyMultiplier and UoM for myBinLocationStocks
							// A negative UoMGroup means the item has no UoM group: the entry takes
							// the override or inventory UoM, and the multiplier is the inverse of
							// ItemsUnitMsr, e.g. 12 items per unit gives 1/12.
							if (AppLogic.SelectedGoodsIssueLine.Item.UoMGroup < 0)
							{
								binStock.UoM = AppLogic.OverrideUoMCode;
								if (String.IsNullOrEmpty(binStock.UoM))
									binStock.UoM = AppLogic.SelectedGoodsIssueLine.Item.InventoryUoMName;
								binStock.QuantityMultiplier = (1 / AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr);
							}
							else
								binStock.QuantityMultiplier = GetFromInventoryQtyMultiplier(binStock.ItemCode, binStock.UoM);
							#endregion
						}
					}

					#region Set fromInvQtyMultiplier and UoMGroupUoMCode
					if (AppLogic.SelectedUoMGroupDetails == null)
						FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode);
					#endregion
				}

				Screen.FillDataRepeater(myBinLocationStocks);

				// Without UoM group details the line's ItemsUnitMsr sets the multiplier; otherwise
				// the group lookup for overrideUoM does.
				decimal qtyMultiplier = AppLogic.SelectedUoMGroupDetails == null ? (1 / AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr) : GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsIssueLine.ItemCode, overrideUoM);
				Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, qtyMultiplier, overrideUoM);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs in finally so the UoM label is updated even when loading fails.
				Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? overrideUoM : SelectedUoMGroupDetailsUoMCode);
				TrySetCursorToDefault();
			}
		}

		private void AddNewBinLocationStockToMyBinStocks()
		{
			// Quantity is stored in inventory units: with no UoM group details, 3 entered at 12
			// items per unit gives 36. Bin fields are filled only in bin-activated warehouses;
			// otherwise int.MinValue and an empty code are used.
			myBinLocationStocks.Add(new BinLocationStockNormal
			{
				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : String.Empty,
				FrozenByDocument = 0,
				IsFrozen = false,
				ItemCode = AppLogic.SelectedGoodsIssueLine.ItemCode,
				ItemName = AppLogic.SelectedGoodsIssueLine.ItemName,
				ItemType = ItemType.Normal,
				OnHandQuantity = AppLogic.SelectedUoMGroupDetails == null ? myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity),
				UoMEntry = AppLogic.SelectedUoMGroupDetails == null ? AppLogic.SelectedGoodsIssueLine.UoMEntry : AppLogic.SelectedUoMGroupDetails.UoMAbsEntry,
				UoM = UoM,
				WarehouseCode = myWarehouse.WarehouseCode
			});
		}

		public override void OnTextUoM_Pressed()
		{
			if (AppLogic.SelectedGoodsIssueLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			OpenUoMSelectionForItem(AppLogic.SelectedGoodsIssueLine.ItemCode);
		}

		/// <summary>
		/// Adds the entered quantity to the bin's existing entry or creates a new one. A negative
		/// entry can reduce a bin but not below zero: 10 on hand plus -4 gives 6, while -12 is
		/// rejected. A zero quantity returns without a message.
		/// </summary>
		public override void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			#region Validations
			if (myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}
			if (myQuantity == 0)
				return;


			decimal qty2Inv = AppLogic.SelectedUoMGroupDetails == null ? myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity);
			BinLocationStockNormal binStock = GetBinStockIfAlreadyAdded();
			if (binStock != null && binStock.OnHandQuantity + qty2Inv < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}
			// Availability is checked for the bin's new total, not just for the delta being added.
			if (!QuantitiesAvailable(GetSelectedQuantity(true) + qty2Inv))
				return;
			#endregion

			try
			{
				if (binStock != null)
					binStock.OnHandQuantity += qty2Inv;
				else
					AddNewBinLocationStockToMyBinStocks();

				OnReload();
				ResetBinLocationField();

				Quantity = 0;

				Screen.FocusOnBinLocation();

				// Totals are compared as strings in QuantityFormat, so differences below the
				// displayed precision count as equal; a matching total runs Done unless the
				// configuration keeps such screens open.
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
		/// Replaces the bin's quantity instead of adding to it. Zero is accepted and skips the
		/// availability check, and OnReload then removes the entry.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			#region Validations
			if (myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}
			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			decimal qty2Inv = AppLogic.SelectedUoMGroupDetails == null ? myQuantity * AppLogic.SelectedGoodsIssueLine.ItemsUnitMsr : SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsIssueLine.ItemCode, myQuantity);
			if (qty2Inv != 0.0M)
				if (!QuantitiesAvailable(TotalSelectedQuantity + qty2Inv - GetSelectedQuantity(false)))
					return;
			#endregion

			try
			{
				BinLocationStockNormal binStock = GetBinStockIfAlreadyAdded();
				if (binStock != null)
					binStock.OnHandQuantity = qty2Inv;
				else
					AddNewBinLocationStockToMyBinStocks();

				OnReload();
				ResetBinLocationField();

				Quantity = 0;

				Screen.FocusOnBinLocation();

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
		/// Non-inventory items always pass. For inventory items, the base overload receives
		/// Int32.MinValue for its last three arguments.
		/// </summary>
		private bool QuantitiesAvailable(decimal neededQty)
		{
			//only check if item is inventory item
			if (!AppLogic.SelectedGoodsIssueLine.Item.IsInventoryItem) return true;

			return this.QuantitiesAvailable(
							neededQty,
							AppLogic.SelectedGoodsIssueLine.ItemCode,
							AppLogic.SelectedGoodsIssueLine.WarehouseCode,
							Int32.MinValue,
							Int32.MinValue,
							Int32.MinValue);
		}

		/// <summary>
		/// Opens stock information for the line's item and warehouse, narrowed to the current bin
		/// when one is set.
		/// </summary>
		public void OnFindStocks_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			AppLogic.NewStockInfoScreen(AppLogic.SelectedGoodsIssueLine.WarehouseCode,
										myBinLocation != null ? myBinLocation.BinLocationCode : null,
										AppLogic.SelectedGoodsIssueLine.ItemCode,
										String.Empty,
										AppLogic.Configuration.AllowSelectingFindStocksLocation,
										AppLogic.Configuration.AllowSelectingFindStocksBatch);
		}

		/// <summary>
		/// Any failure, including a quantity mismatch, leaves the screen open; both catch and the
		/// early returns skip the OnCancel_Clicked call at the end.
		/// </summary>
		public override void OnButtonDone_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			try
			{
				Screen.SetCursorToWait();

				#region Validations
				if (Screen.HasTotalQuantity)
				{
					if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}
				#endregion

				if (myBinLocationStocks.Count > 0)
				{
					List<MobileTransactionParameters> mobileTransactionParams = new List<MobileTransactionParameters>();
					foreach (BinLocationStockNormal item in myBinLocationStocks)
					{
						// ItemsPerUnit inverts the entry's multiplier, so 1/12 becomes 12; a zero
						// multiplier gives 1.
						mobileTransactionParams.Add(new MobileTransactionParameters
						{
							AccountCode = GoodsIssueLinesEvents.AccountNumber,
							BaseDocEntry = AppLogic.SelectedGoodsIssue.DocEntry,
							BaseDocLine = AppLogic.SelectedGoodsIssueLine.LineNumber,
							BaseDocType = VVDocumentType.VVDocumentTypeEnum.GoodsIssue,
							BatchNum = null,
							BinCode = item.BinLocationCode,
							BinInternalNumber = item.BinInternalNumber,
							CloseSourceLine = false,
							Currency = GoodsIssueLinesEvents.Currency,
							DistributionRuleCode = GoodsIssueLinesEvents.DistributionRule,
							DocDate = AppLogic.SelectedGoodsIssue.DocDate,
							DocEntry = int.MinValue,
							DocLine = int.MinValue,
							DocType = VVDocumentType.VVDocumentTypeEnum.GoodsIssue,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = AppLogic.CurrentCreateGoodsIssueTransactionHeadCode == null ? String.Empty : AppLogic.CurrentCreateGoodsIssueTransactionHeadCode,
							ItemCode = item.ItemCode,
							ItemsPerUnit = item.QuantityMultiplier != 0.0M ? 1.0M / item.QuantityMultiplier : 1.0M,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = item.OnHandQuantity,
							Remarks = AppLogic.SelectedGoodsIssue.Remarks,
							SerialNumbers = null,
							UnitPrice = GoodsIssueLinesEvents.Price,
							UoMAbsEntry = item.UoMEntry,
							UoMCode = item.UoM,
							WarehouseCode = AppLogic.SelectedGoodsIssueLine.WarehouseCode
						});
					}

					using (var services = new LMSServices())
					{
						// The returned code is stored and sent as HeadCode on later calls, so
						// later lines join the same prepared transaction head; an empty result
						// counts as failure.
						string result = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionParams);
						if (String.IsNullOrEmpty(result))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsIssueLinesFailed"));
							return;
						}

						AppLogic.CurrentCreateGoodsIssueTransactionHeadCode = result;
					}
				}
				else
				{
					using (var services = new LMSServices())
					{
						// With no entries left, the line's prepared transactions are deleted on
						// the server so stale quantities are not kept.
						bool result = services.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsIssueLine.TransactionLineCode);
						if (!result)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsIssueLines"));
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
				TrySetCursorToDefault();
			}

			OnCancel_Clicked();
		}

		public override void OnCancel_Clicked()
		{
			//Enable picker list click
			GoodsIssueLinesEvents.EnableItemClear = true;
			base.OnCancel_Clicked();
		}

		public override void OnTextQuantity_Validating(string text)
		{
			// Passes the line's Item so the shared validation can apply that item's rules.
			OnTextQuantity_Validating(text, AppLogic.SelectedGoodsIssueLine.Item);
		}
	}
}
