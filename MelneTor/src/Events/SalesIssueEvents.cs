/*
 * Drives a sales issue search screen. It keeps a document number and due date filter on this
 * object and customer and item filters on the shared AppLogic context, then asks the service layer
 * for a page of open sales orders and AR reserve invoices. The focused row becomes the shared
 * selected sales document, which drives the Post button and the issue, post and details actions.
 * The field validators look values up on the server and return whether the filter changed.
 * OnActivate rebuilds the screen from that shared state, and after a successful post it runs again
 * to refresh the list.
 */
namespace MelneTor.Events {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using MelneTor.Screens;
	using BXMobileLMSData.Enums;

	public class SalesIssueEvents : EventsBase {
		/// <summary>
		/// Set in OnLoad from a server check for custom fields on the details screen. When true,
		/// the repeater's extra event is wired, and that event leads to OnDataRepeaterExtraEvent.
		/// </summary>
		public bool SalesIssueDetailsExist;
		/// <summary>
		/// Int32.MinValue means no document number filter and is sent to the search that way. It
		/// only takes a real value after that number is found as a sales order or an AR reserve
		/// invoice.
		/// </summary>
		private int myDocNumber = Int32.MinValue;
		/// <summary>
		/// Starts as default(DateTime), which is year 1. OnReload_Pressed treats any year up to
		/// 1900 as NULL_Date, so that default also counts as no filter.
		/// </summary>
		private DateTime myDueDate;

		/// <summary>
		/// The current page of results in repeater order, so a list index is also a repeater row
		/// index. It is null when the service returns no result.
		/// </summary>
		private List<BXMobileLMSData.SalesDocumentBase> mySalesDocs;

		protected new ISalesIssueScreen Screen {
			get { return (ISalesIssueScreen)base.Screen; }
			set { base.Screen = value; }
		}

		/// <summary>
		/// A null selection is read as a fresh start from the main menu. The selection is still set
		/// after the user returns from an issue or details screen.
		/// </summary>
		protected virtual bool IsComingFromMainMenu {
			get { return (AppLogic.Me.SelectedSalesDocument == null); }
		}

		public override void OnActivate() {
			base.OnActivate();
			SetPostButtonVisibility();
			// reset customer and item if not defined in the app context
			if ((AppLogic.Me.SelectedBusinessPartner == null)) {
				Screen.ClearCustomer();
			} else {
				Screen.SetCustomerText(SelectedBusinessPartnerText);
			}
			if ((AppLogic.ItemDocFilter == null)) {
				Screen.ClearItem();
			} else {
				// The item is validated again so that its barcode is decoded and the filter is
				// stored. Validation first sets ItemDocFilter to null, so the filter ends up null
				// if the lookup fails.
				Screen.SetItemText(ItemDocFilterText);
				// just to set the item filter barcode if it's there
				OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
			}
			ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnValidating);
			if ((!IsComingFromMainMenu)) {
				// reset filters back to the selected sales doc values
				int lastDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry;
				// The selected key is copied before the reload so the refocus below looks for the
				// document that was selected before the list was refilled.
				bool lastIsSalesOrder = AppLogic.Me.SelectedSalesDocument.IsSalesOrder;
				// go find docs matching the filter and focus back on last doc
				OnReload_Pressed(false);
				// Both DocEntry and IsSalesOrder must match, because the list mixes two document
				// types whose entry numbers may be the same.
				FocusOnCurrentSalesDoc(lastDocEntry, lastIsSalesOrder);
			} else {
				// reset search filters
				myDocNumber = Int32.MinValue;
				// The due date goes to NULL_Date rather than staying at default(DateTime), so
				// OnTextDueDate_Validating compares against the same empty value.
				myDueDate = BXMobileLMSData.Util.NULL_Date;
			}
		}

		private void OnValidating(string code) {
			OnTextItem_Validating(code);
		}

		/// <summary>
		/// Only the first matching row is focused. If the document is not on the loaded page, or
		/// the list is null, the focus is left as it is.
		/// </summary>
		private void FocusOnCurrentSalesDoc(int lastDocEntry, bool lastIsSalesOrder) {
			if ((mySalesDocs == null)) {
				return;
			}
			for (int i = 0; (i < mySalesDocs.Count); i++) {
				if (((mySalesDocs[i].DocEntry == lastDocEntry)
							&& (mySalesDocs[i].IsSalesOrder == lastIsSalesOrder))) {
					Screen.FocusDataRepeater(i);
					break;
				}
			}
		}

