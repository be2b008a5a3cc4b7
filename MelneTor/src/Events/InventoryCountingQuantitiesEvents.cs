/*
 * Runs the stock-counting quantities screen. The user scans or types an item, then optionally a
 * batch or serial and a unit of measure, then a quantity, and the handlers post counted quantities
 * to the LMS services for the selected counting document, warehouse, bin and user. Private fields
 * hold the per-entry input (batch/serial, quantity, barcode dates, counted lines, focused line).
 * Shared AppLogic properties (SelectedItem, SelectedUoMGroupDetails, BarCodeDecoded) are written
 * by the validating handlers and read by the add, update and delete handlers. After each
 * successful post, ReloadItem refetches the counted data through OnReload and tries to refocus the
 * posted line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLServicesBaseInterfaces;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;
using BXMobileLMSServices;
using BXMobileClientFrameworkWM6;
using BxServiceCommon.Data;
using BxServiceClientLib;
using AppLogicBaseCustomization;
using BXMobileLMSConfigService;

namespace MelneTor.Events
{
	public class InventoryCountingQuantitiesEvents : EventsBase
	{
		#region Properties

		/// <summary>
		/// Shadows the base Screen with the typed interface. The getter casts base.Screen, so it
		/// throws InvalidCastException if the base holds a screen of another type.
		/// </summary>
		protected new IInventoryCountingQuantitiesScreen Screen
		{
			get { return (IInventoryCountingQuantitiesScreen)base.Screen; }
			set { base.Screen = value; }
		}

		/// <summary>
		/// Holds either a batch number or a serial number. GetCounting and ReloadItem route it to
		/// the batch or the serial slot by the item's ManageBatchNumbers and ManageSerialNumbers
		/// flags. Null or empty means nothing is chosen, and add or update then refuses batch items
		/// and serial items managed on every transaction.
		/// </summary>
		private string myBatchSerial;
		/// <summary>
		/// Normally written through the Quantity property so the screen text follows. The delete
		/// path writes it directly, which leaves the displayed quantity unchanged.
		/// </summary>
		private decimal myQuantity;
		/// <summary>
		/// Only OnReload assigns this, and only when ShowStockCountingDataOnScanners is on. With
		/// that setting off it stays null.
		/// </summary>
		private List<CountedStock> myCountedStocks;
		/// <summary>
		/// The last line focused in the data repeater. Only OnFocused_Changed assigns it, so delete
		/// acts on that line until another line is focused.
		/// </summary>
		private CountedStock mySelectedCountedStock;
		private int myCountedStockNo;
		/// <summary>
		/// Expiry and production dates taken from a batch barcode. Util.NULL_Date means absent.
		/// GetCounting uses them when the custom date fields give nothing, and both are reset after
		/// each successful post.
		/// </summary>
		private DateTime myExpiryDate = Util.NULL_Date;
		private DateTime myProductionDate = Util.NULL_Date;
		/// <summary>
		/// True when the screen reactivates after the UoM selection screen. Re-validating the same
		/// item then keeps the UoM the user just picked.
		/// </summary>
		private bool myPreventUoMChange;
		/// <summary>
		/// Item code of the last item validated. When a newly validated item differs from it, the
		/// UoM is reset to the item's counting default.
		/// </summary>
		protected string myLastItemCodeForUoMSelection;

		/// <summary>
		/// Use this setter, not the field, whenever the screen must show the new value; it formats
		/// the value into the quantity text box.
		/// </summary>
		private decimal Quantity
		{
			get
			{
				return myQuantity;
			}
			set
			{
				myQuantity = value;
				Screen.SetQuantity(GetStringFromQuantity(myQuantity));
			}
		}

		#endregion

		#region EventHandlers

		public override void OnActivate()
		{
			base.OnActivate();

			// Set before OnTextItem_Validating runs below, so that call already sees whether the
			// user came back from choosing a unit.
			myPreventUoMChange = (AppLogic.Me.LastClosedScreenName == "UoMSelectionScreen");

			// ItemScreenRequested is set when a scan matched several items and the selection list
			// was opened. In that case the already-selected item is not re-validated here.
			// Re-validating restores layout and UoM, and with InventoryCountingAutoBookUnit on it
			// can also post one unit for a plain item.
			if (!ItemScreenRequested)
			{
				if (AppLogic.SelectedItem == null)
					Screen.ClearItem();
				else
				{
					Screen.SetItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);
					OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
				}
			}

			Screen.SetDataRepeaterVisibility(AppLogic.Configuration.ShowStockCountingDataOnScanners);

			ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating, true);

			if (AppLogic.SelectedItem == null)
				Screen.SetNormalLayout();
			else
				Screen.IsFocusingEnabled = false;

			// Refreshes counted data last, after the item and layout are settled for the current
			// bin.
			OnReload();
		}

		public void OnReload()
		{
			OnReload(null, null, null, null);
		}

		/// <summary>
		/// The four arguments are used only to refocus a repeater line after the refresh; the
		/// parameterless overload passes nulls. With ShowStockCountingDataOnScanners on, it fetches
		/// the user's counted lines for this document, warehouse and bin. Otherwise it fetches only
		/// a count and shows it as text.
		/// </summary>
		public void OnReload(string itemCode, string batchNum, string serialNum, string uom)
		{
			try
			{
				Screen.SetCursorToWait();

				using (LMSServices services = new LMSServices())
				{
					if (AppLogic.Configuration.ShowStockCountingDataOnScanners)
					{
						myCountedStocks = services.Services.GetCountedQuantities(AppLogic.BLRequestCtx, Screen.WarehouseCode, Screen.BinLocationCode, AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Me.Employee.UserID);
						if (myCountedStocks != null)
						{
							foreach (CountedStock stock in myCountedStocks)
							{
								// A negative UoMGroup marks an item without a UoM group. Such
								// lines get the inventory UoM name and a multiplier for the
								// inventory UoM code, or for an empty code if the item has no
								// inventory UoM. Grouped items get a multiplier for an empty code.
								if (stock.Item.UoMGroup < 0)
								{
									stock.UoM = stock.Item.InventoryUoMName;
									stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, stock.Item.InventoryUoM != null ? stock.Item.InventoryUoM.UoMCode : string.Empty);
								}
								else
									stock.QuantityMultiplier = GetFromInventoryQtyMultiplier(stock.ItemCode, string.Empty);
							}
						}

						Screen.FillCountedStocks(myCountedStocks);
					}
					else
					{
						myCountedStockNo = services.Services.GetCountedStockNumber(AppLogic.BLRequestCtx, Screen.WarehouseCode, Screen.BinLocationCode, AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Me.Employee.UserID);
						Screen.SetCountedStockNo(myCountedStockNo.ToString());
					}
				}
			}
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				// Runs after success or failure, so the UoM text and cursor are restored even when
				// the service call throws.
				Screen.SetUoMText(SelectedUoMGroupDetailsUoMCode);
				TrySetCursorToDefault();
			}

            // Sits outside the try, so a reload that failed still attempts the refocus.
            Screen.TrySetDataRepeaterFocused(itemCode, batchNum, serialNum, uom);
		}

		public void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
				return;
			}

			// Batch-managed items, and serial items managed on every transaction, cannot be posted
			// without a batch or serial value.
			if (AppLogic.SelectedItem.ManageBatchNumbers || (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction))
			{
				if (string.IsNullOrEmpty(myBatchSerial))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBatchOrSerialFirst"));
					return;
				}
			}

			// A zero quantity returns silently without posting. Failed quantity validation leaves
			// the quantity at zero, so a scan that did not parse ends here.
			if (myQuantity == 0)
				return;

			try
			{
				using (LMSServices services = new LMSServices())
				{
					// Posts with IsAdd set. On a false result it returns before any reset, so the
					// user's input stays for a retry and ClearSpecialFields is skipped.
					if (!services.Services.SetCountedQuantities(AppLogic.BLRequestCtx, GetCounting(true)))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotSetQuantities"));
						return;
					}
				}

                // Must run before the fields are reset: it reads myBatchSerial and the selected
                // UoM to find and focus the line just posted.
                ReloadItem();

				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;
				Screen.ClearBatchSerial();
				Quantity = 0;

				// Plain items clear the whole entry for the next scan. Batch or serial items keep
				// the item and move focus to the batch/serial field for the next unit.
				if (!AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedItem.ManageBatchNumbers)
				{
					AppLogic.SelectedItem = null;
					Screen.ClearItem();
					Screen.FocusOnItem();
					Screen.SetUoMText(null);
				}
				else
					Screen.FocusOnBatchSerial();
			}
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}

			// Reached after success or a handled exception, but not after any early return above.
			Screen.ClearSpecialFields();
		}

		/// <summary>
		/// Posts with IsAdd false. When isDelete is true all input checks are skipped, which lets
		/// the delete path post a zero count. Unlike add, a plain item's AppLogic.SelectedItem and
		/// UoM text are kept after success; only the screen's item field is cleared.
		/// </summary>
		public void OnButtonUpdate_Click(bool isDelete)
		{
			if (!IsServerConnectionAlive())
				return;

            if (!isDelete)
            {
                if (AppLogic.SelectedItem == null)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                    return;
                }

                if (AppLogic.SelectedItem.ManageBatchNumbers || (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction))
                {
                    if (string.IsNullOrEmpty(myBatchSerial))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBatchOrSerialFirst"));
                        return;
                    }
                }

                // Negative quantities are rejected here; zero is allowed, unlike in
                // OnButtonAdd_Click.
                if (myQuantity < 0)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
                    return;
                }
            }

			try
			{
				using (LMSServices services = new LMSServices())
				{
					if (!services.Services.SetCountedQuantities(AppLogic.BLRequestCtx, GetCounting(false)))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotSetQuantities"));
						return;
					}
				}

                ReloadItem();

                myExpiryDate = Util.NULL_Date;
                myProductionDate = Util.NULL_Date;
                Screen.ClearBatchSerial();
                Quantity = 0;

                if (!AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedItem.ManageBatchNumbers)
                {
                    Screen.ClearItem();
                    Screen.FocusOnItem();
                }
                else
                    Screen.FocusOnBatchSerial();
            }
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}

			Screen.ClearSpecialFields();
		}

        /// <summary>
        /// Rebuilds the key of the line just posted and passes it to OnReload for refocusing. The
        /// local itemCode carries a UoM code and is passed as the uom argument. Example:
        /// SelectedUoMGroupDetails is null, so uoMGroup is -1 and the first branch uses the item's
        /// InventoryUoMName.
        /// </summary>
        private void ReloadItem()
        {
            int uoMGroup = AppLogic.SelectedUoMGroupDetails == null ? -1 : AppLogic.SelectedUoMGroupDetails.UoMGroupAbsEntry;

            string itemCode, batchNum, serialNum, uom;
            if (uoMGroup < 0 || SelectedUoMGroupDetailsUoMCode == null)
            {
                itemCode = AppLogic.SelectedItem.InventoryUoMName;

                batchNum = AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null;
                serialNum = AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null;
            }
            else
            {
                itemCode = SelectedUoMGroupDetailsUoMCode;

                batchNum = AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null;
                serialNum = AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null;
            }

            OnReload(AppLogic.SelectedItem.ItemCode, batchNum, serialNum, itemCode);
        }

		/// <summary>
		/// Builds the service payload from the current item, batch/serial, quantity and UoM, plus
		/// the screen's custom fields. Each parsed custom date wins when present; otherwise the
		/// barcode dates are used. The serial dates fall back to the same two fields as the batch
		/// dates. A bin that cannot be found gives an empty bin code and int.MinValue as its
		/// internal number.
		/// </summary>
		private InventoryCountingParameters GetCounting(bool isAdd)
		{
			BinLocation bin = GetBinLocation(Screen.BinLocationCode);
			Warehouse warehouse = GetWarehouse(Screen.WarehouseCode);

            DateTime? expDate = AppLogic.ParseDate((string) Screen.Customization_GetFieldValue("#ExpirationDate"));
            DateTime? prdDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));
            DateTime? expSerialDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialExpirationDate"));
            DateTime? prdSerialDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#SerialManufacturingDate"));

            return new InventoryCountingParameters
            {
                BatchNumber = AppLogic.SelectedItem.ManageBatchNumbers ? myBatchSerial : null,
                ExpiryDate = expDate.HasValue ? expDate.GetValueOrDefault() : myExpiryDate,
                ProductionDate = prdDate.HasValue ? prdDate.GetValueOrDefault() : myProductionDate,
                BatchAttribute1 = (string) Screen.Customization_GetFieldValue("#Attribute1"),
                BatchAttribute2 = (string) Screen.Customization_GetFieldValue("#Attribute2"),
                BatchDetails = (string) Screen.Customization_GetFieldValue("#Details"),
                Location = (string) Screen.Customization_GetFieldValue("#Location"),
                BinCode = bin == null ? string.Empty : bin.BinLocationCode,
                BinInternalNumber = bin == null ? int.MinValue : bin.InternalNumber,
                CountedQuantity = myQuantity,
                DocEntry = AppLogic.SelectedInventoryCountingDocument.DocEntry,
                IsAdd = isAdd,
                ItemCode = AppLogic.SelectedItem.ItemCode,
                ItemName = AppLogic.SelectedItem.ItemName,
                SerialNumber = AppLogic.SelectedItem.ManageSerialNumbers ? myBatchSerial : null,
                SerialExpiryDate = expSerialDate.HasValue ? expSerialDate.GetValueOrDefault() : myExpiryDate,
                SerialManufacturingDate = prdSerialDate.HasValue ? prdSerialDate.GetValueOrDefault() : myProductionDate,
                SerialAttribute1 = (string) Screen.Customization_GetFieldValue("#SerialAttribute1"),
                SerialAttribute2 = (string) Screen.Customization_GetFieldValue("#SerialAttribute2"),
                SerialDetails = (string) Screen.Customization_GetFieldValue("#SerialDetails"),
                UoM = SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedItem.InventoryUoMName,
                UoMGroup = AppLogic.SelectedItem.UoMGroup,
                WarehouseCode = warehouse.WarehouseCode,
                UserID = AppLogic.Me.Employee.UserID,
            };
		}

		/// <summary>
		/// Needs a focused line and a non-empty counted list. Lines with a serial number are
		/// removed directly through the delete service call. Other lines are zeroed instead by
		/// rebuilding the selection for an update.
		/// </summary>
		public void OnButtonDelete_Click()
		{
			if (!IsServerConnectionAlive())
				return;

			if (mySelectedCountedStock == null || myCountedStocks == null || myCountedStocks.Count == 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			if (!string.IsNullOrEmpty(mySelectedCountedStock.SerialNumber))
			{
				using (LMSServices services = new LMSServices())
				{
					if (!services.Services.DeleteMobileInventoryCountingForItem(AppLogic.BLRequestCtx, AppLogic.SelectedInventoryCountingDocument.DocEntry, mySelectedCountedStock.ItemCode, mySelectedCountedStock.CountedQuantity,
																				mySelectedCountedStock.BinInternalNumber, mySelectedCountedStock.BatchNumber,
																				mySelectedCountedStock.SerialNumber, mySelectedCountedStock.WarehouseCode, mySelectedCountedStock.UoM,
                                                                                false))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeleteItemFromInventoryCounting"));
						return;
					}
				}
			}
			else
			{
				// Rebuilds the selection from the focused line. The UoM is the item's counting UoM
				// when InventoryCountingUoMEntry > 0 and it is found; otherwise the inventory UoM
				// code, or the inventory UoM name when no inventory UoM object exists. Example:
				// entry 0 and InventoryUoM null gives InventoryUoMName.
				AppLogic.SelectedItem = mySelectedCountedStock.Item;
				var uom = AppLogic.SelectedItem.InventoryCountingUoMEntry > 0 ? GetUoM(AppLogic.SelectedItem.InventoryCountingUoMEntry) : null;

				string uomCode = uom != null ? uom.UoMCode :
					(AppLogic.SelectedItem.InventoryUoM != null ? AppLogic.SelectedItem.InventoryUoM.UoMCode : AppLogic.SelectedItem.InventoryUoMName);

				AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, uomCode);

				myBatchSerial = mySelectedCountedStock.BatchNumber;
				// Set through the field, not the property, so the screen's quantity text is not
				// changed. OnButtonUpdate_Click(true) then posts this zero count for the line's
				// batch, and its own reload runs before the one below.
				myQuantity = 0;
				OnButtonUpdate_Click(true);
			}

			OnReload();
		}

		public void OnTextUoMCFL_Pressed()
		{
			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
				return;
			}

			// When the UoM screen closes, OnActivate sets myPreventUoMChange, so the chosen unit
			// survives the re-validation.
			OpenUoMSelectionForItem(AppLogic.SelectedItem.ItemCode);
		}

		public void OnFinish_Pressed()
		{
			if (!IsServerConnectionAlive())
				return;

			try
			{
				Screen.SetCursorToWait();

				using (LMSServices services = new LMSServices())
				{
					// On a false result the screen stays open with an error. On success
					// OnBack_Pressed clears the shared selection and closes the screen; the
					// finally block still restores the cursor.
					if (!services.Services.FinishCountingForBinCode(AppLogic.BLRequestCtx, false, Screen.WarehouseCode, Screen.BinLocationCode, AppLogic.SelectedInventoryCountingDocument.DocEntry, AppLogic.Me.Employee.UserID, AppLogic.Me.Employee.BranchId))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("FinishCountingForBinCodeFailed"));
						return;
					}
				}

				OnBack_Pressed();
			}
			catch (System.Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				TrySetCursorToDefault();
			}
		}

		public void OnBack_Pressed()
		{
			// Clears the shared selection so the next screen that opens does not inherit this
			// item, UoM or decoded barcode.
			AppLogic.SelectedUoMGroupDetails = null;
			AppLogic.Me.BarCodeDecoded = null;
			AppLogic.SelectedItem = null;
			Screen.CloseScreen();
		}

		public void  OnTextItem_CFLClick()
		{
			if (!IsServerConnectionAlive())
				return;

			AppLogic.NewItemSelectionScreen(false);
		}

		/// <summary>
		/// Clears SelectedItem first, so any failure leaves no item selected. Batch barcodes look
		/// the item up by OldItemCode and may carry batch, serial, dates and quantity. Other codes
		/// are looked up directly and may carry a UoM. More than one match opens the selection list
		/// and sets ItemScreenRequested; no match shows an error and clears the UoM.
		/// </summary>
		public void OnTextItem_Validating(string code)
		{
			AppLogic.SelectedItem = null;

            try
            {
                if (string.IsNullOrEmpty(code))
                {
                    AppLogic.SelectedUoMGroupDetails = null;
                    return;
                }

                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                bool barCodeHasUoM = false;

                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }
                    List<Item> items = GetItemsByCode(AppLogic.Me.BarCodeDecoded.OldItemCode);
                    if (items.Count > 1)
                    {
                        ItemScreenRequested = true;
                        AppLogic.NewItemSelectionScreen(items);
                        return;
                    }
                    else if (items.Count == 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemIDNotFound", AppLogic.Me.BarCodeDecoded.ItemCodes[0]));
                        Screen.DisableBatchSerialLabel();
                        Screen.FocusOnItem();
                        AppLogic.SelectedUoMGroupDetails = null;
                        return;
                    }

                    Item item = items[0];
                    AppLogic.SelectedItem = item;
                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

                    // DateTime.MinValue and Util.NULL_Date both count as no date, and both store
                    // NULL_Date.
                    if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
                        myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                    else
                        myExpiryDate = Util.NULL_Date;

                    if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
                        myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                    else
                        myProductionDate = Util.NULL_Date;

                    if (!string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                    {
                        myBatchSerial = AppLogic.Me.BarCodeDecoded.BatchNumber;
                        Screen.SetBatchOrSerialNumber(AppLogic.Me.BarCodeDecoded.BatchNumber);
                    }

                    // Checked after the batch number, so when a barcode carries both, the serial
                    // number is what remains in myBatchSerial.
                    if (!string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                    {
                        myBatchSerial = AppLogic.Me.BarCodeDecoded.SerialNumber;
                        Screen.SetBatchOrSerialNumber(AppLogic.Me.BarCodeDecoded.SerialNumber);
                    }

                    if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                        Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                }
                else
                {
                    List<Item> items = GetItemsByCode(code);
                    if (items.Count > 1)
                    {
                        ItemScreenRequested = true;
                        AppLogic.NewItemSelectionScreen(items);
                        return;
                    }
                    else if (items.Count == 0)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemIDNotFound", code));
                        Screen.DisableBatchSerialLabel();
                        Screen.FocusOnItem();
                        AppLogic.SelectedUoMGroupDetails = null;

                        return;
                    }

                    Item item = items[0];
                    AppLogic.SelectedItem = item;

                    UoM uom;
                    // A barcode registered for a particular unit yields that UoM. It is selected,
                    // and barCodeHasUoM stops the default-UoM reset below.
                    BarCodeExistsForItem(item, code, out uom);
                    if (uom != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                        barCodeHasUoM = true;
                    }

                    Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                }

                // Resets to the default UoM when the item changed, or when the code carried no UoM
                // and the user is not returning from UoM selection. With a null last code,
                // string.Compare is non-zero, so the first item always resets.
                if (string.Compare(AppLogic.SelectedItem.ItemCode, myLastItemCodeForUoMSelection) != 0 || (!barCodeHasUoM && !myPreventUoMChange))
                {
                    UoM countingUoM = AppLogic.SelectedItem.InventoryCountingUoMEntry > 0 ? GetUoM(AppLogic.SelectedItem.InventoryCountingUoMEntry) : null;
                    string uomCode = countingUoM != null ? countingUoM.UoMCode :
                        (AppLogic.SelectedItem.InventoryUoM != null ? AppLogic.SelectedItem.InventoryUoM.UoMCode : AppLogic.SelectedItem.InventoryUoMName);

                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, uomCode);
                }

                if (AppLogic.SelectedItem.ManageBatchNumbers)
                {
                    Screen.SetBatchLayout();

                    string uniqueBatchNum = null;
                    if (AppLogic.Configuration.PrefillUniqueBatchesForStockCounting)
                    {
                        // Looks for a single batch in the bin, or in the warehouse when no bin
                        // code is set. When one is found it is prefilled and focus moves straight
                        // to quantity.
                        uniqueBatchNum = GetUniqueBatchForItemAndBinOrWarehouse(AppLogic.SelectedItem.ItemCode, string.IsNullOrEmpty(Screen.BinLocationCode) ? Screen.WarehouseCode : Screen.BinLocationCode);
                        if (!string.IsNullOrEmpty(uniqueBatchNum))
                        {
                            myBatchSerial = uniqueBatchNum;
                            Screen.SetBatchOrSerialNumber(uniqueBatchNum);
                            Screen.FocusOnQuantity();
                        }
                        else
                            Screen.ClearBatchSerial();
                    }
                }
                else if (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.SRIAndBatchManageMethod == VVManageMethod.VVManageMethodEnum.OnEveryTransaction)
                    Screen.SetSerialLayout();
                else
                    Screen.SetNormalLayout();

                myLastItemCodeForUoMSelection = AppLogic.SelectedItem.ItemCode;

                // Auto-booking posts one unit at once for plain items. This also runs when
                // OnActivate re-validates an item.
                if (AppLogic.Configuration.InventoryCountingAutoBookUnit && !AppLogic.SelectedItem.ManageBatchNumbers && !AppLogic.SelectedItem.ManageSerialNumbers)
                {
                    Quantity = 1;
                    OnButtonAdd_Click();
                }
            }
            catch (System.Exception ex)
            {
                AppLogic.HandleException(ex);
            }
            finally 
            {
                // Runs on every exit, including early returns. It falls back to the item's
                // inventory UoM name when no group UoM code is set and an item is selected.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) && AppLogic.SelectedItem != null ? AppLogic.SelectedItem.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
            }
		}

        /// <summary>
        /// An empty entry clears the batch/serial. A batch barcode must list the selected item and
        /// carry a batch or serial; batch-managed items take its batch number, others its serial
        /// number. Any other input uses the decoded value, or "" when decoding returned null.
        /// </summary>
        public void OnTextBatchOrSerial_Validating(string batchOrSerialText)
        {
            if (string.IsNullOrEmpty(batchOrSerialText))
            {
                myBatchSerial = null;
                Screen.ClearBatchSerial();
                return;
            }

            SoundSettings.IsBarcodeScanning = true;

            if (AppLogic.SelectedItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidItemFirst"));
                return;
            }

            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchOrSerialText);
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    myBatchSerial = null;
                    Screen.ClearBatchSerial();
                    return;
                }

                if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber) && string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.SerialNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchOrSerialNumber"));
                    myBatchSerial = null;
                    Screen.ClearBatchSerial();
                    return;
                }

                if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                else
                    myExpiryDate = Util.NULL_Date;

                if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                else
                    myProductionDate = Util.NULL_Date;

                myBatchSerial = AppLogic.SelectedItem.ManageBatchNumbers
                    ? AppLogic.Me.BarCodeDecoded.BatchNumber
                    : AppLogic.Me.BarCodeDecoded.SerialNumber;

                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
            }
            else
            {
                myBatchSerial = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            }

            Screen.SetBatchOrSerialNumber(myBatchSerial);
            Screen.FocusOnQuantity();

            // Serial items are posted one unit at a time as soon as the serial is entered. A
            // serial already in myCountedStocks is not posted again: the existing line is focused
            // and the entry cleared. That list is null when ShowStockCountingDataOnScanners is
            // off, so the check then finds nothing.
            if (AppLogic.SelectedItem.ManageSerialNumbers)
            {
                if (myCountedStocks != null && myCountedStocks.Any(stock => stock.ItemCode == AppLogic.SelectedItem.ItemCode && stock.SerialNumber == myBatchSerial))
                {
                    Screen.FocusDataRepeaterOnSerialItem(AppLogic.SelectedItem.ItemCode, myBatchSerial);
					myBatchSerial = null;
					Screen.ClearBatchSerial();
                    return;
                }

                Quantity = 1;
                OnButtonAdd_Click();
            }
        }

        /// <summary>
        /// Resets the quantity to zero first, so any failed path leaves zero, which
        /// OnButtonAdd_Click ignores. A batch barcode for the selected item supplies its quantity.
        /// An item barcode counts as one unit, switches to its UoM if it has one, and posts when
        /// PostQuantityWhenScanningBarCode is on. Other text is parsed as a decimal.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
		{
			Quantity = 0;

			if (string.IsNullOrEmpty(text))
				return;

			SoundSettings.IsBarcodeScanning = true;

			if(AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
				return;
			}

			AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
			if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
			{
				if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
					Quantity = 0;
					return;
				}

				Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
			}
			else
			{
				// When decoding returned null nothing else happens and the quantity stays zero.
				if (AppLogic.Me.BarCodeDecoded != null)
				{
					UoM uom;
					if (BarCodeExistsForItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
					{
						if (uom != null)
						{
							AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
							Screen.SetUoMText(uom.UoMName);
						}

						Quantity = 1;

						if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
							OnButtonAdd_Click();
						return;
					}

					// The separator is normalised before parsing; text that still does not parse
					// is reported as an unknown barcode for the item.
					text = Util.ReplaceDecimalSeparator(text);
					if (Util.DecimalParseable(text))
						Quantity = Util.DecimalParse(text);
					else
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, AppLogic.SelectedItem.ItemCode));
						Quantity = 0;
						Screen.FocusOnQuantity();
						return;
					}
				}
			}
		}

		public void OnFocused_Changed(CountedStock binStock)
		{
			// A null focus event is ignored, so the previously focused line stays the delete
			// target and its special fields remain shown.
			if (binStock != null)
			{
				mySelectedCountedStock = binStock;
				Screen.FillSpecialFields(mySelectedCountedStock);
			}
		}

		#endregion
    }
}
