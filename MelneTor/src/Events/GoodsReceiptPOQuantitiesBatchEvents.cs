/*
 * Drives the batch-quantity entry screen used when receiving goods against one line of the
 * selected purchase document: a purchase order, a goods return request or an AP reserve invoice.
 * Each line-dependent property reads the purchase order line for the first two document kinds and
 * the AP reserve invoice line otherwise. OnActivate prepares the screen and calls OnReload, which
 * loads the batch stock list from the server once, sets each row's unit multiplier and refreshes
 * the totals and the prefilled quantity. Add and Update edit that in-memory list, reload, and may
 * finish automatically through CheckQuantitiesDone. OnButtonDone_Click sends every listed row to
 * the server as a prepared transaction line, or deletes the prepared lines when the list is empty,
 * and then leaves the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;

namespace MelneTor.Events
{
	/// <summary>
	/// Relies on the state kept by QuantitiesBatchBaseEvents (stock list, selected batch, bin,
	/// warehouse, dates, quantity) and keeps that state across activations until Done sends it to
	/// the server.
	/// </summary>
	public class GoodsReceiptPOQuantitiesBatchEvents : QuantitiesBatchBaseEvents
	{
		/// <summary>
		/// Set by OnTextUoM_Pressed and read and cleared by the next OnActivate, so returning from
		/// the UoM selection keeps the batch number and special fields on screen instead of
		/// clearing them.
		/// </summary>
		private bool changeUom;

		/// <summary>
		/// Hides the base property with a typed view; the getter casts, so the screen assigned to
		/// the base must implement this interface or the getter throws InvalidCastException.
		/// </summary>
		protected new IGoodsReceiptPOQuantitiesBatchScreen Screen { get { return (IGoodsReceiptPOQuantitiesBatchScreen)base.Screen; } set { base.Screen = value; } }

		/// <summary>
		/// True for purchase orders and goods return requests; the line accessors below use it, so
		/// a goods return request line is read from SelectedPurchaseOrderLine as well.
		/// </summary>
		private bool IsPurchaseOrderOrGoodsReturnRequest { get { return AppLogic.SelectedPurchaseDocument.IsPurchaseOrder || AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest; } }

		/// <summary>
		/// A UoM chosen from the group details wins; otherwise the unit of the selected purchase
		/// order or AP reserve invoice line is used.
		/// </summary>
		public override string UoM { get { return SelectedUoMGroupDetailsUoMCode ?? (IsPurchaseOrderOrGoodsReturnRequest
			? AppLogic.Me.SelectedPurchaseOrderLine.Unit
			: AppLogic.Me.SelectedAPReserveInvoiceLine.Unit); } }

		/// <summary>
		/// Maps the selected document to the base type sent to the server: purchase order, goods
		/// return request, or AP reserve invoice for anything else.
		/// </summary>
		private VVDocumentType.VVDocumentTypeEnum BaseDocType { get { return AppLogic.SelectedPurchaseDocument.IsPurchaseOrder
			? VVDocumentType.VVDocumentTypeEnum.PurchaseOrder
			: (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest
				? VVDocumentType.VVDocumentTypeEnum.GoodsReturnRequest
				: VVDocumentType.VVDocumentTypeEnum.APReserveInvoice); } }

		/// <summary>
		/// Target document type: a goods return for a return request, and a goods receipt PO for
		/// both purchase orders and AP reserve invoices.
		/// </summary>
		private VVDocumentType.VVDocumentTypeEnum DocType { get { return AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest
			? VVDocumentType.VVDocumentTypeEnum.GoodsReturn
			: VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO; } }

		private int SelectedPurchaseDocumentLineDocEntry { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.DocEntry : AppLogic.Me.SelectedAPReserveInvoiceLine.DocEntry; } }

		private int SelectedPurchaseDocumentLineLineNumber { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.LineNumber : AppLogic.Me.SelectedAPReserveInvoiceLine.LineNumber; } }

		private Item SelectedPurchaseDocumentLineItem { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.Item : AppLogic.Me.SelectedAPReserveInvoiceLine.Item; } }

		private string SelectedPurchaseDocumentLineItemCode { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemCode : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemCode; } }

		private string SelectedPurchaseDocumentLineItemName { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemName : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemName; } }

		private string SelectedPurchaseDocumentLineWarehouseCode { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.WarehouseCode : AppLogic.Me.SelectedAPReserveInvoiceLine.WarehouseCode; } }

		/// <summary>
		/// Remaining open quantity in the line's own unit; CheckQuantitiesDone and
		/// OnButtonDone_Click multiply it by ItemsPerUnit to get inventory units.
		/// </summary>
		private decimal SelectedPurchaseDocumentLineRemainingOpenQuantity { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.RemainingOpenQuantity : AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity; } }

		/// <summary>
		/// Inventory units per line unit; with 12 per unit, a remaining quantity of 5 is 60
		/// inventory units.
		/// </summary>
		private decimal SelectedPurchaseDocumentLineItemsPerUnit { get { return IsPurchaseOrderOrGoodsReturnRequest ? AppLogic.Me.SelectedPurchaseOrderLine.ItemsPerUnit : AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit; } }


		protected override bool PrefillBinLocation
		{
			get { return true; }
		}

		/// <summary>
		/// Kept true while fields are reset and the list is reloaded, and set back to false before
		/// the batch field is focused.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
			myPreventFocusChange = true;
			// Purchase orders keep the screen's default caption; only the other two document kinds
			// replace it.
			if (!AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
			{
				if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
				{
					Screen.SetCaption("GoodsReturnShort");
				}
				else
				{
					Screen.SetCaption("APReserveInvoiceShort");
				}
			}
			Screen.SetItem(SelectedPurchaseDocumentLineItemCode + " * " + SelectedPurchaseDocumentLineItemName);
			myWarehouse = GetWarehouse(SelectedPurchaseDocumentLineWarehouseCode);
			// Reset before OnReload, whose AutoFillQuantity may set it again according to the
			// prefill setting.
			Quantity = 0;
			// Bin reset and GS1-128 prefill happen only on the first activation, so a later
			// activation does not overwrite what the user entered.
			if (myFirstActivation)
			{
				ResetBinLocationField();
				FillFieldsByGS1128();
			}
			OnReload();
			myPreventFocusChange = false;
			// Later activations clear the batch and special fields, except the one that follows a
			// UoM selection.
			if (!myFirstActivation && !changeUom)
			{
				Screen.ClearBatchNumber();
				Screen.FocusOnBatchNumber();
				Screen.ClearSpecialFields();
			}
			changeUom = false;
			myFirstActivation = false;
		}

		public override void OnReload()
		{
			// The override UoM if one is set, else the item's inventory UoM name; it becomes the
			// unit for the total quantity display and the UoM text shown in the finally block.
			string oldUoM = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? SelectedPurchaseDocumentLineItem.InventoryUoMName : AppLogic.OverrideUoMCode;
			try
			{
				Screen.SetCursorToWait();
				using (LMSServices services = new LMSServices())
				{
					// The server is queried only on the first activation while the list is empty.
					// Stocks added, edited or emptied on this screen survive later reloads, such as
					// those after Add, Update or a UoM change.
					if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
					{
						// Loads the stocks already recorded for this line, keyed by the line's doc
						// entry and line number plus the base and target document types.
						myBinLocationStocks = services.Services.GetMobileTransactionsConvertedToBatchStocks(AppLogic.BLRequestCtx, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType));
					}

					if (myBinLocationStocks == null)
					{
						myBinLocationStocks = new List<BinLocationStockBatch>();
					}
					else
					{
						// Rows at zero or below are dropped, so an Update to quantity 0 removes
						// that row on the next reload.
						myBinLocationStocks.RemoveAll(stock => stock.OnHandQuantity <= 0);
					}

					if (myBinLocationStocks != null)
					{
						foreach (BinLocationStockBatch stock in myBinLocationStocks)
						{
							if (SelectedPurchaseDocumentLineItem.UoMGroup < 0) //no uom group
							{
								stock.UoM = AppLogic.OverrideUoMCode;
								if (string.IsNullOrEmpty(stock.UoM))
								{
									stock.UoM = SelectedPurchaseDocumentLineItem.InventoryUoMName;
								}
								// Without a UoM group the multiplier is 1/ItemsPerUnit; with 12
								// per unit, 24 inventory units display as 2.
								stock.QuantityMultiplier = 1 / SelectedPurchaseDocumentLineItemsPerUnit;
							}
							else
							{
								// With a UoM group the multiplier converts inventory units into
								// the row's own UoM.
								stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.UoM);
							}
						}
					}
					// When no UoM was chosen, the details are filled with the inventory UoM, so
					// the conversions in Add and Update take the UoM group path.
					if (AppLogic.SelectedUoMGroupDetails == null)
					{
						FillSelectedUoMGroupDetailsWithInventoryUoM(SelectedPurchaseDocumentLineItemCode);
					}
				}

				Screen.FillDataRepeater(myBinLocationStocks);
				// Multiplier for the total display: taken from the UoM group when details exist,
				// else 1/ItemsPerUnit.
				decimal oldUoMMultiplier = AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(SelectedPurchaseDocumentLineItemCode, oldUoM) : 1 / SelectedPurchaseDocumentLineItemsPerUnit;
				// A nonzero override quantity replaces the line's remaining open quantity as the
				// target shown in the total.
				decimal forceQuantity = AppLogic.OverrideQuantity != 0 ? AppLogic.OverrideQuantity : SelectedPurchaseDocumentLineRemainingOpenQuantity;
				Screen.FillTotalQuantity(forceQuantity, TotalSelectedQuantity, oldUoMMultiplier, oldUoM);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs even after a failure, so the UoM text, the prefilled quantity and the
				// cursor are always restored.
				Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? oldUoM : SelectedUoMGroupDetailsUoMCode);
				AutoFillQuantity();
				TrySetCursorToDefault();
			}
		}

		/// <summary>
		/// Selects the first row when none is focused, then prefills Quantity according to
		/// PrefillQtyForGoodsReceiptPO; it does nothing when no line is selected or the setting is
		/// None.
		/// </summary>
		private void AutoFillQuantity()
		{
			if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
			{
				mySelectedBinLocationStock = myBinLocationStocks[0];
			}

			if ((IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedPurchaseOrderLine == null)
				|| (!IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedAPReserveInvoiceLine == null)
				|| AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
			{
				return;
			}

			if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
			{
				Quantity = 1;
			}
			else if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
			{
				// Target minus the quantity already selected; with a target of 10 and 4 selected,
				// 6 remains, and with 12 selected the result of -2 is clamped to 0 below.
				decimal val = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : SelectedPurchaseDocumentLineRemainingOpenQuantity) - TotalSelectedQuantity;
				// Converts the remainder into the currently chosen UoM.
				val *= GetFromInventoryQtyMultiplier(SelectedPurchaseDocumentLineItemCode, UoM);
				// Formatting with QuantityFormat rounds to its decimal places; formatting and
				// parsing both use the current culture.
				double tmp = double.Parse(val.ToString(QuantityFormat));
				Quantity = decimal.Parse(tmp.ToString(QuantityFormat)) < 0 ? 0 : decimal.Parse(tmp.ToString(QuantityFormat));
			}
		}

		/// <summary>
		/// Builds a new row from the entered data; form dates take precedence over dates decoded
		/// from a barcode.
		/// </summary>
		private void AddNewBinLocationStockToMyBinStocks()
		{
			DateTime? formExpirationDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));
			DateTime? formProductionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));
			// Bin fields are filled only for bin-activated warehouses, otherwise int.MinValue and
			// an empty code; OnHandQuantity is stored in inventory units.
			myBinLocationStocks.Add(new BinLocationStockBatch
			{
				BatchNumber = myBatchNumber,
				BatchExpiryDate = formExpirationDate ?? myExpiryDate,
				BatchManufacturingDate = formProductionDate ?? myProductionDate,
				BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1"),
				BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2"),
				BatchDetails = (string)Screen.Customization_GetFieldValue("#Details"),
				Location = (string)Screen.Customization_GetFieldValue("#Location"),
				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : int.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
				ItemCode = SelectedPurchaseDocumentLineItemCode,
				ItemName = SelectedPurchaseDocumentLineItemName,
				ItemType = ItemType.Batch,
				OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit,
				UoM = UoM,
				WarehouseCode = myWarehouse.WarehouseCode
			});
		}

		/// <summary>
		/// A line must be selected first; changeUom is set after the selection screen is opened so
		/// the next OnActivate keeps the entered fields.
		/// </summary>
		public override void OnTextUoM_Pressed()
		{
			if ((IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedPurchaseOrderLine == null)
					|| (!IsPurchaseOrderOrGoodsReturnRequest && AppLogic.Me.SelectedAPReserveInvoiceLine == null))
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			OpenUoMSelectionForItem(SelectedPurchaseDocumentLineItemCode);
			changeUom = true;
		}

		/// <summary>
		/// Adds the entered quantity to the row already holding this batch, or creates a new row;
		/// checks run in order: server connection, bin, batch, then nonzero quantity, which returns
		/// silently when zero.
		/// </summary>
		public override void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			if (myWarehouse.BinActivated && myBinLocation == null)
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
			{
				return;
			}

			// Converts the entered quantity into inventory units: through the UoM group when
			// details exist, else by multiplying by ItemsPerUnit.
			decimal inventoryQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit;
			BinLocationStockBatch mySelectedTransactionBinLocationStock = GetBinStockIfAlreadyAdded();
			// Negative entries may reduce an existing row but not below zero: a row at 5 accepts
			// -3 (leaving 2) and rejects -6.
			if (mySelectedTransactionBinLocationStock != null && mySelectedTransactionBinLocationStock.OnHandQuantity + inventoryQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

			// Only enforced for goods return requests; see QuantitiesAvailable.
			if (!QuantitiesAvailable(GetSelectedQuantity(true) + inventoryQuantity))
			{
				return;
			}

			try
			{
				if (mySelectedTransactionBinLocationStock != null)
				{
					mySelectedTransactionBinLocationStock.OnHandQuantity += inventoryQuantity;
				}
				else
				{
					AddNewBinLocationStockToMyBinStocks();
				}
				// Reload refreshes the repeater and totals; Quantity is zeroed only when prefill
				// is None, because otherwise AutoFillQuantity has just set it.
				OnReload();
				if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
				{
					Quantity = 0;
				}
				// Batch and dates are cleared so the next scan starts fresh; CheckQuantitiesDone
				// comes last because it may close the screen.
				myBatchNumber = null;
				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;
				Screen.SetOKButtonText(L.Update);
				Screen.ClearBatchNumber();
				Screen.FocusOnBatchNumber();
				Screen.ClearSpecialFields();
				CheckQuantitiesDone();
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Any document other than a goods return request passes; for returns the base overload
		/// checks the needed quantity against the line's item, warehouse and base document.
		/// </summary>
		private bool QuantitiesAvailable(decimal neededQuantity)
		{
			if (!AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
			{
				return true;
			}
			return QuantitiesAvailable(neededQuantity, SelectedPurchaseDocumentLineItemCode, SelectedPurchaseDocumentLineWarehouseCode, SelectedPurchaseDocumentLineDocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType));
		}

		/// <summary>
		/// Unlike Add, this replaces the row's quantity instead of adding to it; zero is allowed
		/// and removes the row on reload, while negative values are rejected.
		/// </summary>
		public override void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			if (myWarehouse.BinActivated && myBinLocation == null)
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
			decimal inventoryQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(SelectedPurchaseDocumentLineItemCode, myQuantity) : myQuantity * SelectedPurchaseDocumentLineItemsPerUnit;
			// The availability check is skipped for zero; otherwise it uses the current total
			// minus GetSelectedQuantity(false) plus the new inventory quantity.
			if (inventoryQuantity != 0 && !QuantitiesAvailable(TotalSelectedQuantity + inventoryQuantity - GetSelectedQuantity(false)))
			{
				return;
			}
			try
			{
				BinLocationStockBatch mySelectedTransactionBinLocationStock = GetBinStockIfAlreadyAdded();
				if (mySelectedTransactionBinLocationStock != null)
				{
					// Besides the quantity, dates, attributes, details and location are rewritten
					// from the form fields.
					mySelectedTransactionBinLocationStock.OnHandQuantity = inventoryQuantity;
					DateTime? formExpirationDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));
					DateTime? formProductionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));
					mySelectedTransactionBinLocationStock.BatchExpiryDate = formExpirationDate ?? myExpiryDate;
					mySelectedTransactionBinLocationStock.BatchManufacturingDate = formProductionDate ?? myProductionDate;
					mySelectedTransactionBinLocationStock.BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1");
					mySelectedTransactionBinLocationStock.BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2");
					mySelectedTransactionBinLocationStock.BatchDetails = (string)Screen.Customization_GetFieldValue("#Details");
					mySelectedTransactionBinLocationStock.Location = (string)Screen.Customization_GetFieldValue("#Location");
				}
				else
				{
					// When no row holds this batch, Update adds a new row just as Add does.
					AddNewBinLocationStockToMyBinStocks();
				}
				OnReload();
				if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
				{
					Quantity = 0;
				}
				myBatchNumber = null;
				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;
				Screen.SetOKButtonText(L.Update);
				Screen.ClearBatchNumber();
				Screen.FocusOnBatchNumber();
				Screen.ClearSpecialFields();
				CheckQuantitiesDone();
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// Calls Done automatically once the target is reached, unless
		/// DontCloseScreensWithCompletedQty is set.
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
			{
				return;
			}

			if (Screen.HasTotalQuantity)
			{
				// With an override total the formatted strings must match exactly, so rounding to
				// QuantityFormat decides equality.
				if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					OnButtonDone_Click();
					return;
				}
			}
			else if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((SelectedPurchaseDocumentLineRemainingOpenQuantity * SelectedPurchaseDocumentLineItemsPerUnit).ToString(QuantityFormat)))
			{
				OnButtonDone_Click();
				return;
			}
		}

		/// <summary>
		/// Validates the totals, sends all rows to the server, and reaches OnCancel_Clicked only
		/// when every step succeeds; any early return or exception leaves the screen open with the
		/// cursor restored.
		/// </summary>
		public override void OnButtonDone_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			try
			{
				Screen.SetCursorToWait();
				if (!IsPurchaseOrderOrGoodsReturnRequest)
				{
					// AP reserve invoices may not exceed the rounded remaining quantity in
					// inventory units; the warning reports the excess.
					decimal remainingOpenQuantityInInventoryUnit = AppLogic.Me.SelectedAPReserveInvoiceLine.RemainingOpenQuantity * AppLogic.Me.SelectedAPReserveInvoiceLine.ItemsPerUnit;
					if (TotalSelectedQuantity > Math.Round(remainingOpenQuantityInInventoryUnit, AppLogic.Configuration.DecimalPlacesQuantities))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("QuantityExceedsDocumentQuantity", TotalSelectedQuantity - remainingOpenQuantityInInventoryUnit));
						return;
					}
				}

				// When an override total is shown, the selected total must match it exactly.
				if (Screen.HasTotalQuantity && TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
					return;
				}

				if (myBinLocationStocks.Count > 0)
				{
					// One parameter per row; DocEntry and DocLine are int.MinValue and
					// CloseSourceLine is false, and attachments are read from ImageCache for each
					// row's batch, warehouse, bin and UoM.
					List<MobileTransactionParameters> mobileTransactionsParameters = new List<MobileTransactionParameters>();
					foreach (BinLocationStockBatch binLocationStockBatch in myBinLocationStocks)
					{
						mobileTransactionsParameters.Add(new MobileTransactionParameters
						{
							BaseDocCardCode = AppLogic.SelectedPurchaseDocument.CardCode,
							BaseDocEntry = AppLogic.SelectedPurchaseDocument.DocEntry,
							BaseDocLine = SelectedPurchaseDocumentLineLineNumber,
							BaseDocType = BaseDocType,
							BatchExpiryDate = binLocationStockBatch.BatchExpiryDate,
							BatchManufacturingDate = binLocationStockBatch.BatchManufacturingDate,
							BatchAttribute1 = binLocationStockBatch.BatchAttribute1,
							BatchAttribute2 = binLocationStockBatch.BatchAttribute2,
							BatchDetails = binLocationStockBatch.BatchDetails,
							Location = binLocationStockBatch.Location,
							BatchNum = binLocationStockBatch.BatchNumber,
							BinCode = binLocationStockBatch.BinLocationCode,
							BinInternalNumber = binLocationStockBatch.BinInternalNumber,
							CardCode = AppLogic.SelectedPurchaseDocument.CardCode,
							CloseSourceLine = false,
							DocEntry = int.MinValue,
							DocLine = int.MinValue,
							DocType = DocType,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = string.Empty,
							ItemCode = binLocationStockBatch.ItemCode,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = binLocationStockBatch.OnHandQuantity,
							SerialNumbers = null,
							UoMCode = binLocationStockBatch.UoM,
							WarehouseCode = binLocationStockBatch.WarehouseCode,
							AttachmentFileContents = ImageCache.Get(binLocationStockBatch.BatchNumber, null, binLocationStockBatch.TransactionEntryCode, binLocationStockBatch.WarehouseCode, binLocationStockBatch.BinLocationCode, binLocationStockBatch.UoM, true)
						});
					}

					using (LMSServices services = new LMSServices())
					{
						string list = services.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactionsParameters);
						foreach (MobileTransactionParameters parameter in mobileTransactionsParameters)
						{
							// Cached images are removed right after the server call, whether or
							// not preparation succeeded.
							ImageCache.Remove(parameter.BatchNum, parameter.WarehouseCode, parameter.BinCode, parameter.UoMCode);
						}

						// An empty or null result from PrepareMobileTransactionLines counts as
						// failure and keeps the screen open.
						if (string.IsNullOrEmpty(list))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText(AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest ? "PreparationOfGoodsReturnLinesFailed" : "PreparationOfGoodsReceiptLinesFailed"));
							return;
						}
					}
				}
				else
				{
					// With no rows left, the prepared transactions for this line are deleted on
					// the server, and the error message is chosen by document kind.
					using (LMSServices services = new LMSServices())
					{
						if (!services.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.SelectedPurchaseDocument.DocEntry, SelectedPurchaseDocumentLineLineNumber, VVDocumentType.ToInt(BaseDocType), VVDocumentType.ToInt(DocType)))
						{
							if (AppLogic.SelectedPurchaseDocument.IsPurchaseOrder)
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptPOLinesForPurchaseOrderLine"));
							}
							else if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest)
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReturnLinesForGoodsReturnRequestLine"));
							}
							else
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLinesForAPReserveInvoiceLine"));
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
				TrySetCursorToDefault();
			}
			OnCancel_Clicked();
		}

		/// <summary>
		/// Asks the server for a new batch number for this line; after a failure the number stays
		/// empty and is still put through validation, which clears myBatchNumber.
		/// </summary>
		public void OnButtonNewBatch_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			string newBatchNumber = string.Empty;
			try
			{
				using (LMSServices services = new LMSServices())
				{
					newBatchNumber = services.Services.GenerateBatchNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO", BaseDocType, AppLogic.SelectedPurchaseDocument.DocEntry, SelectedPurchaseDocumentLineLineNumber, SelectedPurchaseDocumentLineItemCode);
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			Screen.SetBatch(newBatchNumber);
			OnTextBatch_Validating(newBatchNumber);
		}

		/// <summary>
		/// Resets the dates, then decodes the text; a batch barcode supplies the batch number,
		/// valid dates and an optional quantity, while any other text is used as the batch number.
		/// </summary>
		public override bool OnTextBatch_Validating(string batchText)
		{
			myExpiryDate = Util.NULL_Date;
			myProductionDate = Util.NULL_Date;
			AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);

			if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
					myBatchNumber = null;
					Screen.ClearBatchNumber();
					return false;
				}

				// DateTime.MinValue and Util.NULL_Date both mean no date in the barcode.
				if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
				{
					myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
				}
				else
				{
					myExpiryDate = Util.NULL_Date;
				}
				if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
				{
					myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
				}
				else
				{
					myProductionDate = Util.NULL_Date;
				}
				myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
				Screen.SetBatch(myBatchNumber);
				// A zero barcode quantity leaves the current Quantity unchanged.
				if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
				{
					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
				}
			}
			else
			{
				batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
				// Replacing an existing batch with a different one resets Quantity to 0; a first
				// entry keeps it.
				bool batchChanged = !String.IsNullOrEmpty(myBatchNumber) && myBatchNumber != batchText;
				if (!String.IsNullOrEmpty(batchText))
				{
					myBatchNumber = batchText;
				}
				else
				{
					myBatchNumber = null;
				}
				if (batchChanged)
				{
					Quantity = 0;
				}
			}

			// For goods return requests the batch must already exist on the server for this item.
			if (AppLogic.SelectedPurchaseDocument.IsGoodsReturnRequest && !string.IsNullOrEmpty(batchText))
			{
				using (LMSServices services = new LMSServices())
				{
					Batch batch = services.Services.GetBatch(AppLogic.BLRequestCtx, SelectedPurchaseDocumentLineItemCode, batchText);
					if (batch == null)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchIDNotFound", batchText));
						Screen.FocusOnBatchNumber();
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// myBinLocation is cleared first, so every failed validation leaves no bin selected; an
		/// empty code resets the field and is accepted.
		/// </summary>
		public override bool OnTextBinLocation_Validating(string code)
		{
			try
			{
				myBinLocation = null;

				if (string.IsNullOrEmpty(code))
				{
					ResetBinLocationField();
					return true;
				}

				BinLocation binLocation = GetBinLocation(code);
				if (binLocation == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", code));
					Screen.FocusOnBinLocation();
					return false;
				}
				// The bin is shown before the warehouse check, so a bin from another warehouse
				// still appears in the field when it is rejected.
				Screen.SetBinLocation(binLocation.BinLocationCode + (!String.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : String.Empty));
				if (binLocation.WarehouseCode != SelectedPurchaseDocumentLineWarehouseCode)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", SelectedPurchaseDocumentLineWarehouseCode));
					Screen.FocusOnBinLocation();
					return false;
				}
				myBinLocation = binLocation;
				return true;
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
				return false;
			}
		}

		/// <summary>
		/// Validates against the selected line's item.
		/// </summary>
		public override void OnTextQuantity_Validating(string text)
		{
			OnTextQuantity_Validating(text, SelectedPurchaseDocumentLineItem);
		}

		/// <summary>
		/// After the base handles the focus change, the quantity is prefilled again for the newly
		/// focused row.
		/// </summary>
		public override void OnFocused_Changed(BinLocationStockBatch batchStock)
		{
			base.OnFocused_Changed(batchStock);
			AutoFillQuantity();
		}
	}
}
