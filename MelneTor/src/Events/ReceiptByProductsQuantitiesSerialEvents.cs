/*
 * Runs the screen that records serial-managed by-products received for the selected production
 * order line. Scanned or generated serials and quantity-only entries are checked against the local
 * list and the server. They are then added to myBinLocationStocks with the current warehouse, bin,
 * rejected flag, and dates from custom fields or a decoded barcode. OnReload redraws the list and
 * the running total. CheckQuantitiesDone calls OnButtonDone_Click once the target is reached. Done
 * groups the entries by bin code and sends them to the server as prepared receipt-from-production
 * lines. If the list is empty, it deletes the prepared lines instead, then closes through
 * OnCancel_Clicked.
 */
using System;
using System.Collections.Generic; 
using System.Linq;
using MelneTor;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BXMobileLMSServices;

namespace MelneTor.Events
{
	public class ReceiptByProductsQuantitiesSerialEvents : QuantitiesSerialBaseEvents
	{
		/// <summary>
		/// Dates from the last decoded batch barcode; a new entry uses them only when the matching
		/// custom date field gives no date.
		/// </summary>
		protected DateTime myExpiryDate = Util.NULL_Date;
		protected DateTime myProductionDate = Util.NULL_Date;
		/// <summary>
		/// Set by the rejected checkbox; it is stored on each new entry and is part of the
		/// duplicate lookup in GetBinStockIfAlreadyAdded.
		/// </summary>
		protected bool myRejected = false;

		/// <summary>
		/// Narrows the base screen to this screen's interface; the cast throws if a screen of
		/// another type was assigned.
		/// </summary>
		protected IReceiptByProductsQuantitiesSerialScreen Screen
		{
			get { return (IReceiptByProductsQuantitiesSerialScreen)base.Screen; }
			set { base.Screen = value; }
		}

		protected override bool PrefillBinLocation
		{
			get	{ return true; }
		}

		/// <summary>
		/// Unit used for totals and new entries: the item's inventory unit code when the item has
		/// one, otherwise the line's own unit.
		/// </summary>
		public string LineInventoryUoM
		{
			get
			{
				if (AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM != null)
				{
					return AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoM.UoMCode;
				}
				else
				{
					return AppLogic.Me.SelectedProductionOrderLine.UoM;
				}
			}
		}

		#region Implementation of IBaseEvents

		public override void OnActivate()
		{
			base.OnActivate();
			Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);
			// Items whose serials are managed on release only have no serial to enter here, so the
			// serial field is hidden.
			if (AppLogic.Me.SelectedProductionOrderLine.Item.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnReleaseOnly)
			{
				Screen.HideSerialField();
			}

			// Starts from the line's warehouse; OnTextBinLocation_Validating later replaces it
			// with the warehouse of a validated bin.
			myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);

			// Bin reset and barcode prefill run once per screen instance, so returning to the
			// screen keeps the user's bin and fields.
			if (myFirstActivation)
			{
				ResetBinLocationField();
				FillFieldsByGS1128();
			}

