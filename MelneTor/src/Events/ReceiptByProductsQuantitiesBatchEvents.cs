/*
 * Receives the output of a selected production order line in batches. The user enters or scans a
 * batch, a bin and a quantity, and each entry is kept in myBinLocationStocks as a line in
 * inventory UoM. Add merges into a matching line, while Update replaces a matching line's values.
 * Both then run OnReload, which prunes non-positive lines and refreshes the list, and
 * CheckQuantitiesDone, which may finish the screen on its own. Done sends every line as a prepared
 * receipt-from-production transaction, or deletes the server's prepared lines when none are left,
 * and then closes through OnCancel_Clicked. State is shared through
 * AppLogic.Me.SelectedProductionOrderLine, the decoded barcode and the base class fields for
 * batch, dates, bin, warehouse and quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using BXMobileLMSClient;

namespace MelneTor.Events
{
    public class ReceiptByProductsQuantitiesBatchEvents : QuantitiesBatchBaseEvents
    {
        /// <summary>
        /// Mirrors the rejected check box. It is stamped on new lines and is part of the match in
        /// GetBinStockIfAlreadyAdded, so the same batch can exist once as rejected and once as not
        /// rejected.
        /// </summary>
        protected bool myRejected;
        /// <summary>
        /// Prefers the UoM chosen from the item's UoM group. Otherwise it uses the code of the
        /// item's inventory UoM, and falls back to the production line's own UoM only when that
        /// lookup returns null.
        /// </summary>
        public override string UoM
        {
            get
            {
                if (SelectedUoMGroupDetailsUoMCode != null)
                    return SelectedUoMGroupDetailsUoMCode;
                
                BXMobileLMSData.UoM uom = GetUoM(AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMEntry);
                return uom != null ? uom.UoMCode : AppLogic.Me.SelectedProductionOrderLine.UoM;
            }
        }
        /// <summary>
        /// Hides the base screen property with the same view type so the screen calls below resolve
        /// against it.
        /// </summary>
        new protected IQuantitiesBatchBaseScreen Screen
        {
            get { return base.Screen; }
            set { base.Screen = value; }
        }
        protected override bool PrefillBinLocation { get { return true; } }
        
        public override void OnActivate()
        {
            base.OnActivate();
            // Held true across the reload so focus events raised while the list is refilled
            // neither copy a row into the inputs nor zero the quantity (see OnFocused_Changed).
            myPreventFocusChange = true;
            
            Screen.SetItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo + " * " + AppLogic.Me.SelectedProductionOrderLine.ItemName);            
            myWarehouse = GetWarehouse(AppLogic.Me.SelectedProductionOrderLine.Warehouse);
            // The bin reset and the GS1-128 prefill happen only on the first activation; later
            // activations keep what the user has entered.
            if (myFirstActivation)
            {
                ResetBinLocationField();

                FillFieldsByGS1128();
            }
            // Quantity is zeroed before OnReload because AutoFillQuantity, run at the end of
            // OnReload, may set it again from the prefill setting.
            Quantity = 0;           
            OnReload();
            myPreventFocusChange = false;
            myFirstActivation = false;
        }
        

        public override void OnReload()
        {
            // Label fallback used in the finally block when no UoM group detail is selected: the
            // override UoM if set, otherwise the item's inventory UoM name.
            String overrideUoMCode = String.IsNullOrEmpty(AppLogic.OverrideUoMCode) ?
                AppLogic.Me.SelectedProductionOrderLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
			try
			{
				Screen.SetCursorToWait();

				using (LMSServices gateway = new LMSServices())
				{
					//get alreay prepared lines from server
					if (myFirstActivation && (myBinLocationStocks == null || myBinLocationStocks.Count < 1))
					{
                        // Only fetched on first activation when nothing is held locally; after that
                        // the local list is the working copy, even when emptied, and a reload never
                        // overwrites it from the server.
                        myBinLocationStocks = gateway.Services.GetMobileTransactionsConvertedToBatchStocks(
                            AppLogic.BLRequestCtx,
							AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
							AppLogic.Me.SelectedProductionOrderLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
					}

					//clear lines if all quantities are zero
					if (myBinLocationStocks == null)
						myBinLocationStocks = new List<BinLocationStockBatch>();
					else
						myBinLocationStocks.RemoveAll(
							delegate(BinLocationStockBatch stock) { return stock.OnHandQuantity <= 0; });

                    //set unit of measure and quantity multiplier of each line
                    if (myBinLocationStocks != null)
                    {
                        // Items with a negative UoM group take the override UoM with multiplier 1.
                        // Other items get their multiplier from GetFromInventoryQtyMultiplier for
                        // the line's item and UoM.
                        foreach (BinLocationStockBatch batch in myBinLocationStocks)
                        {
                            if (AppLogic.Me.SelectedProductionOrderLine.Item.UoMGroup < 0)
                            {
                                batch.UoM = AppLogic.OverrideUoMCode;
                                batch.QuantityMultiplier = 1;
                            }
                            else
                            {                                
                                batch.QuantityMultiplier = GetFromInventoryQtyMultiplier(batch.ItemCode, batch.UoM);                                
                            }
                        }
                    }

                    // When no UoM has been chosen yet, the selection is filled from the item's
                    // inventory UoM, so SelectedUoMGroupDetailsUoMCode has a value for the label
                    // and for UoM.
                    if (AppLogic.SelectedUoMGroupDetails == null)
                        FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
				}

				//fill DataRepeater
				Screen.FillDataRepeater(myBinLocationStocks);
                // The total shows the override quantity as target, the inventory-based sum of the
                // lines, and the multiplier for the override UoM.
                Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, 
                    GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, AppLogic.OverrideUoMCode), AppLogic.OverrideUoMCode);
			}
			catch (Exception e)
			{
				AppLogic.HandleException(e);
			}
            finally
            {
                // These steps sit in finally so the UoM label, the quantity prefill and the cursor
                // reset happen even when the server call throws.
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? overrideUoMCode : SelectedUoMGroupDetailsUoMCode);
                AutoFillQuantity();
                TrySetCursorToDefault();
            }
		}

        /// <summary>
        /// First selects the first line when none is selected. Then it applies the configured
        /// prefill: None leaves Quantity untouched, One sets it to 1, and RemainingQuantity sets
        /// the open quantity.
        /// </summary>
        private void AutoFillQuantity()
        {
            if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0)
                mySelectedBinLocationStock = myBinLocationStocks[0];

            if (AppLogic.Me.SelectedProductionOrderLine == null ||
                AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                return;

            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One)
            {
                Quantity = 1;
                return;
            }

            if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity)
            {
                decimal maxOpenQty;
                // With a target total on screen, the open amount is the override quantity minus
                // what is already selected. Otherwise it is planned minus the absolute issued
                // quantity minus the selection, e.g. planned 10, issued -3 and selected 4 give 3.
                if(Screen.HasTotalQuantity)
                    maxOpenQty = AppLogic.OverrideQuantity - TotalSelectedQuantity;
                else
                {
                    //consider already issued quantities
                    maxOpenQty = AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - 
                        Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity) - TotalSelectedQuantity;
                }
                // The open amount is based on inventory quantities, so it is scaled by the
                // multiplier for the current UoM before being shown.
                maxOpenQty *= GetFromInventoryQtyMultiplier(AppLogic.Me.SelectedProductionOrderLine.ItemNo, UoM);
                // Passing the value through QuantityFormat strings rounds it to the displayed
                // precision; a negative result is then clamped to 0.
                double openQtyDouble = Double.Parse(maxOpenQty.ToString(QuantityFormat));
                Quantity = Decimal.Parse(openQtyDouble.ToString(QuantityFormat)) < 0 ? 0 : Decimal.Parse(openQtyDouble.ToString(QuantityFormat));
                return;
            }
        }

        /// <summary>
        /// Builds a line from the current inputs. Dates typed into the custom fields win over dates
        /// taken from a scanned barcode. The bin is stored only when the warehouse uses bins, with
        /// Int32.MinValue and an empty code otherwise, and the quantity is converted to inventory
        /// UoM. myWarehouse must be set, and so must myBinLocation when bins are active.
        /// </summary>
        private void AddNewBinLocationStockToMyBinStocks()
        {
            DateTime? expireDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));                        
            DateTime? productionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));

			myBinLocationStocks.Add(new BinLocationStockBatch()
			{
				BatchNumber = myBatchNumber,
				BatchExpiryDate = expireDate.HasValue ? expireDate.Value : myExpiryDate,
				BatchManufacturingDate = productionDate.HasValue ? productionDate.Value : myProductionDate,
				BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1"),
				BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2"),
				BatchDetails = (string)Screen.Customization_GetFieldValue("#Details"),
				Location = (string)Screen.Customization_GetFieldValue("#Location"),
				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : Int32.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : String.Empty,
				ItemCode = AppLogic.Me.SelectedProductionOrderLine.ItemNo,
				ItemName = AppLogic.Me.SelectedProductionOrderLine.ItemName,
				ItemType = ItemType.Batch,
                OnHandQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity),
				Rejected = myRejected,
				UoM = UoM,
				WarehouseCode = myWarehouse.WarehouseCode,
			});
        }

        /// <summary>
        /// Asks the server for a new batch number and runs it through OnTextBatch_Validating as if
        /// it had been typed. If the call throws, the handler reports it and the screen is given an
        /// empty batch.
        /// </summary>
        public void OnButtonNewBatch_Click()
        {
            if (!IsServerConnectionAlive())
                return;

            string batch = String.Empty;
            try
            {   
                using (LMSServices gateway = new LMSServices())
                {
                    batch = gateway.Services.GenerateBatchNumber(
                        AppLogic.BLRequestCtx,
                        AppLogic.Me.Employee.EmployeeID, 
                        "TODO", 
                        VVDocumentType.VVDocumentTypeEnum.ProductionOrder, 
                        AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
                        AppLogic.Me.SelectedProductionOrderLine.LineNumber,
                        AppLogic.Me.SelectedProductionOrderLine.ItemNo);
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            Screen.SetBatch(batch);
            OnTextBatch_Validating(batch);            
        }

        /// <summary>
        /// The UoM choice needs the selected line's item, so it is refused without a selected
        /// production order line.
        /// </summary>
        public override void OnTextUoM_Pressed()
        {
            if (AppLogic.Me.SelectedProductionOrderLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAProductionOrderFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.Me.SelectedProductionOrderLine.ItemNo);
        }

        public override void OnCancel_Clicked()
        {
            // The shared UoM selection is cleared so it does not carry over to the next line; Done
            // also closes through this method.
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null; //Deletes current GS1 128 barcode next scanned item will be added as new item
            Screen.CloseScreen();
        }

        /// <summary>
        /// A line matches on warehouse, batch number ignoring case, bin (only when bins are
        /// active), rejected flag, and UoM, where a line with an empty UoM matches any UoM.
        /// </summary>
        protected override BinLocationStockBatch GetBinStockIfAlreadyAdded()
        {
            if (myBinLocationStocks == null)
                return null;

			return myBinLocationStocks.FirstOrDefault(delegate(BinLocationStockBatch stock)
			{
				return stock.WarehouseCode == myWarehouse.WarehouseCode &&
					stock.BatchNumber.ToLower() == myBatchNumber.ToLower() &&
					(myWarehouse.BinActivated ? stock.BinLocationCode == myBinLocation.BinLocationCode : true) &&// If bins are activated filter by bin
					(stock.UoM == UoM || string.IsNullOrEmpty(stock.UoM)) &&
                    stock.Rejected == myRejected;
			});
        }

        public override void OnButtonAdd_Click()
        {
            // Adds the entered quantity to a matching line or creates a new line. A quantity of
            // zero does nothing.
            if (!IsServerConnectionAlive())
                return;

            //check if the bin location is valid
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                    AppLogic.TranslateText("BinLocation"));
                return;
            }
            
            //check if the batch number is valid
            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                    AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity == 0)
                return;

            decimal newQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);
            BinLocationStockBatch newStock = GetBinStockIfAlreadyAdded();

            // A negative entry is accepted only while the matched line stays at zero or above: a
            // line of 5 plus -3 gives 2, but 5 plus -6 is refused. A negative entry with no match
            // creates a new line, and the next OnReload then drops it.
            if (newStock != null && (newStock.OnHandQuantity + newQuantity) < 0)
            {   //just make negative quantity greater than are already selected
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            try
            {
                if (newStock != null)
                {
                    newStock.OnHandQuantity += newQuantity; //may can accept negative numbers
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }                

                //fill DataRepeater
                OnReload();

                //clear Data
                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;
                // The batch and barcode dates are reset after each entry so the next scan starts
                // fresh. Quantity is kept when a prefill setting is active, because OnReload has
                // already prefilled it.
                myBatchNumber = null;
                myExpiryDate = BXMobileLMSData.Util.NULL_Date;
                myProductionDate = BXMobileLMSData.Util.NULL_Date;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();
               
                // Runs after the list is refreshed, so a complete selection may immediately
                // trigger Done and close the screen.
                CheckQuantitiesDone();
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        public override void OnButtonUpdate_Click()
        {
            // Uses the same checks as Add but replaces the matched line's quantity and custom
            // fields instead of adding to them. A zero quantity is allowed here, and OnReload then
            // removes that line, so Update with 0 deletes a line.
            if (!IsServerConnectionAlive())
                return;

            //check if the bin location is valid
            if (myWarehouse.BinActivated && myBinLocation == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                    AppLogic.TranslateText("BinLocation"));
                return;
            }

            //check if the batch number is valid
            if (myBatchNumber == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillField") + " " +
                    AppLogic.TranslateText("Batch"));
                return;
            }

            if (myQuantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            // Converted to inventory UoM before the lookup, because lines store their quantity in
            // inventory UoM.
            decimal newQuantity = SelectedUoMToInventoryUoM(AppLogic.Me.SelectedProductionOrderLine.ItemNo, myQuantity);

            try
            {
                //update or create line
                BinLocationStockBatch newStock = GetBinStockIfAlreadyAdded();

                if (newStock != null)
                {
                    newStock.OnHandQuantity = newQuantity;
                    DateTime? expireDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ExpirationDate"));
                    DateTime? productionDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue("#ManufacturingDate"));
                    newStock.BatchExpiryDate = expireDate.HasValue ? expireDate.Value : myExpiryDate;
                    newStock.BatchManufacturingDate = productionDate.HasValue ? productionDate.Value : myProductionDate;
                    newStock.BatchAttribute1 = (string)Screen.Customization_GetFieldValue("#Attribute1");
                    newStock.BatchAttribute2 = (string)Screen.Customization_GetFieldValue("#Attribute2");
                    newStock.BatchDetails = (string)Screen.Customization_GetFieldValue("#Details");
                    newStock.Location = (string)Screen.Customization_GetFieldValue("#Location");
                }
                else
                {
                    AddNewBinLocationStockToMyBinStocks();
                }

                //fill DataRepeater
                OnReload();

                //clear Data
                if (AppLogic.Configuration.PrefillQtyForReceiptFromProduction == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
                    Quantity = 0;
                myBatchNumber = null;
                myExpiryDate = BXMobileLMSData.Util.NULL_Date;
                myProductionDate = BXMobileLMSData.Util.NULL_Date;
                Screen.ClearBatchNumber();
                Screen.FocusOnBatchNumber();
                Screen.ClearSpecialFields();

                CheckQuantitiesDone();
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        /// <summary>
        /// Finishes automatically once the selection reaches its target. With a target total on
        /// screen, it must equal the override quantity at QuantityFormat precision; otherwise it
        /// must reach at least planned minus the absolute issued quantity. Nothing happens when the
        /// configuration keeps completed screens open.
        /// </summary>
        private void CheckQuantitiesDone()
        {
            if (AppLogic.Configuration.DontCloseScreensWithCompletedQty)
                return;

            if (Screen.HasTotalQuantity)
            {
                decimal totalQuantity = TotalSelectedQuantity;
                if (totalQuantity.ToString(QuantityFormat) == AppLogic.OverrideQuantity.ToString(QuantityFormat))
                {
                    OnButtonDone_Click();
                    return;
                }
            }
            else
            {
                decimal totalQuantity = TotalSelectedQuantity;
                if (Decimal.Parse(totalQuantity.ToString(QuantityFormat)) >= 
                    Decimal.Parse((AppLogic.Me.SelectedProductionOrderLine.PlannedQuantity - 
                    Math.Abs(AppLogic.Me.SelectedProductionOrderLine.IssuedQuantity)).ToString(QuantityFormat)))
                {
                    OnButtonDone_Click();
                    return;
                }
            }
        }

        public override bool OnTextBinLocation_Validating(string code)
        {
            // After the base validates the code, the warehouse is taken from the bin, so scanning
            // a bin in another warehouse switches the warehouse used for new lines and for
            // matching.
            bool valid = base.OnTextBinLocation_Validating(code);
            if (myBinLocation != null)
                myWarehouse = GetWarehouse(myBinLocation.WarehouseCode);
            return valid;
        }

        public override void OnButtonDone_Click()
        {
            if (!IsServerConnectionAlive())
                return;

			try
			{
				Screen.SetCursorToWait();

                if (Screen.HasTotalQuantity)
                {
                    // Compared as formatted strings so differences below the displayed precision
                    // do not block completion.
                    if (TotalSelectedQuantity.ToString(QuantityFormat) != AppLogic.OverrideQuantity.ToString(QuantityFormat))
                    {
                        AppLogic.ShowWarningMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                        return;
                    }
                }

				// Each local line becomes one receipt-from-production transaction against the
				// selected production order line, and all of them are sent in a single call.
				if (myBinLocationStocks.Count > 0)
				{
					//create prepared transaction lines
					List<MobileTransactionParameters> transactions = new List<MobileTransactionParameters>();
					foreach (BinLocationStockBatch stock in myBinLocationStocks)
					{
						transactions.Add(new MobileTransactionParameters()
						{
							IsReceiptByProducts = true,
							BaseDocEntry = AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
							BaseDocLine = AppLogic.Me.SelectedProductionOrderLine.LineNumber,
							BaseDocType = VVDocumentType.VVDocumentTypeEnum.ProductionOrder,
							BatchExpiryDate = stock.BatchExpiryDate,
							BatchManufacturingDate = stock.BatchManufacturingDate,
							BatchAttribute1 = stock.BatchAttribute1,
							BatchAttribute2 = stock.BatchAttribute2,
							BatchDetails = stock.BatchDetails,
							Location = stock.Location,
							BatchNum = stock.BatchNumber,
							BinCode = stock.BinLocationCode,
							BinInternalNumber = stock.BinInternalNumber,
							CloseSourceLine = false,
							DocEntry = Int32.MinValue,
							DocLine = Int32.MinValue,
							DocType = VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = String.Empty,
							IsRejected = stock.Rejected,
							ItemCode = stock.ItemCode,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = stock.OnHandQuantity,
							SerialNumbers = null,
							UoMCode = stock.UoM,
							WarehouseCode = stock.WarehouseCode,
						});
					}

					using (LMSServices gateway = new LMSServices())
					{
						// An empty result means preparation failed; returning here keeps the
						// screen open with its lines.
						string flushInternalNr = gateway.Services.PrepareMobileTransactionLines(AppLogic.BLRequestCtx, transactions);
						if (String.IsNullOrEmpty(flushInternalNr))
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("PreparationOfReceiptFromProductionFailed"));
							return;
						}
					}

				}
				else
				{// Prepared transaction lines all removed
					using (LMSServices gateway = new LMSServices())
					{
                        // With no lines left, the server's prepared lines for this order line are
                        // deleted, so clearing every line locally and pressing Done undoes earlier
                        // preparations.
                        bool linesDeleted = gateway.Services.DeletePreparedTransactions(AppLogic.BLRequestCtx,
							AppLogic.Me.SelectedProductionOrderLine.DocAbsEntry,
							AppLogic.Me.SelectedProductionOrderLine.LineNumber,
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ProductionOrder),
							VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.ReceiptFromProduction));
						if (linesDeleted == false)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedProductionOrderLines"));
							return;
						}
					}
				}
			}
			catch (Exception e)
			{
				AppLogic.HandleException(e);
				// Returning here skips OnCancel_Clicked, so the screen stays open after an error.
				return;
			}
			finally
			{
				TrySetCursorToDefault();
			}

			// Reached only when sending or deleting succeeded; this clears the shared UoM and
			// barcode state and closes the screen.
			OnCancel_Clicked();
		}

        public override bool OnTextBatch_Validating(string batchText)
        {
            // The dates are reset first so plain batch text never inherits the dates of a previous
            // scan.
            myExpiryDate = BXMobileLMSData.Util.NULL_Date;
            myProductionDate = BXMobileLMSData.Util.NULL_Date;
            
            AppLogic.Me.BarCodeDecoded = DecodeBarCode(batchText);
            // A batch barcode must name the selected item and carry a batch number. It then
            // supplies the batch, any date that is neither MinValue nor NULL_Date, and any nonzero
            // quantity.
            if (AppLogic.Me.BarCodeDecoded != null && 
                AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(AppLogic.Me.SelectedProductionOrderLine.ItemNo))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                if (String.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainBatchNumber"));
                    myBatchNumber = null;
                    Screen.ClearBatchNumber();
                    return false;
                }

                if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != BXMobileLMSData.Util.NULL_Date)
                    myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
                else
                    myExpiryDate = BXMobileLMSData.Util.NULL_Date;

                if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != BXMobileLMSData.Util.NULL_Date)
                    myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
                else
                    myProductionDate = BXMobileLMSData.Util.NULL_Date;

                myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
                Screen.SetBatch(myBatchNumber);
                if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

                return true;
            }

            // For any other code, the decoded Value is taken as the batch text; a null decode
            // gives an empty text, which clears myBatchNumber.
            batchText = AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "";
            
            // Changing from one batch to a different one zeroes the quantity: entering B1 and then
            // B2 resets it, while a first entry or re-entering B1 does not.
            bool quantityChanged = !String.IsNullOrEmpty(myBatchNumber) && myBatchNumber != batchText;
            
            if (!String.IsNullOrEmpty(batchText))
                myBatchNumber = batchText;
            else
                myBatchNumber = null;

            if (quantityChanged)
                Quantity = 0;

            return true;
        }

        public void OnCheckBoxRejected_CheckStateChanged(bool rejected)
        {
            myRejected = rejected;
        }

        public override void OnTextQuantity_Validating(string text)
        {
            // Validates against the selected line's item so the UoM rules of that item apply.
            OnTextQuantity_Validating(text, AppLogic.Me.SelectedProductionOrderLine.Item);
        }

        public override void OnFocused_Changed(BinLocationStockBatch batchStock)
        {        
            // When not suppressed, the focused row is copied back into the UoM, bin, batch and
            // custom fields so it can be edited and saved with Update. While suppressed, or with
            // no row, the quantity is zeroed unless the current barcode is a batch barcode whose
            // scanned quantity should stay.
            if (!myPreventFocusChange && batchStock != null)
            {
                Item item = GetItem(batchStock.ItemCode);
                AppLogic.SelectedUoMGroupDetails = GetUoMGroupDetails(item.UoMGroup, batchStock.UoM);
                mySelectedBinLocationStock = batchStock;
                Screen.SetUoMText(String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? item.InventoryUoMName : SelectedUoMGroupDetailsUoMCode);
                Screen.FillAndValidateBinLocation(mySelectedBinLocationStock.BinLocationCode);
                Screen.FillAndValidateBatchNumber(mySelectedBinLocationStock.BatchNumber);
                Screen.FillSpecialFields(mySelectedBinLocationStock);
            }
            else if (AppLogic.Me.BarCodeDecoded == null || AppLogic.Me.BarCodeDecoded.Type != VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                Quantity = 0;
            }

            // Runs last so the configured prefill can overwrite the quantity set or zeroed above.
            AutoFillQuantity();
        }
		
    }
}
