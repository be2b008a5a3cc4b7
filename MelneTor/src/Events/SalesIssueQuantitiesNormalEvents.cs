/*
 * Lets the user pick quantities of one sales order line or AR reserve invoice line for a delivery,
 * bin location by bin location, and send them to the server as prepared transaction lines.
 * OnActivate sets up the screen and calls OnReload. OnReload loads any picks already prepared on
 * the server into the inherited list myBinLocationStocks, sets each row's unit multiplier and
 * fills the repeater and totals. Add and Update change that in-memory list after checks, reload,
 * and may finish through CheckQuantitiesDone. Done sends the list, or deletes the server's
 * prepared lines when the list is empty, and then closes through OnCancel_Clicked.
 */
#region BASEAPPLICATIONS . NET CLASS DIRECTIVES
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using VelmeDor;
using MelneTor.Screens;
using BXMobileLMSData.Enums;
using Object = System.Object;
#endregion

namespace MelneTor.Events
{
	/// <summary>
	/// Works on state kept by the base class: myBinLocationStocks, myWarehouse, myBinLocation,
	/// myQuantity and the first-activation flag. Most properties below choose between the sales
	/// order line and the reserve invoice line by IsSalesOrder, reading AppLogic.Me on every
	/// access.
	/// </summary>
	public class SalesIssueQuantitiesNormalEvents : QuantitiesNormalBaseEvents
	{
		/// <summary>
		/// The item the user scanned, or the line's item when scanning is turned off; Add and
		/// Update refuse to run while it is null.
		/// </summary>
		private Item myItem;

		#region Properties
		/// <summary>
		/// Hides the base Screen with the typed interface by casting base.Screen; the setter stores
		/// into the base property.
		/// </summary>
		protected ISalesIssueQuantitiesNormalScreen Screen { get { return (ISalesIssueQuantitiesNormalScreen)base.Screen; } set { base.Screen = value; } }

		public override string UoM
		{
			get
			{
				// A UoM picked from the group details takes precedence; otherwise the unit of the
				// selected line is used. New rows take this value as their UoM.
				return this.SelectedUoMGroupDetailsUoMCode ?? (AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedSalesOrderLine.Unit : AppLogic.Me.SelectedARReserveInvoiceLine.Unit);
			}
		}

		/// <summary>
		/// BaseDocType and DocType together with the line's DocEntry and line number identify the
		/// prepared transactions on the server; DocType is Delivery in every case.
		/// </summary>
		private VVDocumentType.VVDocumentTypeEnum BaseDocType { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? VVDocumentType.VVDocumentTypeEnum.ARInvoice : VVDocumentType.VVDocumentTypeEnum.SalesOrder; } }
		private VVDocumentType.VVDocumentTypeEnum DocType { get { return VVDocumentType.VVDocumentTypeEnum.Delivery; } }
		
