/*
 * Lists open sales orders and AR reserve invoices for batch delivery and posts the prepared
 * delivery rows of the selected one. The search filters are a document number, customer, item and
 * due date. The document number and due date live in private fields, while the customer, item and
 * selected document sit on the shared AppLogic state that other screens also read and clear. Each
 * Validating handler resets its filter before looking the value up, so a failed entry leaves that
 * filter empty, and it returns whether the filter differs from before. OnReload_Pressed fills one
 * page of the list, and a focused row becomes the document that Post and Issue act on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using MelneTor.Screens;
using BXMobileLMSServices;

namespace MelneTor.Events
{
  public class BatchDeliveryEvents : EventsBase
  {
    #region Properties
    /// <summary>
    /// Hides the base Screen with a typed view; the cast throws InvalidCastException if the screen
    /// passed to OnLoad does not implement IBatchDeliveryScreen.
    /// </summary>
    protected new IBatchDeliveryScreen Screen
    {
      get { return (IBatchDeliveryScreen) base.Screen; }
      set { base.Screen = value; }
    }

    /// <summary>
    /// True when no sales document is selected; OnActivate uses it to choose between resetting the
    /// number and date filters and reloading the list.
    /// </summary>
    protected virtual bool IsComingFromMainMenu
    {
      get
      {
        return (AppLogic.Me.SelectedSalesDocument == null);
      }
    }
    #endregion


    public override void OnLoad(ILMSScreen screen)
    {
      base.OnLoad(screen);
      // Without a live connection the custom-field check is skipped, so rows never get the extra
      // event on this load.
      if (!IsServerConnectionAlive())
      {
        return;
      }
      try
      {
        using (LMSServices services = new LMSServices())
        {
          // As on the sales issue list: rows get the event that opens SalesIssueDetailsScreen.
          SalesIssueDetailsExist = services.Services.GetCustomFieldsExistForScreen(AppLogic.BLRequestCtx, "SalesIssueDetailsScreen");
          if (SalesIssueDetailsExist)
          {
            Screen.SetDataRepeaterExtraEvent();
          }
        }
      }
      catch (Exception ex)
      {
        AppLogic.HandleException(ex);
      }
    }

    #region For OnActivate
    /// <summary>
    /// Restores the customer and item filters from shared state. The item is run through
    /// OnTextItem_Validating again, which clears ItemDocFilter first, so an item that no longer
    /// resolves leaves no item filter.
    /// </summary>
    public override void OnActivate()
    {
      base.OnActivate();
      SetPostButtonVisibility();

      if (AppLogic.Me.SelectedBusinessPartner != null)
      {
        Screen.SetCustomerText(SelectedBusinessPartnerText);
      }
      else
      {
        Screen.ClearCustomer();
      }

      if (AppLogic.ItemDocFilter != null)
      {
        Screen.SetItemText(ItemDocFilterText);
        OnTextItem_Validating(AppLogic.ItemDocFilter.ItemCode);
      }
      else
      {
        Screen.ClearItem();
      }

      ItemFieldOnActivate(Screen.ClearItem, Screen.FocusOnItem, Screen.SetItemText, OnValidating);

      if (IsComingFromMainMenu)
      {
        // Sentinels meaning "no filter": OnReload_Pressed treats int.MinValue as no document
        // number and any year up to 1900 as no due date.
        myDocNumber = int.MinValue;
        myDueDate = Util.NULL_Date;
      }
      else
      {
        // The DocEntry is read before the reload so that the same document can be found again in
        // the refreshed mySalesOrders. Passing false keeps the no-results message from showing.
        int lastDocEntry = AppLogic.Me.SelectedSalesDocument.DocEntry;
        OnReload_Pressed(false);
        FocusOnCurrentSalesOrder(lastDocEntry);
      }
    }

    private void OnValidating(string code)
    {
      OnTextItem_Validating(code);
    }

    /// <summary>
    /// Linear search of the current page only; the first row with a matching DocEntry gets focus,
    /// and an empty list or no match leaves focus unchanged.
    /// </summary>
    private void FocusOnCurrentSalesOrder(int lastDocEntry)
    {
      var salesOrders = this.mySalesOrders;
      if (salesOrders == null || salesOrders.Count == 0)
        return;

      for (int i = 0; i < salesOrders.Count; i++)
      {
        if (salesOrders[i].DocEntry == lastDocEntry)
        {
          Screen.FocusDataRepeater(i);
          break;
        }
      }
    }

    #endregion

    #region Reload event
    /// <summary>
    /// Builds the server query from the current filters, with empty strings for no customer or
    /// item. It fills the repeater with the returned page and sets the page count. buttonPressed
    /// only controls the no-results message.
    /// </summary>
    public void OnReload_Pressed(bool buttonPressed)
    {
      if (!IsServerConnectionAlive())
        return;

      try
      {
        Screen.SetCursorToWait();

        string itemCode = (AppLogic.ItemDocFilter == null ? string.Empty : AppLogic.ItemDocFilter.ItemCode);
        string customerCode = (AppLogic.Me.SelectedBusinessPartner == null ? string.Empty : AppLogic.Me.SelectedBusinessPartner.CardCode);
        DateTime dueDate = myDueDate;
        // Also catches an unset DateTime, whose year is 1, so an uninitialised myDueDate searches
        // without a date.
        if (dueDate.Year <= 1900)
          dueDate = BXMobileLMSData.Util.NULL_Date;

        using (var services = new LMSServices())
        {
          var openSalesOrdersResult = services.Services.GetOpenSalesOrdersOrARReserveInvoices(AppLogic.BLRequestCtx, myDocNumber, customerCode, dueDate, itemCode,
                                                                   true, false, false, true, AppLogic.Me.Employee.EmployeeID,
                                                                   AppLogic.Me.Employee.BranchId, Screen.CurrentPageNum);
          // A null result counts as zero documents, giving an empty list and zero pages.
          var totalResult = openSalesOrdersResult == null ? 0 : openSalesOrdersResult.TotalResultCount;
          mySalesOrders = openSalesOrdersResult == null ? null : openSalesOrdersResult.SalesDocuments;
          Screen.FillDataRepeater(mySalesOrders);

          if (buttonPressed && (mySalesOrders == null || mySalesOrders.Count == 0))
            AppLogic.ShowInformationMessage(AppLogic.TranslateText("SearchReturnedNoResult"));

          // Pages are rounded up, for example 45 results with 20 per page gives ceil(2.25) = 3
          // pages.
          Screen.SetDataRepeaterTotalPages((int)Math.Ceiling((double)totalResult / (double)AppLogic.Configuration.MaxNumberOfDocumentsToDisplay),
                                           totalResult);
        }
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }
      finally
      {
        TrySetCursorToDefault();
      }
    }
    #endregion

    #region Post event
    /// <summary>
    /// Posts the delivery transactions prepared for the selected document. It resolves the head
    /// code for the document's delivery rows, posts that single head with the screen's
    /// customization values, and then clears the shared batch lists for the document. It reports
    /// the created delivery numbers and refreshes the screen through OnActivate.
    /// </summary>
    public void OnPost_Pressed()
    {
      if (!IsServerConnectionAlive())
        return;

      if (AppLogic.Me.SelectedSalesDocument == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
        return;
      }

      try
      {
        Screen.SetCursorToWait();

        using (var services = new LMSServices())
        {
          // Same condition that hides the Post button in SetPostButtonVisibility, checked again
          // because Post can be called without a prior focus change.
          if (AppLogic.Me.SelectedSalesDocument.Delivered == 0)
          {
            AppLogic.ShowInformationMessage(AppLogic.TranslateText("NothingToPost"));
            return;
          }

          string headCode = services.Services.GetHeadCodeForSalesOrder(AppLogic.BLRequestCtx, AppLogic.Me.SelectedSalesDocument.DocEntry,
                                                              VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery), false, true);
          if (string.IsNullOrEmpty(headCode))
          {
            AppLogic.ShowInformationMessage(AppLogic.TranslateText("NoTransactionsCreatedForSalesOrder"));
            return;
          }

          var posPrintCusTbl = Screen.Customization_GetFieldValues();
          var docEntries = services.Services.PostDeliveries(AppLogic.BLRequestCtx, (new List<string> { headCode }), AppLogic.Me.Employee.EmployeeID, false,
                           posPrintCusTbl, AppLogic.Me.Employee.BranchId);

          // A null result means the server found no prepared or pending rows; the message wording
          // depends on whether the document is a sales order or a reserve invoice.
          if (docEntries == null)
          {
            if (AppLogic.Me.SelectedSalesDocument.IsSalesOrder)
              AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForSalesOrder"));
            else
              AppLogic.ShowInformationMessage(AppLogic.TranslateText("CouldNotFindPreparedOrPendingTransactionRowsForARReserveInvoice"));
            return;
          }

          // Reserved batch numbers and pending transfer entries tied to the posted document are
          // dropped, matched on BaseDocEntry.
          AppLogic.Me.ReservedSOBatchNumberList.RemoveAll(w => w.BaseDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry);
          AppLogic.Me.BatchDeliveryListForTransfer.RemoveAll(w => w.BaseDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry);

          string infoText = AppLogic.TranslateText("SuccessfullyPostedDeliveries") + ": ";
          foreach (int docEntry in docEntries)
          {
            string docNum = services.Services.GetDocNumber(AppLogic.BLRequestCtx, docEntry, VVDocumentType.ToInt(VVDocumentType.VVDocumentTypeEnum.Delivery));
            infoText += (docNum + ", ");
          }
          // The text always ends in ", " or, with no entries, in ": ", and cutting two characters
          // trims it. For example "…: 101, 102, " becomes "…: 101, 102".
          if (infoText.Length > 1)
            infoText = infoText.Substring(0, infoText.Length - 2);

          AppLogic.ShowInformationMessage(infoText);

          // The selected document is still set, so OnActivate takes the reload path and refocuses
          // the posted document's row if it is still listed.
          OnActivate();
        }
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }
      finally
      {
        TrySetCursorToDefault();
      }
    }
    #endregion

    #region Issue event
    public void OnIssue_Pressed()
    {
      if (!IsServerConnectionAlive())
        return;

      if (AppLogic.Me.SelectedSalesDocument == null)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectASalesDocumentFirst"));
        return;
      }

      // Flag set on shared state before the lines screen is created.
      AppLogic.Me.DoReloadForIssue = true;

      AppLogic.NewBatchDeliveryLinesScreen();
    }
    #endregion

    #region Cancel event
    /// <summary>
    /// Clears every shared selection this screen uses, so the next activation sees
    /// IsComingFromMainMenu as true.
    /// </summary>
    public void OnCancel_Pressed()
    {
      AppLogic.Me.SelectedSalesDocument = null;
      AppLogic.Me.SelectedBusinessPartner = null;
      AppLogic.Me.SelectedBinLocationStockListForTransfer = null;
      AppLogic.Me.ReservedSOBatchNumberList = null;
      AppLogic.ItemDocFilter = null;

      Screen.CloseScreen();
    }
    #endregion

    #region Search Criteria events

    /// <summary>
    /// Accepts the number if either a sales order or a reserve invoice with that entry exists in
    /// the employee's branch. Example: previous 5 and input "abc" gives a FormatException, leaving
    /// myDocNumber at int.MinValue and returning true. An overflowing number raises
    /// OverflowException, which goes to HandleException instead of the numeric-value message.
    /// </summary>
    public bool OnTextDocumentNumber_Validating(string docNumberText)
    {
      if (!IsServerConnectionAlive())
        return false;

      int prevDocNumber = myDocNumber;
      myDocNumber = int.MinValue;

      if (string.IsNullOrEmpty(docNumberText))
      {
        Screen.ClearSalesDocNumber();
        // Clearing an already empty filter reports no change.
        return (prevDocNumber != int.MinValue);
      }

      try
      {
        int docEntry = int.Parse(docNumberText);
        using (var services = new LMSServices())
        {
          var salesOrder = services.Services.GetSalesOrder(AppLogic.BLRequestCtx, docEntry, AppLogic.Me.Employee.BranchId);
          var reservedInvoice = services.Services.GetARReserveInvoice(AppLogic.BLRequestCtx, docEntry, AppLogic.Me.Employee.BranchId);
          if (salesOrder == null && reservedInvoice == null)
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("SalesDocumentNotFound", docNumberText));
            Screen.FocusOnSalesDocNumber();
            return (prevDocNumber != int.MinValue);
          }

          myDocNumber = docEntry;
        }
      }
      catch (FormatException)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("EnterNumericValueGreaterThanZero"));
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }

      return (prevDocNumber != myDocNumber);
    }

    /// <summary>
    /// Looks up the customer by code and rejects unknown or inactive ones, keeping the selection
    /// null in those cases. On success it shows "code * name" and stores the partner.
    /// </summary>
    public bool OnTextCustomer_Validating(string customerCode)
    {
      if (!IsServerConnectionAlive())
        return false;

      BusinessPartner oldBp = AppLogic.Me.SelectedBusinessPartner;
      AppLogic.Me.SelectedBusinessPartner = null;

      if (string.IsNullOrEmpty(customerCode))
      {
        return (oldBp != null);
      }

      try
      {
        using (var services = new LMSServices())
        {
          var bp = services.Services.GetCustomer(AppLogic.BLRequestCtx, customerCode);
          if (bp == null)
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIDNotFound", customerCode));
            Screen.FocusOnCustomer();
            return (oldBp != null);
          }
          if (bp.Inactive)
          {
            AppLogic.ShowErrorMessage(AppLogic.TranslateText("CustomerIsInactive", customerCode));
            Screen.FocusOnCustomer();
            return (oldBp != null && oldBp.CardCode != bp.CardCode);
          }

          Screen.SetCustomerText(bp.CardCode + " * " + bp.CardName);
          AppLogic.Me.SelectedBusinessPartner = bp;
        }
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }

      // If an exception left no customer selected, the filter counts as changed when one was set before.
      return (oldBp == null || AppLogic.Me.SelectedBusinessPartner == null || oldBp.CardCode != AppLogic.Me.SelectedBusinessPartner.CardCode);
    }

    public void OnTextCustomer_CFLClick()
    {
      if (!IsServerConnectionAlive())
        return;

      AppLogic.NewBusinessPartnerSelectionScreen(false);
    }

    /// <summary>
    /// Decodes the input as a bar code into shared AppLogic.Me.BarCodeDecoded before GetItem runs.
    /// A batch bar code that carries no item codes is rejected.
    /// </summary>
    public bool OnTextItem_Validating(string code)
    {
      if (!IsServerConnectionAlive())
        return false;

      Item oldItem = AppLogic.ItemDocFilter;
      AppLogic.ItemDocFilter = null;

      if (string.IsNullOrEmpty(code))
      {
        return (oldItem != null);
      }

      try
      {
        AppLogic.Me.BarCodeDecoded = DecodeBarCode(code);
        if (AppLogic.Me.BarCodeDecoded.Type == VVBarCodeType.VVBarCodeTypeEnum.BarCodeTypeBatchBarCode && !AppLogic.Me.BarCodeDecoded.ItemCodes.Any())
        {
          AppLogic.ShowErrorMessage(AppLogic.TranslateText("BarCodeNotContainItemCode"));
          return (oldItem != null);
        }

        Item newItem;
        if (GetItem(out newItem, Screen.FocusOnItem, false, false, false))
        {
          AppLogic.ItemDocFilter = newItem;
          Screen.SetItemText(newItem.ItemCode + " * " + newItem.ItemName);
        }
        else
        {
          return (oldItem != null);
        }
      }
      catch (Exception exc)
      {
        AppLogic.HandleException(exc);
      }

      // Reports a change whenever there was no previous item, even if the lookup threw, or when
      // the item code differs.
      return (oldItem == null || (AppLogic.ItemDocFilter != null && oldItem.ItemCode != AppLogic.ItemDocFilter.ItemCode));
    }

    public void OnTextItem_CFLClick()
    {
      if (!IsServerConnectionAlive())
        return;

      AppLogic.NewItemSelectionScreen(true);
    }

    /// <summary>
    /// Parses with GetExactDate; any parse failure leaves the date filter empty. Returns true
    /// whenever the previous date was unset, so an invalid entry over an empty filter still reports
    /// a change.
    /// </summary>
    public bool OnTextDueDate_Validating(string dueDateString)
    {
      DateTime prevDueDate = myDueDate;
      myDueDate = Util.NULL_Date;

      if (string.IsNullOrEmpty(dueDateString))
      {
        Screen.ClearDueDate();
        return (prevDueDate != Util.NULL_Date);
      }

      try
      {
        DateTime dueDate = GetExactDate(dueDateString);
        myDueDate = dueDate;
      }
      catch (Exception)
      {
        AppLogic.ShowErrorMessage(AppLogic.TranslateText("DueDateIsInvalid", dueDateString));
        Screen.FocusOnDueDate();
      }

      return (prevDueDate == Util.NULL_Date || prevDueDate != myDueDate);
    }
    #endregion

    #region Data repeater events

    /// <summary>
    /// Every focus change replaces the shared selection that Post, Issue and OnActivate read.
    /// </summary>
    public void OnFocused_Changed(SalesDocumentBase salesDocument)
    {
      AppLogic.Me.SelectedSalesDocument = salesDocument;
      SetPostButtonVisibility();
    }

    public void OnDataRepeaterExtraEvent()
    {
      AppLogic.NewSalesIssueDetailsScreen();
    }
    #endregion

    #region Private helper methods
    /// <summary>
    /// Post is shown only when the selected document has a positive Delivered quantity.
    /// </summary>
    private void SetPostButtonVisibility()
    {
      if (AppLogic.Me.SelectedSalesDocument != null && AppLogic.Me.SelectedSalesDocument.Delivered > 0)
      {
        Screen.ShowPostButton();
      }
      else
      {
        Screen.HidePostButton();
      }
    }
    #endregion


    /// <summary>
    /// int.MinValue means no document-number filter.
    /// </summary>
    int myDocNumber = int.MinValue;
    /// <summary>
    /// Left at the default DateTime until validated; OnReload_Pressed treats it as no due date.
    /// </summary>
    DateTime myDueDate;
    /// <summary>
    /// The documents on the current page, as returned by the last reload.
    /// </summary>
    List<SalesDocumentBase> mySalesOrders;
    /// <summary>
    /// Set in OnLoad; true when custom fields exist for the sales issue details screen.
    /// </summary>
    public bool SalesIssueDetailsExist;
  }
}
