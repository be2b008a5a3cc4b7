/*
 * Drives the packing screen for one package of the selected delivery. It builds the delivery rows
 * that still have quantity to pack, then lets the user scan an item and enter or scan a quantity.
 * Those amounts are kept in myItemsToPost, keyed by item code and then UoM entry, until they are
 * posted. OnActivate fills the screen. OnTextItem_Validating sets myItem and the shared UoM
 * selection, and OnTextQuantity_Validating sets Quantity. Add and Update write into myItemsToPost
 * and call OnReload, which shows pending amounts through PreparedForPacking. Pack Selected and
 * Done post to the service, and Cancel resets shared AppLogic scan state and closes the screen.
 */
namespace MelneTor.Events
{
    using BXMobileClientFrameworkWM6;
    using BXMobileClientFrameworkWM6.Utilities;
    using BLServicesBaseInterfaces;
    using BXMobileLMSData;
    using BXMobileLMSData.Enums;
    using BXMobileLMSServices;
    using MelneTor.Screens;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Implements packing items events.
    /// </summary>
    public class PackingQuantitiesEvents : EventsBase
    {
        /// <summary>
        /// Takes the package being filled and a prebuilt row list; that list is shown as-is on the
        /// first activation, because OnReload only fetches rows itself once myFirstActivation is
        /// false.
        /// </summary>
        public PackingQuantitiesEvents(int packageNum, List<ItemInPackage> items)
        {
            this.myPackageNum = packageNum;
            this.myListContent = items;

            // Starts with no pending quantities; entries are added by Add and Update and sent by
            // Pack Selected and Done.
            this.myItemsToPost = new Dictionary<string, Dictionary<int, decimal>>();
        }

        /// <summary>
        /// Item accepted by the last item-field validation; it is set back to null at the start of
        /// every validation, so it stays null when validation fails.
        /// </summary>
        private Item myItem;
        /// <summary>
        /// Backing field only; assign through Quantity so the screen's quantity text is updated
        /// too.
        /// </summary>
        private decimal myQuantity;
        /// <summary>
        /// Rows last reported by OnFocused_Changed; Pack Selected posts each of them with its full
        /// open rest.
        /// </summary>
        private List<ItemInPackage> mySelectedLines;
        /// <summary>
        /// Rows currently shown; may be null when GetItemsToDisplay finds no delivery lines.
        /// </summary>
        private List<ItemInPackage> myListContent;
        /// <summary>
        /// Pending quantities as item code, then UoM entry, then amount; keys survive after posting
        /// with their amount set to 0.
        /// </summary>
        private Dictionary<string, Dictionary<int, decimal>> myItemsToPost;

        private int myPackageNum;

        /// <summary>
        /// True until OnActivate finishes, so the first OnReload keeps the list passed to the
        /// constructor.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Defines a field that is also defined in the base class EventsBase. It is needed for assigning of the new field interface declared in ILMSScreen. Otherwise we could use it to let the field be what it is and cast it everywhere where we need the new screen interface.
        /// </summary>
        protected new IPackingQuantitiesScreen Screen
        {
            get
            {
                // The base screen must implement IPackingQuantitiesScreen, otherwise this cast
                // throws InvalidCastException.
                return (IPackingQuantitiesScreen)base.Screen;
            }
            set
            {
                base.Screen = value;
            }
        }

