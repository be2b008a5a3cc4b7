/*
 * Runs the batch quantity screen for one goods receipt line. Batch, bin and quantity entries are
 * collected into an in-memory list of batch stocks, and Done sends the list to the server as
 * mobile transaction lines. OnActivate sets up the screen and calls OnReload, which loads the
 * stored stocks once, sets their unit multipliers and refreshes the list and totals. Add and
 * Update check the bin, batch and quantity, convert the quantity to the inventory unit, merge it
 * into the list, reload and reset the batch fields. The myIsFreeGRPO flag changes the caption,
 * quantity prefill and transaction values, and all handlers share the list, the batch and date
 * fields, myBinLocation, myWarehouse and AppLogic's current selections.
 */
using System;
using System.Collections.Generic;
using MelneTor.Screens;
using VelmeDor;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
	public class CreateGoodsReceiptPOQuantitiesBatchEvents : QuantitiesBatchBaseEvents
	{
		/// <summary>
		/// Set once in the constructor. When true, no caption is set and quantities are prefilled,
		/// and Done sends no account, currency or distribution rule, a zero price, the current time
		/// as DocDate, the GoodsReceiptPO document type and the PO head code. When false, these
		/// come from GoodsReceiptLinesEvents, plus the selected document's date and the
		/// GoodsReceipt type.
		/// </summary>
		readonly protected bool myIsFreeGRPO;

		/// <summary>
		/// Casts the base screen to the goods receipt interface. Reading it throws
		/// InvalidCastException if a different screen was assigned.
		/// </summary>
		protected new IGoodsReceiptPOQuantitiesBatchScreen Screen {
			get
			{
				return (IGoodsReceiptPOQuantitiesBatchScreen)base.Screen;
			}
			set
			{
				base.Screen = value;
			}
		}

		/// <summary>
		/// A UoM picked from the UoM group details takes precedence. Without one, the unit of the
		/// selected receipt line is used.
		/// </summary>
		public override string UoM
		{
			get
			{
				return (SelectedUoMGroupDetailsUoMCode == null) ? AppLogic.SelectedGoodsReceiptPOLine.UoMCode : SelectedUoMGroupDetailsUoMCode;
			}
		}

		protected override bool PrefillBinLocation
		{
			get
			{
				return true;
			}
		}

		public CreateGoodsReceiptPOQuantitiesBatchEvents(bool isFreeGRPO)
		{
            this.myIsFreeGRPO = isFreeGRPO;
		}

		/// <summary>
		/// Quantity is reset to 0 on every activation. OnReload's finally block may then overwrite
		/// it through AutoFillQuantity.
		/// </summary>
		public override void OnActivate (){
			base.OnActivate ();
			myPreventFocusChange = true;

			if (!myIsFreeGRPO)
				Screen.SetCaption ("GoodsReceipt");

			Screen.SetItem (AppLogic.SelectedGoodsReceiptPOLine.ItemCode
			                + " * "
			                + AppLogic.SelectedGoodsReceiptPOLine.ItemName);

			myWarehouse = GetWarehouse (AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode);
			Quantity = 0;

			// The bin reset and barcode prefill happen only on the first activation, so returning
			// to the screen keeps the bin the user chose.
			if (myFirstActivation) {
				ResetBinLocationField ();
				FillFieldsByGS1128 (); //if we are coming here for the first time after scanning a barcode, we add the barcode fields
			}

			// Must run while myFirstActivation is still true, because OnReload fetches server
			// stocks only on that first pass.
			OnReload ();
			myPreventFocusChange = false; 
			// Cleared after OnReload so later reloads keep the locally edited list instead of
			// fetching again.
			myFirstActivation = false;
		}	

		/// <summary>
		/// The label and total use the override UoM code when one is set, and otherwise the item's
		/// inventory UoM name.
		/// </summary>
		public override void OnReload (){
			string uoMName = string.IsNullOrEmpty(AppLogic.OverrideUoMCode) ? AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName : AppLogic.OverrideUoMCode;
			try{
				Screen.SetCursorToWait ();

				using (LMSServices srv = new LMSServices()) {
					// Stocks are fetched from the server only on the first activation while the
					// list is empty, so lines collected or emptied in this session survive a
					// reload. A missing transaction line code is sent as "-1".
					if (myBinLocationStocks == null || (myFirstActivation && myBinLocationStocks.Count < 1))
						myBinLocationStocks = srv.Services.GetMobileTransactionsConvertedToBatchStocks(
							AppLogic.BLRequestCtx, 
							string.IsNullOrEmpty (AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode) ? "-1" : AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode); 

					// A null result becomes an empty list so later Add and Count calls work.
					// Otherwise entries with on-hand quantity of zero or less are dropped, which
					// is how an Update to 0 removes a batch on the next reload.
					if (myBinLocationStocks == null) 
						myBinLocationStocks = new List<BinLocationStockBatch> ();
					else
						myBinLocationStocks.RemoveAll (stock => ((BinLocationStock)stock).OnHandQuantity <= 0);

					if (myBinLocationStocks != null)
						foreach (BinLocationStockBatch batch in myBinLocationStocks)
						{
							// For a negative UoMGroup, each batch takes the override UoM, falling
							// back to the inventory UoM name, and a multiplier of 1 /
							// ItemsUnitMsr. For example, 12 items per unit gives about 0.0833. An
							// ItemsUnitMsr of 0 throws here and lands in the catch below.
							if (AppLogic.SelectedGoodsReceiptPOLine.Item.UoMGroup < 0)
							{
								batch.UoM = AppLogic.OverrideUoMCode;
								if(string.IsNullOrEmpty(batch.UoM))
									batch.UoM = AppLogic.SelectedGoodsReceiptPOLine.Item.InventoryUoMName;
								batch.QuantityMultiplier = 1.0M / AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
							}
							else
							{
                                // For items with a UoM group, the multiplier is looked up for the
                                // batch's own unit, so batches in different units convert
                                // separately.
                                batch.QuantityMultiplier = GetFromInventoryQtyMultiplier(batch.ItemCode, batch.UoM);
							}
						}
					// Ensures a UoM selection exists, so the total and later conversions below
					// take the group-based path.
					if (AppLogic.SelectedUoMGroupDetails == null)
						FillSelectedUoMGroupDetailsWithInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
				}
			
				Screen.FillDataRepeater (myBinLocationStocks);
                // The multiplier passed to the total display uses the same rule as the batches:
                // group-based when details exist, else 1 / ItemsUnitMsr.
                decimal checkQtyMultiplier = AppLogic.SelectedUoMGroupDetails != null ? GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, uoMName) : Decimal.One / AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
				Screen.FillTotalQuantity(AppLogic.OverrideQuantity, TotalSelectedQuantity, checkQtyMultiplier, uoMName);
			}catch (Exception e){
				AppLogic.HandleException (e);
			} finally {
                // Runs even when loading failed, so the UoM label, quantity prefill and cursor
                // reset always happen after a reload.
                Screen.SetUoMText(string.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode) ? uoMName : SelectedUoMGroupDetailsUoMCode);
				AutoFillQuantity ();
				TrySetCursorToDefault ();
			}
		}		

		/// <summary>
		/// Prefills the quantity only when myIsFreeGRPO is true, and focuses the first stock if
		/// none is selected. With the One setting the quantity is 1. With RemainingQuantity it is
		/// the target (the override quantity if a total is shown, else the line quantity) minus
		/// what is already selected, converted to the current UoM and floored at 0. For example, 10
		/// - 4 gives 6, while 10 - 12 gives 0.
		/// </summary>
		void AutoFillQuantity()
		{
			if (!myIsFreeGRPO)
				return;

			if (mySelectedBinLocationStock == null && myBinLocationStocks != null && myBinLocationStocks.Count > 0){
				mySelectedBinLocationStock = myBinLocationStocks [0];
			}

			if (AppLogic.SelectedGoodsReceiptPOLine == null || AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
				return;

			if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.One){
				Quantity = 1;
			}
			else if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.RemainingQuantity){
                decimal requiredQtyDifference = (Screen.HasTotalQuantity ? AppLogic.OverrideQuantity : AppLogic.SelectedGoodsReceiptPOLine.Quantity) - TotalSelectedQuantity;
                requiredQtyDifference *= GetFromInventoryQtyMultiplier(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, this.UoM);
				// Formats with QuantityFormat and parses back, so the prefilled value is rounded
				// to the precision the screen displays.
				double dbl = Double.Parse (requiredQtyDifference.ToString (QuantityFormat));
				Quantity = Decimal.Parse(dbl.ToString(QuantityFormat)) < 0 ? 0 : Decimal.Parse(dbl.ToString(QuantityFormat));
			}
		}

		/// <summary>
		/// Appends a new batch stock built from the current fields. A parsed custom date field
		/// takes precedence over the barcode-derived date. Without bin activation, the bin number
		/// is Int32.MinValue and the bin code is empty. Callers must have validated myBinLocation
		/// when bins are active, or this throws on a null bin.
		/// </summary>
		void AddNewBinLocationStockToMyBinStocks()
		{
			DateTime? expirationDate = AppLogic.ParseDate((string)Screen.Customization_GetFieldValue ("#ExpirationDate"));
			DateTime? manufacturingDate = AppLogic.ParseDate ((string)Screen.Customization_GetFieldValue ("#ManufacturingDate"));

			myBinLocationStocks.Add (new BinLocationStockBatch { 
				BatchNumber = myBatchNumber,
				BatchExpiryDate = expirationDate.HasValue ? expirationDate.GetValueOrDefault() : myExpiryDate,
				BatchManufacturingDate = manufacturingDate.HasValue ? manufacturingDate.GetValueOrDefault() : myProductionDate,
				BatchAttribute1 = (string)Screen.Customization_GetFieldValue ("#Attribute1"), 
				BatchAttribute2 = (string)Screen.Customization_GetFieldValue ("#Attribute2"),
				BatchDetails = (string)Screen.Customization_GetFieldValue ("#Details"),
				Location = (string)Screen.Customization_GetFieldValue ("#Location"),	

				BinInternalNumber = myWarehouse.BinActivated ? myBinLocation.InternalNumber : Int32.MinValue,
				BinLocationCode = myWarehouse.BinActivated ? myBinLocation.BinLocationCode : string.Empty,
				ItemCode = AppLogic.SelectedGoodsReceiptPOLine.ItemCode,
				ItemName = AppLogic.SelectedGoodsReceiptPOLine.ItemName,
				ItemType = ItemType.Batch, 
				OnHandQuantity = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr,
				UoMEntry = AppLogic.SelectedUoMGroupDetails != null ? AppLogic.SelectedUoMGroupDetails.UoMAbsEntry : AppLogic.SelectedGoodsReceiptPOLine.UoMEntry,
				UoM = this.UoM,
				WarehouseCode = myWarehouse.WarehouseCode
			});
		}

		/// <summary>
		/// Opening the UoM choice needs a selected line, because its item code drives the list.
		/// </summary>
		public override void OnTextUoM_Pressed(){
            if (AppLogic.SelectedGoodsReceiptPOLine == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
		}

		/// <summary>
		/// Adds the entered quantity to the batch already in the list, or appends a new one. A zero
		/// quantity is ignored silently. A negative quantity may reduce an existing batch.
		/// </summary>
		public override void OnButtonAdd_Click() {
			if (!IsServerConnectionAlive()) {
				return;
			}

			if (myWarehouse.BinActivated && myBinLocation == null) {
				AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PleaseFillField")
					+ " "
					+ AppLogic.TranslateText ("BinLocation"));
				return;
			}

			if (myBatchNumber == null) {
				AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PleaseFillField")
					+ " "
					+ AppLogic.TranslateText ("Batch"));
				return;
			}

			if (myQuantity == 0){
				return;
			}

            // Converted to the inventory unit so it can be summed with OnHandQuantity, which is
            // stored in that unit.
            decimal quantityToPass = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;
			BinLocationStockBatch existingStock = GetBinStockIfAlreadyAdded ();

			// Rejects a result below zero. For example, 10 on hand plus -4 gives 6 and is
			// accepted, while 10 plus -12 is refused. A negative entry with no existing batch is
			// appended and then dropped by OnReload's filter.
			if (existingStock != null && existingStock.OnHandQuantity + quantityToPass < 0){
				AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PleaseSelectTheCorrectQuantity"));
				return;
			}

			try {
				if (existingStock != null){
					existingStock.OnHandQuantity += quantityToPass;
				} else {
					AddNewBinLocationStockToMyBinStocks ();
				}
				// Reloads before the fields are reset so the list and total show the new quantity.
				OnReload ();

				// The quantity is cleared only when prefill is off, since OnReload's
				// AutoFillQuantity has just set the prefilled value.
				if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
					Quantity = 0;

				myBatchNumber = null;
				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;
				Screen.SetOKButtonText (L.Update);
				Screen.ClearBatchNumber ();
				Screen.FocusOnFirstEmptyControl ();
				Screen.ClearSpecialFields ();

				// The totals are compared as formatted strings, so values equal after rounding to
				// QuantityFormat count as complete. The screen then auto-runs Done unless
				// configuration forbids closing.
				if (Screen.HasTotalQuantity) {
					if (TotalSelectedQuantity.ToString (QuantityFormat) == AppLogic.OverrideQuantity.ToString (QuantityFormat)
					    && !AppLogic.Configuration.DontCloseScreensWithCompletedQty) {
						OnButtonDone_Click();
					}
				}
			} catch (Exception e) {
				AppLogic.HandleException (e);
			}
		}

		/// <summary>
		/// Unlike Add, this replaces the batch's on-hand quantity and overwrites its dates,
		/// attributes, details and location. Zero is allowed and removes the batch on reload, while
		/// negative values are refused.
		/// </summary>
		public override void OnButtonUpdate_Click() {
			if (!IsServerConnectionAlive()) {
				return;
			}

			if (myWarehouse.BinActivated && myBinLocation == null) {
				AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PleaseFillField")
					+ " "
					+ AppLogic.TranslateText ("BinLocation"));
				return;
			}

			if (myBatchNumber == null) {
				AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PleaseFillField")
					+ " "
					+ AppLogic.TranslateText ("Batch"));
				return;
			}

			if (myQuantity < 0){
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				return;
			}

            decimal quantityToPass = AppLogic.SelectedUoMGroupDetails != null ? SelectedUoMToInventoryUoM(AppLogic.SelectedGoodsReceiptPOLine.ItemCode, myQuantity) : myQuantity * AppLogic.SelectedGoodsReceiptPOLine.ItemsUnitMsr;

			try {
				// A null result means no matching batch is in the list, so the entry is appended
				// as new, as in Add.
				BinLocationStockBatch existingStock = GetBinStockIfAlreadyAdded ();

				if (existingStock != null){
					existingStock.OnHandQuantity = quantityToPass;
					DateTime? expirationDate = AppLogic.ParseDate ((string)Screen.Customization_GetFieldValue ("#ExpirationDate"));
					DateTime? manufacturingDate = AppLogic.ParseDate ((string)Screen.Customization_GetFieldValue ("#ManufacturingDate"));

					existingStock.BatchExpiryDate = expirationDate.HasValue ? expirationDate.GetValueOrDefault() : myExpiryDate;
					existingStock.BatchManufacturingDate = manufacturingDate.HasValue ? manufacturingDate.GetValueOrDefault() : myProductionDate;
					existingStock.BatchAttribute1 = (string)Screen.Customization_GetFieldValue ("#Attribute1");
					existingStock.BatchAttribute2 = (string)Screen.Customization_GetFieldValue ("#Attribute2");
					existingStock.BatchDetails = (string)Screen.Customization_GetFieldValue ("#Details");
					existingStock.Location = (string)Screen.Customization_GetFieldValue ("#Location");
				} else {
					AddNewBinLocationStockToMyBinStocks ();
				}
				OnReload ();

				if (AppLogic.Configuration.PrefillQtyForGoodsReceiptPO == VVQuantityPreFillType.VVQuantityPreFillTypeEnum.None)
					Quantity = 0;

				myBatchNumber = null;
				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;
				Screen.SetOKButtonText (L.Update);
				Screen.ClearBatchNumber ();
				Screen.FocusOnFirstEmptyControl ();
				Screen.ClearSpecialFields ();

				if (Screen.HasTotalQuantity) {
					if (TotalSelectedQuantity.ToString (QuantityFormat) == AppLogic.OverrideQuantity.ToString (QuantityFormat)
					    && !AppLogic.Configuration.DontCloseScreensWithCompletedQty) {
						OnButtonDone_Click();
					}
				}
			} catch (Exception e) {
				AppLogic.HandleException (e);
			}
		}

		/// <summary>
		/// If a total is shown, it must match the selected quantity in QuantityFormat first. A
		/// non-empty list is sent as prepared lines. An empty list deletes the line's prepared
		/// transactions. Only the success path reaches OnCancel_Clicked, since failures return
		/// early and the finally block still restores the cursor.
		/// </summary>
		public override void OnButtonDone_Click(){
			if (!IsServerConnectionAlive()) {
				return;
			}

			try {
				Screen.SetCursorToWait ();

				if (Screen.HasTotalQuantity) {
					if (TotalSelectedQuantity.ToString (QuantityFormat) != AppLogic.OverrideQuantity.ToString (QuantityFormat)) {
						AppLogic.ShowWarningMessage (AppLogic.TranslateText ("PleaseSelectTheCorrectQuantity"));
						return;
					}
				}

				if (myBinLocationStocks.Count > 0) {
					List<MobileTransactionParameters> mobileTransactionParameters = new List<MobileTransactionParameters> ();
					foreach (BinLocationStockBatch binLocationStock in myBinLocationStocks) {
						// One parameter set per batch. ItemsPerUnit is the inverse of the
						// multiplier, with 0 treated as 1, so a multiplier of about 0.0833 sends
						// 12. The head code reuses the current head code for this mode, or an
						// empty string. DocEntry and DocLine are sent as Int32.MinValue.
						mobileTransactionParameters.Add (new MobileTransactionParameters {
							AccountCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.AccountNumber,
							BaseDocEntry = AppLogic.SelectedGoodsReceiptPO.DocEntry,
							BaseDocLine = AppLogic.SelectedGoodsReceiptPOLine.LineNumber,
							BaseDocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO,
							BatchExpiryDate = binLocationStock.BatchExpiryDate,
							BatchManufacturingDate = binLocationStock.BatchManufacturingDate,
							BatchAttribute1 = binLocationStock.BatchAttribute1,
							BatchAttribute2 = binLocationStock.BatchAttribute2,
							BatchDetails = binLocationStock.BatchDetails,
							Location = binLocationStock.Location,
							BatchNum = binLocationStock.BatchNumber,
							BinCode = binLocationStock.BinLocationCode,
							BinInternalNumber = binLocationStock.BinInternalNumber,
							CardCode = AppLogic.SelectedGoodsReceiptPO.CardCode,
							CloseSourceLine = false,
							Currency = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.Currency,
							DistributionRuleCode = myIsFreeGRPO ? null : GoodsReceiptLinesEvents.DistributionRule,
							DocDate = myIsFreeGRPO ? DateTime.Now : AppLogic.SelectedGoodsReceiptPO.DocDate,
							DocEntry = Int32.MinValue,
							DocLine = Int32.MinValue,
							DocType = myIsFreeGRPO ? VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO
							: VVDocumentType.VVDocumentTypeEnum.GoodsReceipt,
							EmployeeID = AppLogic.Me.Employee.EmployeeID,
							HeadCode = myIsFreeGRPO ? AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode :
							AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode == null ? string.Empty : AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode,
							ItemCode = binLocationStock.ItemCode,
							ItemsPerUnit = binLocationStock.QuantityMultiplier == 0.0M ? 1.0M : 1.0M / binLocationStock.QuantityMultiplier,
							OriginatorSystem = AppLogic.AdminInfo.ApplicationName,
							PostingDate = DateTime.Now,
							Quantity = binLocationStock.OnHandQuantity,
							Remarks = AppLogic.SelectedGoodsReceiptPO.Remarks,
							SerialNumbers = null,
							UnitPrice = myIsFreeGRPO ? 0.0M : GoodsReceiptLinesEvents.Price,
							UoMAbsEntry = binLocationStock.UoMEntry,
							UoMCode = binLocationStock.UoM,
							WarehouseCode = binLocationStock.WarehouseCode,
							AttachmentFileContents = ImageCache.Get(binLocationStock.BatchNumber, null, binLocationStock.TransactionEntryCode, binLocationStock.WarehouseCode, binLocationStock.BinLocationCode, binLocationStock.UoM, true)
						});
					}

					using (LMSServices service = new LMSServices()) {
						// A non-empty result is the head code, which is stored for this mode so
						// later Done calls reuse it, and an empty result means failure. The cached
						// images are removed for every line before the result is checked, so they
						// are cleared on failure too.
						string preparationResult = service.Services.PrepareMobileTransactionLines (AppLogic.BLRequestCtx, mobileTransactionParameters);
						foreach (MobileTransactionParameters trParams in mobileTransactionParameters)
							ImageCache.Remove(trParams.BatchNum, trParams.WarehouseCode, trParams.BinCode, trParams.UoMCode);

						if (string.IsNullOrEmpty (preparationResult)) {
							AppLogic.ShowErrorMessage (AppLogic.TranslateText ("PreparationOfGoodsReceiptLinesFailed"));
							return;
						} else {
							if(myIsFreeGRPO)
								AppLogic.CurrentCreateGoodsReceiptPOTransactionHeadCode = preparationResult;
							else
								AppLogic.CurrentCreateGoodsReceiptTransactionHeadCode = preparationResult;
						}
					}
				} else {
					/// This means we have pressed DONE without adding any items.
					/// In this case mobile transactions in db need to be deleted.
					using (LMSServices srv = new LMSServices ())
					{
						// Uses the line's transaction line code as it stands. A false result stops
						// before closing, leaving the screen open.
						bool deleteResult = srv.Services.DeleteMobileTransactionsForLineCode(AppLogic.BLRequestCtx, AppLogic.SelectedGoodsReceiptPOLine.TransactionLineCode);
						if (!deleteResult)
						{
							AppLogic.ShowErrorMessage(AppLogic.TranslateText("CouldNotDeletePreparedGoodsReceiptLines"));
							return;
						}
					}
				}
			} catch (Exception e) {
				AppLogic.HandleException (e);
				return;
			} finally {
				TrySetCursorToDefault ();
			}

			OnCancel_Clicked ();
		}

		/// <summary>
		/// Asks the server for a batch number and validates it as if typed. If the request throws,
		/// the empty string is set instead, so validation leaves myBatchNumber null.
		/// </summary>
		public void OnButtonNewBatch_Click(){
			if (!IsServerConnectionAlive()) {
				return;
			}

			string generatedBatchNumber = String.Empty;
			try {
				using (LMSServices service = new LMSServices ()) {
					generatedBatchNumber = service.Services.GenerateBatchNumber (AppLogic.BLRequestCtx, AppLogic.Me.Employee.EmployeeID, "TODO",
				                                                             VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO, AppLogic.SelectedGoodsReceiptPO.DocEntry,
				                                                             AppLogic.SelectedGoodsReceiptPOLine.LineNumber, AppLogic.SelectedGoodsReceiptPOLine.ItemCode);
				}
			} catch (Exception e) {
				AppLogic.HandleException (e);
			}
			Screen.SetBatch (generatedBatchNumber);

			OnTextBatch_Validating (generatedBatchNumber);			
		}

		/// <summary>
		/// If the decoded barcode's batch differs from the text, the dates are reset and the text
		/// is decoded again, or the barcode is cleared when the text is empty. A batch barcode then
		/// supplies the batch number, valid dates and a nonzero quantity. Plain text sets the
		/// batch, and switching from one non-empty batch to another resets the quantity to 0.
		/// </summary>
		public override bool OnTextBatch_Validating (string batchText)
		{
			if (AppLogic.Me.BarCodeDecoded != null
			    && AppLogic.Me.BarCodeDecoded.BatchNumber != batchText) {
				myExpiryDate = Util.NULL_Date;
				myProductionDate = Util.NULL_Date;

				if (!string.IsNullOrEmpty(batchText))
					AppLogic.Me.BarCodeDecoded = DecodeBarCode (batchText);
				else
					AppLogic.Me.BarCodeDecoded = null;
			}

			if (AppLogic.Me.BarCodeDecoded != null 
			    && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode) {
				
				if (string.IsNullOrEmpty(AppLogic.Me.BarCodeDecoded.BatchNumber)) {
					AppLogic.ShowErrorMessage (AppLogic.TranslateText ("BarCodeNotContainBatchNumber"));
					myBatchNumber = null;
					Screen.ClearBatchNumber ();
					return false;
				}

				// DateTime.MinValue and Util.NULL_Date both count as having no date in the
				// barcode.
				if (AppLogic.Me.BarCodeDecoded.ExpiryDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ExpiryDate != Util.NULL_Date)
					myExpiryDate = AppLogic.Me.BarCodeDecoded.ExpiryDate;
				else
					myExpiryDate = Util.NULL_Date;

				if (AppLogic.Me.BarCodeDecoded.ProductionDate != DateTime.MinValue && AppLogic.Me.BarCodeDecoded.ProductionDate != Util.NULL_Date)
					myProductionDate = AppLogic.Me.BarCodeDecoded.ProductionDate;
				else
					myProductionDate = Util.NULL_Date;

				myBatchNumber = AppLogic.Me.BarCodeDecoded.BatchNumber;
				Screen.SetBatch (myBatchNumber);

				if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
					Quantity = AppLogic.Me.BarCodeDecoded.Quantity;

				return true;				
			}

			// A decoded barcode's batch number takes precedence over the typed text.
			batchText = AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.BatchNumber != null ? AppLogic.Me.BarCodeDecoded.BatchNumber : batchText;

			bool toClear = !string.IsNullOrEmpty (myBatchNumber) && myBatchNumber != batchText;

			if (!string.IsNullOrEmpty(batchText))
				myBatchNumber = batchText;
			else
				myBatchNumber = null;

			if (toClear)
				Quantity = 0;

			return true;
		}

		/// <summary>
		/// Re-enables item clearing on the lines screen for the current mode before the base
		/// handler runs.
		/// </summary>
		public override void OnCancel_Clicked(){
			if (myIsFreeGRPO)
				CreateGoodsReceiptPOLinesEvents.EnableItemClear = true;
			else
				GoodsReceiptLinesEvents.EnableItemClear = true;

			base.OnCancel_Clicked ();
		}

		/// <summary>
		/// myBinLocation is cleared first, so any failed check leaves it null and blocks Add and
		/// Update. An empty code resets the field and is accepted.
		/// </summary>
		public override bool OnTextBinLocation_Validating(string code){
			try {
				myBinLocation = null;

				if (string.IsNullOrEmpty(code)){
					ResetBinLocationField ();
					return true;
				}

				BinLocation bl = GetBinLocation(code);
				if (bl == null) {
					AppLogic.ShowErrorMessage (AppLogic.TranslateText ("BinLocationIDNotFound", code));
					Screen.FocusOnBinLocation ();
					return false;
				}

				// Shown as "code * description" before the warehouse check, so a bin from another
				// warehouse stays displayed but is not stored.
				Screen.SetBinLocation(bl.BinLocationCode + (!string.IsNullOrEmpty(bl.Description) ? " * " + bl.Description : string.Empty));

				if (bl.WarehouseCode != AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode) {
					AppLogic.ShowErrorMessage (AppLogic.TranslateText ("BinLocationShouldBeInWarehouse", AppLogic.SelectedGoodsReceiptPOLine.WarehouseCode));
					Screen.FocusOnBinLocation ();
					return false;
				}

				myBinLocation = bl;

			} catch (Exception e) {
				// After an exception the method still returns true, with myBinLocation left null.
				AppLogic.HandleException (e);
			}
			return true;
		}

		#region IEventsPQI implementation

		/// <summary>
		/// Validates the typed quantity against the selected line's item.
		/// </summary>
		public override void OnTextQuantity_Validating (string text)
		{
            OnTextQuantity_Validating(text, AppLogic.SelectedGoodsReceiptPOLine.Item);
		}

		#endregion

		/// <summary>
		/// Refreshes the prefilled quantity after the base handler changes the focused batch.
		/// </summary>
		public override void OnFocused_Changed(BinLocationStockBatch batchStock)
		{
			base.OnFocused_Changed(batchStock);
			AutoFillQuantity();
		}
	}
}
