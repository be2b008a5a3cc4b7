/*
 * Drives the screen where the user books credit-note quantities per warehouse or bin location for
 * the selected AR invoice line. On the first activation it loads the line's allocations, and
 * OnReload loads the staged lines from the server. Those staged lines (myBinLocationStocks) are
 * then kept in memory: Add and Update change them, checked against the allocations when the
 * configuration requires the original location. Done sends every staged line to the server as a
 * prepared mobile transaction, or deletes earlier prepared ones when the list is empty, and then
 * leaves the screen.
 */
using MelneTor.Screens;
using BXMobileLMSClient;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
	public class CreditNoteQuantitiesNormalEvents : QuantitiesNormalBaseEvents
	{
		/// <summary>
		/// Filled once, on the first activation. Add and Update check quantities against it, bin
		/// validation takes its allowed bin codes from it, and it supplies the original location
		/// shown on the screen.
		/// </summary>
		private List<DocLineAllocation> myInvoiceAllocations;

		/// <summary>
		/// Casts the base screen to the credit-note interface; the cast throws InvalidCastException
		/// if the base holds a screen of another type.
		/// </summary>
		protected ICreditNoteQuantitiesNormalScreen Screen { get => (ICreditNoteQuantitiesNormalScreen)base.Screen; set => base.Screen = value; }

		public override string UoM
		{
			get
			{
				// Takes the first non-null of the selected UoM group code, the invoice line's unit
				// and the item's inventory UoM; new staged lines are stamped with this value.
				return SelectedUoMGroupDetailsUoMCode ??
					AppLogic.SelectedInvoiceLine.Unit ??
					AppLogic.SelectedInvoiceLine.Item.InventoryUoMName;
			}
		}

		public override void OnActivate()
		{
			base.OnActivate();
			// Held true while the fields are filled below and cleared at the end.
			myPreventFocusChange = true;

			Screen.SetItem(AppLogic.SelectedInvoiceLine.ItemCode + " * " + AppLogic.SelectedInvoiceLine.ItemName);
			myWarehouse = GetWarehouse(AppLogic.SelectedInvoiceLine.WarehouseCode);
			Quantity = 0;

			// Allocation loading and the original location are done only once, so returning to the
			// screen keeps the allocations already fetched.
			if (myFirstActivation)
			{
				ResetBinLocationField();
				FillFieldsByGS1128();
				myInvoiceAllocations = GetDocLineAllocations();
				FillOriginalBinLocation();
			}

			// Runs while myFirstActivation is still true, so OnReload may fetch staged lines from
			// the server; the flag is cleared only afterwards.
			OnReload();

			myPreventFocusChange = false;
			myFirstActivation = false;
		}

		/// <summary>
		/// Asks first for allocations of the AR invoice line itself. If none come back, it asks
		/// again with the line's base entry, base line and base type, so allocations of the base
		/// document line are used instead.
		/// </summary>
		private List<DocLineAllocation> GetDocLineAllocations()
		{
			var allocations = new List<DocLineAllocation>();

			using (var client = new LMSServices())
			{
				//Get allocations for Credit Note
				allocations = client.Services.GetAllocationsForDocLine(
					AppLogic.BLRequestCtx,
					AppLogic.SelectedInvoice.DocEntry,
					AppLogic.SelectedInvoiceLine.LineNumber,
					VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
					AppLogic.SelectedInvoiceLine.ItemCode,
					AppLogic.SelectedInvoiceLine.WarehouseCode,
					AppLogic.Me.Employee.BranchId);

				if (allocations.Count < 1)
				{
					//Get allocations for Deliveries
					allocations = client.Services.GetAllocationsForDocLine(
						AppLogic.BLRequestCtx,
						AppLogic.SelectedInvoiceLine.BaseEntry,
						AppLogic.SelectedInvoiceLine.BaseLine,
						VVDocumentType.ToInt(VVDocumentType.ToEnum(AppLogic.SelectedInvoiceLine.BaseType)),
						AppLogic.SelectedInvoiceLine.ItemCode,
						AppLogic.SelectedInvoiceLine.WarehouseCode,
						AppLogic.Me.Employee.BranchId);
				}

				return allocations;
			}
		}

		private void FillOriginalBinLocation()
		{
			// Only the first allocation's bin code is shown; with no allocations an empty code is
			// used.
			string binCode = myInvoiceAllocations == null || myInvoiceAllocations.Count == 0 ? string.Empty : myInvoiceAllocations[0].BinCode;
			// A bin-activated warehouse shows the bin code; otherwise the warehouse code is shown
			// and the flag passed is true.
			Screen.SetLocationOriginal(myWarehouse.BinActivated ? binCode : myWarehouse.WarehouseCode, !myWarehouse.BinActivated);
		}

		public override void OnReload()
		{
			// Computed outside the try so the finally block can still use it for the UoM text.
			string itemUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedInvoiceLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;

			try
			{
				Screen.SetCursorToWait();

				using (var client = new LMSServices())
				{
					// Staged lines are loaded from the server only on the first activation while
					// the list is empty. After that the in-memory list holds every add and update,
					// even when emptied, until Done.
					if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
					{
						myBinLocationStocks = client.Services.GetMobileTransactionsConvertedToNormalStocks(
							AppLogic.BLRequestCtx,
							AppLogic.SelectedInvoiceLine.DocEntry,
							AppLogic.SelectedInvoiceLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote));
					}

					// Lines whose on-hand quantity is zero or less are dropped on every reload.
					// For example, an Update with quantity 0 sets a line to 0, and the reload that
					// follows removes it from the grid and from what Done sends.
					if (myBinLocationStocks == null) myBinLocationStocks = new List<BinLocationStockNormal>();
					else myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
					if (myBinLocationStocks != null)
					{
						foreach (var stock in myBinLocationStocks)
						{
							// For a negative UoM group the line takes the override UoM, or the
							// inventory UoM if none is set, and its multiplier is 1 /
							// ItemsPerUnit, e.g. 12 per unit gives about 0.0833. Decimal division
							// by zero throws DivideByZeroException, which the catch passes to
							// HandleException.
							if (AppLogic.SelectedInvoiceLine.Item.UoMGroup < 0)
							{
								stock.UoM = AppLogic.OverrideUoMCode;
								if (string.IsNullOrEmpty(stock.UoM)) stock.UoM = AppLogic.SelectedInvoiceLine.Item.InventoryUoMName;
								stock.QuantityMultiplier = 1 / AppLogic.SelectedInvoiceLine.ItemsPerUnit;
							}
							else
							{
								stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
							}
						}
					}

					if (AppLogic.SelectedUoMGroupDetails == null)
					{
						FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode);
					}
				}

				Screen.FillDataRepeater(myBinLocationStocks);

				// With UoM group details, the multiplier comes from the inventory conversion for
				// itemUoM; otherwise it is 1 / ItemsPerUnit. A nonzero override quantity replaces
				// the line's remaining open quantity as the target.
				decimal qtyMultiplier = AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(AppLogic.SelectedInvoiceLine.ItemCode, itemUoM) : (1 / AppLogic.SelectedInvoiceLine.ItemsPerUnit);
				decimal openQty = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : AppLogic.SelectedInvoiceLine.RemainingOpenQuantity;
				Screen.FillTotalQuantity(openQty, TotalSelectedQuantity, qtyMultiplier, itemUoM);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Set in finally so the UoM label is refreshed even when the reload fails.
				Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? itemUoM : SelectedUoMGroupDetailsUoMCode);
				TrySetCursorToDefault();
			}
		}

		private void AddNewBinLocationStockToMyBinStocks(decimal quantity)
		{
			// The quantity is expected in inventory units, already converted by the caller.
			// Without bin management the bin number is int.MinValue and the bin code is empty.
			myBinLocationStocks.Add(new BinLocationStockNormal()
			{
				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
				FrozenByDocument = 0,
				IsFrozen = false,
				ItemCode = AppLogic.SelectedInvoiceLine.ItemCode,
				ItemName = AppLogic.SelectedInvoiceLine.ItemName,
				ItemType = BXMobileLMSData.ItemType.Normal,
				OnHandQuantity = quantity,
				UoM = this.UoM,
				WarehouseCode = myWarehouse.WarehouseCode
			});
		}

		/// <summary>
		/// Opening UoM selection needs a selected invoice line for its item code.
		/// </summary>
		public override void OnTextUoM_Pressed()
		{
			if (AppLogic.SelectedInvoiceLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
			OpenUoMSelectionForItem(AppLogic.SelectedInvoiceLine.ItemCode);
		}

		/// <summary>
		/// Adds the entered quantity to the line for the chosen bin or warehouse, creating the line
		/// if none exists. Only zero is rejected, so a negative entry can reduce an existing line
		/// down to zero.
		/// </summary>
		public override void OnButtonAdd_Click()
		{
			//Check server connection
			if (!IsServerConnectionAlive()) { return; }

			//Check for bin code
			if (myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}

			// check for quantity, if empty stop
			if (myQuantity == 0)
			{
				return;
			}

			// convert quantity if it was a selected s UoM
			decimal qty = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

			//Check if this update qty would make our qty smaller than 0
			var binLocNormalStock = GetBinStockIfAlreadyAdded();
			if (binLocNormalStock != null && binLocNormalStock.OnHandQuantity + qty < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			try
			{
				//Check against allocated quantity
				var currentAlloc = myInvoiceAllocations.SingleOrDefault(alloc => !myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber);

				if (binLocNormalStock != null)
				{
					// The check is cumulative: a staged 5 plus 3 more is 8, which against an
					// allocation of 6 shows the warning and keeps the staged 5.
					if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && binLocNormalStock.OnHandQuantity + qty > currentAlloc.Quantity)
					{
						ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
						Screen.FocusOnQuantity();
						return;
					}
					binLocNormalStock.OnHandQuantity = binLocNormalStock.OnHandQuantity + qty;
				}
				else
				{
					if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && qty > currentAlloc.Quantity)
					{
						ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
						Screen.FocusOnQuantity();
						return;
					}
					AddNewBinLocationStockToMyBinStocks(qty);
				}

				// Reload before clearing the fields, so the grid and totals show the new line and
				// zeroed lines are dropped before the auto-done check runs.
				OnReload();
				ResetBinLocationField();
				Quantity = 0;
				Screen.FocusOnFirstEmptyControl();
				CheckQuantitiesDone();
			}

			catch (Exception exc)
			{
				AppLogic.HandleException(exc);
			}
		}

		/// <summary>
		/// Unlike Add, replaces the staged quantity instead of adding to it, and accepts zero as a
		/// way to remove a line on the next reload.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
			//Check server connection
			if (!IsServerConnectionAlive()) { return; }

			//Check for bincode
			if (myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}

			//Prevent negative quantity
			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			// convert quantity if it was a selected UoM
			var qty = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedInvoiceLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit;

			try
			{
				//Check against allocated quantity
				var currentAlloc = myInvoiceAllocations.SingleOrDefault(alloc => !myWarehouse.BinActivated ? alloc.WarehouseCode == myWarehouse.WarehouseCode : alloc.BinInternalNumber == myBinLocation.InternalNumber);

				var binLocNormalStock = GetBinStockIfAlreadyAdded();
				if (binLocNormalStock != null)
				{
					// Only the new quantity is compared with the allocation, since it replaces the
					// staged value.
					if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && qty > currentAlloc.Quantity)
					{
						ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
						Screen.FocusOnQuantity();
						return;
					}
					binLocNormalStock.OnHandQuantity = qty;
				}
				else
				{
					if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && qty > currentAlloc.Quantity)
					{
						ShowQtyExceedsOpenQtyErrorMessage(currentAlloc);
						Screen.FocusOnQuantity();
						return;
					}
					AddNewBinLocationStockToMyBinStocks(qty);
				}
				OnReload();
				ResetBinLocationField();
				Quantity = 0;
				Screen.FocusOnFirstEmptyControl();
				CheckQuantitiesDone();
			}
			catch (Exception exc)
			{
				AppLogic.HandleException(exc);
			}
		}

		private void ShowQtyExceedsOpenQtyErrorMessage(DocLineAllocation currentAlloc)
		{
			if (!myWarehouse.BinActivated)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForWarehouse", myWarehouse.WarehouseCode + Environment.NewLine, currentAlloc.Quantity));
			}
			else
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantityForBinLocation", myBinLocation.BinLocationCode + Environment.NewLine, currentAlloc.Quantity));
			}
		}

		/// <summary>
		/// Triggers Done automatically once the booked total reaches the target. Both sides are
		/// formatted with QuantityFormat first, so they compare at display precision, e.g. 11.9996
		/// and 12 both give "12.00" under a two-decimal format.
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if (AppLogic.Configuration.DontCloseScreensWithCompletedQty) return;

			if (Screen.HasTotalQuantity)
			{
				if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					OnButtonDone_Click();
				}
			}
			else
			{
				// Without a total quantity on the screen, the target is the remaining open
				// quantity times ItemsPerUnit, and reaching or passing it is enough.
				if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse(
					(AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit).ToString(QuantityFormat)))
				{
					OnButtonDone_Click();
				}
			}
		}

		public override void OnButtonDone_Click()
		{
			//Check server connection
			if (!IsServerConnectionAlive()) { return; }

			try
			{
				Screen.SetCursorToWait();

				//Check if quantity is O.K.
				if (TotalSelectedQuantity > Math.Round(AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
				{
					AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", AppLogic.SelectedInvoiceLine.RemainingOpenQuantity * AppLogic.SelectedInvoiceLine.ItemsPerUnit));
					return;
				}

				//Check if we have the desired quantity
				if (Screen.HasTotalQuantity)
				{
					// When a total quantity is shown, the formatted total must equal the override
					// quantity exactly; a lower total is rejected too.
					if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}

				//Prepare MobileTransaction table
				if (myBinLocationStocks.Count > 0)
				{
					// Builds one parameter per staged line. Each is tied to the AR invoice line as
					// the base document and to the credit-note type, with DocEntry and DocLine set
					// to int.MinValue.
					var mobileTransParams = new List<MobileTransactionParameters>();

					//Fill the parameters
					foreach (var binLocationStock in myBinLocationStocks)
					{
						mobileTransParams.Add(new MobileTransactionParameters()
						{
							BaseDocCardCode = AppLogic.SelectedInvoice.CardCode,
							BaseDocEntry = AppLogic.SelectedInvoice.DocEntry,
							BaseDocLine = AppLogic.SelectedInvoiceLine.LineNumber,
							BaseDocType = VVDocumentType.VVDocumentTypeEnum.ARInvoice,
							BatchNum = null,
							BinCode = binLocationStock.BinLocationCode,
							BinInternalNumber = binLocationStock.BinInternalNumber,
							CardCode = AppLogic.SelectedInvoice.CardCode,
							CloseSourceLine = false,
							DocEntry = int.MinValue,
							DocLine = int.MinValue,
							DocType = VVDocumentType.VVDocumentTypeEnum.CreditNote,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = string.Empty,
							ItemCode = binLocationStock.ItemCode,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = binLocationStock.OnHandQuantity,
							SerialNumbers = null, //Not relevant for Credit Note
							UoMCode = binLocationStock.UoM,
							WarehouseCode = binLocationStock.WarehouseCode
						});
					}

					//Add all MobileTransactions
					using (var client = new LMSServices())
					{
						var headCode = client.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransParams);
						// An empty head code is treated as a failed preparation, and the screen
						// stays open with the staged lines intact.
						if (string.IsNullOrEmpty(headCode))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfCreditNoteFailed"));
							return;
						}
					}
				}
				else
				{
					//Delete all existing credit note mobile transactions for the selected ARInvoice line
					using (var client = new LMSServices())
					{
						bool result = client.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
							AppLogic.SelectedInvoice.DocEntry,
							AppLogic.SelectedInvoiceLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ARInvoice),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.CreditNote)
						);

						if (!result)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedCreditNotesForARInvoiceLines"));
							return;
						}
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
			// Reached only after success: every failure path above returns, the catch included,
			// and the finally still resets the cursor.
			OnCancel_Clicked();
		}

		public override void OnTextBinLocation_Validating(string code)
		{
			try
			{
				// Cleared first, so any failed path leaves no bin selected; Add and Update then
				// refuse to proceed for a bin-activated warehouse.
				myBinLocation = null;
				if (string.IsNullOrEmpty(code))
				{
					ResetBinLocationField();
					return;
				}

				var currentBinLocation = GetBinLocation(code);

				if (currentBinLocation == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
					Screen.FocusOnBinLocation();
					return;
				}

				//Convert to correct code for better readability
				Screen.SetBinLocation(currentBinLocation.BinLocationCode + (!string.IsNullOrEmpty(currentBinLocation.Description) ? " * " + currentBinLocation.Description : string.Empty));

				//Only bin locations in warehouse code
				if (currentBinLocation.WarehouseCode != AppLogic.SelectedInvoiceLine.WarehouseCode)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", AppLogic.SelectedInvoiceLine.WarehouseCode));
					Screen.FocusOnBinLocation();
					return;
				}

				// When the configuration requires the original location, the bin must be one of
				// the allocation bin codes; on a mismatch that method clears the field itself.
				if (AppLogic.Configuration.CreditNoteDocLocationMustBeTheSame && !FoundInOriginalBinLocations(currentBinLocation.BinLocationCode)) return;

				myBinLocation = currentBinLocation;
			}
			catch (Exception exc)
			{
				AppLogic.HandleException(exc);
			}
		}

		/// <summary>
		/// Collects the distinct non-empty bin codes of the allocations. On a miss it clears the
		/// selection and lists the allowed codes in the error message.
		/// </summary>
		private bool FoundInOriginalBinLocations(string currentBinLocationCode)
		{
			List<string> originalBinCodes = new List<string>();

			//Get all original bincodes in allocations
			myInvoiceAllocations.Where(alloc => !string.IsNullOrEmpty(alloc.BinCode)).ToList().ForEach(alloc =>
			{
				if (!originalBinCodes.Contains(alloc.BinCode)) originalBinCodes.Add(alloc.BinCode);
			});

			if (!originalBinCodes.Contains(currentBinLocationCode))
			{
				myBinLocation = null;
				Screen.ClearBinLocation();
				Screen.FocusOnBinLocation();

				//Show all the bin codes inside the allocations
				string binCodes = string.Empty;
				foreach (var binCode in originalBinCodes)
				{
					binCodes += binCode + ", ";
				}
				// Removes the trailing ", ", e.g. "A1, B2, " becomes "A1, B2". With no codes the
				// string stays empty and the message lists none.
				if (binCodes.Length > 1)
				{
					binCodes = binCodes.Substring(0, binCodes.Length - 2);
				}

				AppLogic.ShowErrorMessage(AppLogic.TranslateText("LocationMustBeTheSameAsInTheARInvoice", Environment.NewLine + binCodes));
				return false;
			}

			return true;
		}

		public override void OnTextQuantity_Validating(string text)
		{
			// Validates against the selected invoice line's item through the base overload.
			OnTextQuantity_Validating(text, AppLogic.SelectedInvoiceLine.Item);
		}

		public override void OnFocused_Changed(BinLocationStockNormal normalStock)
		{
			base.OnFocused_Changed(normalStock);
		}
	}
}
