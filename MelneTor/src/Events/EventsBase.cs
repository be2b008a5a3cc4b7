/*
 * Event handling shared by the app's screens. It wires screen customization and protected fields
 * into the shared AppLogic state while a screen is loaded. It also wraps server lookups (items,
 * bins, warehouses, units of measure, batches) so that each call opens its own LMSServices, and on
 * error the exception goes to AppLogic.HandleException and a neutral value comes back (null, an
 * empty list or a multiplier of 1.0). It turns scanned text into a BarCodeDecoded by removing
 * prefix and suffix, reading an optional code ID character and parsing GS1-128 fields. GetItem
 * then resolves the decoded barcode to one item, or opens an item selection screen whose result
 * must later be consumed through ItemFieldOnActivate. Customization events raised by screens are
 * routed back through Customization_Event using the pages registered at load time.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using System.Globalization;
using BXMobileClientFramework;
using BxServiceCommon.Data;
using System.Linq;
using BXMobileClientFrameworkWM6.Utilities;
using AppLogicBaseCustomization;

namespace MelneTor.Events
{
    public class EventsBase : IMScreenCustomizationEvents
    {
        /// <summary>
        /// Built lazily by QuantityFormat. Because the built string always starts with "0.", it is
        /// never empty again, so it is computed once per instance and later changes to
        /// DecimalPlacesQuantities do not affect it.
        /// </summary>
        private string myQuantityFormat;
        #region ItemScanning through barcodes
        /// <summary>
        /// Holds AppLogic.SelectedItem as it was just before GetItem opened the item selection
        /// screen. ItemFieldOnActivate and UnsetItemSelectionFlag put it back.
        /// </summary>
        private Item oldItemToSelect;
        /// <summary>
        /// Tells UnsetItemSelectionFlag that oldItemToSelect was captured, so a captured null
        /// selection is restored too.
        /// </summary>
        private bool oldItemWasSet = false;
        /// <summary>
        /// The scanned code that matched several items. While ItemScreenRequested is set,
        /// BarCodeExistsForItem compares item barcodes against this value instead of the text
        /// passed in.
        /// </summary>
        protected string mBarcode;
        #endregion

        /// <summary>
        /// Set by GetItem when a scan matched more than one item and the selection screen was
        /// opened. Cleared by ItemFieldOnActivate or UnsetItemSelectionFlag.
        /// </summary>
        protected bool ItemScreenRequested { get; set; }
        /// <summary>
        /// Assigned in OnLoad and set to null in OnUnLoad. OnActivate, OnDeactivate and
        /// RemoveProtectedFields dereference it, so they expect a loaded screen.
        /// TrySetCursorToDefault checks for null first.
        /// </summary>
        protected ILMSScreen Screen { get; set; }

        public ImageCache ImageCache = new ImageCache();
        /// <summary>
        /// Subclasses can override this to return false. OnLoad then skips page customization, and
        /// OnUnLoad skips removing protected fields.
        /// </summary>
        protected virtual bool CustomizationEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Null when no unit of measure has been selected, so callers can tell "no selection" apart
        /// from a real code.
        /// </summary>
        public string SelectedUoMGroupDetailsUoMCode
        {
            get
            {
                if (AppLogic.SelectedUoMGroupDetails == null)
                {
                    return null;
                }

                return AppLogic.SelectedUoMGroupDetails.UoMCode;
            }
        }

        /// <summary>
        /// Builds one optional digit per configured decimal place. For example, 3 decimal places
        /// gives "0.###", so 2.5 renders as "2.5" and 0.1234 renders as "0.123".
        /// </summary>
        public string QuantityFormat
        {
            get
            {
                if (string.IsNullOrEmpty(myQuantityFormat))
                {
                    string decimalPlaces = string.Empty;
                    for (int qtyIndex = 0; qtyIndex < AppLogic.Configuration.DecimalPlacesQuantities; qtyIndex++)
                    {
                        decimalPlaces += "#";
                    }
                    myQuantityFormat = "0." + decimalPlaces;
                }
                return myQuantityFormat;
            }
        }

        /// <summary>
        /// When AppLogic holds no dictionary, the getter returns a new empty one that is not
        /// stored, so entries added to it are lost. The setter stores an empty dictionary in place
        /// of null, so AppLogic never receives null through this property.
        /// </summary>
        public Dictionary<string, object> ProtectedFields
        {
            get
            {
                if (AppLogic.ProtectedFields == null)
                {
                    return new Dictionary<string, object>();
                }
                else
                {
                    return AppLogic.ProtectedFields;
                }
            }
            set
            {
                if (value == null)
                {
                    AppLogic.ProtectedFields = new Dictionary<string, object>();
                }
                else
                {
                    AppLogic.ProtectedFields = value;
                }
            }
        }

        /// <summary>
        /// Uses the same "code * name" text with " * " as a separator as the item and generic
        /// selection texts in this class.
        /// </summary>
        public string SelectedBusinessPartnerText
        {
            get
            {
                return AppLogic.Me.SelectedBusinessPartner == null ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode + " * " + AppLogic.Me.SelectedBusinessPartner.CardName;
            }
        }

        public string ItemDocFilterText
        {
            get
            {
                return AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode + " * " + AppLogic.ItemDocFilter.ItemName;
            }
        }

        /// <summary>
        /// ParseExact needs the whole string to match the administrator's date format. Text that
        /// does not match throws FormatException, and null throws ArgumentNullException.
        /// </summary>
        public DateTime GetExactDate(string dateString)
        {
            return DateTime.ParseExact(dateString, AppLogic.AdminInfo.DateFormatString, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Zero gives an empty string so the field shows blank instead of "0". Any other value uses
        /// the configured number of decimal places.
        /// </summary>
        protected string GetStringFromQuantity(decimal quantity)
        {
            if (quantity == 0.0M)
            {
                return string.Empty;
            }

            return quantity.ToString(QuantityFormat);
        }

        /// <summary>
        /// The screen is stored before customization setup because later handlers reach it through
        /// Screen. In demo mode, or with customization disabled, nothing is registered for the
        /// page.
        /// </summary>
        public virtual void OnLoad(MelneTor.Screens.ILMSScreen screen)
        {
            Screen = screen;

            if (CustomizationEnabled && !AppLogic.DemoMode)
            {
                SetupCustomizationForPage(Screen.Id, Screen);
            }
        }

        /// <summary>
        /// Gets the page's customization, applies it to the screen, adds the page's protected
        /// fields and then registers the screen and its page info under the screen id.
        /// Customization_Event only handles screens registered here.
        /// </summary>
        protected void SetupCustomizationForPage(string screenID, IMScreenCustomizationServices screen)
        {
            //Set up GUI customizations
                PageCustomizationInfo pInfo = AppLogic.CustomizationManager.GetCustomizationForPage(screenID);
                screen.SetupCustomization(pInfo, this);

            //Set up protected fields - after setting up screen customizations
            //because in SetupProtectedFields pInfo is being changed by removing 
            //invisible fields (which would cause error in SetupCustomization)
                SetupProtectedFields(pInfo);
                // Dictionary.Add throws on a duplicate key, so any earlier registration for the
                // same screen id is removed first. Loading a screen again therefore replaces the
                // older screen and page info.
                if (AppLogic.CustomScreens.ContainsKey(screenID))
                {
                    AppLogic.CustomScreens.Remove(screenID);
                }
                if (AppLogic.CustomPageInfo.ContainsKey(screenID))
                {
                    AppLogic.CustomPageInfo.Remove(screenID);
                }
                AppLogic.CustomScreens.Add(screenID, screen);
                AppLogic.CustomPageInfo.Add(screenID, pInfo);
        }
        
        /// <summary>
        /// Protected fields are removed while Screen is still set, because RemoveProtectedFields
        /// reads Screen.Id. The entries in CustomScreens and CustomPageInfo are left in place until
        /// the same screen id loads again.
        /// </summary>
        public virtual void OnUnLoad()
        {
            if (CustomizationEnabled && !AppLogic.DemoMode)
            {
                RemoveProtectedFields();
            }
            Screen.AppLogicEventHandler = null;
            Screen = null;
        }

        /// <summary>
        /// Adds a protected field only when its name is not already present, so a value an earlier
        /// screen put there is kept. An empty default is stored as a plain object instead of an
        /// empty string. Writes go straight to AppLogic.ProtectedFields, which is expected to be
        /// non-null here.
        /// </summary>
        private void SetupProtectedFields(PageCustomizationInfo pInfo)
        {
            foreach (CustomScreenField cusField in pInfo.CustomFields)
            {
                if(cusField.IsProtected && !AppLogic.ProtectedFields.ContainsKey(cusField.FieldName))
                {
                    //Add protected field to AppLogic.ProtectedFields
                    AppLogic.ProtectedFields.Add(cusField.FieldName, string.IsNullOrEmpty(cusField.DefaultValue) ? new object() : cusField.DefaultValue);
                }
            }
        }

        /// <summary>
        /// Fetches the page customization again by Screen.Id and removes every protected field of
        /// that page from the shared dictionary. Fields that are not protected, or are already
        /// absent, are left alone.
        /// </summary>
        private void RemoveProtectedFields()
        {
            if (AppLogic.CustomizationManager != null)
            {
                PageCustomizationInfo pInfo = AppLogic.CustomizationManager.GetCustomizationForPage(Screen.Id);
                foreach (CustomScreenField cusField in pInfo.CustomFields)
                {
                    if (cusField.IsProtected && AppLogic.ProtectedFields.ContainsKey(cusField.FieldName))
                    {
                        //Remove protected field from AppLogic.ProtectedFields
                        AppLogic.ProtectedFields.Remove(cusField.FieldName);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a result left by the generic selection screen. The chosen pair is written into
        /// the control remembered in GenericSelectedItemControlName as "Key * Value", then both
        /// values are cleared so the result is used only once. GenericSelectionEvents itself is
        /// excluded so the selection screen does not consume its own result.
        /// </summary>
        public virtual void OnActivate()
        {
            Screen.IsFocusingEnabled = true;
            if (AppLogic.GenericSelectedItemControlName != null && AppLogic.GenericSelectedItem != null && GetType() != typeof(GenericSelectionEvents))
            {
                Screen.Customization_SetFieldValue(AppLogic.GenericSelectedItemControlName, AppLogic.GenericSelectedItem.Key + " * " + AppLogic.GenericSelectedItem.Value);
                AppLogic.GenericSelectedItemControlName = null;
                AppLogic.GenericSelectedItem = null;
            }
            Screen.SetDefaultValidValue();
        }

        /// <summary>
        /// Called on deactivation so the screen can push its current values into the protected
        /// fields before another screen takes over.
        /// </summary>
        public virtual void OnDeactivate()
        {
            Screen.UpdateProtectedFields();
        }

        /// <summary>
        /// Returns false on any exception. An error message containing "(401)" is reported as the
        /// current employee not being licensed, named by first and last name. Any other error goes
        /// to HandleException with the server URL. OpenUoMSelectionForItem and
        /// OpenWarehouseSelection stop when this returns false.
        /// </summary>
        public bool IsServerConnectionAlive()
        {
            try
            {
                using (LMSServices service = new LMSServices())
                {
                    return service.Services.IsConnectionAlive(AppLogic.BLRequestCtx);
                }
            }
            catch (Exception ex)
            {
                string error = AppLogic.GetExceptionMessage(ex);
                if (!string.IsNullOrEmpty(error) && error.Contains("(401)"))
                {
                    AppLogic.ShowErrorMessage(AppLogic.TranslateText("EmployeeNotLicensed", AppLogic.Me.Employee.FirstName + " " + AppLogic.Me.Employee.LastName));
                }
                else
                {
                    AppLogic.HandleException(ex, AppLogic.BLServerCfg.ServerURL);
                }
                return false;
            }
        }

        /// <summary>
        /// An empty item code or unit code gives 1.0 without a server call. An item that cannot be
        /// loaded arrives as null in the overload below, which also gives 1.0.
        /// </summary>
        public decimal GetFromInventoryQtyMultiplier(string itemCode, string documentUoMCode)
        {
            if (string.IsNullOrEmpty(itemCode) || string.IsNullOrEmpty(documentUoMCode))
            {
                return 1.0M;
            }

            try
            {
                Item item = GetItem(itemCode);

                return GetFromInventoryQtyMultiplier(item, documentUoMCode);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return 1.0M;
            }
        }

        /// <summary>
        /// Gives the factor for converting a quantity from the item's inventory unit into the
        /// document unit. Every missing piece gives 1.0, so the quantity passes through unchanged:
        /// no item, no group (UoMGroup below 0), no inventory unit, or unknown group details.
        /// Errors thrown during the conversion, including division by zero, are caught below and
        /// also give 1.0.
        /// </summary>
        public decimal GetFromInventoryQtyMultiplier(Item item, string documentUoMCode)
        {
            try
            {
                if (item == null || item.UoMGroup < 0) //UoMGroup = -1 means there is no UoM Group defined for item - no need to convert in this case
                {
                    return 1.0M;
                }

                if (item.InventoryUoM == null) //if item doesn't have an Inventory Uom - we set the multiplier to 1 because we can't calculate otherwise
                {
                    return 1.0M;
                }

                UoMGroupDetails inventoryUoMDetails = GetUoMGroupDetails(item.UoMGroup, item.InventoryUoM.UoMCode);
                UoMGroupDetails documentUoMDetails = GetUoMGroupDetails(item.UoMGroup, documentUoMCode);

                if (inventoryUoMDetails == null || documentUoMDetails == null)
                {
                    return 1.0M;
                }

                // User-defined factors are looked up per item. A negative entry in the group
                // details means no factor and gives 1.0.
                decimal fromUdfFactor = GetUdfFactor(item.ItemCode, inventoryUoMDetails.UdfFactor);
                decimal toUdfFactor = GetUdfFactor(item.ItemCode, documentUoMDetails.UdfFactor);

                return GetConversionRate(fromUdfFactor, toUdfFactor, inventoryUoMDetails, documentUoMDetails);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return 1.0M;
            }
        }

        /// <summary>
        /// A negative entry or a failed service call gives 1.0, which leaves the conversion
        /// unchanged.
        /// </summary>
        public decimal GetUdfFactor(string itemCode, int udfFactorEntry)
        {
            if (udfFactorEntry < 0)
            {
                return 1.0M;
            }

            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetUdfFactor(AppLogic.BLRequestCtx, itemCode, udfFactorEntry);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return 1.0M;
            }
        }

        /// <summary>
        /// Converts between two units using group quantities only, with both user-defined factors
        /// set to 1.
        /// </summary>
        public decimal GetConversionRate(UoMGroupDetails fromUoMGroupDetails, UoMGroupDetails toUoMGroupDetails)
        {
            return GetConversionRate(1.0M, 1.0M, fromUoMGroupDetails, toUoMGroupDetails);
        }

        /// <summary>
        /// Each unit is reduced to base units per unit as BaseQuantity / (AlternativeQuantity *
        /// factor), and the rate is fromBase / toBase. For example, with pieces at 1/1 and boxes at
        /// 12/1: fromBase = 1, toBase = 12, and the rate from pieces to boxes is 1/12. A zero
        /// AlternativeQuantity, a zero factor or a zero toBase throws DivideByZeroException, which
        /// this method does not catch.
        /// </summary>
        public decimal GetConversionRate(decimal fromUdfFactor, decimal toUdfFactor, UoMGroupDetails fromUoMGroupDetails, UoMGroupDetails toUoMGroupDetails)
        {
            if (fromUoMGroupDetails == null || toUoMGroupDetails == null)
            {
                return 1.0M;
            }

            decimal fromBase = fromUoMGroupDetails.BaseQuantity / (fromUoMGroupDetails.AlternativeQuantity * fromUdfFactor);
            decimal toBase = toUoMGroupDetails.BaseQuantity / (toUoMGroupDetails.AlternativeQuantity * toUdfFactor);
            decimal conversionRate = fromBase / toBase;

            return conversionRate;
        }

        /// <summary>
        /// Dividing by the inventory-to-document multiplier converts back to inventory units. For
        /// example, 2 boxes with a multiplier of 1/12 gives 24 pieces, rounded to
        /// DecimalPlacesQuantities. Without a selected unit, the quantity is returned unchanged.
        /// </summary>
        public decimal SelectedUoMToInventoryUoM(string itemCode, decimal quantity)
        {
            if (AppLogic.SelectedUoMGroupDetails == null)
            {
                return quantity;
            }

            return Math.Round(quantity / GetFromInventoryQtyMultiplier(itemCode, AppLogic.SelectedUoMGroupDetails.UoMCode), AppLogic.Configuration.DecimalPlacesQuantities);
        }

        /// <summary>
        /// Same conversion as above, but for an explicit unit code instead of the selected one. An
        /// empty code gives a multiplier of 1, so the quantity comes back only rounded.
        /// </summary>
        public decimal UoMToInventoryUoM(string itemCode, decimal quantity, string uomCode)
        {
            return Math.Round(quantity / GetFromInventoryQtyMultiplier(itemCode, uomCode), AppLogic.Configuration.DecimalPlacesQuantities);
        }

        /// <summary>
        /// Looks up the exact code first. If nothing is found, it retries once with the configured
        /// prefix and suffix removed, but only when removing them changed the code. Empty input and
        /// failures return null.
        /// </summary>
        protected Item GetItem(string code)
        {
            try
            {
                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }

                Item item;
                using (LMSServices serv = new LMSServices())
                {
                    item = serv.Services.GetItem(AppLogic.BLRequestCtx, code);
                    if (item == null) //search after removing prefix-suffix from code
                    {
                        string tempCode = RemoveAffixes(code);
                        if (string.IsNullOrEmpty(tempCode) || tempCode == code)
                            return null;

                        item = serv.Services.GetItem(AppLogic.BLRequestCtx, tempCode);
                    }
                }
                return item;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Same two-step lookup as GetItem, but it can return several matches. It never returns
        /// null: empty input, no match, a null service result and errors all give an empty list.
        /// </summary>
        protected List<Item> GetItemsByCode(string code)
        {
            try
            {
                if (string.IsNullOrEmpty(code))
                {
                    return new List<Item>();
                }

                List<Item> ret;
                using (LMSServices serv = new LMSServices())
                {
                    ret = serv.Services.QueryItems(AppLogic.BLRequestCtx, new List<string>{code});
                    if (ret == null || ret.Count == 0)//search after removing prefix-suffix from code
                    {
                        string tempCode = RemoveAffixes(code);
                        if (string.IsNullOrEmpty(tempCode) || tempCode == code)
                            return new List<Item>();

                        ret = serv.Services.QueryItems(AppLogic.BLRequestCtx, new List<string> { tempCode });
                    }
                    if (ret == null)
                    {
                        ret = new List<Item>();
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return new List<BXMobileLMSData.Item>();
            }
        }

        protected void ItemFieldOnActivate(Action clearItem, Action focusItem, Action<String> setItemText, Action<string> validateTextItem)
        {
            ItemFieldOnActivate(clearItem, focusItem, setItemText, validateTextItem, false);
        }

        /// <summary>
        /// Called when a screen is activated again after GetItem opened the item selection screen.
        /// It does nothing unless that request is pending. If no item was chosen, the field is
        /// cleared and focused. Otherwise, the chosen item is shown as "code * name" and passed to
        /// validation. In finally, the request flag is always cleared. Unless skipOldItemReset is
        /// set, a non-null remembered item replaces AppLogic.SelectedItem, so the callbacks must
        /// use the chosen item before this method returns.
        /// </summary>
        protected void ItemFieldOnActivate(Action clearItem, Action focusItem, Action<String> setItemText, Action<string> validateTextItem, bool skipOldItemReset)
        {
            if (!ItemScreenRequested)
            {
                return;
            }

            try
            {
                if (AppLogic.SelectedItem == null)
                {
                    if (clearItem != null)
                    {
                        clearItem();
                    }
                    if (ItemScreenRequested && focusItem != null)
                    {
                        focusItem();
                    }
                }
                else
                {
                    if(setItemText != null)
                    {
                        setItemText(AppLogic.SelectedItem.ItemCode + " * " + AppLogic.SelectedItem.ItemName);
                    }                
                    if (validateTextItem != null)
                    {
                        validateTextItem(AppLogic.SelectedItem.ItemCode);
                    }
                }
            }
            finally
            {
                ItemScreenRequested = false;

                if (!skipOldItemReset)
                {
                    if (oldItemToSelect != null)
                    {
                        AppLogic.SelectedItem = oldItemToSelect;
                    }
                }
            }
        }

        protected bool GetItem(out Item item, Action focusOnItem, bool filterForInventoryItem)
        {
            return GetItem(out item, focusOnItem, filterForInventoryItem, false, false);
        }

        protected bool GetItem(out Item item, Action focusOnItem)
        {
            return GetItem(out item, focusOnItem, false, false, false);
        }

        /// <summary>
        /// Cancels a pending item selection. Unlike ItemFieldOnActivate, it restores the remembered
        /// selection even when that was null, because it checks oldItemWasSet. It also forgets the
        /// remembered item so the restore happens only once.
        /// </summary>
        public void UnsetItemSelectionFlag()
        {
            ItemScreenRequested = false;
            if (oldItemWasSet)
            {
                AppLogic.SelectedItem = oldItemToSelect;
                oldItemWasSet = false;
                oldItemToSelect = null;
            }
        }

        protected bool GetItem(out Item item, Action focusOnItem, bool filterForInventoryItem, bool filterForSalesItem, bool filterForPurchaseItem)
        {
            return GetItem(out item, focusOnItem, filterForInventoryItem, filterForSalesItem, filterForPurchaseItem, "ItemIDNotFound");
        }

        /// <summary>
        /// Resolves the scan held in AppLogic.Me.BarCodeDecoded to exactly one item. It returns
        /// true only in that case, and every failure shows a translated message and focuses the
        /// item field. For a batch barcode, OldItemCode is filled during decoding only when a GS1
        /// item code matched some item, so a null OldItemCode means no item was found. For other
        /// barcode types, the decoded value is looked up directly.
        /// </summary>
        protected bool GetItem(out Item item, Action focusOnItem, bool filterForInventoryItem, bool filterForSalesItem, bool filterForPurchaseItem, string errorForCodeNotFound)
        {
            item = null;

            bool isBatchCode = AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode;
            if (isBatchCode && AppLogic.Me.BarCodeDecoded.OldItemCode == null)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText(errorForCodeNotFound, AppLogic.Me.BarCodeDecoded.OldItemCode));
                if (focusOnItem != null)
                {
                    focusOnItem();
                }
                return false;
            }

            List<Item> items = GetItemsByCode(isBatchCode ? AppLogic.Me.BarCodeDecoded.OldItemCode : (AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : ""));

            if (items.Count == 0)
            {
                AppLogic.ShowErrorMessage(AppLogic.TranslateText(errorForCodeNotFound, isBatchCode ? AppLogic.Me.BarCodeDecoded.OldItemCode : AppLogic.Me.BarCodeDecoded.Value));
                if (focusOnItem != null)
                {
                    focusOnItem();
                }
                return false;
            }
            else if (items.Count > 1)
            {
                // Several matches: the scanned code and the current selection are remembered, the
                // request flag is set and the selection screen is opened. The false return here
                // means "pending", not "not found". The screen's later activation has to finish
                // the selection through ItemFieldOnActivate or cancel it through
                // UnsetItemSelectionFlag.
                mBarcode = isBatchCode ? AppLogic.Me.BarCodeDecoded.OldItemCode : (AppLogic.Me.BarCodeDecoded != null ? AppLogic.Me.BarCodeDecoded.Value : "");
                ItemScreenRequested = true;
                oldItemToSelect = AppLogic.SelectedItem;
                oldItemWasSet = true;
                AppLogic.NewItemSelectionScreen(items);
                return false;
            }
            else
            {
                // The filters are checked in order: inventory, sales, then purchase. Only the
                // first filter that fails shows its message.
                if (!items[0].IsInventoryItem)
                {
                    if (filterForInventoryItem)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemIsANonInventoryItem", items[0].ItemCode));
                        if (focusOnItem != null)
                        {
                            focusOnItem();
                        }
                        return false;
                    }
                }

                if (!items[0].IsSalesItem)
                {
                    if (filterForSalesItem)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemIsANonSalesItem", items[0].ItemCode));
                        if (focusOnItem != null)
                        {
                            focusOnItem();
                        }
                        return false;
                    }
                }

                if (!items[0].IsPurchaseItem)
                {
                    if (filterForPurchaseItem)
                    {
                        AppLogic.ShowErrorMessage(AppLogic.TranslateText("ItemIsANonPurchaseItem", items[0].ItemCode));
                        if (focusOnItem != null)
                        {
                            focusOnItem();
                        }
                        return false;
                    }
                }

                item = items[0];
                return true;
            }
        }

        /// <summary>
        /// Strips affixes only when both prefix and suffix are configured and both are present. For
        /// example, with prefix "*" and suffix "#", "*ABC#" becomes "ABC", while "*ABC" is returned
        /// unchanged. DecodeAffixes, by contrast, handles each affix on its own.
        /// </summary>
        private string RemoveAffixes(string code)
        {
            if (!string.IsNullOrEmpty(AppLogic.Configuration.BarCodePrefix) && !string.IsNullOrEmpty(AppLogic.Configuration.BarCodeSuffix))
            {
                if (code.StartsWith(AppLogic.Configuration.BarCodePrefix) && code.EndsWith(AppLogic.Configuration.BarCodeSuffix))
                {
                    code = code.Remove(0, AppLogic.Configuration.BarCodePrefix.Length);
                    code = code.Remove(code.Length - AppLogic.Configuration.BarCodeSuffix.Length, AppLogic.Configuration.BarCodeSuffix.Length);
                }
            }
            return code;
        }

        /// <summary>
        /// Bins are looked up within the employee's branch. A bin not found by its exact code is
        /// retried with the affixes removed, in the same way as GetItem.
        /// </summary>
        protected BinLocation GetBinLocation(string code)
        {
            try
            {
                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }

                BinLocation binLoc;
                using (LMSServices serv = new LMSServices())
                {
                    binLoc = serv.Services.GetBinLocation(AppLogic.BLRequestCtx, code, AppLogic.Me.Employee.BranchId);
                    if (binLoc == null) //search after removing prefix-suffix from code
                    {
                        string tempCode = RemoveAffixes(code);
                        if (string.IsNullOrEmpty(tempCode) || tempCode == code)
                            return null;

                        binLoc = serv.Services.GetBinLocation(AppLogic.BLRequestCtx, tempCode, AppLogic.Me.Employee.BranchId);
                    }
                }
                return binLoc;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// The same wrapper pattern is used by each lookup below: one short-lived LMSServices per
        /// call, and errors go to HandleException and return null.
        /// </summary>
        protected UoM GetUoM(int uomEntry)
        {
            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetUoM(AppLogic.BLRequestCtx, uomEntry);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        protected UoMGroupDetails GetUoMGroupDetails(int uomGroupEntry, string uomCode)
        {
            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetUoMGroupDetails(AppLogic.BLRequestCtx, uomGroupEntry, uomCode);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        protected UoMGroupDetails GetUoMGroupDetailsByUoM(int uomAbsEntry)
        {
            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetUoMGroupDetailsByUoM(AppLogic.BLRequestCtx, uomAbsEntry);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        protected Warehouse GetWarehouse(string warehouseCode)
        {
            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetWarehouse(AppLogic.BLRequestCtx, warehouseCode, AppLogic.Me.Employee.BranchId);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns null on failure, not an empty list, so callers need to check for null before
        /// iterating.
        /// </summary>
        protected List<Warehouse> GetWarehouses()
        {
            try
            {
                using (LMSServices serv = new LMSServices())
                {
                    return serv.Services.GetWarehouses(AppLogic.BLRequestCtx, AppLogic.Me.Employee.BranchId);
                }
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
                return null;
            }
        }
        
        /// <summary>
        /// The item is stored in AppLogic.SelectedItemForUoM for the unit selection screen to read.
        /// An unknown item code and an item without a unit of measure group both show the same
        /// warning, and no screen opens.
        /// </summary>
        protected void OpenUoMSelectionForItem(string itemCode)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                AppLogic.SelectedItemForUoM = GetItem(itemCode);
                if (AppLogic.SelectedItemForUoM == null || AppLogic.SelectedItemForUoM.UoMGroup < 0) //UoMGroup = -1 means there is no UoM Group defined for item
                {
                    AppLogic.ShowWarningMessage(AppLogic.TranslateText("ItemHasNoUoMGroupDefined", itemCode));
                    return;
                }
                AppLogic.NewUoMSelectionScreen();
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }
        
        /// <summary>
        /// The server connection is checked first, so the selection screen does not open while the
        /// server is unreachable.
        /// </summary>
        protected void OpenWarehouseSelection(bool isTargetWarehouse, bool onlyNonBinManaged)
        {
            if (!IsServerConnectionAlive())
            {
                return;
            }

            try
            {
                AppLogic.NewWarehouseSelectionScreen(isTargetWarehouse, onlyNonBinManaged);
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// While an item selection is pending, it matches against the code from the original scan
        /// (mBarcode) instead of barCodeText. On a match, it returns true, and itemUoM is resolved
        /// from the barcode's unit only when the item has a unit of measure group. Otherwise
        /// itemUoM stays null.
        /// </summary>
        protected bool BarCodeExistsForItem(Item item, string barCodeText, out UoM itemUoM)
        {
            itemUoM = null;

            if (item != null)
            {
                if (item.BarCodes.Any(barCode => barCode.BarCodeCode == (ItemScreenRequested ? mBarcode : barCodeText)))
                {
                    // item code exists in the selected UoM (if UoMGroup exists or any too otherwise)
                    BarCode itemBarCode = item.BarCodes.First(bCode => bCode.BarCodeCode == (ItemScreenRequested ? mBarcode : barCodeText));
                    if(item.UoMGroup >= 0)
                    {
                        itemUoM = GetUoM(itemBarCode.UoMAbsEntry);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the selected unit of measure to the item's inventory unit, or to null when that
        /// unit cannot be loaded. If the item code is unknown, GetItem returns null and the
        /// exception that follows goes to HandleException, which leaves SelectedUoMGroupDetails
        /// unchanged.
        /// </summary>
        protected void FillSelectedUoMGroupDetailsWithInventoryUoM(string itemCode)
        {
            try
            {
                Item item = GetItem(itemCode);
                UoM inventoryUoM = GetUoM(item.InventoryUoMEntry);
                AppLogic.SelectedUoMGroupDetails = inventoryUoM != null ? GetUoMGroupDetails(item.UoMGroup, inventoryUoM.UoMCode) : null;
            }
            catch (Exception ex)
            {
                AppLogic.HandleException(ex);
            }
        }

        /// <summary>
        /// Returns a batch number only when exactly one batch exists for the item in that bin or
        /// warehouse. Zero or several batches give null. Service errors are not caught here.
        /// </summary>
        protected string GetUniqueBatchForItemAndBinOrWarehouse(string itemCode, string binOrWarehouse)
        {
            List<Batch> batches = new List<Batch>();

            using (LMSServices serv = new LMSServices())
            {
                batches = serv.Services.QueryBatchesByBinOrWarehouse(AppLogic.BLRequestCtx, itemCode, binOrWarehouse, AppLogic.Me.Employee.BranchId);
            }

            return batches.Count == 1 ? batches[0].BatchNumber : null;
        }

        /// <summary>
        /// Does nothing once OnUnLoad has cleared Screen.
        /// </summary>
        protected void TrySetCursorToDefault()
        {
            if (Screen != null)
            {
                Screen.SetCursorToDefault();
            }
        }

        /// <summary>
        /// Returns the first item with an exactly matching code, or null when there is none.
        /// </summary>
        protected Item FindItemByItemCode(List<Item> items, string itemCode)
        {
            return items.Find(item => item.ItemCode == itemCode);
        }

        /// <summary>
        /// Empty input clears the scanning flag and returns null. When the last decoded result was
        /// a batch barcode and the input equals one of its parts, that same object is returned
        /// without decoding again or calling the item lookups in AddValue. The parts are the batch
        /// number, the only item code, the serial number, or the quantity formatted with
        /// QuantityFormat.
        /// </summary>
        protected BarCodeDecoded DecodeBarCode(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                SoundSettings.IsBarcodeScanning = false;
                return null;
            }

            SoundSettings.IsBarcodeScanning = true;

            if(AppLogic.Me.BarCodeDecoded != null)
               if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
                    if ((AppLogic.Me.BarCodeDecoded.BatchNumber == input)                   // batch number
                     || (AppLogic.Me.BarCodeDecoded.ItemCodes.Count == 1 &&                 // or item code
                      AppLogic.Me.BarCodeDecoded.ItemCodes[0] == input)
                     || (AppLogic.Me.BarCodeDecoded.SerialNumber == input)                  // or serial number
                     || (AppLogic.Me.BarCodeDecoded.Quantity.ToString(QuantityFormat) == input)) // or quantity
                                return AppLogic.Me.BarCodeDecoded;                              // -> return cached data (faster performance) 

            // If any step below throws, Value falls back to origInput. That is the text after
            // affix removal, or the raw input when DecodeAffixes itself threw.
            BarCodeDecoded ret = new BarCodeDecoded(Utility.ValueFormatInfo);
            string origInput = input;
            try
            {
                input = DecodeAffixes(input, ret); //decode and remove prefix - suffix
                origInput = input;
                // With code IDs in use, the first character must be in the range 'A' to 'X'. 'K'
                // marks a GS1-128 batch barcode and is stripped before parsing. 'P' strips three
                // leading characters. Any other letter strips one. A failed GS1 parse, or input
                // too short to strip, throws, so Value keeps the text with its code ID.
                if (AppLogic.Configuration.CodeIDType != VVCodeIDType.VVCodeIDTypeEnum.VVCodeIDTypeNotInUse) //The codeID existis in the barcode
                {
                    // strip and decode code id from barcode
                    if (input[0] >= 'A' && input[0] <= 'X') //Valid codeID
                    {
                        switch (input[0])
                        {
                            case 'K':
                                ret.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode; // Batch barcode
                                input = input.Remove(0, 1);
                                if (!TryParseGS1128BarCode(input, ret))
                                {
                                    throw new Exception("CodeID type is GS1-128, but no valid bar code found for this type.");
                                }
                                break;
                            case 'P': //family barcode
                                ret.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode; // Item Code barcode
                                input = input.Remove(0, 3);
                                break;
                            default:
                                ret.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode; // Item Code barcode
                                input = input.Remove(0, 1);
                                break;
                        }
                    }
                    else
                    {
                        ret.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeNotUsed; //Input not recognized as barCode
                        throw new Exception("No valid CodeID type found for bar code.");
                    }
                }
                else // no code ID used
                {
                    // decode  gs1-128
                    ret.Type = TryParseGS1128BarCode(input, ret) ? VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode : VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode;

                    if (string.IsNullOrEmpty(AppLogic.Configuration.BarCodePrefix) &&
                        string.IsNullOrEmpty(AppLogic.Configuration.BarCodeSuffix) &&
                        ret.NumberOfGS1Fields < 2)
                    {
                        ret.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode;
                    }
                }

                ret.Value = input;


            }
            catch (Exception)
            {
                ret.Value = origInput;
            }

            return ret;
        }

        /// <summary>
        /// Each configured affix is removed on its own. For example, with only the prefix "*" set,
        /// "*123" becomes "123". A configured affix that is missing marks the result as not a
        /// barcode and throws, and DecodeBarCode catches that and keeps the raw input.
        /// </summary>
        private string DecodeAffixes(string input, BarCodeDecoded result)
        {
            bool prefixFound = false, suffixFound = false;
            if (!string.IsNullOrEmpty(AppLogic.Configuration.BarCodePrefix))
            {
                if (input.StartsWith(AppLogic.Configuration.BarCodePrefix))
                {
                    input = input.Remove(0, AppLogic.Configuration.BarCodePrefix.Length);
                    prefixFound = true;
                }
            }

            //Decode suffix
            if (!string.IsNullOrEmpty(AppLogic.Configuration.BarCodeSuffix))
            {
                if (input.EndsWith(AppLogic.Configuration.BarCodeSuffix))
                {
                    input = input.Remove(input.Length - AppLogic.Configuration.BarCodeSuffix.Length, AppLogic.Configuration.BarCodeSuffix.Length);
                    suffixFound = true;
                }
            }
            if ((!string.IsNullOrEmpty(AppLogic.Configuration.BarCodePrefix) && !prefixFound)
               || (!string.IsNullOrEmpty(AppLogic.Configuration.BarCodeSuffix) && !suffixFound))
            {
                //Invalid bar code
                result.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeNotUsed;
                throw new Exception("Prefix/suffix not found in bar code.");
            }
            return input;
        }

        /// <summary>
        /// Separators are the ASCII group separator character plus an optional configured one.
        /// "@#@" marks that all input has been consumed and counts as success.
        /// </summary>
        private bool TryParseGS1128BarCode(string input, BarCodeDecoded result)
        {
            List<string> separators = new List<string>() { new string(Convert.ToChar(0x1d), 1) };
            if (!string.IsNullOrEmpty(AppLogic.Configuration.GS1128Separator))
                separators.Add(AppLogic.Configuration.GS1128Separator);
            if (input == "@#@") //end of GS1-128 code reached
                return true;
            string myKey = string.Empty;
            string myValue = string.Empty;
            // One pass walks the application identifier list in order. Each identifier whose code
            // starts the remaining text consumes its value, and the pass then continues with the
            // identifiers after it. A variable-length value ends at the earliest separator.
            // Without a separator, it takes the whole remainder if that is no longer than the
            // maximum length. For example, "LOT7", then a separator, then "X" gives "LOT7" and
            // leaves "X".
            foreach (BarCodeDecoded.ApplicationIdentifier ai in BarCodeDecoded.ApplicationIdentifiers)
            {
                if (input == "@#@") //end of GS1-128 code reached
                    return true;
                if (input.StartsWith(ai.Code))
                {
                    myKey = ai.Code;
                    input = input.Remove(0, myKey.Length);
                    if (ai.IsDataLengthVariable)
                    {
                        if (separators.Select(x => new { chars = x, index = input.IndexOf(x) }).Where(x => x.index > -1).OrderBy(x => x.index).FirstOrDefault() != null)
                        {
                            var sep = separators.Select(x => new { chars = x, index = input.IndexOf(x) }).Where(x => x.index > -1).OrderBy(x => x.index).FirstOrDefault();
                            myValue = input.Substring(0, sep.index);
                            AddValue(result, ai.Code, myValue);
                            input = input.Remove(0, myValue.Length + sep.chars.Length);
                            if (string.IsNullOrEmpty(input))
                                input = "@#@";
                            continue;
                        }
                        if (input.Length <= ai.DataLength && input.Length > 0)
                        {
                            myValue = input;
                            AddValue(result, ai.Code, myValue);
                            input = input.Remove(0, myValue.Length);
                            if (string.IsNullOrEmpty(input))
                                input = "@#@";
                            continue;
                        }
                        result.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode;
                        return false;
                    }
                    // A fixed-length value takes exactly DataLength characters. A shorter
                    // remainder makes Substring throw, and that exception leaves this method.
                    myValue = input.Substring(0, ai.DataLength);
                    if (myValue.Length > 0)
                    {
                        AddValue(result, ai.Code, myValue);
                        input = input.Remove(0, myValue.Length);
                        if (string.IsNullOrEmpty(input))
                            input = "@#@";
                        continue;
                    }
                    result.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode;
                    return false;
                }
            }

            // If a whole pass matched nothing, the text is not GS1-128, which sets the type to
            // item code. Otherwise the parse restarts on the remainder, and the recursion ends at
            // the "@#@" marker or at a pass with no match. Fields added in earlier passes stay in
            // the result even when a later pass fails.
            if (string.IsNullOrEmpty(myKey))
            {
                result.Type = VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeItemCode;
                return false;
            }
            return TryParseGS1128BarCode(input, result);
        }

        /// <summary>
        /// Values for the item code identifiers "01", "02" and "241" are looked up as items, with
        /// the affix-stripped retry, and the list of matching item codes is stored. OldItemCode is
        /// set to the scanned value only when at least one item matched, which is what GetItem
        /// checks. Other identifiers store their raw text. If BarCodeDecoded rejects the
        /// identifier, this throws, which ends the parse.
        /// </summary>
        private void AddValue(BarCodeDecoded barCode, string aiCode, string value)
        {
            bool ret = false;
            List<string> itemCodeAI = new List<string>() { "01", "02", "241" };
            
            if (itemCodeAI.Contains(aiCode))
            {
                List<Item> items = GetItemsByCode(value);
                if (items != null)
                {
                    if (items.Count > 0)
                    {
                        barCode.OldItemCode = value;
                    }
                }
                else
                {
                    items = new List<Item>();
                }
                ret = barCode.AddValue(aiCode, items.Select(x => x.ItemCode).ToList());
            }
            else
            {
                ret = barCode.AddValue(aiCode, value);
            }

            if (!ret)
                throw new Exception("AI code '" + aiCode + "' not supported.");
        }

        /// <summary>
        /// Only screens registered by SetupCustomizationForPage are handled. An unregistered
        /// screen, a null result or a result with an empty message returns true whatever its type.
        /// Errors show a message box and return false. Warning and information results are both
        /// shown through ShowInformationMessage and return true. A yes/no result returns the user's
        /// answer.
        /// </summary>
        public bool Customization_Event(string screenID, string eventName, IMScreenCustomizationServices targetScreen)
        {
            if (AppLogic.CustomScreens.ContainsKey(screenID))
            {
                CustomizationEventResult result = AppLogic.CustomizationManager.HandleCustomizationEvent(AppLogic.CustomPageInfo[screenID], eventName, AppLogic.CustomScreens[screenID], this, targetScreen);
                if (result != null && !string.IsNullOrEmpty(result.Message))
                {
                    switch (result.ResultType)
                    {
                        case CustomizationEventResultType.Error:
                        case CustomizationEventResultType.ErrorWithMessageBox:
                            AppLogic.ScreenFactory.ShowErrorMessage(result.Message, "");
                            return false;
                        case CustomizationEventResultType.Success:
                            return true;
                        case CustomizationEventResultType.SuccessWithWarningText:
                        case CustomizationEventResultType.SuccessWithWarningMessageBox:
                            AppLogic.ScreenFactory.ShowInformationMessage(result.Message, "");
                            return true;
                        case CustomizationEventResultType.SuccessWithInformationText:
                        case CustomizationEventResultType.SuccessWithInformationMessageBox:
                            AppLogic.ScreenFactory.ShowInformationMessage(result.Message,"");
                            return true;
                        case CustomizationEventResultType.YesNoMessageBox:
                            return AppLogic.ScreenFactory.ShowYesNoMessageBox(result.Message);
                        default:
                            return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both AppLogic.Me and this instance are passed, so the returned values can come from
        /// either object.
        /// </summary>
        public Dictionary<string, object> Customization_GetALObjectValues(string screenID)
        {
            return AppLogic.CustomizationManager.GetALObjectValuesByAttributes(new object[] { AppLogic.Me, this }, screenID);
        }

        public List<string> Customization_InternalDataRepeaterEvent(string screenID, string eventName)
        {
            return null;
        }
    }
}