			// OnReload runs before the flag is cleared, so its first-activation fetch condition
			// still sees true.
			OnReload();
			myFirstActivation = false;
		}

		public override void OnReload()
		{
			try
			{
				Screen.SetCursorToWait();
				using (LMSServices lmsServices = new LMSServices())
				{
					// Stocks are fetched from the server only on the first activation while the
					// list is empty, so entries added or deleted on this screen are not overwritten
					// by a reload.
					if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
					{
						myBinLocationStocks = lmsServices.Services.GetMobileTransactionsConvertedToSerialStocks(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
					}

					if (myBinLocationStocks == null)
					{
						myBinLocationStocks = new List<BinLocationStockSerial>();
					}
					else
					{
						// Entries with zero or negative quantity are dropped here, so they are
						// neither shown, counted nor sent on Done.
						myBinLocationStocks.RemoveAll((BinLocationStockSerial stock) => { return stock.OnHandQuantity <= 0; });
					}

					// Unit details are loaded from the item only when no unit group is selected
					// yet, so an existing selection is kept.
					if (AppLogic.SelectedUoMGroupDetails == null)
					{
						FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
					}

					Screen.FillDataRepeater(myBinLocationStocks);
					Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, LineInventoryUoM);
				}
			}
			catch (Exception exception)
			{
				AppLogic.HandleException(exception);
			}
			finally
			{
				TrySetCursorToDefault();
			}
		}

		#endregion

		/// <summary>
		/// Bin number and code are set only when the warehouse uses bins and a bin is selected;
		/// otherwise Int32.MinValue and the empty string mark no bin. A date from a custom field
		/// wins over the barcode date whenever ParseDate returns a value.
		/// </summary>
		private void AddNewBinLocationStockToMyBinStocks(string serialNumber, decimal quantity)
		{
			DateTime? expiryDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate"));
			DateTime? prodDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate"));

			myBinLocationStocks.Add(new BinLocationStockSerial
			{
				BinInternalNumber = (myWarehouse.BinActivated ? (myBinLocation != null ? myBinLocation.InternalNumber : Int32.MinValue) : Int32.MinValue),
				BinLocationCode = (myWarehouse.BinActivated ? (myBinLocation != null ? myBinLocation.BinLocationCode : String.Empty) : String.Empty),
				ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
				ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
				ItemType = ItemType.Serial,
				OnHandQuantity = quantity,
				Rejected = myRejected,
				SerialNumber = serialNumber,
				SerialExpiryDate = expiryDate != null ? (DateTime)expiryDate : myExpiryDate,
				SerialManufacturingDate = prodDate != null ? (DateTime)prodDate : myProductionDate,
				SerialAttribute1 = (string)Screen.Customization_GetFieldValue("#SerialAttribute1"),
				SerialAttribute2 = (string)Screen.Customization_GetFieldValue("#SerialAttribute2"),
				SerialDetails = (string)Screen.Customization_GetFieldValue("#SerialDetails"),
				UoM = LineInventoryUoM,
				WarehouseCode = myWarehouse.WarehouseCode
			});
		}

		#region Overrides of QuantitiesBaseEvents
		public override void OnTextBinLocation_Validating(string code)
		{
			base.OnTextBinLocation_Validating(code);
			// After a bin is accepted, the warehouse follows the bin's warehouse, so later checks
			// and entries use that warehouse's bin setting.
			if (myBinLocation != null)
			{
				myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
			}
		}

		#endregion

		public override void OnButtonDone_Click()
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}

			try
			{
				Screen.SetCursorToWait();

				// With a fixed target, Done is refused unless the total equals it. Both values are
				// compared as strings formatted with QuantityFormat, so differences below that
				// format's precision are ignored.
				if (Screen.HasTotalQuantity)
				{
					if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
					{
						AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}

				if (myBinLocationStocks.Count > 0)
				{
					Dictionary<string, List<BinLocationStockSerial>> stocksToCreateGrouped =
						new Dictionary<string, List<BinLocationStockSerial>>();

					// Groups entries by bin code in the order they were added; entries without a
					// bin share the empty-string group.
					foreach (BinLocationStockSerial stock in myBinLocationStocks)
					{
						string binLocationCode = stock.BinLocationCode;
						if (!stocksToCreateGrouped.ContainsKey(binLocationCode))
						{
							stocksToCreateGrouped.Add(binLocationCode, new List<BinLocationStockSerial> {stock});
						}
						else
						{
							stocksToCreateGrouped[binLocationCode].Add(stock);
						}
					}

					List<MobileTransactionParameters> createMobileTransactionParams =
						new List<MobileTransactionParameters>();

					foreach (List<BinLocationStockSerial> stocksWithSameBinLocation in stocksToCreateGrouped.Values)
					{
						foreach (BinLocationStockSerial stock in stocksWithSameBinLocation)
						{
							// Builds one transaction line per entry. Bin, item, unit, warehouse
							// and rejected flag come from the first entry of the bin group. Dates,
							// attributes, quantity and serial come from each entry itself.
							createMobileTransactionParams.Add(new MobileTransactionParameters
							{
								IsReceiptByProducts = true,
								BaseDocEntry = AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
								BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
								BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
								SerialExpiryDate = stock.SerialExpiryDate,
								SerialManufacturingDate = stock.SerialManufacturingDate,
								SerialAttribute1 = stock.SerialAttribute1,
								SerialAttribute2 = stock.SerialAttribute2,
								SerialDetails = stock.SerialDetails,
								BatchNum = null,
								BinCode = stocksWithSameBinLocation[0].BinLocationCode,
								BinInternalNumber = stocksWithSameBinLocation[0].BinInternalNumber,
								CloseSourceLine = false,
								DocEntry = Int32.MinValue,
								DocLine = Int32.MinValue,
								DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
								EmployeeID = AppLogic.Me.Employee.EmployeeID,
								HeadCode = string.Empty,
								IsRejected = stocksWithSameBinLocation[0].Rejected,
								ItemCode = stocksWithSameBinLocation[0].ItemCode,
								OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
								PostingDate = DateTime.Now,
								Quantity = stock.OnHandQuantity,
								SerialNumbers = new List<string> {stock.SerialNumber},
								UoMCode = stocksWithSameBinLocation[0].UoM,
								WarehouseCode = stocksWithSameBinLocation[0].WarehouseCode
							});
						}
					}

					using (LMSServices lmsServices = new LMSServices())
					{
						string result = lmsServices.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, createMobileTransactionParams);
						// A null or empty result is treated as failure; the message is shown and
						// the screen stays open.
						if (String.IsNullOrEmpty(result))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed"));
							return;
						}
					}
				}
				else
				{
					// With no entries, transactions already prepared for this production order
					// line as receipt from production are deleted on the server.
					using (LMSServices lmsServices = new LMSServices())
					{
						bool result = lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx, AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder), VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
						if (!result)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
							return;
						}
					}
				}
			}
			catch (Exception exception)
			{
				AppLogic.HandleException(exception);
				return;
			}
			finally
			{
				TrySetCursorToDefault();
			}

			// Every failure path returns earlier, so the screen closes only after a successful
			// preparation or deletion.
			OnCancel_Clicked();
		}

		public void OnButtonNewSerial_Click() 
		{
			if (!IsServerConnectionAlive())
			{
				return;
			}

			// If generation throws, the error is reported and the result stays empty, so
			// OnTextSerial_Validating stops at its empty-input check.
			var result = string.Empty;

			try
			{
				using (LMSServices lmsServices = new LMSServices())
				{
					result = lmsServices.Services.GenerateSerialNumber(AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO", VVDocumentType.VVDocumentTypeEnum.ProductionOrder, AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry, AppLogic.Me.SelectedProductionOrderLine.LineNumber, AppLogic.Me.SelectedProductionOrderLine.ItemNo);
				}
			}
			catch (Exception exception)
			{
				AppLogic.HandleException(exception);
			}

			Screen.SetSerial(result);
			OnTextSerial_Validating(result);
		}

		#region Overrides of QuantitiesSerialBaseEvents
		/// <summary>
		/// Matches serial case-insensitively, warehouse and rejected flag, plus bin code when the
		/// warehouse uses bins. In that case myBinLocation must be set; OnTextSerial_Validating
		/// checks this before calling.
		/// </summary>
		protected override BinLocationStockSerial GetBinStockIfAlreadyAdded(string serialNumber)
		{
			if (myBinLocationStocks == null)
			{
				return null;
			}

			return myBinLocationStocks.FirstOrDefault(stock => stock.WarehouseCode == myWarehouse.WarehouseCode
																 && stock.SerialNumber.ToLower() == serialNumber.ToLower()
																 && (myWarehouse.BinActivated
																	? stock.BinLocationCode == myBinLocation.BinLocationCode
																	: true)
																 && stock.Rejected == myRejected);
		}

		#endregion

		#region Events

		/// <summary>
		/// Adds an entry without a serial for the typed quantity; non-numeric input shows an error.
		/// Zero or negative amounts get through here but are removed by OnReload.
		/// </summary>
		public void OnButtonAdd_Click()
		{
			string qtyText = Screen.GetTextQuantity();
			decimal qtyAsDecimal;
			try
			{
				qtyAsDecimal = decimal.Parse(qtyText);
			}
			catch
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
				return;
			}

			AddNewBinLocationStockToMyBinStocks(null, qtyAsDecimal);
			OnReload();
			Screen.ClearSerialNumber();
			Screen.FocusOnSerialNumber();
			Screen.ClearSpecialFields();
			Screen.ClearQuantityField();
			CheckQuantitiesDone();
		}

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

			// Bin-managed warehouses need a bin before scanning, because the duplicate lookup and
			// the new entry both use it.
			if (myWarehouse.BinActivated && myBinLocation == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("BinLocation"));
				return;
			}

			string serialToFind;

			// The decoded barcode is kept on AppLogic.Me. For a batch barcode the serial and dates
			// come from its parts; otherwise the decoded value itself is the serial.
			AppLogic.Me.BarCodeDecoded = DecodeBarCode(serialNoText);
			if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				// A label for another item is rejected before any serial check.
				if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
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

				// Each date is reset to Util.NULL_Date when the barcode has none, so an earlier
				// scan's dates do not carry over to this serial.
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

				serialToFind = AppLogic.Me.BarCodeDecoded.SerialNumber;
			}
			else
			{
				serialToFind = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
			}

			Screen.SetSerial(serialToFind);

			// Any entry already in the list with the same serial rejects the scan, whatever its
			// bin, warehouse or rejected flag.
			if (GetBinStockIfAlreadyAdded(serialToFind) != null || (myBinLocationStocks != null && myBinLocationStocks.Any(stock => stock.SerialNumber.ToLower() == serialToFind.ToLower())))
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyScanned", serialToFind));
				Screen.ClearSerialNumber();
				Screen.FocusOnSerialNumber();
				return;
			}

			try
			{
				using (var dialog = new LMSServices())
				{
					// The server check rejects a serial that already has stock or is already
					// prepared for creation, since a received by-product serial must be new.
					var quantityOnStock = dialog.Services.GetAvailableSerialStockQuantity(AppLogic.BLRequestCtx,
						myBinLocation != null ? myBinLocation.InternalNumber : Int32.MinValue,
						AppLogic.Me.SelectedProductionOrderLine.Warehouse,
						AppLogic.Me.SelectedProductionOrderLine.ItemNo,
						serialToFind,
						AppLogic.Me.Employee.BranchId);

					if (quantityOnStock > 0)
					{
						AppLogic.ShowErrorMessage(
							AppLogic.TranslateText("SerialNumberAlreadyOnStock", serialToFind));
						Screen.ClearSerialNumber();
						Screen.FocusOnSerialNumber();
						return;
					}

					var isSerialAlreadyPrepared = dialog.Services.IsSerialPreparedToBeCreated(AppLogic.BLRequestCtx,
						AppLogic.Me.SelectedProductionOrderLine.ItemNo, serialToFind);
					if (isSerialAlreadyPrepared)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", serialToFind));
						Screen.ClearSerialNumber();
						Screen.FocusOnSerialNumber();
						return;
					}
				}

				// A serial entry always carries quantity 1.
				AddNewBinLocationStockToMyBinStocks(serialToFind, 1);
				OnReload();
				Screen.ClearSerialNumber();
				Screen.FocusOnSerialNumber();
				Screen.ClearSpecialFields();
				CheckQuantitiesDone();
			}
			catch (Exception exception)
			{
				AppLogic.HandleException(exception);
			}
		}

		/// <summary>
		/// Unless configured to stay open, Done runs automatically. With a fixed target, it runs
		/// when the total matches it. Otherwise it runs when the total reaches planned minus
		/// absolute issued quantity. E.g. planned 10 and issued -4 give 6, so a total of 6 or more
		/// triggers Done.
		/// </summary>
		private void CheckQuantitiesDone()
		{
			if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
			{
				return;
			}

			if (Screen.HasTotalQuantity)
			{
				if (TotalSelectedQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
				{
					OnButtonDone_Click();
				}
			}
			else
			{
				if (decimal.Parse(TotalSelectedQuantity.ToString(QuantityFormat)) >= decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)).ToString(QuantityFormat)))
				{
					OnButtonDone_Click();
				}
			}
		}

		/// <summary>
		/// Only entries added after the change take the new flag.
		/// </summary>
		public void OnCheckBoxRejected_CheckStateChanged(bool rejected)
		{
			myRejected = rejected;
		}
		#endregion
	}
}
