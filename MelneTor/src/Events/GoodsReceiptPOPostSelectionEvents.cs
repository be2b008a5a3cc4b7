/*
 * Handles the screen where a user picks purchase orders or AP reserve invoices and posts them as
 * goods receipt POs on the server. OnActivate loads the postable documents from AppLogic, and each
 * focus change replaces the selection held in myDocumentsToPost. When folio numbering is enabled,
 * the three text-box validators fill a shared FolioNumbering record. OnPost_Pressed checks that
 * record before posting and copies it into each transaction head. Posting looks up a head code per
 * document, posts all head codes in one call, then reports the resulting document numbers and
 * closes the screen.
 */
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelneTor.Events
{
    public class GoodsReceiptPOPostSelectionEvents : EventsBase
    {
        /// <summary>
        /// Holds the folio values typed so far. int.MinValue in either number marks an empty or
        /// rejected field, and a null POI marks an empty POI field.
        /// </summary>
        private class FolioNumbering
        {
            public string POI;
            public int FolioNumberFrom;
            public int FolioNumberTo;
        }
        
        /// <summary>
        /// Narrows the base screen to the goods receipt interface; the direct cast throws if
        /// base.Screen holds a different screen type.
        /// </summary>
        protected IGoodsReceiptPOPostSelectionScreen Screen
        {
            get { return (IGoodsReceiptPOPostSelectionScreen)base.Screen; }
            set { base.Screen = value; }
        }

        /// <summary>
        /// Starts as the full postable list from AppLogic and is replaced by the focused selection
        /// on each focus change.
        /// </summary>
        private List<PurchaseDocumentBase> myDocumentsToPost;
        /// <summary>
        /// Until a validator runs, both folio numbers are 0 and POI is null.
        /// </summary>
        private FolioNumbering myFolioNumbering = new FolioNumbering();
        

        public override void OnActivate()
        {
            base.OnActivate();
            
            if (AppLogic.Configuration.FolioNumberingEnabled)
            {
                Screen.EnablePOI();
            }

            myDocumentsToPost = AppLogic.PostablePurchaseDocuments;
            Screen.FillPurchaseOrders(myDocumentsToPost);
        }

        public void OnPost_Pressed()
        {
            if (IsServerConnectionAlive() == false)
            {
                return;
            }

            // A null or empty selection shows a message and returns before any server call.
            if (myDocumentsToPost == null || myDocumentsToPost.Count < 1)
            {
                AppLogic.ShowInformationMessage(AppLogic.TranslateText("PleaseSelectDocumentsToPost"));
                return;
            }

            if (AppLogic.Configuration.FolioNumberingEnabled)
            {
                // Each listed error clears and refocuses the offending field and stops the post;
                // any other result lets posting continue.
                switch (FieldValidation.CheckFolioNumbering(myFolioNumbering.POI, myFolioNumbering.FolioNumberFrom,
                                                            myFolioNumbering.FolioNumberTo))
                {
                    case FolioNumberingError.POI:
                        ResetAndShowPOINumber();
                        return;

                    case FolioNumberingError.FolioNumberFrom:
                        ResetAndShowFolioNumberFromError();
                        return;

                    case FolioNumberingError.FolioNumberTo:
                        ResetAndShowFolioNumberToError();
                        return;
                }
            }

            try
            {
                // The finally block restores the cursor on every exit path, including the early
                // return when no head codes are found.
                Screen.SetCursorToWait();
                
                using (LMSServices lmsServices = new LMSServices())
                {
                    List<string> headCodes = new List<string>();

                    foreach (PurchaseDocumentBase docToPost in myDocumentsToPost)
                    {
                        // Purchase orders and AP reserve invoices each use their own head code
                        // lookup, keyed by DocEntry.
                        string headCode = docToPost.IsPurchaseOrder
                                              ? lmsServices.Services.GetHeadCodeForPurchaseOrder(
                                                    AppLogic.BLRequestCtx, docToPost.DocEntry)
                                              : lmsServices.Services.GetHeadCodeForAPReserveInvoice(
                                                    AppLogic.BLRequestCtx, docToPost.DocEntry);
                        
                        // Documents without a head code are skipped without a message. With folio
                        // numbering on, the head is first prepared with the folio parameters
                        // before it is queued for posting.
                        if (string.IsNullOrEmpty(headCode) == false)
                        {
                            if (AppLogic.Configuration.FolioNumberingEnabled)
                            {
                                lmsServices.Services.PrepareMobileTransactionHead(AppLogic.BLRequestCtx, GetTransactionParametersForHead(headCode, docToPost));
                            }
                            headCodes.Add(headCode);
                        }
                    }

                    // If every document was skipped, nothing is posted.
                    if (headCodes.Count < 1)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForPurchaseDocuments"));
                        return;
                    }

                    Dictionary<string, object> customization_FieldValues = Screen.Customization_GetFieldValues();
                    // All head codes are posted in one call. A null result means no prepared or
                    // pending rows were found, while an empty list falls through to the success
                    // message with no numbers.
                    List<int> transDocEntries = lmsServices.Services.PostGoodsReceiptPOs(AppLogic.BLRequestCtx, headCodes, AppLogic.Me.Employee.EmployeeID, false, customization_FieldValues, AppLogic.Me.Employee.BranchId);

                    if (transDocEntries == null)
                    {
                        AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForPurchaseDocuments"));
                        return;
                    }

                    // With two entries, the loop builds "<text>: 1001, 1002, " and the trim below
                    // removes the final ", ".
                    string postResultMessage = AppLogic.TranslateText("SuccessfullyPostedGoodsReceiptPOs") + ": ";

                    foreach (int transDocEntry in transDocEntries)
                    {
                        string docNumber = lmsServices.Services.GetDocNumber(AppLogic.BLRequestCtx, transDocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO));
                        postResultMessage += docNumber + ", ";
                    }
                    
                    // The prefix already contains ": ", so this test always passes. With no
                    // entries, the trim removes that ": " and leaves only the translated text.
                    if (postResultMessage.Length > 1)
                    {
                        postResultMessage = postResultMessage.Substring(0, postResultMessage.Length - 2);
                    }

                    AppLogic.ShowInformationMessage(postResultMessage);

                    // Closing through OnCancel_Pressed also clears
                    // AppLogic.PostablePurchaseDocuments.
                    OnCancel_Pressed();
                }
            }
            catch (Exception x)
            {
                AppLogic.HandleException(x);
            }
            finally
            {
                TrySetCursorToDefault();
            }
        }

        public void OnCancel_Pressed()
        {
            // Clears the shared list that OnActivate reads.
            AppLogic.PostablePurchaseDocuments = null;
            Screen.CloseScreen();
        }

        public void OnFocusedChanged(List<PurchaseDocumentBase> purchaseDocs)
        {
            myDocumentsToPost = purchaseDocs;
        }

        /// <summary>
        /// Empty input clears the POI, and valid input is stored trimmed. Otherwise the field is
        /// reset and an error is shown, while the previously stored POI stays in place.
        /// </summary>
        public void POINumber_TextBoxValidating(string text)
        {
            if (text.Length == 0)
            {
                myFolioNumbering.POI = null;
                return;
            }
            
            if (FieldValidation.POINumber_IsValid(text))
            {
                myFolioNumbering.POI = text.Trim();
                return;
            }
            
            ResetAndShowPOINumber();
        }

        private void ResetAndShowPOINumber()
        {
            Screen.SetPOI(string.Empty);
            Screen.FocusOnPOI();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("PoiCodeMustBeAPositiveNumberUpToFiveDigits"));
        }

        /// <summary>
        /// FolioNumberTo_IsValid returns the parsed number, or int.MinValue when it is rejected.
        /// The result is stored before the check, so a rejected entry leaves int.MinValue.
        /// </summary>
        public void FolioNumberTo_TextBoxValidating(string text)
        {
            if(text.Length==0)
            {
                myFolioNumbering.FolioNumberTo = int.MinValue;
                return;
            }

            myFolioNumbering.FolioNumberTo = FieldValidation.FolioNumberTo_IsValid(text);
            if (myFolioNumbering.FolioNumberTo == int.MinValue)
            {
                ResetAndShowFolioNumberToError();
            }
        }

        private void ResetAndShowFolioNumberToError()
        {
            Screen.SetFolioNumberTo(string.Empty);
            Screen.FocusOnFolioNumberTo();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("FolioNoToMustBeAPositiveNumberUpToEightDigitsAndGreaterOrEqualToFolioNoFrom"));
        }

        /// <summary>
        /// A valid From value (0 or more) is also copied into To and onto the screen. For example,
        /// entering 500 sets To to 500, so a single-folio range needs no second entry. On failure,
        /// From keeps the negative value that was returned.
        /// </summary>
        public void FolioNumberFrom_TextBoxValidating(string text)
        {
            if (text.Length == 0)
            {
                myFolioNumbering.FolioNumberFrom = int.MinValue;
                return;
            }

            myFolioNumbering.FolioNumberFrom = FieldValidation.FolioNumberFrom_IsValid(text);
            if (myFolioNumbering.FolioNumberFrom >= 0)
            {
                myFolioNumbering.FolioNumberTo = myFolioNumbering.FolioNumberFrom;
                Screen.SetFolioNumberTo(myFolioNumbering.FolioNumberTo.ToString());
                return;
            }

            ResetAndShowFolioNumberFromError();
        }

        private void ResetAndShowFolioNumberFromError()
        {
            Screen.SetFolioNumberFrom(string.Empty);
            Screen.FocusOnFolioNumberFrom();
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("FolioNoFromMustBeAPositiveNumberUpToEightDigits"));
        }

        /// <summary>
        /// Builds the head parameters for one document. The base type follows the document kind,
        /// the target type is goods receipt PO, int.MinValue marks no bin and no line, and the
        /// folio values come from the shared record.
        /// </summary>
        private MobileTransactionParameters GetTransactionParametersForHead(string headCode, PurchaseDocumentBase docToPost)
        {
            MobileTransactionParameters transParams = new MobileTransactionParameters();

            transParams.BaseDocType = docToPost.IsPurchaseOrder
                                          ? VVDocumentType.VVDocumentTypeEnum.PurchaseOrder
                                          : VVDocumentType.VVDocumentTypeEnum.APReserveInvoice;
            transParams.BatchNum = null;
            transParams.BinCode = null;
            transParams.BinInternalNumber = int.MinValue;
            transParams.CardCode = docToPost.CardCode;
            transParams.CloseSourceLine = false;
            transParams.DocEntry = docToPost.DocEntry;
            transParams.DocLine = int.MinValue;
            transParams.DocType = VVDocumentType.VVDocumentTypeEnum.GoodsReceiptPO;
            transParams.EmployeeID = AppLogic.Me.Employee.EmployeeID;
            transParams.HeadCode = headCode;
            transParams.OriginatorSystem = AppLogic.AdminInfo.ApplicationName;
            // Uses local time, taken separately for each document as its head is built.
            transParams.PostingDate = DateTime.Now;

            transParams.POI = myFolioNumbering.POI;
            transParams.FolioNumberFrom = myFolioNumbering.FolioNumberFrom;
            transParams.FolioNumberTo = myFolioNumbering.FolioNumberTo;

            return transParams;
        }
    }
}
