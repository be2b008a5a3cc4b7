/*
 * Implements the client side of the LMS service interface. Most public methods turn their
 * arguments into either a relative path (a controller prefix from the top of the class, usually
 * followed by a query string from CreateQueryParameters) or a request body, and pass it to the
 * inherited Get, Post or Put with the expected result type. Lookups of items, units, unit groups,
 * group details, warehouses, bin locations and customization data first check one static
 * ClientCacheClass shared by all instances. Non-null server results are stored there until
 * ClearAllCaches or ClearCache replaces them. Document posts mostly fill a PostDocumentsParams
 * object, and several calls on one controller differ only in flags or constant dummy parameters.
 */
using System;
using System.Collections.Generic;
using BXMobileLMSData;
using BxServiceClientLib;
using BXMobileLMSServices;
using BLServicesBaseInterfaces;
using BxServiceCommon.Data;
using BXMobileLMSData.Enums;
using System.Globalization;
using BxServiceClientLib.JSON;

namespace BXMobileLMSClient
{
    /// <summary>
    /// No method here reads its BLRequestContext argument. The service URL, access token, company,
    /// credentials, language, device and process identity are handed to the base class by the
    /// constructor, and every request goes through the inherited Get, Post, Put or TestSpeed
    /// helpers. The item, unit and warehouse caches are static, so they are not tied to one
    /// instance.
    /// </summary>
    public class LMSClient : BxServiceClientBase, BXMobileLMSServices.ILMSServices
    {
        #region Control Constants

        /// <summary>
        /// Controller path prefixes. Most end in a slash so that a query string from
        /// CreateQueryParameters, or the literal "0" in PrepareMobileTransactionHead, can be
        /// appended directly. Where many calls share one prefix, only the result type, the
        /// parameter names or the body fields tell them apart.
        /// </summary>
        public const string CTR_APRESERVEINVOICES = "bxmobilelmsapreserveinvoices/";
        public const string CTR_ARINVOICES = "bxmobilelmsarinvoices/";
        public const string CTR_ARRESERVEINVOICES = "bxmobilelmsarreserveinvoices/";
        public const string CTR_BATCHES = "bxmobilelmsbatches/";
        public const string CTR_BINLOCATION = "bxmobilelmsbinlocation/";
        public const string CTR_BUSINESSPARTNERS = "bxmobilelmsbusinesspartners/";
        public const string CTR_BUSINESSPLACES = "bxmobilelmsbusinessplaces/";
        /// <summary>
        /// Shared by the start-up and configuration reads, server time, Quit, RemoveFavourites and
        /// every speed test. GetStartUpConfiguration uses it bare; the others add a distinguishing
        /// query or body.
        /// </summary>
        public const string CTR_COMMON = "bxmobilelmscommon/";
        public const string CTR_FEEDBACK = "bxmobilelmsfeedback/";
        public const string CTR_CREDITNOTES = "bxmobilelmscreditnotes/";
        public const string CTR_CUSTOMIZATION = "bxmobilelmscustomization/";
        /// <summary>
        /// ExecuteUserQuery posts here. The batch, serial and package number generators and the
        /// pricing lookup use the separate CTR_USERQUERIES prefix instead.
        /// </summary>
        public const string CTR_CUSTOMUSERQUERY = "bxmobilelmsuserquery/";
        public const string CTR_DATABASES = "bxmobilelmsdatabases/";
        public const string CTR_DELIVERIES = "bxmobilelmsdeliveries/";
        public const string CTR_DOCUMENTDRAFTS = "bxmobilelmsdocumentdrafts/";
        public const string CTR_EMPLOYEE = "bxmobilelmsemployee/";
        public const string CTR_FREEGOODSRECEIPTPOS = "bxmobilelmsfreegoodsreceiptpos/";
        public const string CTR_GOODSRECEIPTPOS = "bxmobilelmsgoodsreceiptpos/";
        /// <summary>
        /// Serves both posting purchase returns and reading goods return requests, their lines and
        /// their head codes. Post versus Get, and the query-parameter names, separate these uses.
        /// </summary>
        public const string CTR_PURCHASERETURNS = "bxmobilelmspurchasereturns/";
        public const string CTR_INVENTORYTRANSACTIONS = "bxmobilelmsinventorytransactions/";
        /// <summary>
        /// Unlike most prefixes this one has no trailing slash. In this class it is only passed
        /// unchanged to Post as a bare path and is never joined with query parameters.
        /// </summary>
        public const string CTR_ISSUEFORPRODUCTIONS = "bxmobilelmsissueforproductions";
        public const string CTR_ITEMS = "bxmobilelmsitems/";
        public const string CTR_MOBILEPICKINGS = "bxmobilelmsmobilepickings/";
        /// <summary>
        /// The busiest prefix. Head and line preparation, deletions, head-code lookups, document
        /// numbers and the conversion of prepared transactions into stocks, transfers and pending
        /// documents all go through it. They are told apart only by parameter names, dummy names
        /// and result types.
        /// </summary>
        public const string CTR_MOBILETRANSACTIONS = "bxmobilelmsmobiletransactions/";
        public const string CTR_PICKLISTS = "bxmobilelmspicklists/";
        /// <summary>
        /// PrintLabels and GetActivePrintersByEmployeeID use this prefix, while UserPrinting posts
        /// to CTR_USERPRINTING.
        /// </summary>
        public const string CTR_PRINTING = "bxmobilelmsprinting/";
        public const string CTR_PRODUCTIONORDERS = "bxmobilelmsproductionorders/";
        public const string CTR_PURCHASEORDERS = "bxmobilelmspurchaseorders/";
        /// <summary>
        /// Also has no trailing slash. It is used only by PostReceiptFromProduction, as a bare Post
        /// path.
        /// </summary>
        public const string CTR_RECEIPTFROMPRODUCTIONS = "bxmobilelmsreceiptfromproductions";
        /// <summary>
        /// Used only by PostReturnComponents, as a bare Post path, so the missing slash never meets
        /// a query string here.
        /// </summary>
        public const string CTR_RETURNCOMPONENTS = "bxmobilelmsreturncomponents";
        public const string CTR_SALESORDERS = "bxmobilelmssalesorders/";
        public const string CTR_SALESRETURNS = "bxmobilelmssalesreturns/";
        public const string CTR_SALESRETURNREQUESTS = "bxmobilelmssalesreturnrequests/";
        public const string CTR_SERIALNUMBERS = "bxmobilelmsserialnumbers/";
        public const string CTR_STOCKS = "bxmobilelmsstocks/";
        public const string CTR_STOCKTRANSFERREQUESTS = "bxmobilelmsstocktransferrequests/";
        public const string CTR_STOCKTRANSFERS = "bxmobilelmsstocktransfers/";
        public const string CTR_UOMS = "bxmobilelmsuoms/";
        public const string CTR_UOMGROUPDETAILS = "bxmobilelmsuomgroupdetails/";
        public const string CTR_UOMGROUPS = "bxmobilelmsuomgroups/";
        public const string CTR_USERPRINTING = "bxmobilelmsuserprinting/";
        public const string CTR_USERQUERIES = "bxmobilelmsuserqueries/";
        public const string CTR_WAREHOUSEITEM = "bxmobilelmswarehouseitem/";
        public const string CTR_WAREHOUSE = "bxmobilelmswarehouse/";
        public const string CTR_DIAGNOSTICLOG = "bxmobilelmsdiagnosticlog/";
        /// <summary>
        /// Both file-service calls use this prefix. GetFileList sends companyDb; GetFileContent
        /// sends companyDb and pathName.
        /// </summary>
        public const string CTR_AUDIOFILE = "bxmobilelmsaudiofile/";

        #endregion Control Constants

        #region Client Cache

        /// <summary>
        /// Holds one dictionary per cached lookup. Each Get method returns null on a miss instead
        /// of throwing, although a null string key makes ContainsKey throw ArgumentNullException.
        /// Each Add method skips null values, so a lookup the server answered with nothing is not
        /// remembered and is asked again next time. Dictionary.Add throws ArgumentException if the
        /// key is already present.
        /// </summary>
        public class ClientCacheClass
        {
            /// <summary>
            /// Keyed by the item code exactly as passed to LMSClient.GetItem. The default string
            /// comparer is case-sensitive, so "a1" and "A1" are cached as separate entries.
            /// </summary>
            public Dictionary<string, Item> ItemCache = new Dictionary<string, Item>();
            /// <summary>
            /// Keyed by the composite string built in LMSClient.GetUoMGroupDetails: the group entry
            /// and the unit code joined by a vertical bar. For example, 12 and "PCS" give "12|PCS".
            /// </summary>
            public Dictionary<string, UoMGroupDetails> UoMGroupDetailsCache = new Dictionary<string, UoMGroupDetails>();
            /// <summary>
            /// Keyed by unit absolute entry and filled only by GetUoMGroupDetailsByUoM. It is
            /// independent of the string-keyed dictionary above, so the same details may be fetched
            /// and stored twice, once under each key style.
            /// </summary>
            public Dictionary<int, UoMGroupDetails> UoMGroupDetailsByUoMCache = new Dictionary<int, UoMGroupDetails>();
            /// <summary>
            /// Maps a unit group entry to the whole list of its details. A stored empty list counts
            /// as a hit, because only null is treated as a miss.
            /// </summary>
            public Dictionary<int, List<UoMGroupDetails>> UoMGroupDetailsListCache = new Dictionary<int, List<UoMGroupDetails>>();
            /// <summary>
            /// Keyed by warehouse code alone. The branchId that LMSClient.GetWarehouse receives is
            /// not part of the key.
            /// </summary>
            public Dictionary<string, Warehouse> WarehouseCache = new Dictionary<string, Warehouse>();
            /// <summary>
            /// Keyed by the exact sinceDate value. DateTime equality compares ticks and ignores
            /// Kind, so dates differing by a millisecond are separate entries, while a local and a
            /// UTC value with equal ticks share one. The request's expandFileData flag is not part
            /// of the key.
            /// </summary>
            public Dictionary<DateTime, CustomizationData> CustomizationDataCache = new Dictionary<DateTime, CustomizationData>();
            /// <summary>
            /// Keyed by the unit entry number passed to LMSClient.GetUoM.
            /// </summary>
            public Dictionary<int, UoM> UoMCache = new Dictionary<int, UoM>();
            /// <summary>
            /// Keyed by the unit group entry passed to LMSClient.GetUoMGroup.
            /// </summary>
            public Dictionary<int, UoMGroup> UoMGroupCache = new Dictionary<int, UoMGroup>();
            /// <summary>
            /// Keyed by bin code alone. The branchId passed to LMSClient.GetBinLocation is not part
            /// of the key.
            /// </summary>
            public Dictionary<string, BinLocation> BinLocationCache = new Dictionary<string, BinLocation>();