		private int SelectedSalesDocumentLineDocEntry { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedARReserveInvoiceLine.DocEntry : AppLogic.Me.SelectedSalesOrderLine.DocEntry; } }
		private int SelectedSalesDocumentLineLineNumber { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedARReserveInvoiceLine.LineNumber : AppLogic.Me.SelectedSalesOrderLine.LineNumber; } }
		/// <summary>
		/// Each read calls GetItem again, so repeated uses in one method look the item up each
		/// time.
		/// </summary>
		private Item SelectedSalesDocumentLineItem { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? GetItem(AppLogic.Me.SelectedARReserveInvoiceLine.ItemCode) : GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode); } }
		private string SelectedSalesDocumentLineWarehouseCode { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedARReserveInvoiceLine.WarehouseCode : AppLogic.Me.SelectedSalesOrderLine.WarehouseCode; } }
		private decimal SelectedSalesDocumentLineRemainingOpenQuantity { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity : AppLogic.Me.SelectedSalesOrderLine.RemainingOpenQuantity; } }
		private decimal SelectedSalesDocumentLineItemsPerUnit { get { return !AppLogic.Me.SelectedSalesDocument.IsSalesOrder ? AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit : AppLogic.Me.SelectedSalesOrderLine.ItemsPerUnit; } }
		#endregion

		#region Events
		public override void OnActivate()
		{
			base.OnActivate();
			// Held true while the screen is set up and cleared once setup ends.
			this.myPreventFocusChange = true;
			
			if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
			{
				// Only the reserve invoice case changes the caption.
				this.Screen.SetCaption("ARReserveInvoiceShort");
			}
			this.Screen.SetItem(this.SelectedSalesDocumentLineItem.ItemCode + " * " + this.SelectedSalesDocumentLineItem.ItemName);
			this.myWarehouse = this.GetWarehouse(this.SelectedSalesDocumentLineWarehouseCode);
			// The quantity field starts at zero on every activation.
			this.Quantity = 0;

			// Runs only on the first activation, before OnReload, so later returns to this screen
			// keep the bin field as it was.
			if (this.myFirstActivation)
			{
				this.ResetBinLocationField();
				this.FillFieldsByGS1128();
			}
			this.OnReload();
			
			// With item scanning on, the scan field is enabled once and stays empty until a
			// matching item is validated; with scanning off, the line's item is taken directly and
			// shown in a disabled field.
			if (AppLogic.Configuration.SalesOrderScanItemCode)
			{
				if (this.myFirstActivation)
				{
					this.Screen.EnableItemScan();
				}
				if (this.myItem == null)
				{
					this.Screen.SetItemScan(null);
				}
			}
			else
			{
				this.myItem = this.SelectedSalesDocumentLineItem;
				if (this.myFirstActivation)
				{
					this.Screen.DisableItemScan();
				}
				this.Screen.SetItemScan(this.myItem);
			}

			// The field is given three callbacks: clearing it, focusing it and validating it
			// through OnTextItem_Validating.
			this.ItemFieldOnActivate(this.SetEmptyItemScan, this.Screen.FocusOnItemScan, null, OnTextItem_Validating);
			this.myPreventFocusChange = false;
			this.myFirstActivation = false;

			// A bin code chosen on another screen goes through the same validation as a typed one,
			// so the warehouse check applies to it too.
			if (!string.IsNullOrEmpty(AppLogic.Me.SelectedBinLocationCode))
			{
				this.Screen.SetBinLocation(AppLogic.Me.SelectedBinLocationCode);
				OnTextBinLocation_Validating(AppLogic.Me.SelectedBinLocationCode);
			}

			// The item and bin picked on another screen are cleared so they are not used again on
			// the next activation.
			AppLogic.SelectedItem = null;
			AppLogic.Me.SelectedBinLocationCode = null;
		}

		private void SetEmptyItemScan()
		{
			this.Screen.SetItemScan(null);
		}

		public override void OnReload()
		{
			Item item = this.SelectedSalesDocumentLineItem;
			// The override UoM code wins when it is set; otherwise the item's inventory UoM name
			// is used, both for the label and for the multiplier below.
			string unitCode = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? item.InventoryUoMName : AppLogic.OverrideUoMCode;
			try
			{
				this.Screen.SetCursorToWait();

				using (LMSServices LS = new LMSServices())
				{
					// The server is asked for the already prepared picks only when there is no list
					// yet, or on the first activation while it is empty. After that, the list kept
					// in memory is what every reload shows and what Done sends.
					if (this.myBinLocationStocks == null || (this.myFirstActivation && this.myBinLocationStocks.Count < 1))
					{
						this.myBinLocationStocks = LS.Services.GetMobileTransactionsConvertedToNormalStocks(AppLogic.BLRequestCtx, this.SelectedSalesDocumentLineDocEntry, this.SelectedSalesDocumentLineLineNumber, VVDocumentType.ToInt(this.BaseDocType), VVDocumentType.ToInt(this.DocType));
					}

					// A null list from the server is replaced by an empty one so that Add and Done
					// can use it. Otherwise rows at zero or below are dropped, which is how Update
					// with quantity 0 removes a row.
					if (this.myBinLocationStocks == null)
					{
						this.myBinLocationStocks = new List<BinLocationStockNormal>();
					}
					else
					{
						this.myBinLocationStocks.RemoveAll(delegate(BinLocationStockNormal stock) { return stock.OnHandQuantity <= 0; });
					}

					if (this.myBinLocationStocks != null)
					{
						foreach (BinLocationStockNormal binLocationStockNormal in this.myBinLocationStocks)
						{
							// For an item whose UoMGroup is negative, rows get the override or
							// inventory UoM and a multiplier of 1 / ItemsPerUnit, which turns the
							// stored inventory quantity back into line units: ItemsPerUnit 12 and
							// 24 stored gives 24 * (1/12) = 2. ItemsPerUnit 0 raises
							// DivideByZeroException, which the catch below handles.
							if (item.UoMGroup < 0)
							{
								binLocationStockNormal.UoM = AppLogic.OverrideUoMCode;
								if (string.IsNullOrEmpty(binLocationStockNormal.UoM))
								{
									binLocationStockNormal.UoM = item.InventoryUoMName;
								}
								binLocationStockNormal.QuantityMultiplier = 1 / this.SelectedSalesDocumentLineItemsPerUnit;
							}
							else
							{
								binLocationStockNormal.QuantityMultiplier = GetFromInventoryQtyMultiplier(binLocationStockNormal.ItemCode, binLocationStockNormal.UoM);
							}
						}
					}

					// Without selected group details, they are filled from the inventory UoM so
					// that later conversions have a basis.
					if (AppLogic.SelectedUoMGroupDetails == null)
					{
						this.FillSelectedUoMGroupDetailsWithInventoryUoM(item.ItemCode);
					}
				}

				this.Screen.FillDataRepeater(this.myBinLocationStocks);
				// Uses the same conversion rule as the rows. The required quantity is
				// OverrideQuantity when it is non-zero, otherwise the line's remaining open
				// quantity.
				var fromInventoryQtyMultiplier = AppLogic.SelectedUoMGroupDetails != null ? this.GetFromInventoryQtyMultiplier(item.ItemCode, unitCode) : 1 / SelectedSalesDocumentLineItemsPerUnit;
				decimal requiredQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : this.SelectedSalesDocumentLineRemainingOpenQuantity;
				this.Screen.FillTotalQuantity(requiredQuantity, this.TotalSelectedQuantity, fromInventoryQtyMultiplier, unitCode);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs even after a failure so the UoM label is always set; unitCode is declared
				// before the try for this reason.
				this.Screen.SetUoMText(string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? unitCode : this.SelectedUoMGroupDetailsUoMCode);
				this.TrySetCursorToDefault();
			}
		}

		/// <summary>
		/// Adds a row in inventory units: with no group details, myQuantity 3 and ItemsPerUnit 12
		/// store 36. When the warehouse has no bins, the bin number is int.MinValue and the code is
		/// empty. When bins are active, myBinLocation must be non-null, which callers check first.
		/// </summary>
		protected void AddNewBinLocationStockToMyBinStocks()
		{
			Item item = this.SelectedSalesDocumentLineItem;

			this.myBinLocationStocks.Add(
				new BinLocationStockNormal
				{
					BinInternalNumber = this.myWarehouse.BinActivated ? this.myBinLocation.InternalNumber : int.MinValue,
					BinLocationCode = this.myWarehouse.BinActivated ? this.myBinLocation.BinLocationCode : string.Empty,
					FrozenByDocument = 0,
					IsFrozen = false,
					ItemCode = item.ItemCode,
					ItemName = item.ItemName,
					ItemType = ItemType.Normal,
					OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(item.ItemCode, this.myQuantity) : this.myQuantity * this.SelectedSalesDocumentLineItemsPerUnit,
					UoM = this.UoM,
					WarehouseCode = this.myWarehouse.WarehouseCode
				});
		}

		public override void OnTextUoM_Pressed()
		{
			// Refuses when the line for the current document kind is not selected.
			if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder && AppLogic.Me.SelectedSalesOrderLine == null) || (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder && AppLogic.Me.SelectedARReserveInvoiceLine == null))
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
			this.OpenUoMSelectionForItem(this.SelectedSalesDocumentLineItem.ItemCode);
		}

		/// <summary>
		/// The checks run in order: connection, scanned item, bin when bins are active, then a
		/// non-zero quantity. A zero quantity is ignored without a message. A negative quantity can
		/// reduce an existing row.
		/// </summary>
		public override void OnButtonAdd_Click()
		{
			if (!this.IsServerConnectionAlive())
			{
				return;
			}
			if (this.myItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
				this.Screen.FocusOnItemScan();
				return;
			}
			if (this.myWarehouse.BinActivated && this.myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}
			if (this.myQuantity == 0)
			{
				return;
			}

			var fromInventoryQty = AppLogic.SelectedUoMGroupDetails != null ? this.SelectedUoMToInventoryUoM(this.SelectedSalesDocumentLineItem.ItemCode, this.myQuantity) : this.myQuantity * SelectedSalesDocumentLineItemsPerUnit;
			BinLocationStockNormal existingBinStock = this.GetBinStockIfAlreadyAdded();
			// An existing row of 10 with -4 becomes 6 and is allowed; with -12 it would be -2 and
			// is rejected.
			if (existingBinStock != null && existingBinStock.OnHandQuantity + fromInventoryQty < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}
			// Availability is checked for GetSelectedQuantity(true) plus the converted amount.
			if (!this.QuantitiesAvailable(GetSelectedQuantity(true) + fromInventoryQty))
			{
				return;
			}
			try
			{
				if (existingBinStock != null)
				{
					existingBinStock.OnHandQuantity += fromInventoryQty;
				}
				else
				{
					this.AddNewBinLocationStockToMyBinStocks();
				}

				// The reload refreshes the repeater and totals before the fields are reset.
				// CheckQuantitiesDone may then finish the screen on its own.
				this.OnReload();
				this.ResetBinLocationField();
				this.Quantity = 0.0m;
				this.Screen.FocusOnBinLocation();
				CheckQuantitiesDone();
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Unlike Add, this sets the quantity of the row for the current bin instead of adding to
		/// it. Zero is accepted.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
			if (!this.IsServerConnectionAlive())
			{
				return;
			}
			if (this.myItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
				this.Screen.FocusOnItemScan();
				return;
			}
			if (this.myWarehouse.BinActivated && this.myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}
			if (this.myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			var fromInventoryQty = AppLogic.SelectedUoMGroupDetails != null ? this.SelectedUoMToInventoryUoM(this.SelectedSalesDocumentLineItem.ItemCode, this.myQuantity) : this.myQuantity * SelectedSalesDocumentLineItemsPerUnit;
			// In the total, the new amount takes the place of GetSelectedQuantity(false); a total
			// of 30 with 10 replaced by 15 is checked as 35. The check is skipped when the new
			// amount is zero.
			if (fromInventoryQty != 0 && !this.QuantitiesAvailable(this.TotalSelectedQuantity + fromInventoryQty - this.GetSelectedQuantity(false)))
			{
				return;
			}

			try
			{
				BinLocationStockNormal existingBinStock = this.GetBinStockIfAlreadyAdded();

				if (existingBinStock != null)
				{
					// Setting 0 here leaves the row for the next OnReload to remove through
					// RemoveAll.
					existingBinStock.OnHandQuantity = fromInventoryQty;
				}
				else
				{
					this.AddNewBinLocationStockToMyBinStocks();
				}

				this.OnReload();
				this.ResetBinLocationField();
				this.Quantity = 0.0m;
				this.Screen.FocusOnBinLocation();
				CheckQuantitiesDone();
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Calls Done automatically once the quantity is complete, unless the configuration keeps
		/// screens open. Values are compared through QuantityFormat so that only the shown
		/// precision counts: with two decimals, 4.999 and 5 both read "5.00".
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
			{
				return;
			}
			if (this.Screen.HasTotalQuantity)
			{
				if (this.TotalSelectedQuantity.ToString(this.QuantityFormat) == AppLogic.OverrideQuantity.ToString(this.QuantityFormat))
				{
					this.OnButtonDone_Click();
				}
			}
			else
			{
				// Without a total field, the screen finishes when the picked total reaches or
				// passes the remaining open quantity times ItemsPerUnit, after both are rounded
				// through the format.
				if (decimal.Parse(this.TotalSelectedQuantity.ToString(this.QuantityFormat)) >= decimal.Parse((this.SelectedSalesDocumentLineRemainingOpenQuantity * this.SelectedSalesDocumentLineItemsPerUnit).ToString(this.QuantityFormat)))
				{
					this.OnButtonDone_Click();
				}
			}
		}

		/// <summary>
		/// Items that are not inventory items always pass. Others are checked by the base overload
		/// for this line's warehouse, document and line.
		/// </summary>
		private bool QuantitiesAvailable(decimal neededQty)
		{
			if (!this.SelectedSalesDocumentLineItem.IsInventoryItem)
			{
				return true;
			}
			else
			{
				return QuantitiesAvailable(neededQty, this.SelectedSalesDocumentLineItem.ItemCode, this.SelectedSalesDocumentLineWarehouseCode, AppLogic.Me.SelectedSalesDocument.DocEntry, this.SelectedSalesDocumentLineLineNumber, VVDocumentType.ToInt(this.BaseDocType));
			}
		}

		public void OnFindStocks_Pressed()
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}
			// Passes the current bin code, or null when no bin has been validated.
			AppLogic.NewStockInfoScreen(SelectedSalesDocumentLineWarehouseCode, myBinLocation == null ? null : myBinLocation.BinLocationCode, SelectedSalesDocumentLineItem.ItemCode, string.Empty, AppLogic.Configuration.AllowSelectingFindStocksLocation, AppLogic.Configuration.AllowSelectingFindStocksBatch);
		}

		public override void OnButtonDone_Click()
		{
			if (!this.IsServerConnectionAlive())
			{
				return;
			}
			try
			{
				this.Screen.SetCursorToWait();
				
				// Applies to reserve invoices only: the total may not pass remaining open times
				// ItemsPerUnit, rounded to the configured places. With remaining 2 and
				// ItemsPerUnit 12 the limit is 24, so a total of 25 warns with an excess of 1.
				if (!AppLogic.Me.SelectedSalesDocument.IsSalesOrder && this.TotalSelectedQuantity > Math.Round(AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit, AppLogic.Configuration.DecimalPlacesQuantities))
				{
					AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity", TotalSelectedQuantity - AppLogic.Me.SelectedARReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedARReserveInvoiceLine.ItemsPerUnit));
					return;
				}
				if (this.Screen.HasTotalQuantity)
				{
					// With a total field, the formatted total must equal OverrideQuantity exactly.
					if (this.TotalSelectedQuantity.ToString(this.QuantityFormat) != AppLogic.OverrideQuantity.ToString(this.QuantityFormat))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}

				// Each row becomes one parameter, with Quantity taken from OnHandQuantity in
				// inventory units, the row's UoM, the current time as posting date, and
				// int.MinValue for DocEntry and DocLine. An empty result string is treated as
				// failure.
				if (this.myBinLocationStocks.Count > 0)
				{
					List<MobileTransactionParameters> parameters = new List<MobileTransactionParameters>();
					foreach (BinLocationStockNormal stock in this.myBinLocationStocks)
					{
						parameters.Add(
								new MobileTransactionParameters
									{
										BaseDocCardCode = AppLogic.Me.SelectedSalesDocument.CardCode, BaseDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry, BaseDocLine = this.SelectedSalesDocumentLineLineNumber,
										BaseDocType = this.BaseDocType, BatchNum = null, BinCode = stock.BinLocationCode, BinInternalNumber = stock.BinInternalNumber, CardCode = AppLogic.Me.SelectedSalesDocument.CardCode,
										CloseSourceLine = false, DocEntry = int.MinValue, DocLine = int.MinValue, DocType = this.DocType, EmployeeID = AppLogic.Me.Employee.EmployeeID, HeadCode = string.Empty,
										ItemCode = stock.ItemCode, OriginatorSystem = AppLogic.AdminInfo.ApplicationName, PostingDate = DateTime.Now,
										Quantity = stock.OnHandQuantity, SerialNumbers = null, UoMCode = stock.UoM, WarehouseCode = stock.WarehouseCode
									});
					}

					using (LMSServices LS = new LMSServices())
					{
						var success = LS.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, parameters);

						if (string.IsNullOrEmpty(success))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfDeliveryLinesFailed"));
							return;
						}
					}
				}
				else
				{
					// An empty list deletes the line's prepared transactions, so removing every
					// row also clears them on the server.
					using (LMSServices LS = new LMSServices())
					{
						var success = LS.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, this.SelectedSalesDocumentLineLineNumber, VVDocumentType.ToInt(this.BaseDocType), VVDocumentType.ToInt(this.DocType));
						if (!success)
						{
							if (AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForSalesOrderLine"));
							}
							else
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedDeliveryLinesForARReserveInvoiceLine"));
							}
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
				this.TrySetCursorToDefault();
			}
			// Reached only on success, because each return inside the try and the catch leaves
			// before this line; the finally still resets the cursor.
			this.OnCancel_Clicked();
		}

		public void OnTextItem_Validating(string code)
		{
			// Any input resets the logout timer, even empty input.
			AppLogic.Me.LogoutTimerReset();
			if (string.IsNullOrEmpty(code))
			{
				return;
			}
			try
			{
				AppLogic.Me.BarCodeDecoded = this.DecodeBarCode(code);
				// A batch barcode that carries no item code is rejected before any item lookup.
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
				}
				else
				{
					Item item;
					if (this.GetItem(out item, this.Screen.FocusOnItemScan, false, false, false))
					{
						// Only the line's own item is accepted. If the barcode matches a UoM of
						// the item, that UoM's group details become selected, so later quantities
						// are converted from it.
						if (this.SelectedSalesDocumentLineItem.ItemCode == item.ItemCode)
						{
							UoM uom;
							BarCodeExistsForItem(item, code, out uom);
							if (uom != null)
							{
								AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
							}
							this.myItem = item;
							this.Screen.SetItemScan(item);
						}
						else
						{
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeMustBeTheSameAsInTheSalesOrderLine", code));
							this.Screen.FocusOnItemScan();
						}
					}
					else
					{
						return;
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		public override void OnTextBinLocation_Validating(string code)
		{
			try
			{
				// Cleared first, so that a bin that is not found or lies in another warehouse
				// leaves it null, and Add and Update then refuse when bins are active. The field
				// still shows a bin from another warehouse.
				this.myBinLocation = null;
				if (string.IsNullOrEmpty(code))
				{
					this.ResetBinLocationField();
				}
				else
				{
					BinLocation binLocation = this.GetBinLocation(code);
					if (binLocation == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
						this.Screen.FocusOnBinLocation();
					}
					else
					{
						this.Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));
						if (binLocation.WarehouseCode != this.SelectedSalesDocumentLineWarehouseCode)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDIsNotInWarehouse", code, this.SelectedSalesDocumentLineWarehouseCode));
							this.Screen.FocusOnBinLocation();
						}
						else
						{
							this.myBinLocation = binLocation;
						}
					}
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		public override void OnTextQuantity_Validating(string text)
		{
			// Validates the quantity against the line's item.
			this.OnTextQuantity_Validating(text, this.SelectedSalesDocumentLineItem);
		}

		public override void OnFocused_Changed(BinLocationStockNormal normalStock)
		{
			base.OnFocused_Changed(normalStock);
		}
		#endregion
	}
}
