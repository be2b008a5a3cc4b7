/*
 * Runs a screen for preparing stock-transfer lines of the sales order held in
 * AppLogic.Me.SelectedSalesOrder. OnActivate and OnReload fetch the order's lines into
 * mySalesOrderLines, settle the unit-of-measure group details in AppLogic.SelectedUoMGroupDetails,
 * and render rows through GetSOLinesForUI. Entries in the item and quantity fields are decoded as
 * bar codes, which can select the matching line, set the quantity and trigger the add action.
 * OnButtonAdd_Click and OnButtonUpdate_Click convert the entered quantity to inventory units,
 * store it in AppLogic.OverrideQuantity and open a batch, serial or plain quantities screen. Most
 * state is shared through AppLogic and AppLogic.Me, and OnDone_Pressed clears it before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
	public class SOTransferLinesEvents : EventsBase
	{
		#region Variables
		/// <summary>
		/// Stays true through the first OnReload so its finally block re-derives the UoM group
		/// details from the already selected line exactly once.
		/// </summary>
		bool myFirstActivation = true;
		#endregion 

		protected new ISOTransferLinesScreen Screen
		{
			get { return (ISOTransferLinesScreen)base.Screen; }
			set { base.Screen = value; }
		}

		decimal myQuantity;

		/// <summary>
		/// Assigning through this property also pushes the value to the screen; reads elsewhere use
		/// myQuantity directly.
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
		/// Lines from the last successful fetch; while null, GetSOLinesForUI returns null and the
		/// add logic treats prepared and remaining totals as zero.
		/// </summary>
		List<SalesOrderLine> mySalesOrderLines = null;
		/// <summary>
		/// Compared by reference with AppLogic.SelectedUoMGroupDetails so FillSalesOrderLines
		/// learns whether the unit changed since the previous fill.
		/// </summary>
		UoMGroupDetails myLastSelectedUoMGroupDetails = null;

		private string UoM
		{
		    get
		    {
        		
			    // The ?? falls back only on null, so an empty group code is returned as is; with
			    // no group and no selected line the result is an empty string.
			    return SelectedUoMGroupDetailsUoMCode ??
                        (AppLogic.Me.SelectedSalesOrderLine == null 
                            ? string.Empty 
                            : AppLogic.Me.SelectedSalesOrderLine.UoMCode);
		    }
		}

        public override void OnActivate()
        {
            base.OnActivate();
            Screen.SetDocNumberText(AppLogic.Me.SelectedSalesOrder.DocNum);
            Screen.ClearFilter();
            Quantity = 0;
            // Quantity is reset before the reload so the grid starts with no pending amount.
            OnReload(true);
            ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnTextItem_Validating);
            // Cleared only after OnReload so that the first reload still sees the flag set.
            myFirstActivation = false;
        }

        public Item GetLineItem(string itemCode)
        {
            return GetItem(itemCode);
        }

		public void OnReload(bool isActivation)
		{
			// Without a server connection nothing is fetched and the grid keeps its current
			// content and focus.
			if (!IsServerConnectionAlive()) return;
			
			// Captured before the fetch so the same line number can be refocused after the grid is
			// refilled.
			int focusedLineNumber = Screen.TryGetDataRepeaterFocusedLineNumber();
            SalesOrderLine focusedSalesOrderLine = Screen.TryGetDataRepeaterFocusedOrderLine();
			
			try
			{
				Screen.SetCursorToWait();
				using (LMSServices lmsServices = new LMSServices())
				{
                    mySalesOrderLines = lmsServices.Services.GetSalesOrderLines(
                        AppLogic.BLRequestCtx,
                        AppLogic.Me.SelectedSalesOrder.DocEntry,
                        true,
						false,
						false,
                        AppLogic.Me.Employee.BranchId, 
						AppLogic.Me.Employee.EmployeeID,
						null);
				}

                // With no focused row, the first fetched line stands in so the default UoM lookup
                // below has an item.
                if (focusedSalesOrderLine == null && mySalesOrderLines != null && mySalesOrderLines.Count > 0)
                {
                    focusedSalesOrderLine = mySalesOrderLines[0];
                }

                // Defaults are chosen only when no group details are selected yet, using the
                // item's InventoryUoM code, or InventoryUoMName when that object is null.
                if (AppLogic.SelectedUoMGroupDetails == null && mySalesOrderLines != null && mySalesOrderLines.Count > 0)
                {
                    Item item = GetItem(focusedSalesOrderLine.ItemCode); ;
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup,
                        item.InventoryUoM != null ? item.InventoryUoM.UoMCode : item.InventoryUoMName);
                }

                Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
                // Runs in finally, so even after a failed fetch: on first activation with a line
                // already selected, group details are taken from that line's own UoMCode and the
                // grid is filled again.
                if (myFirstActivation && AppLogic.Me.SelectedSalesOrderLine != null)
                {
                    Item item = GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode);
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, AppLogic.Me.SelectedSalesOrderLine.UoMCode);
                    Screen.FillSalesOrderLines(GetSOLinesForUI(), myLastSelectedUoMGroupDetails != AppLogic.SelectedUoMGroupDetails);
                }
                myLastSelectedUoMGroupDetails = AppLogic.SelectedUoMGroupDetails;

                // When there is any line to show, the selected line wins over the focused or first
                // one.
                if (AppLogic.Me.SelectedSalesOrderLine != null || (mySalesOrderLines != null && mySalesOrderLines.Count > 0))
				{
                    SalesOrderLine line = AppLogic.Me.SelectedSalesOrderLine ?? focusedSalesOrderLine;
                    // A batch already chosen is kept; the line's DistNumber only fills an empty
                    // selection.
                    if (string.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber) && !string.IsNullOrEmpty(line.DistNumber))
                    	AppLogic.Me.SelectedBatchNumber = line.DistNumber;

                    // Shows the selected group's code if there is one, otherwise the line's
                    // UoMCode, or the item's inventory UoM name when the line has none.
                    string itmUoM = !string.IsNullOrEmpty(line.UoMCode) ? line.UoMCode : GetItem(line.ItemCode).InventoryUoMName;
                    Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? itmUoM
                                                                                        : SelectedUoMGroupDetailsUoMCode);
                } 
                else
                {
                    Screen.SetUoMText(null);
				}

				TrySetCursorToDefault();
			}

			// Focus returns to the earlier line number after a screen whose name contains
			// "SelectionScreen" was closed, on any reload that is not an activation, or when
			// KeepFocusOnPreparedLine is configured.
			if ((!string.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) 
				&& AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen")) || !isActivation
				|| AppLogic.Configuration.KeepFocusOnPreparedLine)
			{
				Screen.TrySetDataRepeaterFocusedLineNumber(focusedLineNumber);
			}
		}

		/// <summary>
		/// Builds one display row per fetched line; only the selected line has its quantities
		/// converted into the chosen unit, while the others show raw values with their own UoMCode
		/// or Unit.
		/// </summary>
		private List<SalesOrderLineUI> GetSOLinesForUI()
		{		
            List<SalesOrderLineUI> uiSOLines = null;
            if (mySalesOrderLines != null)
            {
                uiSOLines = new List<SalesOrderLineUI>();
                foreach (SalesOrderLine line in mySalesOrderLines)
                {
                    SalesOrderLineUI uiLine = new SalesOrderLineUI();
                    Item item = GetLineItem(line.ItemCode);
                    uiLine.UILineStatus = line.LineStatus == VVLineStatus.VVLineStatusEnum.Open ? L.Open : L.Closed;
                    uiLine.UILineNumber = L.LineNumShort + line.VisualOrder;
                    uiLine.UIItemCode = L.ItemShort + ": " + line.ItemCode + " * " + item.ItemName;

                    decimal preparedForTransfer;
                    decimal remainingOpenQuantity;

                    if (AppLogic.Me.SelectedSalesOrderLine != null && line.LineNumber == AppLogic.Me.SelectedSalesOrderLine.LineNumber)
                    {
                        // Items in a UoM group (UoMGroup >= 0) use the UoM property; others use
                        // the line's Unit, or the item's inventory UoM name when Unit is empty.
                        string uom = item.UoMGroup >= 0 ? UoM
                                                          : string.IsNullOrEmpty(line.Unit)
                                                            ? item.InventoryUoMName
                                                            : line.Unit;
                        decimal conversionRatio = GetFromInventoryQtyMultiplier(item, uom);
                        // Written onto the SalesOrderLine itself, so OnButtonAdd_Click,
                        // OnButtonUpdate_Click and OnFocused_Changed later read the unit shown in
                        // the grid from the line.
                        line.UIUoMCode = uom;

                        // For a grouped item the factor is ItemsPerUnit times the conversion
                        // ratio; for example PreparedForTransfer 2, ItemsPerUnit 12 and ratio 0.5
                        // display as 12, while ungrouped items use factor 1.
                        preparedForTransfer = line.PreparedForTransfer * (item.UoMGroup >= 0 ? line.ItemsPerUnit * conversionRatio : 1);
                        remainingOpenQuantity = line.RemainingOpenQuantity * (item.UoMGroup >= 0 ? line.ItemsPerUnit * conversionRatio : 1);
                    }
                    else
                    {
                        preparedForTransfer = line.PreparedForTransfer;
                        remainingOpenQuantity = line.RemainingOpenQuantity;
                        line.UIUoMCode = item.UoMGroup >= 0 ? line.UoMCode : line.Unit;
                    }

                    // Shows prepared over remaining, both in the same unit, followed by that
                    // unit's code.
                    uiLine.UIQuantityDetails = preparedForTransfer.ToString(QuantityFormat) + " / " + remainingOpenQuantity.ToString(QuantityFormat) + " " + line.UIUoMCode;
                    
                    uiLine.UIDistNumber = line.DistNumber;
                    // Only inventory items are flagged for missing stock; service-type lines never
                    // are.
                    uiLine.UIAvailableStocksInWarehouse = !line.AvailableStocksInWarehouse && item.IsInventoryItem;
                    uiLine.UIWarehouse = L.WarehouseShort + ": " + line.WarehouseCode;
                    // A line counts as prepared once the prepared amount reaches or exceeds the
                    // remaining open amount.
                    uiLine.UIIsPrepared = preparedForTransfer >= remainingOpenQuantity;
                    uiLine.UIUoMCode = line.UIUoMCode;

                    SalesOrderLineUI.FillFieldsForUILine(uiLine, line);

                    uiSOLines.Add(uiLine);
                }
            }
            return uiSOLines;
		}

		/// <summary>
		/// Batch management is checked before serial numbers, and the plain screen covers the rest;
		/// each gets whether a nonzero quantity was entered, after OverrideUoMCode is set for it.
		/// </summary>
		public void OpenTransferQuantitiesScreen()
		{
			try
			{
			    Item item = GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode);
                AppLogic.OverrideUoMCode = item.UoMGroup >= 0 ? UoM : AppLogic.Me.SelectedSalesOrderLine.UoMCode;
                if (item.ManageBatchNumbers)
                {
					AppLogic.NewSOTransferQuantitiesBatchScreen(myQuantity != 0);
                }
                else if (item.ManageSerialNumbers)
                {
					AppLogic.NewSOTransferQuantitiesSerialScreen(myQuantity != 0);
                }
                else
                {
					AppLogic.NewSOTransferQuantitiesNormalScreen(myQuantity != 0);
                }
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
		}

		public void OnUoM_CFL_Click()
		{
			
			if (!IsServerConnectionAlive()) return;
			if (AppLogic.Me.SelectedSalesOrderLine == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}
		    
		    // Requires a selected line because the UoM list depends on that line's item.
		    OpenUoMSelectionForItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode);
		}

		public void OnButtonAdd_Click()
		{
			if (!IsServerConnectionAlive()) return;

			SalesOrderLine salesOrderLine = AppLogic.Me.SelectedSalesOrderLine;
			if (salesOrderLine == null)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

            // Refuses an add that would leave the prepared total below zero in inventory units;
            // for example prepared 2 at ItemsPerUnit 6 with -3 entered and no group details gives
            // 12 + (-18) = -6.
            if (salesOrderLine.PreparedForTransfer * salesOrderLine.ItemsPerUnit + (AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(salesOrderLine.ItemCode, myQuantity) : myQuantity * salesOrderLine.ItemsPerUnit) < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Lines whose warehouse lacks stock cannot be prepared.
            if (!salesOrderLine.AvailableStocksInWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            Item item = GetLineItem(salesOrderLine.ItemCode);
			// Serial items outside a UoM group keep the raw count here; with group details the
			// amount is converted from the grid's unit, otherwise multiplied by ItemsPerUnit.
			decimal uomQuantity = item.ManageSerialNumbers && item.UoMGroup < 0 ? myQuantity
                        : AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(item.ItemCode, myQuantity,salesOrderLine.UIUoMCode)
                                                                      : myQuantity * salesOrderLine.ItemsPerUnit;

            // Sums every fetched row carrying the selected line number, in inventory units, as the
            // base the new amount is added to.
            var currentPrepared = mySalesOrderLines == null ? 0
                                        : mySalesOrderLines.Where(l => l.LineNumber == AppLogic.Me.SelectedSalesOrderLine.LineNumber)
                                            .Sum(l => l.PreparedForTransfer * l.ItemsPerUnit);
            var remainingQty = (mySalesOrderLines == null) ? 0 : mySalesOrderLines.Where(l => l.LineNumber == AppLogic.Me.SelectedSalesOrderLine.LineNumber).Sum(l => l.RemainingOpenQuantity * l.ItemsPerUnit);
            // A nonzero entry yields existing plus added, e.g. 12 prepared plus 3 at ItemsPerUnit
            // 6 gives 30; a zero entry asks for the whole remaining amount instead.
            AppLogic.OverrideQuantity = myQuantity != 0 ? currentPrepared + uomQuantity * (item.ManageSerialNumbers && item.UoMGroup < 0 ? AppLogic.Me.SelectedSalesOrderLine.ItemsPerUnit : 1)
                            : remainingQty;

            OpenTransferQuantitiesScreen();
		}
		 
		/// <summary>
		/// Unlike Add, the entered amount replaces what is prepared instead of being added, and
		/// zero deletes the line's prepared transfers.
		/// </summary>
		public void OnButtonUpdate_Click()
		{
			if (!IsServerConnectionAlive()) return;

			SalesOrderLine salesOrderLine = AppLogic.Me.SelectedSalesOrderLine;
			if (salesOrderLine == null)
			{
				AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
				return;
			}

			if (myQuantity < 0)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNonNegativeNumber")
					+ ": " + AppLogic.TranslateText("Quantity"));
				return;
			}
			else if (myQuantity == 0)
			{
				try
				{
					using (LMSServices lmsServices = new LMSServices())
					{
                        // Deletes the prepared transactions linking this sales order line, as
                        // source, to stock transfers, as target.
                        bool deleteResult = lmsServices.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
                            AppLogic.Me.SelectedSalesOrder.DocEntry,
                            salesOrderLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.SalesOrder),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.StockTransfer)
							);
						if (!deleteResult)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedStockTransferLinesForSalesOrder"));
						}
						else
						{
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("PreparedStockTransferLinesForSalesOrderDeleted"));
                            // Reloaded as a non-activation so focus returns to the same line
                            // number.
                            OnReload(false);
						}
					}
				}
				catch (Exception ex)
				{
					AppLogic.HandleException(ex);
				}
				return;
			}

            if (!salesOrderLine.AvailableStocksInWarehouse)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("InsufficientQuantity"));
                return;
            }

            var itm = GetItem(salesOrderLine.ItemCode);

            decimal uomQuantity = itm.ManageSerialNumbers && itm.UoMGroup < 0 ? myQuantity
                        : AppLogic.SelectedUoMGroupDetails != null ? UoMToInventoryUoM(salesOrderLine.ItemCode, myQuantity, salesOrderLine.UIUoMCode)
                                                                      : myQuantity * salesOrderLine.ItemsPerUnit;
            
            AppLogic.OverrideQuantity = uomQuantity * (itm.ManageSerialNumbers && itm.UoMGroup < 0 ? salesOrderLine.ItemsPerUnit : 1); 														 
    		OpenTransferQuantitiesScreen();
		}

        /// <summary>
        /// Clears the line, batch, bin, UoM, bar code and transfer destination state kept in
        /// AppLogic so the next screen starts fresh; the selected sales order itself stays set.
        /// </summary>
        public void OnDone_Pressed()
        {
			if (!IsServerConnectionAlive()) return;

            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.Me.SelectedBatchNumber = null;
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.OverrideUoMCode = null;
            AppLogic.Me.SelectedSalesOrderLine = null;
            AppLogic.Me.BarCodeDecoded = null;
            AppLogic.LastSTRequestDestination = null;
            Screen.CloseScreen();
        }

        /// <summary>
        /// Returns true only when the item has a fetched line; if the scanned code belongs to one
        /// of the item's units, the group details switch to that unit and the grid is rebuilt so
        /// the converted quantities use it.
        /// </summary>
        private bool SelectFromList(Item item, string code, bool decoded)
        {
			bool result = false;
            if (mySalesOrderLines != null && mySalesOrderLines.Any(line => line.ItemCode == item.ItemCode))
            {
                result = true;
                Screen.SelectOrFilterByItemCode(item.ItemCode, GetSOLinesForUI());
                UoM uom;
                BarCodeExistsForItem(item, code, out uom);
                if (uom != null)
                {
                    AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                    Screen.SelectOrFilterByItemCode(item.ItemCode, GetSOLinesForUI());
                }
            }
            else
            {
				AppLogic.ShowInformationMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", new object[] { item.ItemCode }));
				Screen.FocusOnItem();
            }

            // The item text is set whether or not the item was found in the list.
            Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
			return result;
        }

        /// <summary>
        /// The filter is cleared first, so an empty entry simply shows all lines again.
        /// </summary>
        public void OnTextItem_Validating(string code)
        {
            if (!IsServerConnectionAlive()) return;

            Screen.ClearFilter();
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            try
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
				// Batch bar codes carry item codes and a quantity; after the line is selected the
				// quantity is taken from the code.
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }

					Item item = null;
					if (!GetItem(out item, Screen.FocusOnItem)) return;

					if (!SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, true)) return;

					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    if (mySalesOrderLines != null)
                    {
                        // Posts automatically only when exactly one fetched line matches the
                        // decoded item codes; with several lines for the item the user must
                        // choose.
                        if (mySalesOrderLines.Count(line => AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(line.ItemCode)) == 1)
                        {
                            OnButtonAdd_Click();
                        }
                    }
                }
                else
                {
					Item item = null;
					if (!GetItem(out item, Screen.FocusOnItem)) return;

					if (!SelectFromList(item, AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, false)) return;
				}
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// The quantity is reset first, so empty text leaves it at zero.
        /// </summary>
        public void OnTextQuantity_Validating(string text)
        {
            if (!IsServerConnectionAlive()) return;

            Quantity = 0;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (AppLogic.Me.SelectedSalesOrderLine != null)
            {
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(text);
				if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    // A batch bar code for a different item than the selected line's is rejected
                    // and the quantity stays zero.
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedSalesOrderLine.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                        Quantity = 0;
                        return;
                    }
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    // Posts only when the formatted bar-code quantity differs from the typed text,
                    // so a plain number that decodes to itself is not posted.
                    if (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) != text)
                    {
                        OnButtonAdd_Click();
                    }
                }
                else if (AppLogic.Me.BarCodeDecoded != null)
                {
                    UoM uom;
                    // A bar code of the selected item sets quantity 1 and, when it belongs to a
                    // unit, makes that unit current; posting follows only with
                    // PostQuantityWhenScanningBarCode.
                    if (BarCodeExistsForItem(GetItem(AppLogic.Me.SelectedSalesOrderLine.ItemCode), AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, out uom))
                    {
                        if (uom != null)
                        {
                            AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetailsByUoM(uom.AbsEntry);
                            Screen.SetUoMText(uom.UoMName);
                            AppLogic.Me.SelectedSalesOrderLine.UIUoMCode = uom.UoMCode;
                        }
                        Quantity = 1;
                        if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                            OnButtonAdd_Click();
                    }
                    else
                    {
                        // Text that is no bar code of the item is tried as a number after
                        // Util.ReplaceDecimalSeparator; only if that fails is an error shown.
                        text = Util.ReplaceDecimalSeparator(text);
                        if (Util.DecimalParseable(text))
                        {
                            Quantity = Util.DecimalParse(text);
                            return;
                        }
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem",
                            new object[] { AppLogic.Me.BarCodeDecoded == null ? "" : AppLogic.Me.BarCodeDecoded.Value, AppLogic.Me.SelectedSalesOrderLine.ItemCode }));
                        Quantity = 0;
                        Screen.FocusOnQuantity();
                    }
                }
            }
            else
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                Quantity = 0;
                Screen.FocusOnQuantity();
            }
        }
		/// <summary>
		/// Public switch; while true, focus changes are ignored and only the quantity is reset.
		/// </summary>
		public bool PreventFocusChange = false;
        /// <summary>
        /// Gets called whenever the focus has changed for a sales order line
        /// </summary>
        /// <param name="salesOrderLine"></param>
        public void OnFocused_Changed(SalesOrderLine salesOrderLine)
        {
            if (!IsServerConnectionAlive()) return;

			if (!PreventFocusChange && salesOrderLine != null)
            {
                // Looks up the group details for the unit currently shown in the grid for this
                // line.
                string code = salesOrderLine.UoMCode != salesOrderLine.UIUoMCode ? salesOrderLine.UIUoMCode : salesOrderLine.UoMCode;
                Item item = GetItem(salesOrderLine.ItemCode);
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, code);
                AppLogic.Me.SelectedSalesOrderLine = salesOrderLine;
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? salesOrderLine.UoMCode : SelectedUoMGroupDetailsUoMCode);
            } 
			else
            {
                // When focus changes are suppressed or no line is passed, the selected line stays
                // and only the pending quantity is cleared.
                Quantity = 0;
            }
            // The batch selection follows the selected line's DistNumber on each focus event, or
            // becomes null when no line is selected.
            AppLogic.Me.SelectedBatchNumber = AppLogic.Me.SelectedSalesOrderLine == null ? null : AppLogic.Me.SelectedSalesOrderLine.DistNumber;
        }
    }
}