            /// <summary>
            /// Looks the key up twice, once with ContainsKey and once with the indexer, and returns
            /// null when it is absent. LMSClient.GetItem treats that null as a miss.
            /// </summary>
            public Item GetItem(string itemCode)
            {
                if (ItemCache.ContainsKey(itemCode))
                {
                    return ItemCache[itemCode];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null item is dropped silently. A second Add for a key already present throws,
            /// which LMSClient.GetItem avoids by adding only after its own lookup missed.
            /// </summary>
            public void AddItem(string itemCode, Item item)
            {
                if (item == null) return;
                else
                {
                    ItemCache.Add(itemCode, item);
                }
            }

            /// <summary>
            /// Expects the "entry|code" composite key, not a bare unit code.
            /// </summary>
            public UoMGroupDetails GetUoMGroupDetails(string uomGrDetCode)
            {
                if (UoMGroupDetailsCache.ContainsKey(uomGrDetCode))
                {
                    return UoMGroupDetailsCache[uomGrDetCode];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Adds under the composite key. A null value is ignored, and a duplicate key throws
            /// from Dictionary.Add.
            /// </summary>
            public void AddUoMGroupDetails(string uomGrDetCode, UoMGroupDetails uomGrDet)
            {
                if (uomGrDet == null) return;
                else
                {
                    UoMGroupDetailsCache.Add(uomGrDetCode, uomGrDet);
                }
            }

            /// <summary>
            /// Lookup by unit absolute entry, separate from the composite-key dictionary.
            /// </summary>
            public UoMGroupDetails GetUoMGroupDetailsByUoM(int uomAbsEntry)
            {
                if (UoMGroupDetailsByUoMCache.ContainsKey(uomAbsEntry))
                {
                    return UoMGroupDetailsByUoMCache[uomAbsEntry];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null value is ignored, so units the server does not resolve are fetched again on
            /// each call.
            /// </summary>
            public void AddUoMGroupDetailsByUoM(int uomAbsEntry, UoMGroupDetails uomGrDet)
            {
                if (uomGrDet == null) return;
                else
                {
                    UoMGroupDetailsByUoMCache.Add(uomAbsEntry, uomGrDet);
                }
            }

            /// <summary>
            /// Returns the stored list object itself. A caller that changes the returned list
            /// therefore changes what every later hit for that group returns.
            /// </summary>
            public List<UoMGroupDetails> GetUoMGroupDetailsList(int uomGroupEntry)
            {
                if (UoMGroupDetailsListCache.ContainsKey(uomGroupEntry))
                {
                    return UoMGroupDetailsListCache[uomGroupEntry];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Stores the list reference passed in. An empty list is stored because only null is
            /// rejected.
            /// </summary>
            public void AddUoMGroupDetailsList(int uomGroupEntry, List<UoMGroupDetails> uomGrDetList)
            {
                if (uomGrDetList == null) return;
                else
                {
                    UoMGroupDetailsListCache.Add(uomGroupEntry, uomGrDetList);
                }
            }

            /// <summary>
            /// Lookup by warehouse code. It returns null on a miss; a null code throws in
            /// ContainsKey.
            /// </summary>
            public Warehouse GetWarehouse(string warehouseCode)
            {
                if (WarehouseCache.ContainsKey(warehouseCode))
                {
                    return WarehouseCache[warehouseCode];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null warehouse is ignored; a duplicate code throws from Dictionary.Add.
            /// </summary>
            public void AddWarehouse(string warehouseCode, Warehouse wh)
            {
                if (wh == null) return;
                else
                {
                    WarehouseCache.Add(warehouseCode, wh);
                }
            }

            /// <summary>
            /// Matches only on an equal DateTime value, as described for the dictionary.
            /// </summary>
            public CustomizationData GetCustomizationData(DateTime sinceDate)
            {
                if (CustomizationDataCache.ContainsKey(sinceDate))
                {
                    return CustomizationDataCache[sinceDate];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null customization result is ignored, so an empty server answer for a date is
            /// requested again next time.
            /// </summary>
            public void AddCustomizationData(DateTime sinceDate, CustomizationData data)
            {
                if (data == null) return;
                else
                {
                    CustomizationDataCache.Add(sinceDate, data);
                }
            }

            /// <summary>
            /// Lookup by unit entry. An int key cannot be null, so this never throws for a missing
            /// key.
            /// </summary>
            public UoM GetUoM(int uomEntry)
            {
                if (UoMCache.ContainsKey(uomEntry))
                {
                    return UoMCache[uomEntry];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null unit is ignored; a duplicate entry throws from Dictionary.Add.
            /// </summary>
            public void AddUoM(int uomEntry, UoM uom)
            {
                if (uom == null) return;
                else
                {
                    UoMCache.Add(uomEntry, uom);
                }
            }

            /// <summary>
            /// Lookup by unit group entry, returning null on a miss.
            /// </summary>
            public UoMGroup GetUoMGroup(int uomGroupEntry)
            {
                if (UoMGroupCache.ContainsKey(uomGroupEntry))
                {
                    return UoMGroupCache[uomGroupEntry];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null group is ignored; a duplicate entry throws.
            /// </summary>
            public void AddUoMGroup(int uomGroupEntry, UoMGroup uomGroup)
            {
                if (uomGroup == null) return;
                else
                {
                    UoMGroupCache.Add(uomGroupEntry, uomGroup);
                }
            }

            /// <summary>
            /// Lookup by bin code alone, returning null on a miss; a null code throws in
            /// ContainsKey.
            /// </summary>
            public BinLocation GetBinLocation(string binCode)
            {
                if (BinLocationCache.ContainsKey(binCode))
                {
                    return BinLocationCache[binCode];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A null bin is ignored; a duplicate code throws from Dictionary.Add.
            /// </summary>
            public void AddBinLocation(string binCode, BinLocation bin)
            {
                if (bin == null) return;
                else
                {
                    BinLocationCache.Add(binCode, bin);
                }
            }
        }

        /// <summary>
        /// Static, so every LMSClient instance in the process shares it, and none of its keys
        /// include company or user. A client built for one company therefore sees entries cached by
        /// another. The field is protected, so subclasses read and write the same shared cache.
        /// </summary>
        protected static ClientCacheClass ClientCache = new ClientCacheClass();

        #endregion Client Cache

        #region Public Static Method

        /// <summary>
        /// Replaces the whole cache object, dropping all nine dictionaries at once instead of
        /// clearing them one by one. Code that still holds the old ClientCacheClass keeps its old
        /// entries.
        /// </summary>
        public static void ClearAllCaches()
        {
            ClientCache = new ClientCacheClass();
        }

        /// <summary>
        /// Resets only the dictionaries of the given type, compared by exact Type equality.
        /// typeof(UoMGroupDetails) clears both the composite-key and the by-unit caches, while the
        /// per-group lists need typeof(List&lt;UoMGroupDetails&gt;). Any other type, including a
        /// base or derived type of these, matches no branch and clears nothing.
        /// </summary>
        public static void ClearCache(Type type)
        {
            if (type == typeof(BinLocation))
            {
                ClientCache.BinLocationCache = new Dictionary<string, BinLocation>();
            }
            else if (type == typeof(CustomizationData))
            {
                ClientCache.CustomizationDataCache = new Dictionary<DateTime, CustomizationData>();
            }
            else if (type == typeof(Item))
            {
                ClientCache.ItemCache = new Dictionary<string, Item>();
            }
            else if (type == typeof(UoM))
            {
                ClientCache.UoMCache = new Dictionary<int, UoM>();
            }
            else if (type == typeof(UoMGroup))
            {
                ClientCache.UoMGroupCache = new Dictionary<int, UoMGroup>();
            }
            else if (type == typeof(UoMGroupDetails))
            {
                // Both of these dictionaries hold UoMGroupDetails values, so one type argument
                // resets them together.
                ClientCache.UoMGroupDetailsCache = new Dictionary<string, UoMGroupDetails>();
                ClientCache.UoMGroupDetailsByUoMCache = new Dictionary<int, UoMGroupDetails>();
            }
            else if (type == typeof(List<UoMGroupDetails>))
            {
                // Only the list cache keyed by group entry is reset here; the single-details
                // caches keep their entries.
                ClientCache.UoMGroupDetailsListCache = new Dictionary<int, List<UoMGroupDetails>>();
            }
            else if (type == typeof(Warehouse))
            {
                // After this, GetWarehouse queries the server again for every code until the cache
                // is refilled.
                ClientCache.WarehouseCache = new Dictionary<string, Warehouse>();
            }
        }

        #region Diagnostic Logging

        /// <summary>
        /// Read only by the constructor. An instance copies it when DiagnosticLoggingEnabled is
        /// true at that moment, so setting it later does not affect clients already built.
        /// </summary>
        public static Action<string> TheDiagnosticLoggerMethod = null;

        /// <summary>
        /// Checked once per construction, not per call. Turning it off afterwards leaves existing
        /// instances with the logger they already copied.
        /// </summary>
        public static bool DiagnosticLoggingEnabled = false;

        #endregion Diagnostic Logging

        #endregion Public Static Method

        #region Construction

        /// <summary>
        /// All nine connection values go straight to the base class in the order they are received.
        /// The body only decides whether this instance gets the static logger.
        /// </summary>
        public LMSClient(System.Uri serviceURL, string accessToken, string company, string username, string password,
            string isoLanguage, string deviceID, string processID, string processUser)
            : base(serviceURL, accessToken,
            company, username, password,
            isoLanguage, deviceID, processID, processUser)
        {
            if (DiagnosticLoggingEnabled)
            {
                // Copies the delegate current at construction time. It is null if
                // TheDiagnosticLoggerMethod was never set, even with logging enabled.
                this.DiagnosticLoggerMethod = TheDiagnosticLoggerMethod;
            }
        }

        #endregion Construction

        #region BLServicesBase Implementation

        /// <summary>
        /// Calls the common prefix with no query string and returns the typed AdminInfo result as
        /// object, to match the interface's return type.
        /// </summary>
        public object GetStartUpConfiguration(BLRequestContext request)
        {
            return Get<AdminInfo>(CTR_COMMON);
        }

        public BXMobileLMSData.Configuration GetConfiguration(BLRequestContext request)
        {
            // The constant dummy=1 query is the only thing separating this request from
            // GetStartUpConfiguration's bare call on the same prefix, and it asks for a
            // Configuration result.
            return Get<BXMobileLMSData.Configuration>(CTR_COMMON + CreateQueryParameters("dummy", "1"));
        }

        public DateTime GetServerTime(BLRequestContext request)
        {
            // Same pattern with a constant timeDummy parameter; the answer is requested as a
            // DateTime.
            return Get<DateTime>(CTR_COMMON + CreateQueryParameters("timeDummy", "1"));
        }

        public bool IsConnectionAlive(BLServicesBaseInterfaces.BLRequestContext request)
        {
            // Answers true locally without sending any request, so its result never depends on the
            // server.
            return true;
        }

        public bool Quit(BLServicesBaseInterfaces.BLRequestContext request)
        {
            // Sends the constant dummyUser=dummy parameter. No user identity from the caller is
            // added, and the boolean comes back from the server.
            return Get<bool>(CTR_COMMON + CreateQueryParameters("dummyUser", "dummy"));
        }

        public bool SaveFeedbackDataToDatabase(BLRequestContext request, ClientFeedbackData clientFeedbackData)
        {
            // Posts the feedback object as the body and returns the server's boolean.
            return Post<bool>(CTR_FEEDBACK, clientFeedbackData);
        }

        #endregion BLServicesBase Implementation

        #region Helper Methods

        /// <summary>
        /// Returns an empty list, never null, for a null dictionary, so callers that pass null
        /// still send a non-null UserFieldData. Each entry is run through
        /// UserQueryNamedParameterUtil.Serialize, and its Name, Type and Value are copied into a
        /// UserFieldNamedParameter. The entries keep the dictionary's enumeration order.
        /// </summary>
        protected List<UserFieldNamedParameter> ConvertToUserFieldData(Dictionary<string, object> userFields)
        {
            List<UserFieldNamedParameter> result = new List<UserFieldNamedParameter>();

            if (userFields == null)
            {
                return result;
            }

            foreach (string key in userFields.Keys)
            {
                UserQueryNamedParameter userFieldParam = UserQueryNamedParameterUtil.Serialize(key, userFields[key]);

                // Only Name, Type and Value are carried over from the serialized query parameter;
                // no other member of it is copied.
                result.Add(new UserFieldNamedParameter { Name = userFieldParam.Name, Type = userFieldParam.Type, Value = userFieldParam.Value });
            }

            return result;
        }

        /// <summary>
        /// Joins entry numbers with commas, formatting each with the invariant culture. For [3, 17,
        /// 42] the loop builds "3,17,42," and the trim gives "3,17,42". A null or empty list yields
        /// an empty string, and the callers still send that as the docEntries value. Order and
        /// duplicates are kept as given.
        /// </summary>
        private string GetStringFromList(List<int> docEntriesInt)
        {
            string docEntriesString = string.Empty;
            if (docEntriesInt != null)
            {
                foreach (int docEntry in docEntriesInt)
                {
                    docEntriesString += docEntry.ToString(CultureInfo.InvariantCulture) + ",";
                }

                // Guards the trim. With no entries the string is empty, and Substring(0, -1) would
                // throw ArgumentOutOfRangeException.
                if (docEntriesString.Length > 0)
                {
                    docEntriesString = docEntriesString.Substring(0, docEntriesString.Length - 1);
                }
            }

            return docEntriesString;
        }

        #endregion Helper Methods

        #region BXMobileLMSServices.ILMSServices Implementation

        #region AP reserve invoice

        /// <summary>
        /// Reads one AP reserve invoice header by document number within a branch. Its lines come
        /// from GetAPReserveInvoiceLines, which is keyed by docEntry rather than by this docNumber.
        /// </summary>
        public APReserveInvoice GetAPReserveInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<APReserveInvoice>(CTR_APRESERVEINVOICES + CreateQueryParameters(
                "docNumber", docNumber,
                "branchId", branchId));
        }

        public List<APReserveInvoiceLine> GetAPReserveInvoiceLines(BLRequestContext request, int docEntry)
        {
            // Sends only docEntry. Unlike the AR invoice and AR reserve invoice line reads, it
            // sends no branchId.
            return Get<List<APReserveInvoiceLine>>(CTR_APRESERVEINVOICES + CreateQueryParameters(
                "docEntry", docEntry));
        }
        #endregion

        #region AR invoice

        /// <summary>
        /// Paged search. Every filter is handed to CreateQueryParameters even when the caller
        /// leaves it at zero, null or a default DateTime, and how such values are treated is up to
        /// CreateQueryParameters and the server. pageNum picks the page of the PagingResult.
        /// </summary>
        public PagingResult GetOpenARInvoices(BLRequestContext bLRequestContext, int docNumber, string customerCode, DateTime dueDate, string itemCode, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_ARINVOICES + CreateQueryParameters(
                "docNumber", docNumber,
                "customerCode", customerCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Lines are read by docEntry and branch, unlike the header read below, which uses the
        /// document number.
        /// </summary>
        public List<ARInvoiceLine> GetARInvoiceLines(BLRequestContext request, int docEntry, int branchId)
        {
            return Get<List<ARInvoiceLine>>(CTR_ARINVOICES + CreateQueryParameters(
                "docEntry", docEntry,
                "branchId", branchId));
        }

        /// <summary>
        /// Uses the same docNumber and branchId parameter names as GetAPReserveInvoice, but on the
        /// AR invoices prefix.
        /// </summary>
        public ARInvoice GetARInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<ARInvoice>(CTR_ARINVOICES + CreateQueryParameters(
                "docNumber", docNumber,
                "branchId", branchId));
        }

        #endregion

        #region AR reserve invoice

        /// <summary>
        /// Header read by document number and branch, paired with GetARReserveInvoiceLines, which
        /// is keyed by docEntry.
        /// </summary>
        public ARReserveInvoice GetARReserveInvoice(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<ARReserveInvoice>(CTR_ARRESERVEINVOICES + CreateQueryParameters(
                "docNumber", docNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// Sends docEntry and branchId to the AR reserve invoices prefix and expects a list of
        /// lines.
        /// </summary>
        public List<ARReserveInvoiceLine> GetARReserveInvoiceLines(BLRequestContext request, int docEntry, int branchId)
        {
            return Get<List<ARReserveInvoiceLine>>(CTR_ARRESERVEINVOICES + CreateQueryParameters(
                "docEntry", docEntry,
                "branchId", branchId));
        }

        #endregion

        #region AssignBatchForLine

        /// <summary>
        /// Reads one batch by item and batch number; no branch is sent.
        /// </summary>
        public Batch GetBatch(BLRequestContext request, string itemCode, string batchNumber)
        {
            return Get<Batch>(CTR_BATCHES + CreateQueryParameters(
                "itemCode", itemCode,
                "batchNumber", batchNumber));
        }

        /// <summary>
        /// binOrWarehouse is a single parameter holding either a bin code or a warehouse code, sent
        /// together with item and branch.
        /// </summary>
        public List<Batch> QueryBatchesByBinOrWarehouse(BLRequestContext request, string itemCode, string binOrWarehouse, int branchId)
        {
            return Get<List<Batch>>(CTR_BATCHES + CreateQueryParameters(
                "itemCode", itemCode,
                "binOrWarehouse", binOrWarehouse,
                "branchId", branchId));
        }
        #endregion

        #region BinLocation

        /// <summary>
        /// A state-changing call issued through Get; the boolean comes from the server. The cached
        /// BinLocation for binCode is not touched, so GetBinLocation may return the earlier copy
        /// until ClearCache(typeof(BinLocation)) or ClearAllCaches runs.
        /// </summary>
        public bool SetBinLocationLock(BLRequestContext request, string binCode, bool enable)
        {
            return Get<bool>(CTR_BINLOCATION + CreateQueryParameters(
                "binCode", binCode,
                "enable", enable));
        }

        /// <summary>
        /// Posts the bin code with the converted user fields. Like the lock call, it leaves the
        /// client-side BinLocation cache as it was.
        /// </summary>
        public bool SetBinLocation(BLRequestContext request, string binCode, Dictionary<string, object> userFields)
        {
            return Post<bool>(CTR_BINLOCATION, new PostDocumentsParams() { BinLocationCode = binCode, UserFieldData = ConvertToUserFieldData(userFields) });
        }

        /// <summary>
        /// Returns the cached entry when one exists for code, whatever branchId is. Otherwise it
        /// queries with both values and caches a non-null result under code alone. Example: a call
        /// for "A-01" in branch 1 caches that bin, and a later call for "A-01" in branch 2 returns
        /// the branch-1 object without a request.
        /// </summary>
        public BinLocation GetBinLocation(BLRequestContext request, string code, int branchId)
        {
            // used at least for validations
            if (ClientCache.GetBinLocation(code ) != null)
            {
                return ClientCache.GetBinLocation(code);
            }

            // query server
            BinLocation ret = Get<BinLocation>(CTR_BINLOCATION + CreateQueryParameters(
                "code", code,
                "branchId", branchId));
            // cache
            ClientCache.AddBinLocation(code, ret);
            // A null result is returned but not cached, so an unknown bin code reaches the server
            // on every call.
            return ret;
        }

        /// <summary>
        /// Returns the server's count of bins matching the mask in the branch; this count is not
        /// cached.
        /// </summary>
        public int GetBinLocationsNumberForBinCodeMask(BLRequestContext request, string binCodeMask, int branchId)
        {
            return Get<int>(CTR_BINLOCATION + CreateQueryParameters(
                "binCodeMask", binCodeMask,
                "branchId", branchId));
        }
        #endregion

        #region BusinessPartner

        /// <summary>
        /// GetCustomer and GetSupplier send the same cardCode and differ only in the dummy
        /// parameter name, customerDummy versus supplierDummy, which always carries 0.
        /// </summary>
        public BusinessPartner GetCustomer(BLRequestContext request, string cardCode)
        {
            return Get<BusinessPartner>(CTR_BUSINESSPARTNERS + CreateQueryParameters(
                "cardCode", cardCode,
                "customerDummy", 0));
        }

        /// <summary>
        /// Identical to GetCustomer except for the supplierDummy name; the result type is also
        /// BusinessPartner.
        /// </summary>
        public BusinessPartner GetSupplier(BLRequestContext request, string cardCode)
        {
            return Get<BusinessPartner>(CTR_BUSINESSPARTNERS + CreateQueryParameters(
                "cardCode", cardCode,
                "supplierDummy", 0));
        }

        /// <summary>
        /// The list searches follow the same scheme with plural dummy names. The four
        /// business-partner reads are therefore distinguished only by which dummy name appears.
        /// </summary>
        public List<BusinessPartner> GetCustomersByCodeOrNamePart(BLRequestContext request, string search)
        {
            return Get<List<BusinessPartner>>(CTR_BUSINESSPARTNERS + CreateQueryParameters(
                "search", search,
                "customersDummy", 0));
        }

        /// <summary>
        /// Same search parameter as GetCustomersByCodeOrNamePart, with suppliersDummy instead of
        /// customersDummy.
        /// </summary>
        public List<BusinessPartner> GetSuppliersByCodeOrNamePart(BLRequestContext request, string search)
        {
            return Get<List<BusinessPartner>>(CTR_BUSINESSPARTNERS + CreateQueryParameters(
                "search", search,
                "suppliersDummy", 0));
        }

        #endregion

        #region BusinessPlace

        /// <summary>
        /// Reads one business place by its numeric ID; the result is not cached.
        /// </summary>
        public BusinessPlace GetBusinessPlaceByID(BLRequestContext request, int bplId)
        {
            return Get<BusinessPlace>(CTR_BUSINESSPLACES + CreateQueryParameters(
                "bplId", bplId));
        }

        /// <summary>
        /// Lists the business places returned for an employee ID; the result is not cached.
        /// </summary>
        public List<BusinessPlace> GetBusinessPlacesForEmployeeID(BLRequestContext request, int employeeID)
        {
            return Get<List<BusinessPlace>>(CTR_BUSINESSPLACES + CreateQueryParameters(
                "employeeID", employeeID));
        }

        #endregion

        #region CreditNote

        /// <summary>
        /// Posts head codes, employee and branch without any user fields, unlike most document
        /// posts here. It returns the server's list of integers.
        /// </summary>
        public List<int> PostCreditNote(BLRequestContext request, List<string> headCodes, int empID, int branchId)
        {
            return Post<List<int>>(CTR_CREDITNOTES, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, BranchId = branchId });
        }
        #endregion

        #region Customization

        /// <summary>
        /// Cached by sinceDate only. A first call with expandFileData false caches data that a
        /// later call with the same date and expandFileData true receives unchanged, and the
        /// reverse also holds.
        /// </summary>
        public CustomizationData GetCustomizationData(BLRequestContext request, DateTime sinceDate, bool expandFileData)
        {
            // check cache first
            if (ClientCache.GetCustomizationData(sinceDate) != null)
            {
                return ClientCache.GetCustomizationData(sinceDate);
            }

            // request from server if cache was empty
            CustomizationData ret = Get<CustomizationData>(CTR_CUSTOMIZATION + CreateQueryParameters("sinceDate", sinceDate, "expandFileData", expandFileData));

            // add to cache
            ClientCache.AddCustomizationData(sinceDate, ret);

            return ret;
        }

        /// <summary>
        /// A per-screen check sent with screenName only; the result is not cached.
        /// </summary>
        public bool GetCustomFieldsExistForScreen(BLRequestContext request, string screenName)
        {
            return Get<bool>(CTR_CUSTOMIZATION + CreateQueryParameters("screenName", screenName));
        }
        #endregion

        #region Printing

        /// <summary>
        /// Posts the whole printing request to the user-printing prefix; this is separate from
        /// PrintLabels on CTR_PRINTING.
        /// </summary>
        public UserPrintingResults UserPrinting(BLRequestContext request, UserPrintingRequest printData)
        {
            return Post<UserPrintingResults>(CTR_USERPRINTING, printData);
        }

        /// <summary>
        /// Posts the user query request as the body and returns the server's result object.
        /// </summary>
        public UserQueryResults ExecuteUserQuery(BLRequestContext request, UserQueryRequest userQueryRequest)
        {
            return Post<UserQueryResults>(CTR_CUSTOMUSERQUERY, userQueryRequest);
        }
        #endregion

        #region Databases

        /// <summary>
        /// Calls the databases prefix with no query string at all.
        /// </summary>
        public List<DatabaseEntry> GetDatabases(BLRequestContext request)
        {
            return Get<List<DatabaseEntry>>(CTR_DATABASES);
        }

        #endregion

        #region Delivery

        /// <summary>
        /// Paged read with an isSalesReturn flag. GetOpenSalesReturnRequests takes the identical
        /// parameter list but sends it to the sales return requests prefix.
        /// </summary>
        public PagingResult GetOpenDeliveries(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool isSalesReturn, int empId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_DELIVERIES + CreateQueryParameters(
                "docNumber", docNumber,
                "customerCode", customerCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "isSalesReturn", isSalesReturn,
                "empId", empId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Returns a PagingResult like GetOpenDeliveries, since both send the same parameter names.
        /// </summary>
        public PagingResult GetOpenSalesReturnRequests(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool isSalesReturn, int empId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_SALESRETURNREQUESTS + CreateQueryParameters(
                "docNumber", docNumber,
                "customerCode", customerCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "isSalesReturn", isSalesReturn,
                "empId", empId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// The list of entries is flattened by GetStringFromList into one comma-separated
        /// docEntries value. Example: [5, 9] is sent as "5,9".
        /// </summary>
        public List<DeliveryPackage> GetDeliveryPackages(BLRequestContext request, List<int> docEntriesInt)
        {
            // A null or empty list still produces a request, with an empty docEntries value.
            string docEntriesString = GetStringFromList(docEntriesInt);

            // packagesDummy separates this from GetDeliveryLines, which sends the same docEntries
            // with deliveryLinesDummy.
            return Get<List<DeliveryPackage>>(CTR_DELIVERIES + CreateQueryParameters(
                "docEntries", docEntriesString,
                "packagesDummy", 0));
        }

        /// <summary>
        /// salesOrderNumbersDummy, always 0, marks this as the sales-order-number read for one
        /// delivery entry in a branch.
        /// </summary>
        public List<int> GetSalesOrderNumbersForDelivery(BLRequestContext request, int docEntry, int branchId)
        {
            return Get<List<int>>(CTR_DELIVERIES + CreateQueryParameters(
                "docEntry", docEntry,
                "salesOrderNumbersDummy", 0,
                "branchId", branchId));
        }

        /// <summary>
        /// Sends the flattened entries with deliveryLinesDummy and expects DeliveryLine objects.
        /// </summary>
        public List<DeliveryLine> GetDeliveryLines(BLRequestContext request, List<int> docEntriesInt)
        {
            string docEntriesString = GetStringFromList(docEntriesInt);

            return Get<List<DeliveryLine>>(CTR_DELIVERIES + CreateQueryParameters(
                "docEntries", docEntriesString,
                "deliveryLinesDummy", 0));
        }

        /// <summary>
        /// Reuses the deliveryLinesDummy name and the DeliveryLine result type, but on the sales
        /// return requests prefix.
        /// </summary>
        public List<DeliveryLine> GetSalesReturnRequestLines(BLRequestContext request, List<int> docEntriesInt)
        {
            string docEntriesString = GetStringFromList(docEntriesInt);

            return Get<List<DeliveryLine>>(CTR_SALESRETURNREQUESTS + CreateQueryParameters(
                "docEntries", docEntriesString,
                "deliveryLinesDummy", 0));
        }

        /// <summary>
        /// Returns a Delivery object for a sales return request and names its number parameter
        /// docNum, where GetDelivery uses docNumber.
        /// </summary>
        public Delivery GetSalesReturnRequest(BLRequestContext request, int docNum, int branchId)
        {
            return Get<Delivery>(CTR_SALESRETURNREQUESTS + CreateQueryParameters(
                "docNum", docNum,
                "branchId", branchId));
        }

        /// <summary>
        /// Reads one delivery by document number and branch on the deliveries prefix.
        /// </summary>
        public Delivery GetDelivery(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<Delivery>(CTR_DELIVERIES + CreateQueryParameters(
                "docNumber", docNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// PostDeliveries, PostDeliveriesForPickLists and PostDeliveryPacking all post to the same
        /// prefix. The PostDocumentsParams fields tell them apart: head codes here, pick list
        /// entries with BaseDocumentType PickList in the second, and IsDeliveryPackingPost in the
        /// third.
        /// </summary>
        public List<int> PostDeliveries(BLRequestContext request, List<string> headCodes, int empID, bool isCashAndCarry, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_DELIVERIES, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, IsCashAndCarry = isCashAndCarry, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// isReserveInvoice is stored in IsInvoice, and the pick list entries travel as
        /// BaseDocEntries instead of head codes.
        /// </summary>
        public List<int> PostDeliveriesForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, bool isReserveInvoice, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_DELIVERIES, new PostDocumentsParams { EmpID = empID, BaseDocEntries = pickListAbsEntries, IsInvoice = isReserveInvoice, BaseDocumentType = VVDocumentType.VVDocumentTypeEnum.PickList, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// A clearing operation sent as a Get, with the employee, the delivery entry and the
        /// package number as query parameters.
        /// </summary>
        public bool ClearDeliveryPackage(BLRequestContext request, int empID, int deliveryEntry, int packageNum)
        {
            return Get<bool>(CTR_DELIVERIES + CreateQueryParameters("empID", empID, "deliveryEntry", deliveryEntry, "packageNum", packageNum));
        }

        /// <summary>
        /// Sends neither user fields nor a branch. itemsInPackages, a map from string to a map of
        /// int to decimal quantity, is placed in the body unchanged.
        /// </summary>
        public List<int> PostDeliveryPacking(BLRequestContext request, int deliveryDocEntry, int packageNumber, Dictionary<string, Dictionary<int, decimal>> itemsInPackages)
        {
            return Post<List<int>>(CTR_DELIVERIES, new PostDocumentsParams
            {
                IsDeliveryPackingPost = true,
                DeliveryDocEntry = deliveryDocEntry,
                PackageNumber = packageNumber,
                ItemsInPackages = itemsInPackages
            });
        }

        #endregion

        #region DocumentDraft

        /// <summary>
        /// Reads one draft by document type, number and branch.
        /// </summary>
        public DocumentDraft GetDocumentDraft(BLRequestContext request, int docType, int docNum, int branchId)
        {
            return Get<DocumentDraft>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docType", docType,
                "docNum", docNum,
                "branchId", branchId));
        }

        /// <summary>
        /// Paged draft search. transferType is an enum value that CreateQueryParameters formats
        /// like the other arguments.
        /// </summary>
        public PagingResult GetOpenDocumentDrafts(BLRequestContext request, int docNum, string warehouseFrom, string warehouseTo, int baseDocType, int docType, VVInventoryTransferType.VVInventoryTransferTypeEnum transferType, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docNum", docNum,
                "warehouseFrom", warehouseFrom,
                "warehouseTo", warehouseTo,
                "baseDocType", baseDocType,
                "docType", docType,
                "transferType", transferType,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// fillItemDetails is forwarded as a flag together with docEntry and branch.
        /// </summary>
        public List<DocumentDraftLine> GetOpenDocumentDraftLines(BLRequestContext request, int docEntry, bool fillItemDetails, int branchId)
        {
            return Get<List<DocumentDraftLine>>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docEntry", docEntry,
                "fillItemDetails", fillItemDetails,
                "branchId", branchId));
        }

        /// <summary>
        /// Reads the bin for one draft line; isIncoming is forwarded with the entry and line.
        /// </summary>
        public BinLocation GetBinLocationForDocumentDraftEntry(BLRequestContext request, int docEntry, int docLine, bool isIncoming, int branchId)
        {
            return Get<BinLocation>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docEntry", docEntry,
                "docLine", docLine,
                "isIncoming", isIncoming,
                "branchId", branchId));
        }

        /// <summary>
        /// The server's string arrives wrapped in StringValueClass, and .Value is read directly, so
        /// the wrapper must be non-null. batchDummy separates it from the serial read on the same
        /// entry and line.
        /// </summary>
        public string GetBatchNumberForDocumentDraftEntry(BLRequestContext request, int docEntry, int docLine)
        {
            return Get<StringValueClass>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docEntry", docEntry,
                "docLine", docLine,
                "batchDummy", 0)).Value;
        }

        /// <summary>
        /// batchQuantityDummy separates this from GetBatchNumberForDocumentDraftEntry. The answer
        /// maps each batch string to a decimal quantity.
        /// </summary>
        public Dictionary<string, decimal> GetBatchNumberQuantitiesForDocumentDraftLine(BLRequestContext request, int docEntry, int docLine)
        {
            return Get<Dictionary<string, decimal>>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docEntry", docEntry,
                "docLine", docLine,
                "batchQuantityDummy", 0));
        }

        /// <summary>
        /// serialDummy marks the serial read; the same docEntry and docLine otherwise match the
        /// batch reads.
        /// </summary>
        public List<string> GetSerialNumbersForDocumentDraftEntry(BLRequestContext request, int docEntry, int docLine)
        {
            return Get<List<string>>(CTR_DOCUMENTDRAFTS + CreateQueryParameters(
                "docEntry", docEntry,
                "docLine", docLine,
                "serialDummy", 0));
        }

        #endregion

        #region Employee

        /// <summary>
        /// Looks up an employee by PIN code alone.
        /// </summary>
        public Employee GetEmployeeDetailsByPINCode(BLRequestContext request, string pinCode)
        {
            return Get<Employee>(CTR_EMPLOYEE + CreateQueryParameters(
                "pinCode", pinCode));
        }

        /// <summary>
        /// Both employeeID and password are passed to CreateQueryParameters; the boolean is the
        /// server's answer.
        /// </summary>
        public bool TryLogin(BLRequestContext request, int employeeID, string password)
        {
            return Get<bool>(CTR_EMPLOYEE + CreateQueryParameters(
                "employeeID", employeeID,
                "password", password));
        }

        /// <summary>
        /// Posts a PostDocumentsParams holding only EmpID.
        /// </summary>
        public bool MarkSurveyCompletedForEmployee(BLRequestContext request, int empID)
        {
            return Post<bool>(CTR_EMPLOYEE, new PostDocumentsParams() { EmpID = empID });
        }

        #endregion

        #region GoodsReceiptPO

        /// <summary>
        /// freeGRPO sets FreeGRPO on the same prefix that PostGoodsReceiptPODraft uses; the draft
        /// variant sets IsDraft instead.
        /// </summary>
        public List<int> PostGoodsReceiptPOs(BLServicesBaseInterfaces.BLRequestContext request, List<string> headCodes, int empID, bool freeGRPO, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_GOODSRECEIPTPOS, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, FreeGRPO = freeGRPO, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Same body as PostGoodsReceiptPOs apart from IsDraft being true and FreeGRPO being left
        /// at its default.
        /// </summary>
        public List<int> PostGoodsReceiptPODraft(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_GOODSRECEIPTPOS, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, IsDraft = true, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Sets IsPurchaseReturn to true in addition to posting on the purchase returns prefix.
        /// </summary>
        public List<int> PostPurchaseReturn(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_PURCHASERETURNS, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, IsPurchaseReturn = true, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Paged read of goods return requests on the purchase returns prefix, filtered by the same
        /// fields as the purchase order search except onlyReceived.
        /// </summary>
        public PagingResult GetOpenGoodsReturnRequests(BLRequestContext request, int docNumber, string warehouseCode, string supplierCode, DateTime dueDate, string itemCode, int employeeId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_PURCHASERETURNS + CreateQueryParameters(
                "docNumber", docNumber,
                "warehouseCode", warehouseCode,
                "supplierCode", supplierCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "employeeId", employeeId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Reads one goods return request by number and branch.
        /// </summary>
        public GoodsReturnRequest GetGoodsReturnRequest(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<GoodsReturnRequest>(CTR_PURCHASERETURNS + CreateQueryParameters(
                "docNumber", docNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// Returns PurchaseOrderLine objects, the same type the purchase order line reads use,
        /// keyed by docEntry.
        /// </summary>
        public List<PurchaseOrderLine> GetGoodsReturnRequestLines(BLRequestContext request, int docEntry)
        {
            return Get<List<PurchaseOrderLine>>(CTR_PURCHASERETURNS + CreateQueryParameters(
                "docEntry", docEntry));
        }

        /// <summary>
        /// docLineNum is sent under the parameter name lineNumber.
        /// </summary>
        public PurchaseOrderLine GetGoodsReturnRequestLine(BLRequestContext bLRequestContext, int docEntry, int docLineNum)
        {
            return Get<PurchaseOrderLine>(CTR_PURCHASERETURNS + CreateQueryParameters(
                "docEntry", docEntry,
                "lineNumber", docLineNum));
        }

        /// <summary>
        /// Returns the head code unwrapped from StringValueClass, with baseDocEntry as the only
        /// parameter.
        /// </summary>
        public string GetHeadCodeForPurchaseReturn(BLRequestContext request, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_PURCHASERETURNS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry)).Value;
        }
        #endregion

        #region InventoryTransaction

        /// <summary>
        /// PostGoodsReceipts and PostGoodsIssues share the inventory transactions prefix and the
        /// same body shape. IsIssue false here and true there is the only difference.
        /// </summary>
        public List<int> PostGoodsReceipts(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_INVENTORYTRANSACTIONS, new PostDocumentsParams { IsIssue = false, EmpID = empID, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        public List<int> PostGoodsIssues(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_INVENTORYTRANSACTIONS, new PostDocumentsParams { IsIssue = true, EmpID = empID,  HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// GetCountedQuantities and GetCountedStockNumber send the same four values. The
        /// countedStockNumberDummy in the latter is the only difference, and the expected result
        /// changes from a list to an int.
        /// </summary>
        public List<CountedStock> GetCountedQuantities(BLRequestContext request, string warehouseCode, string binCode, int docEntry, int userId)
        {
            return Get<List<CountedStock>>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "binCode", binCode,
                "docEntry", docEntry,
                "userId", userId));
        }

        public int GetCountedStockNumber(BLRequestContext request, string warehouseCode, string binCode, int docEntry, int userId)
        {
            return Get<int>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "binCode", binCode,
                "docEntry", docEntry,
                "userId", userId,
                "countedStockNumberDummy", 0));
        }

        /// <summary>
        /// Adds onlyDocumentItems and branchId to the counting filters and expects per-bin counted
        /// stocks.
        /// </summary>
        public List<BinLocationCountedStock> GetCountedStocksByBinLocation(BLRequestContext request, string warehouseCode, string binCode, int docEntry, bool onlyDocumentItems, int userId, int branchId)
        {
            return Get<List<BinLocationCountedStock>>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "binCode", binCode,
                "docEntry", docEntry,
                "onlyDocumentItems", onlyDocumentItems,
                "userId", userId,
                "branchId", branchId));
        }

        /// <summary>
        /// Returns a map from string to bool for one counting document in a branch.
        /// </summary>
        public Dictionary<string, bool> GetBinLocationsForQuickCounting(BLRequestContext request, int docEntry, int branchId)
        {
            return Get<Dictionary<string, bool>>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "docEntry", docEntry,
                "branchId", branchId));
        }

        /// <summary>
        /// Paged read of counting documents filtered by number, date, counter, user and branch.
        /// </summary>
        public PagingResult GetOpenInventoryCountingDocuments(BLRequestContext request, int docNumber, DateTime countDate, string inventoryCounter, int userId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "docNumber", docNumber,
                "countDate", countDate,
                "inventoryCounter", inventoryCounter,
                "userId", userId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Uses Put with the counting parameters as the body.
        /// </summary>
        public bool SetCountedQuantities(BLRequestContext request, InventoryCountingParameters counting)
        {
            return Put<bool>(CTR_INVENTORYTRANSACTIONS, counting);
        }

        /// <summary>
        /// finishDummy separates this from the counted-quantity reads that use similar filters;
        /// isGuided and branchId are forwarded.
        /// </summary>
        public bool FinishCountingForBinCode(BLRequestContext request, bool isGuided, string warehouseCode, string binCode, int docEntry, int userId, int branchId)
        {
            return Get<bool>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "isGuided", isGuided,
                "warehouseCode", warehouseCode,
                "binCode", binCode,
                "docEntry", docEntry,
                "userId", userId,
                "finishDummy", 0,
                "branchId", branchId));
        }

        /// <summary>
        /// A delete sent as a Get. Every identifying value becomes a query parameter, including the
        /// decimal countedQty and the isQuickCounting flag.
        /// </summary>
        public bool DeleteMobileInventoryCountingForItem(BLRequestContext blRequestContext, int docEntry, string itemCode, decimal countedQty, int binInternalNumber, string batchNumber, string serialNumber, string whCode, string uomCode, bool isQuickCounting)
        {
            return Get<bool>(CTR_INVENTORYTRANSACTIONS + CreateQueryParameters(
                "docEntry", docEntry,
                "itemCode", itemCode,
                "countedQty", countedQty,
                "binInternalNumber", binInternalNumber,
                "batchNumber", batchNumber,
                "serialNumber", serialNumber,
                "whCode", whCode,
                "uomCode", uomCode,
                "isQuickCounting", isQuickCounting));
        }
        #endregion

        #region IssueForProduction

        /// <summary>
        /// Posts head codes, employee, user fields and branch to the issue for production prefix.
        /// </summary>
        public List<int> PostIssueForProduction(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_ISSUEFORPRODUCTIONS, new PostDocumentsParams { EmpID = empId, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Same prefix with pick list entries as BaseDocEntries and BaseDocumentType set to
        /// PickList.
        /// </summary>
        public List<int> PostIssueForProductionsForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_ISSUEFORPRODUCTIONS, new PostDocumentsParams { EmpID = empID, BaseDocEntries = pickListAbsEntries, BaseDocumentType = VVDocumentType.VVDocumentTypeEnum.PickList, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        #endregion

        #region Item

        /// <summary>
        /// Cache-first by exact code. A hit returns the stored object with no request; a miss
        /// queries the items prefix and caches only a non-null result. A null code reaches
        /// ContainsKey and throws ArgumentNullException before any request is made.
        /// </summary>
        public Item GetItem(BLRequestContext request, string code)
        {
            // used at least for validations
            if (ClientCache.GetItem(code) != null)
            {
                return ClientCache.GetItem(code);
            }

            // query server
            Item ret = Get<Item>(CTR_ITEMS + CreateQueryParameters("code", code));

            // cache
            ClientCache.AddItem(code, ret);
            return ret;
        }

        /// <summary>
        /// Posts the list of codes or barcodes as the body. The results are neither read from nor
        /// written to the item cache, so GetItem does not find them later without a request.
        /// </summary>
        public List<Item> QueryItems(BLRequestContext request, List<string> itemCodesOrBarCodes)
        {
            return Post<List<Item>>(CTR_ITEMS, itemCodesOrBarCodes);
        }

        /// <summary>
        /// Paged by pageNum; itemsDummy is sent with 0 alongside the search text.
        /// </summary>
        public PagingResult GetItemsByCodeOrNamePart(BLRequestContext request, string search, int pageNum)
        {
            return Get<PagingResult>(CTR_ITEMS + CreateQueryParameters("search", search, "pageNum", pageNum, "itemsDummy", 0));
        }
        #endregion

        #region MobilePicking

        /// <summary>
        /// nonSyncedOnly is forwarded with the pick list entry and line number.
        /// </summary>
        public List<MobilePickingParameters> GetMobilePickings(BLRequestContext request, int pickListAbsEntry, int pickListLineNumber, bool nonSyncedOnly)
        {
            return Get<List<MobilePickingParameters>>(CTR_MOBILEPICKINGS + CreateQueryParameters(
                "pickListAbsEntry", pickListAbsEntry,
                "pickListLineNumber", pickListLineNumber,
                "nonSyncedOnly", nonSyncedOnly));
        }

        /// <summary>
        /// Uses Put, sending the picking rows with the pick list entry, line and SBB line numbers,
        /// employee, user fields and branch in one body.
        /// </summary>
        public bool SetAndPostMobilePickings(BLRequestContext request, List<MobilePickingParameters> mobilePickingParams, int pickListAbsEntry, int pickListLineNumber, int pickListSBBLineNumber, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Put<bool>(CTR_MOBILEPICKINGS, new PostDocumentsParams { MobilePickingParams = mobilePickingParams, PickListAbsEntry = pickListAbsEntry, PickListLineNumber = pickListLineNumber, PickListSBBLineNumber = pickListSBBLineNumber, EmpID = empID, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// A clearing operation sent as a Get; the warehouse, bin, batch and isSerial values
        /// identify what is cleared.
        /// </summary>
        public bool ClearPreparedPickListLine(BLRequestContext request, int absEntry, int lineNum, string whCode, int binNumber, string batchNum, bool isSerial)
        {
            return Get<bool>(CTR_MOBILEPICKINGS + CreateQueryParameters(
                "absEntry", absEntry,
                "lineNum", lineNum,
                "whCode", whCode,
                "binNumber", binNumber,
                "batchNum", batchNum,
                "isSerial", isSerial));
        }

        /// <summary>
        /// Sends itemCode and serial; the same pair of names on the stocks prefix is used by other
        /// serial checks.
        /// </summary>
        public bool IsSerialPreparedForPicking(BLRequestContext request, string itemCode, string serial)
        {
            return Get<bool>(CTR_MOBILEPICKINGS + CreateQueryParameters("itemCode", itemCode, "serial", serial));
        }
        #endregion

        #region MobileTransaction

        /// <summary>
        /// Sends the list of lines by Put to the bare prefix and returns the string unwrapped from
        /// StringValueClass.
        /// </summary>
        public string PrepareMobileTransactionLines(BLRequestContext request, List<MobileTransactionParameters> transactionParams)
        {
            return Put<StringValueClass>(CTR_MOBILETRANSACTIONS, transactionParams).Value;
        }

        /// <summary>
        /// The appended "0" gives the path bxmobilelmsmobiletransactions/0. That, and the single
        /// parameters object instead of a list, is all that separates this from
        /// PrepareMobileTransactionLines.
        /// </summary>
        public string PrepareMobileTransactionHead(BLRequestContext request, MobileTransactionParameters transactionParams)
        {
            return Put<StringValueClass>(CTR_MOBILETRANSACTIONS + "0", transactionParams).Value;
        }

        /// <summary>
        /// The three deletions by code differ only in which name is sent: headCode, lineCode or
        /// entryCode.
        /// </summary>
        public bool DeleteMobileTransactionsForHeadCode(BLRequestContext request, string headCode)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("headCode", headCode));
        }

        public bool DeleteMobileTransactionsForLineCode(BLRequestContext request, string lineCode)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("lineCode", lineCode));
        }

        public bool DeleteMobileTransactionsForEntryCode(BLRequestContext request, string entryCode)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("entryCode", entryCode));
        }

        /// <summary>
        /// Deletes prepared transactions identified by base document entry, line, base type and
        /// target type, all sent as query parameters.
        /// </summary>
        public bool DeletePreparedTransactions(BLRequestContext blRequestContext, int baseDocEntry, int baseDocLine, int baseDocType, int docType)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseDocLine", baseDocLine,
                "baseDocType", baseDocType,
                "docType", docType));
        }

        /// <summary>
        /// Sends headCodeToCancel as the only parameter.
        /// </summary>
        public bool CancelPreparedHead(BLRequestContext blRequestContext, string headCodeToCancel)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("headCodeToCancel", headCodeToCancel));
        }

        /// <summary>
        /// The stock conversions come in two overload families: by base document (entry, line, base
        /// type, target type) and by lineCode. For each stock kind both overloads share one dummy
        /// name, such as normalStockDummy, and differ in the other parameters.
        /// </summary>
        public List<BinLocationStockNormal> GetMobileTransactionsConvertedToNormalStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinLocationStockNormal>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "normalStockDummy", 0));
        }

        /// <summary>
        /// batchStockDummy selects the batch form; the base-document parameters match the
        /// normal-stock overload.
        /// </summary>
        public List<BinLocationStockBatch> GetMobileTransactionsConvertedToBatchStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinLocationStockBatch>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "batchStockDummy", 0));
        }

        /// <summary>
        /// serialStockDummy selects the serial form with the same base-document parameters.
        /// </summary>
        public List<BinLocationStockSerial> GetMobileTransactionsConvertedToSerialStocks(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinLocationStockSerial>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "serialStockDummy", 0));
        }

        /// <summary>
        /// The lineCode overload sends normalStockDummy too, so lineCode versus base-document
        /// parameters separates the two requests.
        /// </summary>
        public List<BinLocationStockNormal> GetMobileTransactionsConvertedToNormalStocks(BLRequestContext request, string lineCode)
        {
            return Get<List<BinLocationStockNormal>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "lineCode", lineCode,
                "normalStockDummy", 0));
        }

        public List<BinLocationStockBatch> GetMobileTransactionsConvertedToBatchStocks(BLRequestContext request, string lineCode)
        {
            return Get<List<BinLocationStockBatch>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "lineCode", lineCode,
                "batchStockDummy", 0));
        }

        public List<BinLocationStockSerial> GetMobileTransactionsConvertedToSerialStocks(BLRequestContext request, string lineCode)
        {
            return Get<List<BinLocationStockSerial>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "lineCode", lineCode,
                "serialStockDummy", 0));
        }

        /// <summary>
        /// The transfer conversions mirror the stock ones with their own dummy names
        /// (normalTransferDummy, batchTransferDummy, serialTransferDummy) and have no lineCode
        /// overloads.
        /// </summary>
        public List<BinStockTransferNormal> GetMobileTransactionsConvertedToNormalTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinStockTransferNormal>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "normalTransferDummy", 0));
        }

