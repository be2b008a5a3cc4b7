/*
 * Screen for moving sales order lines to transfer: it lists the lines in a data repeater, takes an
 * item filter, a unit and a quantity, and passes each user action to the app logic behind
 * ScreenEvents. The app logic sends data back through the ISOTransferLinesScreen members.
 * FillSalesOrderLines binds the lines and applies the item filter, and SelectOrFilterByItemCode
 * focuses or filters the list for one item. The two fields myItemCodeFilter and myFirstReload,
 * plus DataRepeater.DataSource, hold the state these methods share. Several methods cast
 * DataSource back to List<SalesOrderLineUI>, so everything bound to the repeater must be a list of
 * that type.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using TalviVel;
using BXMobileLMSData;
using BXMobileClientFrameworkWM6.Controls;
using VelmeDor;
using System.Linq;
using System.Globalization;

#endregion

namespace TalviVel.Screens
{
    public class SOTransferLinesScreen : LMSScreenBase, ISOTransferLinesScreen
	{
		#region Screen Events

		/// <summary>
		/// The explicit cast of the base AppLogicEventHandler throws InvalidCastException when the
		/// screen is attached to a handler of another type, so every event forwarder below depends
		/// on that pairing.
		/// </summary>
		public SOTransferLinesEvents ScreenEvents
		{
			get { return (SOTransferLinesEvents)AppLogicEventHandler; }
		}

        /// <summary>
        /// Item code that limits the list. Null or empty means no filter. Only
        /// SelectOrFilterByItemCode sets it. ClearFilter clears it, and so does
        /// SelectOrFilterByItemCode when it does not filter.
        /// </summary>
        private string myItemCodeFilter;

		#endregion

		#region Overriden methods

		/// <summary>
		/// This screen has no options menu.
		/// </summary>
		public override bool OptionsEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The OK button shows the localized Done text. Pressing it runs OnOKClicked, which
		/// notifies the app logic.
		/// </summary>
		public override string OKCaption
		{
			get
			{
				return L.Done;
			}
		}
		#endregion

        /// <summary>
        /// InitializeComponent must run before the lines below, because it creates the value
        /// elements, the panel and the scroll bar that they configure.
        /// </summary>
        public SOTransferLinesScreen()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            // The two readiness marks show boolean fields as tick images instead of text.
            ValueElementAvailableStocksInWarehouse.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;
            ValueElementAvailableStocksInWarehouse.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;
            ValueElementIsPrepared.ValueType = BXMobileClientFrameworkWM6.Utilities.Types.Image;
            ValueElementIsPrepared.ImageType = BXMobileClientFrameworkWM6.Utilities.ImageType.CheckMark;

            // The hidden panel serves as the row template that the repeater draws for each line.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

        /// <summary>
        /// Stays true until the first FillSalesOrderLines call has bound data.
        /// SelectOrFilterByItemCode binds through FillDataRepeater directly and leaves this flag
        /// unchanged.
        /// </summary>
        private bool myFirstReload = true;

        /// <summary>
        /// All binding goes through this method. The getters and
        /// TrySetDataRepeaterFocusedLineNumber cast DataSource back to
        /// List&lt;SalesOrderLineUI&gt;, so the argument must keep that type.
        /// </summary>
        private void FillDataRepeater(List<SalesOrderLineUI> salesOrderLines)
        {
            DataRepeater.DataSource = salesOrderLines;
        }

        /// <summary>
        /// Example: lines with item codes A, B, A and the filter A give a two-line list. With an
        /// empty filter the caller's list object itself is bound, not a copy.
        /// </summary>
        public void FillSalesOrderLines(List<SalesOrderLineUI> salesOrderLines, bool uomChanged)
        {
            List<SalesOrderLineUI> salesOrderLinesFiltered;

            // An empty filter shows every line. Otherwise only lines whose item code matches
            // exactly are kept.
            if (!string.IsNullOrEmpty(myItemCodeFilter))
                salesOrderLinesFiltered = salesOrderLines.Where(line => line.ItemCode == myItemCodeFilter).ToList();
            else
                salesOrderLinesFiltered = salesOrderLines;

            // The first call always binds, because there is no earlier source to compare with yet.
            if (myFirstReload)
            {
                FillDataRepeater(salesOrderLinesFiltered);
                myFirstReload = false;
                return;
            }

            // After a filtered bind, DataSource holds only the filtered lines. The comparison is
            // therefore made against what the user currently sees.
            var oldSalesOrderLines = (List<SalesOrderLineUI>)DataRepeater.DataSource;

            // Rebinding happens only when the unit changed, the filtered lines differ from those
            // shown, or in demo mode, so an unchanged reload leaves the bound list as it is. The
            // cast assumes the source was set as a List<SalesOrderLineUI> by FillDataRepeater.
            if (uomChanged || !SalesOrderLineUI.AreTheSame(salesOrderLinesFiltered, oldSalesOrderLines) || AppLogic.DemoMode)
                FillDataRepeater(salesOrderLinesFiltered);
        }
        
        /// <summary>
        /// The first line with the item only gets the focus. The filter is applied and the list
        /// reloaded only when a second line with the same item is found, so an item that appears
        /// once is focused without filtering.
        /// </summary>
        public void SelectOrFilterByItemCode(string filterByItemCode, List<SalesOrderLineUI> salesOrderLines)
        {
            // The full, unfiltered list is bound first. The index i found in the loop therefore
            // points into the bound source when it is assigned to FocusedIndex.
            FillDataRepeater(salesOrderLines);
            bool preventFocusChange = true;

            // If no line matches, preventFocusChange stays true. With exactly one match it becomes
            // false. Either way the filter is cleared below.
            if (salesOrderLines != null)
            {
                // Trace for codes A, B, A and the argument A: at i=0 row 0 is focused and the flag
                // is cleared. At i=2 the second match sets the filter and requests a reload. For
                // codes A, B only row 0 is focused and the filter ends up empty.
                for (int i = 0; i < salesOrderLines.Count; i++)
                {
                    if (salesOrderLines[i].ItemCode == filterByItemCode)
                    {
                        if (preventFocusChange)
                        {
                            DataRepeater.FocusedIndex = i;
                            preventFocusChange = false;
                            continue;
                        }

                        // The filter must be set before OnReload is called, so that the reload
                        // requested next already sees it.
                        myItemCodeFilter = filterByItemCode;
                        // Reloading passes through FillSalesOrderLines, which now applies
                        // myItemCodeFilter to DataRepeater.DataSource.
                        ScreenEvents.OnReload(false);

                        // DataSource is read again because the reload may have rebound the
                        // repeater. The as-cast gives null for a source of another type.
                        if (!string.IsNullOrEmpty(myItemCodeFilter) && DataRepeater.DataSource != null)
                        {
                            var salesOrderLinesFiltered = DataRepeater.DataSource as List<SalesOrderLineUI>;

                            // Quantities are compared as strings in QuantityFormat, so values that
                            // round to the same text count as fully prepared. The target is the
                            // first filtered line still open for transfer.
                            var focusedIndexForTransfer = salesOrderLinesFiltered.FindIndex(
                                l => l.ItemCode == myItemCodeFilter &&
                                    l.RemainingOpenQuantity.ToString(ScreenEvents.QuantityFormat) !=
                                    l.PreparedForTransfer.ToString(ScreenEvents.QuantityFormat));

                            // In case there are no suitable documents to transfer
                            // show list filtered by item but do not move focus.
                            DataRepeater.FocusedIndex = 
                                focusedIndexForTransfer >= 0? focusedIndexForTransfer : 0;
                        }

                        // Returning here keeps the filter set and skips resetting
                        // PreventFocusChange.
                        return;
                    }
                }
            }

            // True when no line matched the item and false after a single match. The app logic
            // reads this flag.
            ScreenEvents.PreventFocusChange = preventFocusChange;
            myItemCodeFilter = string.Empty;
        }
		
		#region Button's Click Events

		/// <summary>
		/// The base handling runs first, then the app logic is told that Done was pressed.
		/// </summary>
		public override void OnOKClicked()
		{
			base.OnOKClicked();
			ScreenEvents.OnDone_Pressed();
		}

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnUoM_CFL_Click();
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonAdd_Click();
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonUpdate_Click();
        }

        #endregion

        #region LostFocus events

        /// <summary>
        /// The raw text is passed on and e is never cancelled, so focus always leaves the field.
        /// </summary>
        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        #endregion

        #region ISOTransferLinesScreen Members

        /// <summary>
        /// The invariant culture keeps the document number free of any culture-specific number
        /// formatting.
        /// </summary>
        public void SetDocNumberText(int docNum)
        {
            TextDocNumber.Text = docNum.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Example: 0 gives an empty field, while any other value such as 2.5 is formatted with the
        /// app logic's QuantityFormat.
        /// </summary>
        public void SetQuantity(decimal quantity)
        {
            // A zero quantity leaves the field empty rather than showing a formatted zero.
            if (quantity == 0.0m)
            {
                TextQuantity.Text = string.Empty;
                return;
            }

            TextQuantity.Text = quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void SetUoMText(string uomName)
        {
            TextUoM.Text = uomName;
        }

        public void SetItemText(string itemText)
        {
            TextItem.Text = itemText;
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearFilter()
        {
            // A reload is requested only when a filter was actually set, so clearing an empty
            // filter does not refresh the list.
            bool filterIsNotEmpty = !string.IsNullOrEmpty(myItemCodeFilter);
            myItemCodeFilter = string.Empty;

            if (filterIsNotEmpty)
                ScreenEvents.OnReload(true);
            
            ClearItem();
        }

        /// <summary>
        /// The focused row is read from DataSource by FocusedIndex, and its LineNumber is returned.
        /// </summary>
        public int TryGetDataRepeaterFocusedLineNumber()
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
                return ((DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI)).LineNumber;
            // int.MinValue means no focused line. TrySetDataRepeaterFocusedLineNumber ignores
            // negative numbers, so passing it back does nothing.
            return int.MinValue;
        }

        /// <summary>
        /// Gives the focused line, or null when the list is empty, unbound or has no focused row.
        /// </summary>
        public SalesOrderLineUI TryGetDataRepeaterFocusedOrderLine()
        {
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex >= 0)
                return (DataRepeater.DataSource[DataRepeater.FocusedIndex] as SalesOrderLineUI);
            return null;
        }

        /// <summary>
        /// Restores focus by line number rather than by row index, so it still works after the list
        /// order or filter has changed.
        /// </summary>
        public void TrySetDataRepeaterFocusedLineNumber(int lineNumber)
        {
            if (lineNumber < 0)
                return;

            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
            {
                var lineNumberList = DataRepeater.DataSource as List<SalesOrderLineUI>;
                // FindIndex gives -1 when the line is no longer listed.
                // DataRepeater_FocusedChanged then moves the focus back to the first row.
                var newFocusedIndex = lineNumberList.FindIndex(line => line.LineNumber == lineNumber);

                // FocusedIndex is assigned only when the row differs, so an unchanged focus is not
                // set again.
                if (DataRepeater.FocusedIndex != newFocusedIndex)
                    DataRepeater.FocusedIndex = newFocusedIndex;
            }
        }
        #endregion

        /// <summary>
        /// The focused item is cast through SalesOrderLineUI to SalesOrderLine before it is handed
        /// to the app logic.
        /// </summary>
        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // App logic is told about the new item first. A focus of -1 on a non-empty list is
            // then corrected to row 0, which may raise this event again.
            ScreenEvents.OnFocused_Changed(((SalesOrderLine)(SalesOrderLineUI)DataRepeater.FocusedItem));
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0 && DataRepeater.FocusedIndex == -1)
                DataRepeater.FocusedIndex = 0;
        }
        
        /// <summary>
        /// Enter in the quantity box acts as a shortcut for Add. Any other key is left for the text
        /// box to handle.
        /// </summary>
        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true; // Disable STT "beep"

                // The typed text is passed to app logic before adding, because Enter does not
                // leave the field and so does not trigger Validating.
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);

                // Add is pressed only when the text box content is a valid quantity.
                if (ValidateQuantityInnerTextBox(TextQuantity))
                {
                    // Add is raised through the button itself rather than straight through
                    // ScreenEvents.
                    ButtonAdd.CustomClick();
                }
            }
        }

        #region Drawing

        /// <summary>
        /// The form's Paint event is forwarded to the OnPaint(sender, e) overload.
        /// </summary>
        private void SOTransferLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Components are disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true. The base class is disposed in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextDocNumber;
        /// <summary>
        /// Filter field. Its Validating event sends the typed item text to the app logic.
        /// </summary>
        private BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox TextItem;
        private System.ComponentModel.IContainer components;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonUpdate;
        protected BXMobileClientFrameworkWM6.Controls.BXButton ButtonAdd;
        /// <summary>
        /// Quantity field. Validating and the Enter key both pass its text to the app logic.
        /// </summary>
        protected BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox TextQuantity;
        protected System.Windows.Forms.VScrollBar ScrollBarDataRepeater;
        /// <summary>
        /// Shows the order lines. Its FocusedChanged event drives DataRepeater_FocusedChanged, and
        /// its starting FocusedIndex is -1, meaning no row.
        /// </summary>
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeater DataRepeater;
        /// <summary>
        /// Hidden panel that holds the value elements, each bound to a UI property of
        /// SalesOrderLineUI through its DataField.
        /// </summary>
        protected System.Windows.Forms.Panel PanelDataRepeater;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementItem;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementLineNumber;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementStatus;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementQuantityDetails;
        protected BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementWH;
        /// <summary>
        /// Unit field. Its choose button raises CFLClick, which reaches the app logic through
        /// TextUoM_CFLClick.
        /// </summary>
        private BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox TextUoM;
        /// <summary>
        /// Marks whether the line is prepared, drawn as a green check mark.
        /// </summary>
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementIsPrepared;
        /// <summary>
        /// Marks stock available in the warehouse, drawn as a red check mark.
        /// </summary>
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementAvailableStocksInWarehouse;
        private BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement ValueElementDistNumber;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TextDocNumber = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            TextItem = new BXMobileClientFrameworkWM6.Controls.BXLabelledSeparatorTextBox();
            ButtonUpdate = new BXMobileClientFrameworkWM6.Controls.BXButton();
            ButtonAdd = new BXMobileClientFrameworkWM6.Controls.BXButton();
            TextQuantity = new BXMobileClientFrameworkWM6.Controls.BXLabelledTextBox();
            ScrollBarDataRepeater = new System.Windows.Forms.VScrollBar();
            DataRepeater = new BXMobileClientFrameworkWM6.Controls.BXDataRepeater();
            PanelDataRepeater = new System.Windows.Forms.Panel();
            ValueElementDistNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementStatus = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementWH = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementQuantityDetails = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementItem = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementLineNumber = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementIsPrepared = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            ValueElementAvailableStocksInWarehouse = new BXMobileClientFrameworkWM6.Controls.BXDataRepeaterValueElement();
            TextUoM = new BXMobileClientFrameworkWM6.Controls.BXLabelledStaticTextBox();
            PanelDataRepeater.SuspendLayout();
            SuspendLayout();
            // 
            // TextDocNumber
            // 
            TextDocNumber.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            TextDocNumber.Caption = "DocumentNumberShort";
            TextDocNumber.CFLButtonEnabled = false;
            TextDocNumber.ForeColor = System.Drawing.Color.Black;
            TextDocNumber.LabelWidthPercent = 30;
            TextDocNumber.Location = new System.Drawing.Point(3, 3);
            TextDocNumber.Name = "TextDocNumber";
            TextDocNumber.Size = new System.Drawing.Size(234, 21);
            TextDocNumber.TabIndex = 0;
            TextDocNumber.TabStop = false;
            TextDocNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
            TextDocNumber.TranslateCaption = true;
            // 
            // TextItem
            // 
            TextItem.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            TextItem.Caption = "ItemFilter";
            TextItem.CFLButtonEnabled = false;
            TextItem.ForeColor = System.Drawing.Color.Black;
            TextItem.IsRemoveSeparator = true;
            TextItem.LabelWidthPercent = 30;
            TextItem.Location = new System.Drawing.Point(3, 26);
            TextItem.MaxLength = 32767;
            TextItem.MultiLine = false;
            TextItem.Name = "TextItem";
            TextItem.PasswordChar = new char();
            TextItem.ReadOnly = false;
            TextItem.Separator = " * ";
            TextItem.Size = new System.Drawing.Size(234, 21);
            TextItem.TabIndex = 3;
            TextItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            TextItem.TranslateCaption = true;
            TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(TextItem_TextBoxValidating);
            // 
            // ButtonUpdate
            // 
            ButtonUpdate.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            ButtonUpdate.ForeColor = System.Drawing.Color.White;
            ButtonUpdate.IsAccessible = false;
            ButtonUpdate.Location = new System.Drawing.Point(197, 72);
            ButtonUpdate.Name = "ButtonUpdate";
            ButtonUpdate.Size = new System.Drawing.Size(40, 21);
            ButtonUpdate.TabIndex = 7;
            ButtonUpdate.TabStop = false;
            ButtonUpdate.Text = "UpdateShort";
            ButtonUpdate.TranslateText = true;
            ButtonUpdate.Click += new System.EventHandler(ButtonUpdate_Click);
            // 
            // ButtonAdd
            // 
            ButtonAdd.BackColor = System.Drawing.Color.FromArgb(35, 29, 75);
            ButtonAdd.ForeColor = System.Drawing.Color.White;
            ButtonAdd.IsAccessible = false;
            ButtonAdd.Location = new System.Drawing.Point(157, 72);
            ButtonAdd.Name = "ButtonAdd";
            ButtonAdd.Size = new System.Drawing.Size(40, 21);
            ButtonAdd.TabIndex = 6;
            ButtonAdd.TabStop = false;
            ButtonAdd.Text = "Add";
            ButtonAdd.TranslateText = true;
            ButtonAdd.Click += new System.EventHandler(ButtonAdd_Click);
            // 
            // TextQuantity
            // 
            TextQuantity.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            TextQuantity.Caption = "Quantity";
            TextQuantity.CFLButtonEnabled = false;
            TextQuantity.ForeColor = System.Drawing.Color.Black;
            TextQuantity.LabelWidthPercent = 46;
            TextQuantity.Location = new System.Drawing.Point(3, 72);
            TextQuantity.MaxLength = 32767;
            TextQuantity.MultiLine = false;
            TextQuantity.Name = "TextQuantity";
            TextQuantity.PasswordChar = new char();
            TextQuantity.ReadOnly = false;
            TextQuantity.Size = new System.Drawing.Size(154, 21);
            TextQuantity.TabIndex = 5;
            TextQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            TextQuantity.TranslateCaption = true;
            TextQuantity.TextBoxValidating += new System.ComponentModel.CancelEventHandler(TextQuantity_TextBoxValidating);
            TextQuantity.TextBoxKeyPressed += new System.EventHandler(TextQuantity_TextBoxKeyPressed);
            // 
            // ScrollBarDataRepeater
            // 
            ScrollBarDataRepeater.LargeChange = 1;
            ScrollBarDataRepeater.Location = new System.Drawing.Point(222, 96);
            ScrollBarDataRepeater.Maximum = 0;
            ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
            ScrollBarDataRepeater.Size = new System.Drawing.Size(15, 169);
            ScrollBarDataRepeater.TabIndex = 11;
            // 
            // DataRepeater
            // 
            DataRepeater.BackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            DataRepeater.FocusedIndex = -1;
            DataRepeater.ForeColor = System.Drawing.Color.Black;
            DataRepeater.Location = new System.Drawing.Point(2, 96);
            DataRepeater.Name = "DataRepeater";
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            DataRepeater.Size = new System.Drawing.Size(220, 169);
            DataRepeater.TabIndex = 10;
            DataRepeater.TabStop = false;
            DataRepeater.FocusedChanged += new System.EventHandler(DataRepeater_FocusedChanged);
            // 
            // PanelDataRepeater
            // 
            PanelDataRepeater.Controls.Add(ValueElementDistNumber);
            PanelDataRepeater.Controls.Add(ValueElementStatus);
            PanelDataRepeater.Controls.Add(ValueElementWH);
            PanelDataRepeater.Controls.Add(ValueElementQuantityDetails);
            PanelDataRepeater.Controls.Add(ValueElementItem);
            PanelDataRepeater.Controls.Add(ValueElementLineNumber);
            PanelDataRepeater.Controls.Add(ValueElementIsPrepared);
            PanelDataRepeater.Controls.Add(ValueElementAvailableStocksInWarehouse);
            PanelDataRepeater.Location = new System.Drawing.Point(3, 97);
            PanelDataRepeater.Name = "PanelDataRepeater";
            PanelDataRepeater.Size = new System.Drawing.Size(219, 55);
            PanelDataRepeater.Visible = false;
            // 
            // ValueElementDistNumber
            // 
            ValueElementDistNumber.DataField = "UIDistNumber";
            ValueElementDistNumber.Location = new System.Drawing.Point(47, 20);
            ValueElementDistNumber.Name = "ValueElementDistNumber";
            ValueElementDistNumber.Size = new System.Drawing.Size(169, 15);
            ValueElementDistNumber.TabIndex = 22;
            ValueElementDistNumber.TabStop = false;
            ValueElementDistNumber.Text = "DistNumber";
            ValueElementDistNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ValueElementDistNumber.UoM = "a";
            // 
            // ValueElementStatus
            // 
            ValueElementStatus.DataField = "UILineStatus";
            ValueElementStatus.Location = new System.Drawing.Point(3, 20);
            ValueElementStatus.Name = "ValueElementStatus";
            ValueElementStatus.Size = new System.Drawing.Size(43, 15);
            ValueElementStatus.TabIndex = 12;
            ValueElementStatus.TabStop = false;
            ValueElementStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ValueElementStatus.UoM = "a";
            // 
            // ValueElementWH
            // 
            ValueElementWH.DataField = "UIWarehouse";
            ValueElementWH.Location = new System.Drawing.Point(47, 37);
            ValueElementWH.Name = "ValueElementWH";
            ValueElementWH.Size = new System.Drawing.Size(65, 15);
            ValueElementWH.TabIndex = 15;
            ValueElementWH.TabStop = false;
            ValueElementWH.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ValueElementWH.UoM = "a";
            // 
            // ValueElementQuantityDetails
            // 
            ValueElementQuantityDetails.DataField = "UIQuantityDetails";
            ValueElementQuantityDetails.Location = new System.Drawing.Point(113, 37);
            ValueElementQuantityDetails.Name = "ValueElementQuantityDetails";
            ValueElementQuantityDetails.Size = new System.Drawing.Size(103, 15);
            ValueElementQuantityDetails.TabIndex = 16;
            ValueElementQuantityDetails.TabStop = false;
            ValueElementQuantityDetails.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ValueElementQuantityDetails.UoM = "a";
            // 
            // ValueElementItem
            // 
            ValueElementItem.DataField = "UIItemCode";
            ValueElementItem.Location = new System.Drawing.Point(47, 3);
            ValueElementItem.Name = "ValueElementItem";
            ValueElementItem.Size = new System.Drawing.Size(169, 15);
            ValueElementItem.TabIndex = 13;
            ValueElementItem.TabStop = false;
            ValueElementItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ValueElementItem.UoM = "a";
            // 
            // ValueElementLineNumber
            // 
            ValueElementLineNumber.DataField = "UILineNumber";
            ValueElementLineNumber.Location = new System.Drawing.Point(3, 3);
            ValueElementLineNumber.Name = "ValueElementLineNumber";
            ValueElementLineNumber.Size = new System.Drawing.Size(43, 15);
            ValueElementLineNumber.TabIndex = 14;
            ValueElementLineNumber.TabStop = false;
            ValueElementLineNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            ValueElementLineNumber.UoM = "a";
            // 
            // ValueElementIsPrepared
            // 
            ValueElementIsPrepared.DataField = "UIIsPrepared";
            ValueElementIsPrepared.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            ValueElementIsPrepared.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            ValueElementIsPrepared.Location = new System.Drawing.Point(5, 39);
            ValueElementIsPrepared.Name = "ValueElementIsPrepared";
            ValueElementIsPrepared.Size = new System.Drawing.Size(11, 11);
            ValueElementIsPrepared.TabIndex = 18;
            ValueElementIsPrepared.TabStop = false;
            ValueElementIsPrepared.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ValueElementIsPrepared.UoM = "";
            // 
            // ValueElementAvailableStocksInWarehouse
            // 
            ValueElementAvailableStocksInWarehouse.DataField = "UIAvailableStocksInWarehouse";
            ValueElementAvailableStocksInWarehouse.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            ValueElementAvailableStocksInWarehouse.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            ValueElementAvailableStocksInWarehouse.Location = new System.Drawing.Point(21, 39);
            ValueElementAvailableStocksInWarehouse.Name = "ValueElementAvailableStocksInWarehouse";
            ValueElementAvailableStocksInWarehouse.Size = new System.Drawing.Size(11, 11);
            ValueElementAvailableStocksInWarehouse.TabIndex = 21;
            ValueElementAvailableStocksInWarehouse.TabStop = false;
            ValueElementAvailableStocksInWarehouse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ValueElementAvailableStocksInWarehouse.UoM = "";
            // 
            // TextUoM
            // 
            TextUoM.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            TextUoM.Caption = "UoM";
            TextUoM.CFLButtonEnabled = true;
            TextUoM.ForeColor = System.Drawing.Color.Black;
            TextUoM.LabelWidthPercent = 30;
            TextUoM.Location = new System.Drawing.Point(3, 49);
            TextUoM.Name = "TextUoM";
            TextUoM.Size = new System.Drawing.Size(234, 21);
            TextUoM.TabIndex = 4;
            TextUoM.TabStop = false;
            TextUoM.TextAlign = System.Drawing.ContentAlignment.TopRight;
            TextUoM.TranslateCaption = true;
            TextUoM.CFLClick += new System.EventHandler(TextUoM_CFLClick);
            // 
            // SOTransferLinesScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Caption = "SOTransfer";
            Controls.Add(TextUoM);
            Controls.Add(PanelDataRepeater);
            Controls.Add(ScrollBarDataRepeater);
            Controls.Add(DataRepeater);
            Controls.Add(ButtonUpdate);
            Controls.Add(ButtonAdd);
            Controls.Add(TextQuantity);
            Controls.Add(TextItem);
            Controls.Add(TextDocNumber);
            Name = "SOTransferLinesScreen";
            Paint += new System.Windows.Forms.PaintEventHandler(SOTransferLinesScreen_Paint);
            Controls.SetChildIndex(TextDocNumber, 0);
            Controls.SetChildIndex(TextItem, 0);
            Controls.SetChildIndex(TextQuantity, 0);
            Controls.SetChildIndex(ButtonAdd, 0);
            Controls.SetChildIndex(ButtonUpdate, 0);
            Controls.SetChildIndex(DataRepeater, 0);
            Controls.SetChildIndex(ScrollBarDataRepeater, 0);
            Controls.SetChildIndex(PanelDataRepeater, 0);
            Controls.SetChildIndex(TextUoM, 0);
            PanelDataRepeater.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