		/// <summary>
		/// Does nothing else if the server check fails. Errors from the custom-field check go to
		/// AppLogic.HandleException, so the screen still loads.
		/// </summary>
		public override void OnLoad(ILMSScreen screen) {
			base.OnLoad(screen);
			if (!IsServerConnectionAlive()) {
				return;
			}
			try {
				using (LMSServices services = new LMSServices()) {
					SalesIssueDetailsExist = services.Services.GetCustomFieldsExistForScreen(AppLogic.BLRequestCtx, "SalesIssueDetailsScreen");
					if (SalesIssueDetailsExist) {
						Screen.SetDataRepeaterExtraEvent();
					}
				}
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			}
		}

		/// <summary>
		/// buttonPressed only controls the "no result" message. OnActivate passes false so its
		/// reload stays silent.
		/// </summary>
		public void OnReload_Pressed(bool buttonPressed) {
			if (!IsServerConnectionAlive()) {
				return;
			}
			try {
				Screen.SetCursorToWait();
				// retrieve the item barcode
				string pItemCode = ((AppLogic.ItemDocFilter == null) ? string.Empty : AppLogic.ItemDocFilter.ItemCode);
				string pCardCode = ((AppLogic.Me.SelectedBusinessPartner == null) ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode);
				DateTime pDueDate = myDueDate;
				// Example: myDueDate left at default(DateTime) has year 1, which is at most 1900,
				// so NULL_Date is sent instead.
				if ((pDueDate.Year <= 1900)) {
					pDueDate = BXMobileLMSData.Util.NULL_Date;
				}
				using (LMSServices services = new LMSServices()) {
					BXMobileLMSData.PagingResult result = services.Services.GetOpenSalesOrdersOrARReserveInvoices(AppLogic.BLRequestCtx, myDocNumber, pCardCode, pDueDate, pItemCode, false, false, false, false, AppLogic.Me.Employee.EmployeeID, AppLogic.Me.Employee.BranchId, Screen.CurrentPageNum);
					int resultTotalCount = ((result == null) ? 0 : result.TotalResultCount);
					mySalesDocs = ((result == null) ? null : result.SalesDocuments);
					Screen.FillDataRepeater(mySalesDocs);
					if (buttonPressed) {
						if (((mySalesDocs == null)
									|| (mySalesDocs.Count == 0))) {
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));
						}
					}
					// The division is done in double so a partial page rounds up. Example: 45
					// results with 20 per page gives Ceiling(2.25) = 3 pages. A null result gives
					// 0 results and 0 pages.
					Screen.SetDataRepeaterTotalPages(((int)(Math.Ceiling(((double)(resultTotalCount)) / AppLogic.Configuration.MaxNumberOfDocumentsToDisplay))), resultTotalCount);
				}
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			} finally {
				// Runs after errors as well, so the wait cursor is always replaced.
				TrySetCursorToDefault();
			}
		}

		public void OnPost_Pressed() {
			if (!IsServerConnectionAlive()) {
				return;
			}
			if ((AppLogic.Me.SelectedSalesDocument == null)) {
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
				return;
			}
			try {
				Screen.SetCursorToWait();
				// A Delivered count of zero means nothing to post. The early returns below still
				// pass through the finally block, which resets the cursor.
				using (LMSServices services = new LMSServices()) {
					// check if something to post
					if ((AppLogic.Me.SelectedSalesDocument.Delivered == 0)) {
						AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
						return;
					}
					string headCode;
					// Sales orders look up their head with the Delivery document type, while AR
					// reserve invoices use their own lookup by DocEntry.
					if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder)) {
						// this method returns the latest head by trans num that has trans or issue
						headCode = services.Services.GetHeadCodeForSalesOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery), false, false);
					} else {
						// this method returns the latest head by trans num that has trans
						headCode = services.Services.GetHeadCodeForARReserveInvoice(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry);
					}
					// if there is no head, may be it's posted already
					if (string.IsNullOrEmpty(headCode)) {
						if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder)) {
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForSalesOrder"));
						} else {
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForARReserveInvoice"));
						}
						return;
					}
					Dictionary<string, object> customFields = Screen.Customization_GetFieldValues();
					// The single head code is posted along with the screen's custom field values.
					// A null return means no prepared or pending rows were found.
					List<int> createdDocNumbers = services.Services.PostDeliveries(AppLogic.BLRequestCtx,
							new List<string>() {
								headCode
							},
							AppLogic.Me.Employee.EmployeeID, false, customFields, AppLogic.Me.Employee.BranchId);
					// check if couldn't find any prepared transactions
					if ((createdDocNumbers == null)) {
						if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder)) {
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder"));
						} else {
							AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice"));
						}
						return;
					}
					string messageToDisplay = (AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ");
					// The numbers shown come from GetDocNumbers for the same head code, not from
					// the list PostDeliveries returned.
					List<int> docNumbers = services.Services.GetDocNumbers(AppLogic.BLRequestCtx,
							new List<string>() {
								headCode
							});
					messageToDisplay = (messageToDisplay + string.Join(",", docNumbers.Select(x => x.ToString()).ToArray()));
					AppLogic.ShowInformationMessage(messageToDisplay);
					// reload the main screen after everything
					OnActivate();
				}
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			} finally {
				TrySetCursorToDefault();
			}
		}

		/// <summary>
		/// For a sales order, the head code is stored on the shared context before the lines screen
		/// opens. AR reserve invoices open their own screen without one. Nothing here catches
		/// errors, so service errors reach the caller.
		/// </summary>
		public void OnIssue_Pressed() {
			if (!IsServerConnectionAlive()) {
				return;
			}
			if ((AppLogic.Me.SelectedSalesDocument == null)) {
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
				return;
			}
			if ((AppLogic.Me.SelectedSalesDocument.IsSalesOrder)) {
				using (LMSServices services = new LMSServices()) {
					AppLogic.Me.SelectedSalesIssueHeadCode = services.Services.GetHeadCodeForSalesOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery), false, false);
				}
				AppLogic.NewSalesIssueLinesScreen();
			} else {
				AppLogic.NewSalesIssueARReserveInvoiceLinesScreen();
			}
		}

		/// <summary>
		/// Clears the shared selection and filters, so the next OnActivate runs in main-menu mode
		/// with empty filters.
		/// </summary>
		public void OnCancel_Pressed() {
			AppLogic.Me.SelectedSalesDocument = null;
			AppLogic.Me.SelectedBusinessPartner = null;
			AppLogic.ItemDocFilter = null;
			Screen.CloseScreen();
		}

		/// <summary>
		/// Returns whether the filter changed. Example: with 100 stored, "abc" raises
		/// FormatException, the filter resets and the method returns true. Empty input with no
		/// stored number returns false. Overflow is handled by the general catch.
		/// </summary>
		public bool OnTextDocumentNumber_Validating(string docNumberText) {
			if (!IsServerConnectionAlive()) {
				return false;
			}
			int prevDocNumber = myDocNumber;
			myDocNumber = Int32.MinValue;
			if (string.IsNullOrEmpty(docNumberText)) {
				Screen.ClearSalesDocNumber();
				return (prevDocNumber != Int32.MinValue);
			}
			try {
				int docNumber = Int32.Parse(docNumberText);
				using (LMSServices services = new LMSServices()) {
					// check if doc exists
					BXMobileLMSData.SalesOrder so = services.Services.GetSalesOrder(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
					BXMobileLMSData.ARReserveInvoice ari = services.Services.GetARReserveInvoice(AppLogic.BLRequestCtx, docNumber, AppLogic.Me.Employee.BranchId);
					if (((so == null)
								&& (ari == null))) {
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("SalesDocumentNotFound", 
									new object[] {
										docNumberText
									}));
						Screen.FocusOnSalesDocNumber();
						return (prevDocNumber != Int32.MinValue);
					} else {
						myDocNumber = docNumber;
					}
				}
			} catch (FormatException) {
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			}
			return (prevDocNumber != myDocNumber);
		}

		public void OnTextCustomer_CFLClick() {
			if (!IsServerConnectionAlive()) {
				return;
			}
			AppLogic.NewBusinessPartnerSelectionScreen(false);
		}

		/// <summary>
		/// Returns true when the customer filter changed; the return value signals that the caller
		/// should clear its selection. The selection is cleared before the lookup, so any failure
		/// leaves no customer selected.
		/// </summary>
		public bool OnTextCustomer_Validating(string customerCode) {
			if (!IsServerConnectionAlive()) {
				return false;
			}
			BXMobileLMSData.BusinessPartner prevBusinessPartner = AppLogic.Me.SelectedBusinessPartner;
			AppLogic.Me.SelectedBusinessPartner = null;
			if (string.IsNullOrEmpty(customerCode)) {
				return (prevBusinessPartner != null);
			}
			try {
				using (LMSServices services = new LMSServices()) {
					BXMobileLMSData.BusinessPartner bp = services.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
					if ((bp == null)) {
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", 
									new object[] {
										customerCode
									}));
						Screen.FocusOnCustomer();
						return (prevBusinessPartner != null);
					} else if (bp.Inactive) {
						AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", 
									new object[] {
										customerCode
									}));
						Screen.FocusOnCustomer();
						// An inactive customer is not stored. The method returns true only if a
						// different customer was selected before.
						return ((prevBusinessPartner != null)
									&& (prevBusinessPartner.CardCode != bp.CardCode));
					} else {
						Screen.SetCustomerText((bp.CardCode + (" * " + bp.CardName)));
						AppLogic.Me.SelectedBusinessPartner = bp;
					}
				}
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			}
			// the formula is a bit of weird logic but we want to clear the selection only when focus changes
			// therefore we assume caller calls the clear selection if we return a TRUE.
			if ((prevBusinessPartner != null)) {
				// A null previous partner was already handled. A non-null previous partner with a
				// failed lookup returned earlier; after a swallowed exception the selection is null,
				// and that cleared filter counts as a change.
				return ((AppLogic.Me.SelectedBusinessPartner == null)
							|| (prevBusinessPartner.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode));
			}
			// There was no customer before, so finding one, or failing after an exception, counts
			// as a change.
			return true;
		}

		public void OnTextItem_CFLClick() {
			if (!IsServerConnectionAlive()) {
				return;
			}
			AppLogic.NewItemSelectionScreen(true);
		}

		/// <summary>
		/// Works like customer validation, but the text is decoded as a barcode and stored on the
		/// shared context before GetItem runs. A batch barcode with no item codes is rejected.
		/// </summary>
		public bool OnTextItem_Validating(string code) {
			if (!IsServerConnectionAlive()) {
				return false;
			}
			BXMobileLMSData.Item prevItem = AppLogic.ItemDocFilter;
			AppLogic.ItemDocFilter = null;
			if (string.IsNullOrEmpty(code)) {
				return (prevItem != null);
			}
			try {
				AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
				if (((AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode)
							&& (AppLogic.Me.BarCodeDecoded.ItemCodes.Any() == false))) {
					AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
					return (prevItem != null);
				}
				BXMobileLMSData.Item item;
				if (GetItem(out item, Screen.FocusOnItem, false, false, false)) {
					AppLogic.ItemDocFilter = item;
					Screen.SetItemText((item.ItemCode + (" * " + item.ItemName)));
				} else {
					return (prevItem != null);
				}
			} catch (Exception ex) {
				AppLogic.HandleException(ex);
			}
			// the formula is a bit of weird logic but we want to clear the selection only when focus changes
			// therefore we assume caller calls the clear selection if we return a TRUE.
			if ((prevItem != null)) {
				// Unlike the customer case, an exception that leaves the filter null returns false
				// here when an item was set before.
				return ((AppLogic.ItemDocFilter != null)
							&& (prevItem.ItemCode != AppLogic.ItemDocFilter.ItemCode));
			}
			return true;
		}

		/// <summary>
		/// Runs without a server check because it only parses the date. It returns true when the
		/// previous date was empty or the date changed. An invalid string leaves NULL_Date.
		/// </summary>
		public bool OnTextDueDate_Validating(string dueDateString) {
			DateTime prevDueDate = myDueDate;
			myDueDate = BXMobileLMSData.Util.NULL_Date;
			if (string.IsNullOrEmpty(dueDateString)) {
				Screen.ClearDueDate();
				return (prevDueDate != BXMobileLMSData.Util.NULL_Date);
			}
			try {
				myDueDate = GetExactDate(dueDateString);
			} catch (Exception) {
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", 
							new object[] {
								dueDateString
							}));
				Screen.FocusOnDueDate();
			}
			// Example: a previous empty date with bad input returns true even though the filter
			// stays empty.
			return ((prevDueDate == BXMobileLMSData.Util.NULL_Date)
						|| (prevDueDate != myDueDate));
		}

		/// <summary>
		/// The focused row becomes the shared selection that the issue, post and refocus steps
		/// read.
		/// </summary>
		public void OnFocused_Changed(BXMobileLMSData.SalesDocumentBase salesDocument) {
			AppLogic.Me.SelectedSalesDocument = salesDocument;
			SetPostButtonVisibility();
		}

		public void OnDataRepeaterExtraEvent() {
			AppLogic.NewSalesIssueDetailsScreen();
		}

		/// <summary>
		/// Shows Post only when the selection has a Delivered count above zero, matching the check
		/// in OnPost_Pressed.
		/// </summary>
		private void SetPostButtonVisibility() {
			if (((AppLogic.Me.SelectedSalesDocument != null)
						&& (AppLogic.Me.SelectedSalesDocument.Delivered > 0))) {
				Screen.ShowPostButton();
			} else {
				Screen.HidePostButton();
			}
		}
	}
}