        public List<BinStockTransferBatch> GetMobileTransactionsConvertedToBatchTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinStockTransferBatch>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "batchTransferDummy", 0));
        }

        public List<BinStockTransferSerial> GetMobileTransactionsConvertedToSerialTransfers(BLRequestContext request, int baseDocEntry, int baseLineNumber, int baseDocType, int docType)
        {
            return Get<List<BinStockTransferSerial>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseLineNumber", baseLineNumber,
                "baseDocType", baseDocType,
                "docType", docType,
                "serialTransferDummy", 0));
        }

        /// <summary>
        /// Several head-code lookups pass baseDocEntry to this prefix, and the dummy name
        /// (arReserveInvoiceDummy here) selects the document kind.
        /// </summary>
        public string GetHeadCodeForARReserveInvoice(BLRequestContext request, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "arReserveInvoiceDummy", 0)).Value;
        }

        /// <summary>
        /// docType and forByProducts are forwarded with productionOrderDummy.
        /// </summary>
        public string GetHeadCodeForProductionOrder(BLRequestContext request, int baseDocEntry, VVDocumentType.VVDocumentTypeEnum docType, bool forByProducts)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "docType", docType,
                "forByProducts", forByProducts,
                "productionOrderDummy", 0)).Value;
        }

        /// <summary>
        /// Sends baseDocEntry alone, with no dummy, unlike the other head-code lookups on this
        /// prefix.
        /// </summary>
        public string GetHeadCodeForPurchaseOrder(BLRequestContext request, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry)).Value;
        }

        public string GetHeadCodeForAPReserveInvoice(BLRequestContext request, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "apReserveInvoiceDummy", 0)).Value;
        }

        /// <summary>
        /// docType, forSOBatchTransfer and forBatchDelivery are forwarded together with
        /// salesOrderDummy.
        /// </summary>
        public string GetHeadCodeForSalesOrder(BLRequestContext request, int baseDocEntry, int docType, bool forSOBatchTransfer, bool forBatchDelivery)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "docType", docType,
                "forSOBatchTransfer", forSOBatchTransfer,
                "forBatchDelivery", forBatchDelivery,
                "salesOrderDummy", 0)).Value;
        }

        /// <summary>
        /// The base type enum value is sent as baseType together with salesReturnDummy.
        /// </summary>
        public string GetHeadCodeForSalesReturn(BLRequestContext request, VVDocumentType.VVDocumentTypeEnum baseType, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseType", baseType,
                "salesReturnDummy", 0)).Value;
        }

        /// <summary>
        /// creditNoteDummy selects the credit-note head code for the base entry.
        /// </summary>
        public string GetHeadCodeForCreditNote(BLRequestContext request, int baseDocEntry)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "creditNoteDummy", 0)).Value;
        }

        /// <summary>
        /// Sends only pendingDeliveryDummy and returns Delivery objects.
        /// </summary>
        public List<Delivery> GetMobileTransactionsConvertedToDeliveries(BLRequestContext request)
        {
            return Get<List<Delivery>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("pendingDeliveryDummy", 0));
        }

        /// <summary>
        /// Lines for one head code, selected by pendingDeliveryLinesDummy.
        /// </summary>
        public List<DeliveryLine> GetMobileTransactionsConvertedToDeliveryLines(BLRequestContext request, string headCode)
        {
            return Get<List<DeliveryLine>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "headCode", headCode,
                "pendingDeliveryLinesDummy", 0));
        }

        /// <summary>
        /// Sends only pendingSalesOrderDummy and returns sales orders.
        /// </summary>
        public List<SalesOrder> GetMobileTransactionsConvertedToSalesOrders(BLRequestContext request)
        {
            return Get<List<SalesOrder>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("pendingSalesOrderDummy", 0));
        }

        /// <summary>
        /// Sends pendingSalesOrderLinesDummy with the head code, but expects a list of
        /// BinLocationStock.
        /// </summary>
        public List<BinLocationStock> GetMobileTransactionsConvertedToStocks(BLRequestContext request, string headCode)
        {
            return Get<List<BinLocationStock>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "headCode", headCode,
                "pendingSalesOrderLinesDummy", 0));
        }

        /// <summary>
        /// isBasedOnPO is forwarded with pendingGoodsReceiptPODummy.
        /// </summary>
        public List<GoodsReceiptPO> GetMobileTransactionsConvertedToGoodsReceipts(BLRequestContext request, bool isBasedOnPO)
        {
            return Get<List<GoodsReceiptPO>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "isBasedOnPO", isBasedOnPO,
                "pendingGoodsReceiptPODummy", 0));
        }

        /// <summary>
        /// isGoodsReceipt is forwarded with the head code and pendingGoodsReceiptPOLinesDummy.
        /// </summary>
        public List<GoodsReceiptPOLine> GetMobileTransactionsConvertedToGoodsReceiptLines(BLRequestContext request, string headCode, bool isGoodsReceipt)
        {
            return Get<List<GoodsReceiptPOLine>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "headCode", headCode,
                "isGoodsReceipt", isGoodsReceipt,
                "pendingGoodsReceiptPOLinesDummy", 0));
        }

        /// <summary>
        /// Sends only pendingGoodsIssueDummy.
        /// </summary>
        public List<GoodsIssue> GetMobileTransactionsConvertedToGoodsIssues(BLRequestContext request)
        {
            return Get<List<GoodsIssue>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters("pendingGoodsIssueDummy", 0));
        }

        /// <summary>
        /// Goods issue lines for one head code, selected by pendingGoodsIssueLinesDummy.
        /// </summary>
        public List<GoodsIssueLine> GetMobileTransactionsConvertedToGoodsIssueLines(BLRequestContext request, string headCode)
        {
            return Get<List<GoodsIssueLine>>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "headCode", headCode,
                "pendingGoodsIssueLinesDummy", 0));
        }

        /// <summary>
        /// Sends itemCode and serialNumber to the mobile transactions prefix. IsPreparedSerialStock
        /// sends the same names to the stocks prefix.
        /// </summary>
        public bool IsSerialPreparedToBeCreated(BLRequestContext request, string itemCode, string serialNumber)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "itemCode", itemCode,
                "serialNumber", serialNumber));
        }

        /// <summary>
        /// deleteAllTransfersForRequestDummy marks this delete among the base-entry calls on this
        /// prefix.
        /// </summary>
        public bool DeleteMobileTransactionEntriesForStockTransferLine(BLRequestContext blRequestContext, int baseDocEntry, int baseDocLine)
        {
            return Get<bool>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "baseDocLine", baseDocLine,
                "deleteAllTransfersForRequestDummy", 0));
        }

        /// <summary>
        /// Looks up a head code by bin internal number and item, unwrapping the string result.
        /// </summary>
        public string GetHeadCodeForBinLocationStockForTransfer(BLRequestContext request, int binInternalNumber, string itemCode)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "itemCode", itemCode)).Value;
        }

        /// <summary>
        /// Returns the document number as a string unwrapped from StringValueClass, while
        /// GetDocNumbers returns integers.
        /// </summary>
        public string GetDocNumber(BLRequestContext request, int docEntry, int docType)
        {
            return Get<StringValueClass>(CTR_MOBILETRANSACTIONS + CreateQueryParameters(
                "docEntry", docEntry,
                "docType", docType)).Value;
        }

        /// <summary>
        /// Posts the head codes as the body and returns the server's list of integers.
        /// </summary>
        public List<int> GetDocNumbers(BLRequestContext request, List<string> headCodes)
        {
            return Post<List<int>>(CTR_MOBILETRANSACTIONS, headCodes);
        }
        #endregion

        #region PickList

        /// <summary>
        /// Reads one pick list by absolute entry with no branch.
        /// </summary>
        public PickList GetPickList(BLRequestContext request, int absEntry)
        {
            return Get<PickList>(CTR_PICKLISTS + CreateQueryParameters("absEntry", absEntry));
        }

        /// <summary>
        /// linesWithSBBsDummy separates this from GetPickListLine, which sends a lineNumber
        /// instead.
        /// </summary>
        public List<PickListLine> GetPickListLinesWithSBBs(BLRequestContext request, int absEntry, int branchId)
        {
            return Get<List<PickListLine>>(CTR_PICKLISTS + CreateQueryParameters(
                "absEntry", absEntry,
                "linesWithSBBsDummy", 0,
                "branchId", branchId));
        }

        /// <summary>
        /// Reads a single line by entry, line number and branch.
        /// </summary>
        public PickListLine GetPickListLine(BLRequestContext request, int absEntry, int lineNumber, int branchId)
        {
            return Get<PickListLine>(CTR_PICKLISTS + CreateQueryParameters(
                "absEntry", absEntry,
                "lineNumber", lineNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// A search sent by Post. pickListNo travels as PickListAbsEntry and customer as CardCode
        /// in PostDocumentsParams, together with paging and user fields.
        /// </summary>
        public PagingResult GetOpenPickLists(BLRequestContext request, int pickListNo, string customer, DateTime dueDate, string item, string warehouse, string binLocation, int employeeNo, Dictionary<string, object> userFields, int branchId, int pageNum)
        {
            return Post<PagingResult>(CTR_PICKLISTS, new PostDocumentsParams
            {
                WarehouseCode = warehouse,
                BinLocationCode = binLocation,
                ItemCode = item,
                BranchId = branchId,
                DueDate = dueDate,
                EmpID = employeeNo,
                UserFieldData = ConvertToUserFieldData(userFields),
                PickListAbsEntry = pickListNo,
                CardCode = customer,
                PageNum = pageNum
            });
        }

        /// <summary>
        /// Assigns by Get, sending the pick list entry and the employee.
        /// </summary>
        public bool TakePickList(BLRequestContext request, int pickListAbsEntry, int empID)
        {
            return Get<bool>(CTR_PICKLISTS + CreateQueryParameters("pickListAbsEntry", pickListAbsEntry, "empID", empID));
        }
        #endregion

        #region Printing

        /// <summary>
        /// Lists printers for an employee ID; the result is not cached.
        /// </summary>
        public List<Printer> GetActivePrintersByEmployeeID(BLRequestContext request, int employeeID)
        {
            return Get<List<Printer>>(CTR_PRINTING + CreateQueryParameters("employeeID", employeeID));
        }

        /// <summary>
        /// Uses Put with the printing parameters as the body.
        /// </summary>
        public bool PrintLabels(BLRequestContext request, PrintingParameters printingParameters)
        {
            return Put<bool>(CTR_PRINTING, printingParameters);
        }
        #endregion

        #region PurchaseOrder

        /// <summary>
        /// One paged search covers both AP reserve invoices and purchase orders; onlyReceived is
        /// forwarded with the other filters.
        /// </summary>
        public PagingResult GetOpenAPReserveInvoicesOrPurchaseOrders(BLRequestContext request, int docNumber, string warehouseCode, string supplierCode, DateTime dueDate, string itemCode, int employeeId, int branchId, int pageNum, bool onlyReceived)
        {
            return Get<PagingResult>(CTR_PURCHASEORDERS + CreateQueryParameters(
                "docNumber", docNumber,
                "warehouseCode", warehouseCode,
                "supplierCode", supplierCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "employeeId", employeeId,
                "branchId", branchId,
                "pageNum", pageNum,
                "onlyReceived", onlyReceived));
        }

        /// <summary>
        /// Reads a purchase order by number and branch.
        /// </summary>
        public PurchaseOrder GetPurchaseOrder(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<PurchaseOrder>(CTR_PURCHASEORDERS + CreateQueryParameters("docNumber", docNumber, "branchId", branchId));
        }

        /// <summary>
        /// Lines by docEntry with no branch.
        /// </summary>
        public List<PurchaseOrderLine> GetPurchaseOrderLines(BLRequestContext request, int docEntry)
        {
            return Get<List<PurchaseOrderLine>>(CTR_PURCHASEORDERS + CreateQueryParameters("docEntry", docEntry));
        }

        /// <summary>
        /// docLineNum is sent as lineNumber, matching GetGoodsReturnRequestLine on the purchase
        /// returns prefix.
        /// </summary>
        public PurchaseOrderLine GetPurchaseOrderLine(BLRequestContext bLRequestContext, int docEntry, int docLineNum)
        {
            return Get<PurchaseOrderLine>(CTR_PURCHASEORDERS + CreateQueryParameters("docEntry", docEntry, "lineNumber", docLineNum));
        }
        #endregion

        #region ProductionOrder

        /// <summary>
        /// Reads a production order by number only.
        /// </summary>
        public ProductionOrder GetProductionOrder(BLRequestContext request, int docNumber)
        {
            return Get<ProductionOrder>(CTR_PRODUCTIONORDERS + CreateQueryParameters("docNumber", docNumber));
        }

        /// <summary>
        /// Paged search with forReturn, loadLines, forReceipt and forByProducts flags forwarded
        /// alongside the filters.
        /// </summary>
        public PagingResult GetReleasedProductionOrders(BLRequestContext request, int docNumber, DateTime dueDate, string productCode, string warehouseCode, bool forReturn, bool loadLines, int branchId, bool forReceipt, bool forByProducts, int pageNum)
        {
            return Get<PagingResult>(CTR_PRODUCTIONORDERS + CreateQueryParameters(
                "docNumber", docNumber,
                "dueDate", dueDate,
                "productCode", productCode,
                "warehouseCode", warehouseCode,
                "forReturn", forReturn,
                "loadLines", loadLines,
                "branchId", branchId,
                "forReceipt", forReceipt,
                "forByProducts", forByProducts,
                "pageNum", pageNum));
        }

        /// <summary>
        /// forReturn and forByProducts are forwarded with docEntry and branch.
        /// </summary>
        public List<ProductionOrderLine> GetManualProductionOrderLines(BLRequestContext request, int docEntry, bool forReturn, bool forByProducts, int branchId)
        {
            return Get<List<ProductionOrderLine>>(CTR_PRODUCTIONORDERS + CreateQueryParameters(
                "docEntry", docEntry,
                "forReturn", forReturn,
                "forByProducts", forByProducts,
                "branchId", branchId));
        }
        #endregion

        #region ReceiptFromProduction

        /// <summary>
        /// Posts head codes, employee, user fields and branch to the receipt from production
        /// prefix.
        /// </summary>
        public List<int> PostReceiptFromProduction(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_RECEIPTFROMPRODUCTIONS, new PostDocumentsParams { EmpID = empId, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        #endregion

        #region ReturnComponents

        /// <summary>
        /// Same body shape as PostReceiptFromProduction, on the return components prefix.
        /// </summary>
        public List<int> PostReturnComponents(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_RETURNCOMPONENTS, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }
        #endregion

        #region SalesOrder

        /// <summary>
        /// One paged search for sales orders or AR reserve invoices, with the onlySalesOrders,
        /// forTransfer, forSOBatchTransfer and batchReserved flags forwarded.
        /// </summary>
        public PagingResult GetOpenSalesOrdersOrARReserveInvoices(BLRequestContext request, int docNumber, string customerCode, DateTime dueDate, string itemCode, bool onlySalesOrders, bool forTransfer, bool forSOBatchTransfer, bool batchReserved, int employeeId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_SALESORDERS + CreateQueryParameters(
                "docNumber", docNumber,
                "customerCode", customerCode,
                "dueDate", dueDate,
                "itemCode", itemCode,
                "onlySalesOrders", onlySalesOrders,
                "forTransfer", forTransfer,
                "forSOBatchTransfer", forSOBatchTransfer,
                "batchReserved", batchReserved,
                "employeeId", employeeId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Reads a sales order by number and branch.
        /// </summary>
        public SalesOrder GetSalesOrder(BLRequestContext request, int docNumber, int branchId)
        {
            return Get<SalesOrder>(CTR_SALESORDERS + CreateQueryParameters("docNumber", docNumber, "branchId", branchId));
        }

        /// <summary>
        /// headCode and empId are forwarded with the transfer and batch flags.
        /// </summary>
        public List<SalesOrderLine> GetSalesOrderLines(BLRequestContext request, int docEntry, bool forTransfer, bool forSOBatchTransfer, bool forBatchDelivery, int branchId, int empId, string headCode)
        {
            return Get<List<SalesOrderLine>>(CTR_SALESORDERS + CreateQueryParameters(
                "docEntry", docEntry,
                "forTransfer", forTransfer,
                "forSOBatchTransfer", forSOBatchTransfer,
                "forBatchDelivery", forBatchDelivery,
                "branchId", branchId,
                "empId", empId,
                "headCode", headCode));
        }

        /// <summary>
        /// Wraps the single docEntry and source head code into one-element lists and sets IsUpdate
        /// true; PostSalesOrders uses the same prefix with IsUpdate false. Example: docEntry 250
        /// and head code "H1" go out as BaseDocEntries [250] and HeadCodes ["H1"].
        /// </summary>
        public List<int> UpdateSalesOrder(BLRequestContext request, int docEntry, string updateSourceHeadCode, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_SALESORDERS, new PostDocumentsParams { BaseDocEntries = new List<int>() { docEntry }, EmpID = empId, HeadCodes = new List<string>() { updateSourceHeadCode }, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId, IsUpdate = true });
        }

        /// <summary>
        /// IsUpdate is set to false explicitly, and no BaseDocEntries are set.
        /// </summary>
        public List<int> PostSalesOrders(BLRequestContext request, List<string> headCodes, int empID, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_SALESORDERS, new PostDocumentsParams { EmpID = empID, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId, IsUpdate = false });
        }

        /// <summary>
        /// Reads allocations for one sales order line by docNumber and docLine.
        /// </summary>
        public List<DocLineAllocation> GetBatchNumbersForSalesOrder(BLRequestContext request, int docNumber, int docLine)
        {
            return Get<List<DocLineAllocation>>(CTR_SALESORDERS + CreateQueryParameters("docNumber", docNumber, "docLine", docLine));
        }
        #endregion

        #region SalesReturn

        /// <summary>
        /// Posts head codes, employee, user fields and branch to the sales returns prefix.
        /// </summary>
        public List<int> PostSalesReturn(BLRequestContext request, List<string> headCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_SALESRETURNS, new PostDocumentsParams { EmpID = empId, HeadCodes = headCodes, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }
        #endregion

        #region SerialNumber

        /// <summary>
        /// Reads one serial number master by item and serial.
        /// </summary>
        public SerialNumberMaster GetSerialNumber(BLRequestContext request, string itemCode, string serialNumber)
        {
            return Get<SerialNumberMaster>(CTR_SERIALNUMBERS + CreateQueryParameters("itemCode", itemCode, "serialNumber", serialNumber));
        }
        #endregion

        #region Stock

        /// <summary>
        /// A stock query sent by Post. Every filter, including the noMerge, sumQuantities,
        /// loadAllSerials and limitResults flags and the converted user fields, goes into
        /// PostDocumentsParams.
        /// </summary>
        public List<BinLocationStock> GetBinLocationStocks(BLRequestContext request, string warehouse, string binLocation, string itemCode, string batch, string serial, bool noMerge, bool sumQuantities, bool loadAllSerials, Dictionary<string, object> userFields, bool limitResults, int branchId)
        {
            return Post<List<BinLocationStock>>(CTR_STOCKS, new PostDocumentsParams
            {
                WarehouseCode = warehouse,
                BinLocationCode = binLocation,
                ItemCode = itemCode,
                BatchNumber = batch,
                BranchId = branchId,
                LimitResults = limitResults,
                SerialNumber = serial,
                NoMerge = noMerge,
                SumQuantities = sumQuantities,
                LoadAllSerials = loadAllSerials,
                UserFieldData = ConvertToUserFieldData(userFields)
            });
        }

        /// <summary>
        /// batchDummy and salesItemOnly separate this from the normal-stock read that shares
        /// warehouse, bin, item and branch.
        /// </summary>
        public List<BinLocationStockBatch> GetBinLocationStocksBatch(BLRequestContext request, string warehouse, string binLocation, string itemCode, string batch, bool salesItemOnly, int branchId)
        {
            return Get<List<BinLocationStockBatch>>(CTR_STOCKS + CreateQueryParameters(
                "warehouse", warehouse,
                "binLocation", binLocation,
                "itemCode", itemCode,
                "batch", batch,
                "batchDummy", 0,
                "salesItemOnly", salesItemOnly,
                "branchId", branchId));
        }

        /// <summary>
        /// Carries no dummy; the normal-stock form is the one without batch or serial parameters.
        /// </summary>
        public List<BinLocationStockNormal> GetBinLocationStocksNormal(BLRequestContext request, string warehouse, string binLocation, string itemCode, int branchId)
        {
            return Get<List<BinLocationStockNormal>>(CTR_STOCKS + CreateQueryParameters(
                "warehouse", warehouse,
                "binLocation", binLocation,
                "itemCode", itemCode,
                "branchId", branchId));
        }

        /// <summary>
        /// serialDummy and salesItemOnly mark the serial form.
        /// </summary>
        public List<BinLocationStockSerial> GetBinLocationStocksSerial(BLRequestContext request, string warehouse, string binLocation, string itemCode, string serial, bool salesItemOnly, int branchId)
        {
            return Get<List<BinLocationStockSerial>>(CTR_STOCKS + CreateQueryParameters(
                "warehouse", warehouse,
                "binLocation", binLocation,
                "itemCode", itemCode,
                "serial", serial,
                "serialDummy", 0,
                "salesItemOnly", salesItemOnly,
                "branchId", branchId));
        }

        /// <summary>
        /// The available-quantity reads differ only by the extra key: none here, batchNumber for
        /// batches, serialNumber for serials. The empty-serial read adds emptySerialDummy with the
        /// value 1.
        /// </summary>
        public decimal GetAvailableNormalStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int branchId)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "branchId", branchId));
        }

        /// <summary>
        /// The exclude values and preparedDummy are forwarded. GetPreparedBatchStockQuantity sends
        /// the same names plus batchNumber.
        /// </summary>
        public decimal GetPreparedNormalStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "excludeDocEntry", excludeDocEntry,
                "excludeDocLine", excludeDocLine,
                "excludeDocType", excludeDocType,
                "preparedDummy", 0));
        }

        public decimal GetAvailableBatchStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string batchNumber, int branchId)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "batchNumber", batchNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// GetAllocatedBatchStocks and GetAllocatedSerialStocks send identical parameters and
        /// differ only in allocatedBatchDummy versus allocatedSerialDummy.
        /// </summary>
        public Dictionary<int, decimal> GetAllocatedBatchStocks(BLRequestContext request, string warehouseCode, string itemCode, int sysNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return Get<Dictionary<int, decimal>>(CTR_STOCKS + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "sysNumber", sysNumber,
                "excludeDocEntry", excludeDocEntry,
                "excludeDocLine", excludeDocLine,
                "excludeDocType", excludeDocType,
                "allocatedBatchDummy", 0));
        }

        /// <summary>
        /// Adds batchNumber to the prepared-quantity parameters.
        /// </summary>
        public decimal GetPreparedBatchStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string batchNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "batchNumber", batchNumber,
                "excludeDocEntry", excludeDocEntry,
                "excludeDocLine", excludeDocLine,
                "excludeDocType", excludeDocType,
                "preparedDummy", 0));
        }

        /// <summary>
        /// The serialNumber parameter name separates this from the batch-quantity read.
        /// </summary>
        public decimal GetAvailableSerialStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, string serialNumber, int branchId)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "serialNumber", serialNumber,
                "branchId", branchId));
        }

        /// <summary>
        /// emptySerialDummy is sent with 1, not 0 as most dummies here.
        /// </summary>
        public decimal GetAvailableEmptySerialStockQuantity(BLRequestContext request, int binInternalNumber, string warehouseCode, string itemCode, int branchId)
        {
            return Get<decimal>(CTR_STOCKS + CreateQueryParameters(
                "binInternalNumber", binInternalNumber,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "branchId", branchId,
                "emptySerialDummy", 1));
        }

        public Dictionary<int, decimal> GetAllocatedSerialStocks(BLRequestContext request, string warehouseCode, string itemCode, int sysNumber, int excludeDocEntry, int excludeDocLine, int excludeDocType)
        {
            return Get<Dictionary<int, decimal>>(CTR_STOCKS + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "sysNumber", sysNumber,
                "excludeDocEntry", excludeDocEntry,
                "excludeDocLine", excludeDocLine,
                "excludeDocType", excludeDocType,
                "allocatedSerialDummy", 0));
        }

        /// <summary>
        /// Reads the allocations for one document line, filtered by item, warehouse and branch.
        /// </summary>
        public List<DocLineAllocation> GetAllocationsForDocLine(BLRequestContext request, int docEntry, int docLine, int docType, string itemCode, string warehouseCode, int branchId)
        {
            return Get<List<DocLineAllocation>>(CTR_STOCKS + CreateQueryParameters(
                "docEntry", docEntry,
                "docLine", docLine,
                "docType", docType,
                "itemCode", itemCode,
                "warehouseCode", warehouseCode,
                "branchId", branchId));
        }

        /// <summary>
        /// Uses cardCode instead of document entry and line to read delivered stock.
        /// </summary>
        public List<DocLineAllocation> GetDeliveredStockForCustomer(BLRequestContext request, string cardCode, int docType, string itemCode, string warehouseCode, int branchId)
        {
            return Get<List<DocLineAllocation>>(CTR_STOCKS + CreateQueryParameters(
                "cardCode", cardCode,
                "docType", docType,
                "itemCode", itemCode,
                "warehouseCode", warehouseCode,
                "branchId", branchId));
        }

        /// <summary>
        /// Sends itemCode and serialNumber.
        /// </summary>
        public bool IsPreparedSerialStock(BLRequestContext request, string itemCode, string serialNumber)
        {
            return Get<bool>(CTR_STOCKS + CreateQueryParameters("itemCode", itemCode, "serialNumber", serialNumber));
        }

        /// <summary>
        /// Uses the names scannedItemCode and scannedSerialNumber, which separate it from
        /// IsPreparedSerialStock on the same prefix.
        /// </summary>
        public bool IsSerialNumberAlreadyScanned(BLRequestContext request, string scannedItemCode, string scannedSerialNumber)
        {
            return Get<bool>(CTR_STOCKS + CreateQueryParameters(
                "scannedItemCode", scannedItemCode,
                "scannedSerialNumber", scannedSerialNumber));
        }
        #endregion

        #region StockTransferRequest

        /// <summary>
        /// Paged read filtered by number, warehouses, employee and branch.
        /// </summary>
        public PagingResult GetOpenStockTransferRequests(BLRequestContext request, int docNum, string warehouseFrom, string warehouseTo, int employeeId, int branchId, int pageNum)
        {
            return Get<PagingResult>(CTR_STOCKTRANSFERREQUESTS + CreateQueryParameters(
                "docNum", docNum,
                "warehouseFrom", warehouseFrom,
                "warehouseTo", warehouseTo,
                "employeeId", employeeId,
                "branchId", branchId,
                "pageNum", pageNum));
        }

        /// <summary>
        /// Reads lines by docEntry and branch.
        /// </summary>
        public List<StockTransferLine> GetOpenStockTransferRequestLines(BLRequestContext bLRequestContext, int docEntry, int branchId)
        {
            return Get<List<StockTransferLine>>(CTR_STOCKTRANSFERREQUESTS + CreateQueryParameters(
                "docEntry", docEntry,
                "branchId", branchId));
        }

        /// <summary>
        /// Returns a StockTransfer built from the request number and branch.
        /// </summary>
        public StockTransfer GetStockTransferRequest(BLRequestContext bLRequestContext, int requestNo, int branchId)
        {
            return Get<StockTransfer>(CTR_STOCKTRANSFERREQUESTS + CreateQueryParameters(
                "requestNo", requestNo,
                "branchId", branchId));
        }

        /// <summary>
        /// isDraft is forwarded and the head code is unwrapped from StringValueClass.
        /// </summary>
        public string GetHeadCodeForStockTransferRequest(BLRequestContext bLRequestContext, int baseDocEntry, bool isDraft)
        {
            return Get<StringValueClass>(CTR_STOCKTRANSFERREQUESTS + CreateQueryParameters(
                "baseDocEntry", baseDocEntry,
                "isDraft", isDraft)).Value;
        }
        #endregion

        #region StockTransfers

        /// <summary>
        /// The only post that carries DetailedMobileLogDataList. pendingTransactionCodes go out as
        /// HeadCodes.
        /// </summary>
        public List<int> PostStockTransfers(BLRequestContext bLRequestContext, List<string> pendingTransactionCodes, int empId, bool isDraft, List<DetailedMobileLogData> logDataList, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_STOCKTRANSFERS, new PostDocumentsParams { EmpID = empId, HeadCodes = pendingTransactionCodes, IsDraft = isDraft, DetailedMobileLogDataList = logDataList, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Sets BaseDocumentType to SalesOrder and sends no draft flag or log data.
        /// </summary>
        public List<int> PostStockTransfersForSalesOrders(BLRequestContext bLRequestContext, List<string> pendingTransactionCodes, int empId, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_STOCKTRANSFERS, new PostDocumentsParams { EmpID = empId, HeadCodes = pendingTransactionCodes, BaseDocumentType = VVDocumentType.VVDocumentTypeEnum.SalesOrder, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Pick list entries go as BaseDocEntries with the target warehouse and bin number.
        /// </summary>
        public List<int> PostInventoryTransfersForPickLists(BLRequestContext request, List<int> pickListAbsEntries, int empID, string warehouseCode, int binNumber, Dictionary<string, object> userFields, int branchId)
        {
            return Post<List<int>>(CTR_STOCKTRANSFERS, new PostDocumentsParams { EmpID = empID, BaseDocEntries = pickListAbsEntries, WarehouseCode = warehouseCode, BinInternalNumber = binNumber, BaseDocumentType = VVDocumentType.VVDocumentTypeEnum.PickList, UserFieldData = ConvertToUserFieldData(userFields), BranchId = branchId });
        }

        /// <summary>
        /// Reads the head codes for an employee.
        /// </summary>
        public List<string> GetHeadCodesForStockTransfers(BLRequestContext bLRequestContext, int empId)
        {
            return Get<List<string>>(CTR_STOCKTRANSFERS + CreateQueryParameters("empId", empId));
        }
        #endregion

        #region UoM

        /// <summary>
        /// Cache-first by unit entry. A miss queries the units prefix and caches a non-null result,
        /// so only unresolved entries are asked again.
        /// </summary>
        public UoM GetUoM(BLRequestContext request, int uomEntry)
        {
            // used at least for validations
            if (ClientCache.GetUoM(uomEntry) != null)
            {
                return ClientCache.GetUoM(uomEntry);
            }

            // query server
            UoM ret = Get<UoM>(CTR_UOMS + CreateQueryParameters("uomEntry", uomEntry));

            // cache
            ClientCache.AddUoM(uomEntry, ret);
            return ret;
        }
        #endregion

        #region UoMGroup

        /// <summary>
        /// Same cache-first pattern keyed by unit group entry.
        /// </summary>
        public UoMGroup GetUoMGroup(BLRequestContext request, int uomGroupEntry)
        {
            // used at least for validations
            if (ClientCache.GetUoMGroup(uomGroupEntry) != null)
            {
                return ClientCache.GetUoMGroup(uomGroupEntry);
            }

            // query server
            UoMGroup ret = Get<UoMGroup>(CTR_UOMGROUPS + CreateQueryParameters("uomGroupEntry", uomGroupEntry));

            // cache
            ClientCache.AddUoMGroup(uomGroupEntry, ret);
            return ret;
        }

        /// <summary>
        /// Cache-first by group entry. An empty list from the server is cached and returned
        /// afterwards without a request, because only null counts as a miss.
        /// </summary>
        public List<UoMGroupDetails> GetUoMGroupDetailsList(BLRequestContext request, int uomGroupEntry)
        {
            // used at least for validations
            if (ClientCache.GetUoMGroupDetailsList(uomGroupEntry) != null)
            {
                return ClientCache.GetUoMGroupDetailsList(uomGroupEntry);
            }

            // query server
            List<UoMGroupDetails> ret = Get<List<UoMGroupDetails>>(CTR_UOMGROUPDETAILS + CreateQueryParameters("uomGroupEntry", uomGroupEntry));

            // cache
            ClientCache.AddUoMGroupDetailsList(uomGroupEntry, ret);
            return ret;
        }

        /// <summary>
        /// The cache key is the group entry and the unit code joined by "|". Example: group 7 with
        /// "BOX" uses "7|BOX", and a different code in group 7 misses and queries the server.
        /// uomGroupEntry.ToString() uses the current culture, unlike GetStringFromList.
        /// </summary>
        public UoMGroupDetails GetUoMGroupDetails(BLRequestContext request, int uomGroupEntry, string uomCode)
        {
            // used at least for validations
            string cacheCode = uomGroupEntry.ToString() + "|" + uomCode;
            // A null uomCode still builds a key, such as "7|", so the lookup itself does not
            // throw.
            if (ClientCache.GetUoMGroupDetails(cacheCode) != null)
            {
                return ClientCache.GetUoMGroupDetails(cacheCode);
            }

            // query server
            UoMGroupDetails ret = Get<UoMGroupDetails>(CTR_UOMGROUPDETAILS + CreateQueryParameters("uomGroupEntry", uomGroupEntry, "uomCode", uomCode));

            // cache
            ClientCache.AddUoMGroupDetails(cacheCode, ret);
            return ret;
        }

        /// <summary>
        /// Cache-first by unit absolute entry, filling a dictionary separate from the composite-key
        /// cache.
        /// </summary>
        public UoMGroupDetails GetUoMGroupDetailsByUoM(BLRequestContext request, int uomAbsEntry)
        {
            // used at least for validations
            if (ClientCache.GetUoMGroupDetailsByUoM(uomAbsEntry) != null)
            {
                return ClientCache.GetUoMGroupDetailsByUoM(uomAbsEntry);
            }

            // query server
            UoMGroupDetails ret = Get<UoMGroupDetails>(CTR_UOMGROUPDETAILS + CreateQueryParameters("uomAbsEntry", uomAbsEntry));

            // cache
            ClientCache.AddUoMGroupDetailsByUoM(uomAbsEntry, ret);
            return ret;
        }

        /// <summary>
        /// Sits among the unit methods but queries the items prefix with itemCode and
        /// udfFactorEntry, and it is not cached.
        /// </summary>
        public decimal GetUdfFactor(BLRequestContext request, string itemCode, int udfFactorEntry)
        {
            return Get<decimal>(CTR_ITEMS + CreateQueryParameters("itemCode", itemCode, "udfFactorEntry", udfFactorEntry));
        }
        #endregion

        #region UserQueries

        /// <summary>
        /// GenerateBatchNumber and GenerateSerialNumber send identical parameters and differ only
        /// in batchDummy versus serialDummy.
        /// </summary>
        public string GenerateBatchNumber(BLRequestContext request, int empID, string terminalID, VVDocumentType.VVDocumentTypeEnum docType, int baseDocEntry, int docLine, string itemCode)
        {
            return Get<StringValueClass>(CTR_USERQUERIES + CreateQueryParameters(
                "empID", empID,
                "terminalID", terminalID,
                "docType", docType,
                "baseDocEntry", baseDocEntry,
                "docLine", docLine,
                "itemCode", itemCode,
                "batchDummy", 0)).Value;
        }

        public string GenerateSerialNumber(BLRequestContext request, int empID, string terminalID, VVDocumentType.VVDocumentTypeEnum docType, int baseDocEntry, int docLine, string itemCode)
        {
            return Get<StringValueClass>(CTR_USERQUERIES + CreateQueryParameters(
                "empID", empID,
                "terminalID", terminalID,
                "docType", docType,
                "baseDocEntry", baseDocEntry,
                "docLine", docLine,
                "itemCode", itemCode,
                "serialDummy", 0)).Value;
        }

        /// <summary>
        /// Sends employee and document entry and unwraps the resulting string.
        /// </summary>
        public string GenerateDeliveryPackageNumber(BLRequestContext request, int empID, int docEntry)
        {
            return Get<StringValueClass>(CTR_USERQUERIES + CreateQueryParameters(
                "empID", empID,
                "docEntry", docEntry)).Value;
        }

        /// <summary>
        /// isIssue is forwarded with warehouse and item for the pricing lookup.
        /// </summary>
        public InventoryTransactionPricingParameters GetInventoryTransactionPricing(BLRequestContext request, int empID, string warehouseCode, string itemCode, bool isIssue)
        {
            return Get<InventoryTransactionPricingParameters>(CTR_USERQUERIES + CreateQueryParameters(
                "empID", empID,
                "warehouseCode", warehouseCode,
                "itemCode", itemCode,
                "isIssue", isIssue));
        }
        #endregion

        #region Warehouse

        /// <summary>
        /// Cache-first by warehouse code, whatever branchId is: the first non-null result for a
        /// code is returned for every branch until the cache is cleared.
        /// </summary>
        public Warehouse GetWarehouse(BLRequestContext request, string warehouseCode, int branchId)
        {
            // used at least for validations
            if (ClientCache.GetWarehouse(warehouseCode) != null)
            {
                return ClientCache.GetWarehouse(warehouseCode);
            }

            // query server
            Warehouse ret = Get<Warehouse>(CTR_WAREHOUSE + CreateQueryParameters(
                "warehouseCode", warehouseCode,
                "branchId", branchId));

            // cache
            ClientCache.AddWarehouse(warehouseCode, ret);
            return ret;
        }

        /// <summary>
        /// The list is not cached and does not fill the per-code warehouse cache.
        /// </summary>
        public List<Warehouse> GetWarehouses(BLRequestContext request, int branchId)
        {
            return Get<List<Warehouse>>(CTR_WAREHOUSE + CreateQueryParameters(
                "branchId", branchId));
        }
        #endregion

        #region FileServices

        /// <summary>
        /// Lists file entries for a company database.
        /// </summary>
        public List<FileEntry> GetFileList(BLRequestContext request, string companyDb)
        {
            return Get<List<FileEntry>>(CTR_AUDIOFILE + CreateQueryParameters("companyDb", companyDb));
        }

        /// <summary>
        /// File bytes come back as a List&lt;byte&gt;.
        /// </summary>
        public List<byte> GetFileContent(BLRequestContext request, string companyDb, string pathName)
        {
            return Get<List<byte>>(CTR_AUDIOFILE + CreateQueryParameters("companyDb", companyDb, "pathName", pathName));
        }
        #endregion

        #region DiagnosticLogger

        /// <summary>
        /// Posts the diagnostic log request and returns the server's boolean.
        /// </summary>
        public bool WriteDiagnosticLog(BLRequestContext request, DiagnosticLogRequest diagnosticLog)
        {
            return Post<bool>(CTR_DIAGNOSTICLOG, diagnosticLog);
        }
        #endregion

        #region PerfomanceExperiment

        /// <summary>
        /// Asks the common prefix for a dataSize of 1500000 through the inherited TestSpeed. The
        /// last two outputs are discarded into locals.
        /// </summary>
        public bool TestSpeed(BLServicesBaseInterfaces.BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec)
        {
            int daUnused;
            string stUnused;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("dataSize", 1500000), out bytes, out milliSecs, out bytesPerSec, out daUnused, out stUnused);
        }

        /// <summary>
        /// Requests a dataSize of 1 instead. The fourth output is exposed as milliSecs1, and only
        /// the string output is discarded.
        /// </summary>
        public bool TestCalls(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out int milliSecs1)
        {
            string reserved;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("dataSize", 1), out bytes, out milliSecs, out bytesPerSec, out milliSecs1, out reserved);
        }

        /// <summary>
        /// itemCodeDummy selects the request. The string output is returned as resps and the fourth
        /// integer output is discarded.
        /// </summary>
        public bool TestGetItemCode(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            int daUnused;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("itemCodeDummy", 0), out bytes, out milliSecs, out bytesPerSec, out daUnused, out resps);

        }

        /// <summary>
        /// Same as TestGetItemCode with warehouseDummy.
        /// </summary>
        public bool TestGetWarehouseCode(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            int daUnused;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("warehouseDummy", 0), out bytes, out milliSecs, out bytesPerSec, out daUnused, out resps);
        }

        /// <summary>
        /// itemCode is sent with itemDummy, and both extra outputs are discarded.
        /// </summary>
        public bool TestGetItem(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, string itemCode)
        {
            int daUnused;
            string stUnused;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("itemCode", itemCode, "itemDummy", 0), out bytes, out milliSecs, out bytesPerSec, out daUnused, out stUnused);
        }

        /// <summary>
        /// branchId is fixed at -1 for this timed sales order request.
        /// </summary>
        public bool TestSalesOrders(BLRequestContext request, out int bytes, out int milliSecs, out int bytesPerSec, out string resps)
        {
            int daUnused;
            return TestSpeed("GET", CTR_COMMON + CreateQueryParameters("salesOrderDummy", 0, "branchId", -1), out bytes, out milliSecs, out bytesPerSec, out daUnused, out resps);
        }
        #endregion

        #region Favourites

        /// <summary>
        /// Posts EmpID and MenuCodes to the common prefix.
        /// </summary>
        public bool RemoveFavourites(BLRequestContext request, int empID, List<string> menuCodes)
        {
            return Post<bool>(CTR_COMMON, new PostDocumentsParams { EmpID = empID, MenuCodes = menuCodes });
        }
        #endregion

        #endregion
    }
}
