/*
 * Runs the screen that records goods received against a purchase order. The user sets a warehouse,
 * an item (typed or scanned), an optional bin location and a quantity. Add and Update turn that
 * input into MobileTransactionParameters for LMSServices.PrepareMobileTransactionLines. The head
 * code it returns is kept in AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode, and OnReload
 * uses it to fetch the prepared lines into the data repeater. Items that are batch- or
 * serial-managed, or that go to a bin-activated warehouse, are sent to a quantities screen through
 * AppLogic.OverrideQuantity. The exceptions are the direct PostNormal and PostSerial paths.
 * Selections live in AppLogic, and two flags stop repeater focus events from undoing them while
 * the list is refilled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using BLServicesBaseInterfaces;

namespace MelneTor.Events
{
	/// <summary>
	/// Screen handling and helper calls such as GetItem, DecodeBarCode, UoMToInventoryUoM and
	/// GetUoMGroupDetails come from EventsBase. The state this screen works on lives in AppLogic:
	/// the selected item, the selected warehouse, the selected line and the selected UoM group
	/// details.
	/// </summary>
	public class CreateGoodsReceiptPOLinesEvents : EventsBase
	{
		#region Fields

		/// <summary>
		/// Holds the bin accepted by OnTextBinLocation_Validating. It is reset to null when the
		/// warehouse is not bin-activated, when the bin text is empty, when the lookup fails or
		/// when the bin belongs to another warehouse. It gates the PostNormal shortcut and supplies
		/// BinCode and BinInternalNumber in PostNormal and PostSerial.
		/// </summary>
		private BinLocation myBinLocation;
		/// <summary>
		/// Stays true until the end of the first OnActivate. While it is true, the finally block of
		/// OnReload rebuilds the UoM group details from the selected line. OnActivate also passes
		/// its negation as focusLastIfNotFound, so the first load does not jump to the last row.
		/// </summary>
		private bool myFirstActivation = true;
		/// <summary>
		/// Holds the quantity entered in the displayed unit of measure. Assignments go through the
		/// Quantity property so the screen's text field always shows the same value.
		/// </summary>
		private decimal myQuantity;

		/// <summary>
		/// Holds the lines loaded by the last OnReload, keeping only those with open quantity. It
		/// is left unchanged when no head code exists, and it can be null. Add and Update pass it
		/// to the screen for selection, GetTransactionParameters looks for an existing line in it,
		/// and PostSerial compares it before and after posting.
		/// </summary>
		private List<GoodsReceiptPOLine> myGoodsReceiptPOLines;
		/// <summary>
		/// Set while the data repeater is refilled or refocused from code.
		/// OnTextQuantity_Validating then ignores empty text instead of clearing the quantity the
		/// user entered.
		/// </summary>
		private bool myPreventFocusChange;
		/// <summary>
		/// Set while the repeater is reloaded or filtered from code. During that time
		/// OnFocused_Changed keeps AppLogic.SelectedUoMGroupDetails instead of replacing them with
		/// the unit of the newly focused row.
		/// </summary>
		private bool myPreventUoMChange;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Hides the base Screen with the typed interface. The getter casts the base value, so it
		/// throws InvalidCastException if another screen type was assigned.
		/// </summary>
		protected new ICreateGoodsReceiptPOLinesScreen Screen
		{
			get { return (ICreateGoodsReceiptPOLinesScreen)base.Screen; }
			set { base.Screen = value; }
		}

		/// <summary>
		/// The setter also pushes the value to the screen. Writing Quantity = 0 therefore both
		/// resets the stored value and clears the field.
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
				Screen.SetQuantity(myQuantity);
			}
		}

		/// <summary>
		/// Returns the unit of measure currently in use: the code from the selected UoM group
		/// details if one exists, otherwise the selected line's UoMCode. The fallback needs a
		/// selected line.
		/// </summary>
		public string UoM
		{
			get { return SelectedUoMGroupDetailsUoMCode ?? AppLogic.SelectedGoodsReceiptPOLine.UoMCode; }
		}

		public GoodsReceiptPOLine SelectedGoodsReceiptPOLine
		{
			get { return AppLogic.SelectedGoodsReceiptPOLine; }
		}

		/// <summary>
		/// Being static, this flag is shared by every instance. OnActivate uses it once: it clears
		/// the selected item after the reload and then resets the flag.
		/// </summary>
		public static bool EnableItemClear{get;set;}

		public bool GoodsReceiptOptimizedSerialHandling
		{
			get { return AppLogic.Configuration.OptimizedSerialHandling; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The order of steps matters here. Item text and validation come first, then header texts,
		/// then a reload that cannot move the focus, then the optional item clear.
		/// myFirstActivation is cleared last so that the reload still sees the first activation.
		/// </summary>
		public override void OnActivate()
		{
			base.OnActivate();
			if (AppLogic.Configuration.FolioNumberingEnabled) { Screen.EnablePOI(); }
			// When no item screen is pending, the remembered item is shown and validated again.
			// That re-runs the item lookup, the UoM choice and the bin enabling for the current
			// warehouse.
			if (!ItemScreenRequested)
			{
				if (AppLogic.SelectedItem == null)
				{
					Screen.ClearItem();
				}
				else
				{
					Screen.SetItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);
					OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
				}
			}

			Screen.ClearBinLocation();
			if (AppLogic.SelectedGoodsReceiptPO != null)
			{
				Screen.SetSupplierText(AppLogic.SelectedGoodsReceiptPO.CardCode, AppLogic.SelectedGoodsReceiptPO.CardName);
			}
			SetWarehouseText();
			// Resets the quantity on every activation, so a value entered before leaving the
			// screen is not posted by accident.
			Quantity = 0;

			// On the first activation focusLastIfNotFound is false, so the row that already has
			// focus is kept. On later activations the last row is focused when the item or
			// warehouse is missing.
			ReloadWithoutFocusChange(AppLogic.SelectedItem != null ? AppLogic.SelectedItem.ItemCode : null, AppLogic.SelectedWarehouse != null ? AppLogic.SelectedWarehouse.WarehouseCode : null, !myFirstActivation);

			if (EnableItemClear)
			{
				AppLogic.SelectedItem = null;
				Screen.ClearItem();
				EnableItemClear = false;
			}

			// Publishes the current head code, or an empty string when there is none, to the
			// static field of CreateGoodsReceiptPOEvents.
			CreateGoodsReceiptPOEvents.LastGoodsReceiptPOHeadCode = (AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null) ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode;

			// When the user comes back from item selection with an item chosen, that item is
			// validated so its UoM and bin state are applied.
			if (AppLogic.Me.LastClosedScreenName == "ItemSelectionScreen" && AppLogic.SelectedItem != null)
			{
				OnTextItem_Validating(AppLogic.SelectedItem.ItemCode);
			}

			ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating, true);

			// Cleared only after the reload above, so OnReload's first-activation branch ran
			// during this call.
			myFirstActivation = false;
		}

		/// <summary>
		/// Reloads with no target row. Because focusLastIfNotFound is false, the row that currently
		/// has focus is captured and focused again afterwards.
		/// </summary>
		public void OnReload() { OnReload(null, null, false); }

		/// <summary>
		/// Reloads the prepared lines under the current head code and restores repeater focus.
		/// Focus goes to the item/warehouse row when both codes are given, otherwise to the
		/// previously focused row, or to the last row when focusLastIfNotFound is true. The UoM
		/// text is refreshed in finally, so it runs even when the service call fails.
		/// </summary>
		public void OnReload(string itemCode, string warehouseCode, bool focusLastIfNotFound)
		{
			if (!IsServerConnectionAlive()) { return; }

			string selectedItemCode = null, selectedWarehouseCode = null;
		 	// A target row needs both codes. If either one is missing and focusLastIfNotFound is
		 	// false, the currently focused row is captured so it can be focused again after the
		 	// repeater is refilled.
		 	if ((!string.IsNullOrEmpty(itemCode)) && (!string.IsNullOrEmpty(warehouseCode)))
			{
				selectedItemCode = itemCode;
				selectedWarehouseCode = warehouseCode;
			}
			else if (!focusLastIfNotFound)
			{
				Screen.TryGetDataRepeaterFocused(out selectedItemCode, out selectedWarehouseCode);
			}
			try
			{
				Screen.SetCursorToWait();

				using (var loc = new LMSServices())
				{
					// With no head code nothing has been prepared yet. The repeater is then not
					// refilled and myGoodsReceiptPOLines keeps its previous value.
					if (AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode != null)
					{
						myGoodsReceiptPOLines = loc.Services.GetMobileTransactionsConvertedToGoodsReceiptLines(AppLogic.BLRequestCtx, AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode, false);
						if (myGoodsReceiptPOLines != null)
						{
							// Drops lines with no open quantity. For example, a line with Quantity
							// 10 and Received 10 gives 0 and is removed, while Received 4 gives 6
							// and the line is kept.
							myGoodsReceiptPOLines = myGoodsReceiptPOLines.Where(line => line.Quantity - line.Received > 0).ToList();
						}
					    // When no unit was chosen yet, the first line's item UoM group and its
					    // inventory UoM name seed the selection. The UoM text then has a value.
					    if (AppLogic.SelectedUoMGroupDetails == null && myGoodsReceiptPOLines != null && myGoodsReceiptPOLines.Count > 0)
					    {
					        AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(myGoodsReceiptPOLines[0].Item.UoMGroup, myGoodsReceiptPOLines[0].Item.InventoryUoMName);
					    }
						Screen.FillDataRepeater(myGoodsReceiptPOLines);
					}
				}
			}
			catch (Exception x)
			{
				AppLogic.HandleException(x);
			}
			finally
			{
				// On the first activation with a line already selected, the UoM details are
				// rebuilt from that line's UIUoM and the repeater is refilled. The refill uses
				// whatever list the try block left, even after an exception.
				if((myFirstActivation)&&(AppLogic.SelectedGoodsReceiptPOLine != null))
				{
					AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup, AppLogic.SelectedGoodsReceiptPOLine.UIUoM);
					Screen.FillDataRepeater(myGoodsReceiptPOLines);
					
				}
				// The UoM text comes from the first non-empty source in this chain: the selected
				// group details code, then the selected line's UoMCode, then the item's purchase
				// unit, then its inventory UoM name. With no item and no line it is null.
				string uomCode = (AppLogic.SelectedItem == null)?null:(string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit)?AppLogic.SelectedItem.InventoryUoMName:AppLogic.SelectedItem.PurchaseUnit);
				string lineUomCode = (AppLogic.SelectedGoodsReceiptPOLine != null)?AppLogic.SelectedGoodsReceiptPOLine.UoMCode:uomCode;
		 		Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode)? lineUomCode:SelectedUoMGroupDetailsUoMCode);
				TrySetCursorToDefault();
			}
			// The focus step runs after the finally block. It is skipped when the server check at
			// the top returned early.
			if (!string.IsNullOrEmpty(selectedItemCode) && !string.IsNullOrEmpty(selectedWarehouseCode))
			{
				Screen.TrySetDataRepeaterFocused(selectedItemCode, selectedWarehouseCode);
			}
			else if (focusLastIfNotFound)
			{
				Screen.SetDataRepeaterFocusedOnLastItem();
			}
		}

		/// <summary>
		/// Raises both suppression flags for the duration of the reload, so focus events from the
		/// refill neither clear the quantity nor swap the UoM. Afterwards both flags are set to
		/// false, not to their earlier values.
		/// </summary>
		public void ReloadWithoutFocusChange(string itemCode, string warehouseCode, bool focusLastIfNotFound)
		{
			myPreventFocusChange = myPreventUoMChange = true;
			OnReload(itemCode, warehouseCode, focusLastIfNotFound);
			myPreventFocusChange = myPreventUoMChange  = false;
		}

		/// <summary>
		/// Chooses the UoM group details for a newly selected item, or the unit text when the item
		/// has no UoM group. The body reads AppLogic.SelectedItem as well as item, so callers set
		/// AppLogic.SelectedItem to the same item first.
		/// </summary>
		private void SetUoMForNewItem(Item item, string scannedCode)
		{
			//Brutal get default purchasing uom or out basic uom as default
			if (item.UoMGroup >= 0)
			{
				UoM lastUom;
				// The boolean result tells whether scannedCode matched one of the item's barcodes.
				// lastUom receives that barcode's unit, which may be null.
				bool isuomSetBeforeScanning=BarCodeExistsForItem(item, scannedCode, out lastUom);
				// When the same item is scanned again with a barcode of the unit already selected,
				// the current selection is kept and no service call is made.
				if (AppLogic.PreviousItemCodeUoM==item.ItemCode && AppLogic.SelectedUoMGroupDetails!=null &&
					AppLogic.SelectedUoMGroupDetails.UoMGroupAbsEntry==item.UoMGroup &&
					lastUom!=null && AppLogic.SelectedUoMGroupDetails.UoMCode==lastUom.UoMCode )
				{
					return;
				}
				// Defaults to the purchase UoM entry when it is not negative, otherwise the
				// inventory entry. A unit carried by the barcode overrides both. For example,
				// purchase entry 3 with a barcode unit of entry 5 selects entry 5.
				int selectedUomEntry=(AppLogic.SelectedItem.PurchaseUoMEntry>=0)?AppLogic.SelectedItem.PurchaseUoMEntry:AppLogic.SelectedItem.InventoryUoMEntry;
				if (lastUom!=null) selectedUomEntry=lastUom.AbsEntry;
				using (var loc = new LMSServices())
				{
					// The group list is read only when the barcode matched or nothing is selected.
					// If no record has the wanted UoMAbsEntry, both the selection and
					// PreviousItemCodeUoM stay as they were.
					if (isuomSetBeforeScanning || AppLogic.SelectedUoMGroupDetails==null)
					{
						List<UoMGroupDetails> uomGroupRecords = loc.Services.GetUoMGroupDetailsList(AppLogic.BLRequestCtx, AppLogic.SelectedItem.UoMGroup);
						foreach(UoMGroupDetails uomGroupRecord in uomGroupRecords)
						{
							if(uomGroupRecord.UoMAbsEntry==selectedUomEntry)
							{
								AppLogic.SelectedUoMGroupDetails = uomGroupRecord;
								AppLogic.PreviousItemCodeUoM=item.ItemCode;
								break;
							}
						}
					}
				}
				Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode)?item.InventoryUoMName:SelectedUoMGroupDetailsUoMCode);
			}
			else//i.e. if UoMGroup < 0
			{
				// A negative UoMGroup means the item has no UoM group. The group details are
				// cleared and the purchase unit is shown, or the inventory UoM name when the
				// purchase unit is empty.
				AppLogic.SelectedUoMGroupDetails = null;
				var uom = !string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit) ? AppLogic.SelectedItem.PurchaseUnit : AppLogic.SelectedItem.InventoryUoMName;
				Screen.SetUoMText(uom);
			}
		}

		/// <summary>
		/// Fills UoMCode, UoMEntry and ItemsUnitMsr on a freshly built selected line. ItemsUnitMsr
		/// is the number of inventory units per entered unit, taken as the reciprocal of the
		/// conversion rate from inventory units. For example, a rate of 0.25 gives 4.
		/// </summary>
		private void SetUoMDataForGoodsReceiptPOLine()
		{
			UoMGroupDetails inventoryUoMDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedItem.InventoryUoM != null ? AppLogic.SelectedItem.InventoryUoM.UoMCode : AppLogic.SelectedItem.InventoryUoMName);
			// Without a chosen unit, the line falls back to the purchase unit, or to the inventory
			// UoM name when the purchase unit is empty.
			if (AppLogic.SelectedUoMGroupDetails == null)
			{
				if (!String.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit))
				{
					AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.PurchaseUnit;
				}
				else
				{
					AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedItem.InventoryUoMName;
				}

				// For items with a UoM group, the group record of the chosen unit supplies the
				// entry and the conversion. Items without a group use the purchase items-per-unit
				// factor, or 1 when there is no purchase unit.
				if (AppLogic.SelectedItem.UoMGroup >= 0)
				{
					UoMGroupDetails purchaseUoMDetails = GetUoMGroupDetails(AppLogic.SelectedItem.UoMGroup, AppLogic.SelectedGoodsReceiptPOLine.UoMCode);
					AppLogic.SelectedGoodsReceiptPOLine.UoMEntry = purchaseUoMDetails.UoMAbsEntry;
					AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1 / GetConversionRate(inventoryUoMDetails, purchaseUoMDetails);
				}
				else
				{
					if (!String.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit))
						AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = AppLogic.SelectedItem.PurchaseItemPerUnit;
					else
						AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1;
				}
			}
			else
			{
				AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr = 1 / GetConversionRate(inventoryUoMDetails, AppLogic.SelectedUoMGroupDetails);
				AppLogic.SelectedGoodsReceiptPOLine.UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode;
				AppLogic.SelectedGoodsReceiptPOLine.UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry;
			}
		}

		/// <summary>
		/// Opens folio numbering with the header-only parameters, so it carries the current head
		/// code and the order's POI and folio range.
		/// </summary>
		public void OnButtonPOI_Click()
		{
			AppLogic.NewFolioNumberingScreen(GetTransactionParametersForHead());
		}

		/// <summary>
		/// Adds the entered quantity to the line for the selected item and warehouse. The input is
		/// checked first. Then the matching line is selected or a new one built, and one of three
		/// paths runs: a direct PostNormal, the quantities screen, or preparing the line here and
		/// reloading.
		/// </summary>
		public void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive()) { return; }

			if (AppLogic.SelectedWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Warehouse"));
				return;
			}

			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
				return;
			}

			if (AppLogic.SelectedItem.UoMGroup >= 0)
			{
				if (string.IsNullOrEmpty(UoM))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("UoM"));
					return;
				}
			}

			// The filter can move repeater focus. myPreventUoMChange keeps the unit the user chose
			// while that happens.
			myPreventUoMChange = true;
			Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsReceiptPOLines);
			myPreventUoMChange = false;

			// When the selected line is not for this item and warehouse, a new zero-quantity line
			// is built and its unit data filled. Nothing is stored until a prepare call succeeds.
			if (AppLogic.SelectedGoodsReceiptPOLine == null || AppLogic.SelectedGoodsReceiptPOLine.ItemCode != AppLogic.SelectedItem.ItemCode || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
			{
				AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();

				SetUoMDataForGoodsReceiptPOLine();
			}

			Warehouse warehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);

			// This shortcut covers an item with no batch or serial numbers, with optimized serial
			// handling on, a bin-activated warehouse, an accepted bin and a non-zero quantity. It
			// posts directly as an add and skips the quantities screen.
			if((!AppLogic.SelectedGoodsReceiptPOLine.Item.ManageSerialNumbers)&&(!AppLogic.SelectedGoodsReceiptPOLine.Item.ManageBatchNumbers)&&					
				(AppLogic.Configuration.OptimizedSerialHandling)&&(warehouse.BinActivated)&&(myBinLocation!=null)&&
				(myQuantity != 0))
			{
				PostNormal(false);
			}
			else
			{
				// Converts the entry to inventory units. A serial item without a UoM group keeps
				// myQuantity as entered. With group details the UoM conversion is used. Otherwise
				// the entry is multiplied by ItemsUnitMsr, for example 3 × 12 = 36.
				decimal inventoryQty = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? myQuantity : AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity, AppLogic.SelectedUoMGroupDetails.UoMCode) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;

				// Rejects a negative entry that would take the prepared quantity below zero. For
				// example, with inventoryQty -5 and a line quantity of 3 the sum is -2 and the add
				// is refused.
				if (inventoryQty + (AppLogic.SelectedGoodsReceiptPOLine != null ? AppLogic.SelectedGoodsReceiptPOLine.Quantity : 0.0M) < 0.0M)
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
						return;
					}

				// Bin warehouses and batch or serial items need per-bin, per-batch or per-serial
				// detail. The running total goes to the quantities screen through
				// AppLogic.OverrideQuantity instead of being prepared here.
				if (warehouse.BinActivated || AppLogic.SelectedItem.ManageBatchNumbers || AppLogic.SelectedItem.ManageSerialNumbers)
				{
					AppLogic.OverrideQuantity =
						AppLogic.SelectedItem.ManageSerialNumbers ?
						AppLogic.SelectedGoodsReceiptPOLine.Quantity + inventoryQty * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr : 1m) :
						(AppLogic.SelectedGoodsReceiptPOLine.Quantity + inventoryQty) * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr : 1m);

					OpenBinLocationSelector();
				}
				else
				{
					try
					{
						// A zero entry does nothing. The finally block still resets the cursor.
						if (myQuantity == 0) { return; }

						Screen.SetCursorToWait();

						using (LMSServices loc = new LMSServices())
						{
							// An entry that cancels the line exactly deletes its prepared
							// transactions instead of preparing more. For example, a line of 5
							// with an entry of -5 sums to 0.
							if (AppLogic.SelectedGoodsReceiptPOLine.Quantity + inventoryQty == 0)
							{
								bool result = loc.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);

								if (!result)
								{
									AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine"));
								}
								else
								{
									AppLogic.SelectedGoodsReceiptPOLine.Quantity = 0;
									AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine"));

									OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
								}

								return;
							}

							// update is false, so the parameter quantity holds the existing line
							// quantity plus the new entry.
							List<MobileTransactionParameters> mtp = GetTransactionParameters(AppLogic.SelectedGoodsReceiptPOLine.Item, false);
							String headCode = loc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mtp);

							// Invalidate the image cache for all affected lines.
							foreach (MobileTransactionParameters parms in mtp)
							{
								// Cache entries for each posted line are removed right after the
								// call, before its head code is checked.
								this.ImageCache.Remove(parms.ItemCode, parms.WarehouseCode, parms.BinCode, parms.UoMCode);
							}

							if (string.IsNullOrEmpty(headCode))
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
								return;
							}
							// Later reloads and posts use this head code, so every line lands
							// under the same prepared document.
							AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
						}
					}
					catch (Exception x)
					{
						AppLogic.HandleException(x);
						return;
					}
					finally
					{
						TrySetCursorToDefault();
					}

					Screen.ClearFilter();
					OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
				}

				// Also reached after the quantities screen was opened, so the field is cleared and
				// the focus returns to the item either way.
				Quantity = 0;
				Screen.FocusOnItem();
			}
		}

		/// <summary>
		/// Builds a new line with Quantity 0 from the selected item and warehouse, so both must be
		/// set.
		/// </summary>
		private GoodsReceiptPOLine GetNewGoodsReceiptPOLine()
		{
			// When no unit has been chosen yet, the decoded barcode decides the unit first.
			if (AppLogic.SelectedUoMGroupDetails == null && AppLogic.Me.BarCodeDecoded != null)
			{
				SetUoMForNewItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");
			}

			// Items with a UoM group need AppLogic.SelectedUoMGroupDetails to be set at this
			// point, because its code and entry are read directly.
			string uIUoM = (AppLogic.SelectedItem.UoMGroup >= 0) ? AppLogic.SelectedUoMGroupDetails.UoMCode : AppLogic.SelectedItem.InventoryUoMName;

			if (AppLogic.SelectedItem.UoMGroup >= 0)
			{

				return new GoodsReceiptPOLine()
				{
					Item = AppLogic.SelectedItem,
					ItemCode = AppLogic.SelectedItem.ItemCode,
					ItemName = AppLogic.SelectedItem.ItemName,
					ItemsUnitMsr = AppLogic.SelectedItem.PurchaseItemPerUnit,
					Quantity = 0,
					UIUoM = uIUoM,
					Unit = AppLogic.SelectedItem.PurchaseUnit,
					UoMCode = AppLogic.SelectedUoMGroupDetails.UoMCode,
					UoMEntry = AppLogic.SelectedUoMGroupDetails.UoMAbsEntry,
					WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
				};
			}
			else
			{
				// Items without a group clear the group details and use the purchase unit, its
				// entry and its items-per-unit factor. When the purchase unit is empty they use
				// the inventory UoM name, its entry and a factor of 1.
				AppLogic.SelectedUoMGroupDetails = null;
				decimal itemsUnitMsr = (String.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit)) ? 1.0M : AppLogic.SelectedItem.PurchaseItemPerUnit;
				string uomCode = !string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit) ? AppLogic.SelectedItem.PurchaseUnit : AppLogic.SelectedItem.InventoryUoMName;
				int entry = !string.IsNullOrEmpty(AppLogic.SelectedItem.PurchaseUnit) ? AppLogic.SelectedItem.PurchaseUoMEntry : AppLogic.SelectedItem.InventoryUoMEntry;
				return new GoodsReceiptPOLine()
				{
					Item = AppLogic.SelectedItem,
					ItemCode = AppLogic.SelectedItem.ItemCode,
					ItemName = AppLogic.SelectedItem.ItemName,
					ItemsUnitMsr = itemsUnitMsr,
					Quantity = 0,
					UIUoM = uIUoM,
					Unit = AppLogic.SelectedItem.PurchaseUnit,
					UoMCode = uomCode,
					UoMEntry = entry,
					WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
				};
			}
		}

		/// <summary>
		/// Sets the line to the entered quantity instead of adding to it. It uses the same checks
		/// and paths as Add, except that negative input is refused and a zero entry deletes the
		/// line's prepared transactions.
		/// </summary>
		public void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive()) { return; }

			if (AppLogic.SelectedWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Warehouse"));
				return;
			}

			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
				return;
			}

			if (AppLogic.SelectedItem.UoMGroup >= 0)
			{
				if (string.IsNullOrEmpty(UoM))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("UoM"));
					return;
				}
			}

			// Unlike Add, Update takes no negative entry, because the value replaces the line
			// quantity.
			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber") + ": " + AppLogic.TranslateText("Quantity"));
				return;
			}

			myPreventUoMChange = true;
			Screen.SelectOrFilterByItemAndWarehouseCode(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, myGoodsReceiptPOLines);
			myPreventUoMChange = false;

			if (AppLogic.SelectedGoodsReceiptPOLine == null || AppLogic.SelectedGoodsReceiptPOLine.ItemCode != AppLogic.SelectedItem.ItemCode || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
			{
				AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();

				SetUoMDataForGoodsReceiptPOLine();
			}

			try
			{
				// Zero means clear the line. Its prepared transactions are deleted, and on success
				// the line's row is reloaded and focused.
				if (myQuantity == 0)
				{
					using (LMSServices loc = new LMSServices())
					{
						bool result = loc.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);

						if (!result)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedMobileTransactionsForGoodsReceiptPOLine"));
						}
						else
						{
							AppLogic.SelectedGoodsReceiptPOLine.Quantity = 0;
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedQuantitiesSuccessfullyDeletedForGoodsReceiptPOLine"));

							OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
						}

						return;
					}
				}

				Warehouse warehouse = GetWarehouse(AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);

				if((!AppLogic.SelectedGoodsReceiptPOLine.Item.ManageSerialNumbers)&&(!AppLogic.SelectedGoodsReceiptPOLine.Item.ManageBatchNumbers)&&					
				  (AppLogic.Configuration.OptimizedSerialHandling)&&(warehouse.BinActivated)&&(myBinLocation!=null)&&
					(myQuantity != 0))
				{
					// update is true, so IsSimpleAddMode is false in PostNormal.
					PostNormal(true);
				}
				else
				{
					decimal inventoryQty = AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? myQuantity : AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(AppLogic.SelectedItem.ItemCode, myQuantity, AppLogic.SelectedUoMGroupDetails.UoMCode) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;

					if (warehouse.BinActivated || AppLogic.SelectedItem.ManageBatchNumbers || AppLogic.SelectedItem.ManageSerialNumbers)
					{
						// Only the new amount is passed on, not the line quantity plus the entry
						// as in Add. For a serial item without a UoM group it is scaled by
						// ItemsUnitMsr.
						AppLogic.OverrideQuantity =
							inventoryQty * (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.SelectedItem.UoMGroup < 0 ? AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr : 1m);

						OpenBinLocationSelector();
					}
					else
					{
						try
						{
							Screen.SetCursorToWait();

							using (LMSServices loc = new LMSServices())
							{
								// update is true, so the existing line quantity is not added to
								// the parameter quantity.
								List<MobileTransactionParameters> mtp = GetTransactionParameters(AppLogic.SelectedGoodsReceiptPOLine.Item, true);
								String headCode = loc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mtp);

								// Invalidate the image cache for all affected lines.
								foreach (MobileTransactionParameters parms in mtp)
								{
									this.ImageCache.Remove(parms.ItemCode, parms.WarehouseCode, parms.BinCode, parms.UoMCode);
								}

								if (string.IsNullOrEmpty(headCode))
								{
									AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
									return;
								}
								AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
							}
						}
						catch (Exception x)
						{
							AppLogic.HandleException(x);
							return;
						}
						finally
						{
							TrySetCursorToDefault();
						}

						Screen.ClearFilter();
						OnReload(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode, true);
					}

					Quantity = 0;
					Screen.FocusOnItem();
				}

			}
			catch (Exception x)
			{
				AppLogic.HandleException(x);
			}
		}

		/// <summary>
		/// Passes the unit to the quantities screen through AppLogic.OverrideUoMCode: the UoM
		/// property for items with a UoM group, otherwise the line's Unit. The screen is chosen
		/// with batch management checked before serial management. The first argument is true when
		/// a quantity was entered.
		/// </summary>
		public void OpenBinLocationSelector()
		{
			try
			{
				AppLogic.OverrideUoMCode = AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup >= 0 ? UoM : AppLogic.SelectedGoodsReceiptPOLine.Unit;

				if (AppLogic.SelectedItem.ManageBatchNumbers)
				{
					AppLogic.NewCreateGoodsReceiptPOQuantitiesBatchScreen(myQuantity != 0, true);
				}
				else if (AppLogic.SelectedItem.ManageSerialNumbers)
				{
					AppLogic.NewCreateGoodsReceiptPOQuantitiesSerialScreen(myQuantity != 0, true);
				}
				else
				{
					AppLogic.NewCreateGoodsReceiptPOQuantitiesNormalScreen(myQuantity != 0, true);
				}
			}
			catch (Exception x)
			{
				AppLogic.HandleException(x);
			}
		}

		/// <summary>
		/// Header-only parameters for the goods receipt PO. Unset document and bin numbers are
		/// int.MinValue and a missing head code is an empty string. AppLogic.SelectedGoodsReceiptPO
		/// must be set.
		/// </summary>
		private MobileTransactionParameters GetTransactionParametersForHead()
		{
			return new MobileTransactionParameters
			{
				BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
				BatchNum = null,
				BinCode = null,
				BinInternalNumber = int.MinValue,
				CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
				CloseSourceLine = false,
				DocEntry = int.MinValue,
				DocLine = int.MinValue,
				DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
				EmployeeID = AppLogic.Me.Employee.EmployeeID,
				HeadCode = AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode,
				OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
				PostingDate = DateTime.Now,
				POI = AppLogic.SelectedGoodsReceiptPO.POI,
				FolioNumberFrom = AppLogic.SelectedGoodsReceiptPO.FolioNumberFrom,
				FolioNumberTo = AppLogic.SelectedGoodsReceiptPO.FolioNumberTo
			};
		}

		/// <summary>
		/// Builds a one-element list for PrepareMobileTransactionLines from the header parameters
		/// plus the selected line's item, warehouse, unit and quantity in inventory units.
		/// </summary>
		private List<MobileTransactionParameters> GetTransactionParameters(Item item, bool update)
		{
			List<MobileTransactionParameters> mobileTransactionParameters = new List<MobileTransactionParameters>();

			string uomCode = null;
			int uomAbsEntry = Int32.MinValue;
			decimal fromInventoryQtyMultiplier = -1;

			bool calculateInventoryQtyWithPoLine = false;
			// An item with no batch or serial numbers, in a warehouse without bins, that already
			// has an open line keeps that line's unit. ItemsPerUnit then comes from the reciprocal
			// of the line's from-inventory multiplier instead of ItemsUnitMsr.
			if (myGoodsReceiptPOLines != null && !AppLogic.SelectedItem.ManageBatchNumbers && !AppLogic.SelectedItem.ManageSerialNumbers && !AppLogic.SelectedWarehouse.BinActivated)
			{
				GoodsReceiptPOLine existingLineForItem = myGoodsReceiptPOLines.FirstOrDefault(line => line.WarehouseCode == AppLogic.SelectedWarehouse.WarehouseCode && line.ItemCode == AppLogic.SelectedItem.ItemCode);
				if (existingLineForItem != null)
				{
					calculateInventoryQtyWithPoLine = true;
					uomCode = existingLineForItem.UoMCode;
					uomAbsEntry = existingLineForItem.UoMEntry;
					fromInventoryQtyMultiplier = 1 / GetFromInventoryQtyMultiplier(AppLogic.SelectedItem.ItemCode, existingLineForItem.UoMCode);
				}
			}
			
			MobileTransactionParameters param = GetTransactionParametersForHead();

			param.ItemCode = AppLogic.SelectedGoodsReceiptPOLine.ItemCode;
			param.ItemsPerUnit = calculateInventoryQtyWithPoLine ? fromInventoryQtyMultiplier : AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;

			// The entry is converted to inventory units. For an add, the existing line quantity is
			// also added. For example, with no group, ItemsUnitMsr 12, an entry of 2 and an
			// existing 10: add sends 34 and update sends 24.
			param.Quantity = (item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity, UoM) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr) +
			(update ? 0 : item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, AppLogic.SelectedGoodsReceiptPOLine.Quantity, AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName) : AppLogic.SelectedGoodsReceiptPOLine.Quantity);
			param.SerialNumbers = null;			
			param.UoMAbsEntry = calculateInventoryQtyWithPoLine ? uomAbsEntry : AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedGoodsReceiptPOLine.UoMEntry;
			param.UoMCode = calculateInventoryQtyWithPoLine ? uomCode : UoM;
			param.WarehouseCode = AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode;
			// Attaches any image cached for this item, line, warehouse and unit to the
			// transaction.
			param.AttachmentFileContents = this.ImageCache.Get(param.ItemCode, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode, null, param.WarehouseCode, null, param.UoMCode, true);
			mobileTransactionParameters.Add(param);

			return mobileTransactionParameters;
		}

		/// <summary>
		/// The unit list depends on the item, so an item has to be chosen first.
		/// </summary>
		public void OnUoM_CFL_Click()
		{
			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseFillField") + " " + AppLogic.TranslateText("Item"));
				return;
			}

			OpenUoMSelectionForItem(AppLogic.SelectedItem.ItemCode);
		}

		public void OnTextWarehouse_CFL_Click()
		{
			OpenWarehouseSelection(false, false);
		}

		/// <summary>
		/// Clears the shared selections so the next screen starts without them. The current head
		/// code is left in place.
		/// </summary>
		public void OnBack_Pressed()
		{
			AppLogic.Me.SelectedBatchNumber = null;
			AppLogic.SelectedUoMGroupDetails = null;
			AppLogic.OverrideUoMCode = null;
			AppLogic.SelectedGoodsReceiptPOLine = null;
			AppLogic.Me.BarCodeDecoded = null;
			AppLogic.SelectedWarehouse = null;
			AppLogic.SelectedItem = null;

			Screen.CloseScreen();
		}

		/// <summary>
		/// The warehouse is cleared first, so an empty or unknown code leaves none selected and
		/// disables the bin field. A bin-activated warehouse enables the bin field.
		/// </summary>
		public void OnTextWarehouse_Validating(string whCode)
		{
		    AppLogic.SelectedWarehouse = null;
			Screen.ClearWarehouse();
			if (string.IsNullOrEmpty(whCode))
			{
				myBinLocation = null;
				Screen.DisableBinLocation();
				return;
			}

			Warehouse warehouse = GetWarehouse(whCode);

			if (warehouse == null)
			{
				myBinLocation = null;
				Screen.DisableBinLocation();
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("WarehouseIDNotFound", new object[] { whCode }));
			}
			else
			{
				AppLogic.SelectedWarehouse = warehouse;

				Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
				
				if (AppLogic.SelectedWarehouse.BinActivated)
				{
					Screen.EnableBinLocation();
				}
				else
				{
					myBinLocation = null;
					Screen.DisableBinLocation();
				}
			}
		}

		/// <summary>
		/// Item selection needs a warehouse, the same requirement as validating a typed item.
		/// </summary>
		public void OnTextItem_CFLClick()
		{
			if (!IsServerConnectionAlive()) { return; }

			if (AppLogic.SelectedWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
				return;
			}

			AppLogic.NewItemSelectionScreen(false);
		}

		/// <summary>
		/// Validates a typed or scanned item code. A batch barcode selects the item, takes its
		/// quantity and adds at once. Other codes only select the item and set up its UoM and bin
		/// field.
		/// </summary>
		public void OnTextItem_Validating(string code)
		{
		    // The previous item is kept so the chosen unit can be cleared when a different item is
		    // picked. The same item keeps its unit.
		    Item oldItem = AppLogic.SelectedItem;
            AppLogic.SelectedItem = null;
			Screen.ClearFilter();
			// The selection is cleared before the empty check, so an empty code leaves no item
			// selected.
			if (string.IsNullOrEmpty(code)) { return; }

			SoundSettings.IsBarcodeScanning = true;

			if (AppLogic.SelectedWarehouse == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
				Screen.ClearItem();
				return;
			}

			try
			{
				// A batch barcode must name at least one item. GetItem then picks the item, and
				// the code below applies the unit, bin state and quantity before adding.
				AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
				{
					if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
						return;
					}

					Item item;
					if (!GetItem(out item, Screen.FocusOnItem, true, false, true))
					{
						return;
					}
					if (oldItem != null && oldItem.ItemCode != item.ItemCode)
					{
					    AppLogic.SelectedUoMGroupDetails = null;
					}
                    AppLogic.SelectedItem = item;
					RestoreFocusWithoutValidating();

				    // For batch barcodes the decoded OldItemCode, not the raw text, is matched
				    // against the item's barcodes to find the unit.
				    SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded.OldItemCode);

					Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

					if (AppLogic.SelectedWarehouse != null && AppLogic.SelectedWarehouse.BinActivated)
					{
						Screen.EnableBinLocation();
					}
					else
					{
						myBinLocation = null;
						Screen.DisableBinLocation();
					}

					// The quantity comes from the batch label and is posted right away through
					// Add.
					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

					OnButtonAdd_Click();
				}
				else
				{
					// For a plain item code or barcode the item is selected and its unit shown.
					// The quantity is left for the user to enter.
					Item item;
					if (!GetItem(out item, Screen.FocusOnItem, true, false, true))
					{
						return;
					}

					if (oldItem != null && oldItem.ItemCode != item.ItemCode)
					{
					    AppLogic.SelectedUoMGroupDetails = null;
					}
					AppLogic.SelectedItem = item;

					RestoreFocusWithoutValidating();

					SetUoMForNewItem(item, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");

					Screen.SetItemText(item.ItemCode + " * " + item.ItemName);

					if (AppLogic.SelectedWarehouse != null && AppLogic.SelectedWarehouse.BinActivated)
					{
						Screen.EnableBinLocation();
					}
					else
					{
						myBinLocation = null;
						Screen.DisableBinLocation();
					}
				}
			}
			catch (Exception x)
			{
				AppLogic.HandleException(x);
			}
		}

		private void ToggleCameraButton()
		{
		}

		/// <summary>
		/// myBinLocation is cleared first, so every failure leaves no bin accepted. A bin from
		/// another warehouse is shown in the field but is not stored.
		/// </summary>
		public void OnTextBinLocation_Validating(string code)
		{
			try
			{
				myBinLocation = null;

				if (AppLogic.SelectedWarehouse == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
					Screen.ClearWarehouse();
					return;
				}

				if (string.IsNullOrEmpty(code))
				{
					return;
				}

				BinLocation binLocation = GetBinLocation(code);

				if (binLocation == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationIDNotFound", new object[] { code }));
					Screen.FocusOnBinLocation();
					return;
				}

				Screen.SetBinLocation(binLocation.BinLocationCode + (!string.IsNullOrEmpty(binLocation.Description) ? " * " + binLocation.Description : string.Empty));

				if (binLocation.WarehouseCode != AppLogic.SelectedWarehouse.WarehouseCode)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationShouldBeInWarehouse", new object[] { AppLogic.SelectedWarehouse.WarehouseCode }));
					Screen.FocusOnBinLocation();
					return;
				}

				myBinLocation = binLocation;
			}
			catch (Exception x)
			{
				AppLogic.HandleException(x);
			}
		}

		/// <summary>
		/// Saves and restores the flag instead of clearing it. Inside ReloadWithoutFocusChange the
		/// flag therefore stays true.
		/// </summary>
		private void RestoreFocusWithoutValidating()
		{
			bool pfc = myPreventFocusChange;
			myPreventFocusChange = true;
			Screen.TrySetDataRepeaterFocused(AppLogic.SelectedItem.ItemCode, AppLogic.SelectedWarehouse.WarehouseCode);
			myPreventFocusChange = pfc;
		}


		private void SetWarehouseText()
		{
			if (AppLogic.SelectedWarehouse == null)
			{
				Screen.ClearWarehouse();
				return;
			}

			Screen.SetWarehouseText(AppLogic.SelectedWarehouse.WarehouseCode);
		}

		/// <summary>
		/// Interprets the quantity field. With optimized handling, a serial item takes a serial
		/// number and posts it. Otherwise the text can be a batch label, an item barcode (one unit
		/// of the barcode's UoM) or a plain number.
		/// </summary>
		public void OnTextQuantity_Validating(string text)
		{
			// When the focus moves from code with an empty field, the call returns before the
			// quantity is reset.
			if(myPreventFocusChange && string.IsNullOrEmpty(text))
			{
				return;
			}
			
			Quantity = 0;

			if (string.IsNullOrEmpty(text)) { return; }

			SoundSettings.IsBarcodeScanning = true;

			if (AppLogic.SelectedItem == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
				return;
			}

			// With optimized serial handling the text is a serial number. Before it is posted, a
			// warehouse is required, and a bin too when the warehouse uses bins.
			if (AppLogic.SelectedItem.ManageSerialNumbers && AppLogic.Configuration.OptimizedSerialHandling)
			{
				if (AppLogic.SelectedWarehouse == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidWarehouseFirst"));
					Screen.FocusOnQuantity();
					return;
				}

				if (AppLogic.SelectedWarehouse.BinActivated && myBinLocation == null)
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAValidBinLocationFirst"));
					Screen.FocusOnQuantity();
					return;
				}

				PostSerial(text);
			}
			else
			{
				AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);

				UoM uom;
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
				{						
					// The batch label must include the selected item. Otherwise the quantity stays
					// 0.
					if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.SelectedItem.ItemCode))
					{
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
						Quantity = 0;
						return;
					}

					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
					// When the text is exactly the formatted quantity, it was typed as a number
					// and only the field is set. Any other text came from a label, so Add runs at
					// once.
					if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
					{
						OnButtonAdd_Click();
					}
				}
				else
				{
					if (AppLogic.Me.BarCodeDecoded != null)
					{
						// An item barcode switches the unit to the barcode's unit, building a line
						// first if none is selected. The quantity is set to 1 and added at once
						// when PostQuantityWhenScanningBarCode is on.
						if (BarCodeExistsForItem(AppLogic.SelectedItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out uom))
						{
							if (uom != null)
							{
								AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
								Screen.SetUoMText(uom.UoMName);
								if (AppLogic.SelectedGoodsReceiptPOLine == null)
								{
									AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
								}
								AppLogic.SelectedGoodsReceiptPOLine.UIUoM = uom.UoMCode;
							}

							
							Quantity = 1;
							if (AppLogic.Configuration.PostQuantityWhenScanningBarCode) { OnButtonAdd_Click(); }
						}
						else
						{
							// Text that is no barcode of the item is parsed as a number after its
							// decimal separator is normalized. Unparseable text shows an error and
							// resets the quantity.
							text = Util.ReplaceDecimalSeparator(text);
							if (Util.DecimalParseable(text))
							{
								Quantity = Util.DecimalParse(text);
							}
							else
							{
								AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem",
									new object[] { text, AppLogic.SelectedItem.ItemCode }));
								Quantity = 0;
								Screen.FocusOnQuantity();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Prepares one transaction for the entered quantity, converted to the item's inventory
		/// unit and placed in the accepted bin. The selected line is replaced by a fresh one first.
		/// On success the field is cleared and the list reloaded. On failure the quantity is kept.
		/// </summary>
		private void PostNormal(bool update)
		{
			AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
			List<MobileTransactionParameters> mobileTransactions = new List<MobileTransactionParameters>();
			mobileTransactions.Add(new MobileTransactionParameters
			{
				IsSimpleAddMode = !update,
				AccountCode = null,
				BaseDocEntry = AppLogic.SelectedGoodsReceiptPO.DocEntry,
				BaseDocLine = AppLogic.SelectedGoodsReceiptPOLine.LineNumber,
				BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
				BatchNum = null,
				BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
				BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
				CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
				CloseSourceLine = false,
				Currency = null,
				DistributionRuleCode = null,
				DocEntry = int.MinValue,
				DocLine = int.MinValue,
				DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
				EmployeeID = AppLogic.Me.Employee.EmployeeID,
				HeadCode = AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode,
				ItemCode = AppLogic.SelectedItem.ItemCode,
				OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
				PostingDate = DateTime.Now,
				Quantity = AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup >= 0 ? UoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity, UoM) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr,
				Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
				SerialNumbers = null,
				UnitPrice = 0.0M,
				UoMAbsEntry = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMEntry,
				UoMCode = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName,
				WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
			});
			
			using (LMSServices loc = new LMSServices())
			{
				String headCode = loc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactions);

				if (string.IsNullOrEmpty(headCode))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
					return;
				}
				AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
			}

			Quantity = 0;
			OnReload();
			Screen.FocusOnItem();
		}

		/// <summary>
		/// Prepares a single unit carrying one serial number in the inventory unit, then reloads.
		/// The service reply alone is not used to spot a repeat: comparing the lines before and
		/// after tells whether the serial was already prepared.
		/// </summary>
		private void PostSerial(string serialNumber)
		{
			AppLogic.SelectedGoodsReceiptPOLine = GetNewGoodsReceiptPOLine();
			List<MobileTransactionParameters> mobileTransactions = new List<MobileTransactionParameters>();
			mobileTransactions.Add(new MobileTransactionParameters
			{
				IsSimpleAddMode = true,
				AccountCode = null,
				BaseDocEntry = AppLogic.SelectedGoodsReceiptPO.DocEntry,
				BaseDocLine = AppLogic.SelectedGoodsReceiptPOLine.LineNumber,
				BaseDocType = VVDocumentType.VVDocumentTypeEnum.None,
				BatchNum = null,
				BinCode = myBinLocation == null ? string.Empty : myBinLocation.BinLocationCode,
				BinInternalNumber = myBinLocation == null ? int.MinValue : myBinLocation.InternalNumber,
				CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
				CloseSourceLine = false,
				Currency = null,
				DistributionRuleCode = null,
				DocEntry = int.MinValue,
				DocLine = int.MinValue,
				DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
				EmployeeID = AppLogic.Me.Employee.EmployeeID,
				HeadCode = AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode,
				ItemCode = AppLogic.SelectedItem.ItemCode,
				OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
				PostingDate = DateTime.Now,
				Quantity = 1,
				Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
				SerialNumbers = new List<string> { serialNumber },
				UnitPrice = 0.0M,
				UoMAbsEntry = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMEntry,
				UoMCode = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName,
				WarehouseCode = AppLogic.SelectedWarehouse.WarehouseCode
			});

			// Records item code and quantity for each serial-managed line before posting.
			// Dictionary.Add throws when two such lines share an item code.
			Dictionary<string, decimal> lastGrpo = null;
			if (myGoodsReceiptPOLines != null)
			{
				lastGrpo = new Dictionary<string, decimal>();
				foreach (GoodsReceiptPOLine line in myGoodsReceiptPOLines)
				{
					if (line.ManageSerialNumbers)
					{
						lastGrpo.Add(line.ItemCode, line.Quantity);
					}
				}
			}

			using (LMSServices loc = new LMSServices())
			{
				String headCode = loc.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, mobileTransactions);
				
				if (string.IsNullOrEmpty(headCode))
				{
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfGoodsReceiptLinesFailed"));
					return;
				}
						
				AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = headCode;
			}

			Quantity = 0;
			OnReload();

			bool quantityIncreased = false;
			if (myGoodsReceiptPOLines != null && myGoodsReceiptPOLines.Count > 0)
			{
				// The post counts as new when there was no snapshot, when there are now more
				// lines, or when the summed quantity changed. For example, a serial line of 2 that
				// reloads as 2 leads to the already-prepared message.
				if (lastGrpo == null || ((myGoodsReceiptPOLines.Count > lastGrpo.Count) || (myGoodsReceiptPOLines.Sum(line => line.Quantity) != lastGrpo.Sum(line => line.Value))))
				{
					quantityIncreased = true;
				}
			}

			if (!quantityIncreased)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("SerialNumberAlreadyPrepared", new object[] { serialNumber }));
				Screen.FocusOnItem();
				return;
			}

			Screen.FocusOnItem();
		}

		/// <summary>
		/// Reacts to the user moving the repeater focus. When the row is for another item or
		/// warehouse, its unit is loaded, with UIUoM winning over UoMCode when they differ. A null
		/// row only clears the quantity.
		/// </summary>
		public void OnFocused_Changed(GoodsReceiptPOLine grpoLine)
		{
			if (!IsServerConnectionAlive()) { return; }

			if (grpoLine != null)
			{
				if (!myPreventUoMChange && AppLogic.SelectedGoodsReceiptPOLine != null)
				{
					if (AppLogic.SelectedGoodsReceiptPOLine.ItemCode != grpoLine.ItemCode || AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode != grpoLine.WarehouseCode)
					{
						string uomCode = grpoLine.UoMCode != grpoLine.UIUoM ? grpoLine.UIUoM : grpoLine.UoMCode;
						AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(grpoLine.Item.UoMGroup, uomCode);
					}
				}

				AppLogic.SelectedGoodsReceiptPOLine = grpoLine;

		 		Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? grpoLine.UoMCode : SelectedUoMGroupDetailsUoMCode);
				ToggleCameraButton();
			}
			else
			{
				Quantity = 0;
			}
		}

		#endregion Methods
	}
}
