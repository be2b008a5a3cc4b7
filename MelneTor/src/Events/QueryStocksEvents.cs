/*
 * Handles the stock query screen, which also runs in a stock-info mode (Screen.IsStockInfo) and
 * serves as the base of TransferStocksEvents. The location, item and batch/serial validators
 * resolve the user's text into myBinLocation, Warehouse, the AppLogic item and myBatchNumber or
 * mySerialNumber. OnReload_Pressed sends these to GetBinLocationStocks and fills the list. The
 * focused row is stored in AppLogic.SelectedBinLocationStock, where the UoM, print and serial
 * screens read it. Stock-info mode keeps its warehouse and item apart from the document filter
 * state, while BinOrWHCode is static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;

namespace MelneTor.Events
{
    public class QueryStocksEvents : EventsBase
    {
        /// <summary>
        /// Set by OnTextSerialBatch_Validating. Both are cleared before each lookup, so at most one
        /// of them holds a value afterwards; each goes to the reload query and to the batch or
        /// serial screen.
        /// </summary>
        protected String myBatchNumber;
        protected String mySerialNumber;
        

        #region Events

        protected IQueryStocksScreen Screen
        {
            get { return (IQueryStocksScreen) (base.Screen); }
            set { base.Screen = value; }
        }

        /// <summary>
        /// The bin resolved from the location text. It is null when the text named a warehouse or
        /// was empty, and reload then sends an empty bin code.
        /// </summary>
        private BinLocation myBinLocation;
        private Warehouse myWarehouse;

        /// <summary>
        /// In stock-info mode this reads and writes a local field that OnActivate seeds from
        /// AppLogic.SelectedWarehouse. Otherwise it goes straight to AppLogic.SelectedWarehouse, so
        /// assigning null here clears the global selection only outside stock-info mode.
        /// </summary>
        protected Warehouse Warehouse
        {
            get
            {
                if (Screen.IsStockInfo)
                    return myWarehouse;
                else
                    return AppLogic.SelectedWarehouse;
            }
            set
            {
                if (Screen.IsStockInfo)
                    myWarehouse = value;
                else
                    AppLogic.SelectedWarehouse = value;
            }
        }

        /// <summary>
        /// Cleared at the end of OnActivate, so the stock-info batch reload runs only on later
        /// activations, never on the first.
        /// </summary>
        private bool myFirstActivation = true;

        /// <summary>
        /// Updated only when a reload returns rows; an empty result leaves the previous count in
        /// place.
        /// </summary>
        [AppLogicBaseCustomization.CustomExposedProperty("BinLocationStocksCount")]
        public int BinLocationStocksCount { get; set; }

        public override void OnActivate()
        {
            base.OnActivate();

            if (Screen.IsStockInfo)
            {
                myWarehouse = AppLogic.SelectedWarehouse;

                if (!myFirstActivation && Screen.IsBatchSelectionEnabled && 
                    !String.IsNullOrEmpty(AppLogic.Me.SelectedBatchNumber) && Screen.IsLocationSelectionEnabled)
                    // Coming back from the serial or batch number query screen
                    // would otherwise leave the selected batch empty and show
                    // all batches again, so the list is reloaded here.
                    OnReload_Pressed(true);
            }
            else
            {
                // Outside stock-info mode, the document item filter is shown again and
                // re-validated with ignoreUoMReset true, so the chosen UoM survives.
                if (AppLogic.ItemDocFilter == null)
                    Screen.ClearItem();
                else
                {
                    Screen.SetItemText(ItemDocFilterText);
                    // Validation clears ItemDocFilter before resolving the code again, so if the
                    // item lookup fails, the filter is left null.
                    OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode, true);
                }

                // Shows the remembered bin only when it belongs to the current warehouse. Example:
                // bin B1 in WH01 with warehouse WH01 shows "B1", but with warehouse WH02 it shows
                // "WH02".
                if (Warehouse == null)
                    Screen.ClearWHBinLocation();
                else
                    Screen.SetWHBinLocation((myBinLocation != null) && (myBinLocation.WarehouseCode == Warehouse.WarehouseCode) ? myBinLocation.BinLocationCode : Warehouse.WarehouseCode);

                // Returning from any screen whose name contains "SelectionScreen" triggers a
                // silent reload, which shows no "no result" message.
                if (!String.IsNullOrEmpty(AppLogic.Me.LastClosedScreenName) && AppLogic.Me.LastClosedScreenName.Contains("SelectionScreen"))
                    OnReload_Pressed(false);
            }

            if (Screen != null)
            {
                ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem
                    , Screen.SetItemText, ItemValidate);

                // The flag is reset after the reload, so each finished item selection causes
                // exactly one reload.
                if (AppLogic.Me.IsItemSelectionDone)
                {
                    OnReload_Pressed(false);
                    AppLogic.Me.IsItemSelectionDone = false;
                }
            }

            myFirstActivation = false;
        }

        /// <summary>
        /// Routes by item type: batch items open the batch screen with the current batch filter,
        /// serial items open the serial screen with the current serial filter, and normal items
        /// only get a message. Any other ItemType does nothing.
        /// </summary>
        public void OnBatchSerial_Pressed(BinLocationStock stockSelected, bool batchSelectionEnabled)
        {
            if(!IsServerConnectionAlive()) return;

            if (stockSelected == null)
            {    
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectABatchOrSerialItem"));
                return;
            }

            switch (stockSelected.ItemType)
            {
                case ItemType.Normal: 
                    AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectABatchOrSerialItem"));
                    break;
                case ItemType.Batch: 
                    AppLogic.NewQueryStocksBatchScreen(myBatchNumber, batchSelectionEnabled);
                    break;
                case ItemType.Serial: 
                    AppLogic.NewQueryStocksSerialScreen(mySerialNumber);
                    break;
            }
        }

        /// <summary>
        /// In location-selection mode, a real button press runs no query: it stores the selected
        /// bin code in AppLogic.Me and closes the screen. A false buttonPressed always queries and
        /// suppresses the empty-result message.
        /// </summary>
        public virtual void OnReload_Pressed(bool buttonPressed)
        {
            if (buttonPressed && Screen.IsLocationSelectionEnabled)
            {
                AppLogic.Me.SelectedBinLocationCode = Screen.GetSelectedBinLocationCode();
                Screen.CloseScreen();
            }
            else
            {
                    if(!IsServerConnectionAlive())return;
                    
                try
                {
                    

                    Screen.SetCursorToWait();
                    using (LMSServices Services = new LMSServices())
                    {
                        // The item comes from SelectedItem in stock-info mode and from
                        // ItemDocFilter otherwise; each missing value is sent as an empty string.
                        Item item = Screen.IsStockInfo ? AppLogic.SelectedItem : AppLogic.ItemDocFilter;
                        String whCode = (Warehouse == null) ? String.Empty : Warehouse.WarehouseCode;
                        String locCode = (myBinLocation == null) ? String.Empty : myBinLocation.BinLocationCode;
                        String itemCode = (item == null) ? String.Empty : item.ItemCode;
                        Dictionary<String, Object> dynamicParameters = Screen.Customization_GetFieldValues();
                        // Tells the server whether the query comes from the transfer variant, "N",
                        // or from the plain query screen, "Y". Dictionary.Add throws if the
                        // customization values already hold this key.
                        dynamicParameters.Add("IsQueryScreen", (this is TransferStocksEvents) ? "N" : "Y");

                        List<BinLocationStock> list = Services.Services.GetBinLocationStocks(AppLogic.BLRequestCtx
                                                                                    , whCode, locCode, itemCode
                                                                                    , myBatchNumber, mySerialNumber
                                                                                    , false, true
                                                                                    , false, dynamicParameters
                                                                                    ,true, AppLogic.Me.Employee.BranchId);

                        // An empty result clears the transfer selection and disables the UoM
                        // selector; the message appears only for an explicit press.
                        if (list == null || list.Count == 0)
                        {
                            AppLogic.Me.SelectedBinLocationStockForTransfer = null;
                            Screen.SetUoMSelectorEnabled(false);
                            if (buttonPressed)
                                AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
                        }
                        else
                        {
                            BinLocationStocksCount = list.Count;

                            foreach (BinLocationStock l in list)
                            {
                                // A stock line without a UoM falls back to the item's inventory UoM.
                                if (String.IsNullOrEmpty(l.UoM))
                                {
                                    l.UoM = (l.Item.InventoryUoM != null ? l.Item.InventoryUoM.UoMCode : l.Item.InventoryUoMName);
                                }
                            }

                            // The UoM selector is enabled only when every row's item has the first
                            // row's UoM group and no group is negative. Example: groups 3,3,3
                            // enable it, while 3,3,-1 or 3,4 disable it.
                            bool enableUoM = true;
                            int firstUoMGroup = list[0].Item.UoMGroup;
                            foreach (BinLocationStock b in list)
                            {
                                if (b.Item.UoMGroup < 0 || firstUoMGroup != b.Item.UoMGroup)
                                {
                                    enableUoM = false;
                                    break;
                                }
                            }

                            // When enabled, uses the UoM chosen earlier or else the first row's
                            // UoM; when disabled, the UoM text is blank.
                            String name = enableUoM ? ((String.IsNullOrEmpty(SelectedUoMGroupDetailsUoMCode)) ? list[0].UoM : SelectedUoMGroupDetailsUoMCode) : String.Empty;
                            Screen.SetUoMText(name);
                            Screen.SetUoMSelectorEnabled(enableUoM);
                            if (enableUoM)
                            {
                                foreach (BinLocationStock b in list)
                                {
                                    // Every row gets the multiplier from its inventory UoM to the
                                    // shown UoM; when the selector is disabled, rows are left
                                    // untouched.
                                    b.QuantityMultiplier = GetFromInventoryQtyMultiplier(b.Item, name);
                                    b.UIUoM = name;
                                }
                            }
                        }

                        // Runs for empty and null results too, so the previous rows are replaced.
                        Screen.FillDataRepeater(list);

                        // A silent stock-info reload that returns exactly one row, for a batch- or
                        // serial-managed item in a warehouse without bins, opens the batch or
                        // serial screen directly.
                        if (!buttonPressed && Screen.IsStockInfo && myWarehouse != null && !myWarehouse.BinActivated && list != null && list.Count == 1 && item != null && (item.ManageBatchNumbers || item.ManageSerialNumbers))
                        {
                            OnBatchSerial_Pressed(list[0], Screen.IsBatchSelectionEnabled);
                        }

                    }
                }
                catch (Exception ee)
                {
                    AppLogic.HandleException(ee);
                }
                finally
                {
                    TrySetCursorToDefault();
                }
            }

        }

        public void OnWarehouse_CFL_Click()
        {
            OpenWarehouseSelection(false, false);
        }

        /// <summary>
        /// Clears the location, row and item selections, clearing SelectedItem or ItemDocFilter
        /// according to the mode. Warehouse = null clears AppLogic.SelectedWarehouse only outside
        /// stock-info mode.
        /// </summary>
        public virtual void OnBack_Pressed()
        {
            AppLogic.Me.SelectedBinLocationCode = null;
            AppLogic.SelectedBinLocationStock = null;
            if (Screen.IsStockInfo)
                AppLogic.SelectedItem = null;
            else
                AppLogic.ItemDocFilter = null;

            BinOrWHCode = null;
            Warehouse = null;
            Screen.CloseScreen();
        }

        #region BinLocation / WH code

        /// <summary>
        /// Static, so it is shared by every instance. It is written only outside stock-info mode
        /// and holds the last resolved bin or warehouse code: empty while a new validation runs,
        /// null after Back.
        /// </summary>
        public static String BinOrWHCode;

        public void OnTextWHBinLocation_Validating(String locationText)
        {
            if(!IsServerConnectionAlive())return;

            // A composite key of warehouse and bin, for example "WH01*B1", or "WH01*" for a
            // warehouse alone. Demo mode compares it with the new key to detect a change.
            String oldCode = (Warehouse != null ? Warehouse.WarehouseCode : String.Empty) + "*" + (myBinLocation != null ? myBinLocation.BinLocationCode : String.Empty);

            if(!Screen.IsStockInfo)
                BinOrWHCode = String.Empty;
            // Reset before the lookup, so empty or unknown text leaves no stale location for the
            // next reload.
            myBinLocation = null;
            Warehouse = null;

            try
            {
                if (String.IsNullOrEmpty(locationText))
                {
                    Screen.ClearWHBinLocation();
                    return;
                }

                // Bins are tried before warehouses, so text that matches both resolves as a bin.
                BinLocation loc = GetBinLocation(locationText);

                if (loc == null)
                {
                    Warehouse wh = GetWarehouse(locationText);
                    if (wh == null)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BinLocationOrWarehouseIDNotFound", locationText));
                        Screen.FocusOnWHBinLocation();
                        return;
                    }
                    if (!Screen.IsStockInfo)
                        BinOrWHCode = wh.WarehouseCode;
                    Warehouse = wh;
                }
                else
                {
                    // Shows the description after the code when one exists, for example "B1 * Top
                    // shelf".
                    Screen.SetWHBinLocation(loc.BinLocationCode + (String.IsNullOrEmpty(loc.Description) ? String.Empty : " * "  + loc.Description));
                    if (!Screen.IsStockInfo)
                        BinOrWHCode = loc.BinLocationCode;
                    myBinLocation = loc;
                    Warehouse = GetWarehouse(loc.WarehouseCode);

                    // Demo mode reloads at once as if the button was pressed, which in
                    // location-selection mode picks the bin and closes the screen. It refocuses
                    // the location field when the key changed.
                    if (AppLogic.DemoMode)
                    {
                        OnReload_Pressed(true);
                        String newCode = (Warehouse != null ? Warehouse.WarehouseCode : String.Empty) + "*" + (myBinLocation != null ? myBinLocation.BinLocationCode : String.Empty);
                        if (oldCode.CompareTo(newCode) != 0)
                            Screen.FocusOnWHBinLocation();
                    }
                }
            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        #endregion

        #region Item


        public void OnTextItem_CFLClick()
        {
            if(!IsServerConnectionAlive())return;

            AppLogic.NewItemSelectionScreen(true);
        }

        public void ItemValidate(String code)
        {
            OnTextItem_Validating(code, false);
        }

        /// <summary>
        /// ignoreUoMReset is true only from OnActivate; a user edit clears the chosen UoM group and
        /// its text.
        /// </summary>
        public void OnTextItem_Validating(String code, bool ignoreUoMReset)
        {
            if(!IsServerConnectionAlive())return;

            // Only the document filter is cleared up front. In stock-info mode, SelectedItem keeps
            // its old value until a lookup succeeds.
            if (!Screen.IsStockInfo)
            {
                AppLogic.ItemDocFilter = null;
                if (!ignoreUoMReset)
                {
                    AppLogic.SelectedUoMGroupDetails = null;
                    Screen.SetUoMText(String.Empty);
                }
            }

            if (String.IsNullOrEmpty(code))
                return;

            try
            {
                // A batch barcode must carry an item code, or an error is shown; any other code
                // type goes straight to the item lookup.
                AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);

                Item item;
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                {
                    if (AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
                    {
                        if (!GetItem(out item, Screen.FocusOnItem)) return;
                    }
                    else
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
                        return;
                    }
                }
                else
                    if (!GetItem(out item, Screen.FocusOnItem)) return;

                if (Screen.IsStockInfo)
                    AppLogic.SelectedItem = item;
                else
                    AppLogic.ItemDocFilter = item;
                Screen.SetItemText(item.ItemCode + " * " + item.ItemName);
                // A batch barcode also puts its batch number into the batch field.
                if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    Screen.SetBatch(AppLogic.Me.BarCodeDecoded.BatchNumber);

            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        #endregion

        #region Serial / Batch

        public void OnTextSerialBatch_Validating(String text)
        {
            if(!IsServerConnectionAlive())return;
            // Cleared first, so failed or empty input leaves no batch or serial filter for the
            // next reload.
            myBatchNumber = null;
            mySerialNumber = null;
            if (String.IsNullOrEmpty(text))
            {
                Screen.ClearBatch();
                return;
            }

            BXMobileClientFrameworkWM6.Utilities.SoundSettings.IsBarcodeScanning = true;

            try
            {
                using (LMSServices Services = new LMSServices())
                {
                    // Looks up the text as a batch first and then as a serial, neither tied to an
                    // item. Text that matches both is treated as a batch.
                    Batch b = Services.Services.GetBatch(AppLogic.BLRequestCtx, null, text);
                    if (b == null)
                    {
                        SerialNumberMaster sm = Services.Services.GetSerialNumber(AppLogic.BLRequestCtx, null, text);
                        if (sm == null)
                        {
                            AppLogic.ShowErrorMessage(AppLogic.TranslateText("BatchOrSerialNotFound",text));
                            Screen.FocusOnBatch();
                        }
                        else
                        {
                            mySerialNumber = sm.SerialNumber;
                        }
                    }
                    else
                    {
                        myBatchNumber = b.BatchNumber;
                    }
                }

            }
            catch (Exception e)
            {
                AppLogic.HandleException(e);
            }
        }

        #endregion

        #region UoM

        /// <summary>
        /// The UoM list is built for the item of the focused row, not the item filter.
        /// </summary>
        public void OnUoM_CFL_Click()
        {
            if (AppLogic.SelectedBinLocationStock == null)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectALineFirst"));
                return;
            }
            OpenUoMSelectionForItem(AppLogic.SelectedBinLocationStock.ItemCode);
        }

        #endregion

        public void OnPrint_Pressed()
        {
            if(!IsServerConnectionAlive())return;

            // Only normal items print here; serial rows print from the serial query screen.
            if (AppLogic.SelectedBinLocationStock != null && AppLogic.SelectedBinLocationStock.ItemType == ItemType.Normal)
                AppLogic.NewPrintLabelsNormalScreen(AppLogic.SelectedBinLocationStock.ItemCode, AppLogic.SelectedBinLocationStock.ItemName, AppLogic.SelectedBinLocationStock.OnHandQuantity, AppLogic.SelectedBinLocationStock.UoM);
            else
                AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectANormalItem"));
        }


        #endregion

        #region Handlers
        /// <summary>
        /// A null focus hides the batch/serial button but keeps the previous
        /// AppLogic.SelectedBinLocationStock, which print and UoM still use.
        /// </summary>
        public virtual void OnFocused_Changed(BinLocationStock binLocationStock)
        {
            if (binLocationStock != null)
            {
                AppLogic.SelectedBinLocationStock = binLocationStock;
                if (binLocationStock.ItemType == ItemType.Normal)
                    Screen.HideSerBatButton();
                else
                    Screen.ShowSerBatButton();
            }
            else
                Screen.HideSerBatButton();
        }

        #endregion Handlers
    }
}
