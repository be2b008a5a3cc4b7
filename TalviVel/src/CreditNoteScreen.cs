/*
 * Shows a paged list of AR invoices that can be filtered by document number, customer, due date
 * and item, and hands every user action to the attached CreditNoteEvents handler. When a filter
 * text box is validated, its text goes to the handler. If the handler returns true, the repeater's
 * paging is reset. Choose-from-list picks reset paging without asking. The handler drives the
 * screen back through the ICreditNoteScreen methods: it binds invoices with FillDataRepeater, sets
 * page totals, and clears, focuses or fills the filter boxes. Each change of the focused row
 * passes the selected invoice back to the handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor.Events;
using BXMobileLMSData;
using MelneTor.Screens;

namespace TalviVel.Screens {
	/// <summary>
	/// Summary description for CreditNoteScreen.
	/// </summary>
	public class CreditNoteScreen : LMSScreenBase, ICreditNoteScreen {
		/// <summary>
		/// This is the ID that OnOptionClicked matches to run the cancel action.
		/// </summary>
		private const int OPTION_CANCEL = 1;

		private System.ComponentModel.IContainer components;
		private BXLabelledSeparatorTextBox TextCustomer;
		private BXLabelledTextBox TextDueDate;
		private BXLabelledSeparatorTextBox TextItem;
		private BXDataRepeater DataRepeater;
		private BXButton ButtonReload;
		private Panel PanelDataRepeater;
		private BXDataRepeaterValueElement ValueElementDocNumber;
		private BXDataRepeaterValueElement ValueElementDocDueDate;
		private BXDataRepeaterValueElement ValueElementCustomer;
		private VScrollBar ScrollBarDataRepeater;
		private BXButton ButtonPost;
		private BXDataRepeaterValueElement ValueElementRet;
		private BXLabelledTextBox TextInvoiceDocNum;
		private BXDataRepeaterValueElement ValueElementRemarks;

		#region Properties

		/// <summary>
		/// Every handler on this screen reaches the event layer through this property, so each call
		/// repeats the cast.
		/// </summary>
		public CreditNoteEvents ScreenEvents {
			get {
				// The handler attached to this screen must be a CreditNoteEvents, or this cast
				// throws.
				return (CreditNoteEvents)AppLogicEventHandler;
			}
		}

        /// <summary>
        /// The OK key carries the localized Return text, and pressing it runs OnOKClicked, which
        /// calls OnReturn_Pressed.
        /// </summary>
        public override string OKCaption {
			get { return VelmeDor.L.Return; }
		}

		/// <summary>
		/// A new array is built on each read. Its single Cancel entry carries OPTION_CANCEL so that
		/// OnOptionClicked can match it.
		/// </summary>
		public override IEnumerable<OptionItem> Options {
			get {
				return new[] 
			  			{
							new OptionItem{Caption = VelmeDor.L.Cancel, ID = OPTION_CANCEL},
						};
			}

		}

		/// <summary>
		/// Reads the page straight from the repeater, so it reflects any paging reset made by the
		/// filter handlers.
		/// </summary>
		public int CurrentPageNum {
			get { return DataRepeater.CurrentPage; }
		}

		#endregion

		#region Constructor
		public CreditNoteScreen() {
			// This must run first, because the repeater, panel and scroll bar wired below are
			// created inside InitializeComponent.
			InitializeComponent();
			// The hidden panel serves as the row template. Its value elements are drawn once for
			// each invoice.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
			// The repeater's own reload request runs the same path as the Reload button.
			DataRepeater.ReloadEvent += new EventHandler((sender, e) => { ScreenEvents.OnReload_Pressed(true); });
		}
		#endregion

		#region Command Methods

		#region DataRepeater

		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount) {
			// Setting the total result count and the page count together keeps the pager in step
			// with the query result.
			DataRepeater.TotalResultCount = totalResultCount;
			DataRepeater.TotalPages = totalPages;
		}

		/// <summary>
		/// Builds the display strings before binding, because the repeater's value elements read
		/// the UI* fields named in their DataField.
		/// </summary>
		public void FillDataRepeater(List<ARInvoice> invoices) {
			// When the list is null, formatting is skipped, but the binding below still runs.
			if (invoices != null) {
				foreach (var invoice in invoices) {
					// The " * " here matches the Separator on TextCustomer, so for example "C001 *
					// Acme" splits back to the code.
					invoice.UICustomer = invoice.CardCode + " * " + invoice.CardName;
					// The due date is formatted by Utility.ToUIString after the short label and ":
					// ".
					invoice.UIDueDate = VelmeDor.L.DueDateShort + ": " + Utility.ToUIString(invoice.DocDueDate);
					// The number follows the label directly, with no ": " between them, unlike the
					// other fields.
					invoice.UIDocNum = VelmeDor.L.DocNumShort + invoice.DocNum;
					// Shows returned lines out of open lines, for example "Returned: 2 / 5".
					invoice.UIReturned = VelmeDor.L.ReturnedShort + ": " + invoice.PreparedForReturnLineCount + " / " + invoice.LineCountOpen;
					// A null Remarks value concatenates as empty, which leaves only the label and
					// ": ".
					invoice.UIRemarks = VelmeDor.L.Remarks + ": " + invoice.Remarks;
				}
			}
			// A null list is still bound, which empties the repeater.
			DataRepeater.DataSource = invoices;
		}

		/// <summary>
		/// Passes true, the same argument the repeater's own reload request uses.
		/// </summary>
		private void ButtonReload_Click(object sender, EventArgs e) {
			ScreenEvents.OnReload_Pressed(true);
		}

		/// <summary>
		/// The button is only clickable while ShowPostButton has left it visible.
		/// </summary>
		private void ButtonPost_Click(object sender, EventArgs e) {
			ScreenEvents.OnPost_Pressed();
		}

		#endregion
	
		#endregion

		#region Event Methods

		public override void OnOptionClicked(int id) {
			// The base handler runs first, then the screen-specific action.
			base.OnOptionClicked(id);
			// Only OPTION_CANCEL has a screen action. Any other ID reaches only the base handler.
			switch (id) {
				case OPTION_CANCEL: {
						ScreenEvents.OnCancel_Pressed();
						break;
					}
			}
		}

		public override void OnOKClicked() {
			// The base handler runs first, then the return request goes to the event layer.
			base.OnOKClicked();
			ScreenEvents.OnReturn_Pressed();
		}

		#region TextBox

		private void TextInvoiceDocNum_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			// Paging restarts at the first page only when the event layer returns true for the new
			// value. Otherwise the current page is kept.
			if (this.ScreenEvents.OnTextInvoiceDocNumber_Validating(this.TextInvoiceDocNum.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		/// <summary>
		/// Follows the same rule as the document number box: paging resets only when the handler
		/// returns true.
		/// </summary>
		private void TextCustomer_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextCustomer_Validating(this.TextCustomer.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		/// <summary>
		/// After a choose-from-list pick, paging always restarts, whatever was chosen.
		/// </summary>
		private void TextCustomer_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextCustomer_CFLClick();
			this.DataRepeater.ResetPaging();
		}

		private void TextDueDate_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextDueDate_Validating(this.TextDueDate.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		private void TextItem_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextItem_Validating(this.TextItem.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		/// <summary>
		/// Paging resets after the handler has run, whatever the pick was, just as for the customer
		/// list.
		/// </summary>
		private void TextItem_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextItem_CFLClick();
			this.DataRepeater.ResetPaging();
		}

		#endregion

		#endregion

		#region ICreditNoteScreen Members


		public void FocusDataRepeater(int index) {
			// Focus moves only when a list is bound and the index is below its item count.
			// Otherwise the current focus stays as it is. The bound source must be an ICollection
			// for the count check to work.
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > index) {
				this.DataRepeater.FocusedIndex = index;
			}
		}

		#endregion

		#region ICreditNoteScreen Members


		/// <summary>
		/// These ICreditNoteScreen setters, clearers and focus methods only act on the controls.
		/// The event layer uses them to change filters from its side.
		/// </summary>
		public void SetItemText(string itemText) {
			this.TextItem.Text = itemText;
		}

		public void SetCustomerText(string customerText) {
			this.TextCustomer.Text = customerText;
		}

		public void ClearDocNumber() {
			this.TextInvoiceDocNum.Text = string.Empty;
		}

		public void ClearCustomer() {
			this.TextCustomer.Text = string.Empty;
		}

		public void ClearDueDate() {
			this.TextDueDate.Text = string.Empty;
		}

		public void ClearItem() {
			this.TextItem.Text = string.Empty;
		}

		public void FocusOnDocNumber() {
			this.TextInvoiceDocNum.Focus();
		}

		public void FocusOnCustomer() {
			this.TextCustomer.Focus();
		}

		public void FocusOnDueDate() {
			this.TextDueDate.Focus();
		}

		public void FocusOnItem() {
			this.TextItem.Focus();
		}
		#endregion

		#region ICreditNoteScreen Members

		/// <summary>
		/// Hiding the button also stops ButtonPost_Click from being reached, so posting cannot
		/// start while it is hidden.
		/// </summary>
		public void HidePostButton() {
			this.ButtonPost.Hide();
		}

		public void ShowPostButton() {
			this.ButtonPost.Show();
		}

		#endregion

		#region Designer Events
		/// <summary>
		/// When FocusedItem is null, the cast passes null on to the handler instead of throwing.
		/// </summary>
		private void DataRepeater_FocusedChanged(object sender, EventArgs e) {
			// Every item bound to the repeater must be an ARInvoice, or this cast throws.
			ScreenEvents.OnFocused_Changed((ARInvoice)this.DataRepeater.FocusedItem);
		}

		private void CreditNoteScreen_Paint(object sender, PaintEventArgs e) {
			// Passes the form's Paint event on to the base OnPaint overload that takes a sender.
			this.OnPaint(sender, e);
		}
		#endregion

		#region Designer Code

		protected override void Dispose(bool disposing) {
			// Only managed components are released, and only when disposing explicitly.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The DataField names on the value elements (UIDocNum, UICustomer, UIDueDate, UIReturned,
		/// UIRemarks) must match the properties that FillDataRepeater sets, or those rows show
		/// nothing. The filter boxes take tab indexes 0 to 3 from top to bottom. The template panel
		/// stays invisible because the repeater draws it.
		/// </summary>
		private void InitializeComponent() {
			this.ButtonPost = new BXButton();
			this.ScrollBarDataRepeater = new VScrollBar();
			this.PanelDataRepeater = new Panel();
			this.ValueElementRemarks = new BXDataRepeaterValueElement();
			this.ValueElementRet = new BXDataRepeaterValueElement();
			this.ValueElementDocDueDate = new BXDataRepeaterValueElement();
			this.ValueElementCustomer = new BXDataRepeaterValueElement();
			this.ValueElementDocNumber = new BXDataRepeaterValueElement();
			this.ButtonReload = new BXButton();
			this.DataRepeater = new BXDataRepeater();
			this.TextItem = new BXLabelledSeparatorTextBox();
			this.TextDueDate = new BXLabelledTextBox();
			this.TextCustomer = new BXLabelledSeparatorTextBox();
			this.TextInvoiceDocNum = new BXLabelledTextBox();
			this.PanelDataRepeater.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonPost
			// 
			this.ButtonPost.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonPost.ForeColor = Color.White;
			this.ButtonPost.IsAccessible = false;
			this.ButtonPost.Location = new Point(147, 240);
			this.ButtonPost.Name = "ButtonPost";
			this.ButtonPost.Size = new Size(90, 25);
			this.ButtonPost.TabIndex = 6;
			this.ButtonPost.TabStop = false;
			this.ButtonPost.Text = "Post";
			this.ButtonPost.TranslateText = true;
			this.ButtonPost.Click += new EventHandler(this.ButtonPost_Click);
			// 
			// ScrollBarDataRepeater
			// 
			this.ScrollBarDataRepeater.LargeChange = 1;
			this.ScrollBarDataRepeater.Location = new Point(222, 95);
			this.ScrollBarDataRepeater.Maximum = 0;
			this.ScrollBarDataRepeater.Name = "ScrollBarDataRepeater";
			this.ScrollBarDataRepeater.Size = new Size(15, 143);
			this.ScrollBarDataRepeater.TabIndex = 11;
			// 
			// PanelDataRepeater
			// 
			this.PanelDataRepeater.Controls.Add(this.ValueElementRemarks);
			this.PanelDataRepeater.Controls.Add(this.ValueElementRet);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocDueDate);
			this.PanelDataRepeater.Controls.Add(this.ValueElementCustomer);
			this.PanelDataRepeater.Controls.Add(this.ValueElementDocNumber);
			this.PanelDataRepeater.Location = new Point(3, 96);
			this.PanelDataRepeater.Name = "PanelDataRepeater";
			this.PanelDataRepeater.Size = new Size(219, 55);
			this.PanelDataRepeater.Visible = false;
			// 
			// ValueElementRemarks
			// 
			this.ValueElementRemarks.DataField = "UIRemarks";
			this.ValueElementRemarks.Location = new Point(3, 37);
			this.ValueElementRemarks.Name = "ValueElementRemarks";
			this.ValueElementRemarks.Size = new Size(213, 15);
			this.ValueElementRemarks.TabIndex = 16;
			this.ValueElementRemarks.TabStop = false;
			this.ValueElementRemarks.TextAlign = HorizontalAlignment.Left;
			this.ValueElementRemarks.UoM = "a";
			// 
			// ValueElementRet
			// 
			this.ValueElementRet.DataField = "UIReturned";
			this.ValueElementRet.Location = new Point(116, 20);
			this.ValueElementRet.Name = "ValueElementRet";
			this.ValueElementRet.Size = new Size(100, 15);
			this.ValueElementRet.TabIndex = 15;
			this.ValueElementRet.TabStop = false;
			this.ValueElementRet.TextAlign = HorizontalAlignment.Right;
			this.ValueElementRet.UoM = "a";
			// 
			// ValueElementDocDueDate
			// 
			this.ValueElementDocDueDate.DataField = "UIDueDate";
			this.ValueElementDocDueDate.Location = new Point(3, 20);
			this.ValueElementDocDueDate.Name = "ValueElementDocDueDate";
			this.ValueElementDocDueDate.Size = new Size(112, 15);
			this.ValueElementDocDueDate.TabIndex = 14;
			this.ValueElementDocDueDate.TabStop = false;
			this.ValueElementDocDueDate.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDocDueDate.UoM = "a";
			// 
			// ValueElementCustomer
			// 
			this.ValueElementCustomer.DataField = "UICustomer";
			this.ValueElementCustomer.Location = new Point(81, 3);
			this.ValueElementCustomer.Name = "ValueElementCustomer";
			this.ValueElementCustomer.Size = new Size(135, 15);
			this.ValueElementCustomer.TabIndex = 13;
			this.ValueElementCustomer.TabStop = false;
			this.ValueElementCustomer.TextAlign = HorizontalAlignment.Left;
			this.ValueElementCustomer.UoM = "a";
			// 
			// ValueElementDocNumber
			// 
			this.ValueElementDocNumber.DataField = "UIDocNum";
			this.ValueElementDocNumber.Location = new Point(3, 3);
			this.ValueElementDocNumber.Name = "ValueElementDocNumber";
			this.ValueElementDocNumber.Size = new Size(77, 15);
			this.ValueElementDocNumber.TabIndex = 12;
			this.ValueElementDocNumber.TabStop = false;
			this.ValueElementDocNumber.TextAlign = HorizontalAlignment.Left;
			this.ValueElementDocNumber.UoM = "a";
			// 
			// ButtonReload
			// 
			this.ButtonReload.BackColor = Color.FromArgb(35, 29, 75);
			this.ButtonReload.ForeColor = Color.White;
			this.ButtonReload.IsAccessible = false;
			this.ButtonReload.Location = new Point(2, 240);
			this.ButtonReload.Name = "ButtonReload";
			this.ButtonReload.Size = new Size(90, 25);
			this.ButtonReload.TabIndex = 5;
			this.ButtonReload.TabStop = false;
			this.ButtonReload.Text = "Reload";
			this.ButtonReload.TranslateText = true;
			this.ButtonReload.Click += new EventHandler(this.ButtonReload_Click);
			// 
			// DataRepeater
			// 
			this.DataRepeater.BackColor = Color.FromArgb(231, 231, 231);
			this.DataRepeater.FocusedIndex = -1;
			this.DataRepeater.ForeColor = Color.Black;
			this.DataRepeater.Location = new Point(2, 95);
			this.DataRepeater.Name = "DataRepeater";
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			this.DataRepeater.Size = new Size(220, 143);
			this.DataRepeater.TabIndex = 10;
			this.DataRepeater.TabStop = false;
			this.DataRepeater.FocusedChanged += new EventHandler(this.DataRepeater_FocusedChanged);
			// 
			// TextItem
			// 
			this.TextItem.BackColor = Color.FromArgb(247, 247, 247);
			this.TextItem.Caption = "Item";
			this.TextItem.CFLButtonEnabled = true;
			this.TextItem.ForeColor = Color.Black;
			this.TextItem.IsRemoveSeparator = true;
			this.TextItem.LabelWidthPercent = 30;
			this.TextItem.Location = new Point(3, 72);
			this.TextItem.MaxLength = 32767;
			this.TextItem.MultiLine = false;
			this.TextItem.Name = "TextItem";
			this.TextItem.PasswordChar = '\0';
			this.TextItem.ReadOnly = false;
			this.TextItem.Separator = " * ";
			this.TextItem.Size = new Size(234, 21);
			this.TextItem.TabIndex = 3;
			this.TextItem.TextAlign = HorizontalAlignment.Left;
			this.TextItem.TranslateCaption = true;
			this.TextItem.CFLClick += new EventHandler(this.TextItem_CFLClick);
			this.TextItem.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextItem_TextBoxValidating);
			// 
			// TextDueDate
			// 
			this.TextDueDate.BackColor = Color.FromArgb(247, 247, 247);
			this.TextDueDate.Caption = "DueDate";
			this.TextDueDate.CFLButtonEnabled = false;
			this.TextDueDate.ForeColor = Color.Black;
			this.TextDueDate.LabelWidthPercent = 30;
			this.TextDueDate.Location = new Point(3, 49);
			this.TextDueDate.MaxLength = 32767;
			this.TextDueDate.MultiLine = false;
			this.TextDueDate.Name = "TextDueDate";
			this.TextDueDate.PasswordChar = '\0';
			this.TextDueDate.ReadOnly = false;
			this.TextDueDate.Size = new Size(234, 21);
			this.TextDueDate.TabIndex = 2;
			this.TextDueDate.TextAlign = HorizontalAlignment.Left;
			this.TextDueDate.TranslateCaption = true;
			this.TextDueDate.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextDueDate_TextBoxValidating);
			// 
			// TextCustomer
			// 
			this.TextCustomer.BackColor = Color.FromArgb(247, 247, 247);
			this.TextCustomer.Caption = "Customer";
			this.TextCustomer.CFLButtonEnabled = true;
			this.TextCustomer.ForeColor = Color.Black;
			this.TextCustomer.IsRemoveSeparator = true;
			this.TextCustomer.LabelWidthPercent = 30;
			this.TextCustomer.Location = new Point(3, 26);
			this.TextCustomer.MaxLength = 32767;
			this.TextCustomer.MultiLine = false;
			this.TextCustomer.Name = "TextCustomer";
			this.TextCustomer.PasswordChar = '\0';
			this.TextCustomer.ReadOnly = false;
			this.TextCustomer.Separator = " * ";
			this.TextCustomer.Size = new Size(234, 21);
			this.TextCustomer.TabIndex = 1;
			this.TextCustomer.TextAlign = HorizontalAlignment.Left;
			this.TextCustomer.TranslateCaption = true;
			this.TextCustomer.CFLClick += new EventHandler(this.TextCustomer_CFLClick);
			this.TextCustomer.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextCustomer_TextBoxValidating);
			// 
			// TextInvoiceDocNum
			// 
			this.TextInvoiceDocNum.BackColor = Color.FromArgb(247, 247, 247);
			this.TextInvoiceDocNum.Caption = "ARInvoice";
			this.TextInvoiceDocNum.CFLButtonEnabled = false;
			this.TextInvoiceDocNum.ForeColor = Color.Black;
			this.TextInvoiceDocNum.LabelWidthPercent = 30;
			this.TextInvoiceDocNum.Location = new Point(3, 3);
			this.TextInvoiceDocNum.MaxLength = 32767;
			this.TextInvoiceDocNum.MultiLine = false;
			this.TextInvoiceDocNum.Name = "TextInvoiceDocNum";
			this.TextInvoiceDocNum.PasswordChar = '\0';
			this.TextInvoiceDocNum.ReadOnly = false;
			this.TextInvoiceDocNum.Size = new Size(234, 21);
			this.TextInvoiceDocNum.TabIndex = 0;
			this.TextInvoiceDocNum.TextAlign = HorizontalAlignment.Left;
			this.TextInvoiceDocNum.TranslateCaption = true;
			this.TextInvoiceDocNum.TextBoxValidating += new System.ComponentModel.CancelEventHandler(this.TextInvoiceDocNum_TextBoxValidating);
			// 
			// CreditNoteScreen
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Caption = "CreditNote";
			this.Controls.Add(this.TextInvoiceDocNum);
			this.Controls.Add(this.ButtonPost);
			this.Controls.Add(this.ScrollBarDataRepeater);
			this.Controls.Add(this.PanelDataRepeater);
			this.Controls.Add(this.ButtonReload);
			this.Controls.Add(this.DataRepeater);
			this.Controls.Add(this.TextItem);
			this.Controls.Add(this.TextDueDate);
			this.Controls.Add(this.TextCustomer);
			this.Name = "CreditNoteScreen";
			this.Paint += new PaintEventHandler(this.CreditNoteScreen_Paint);
			this.Controls.SetChildIndex(this.TextCustomer, 0);
			this.Controls.SetChildIndex(this.TextDueDate, 0);
			this.Controls.SetChildIndex(this.TextItem, 0);
			this.Controls.SetChildIndex(this.DataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonReload, 0);
			this.Controls.SetChildIndex(this.PanelDataRepeater, 0);
			this.Controls.SetChildIndex(this.ScrollBarDataRepeater, 0);
			this.Controls.SetChildIndex(this.ButtonPost, 0);
			this.Controls.SetChildIndex(this.TextInvoiceDocNum, 0);
			this.PanelDataRepeater.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