        /// <summary>
        /// Quantity for packing.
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
                // Every assignment, including resets to 0, also refreshes the quantity text on the
                // screen.
                this.Screen.SetQuantityText(GetStringFromQuantity(myQuantity));
            }
        }

        /// <summary>
        /// Method calls when the screen is activated.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();

            // Invariant culture keeps the package number free of culture-specific formatting.
            this.Screen.SetPackageText(myPackageNum.ToString(System.Globalization.CultureInfo.InvariantCulture));
            this.Quantity = 0;

            // Runs while myFirstActivation is still true, so the constructor's rows are displayed
            // without a service call.
            this.OnReload();

            // Hands the item field's clear, focus and set-text actions, plus TextItemValidation,
            // over as callbacks.
            this.ItemFieldOnActivate(
                Screen.ClearItem,
                Screen.FocusOnItem,
                Screen.SetItemText,
                this.TextItemValidation);

            // From now on each OnReload re-reads the rows from the service.
            this.myFirstActivation = false;
        }

        /// <summary>
        /// Method for refresh the screen content.
        /// </summary>
        public void OnReload()
        {
            try
            {
                ((ILMSScreen)this.Screen).SetCursorToWait();

                // fill the content for the first time
                if (this.myFirstActivation == false)
                {
                    // Rows are rebuilt from the service with zero-rest rows dropped, so a row
                    // packed to the full total disappears; the result can be null.
                    this.myListContent = GetItemsToDisplay(AppLogic.Me.SelectedDelivery.DocEntry, false, null, null);
                }

                // modify list content with saved data
                if (myListContent != null)
                {
                    foreach (ItemInPackage iip in myListContent)
                    {
                        // Because rows are rebuilt on each reload after activation, the pending
                        // amount goes onto fresh rows and does not pile up across reloads; e.g. 3
                        // pending for item A in UoM 5 adds 3 to that row.
                        if (this.myItemsToPost.ContainsKey(iip.ItemCode) &&
                            this.myItemsToPost[iip.ItemCode].ContainsKey(iip.UoMEntry))
                        {
                            iip.PreparedForPacking = iip.PreparedForPacking + myItemsToPost[iip.ItemCode][iip.UoMEntry];
                        }
                    }
                }

                // fill the grid
                this.Screen.FillDataRepeater(this.myListContent);

                // deselect all rows in grid
                this.Screen.DeselectAllListElements();
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
            finally
            {
                // UoM text is the selected UoM code when one exists; otherwise, if the current
                // item has exactly one row and a negative UoMGroup, that row's Unit; otherwise
                // empty.
                this.Screen.SetUoMText(!string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? this.SelectedUoMGroupDetailsUoMCode :
                    (myItem != null && this.myListContent.Count(itm => itm.ItemCode == this.myItem.ItemCode) == 1 && myItem.UoMGroup < 0 ?
                        this.myListContent.Single(itm => itm.ItemCode == this.myItem.ItemCode).Unit : ""));

                this.TrySetCursorToDefault();
            }
        }

        /// <summary>
        /// Constructs a list to display from delivery lines and packages.
        /// </summary>
        /// <param name="deliveryDocEntry">DocEntry key of the delivery.</param>
        /// <param name="displayZeroQtyLines">If display zero quantity lines.</param>
        /// <param name="dlvLines">Given delivery lines.</param>
        /// <param name="dlvPackages">Given delivery packages.</param>
        /// <returns>The list of items to display.</returns>
        public static List<ItemInPackage> GetItemsToDisplay(int deliveryDocEntry, bool displayZeroQtyLines, List<DeliveryLine> dlvLines, List<DeliveryPackage> dlvPackages)
        {
            // Merges the delivery's lines into one row per item code and unit, with the quantity
            // already packed in any package of the delivery, and optionally drops rows with
            // nothing left to pack.
            using (LMSServices service = new LMSServices())
            {
                // Given lines are filtered to this delivery; when none are given they are loaded
                // from the service for this single DocEntry.
                List<DeliveryLine> lines = dlvLines != null ? dlvLines.Where(line => line.DocEntry == deliveryDocEntry).ToList() : service.Services.GetDeliveryLines(AppLogic.BLRequestCtx, new List<int>() { deliveryDocEntry  });

                // Callers get null, not an empty list, when the delivery has no lines.
                if (lines == null || lines.Count == 0)
                {
                    return null;
                }

                // get package numbers for this delivery
                List<DeliveryPackage> packages = dlvPackages != null ? dlvPackages.Where(pkg => pkg.DocEntry == deliveryDocEntry).ToList() : service.Services.GetDeliveryPackages(AppLogic.BLRequestCtx, new List<int>() { deliveryDocEntry  });

                List<int> deliveryPackageNums = new List<int>();
                List<DeliveryPackage> currentDeliveryPackages = null;
                if (packages != null)
                {
                    foreach (DeliveryPackage pkg in packages)
                    {
                        deliveryPackageNums.Add(pkg.PackageNum);
                    }
                    currentDeliveryPackages = packages.Where((pkg) => deliveryPackageNums.Contains(pkg.PackageNum)).ToList();
                }

                // create a list of itemsInDeliveryPackages
                List<ItemInPackage> itemsInDeliveryPackages = new List<ItemInPackage>();
                if (currentDeliveryPackages != null)
                {
                    // Items from every package of the delivery are flattened together, so packed
                    // quantities count all packages and not only the one being filled.
                    foreach (DeliveryPackage pkg in currentDeliveryPackages)
                    {
                        itemsInDeliveryPackages.AddRange(pkg.ItemsInPackage);
                    }
                }

                // create a list of items which will be displayed
                List<ItemInPackage> itemsInPackage = new List<ItemInPackage>();

                foreach (DeliveryLine line in lines)
                {
                    // Lines with the same item code and Unit merge into one row whose
                    // QuantityTotal is their sum; e.g. lines of 4 and 6 boxes give one row of 10.
                    if (itemsInPackage.Any(iip => iip.ItemCode == line.ItemCode && iip.Unit == line.Unit))
                    {
                        ItemInPackage existingItemInPackage = itemsInPackage.Single(iip => iip.ItemCode == line.ItemCode && iip.Unit == line.Unit);
                        existingItemInPackage.QuantityTotal = existingItemInPackage.QuantityTotal + line.Quantity;
                        continue;
                    }
                    ItemInPackage newItemInPackage = new ItemInPackage();
                    newItemInPackage.DocEntry = deliveryDocEntry;
                    newItemInPackage.Item = line.Item;
                    newItemInPackage.ItemCode = line.ItemCode;
                    newItemInPackage.ItemsPerUnit = line.ItemsUnitMsr;
                    // Packed quantity is matched by item code and UoMEntry of the first line that
                    // created the row.
                    newItemInPackage.QuantityInPackage = GetPackedQuantityForItem(itemsInDeliveryPackages, line.ItemCode, line.UoMEntry);
                    newItemInPackage.QuantityTotal = line.Quantity;
                    newItemInPackage.Unit = line.Unit;
                    newItemInPackage.UoMEntry = line.UoMEntry;
                    itemsInPackage.Add(newItemInPackage);
                }

                // filter items in package to show only ones which aren't already packed
                if (!displayZeroQtyLines)
                {
                    // Keeps rows with a positive open rest; e.g. total 10 and packed 4 stays with
                    // 6 open, while total 10 and packed 10 is dropped.
                    itemsInPackage = itemsInPackage.Where(itp => itp.QuantityTotal - itp.QuantityInPackage > 0).ToList();
                }

                return itemsInPackage;
            }
        }

        private static decimal GetPackedQuantityForItem(List<ItemInPackage> itemsInPackages, string itemCode, int uomEntry)
        {
            // A null or empty package list gives 0; otherwise the packed quantities of matching
            // entries are summed.
            return (itemsInPackages == null || itemsInPackages.Count == 0) ? 0.0M : itemsInPackages.Where(iip => iip.ItemCode == itemCode && iip.UoMEntry == uomEntry).Sum(iip => iip.QuantityInPackage);
        }

        /// <summary>
        /// Method for clicking the Add button.
        /// </summary>
        public void OnButtonAdd_Click()
        {
            // Nothing is stored while the server connection is not alive.
            if(!IsServerConnectionAlive())
            {
                return;
            }

            // A zero quantity is ignored without a message.
            if (this.Quantity == 0)
            {
                return;
            }

            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                return;
            }

            // -1 stands for no selected UoM and must then match a row's UoMEntry, or the not-found
            // message follows.
            int selectedUoMAbsEntry = AppLogic.SelectedUoMGroupDetails == null ? -1 : AppLogic.SelectedUoMGroupDetails.UoMAbsEntry;
            // Unit text is used only inside the not-found message.
            string unit = !string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? this.SelectedUoMGroupDetailsUoMCode : (myItem != null ? myItem.InventoryUoMName : this.SelectedUoMGroupDetailsUoMCode);

            // A row must exist for both the scanned item and the selected UoM entry.
            if (myListContent.All(iip => iip.ItemCode != myItem.ItemCode || iip.UoMEntry != selectedUoMAbsEntry))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemWithUoMNotFoundInList", myItem.ItemCode, unit));
                return;
            }
            ItemInPackage itemInPackage = myListContent.First(iip => iip.ItemCode == myItem.ItemCode && iip.UoMEntry == selectedUoMAbsEntry);

            // Open rest comes from the row's own totals; pending amounts are not taken off here
            // but checked in the sums below.
            decimal totalQuantityForThisItem = itemInPackage.QuantityTotal - itemInPackage.QuantityInPackage;
            if (myItemsToPost.ContainsKey(myItem.ItemCode))
            {
                if (myItemsToPost[myItem.ItemCode].ContainsKey(selectedUoMAbsEntry))
                {
                    // The running sum for this item and UoM may not exceed the row's unpacked rest;
                    // e.g. 3 kept plus 8 more against 10 left to pack is refused.
                    if (myItemsToPost[myItem.ItemCode][selectedUoMAbsEntry] + Quantity > totalQuantityForThisItem)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", totalQuantityForThisItem));
                        return;
                    }
                    myItemsToPost[myItem.ItemCode][selectedUoMAbsEntry] += Quantity;
                }
                else
                {
                    // First amount for this UoM under an item that already has pending amounts in
                    // another UoM.
                    if (Quantity > totalQuantityForThisItem)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", totalQuantityForThisItem));
                        return;
                    }
                    myItemsToPost[myItem.ItemCode].Add(selectedUoMAbsEntry, Quantity);
                }
            }
            else
            {
                // First pending amount for this item at all; it alone must fit in the open rest.
                if (Quantity > totalQuantityForThisItem)
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", totalQuantityForThisItem));
                    return;
                }
                Dictionary<int, decimal> uomQuantities = new Dictionary<int, decimal>();
                uomQuantities.Add(selectedUoMAbsEntry, Quantity);
                myItemsToPost.Add(myItem.ItemCode, uomQuantities);
            }

            // Reload so the new pending amount shows in the list.
            OnReload();

            // When no rows are left to show, the screen is closed through Cancel.
            if (this.myListContent == null || this.myListContent.Count == 0)
            {
                this.OnButtonCancel_Pressed();
            }

            this.Quantity = 0;
            // Highlights the row the amount was added to and readies the item field for the next
            // scan.
            this.Screen.SelectOnlyListElement(itemInPackage);
            this.Screen.ClearItem();
            this.Screen.FocusOnItem();
        }

        /// <summary>
        /// Method for clicking the Update button.
        /// </summary>
        public void OnButtonUpdate_Click()
        {
            // Update replaces the pending amount rather than adding to it, and unlike Add it
            // accepts 0, which sets the pending amount to 0.
            if(!IsServerConnectionAlive())
            {
                return;
            }

            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScanItemFirst"));
                return;
            }

            if (Quantity < 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
                return;
            }

            int selectedUoMAbsEntry = AppLogic.SelectedUoMGroupDetails == null ? -1 : AppLogic.SelectedUoMGroupDetails.UoMAbsEntry;
            string unit = !string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? this.SelectedUoMGroupDetailsUoMCode : (myItem != null ? myItem.InventoryUoMName : this.SelectedUoMGroupDetailsUoMCode);

            if (myListContent.All(iip => iip.ItemCode != myItem.ItemCode || iip.UoMEntry != selectedUoMAbsEntry))
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemWithUoMNotFoundInList", myItem.ItemCode, unit));
                return;
            }
            // Open rest of the first row matching item and selected UoM.
            decimal totalQuantityForThisItem = myListContent.Where(iip => iip.ItemCode == myItem.ItemCode && iip.UoMEntry == selectedUoMAbsEntry).Select(iip => iip.QuantityTotal - iip.QuantityInPackage).First();

            // The new amount alone is compared with the rest because it replaces the old one; e.g.
            // rest 10 with 3 pending, updating to 8 leaves 8 pending.
            if (Quantity > totalQuantityForThisItem)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("QuantityExceedsOpenQuantity", totalQuantityForThisItem));
                return;
            }
            if (myItemsToPost.ContainsKey(myItem.ItemCode))
            {
                if (myItemsToPost[myItem.ItemCode].ContainsKey(selectedUoMAbsEntry))
                {
                    myItemsToPost[myItem.ItemCode][selectedUoMAbsEntry] = Quantity;
                }
                else
                {
                    myItemsToPost[myItem.ItemCode].Add(selectedUoMAbsEntry, Quantity);
                }
            }
            else
            {
                Dictionary<int, decimal> uomQuantities = new Dictionary<int, decimal>();
                uomQuantities.Add(selectedUoMAbsEntry, Quantity);
                myItemsToPost.Add(myItem.ItemCode, uomQuantities);
            }

            OnReload();

            if (this.myListContent == null || this.myListContent.Count == 0)
            {
                this.OnButtonCancel_Pressed();
            }

            this.Quantity = 0;
            this.Screen.FocusOnItem();
        }

        /// <summary>
        /// Method for clicking the UoM text CFL button.
        /// </summary>
        public void OnTextUoM_CFLClick()
        {
            // A UoM can only be chosen once an item has been validated.
            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }
            this.OpenUoMSelectionForItem(myItem.ItemCode);
        }

        /// <summary>
        /// Method for clicking the quantity button.
        /// </summary>
        public void OnButtonPackSelected_Click()
        {
            // Proceeds when rows are selected or pending amounts exist; the message appears only
            // when both are empty.
            if (this.mySelectedLines == null || this.mySelectedLines.Count < 1)
            {
                if (myItemsToPost == null || myItemsToPost.Count < 1)
                {
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("SelectItemsToPack"));
                    return;
                }
            }

            // With no selected rows but pending amounts, the code goes straight to Done, which
            // posts the pending amounts.
            if (this.mySelectedLines != null && this.mySelectedLines.Count > 0)
            {
                Dictionary<string, Dictionary<int, decimal>> dataToSend = new Dictionary<string, Dictionary<int, decimal>>();

                foreach (ItemInPackage itemInPackage in mySelectedLines)
                {
                    // Each selected row is posted with its whole open rest, not the entered
                    // Quantity; e.g. total 10 and packed 4 posts 6.
                    decimal quantity = itemInPackage.QuantityTotal - itemInPackage.QuantityInPackage;

                    // Rows sharing item code and UoM entry are summed into one entry.
                    if (dataToSend.ContainsKey(itemInPackage.ItemCode))
                    {
                        if (dataToSend[itemInPackage.ItemCode].ContainsKey(itemInPackage.UoMEntry))
                        {
                            dataToSend[itemInPackage.ItemCode][itemInPackage.UoMEntry] += quantity;
                        }
                        else
                        {
                            dataToSend[itemInPackage.ItemCode].Add(itemInPackage.UoMEntry, quantity);
                        }
                    }
                    else
                    {
                        Dictionary<int, decimal> uomQuantities = new Dictionary<int, decimal>();
                        uomQuantities.Add(itemInPackage.UoMEntry, quantity);
                        dataToSend.Add(itemInPackage.ItemCode, uomQuantities);

                    }
                }

                try
                {
                    using (LMSServices service = new LMSServices())
                    {
                        // Posts the selected rows to this delivery and package.
                        service.Services.PostDeliveryPacking(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry, myPackageNum, dataToSend);

                        // remove previously saved quantities for selected itemcodes
                        foreach (var pairIcQ in dataToSend)
                        {
                            // Posted item and UoM pairs get their pending amount set to 0 so Done
                            // does not send them again; the keys remain.
                            if (myItemsToPost.ContainsKey(pairIcQ.Key))
                            {
                                foreach (var pairUeQ in pairIcQ.Value)
                                {
                                    if (myItemsToPost[pairIcQ.Key].ContainsKey(pairUeQ.Key))
                                    {
                                        myItemsToPost[pairIcQ.Key][pairUeQ.Key] = 0;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // If the post throws, the zeroing loop is skipped and the pending amounts stay
                    // for Done.
                    AppLogic.HandleException(e);
                }

                OnReload();
            }

            // Always ends through Done, which posts what is still pending and closes the screen.
            this.OnButtonDone_Click();
        }

        /// <summary>
        /// Method for clicking the Done button.
        /// </summary>
        public void OnButtonDone_Click()
        {
            // Posts the whole pending dictionary, zeroed entries included, whenever it has any
            // key.
            if (myItemsToPost != null && myItemsToPost.Count > 0)
            {
                try
                {
                    using (LMSServices service = new LMSServices())
                    {
                        service.Services.PostDeliveryPacking(AppLogic.BLRequestCtx, AppLogic.Me.SelectedDelivery.DocEntry, myPackageNum, myItemsToPost);
                    }
                }
                catch (Exception e)
                {
                    AppLogic.HandleException(e);
                }
            }

            // Closes the screen whether or not the post succeeded; a failure has already been
            // passed to HandleException.
            this.OnButtonCancel_Pressed();
        }

        /// <summary>
        /// Method for clicking the Cancel button.
        /// </summary>
        public void OnButtonCancel_Pressed()
        {
            // Clears the shared UoM selection and decoded barcode set during scanning; pending
            // amounts are not posted here.
            AppLogic.SelectedUoMGroupDetails = null;
            AppLogic.Me.BarCodeDecoded = null;
            this.Screen.CloseScreen();
        }

        /// <summary>
        /// Provoke the validation of the barcode field.
        /// </summary>
        /// <param name="code">Barcode to validate.</param>
        public void TextItemValidation(string code)
        {
            // Wraps the bool-returning validator so it can be passed as the item field callback in
            // OnActivate.
            this.OnTextItem_Validating(code);
        }

        /// <summary>
        /// Item code for which the UoM was last set automatically; scanning the same item again
        /// keeps a UoM the user chose in between.
        /// </summary>
        protected string myLastItemCodeForUoMSelection;
        
        /// <summary>
        /// Method for validating the barcode field.
        /// </summary>
        /// <param name="code">Barcode to validate.</param>
        /// <returns>True if the barcode is valid else False.</returns>
        public bool OnTextItem_Validating(string code)
        {
            // Cleared first so any failed path leaves no current item.
            myItem = null;
            try
            {
                // An empty field is accepted and also clears the UoM selection.
                if (string.IsNullOrEmpty(code))
                {
                    AppLogic.SelectedUoMGroupDetails = null;
                    return true;
                }

                AppLogic.Me.BarCodeDecoded = this.DecodeBarCode(code);

                // A batch barcode must carry at least one item code before the item is looked up.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return false;
                    }

                    // GetItem fills myItem; when it returns false the UoM selection is cleared and
                    // validation fails.
                    if (!GetItem(out myItem, this.Screen.FocusOnItem))
                    {
                        AppLogic.SelectedUoMGroupDetails = null;
                        return false;
                    }
                    // The item must appear in the shown rows, otherwise it is refused and focus
                    // returns to the item field.
                    if (this.myListContent == null || this.myListContent.All(itp => itp.ItemCode != myItem.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", myItem.ItemCode));
                        this.Screen.FocusOnItem();
                        return false;
                    }

                    this.Screen.SetItemText(myItem.ItemCode + " * " + myItem.ItemName);

                    // A non-zero quantity in the batch barcode fills the quantity field at once.
                    if (AppLogic.Me.BarCodeDecoded.Quantity != 0)
                    {
                        this.Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                    }
                }
                else
                {
                    // Non-batch codes take the same lookup and list check, without a quantity.
                    if (!GetItem(out myItem, this.Screen.FocusOnItem))
                    {
                        AppLogic.SelectedUoMGroupDetails = null;
                        return false;
                    }
                    if (this.myListContent == null || this.myListContent.All(itp => itp.ItemCode != myItem.ItemCode))
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemCodeNotFoundInList", myItem.ItemCode));
                        this.Screen.FocusOnItem();
                        return false;
                    }

                    this.Screen.SetItemText(myItem.ItemCode + " * " + myItem.ItemName);
                }

                // set UoM according to the first of package content...
                if (string.Compare(this.myItem.ItemCode, this.myLastItemCodeForUoMSelection) != 0)
                {
                    // A negative UoMGroup skips the lookup and falls back to the item's inventory
                    // UoM name; otherwise the UoM of the item's first row is used.
                    UoM uom = (myItem.UoMGroup < 0) ? null : GetUoM(myListContent.First(itm => itm.ItemCode == myItem.ItemCode).UoMEntry);
                    AppLogic.SelectedUoMGroupDetails = this.GetUoMGroupDetails(myItem.UoMGroup, uom != null ? uom.UoMCode : myItem.InventoryUoMName);
                }
                this.myLastItemCodeForUoMSelection = this.myItem.ItemCode ;


                // Highlights the first row of the scanned item.
                this.Screen.SelectOnlyListElement(this.myListContent.First(x => x.ItemCode == this.myItem.ItemCode));
                
                return true;
            }
            catch (Exception e)
            {
                // After the exception is handled the method still returns true, so the field is
                // accepted.
                AppLogic.HandleException(e);
                return true;
            }
            finally
            {
                // Same UoM text rule as in OnReload, applied after every validation outcome.
                this.Screen.SetUoMText(!string.IsNullOrEmpty(this.SelectedUoMGroupDetailsUoMCode) ? this.SelectedUoMGroupDetailsUoMCode :
                    (myItem != null && this.myListContent.Count(itm => itm.ItemCode == this.myItem.ItemCode) == 1 && myItem.UoMGroup < 0 ?
                        this.myListContent.Single(itm => itm.ItemCode == this.myItem.ItemCode).Unit : ""));
            }
        }

        /// <summary>
        /// Method for validating the quantity field when it changes.
        /// </summary>
        /// <param name="text">The text which will be validated.</param>
        public void OnTextQuantity_Validating(string text)
        {
            // Reset first so any refused input leaves the quantity at 0.
            Quantity = 0;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            SoundSettings.IsBarcodeScanning = true;

            if (myItem == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseFillItemCodeFirst"));
                return;
            }

            // The quantity field also accepts barcodes, so the text is decoded before it is read
            // as a number.
            AppLogic.Me.BarCodeDecoded = this.DecodeBarCode(text);

            // A batch barcode must name the current item; its quantity then becomes Quantity.
            if (AppLogic.Me.BarCodeDecoded != null && AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
            {
                if (!AppLogic.Me.BarCodeDecoded.ItemCodes.Contains(myItem.ItemCode))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("ScannedItemCodeIsDifferentFromSelectedLinesItemCode"));
                    Quantity = 0;
                    return;
                }

                Quantity = AppLogic.Me.BarCodeDecoded.Quantity;
                return;
            }

            if (AppLogic.Me.BarCodeDecoded != null)
            {
                UoM u;
                // A barcode of the current item counts as one unit and can switch the UoM to the
                // one tied to that barcode.
                if (this.BarCodeExistsForItem(this.myItem, AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "", out u))
                {
                    if (u != null)
                    {
                        AppLogic.SelectedUoMGroupDetails = this.GetUoMGroupDetailsByUoM(u.AbsEntry);
                        this.Screen.SetUoMText(u.UoMName);
                    }

                    Quantity = 1;

                    // When configured, a barcode scan stores the unit at once through Add.
                    if (AppLogic.Configuration.PostQuantityWhenScanningBarCode)
                    {
                        this.OnButtonAdd_Click();
                    }
                    return;
                }

                //test for product number
                text = BXMobileLMSData.Util.ReplaceDecimalSeparator(text);
                if (BXMobileLMSData.Util.DecimalParseable(text))
                {
                    Quantity = BXMobileLMSData.Util.DecimalParse(text);
                    return;
                }

                // Input that is neither a barcode of the item nor a number is refused and focus
                // returns to the quantity field.
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotExistForItem", text, myItem.ItemCode));
                Quantity = 0;
                this.Screen.FocusOnQuantity();
            }
        }

        /// <summary>
        /// Method used for updating the values to be taken for calculations after the user selects a value from the list.
        /// </summary>
        /// <param name="items">List of all items.</param>
        public void OnFocused_Changed(List<ItemInPackage> items)
        {
            // Keeps the grid's selected rows for Pack Selected; the list is stored as passed, not
            // copied.
            this.mySelectedLines = items;
        }
    }
}
