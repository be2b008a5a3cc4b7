/*
 * Shows deliveries as a paged list and hands every user action to the attached SalesReturnEvents
 * handler, which decides what happens next. The filter fields report their text to the handler
 * when validated, and paging is reset whenever the handler answers true. The handler sends data
 * back through SetDataRepeaterTotalPages and FillDataRepeater, and it also receives focus changes,
 * reloads, post, return and cancel. The screen's own methods, such as the focus, clear and button
 * toggles, let the handler drive the form through ISalesReturnScreen.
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
	/// Open deliveries (or sales return requests) to return, one page at a time.
	/// </summary>
	public partial class SalesReturnScreen : LMSScreenBase, ISalesReturnScreen {
		/// <summary>
		/// ID of the only menu option. OnOptionClicked matches it to send cancel to the handler.
		/// </summary>
		private const int OPTION_CANCEL = 1;

		#region Properties

		public SalesReturnEvents ScreenEvents {
			get {
				// The handler attached to this screen must be a SalesReturnEvents, or this cast
				// throws.
				return (SalesReturnEvents)AppLogicEventHandler;
			}
		}

        public override string OKCaption {
			get { return VelmeDor.L.Return; }
		}

		/// <summary>
		/// A new one-item array is built on each read, and its ID must match OPTION_CANCEL for the
		/// switch in OnOptionClicked to act on it.
		/// </summary>
		public override IEnumerable<OptionItem> Options {
			get {
				return new[] 
			  			{
							new OptionItem{Caption = VelmeDor.L.Cancel, ID = OPTION_CANCEL},
						};
			}

		}

		public int CurrentPageNum {
			get { return DataRepeater.CurrentPage; }
		}

		#endregion

		#region Constructor
		public SalesReturnScreen(SalesReturnType salesReturnType) {
			// Must run first, because the switch below sets captions on controls that
			// InitializeComponent creates.
			InitializeComponent();
			Name = SalesReturnEvents.ScreenId(salesReturnType);
			// Only ByRequest changes the captions. Any other type keeps the designer captions but
			// still gets its own screen name from ScreenId.
			switch (salesReturnType) {
				case SalesReturnType.ByRequest:
					Caption = "SalesReturnByRequestShort";
					TextDeliveryDocNum.Caption = "SRRequest";
					break;
			}
			// The hidden panel serves as the row template. Its value elements are drawn once for
			// each delivery.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
			// Pulling to reload in the repeater and pressing the Reload button both end in
			// OnReload_Pressed(true).
			DataRepeater.ReloadEvent += new EventHandler((sender, e) => { ScreenEvents.OnReload_Pressed(true); });
		}
		#endregion

		#region Command Methods

		#region DataRepeater

		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount) {
			DataRepeater.TotalResultCount = totalResultCount;
			DataRepeater.TotalPages = totalPages;
		}

		/// <summary>
		/// Builds the display strings that the template elements bind to through their DataField
		/// names. For example, CardCode C1 and CardName Acme give "C1 * Acme", and 2 prepared of 5
		/// open lines give the returned label followed by ": 2 / 5". A null list skips formatting
		/// but is still set as the data source.
		/// </summary>
		public void FillDataRepeater(List<Delivery> deliveries) {
			if (deliveries != null) {
				foreach (var delivery in deliveries) {
					delivery.UICustomer = delivery.CardCode + " * " + delivery.CardName;
					delivery.UIDueDate = VelmeDor.L.DueDateShort + ": " + Utility.ToUIString(delivery.DocDueDate);
					delivery.UIDocNum = VelmeDor.L.DocNumShort + delivery.DocNum;
					delivery.UILineCount = VelmeDor.L.ReturnedShort + ": " + delivery.PreparedForReturnLineCount + " / " + delivery.LineCountOpen;
					delivery.UIRemarks = VelmeDor.L.Remarks + ": " + delivery.Remarks;
				}
			}
			DataRepeater.DataSource = deliveries;
		}

		private void ButtonReload_Click(object sender, EventArgs e) {
			ScreenEvents.OnReload_Pressed(true);
		}

		private void ButtonPost_Click(object sender, EventArgs e) {
			ScreenEvents.OnPost_Pressed();
		}

		#endregion
	
		#endregion

		#region Event Methods

		public override void OnOptionClicked(int id) {
			base.OnOptionClicked(id);
			// The base handler always runs first. Any ID other than OPTION_CANCEL does nothing
			// more here.
			switch (id) {
				case OPTION_CANCEL: {
						ScreenEvents.OnCancel_Pressed();
						break;
					}
			}
		}

		public override void OnOKClicked() {
			base.OnOKClicked();
			// The OK button carries the Return caption, so confirming the screen starts the return
			// after the base processing.
			ScreenEvents.OnReturn_Pressed();
		}

		#region TextBox

		private void TextDeliveryDocNum_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			// The handler reports whether the filter was accepted or changed, and paging is reset
			// only then. The cancel arguments are never set, so this never keeps focus in the
			// field.
			if (this.ScreenEvents.OnTextDeliveryDocNumber_Validating(this.TextDeliveryDocNum.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		private void TextCustomer_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextCustomer_Validating(this.TextCustomer.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		private void TextCustomer_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextCustomer_CFLClick();
			// A choose-from-list pick always resets paging, unlike typed input, which depends on
			// the handler's answer.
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

		private void TextItem_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextItem_CFLClick();
			this.DataRepeater.ResetPaging();
		}

		#endregion

		#endregion

		#region ISalesReturnScreen Members


		public void FocusDataRepeater(int index) {
			// Only the upper bound is checked. With 3 items, index 3 is ignored while 2 focuses
			// the last row. A null data source is skipped before the count cast.
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > index) {
				this.DataRepeater.FocusedIndex = index;
			}
		}

		#endregion

		#region ISalesReturnScreen Members


		public void SetItemText(string itemText) {
			this.TextItem.Text = itemText;
		}

		public void SetCustomerText(string customerText) {
			this.TextCustomer.Text = customerText;
		}

		public void ClearDocNumber() {
			this.TextDeliveryDocNum.Text = string.Empty;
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
			this.TextDeliveryDocNum.Focus();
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

		#region ISalesReturnScreen Members

		/// <summary>
		/// Hide and Show change only visibility. The click handler stays wired, so posting works
		/// again as soon as the button is shown.
		/// </summary>
		public void HidePostButton() {
			this.ButtonPost.Hide();
		}

		public void ShowPostButton() {
			this.ButtonPost.Show();
		}

		#endregion

		#region Designer Events
		private void DataRepeater_FocusedChanged(object sender, EventArgs e) {
			// Every item bound to the repeater must be a Delivery, or this cast throws.
			ScreenEvents.OnFocused_Changed((Delivery)this.DataRepeater.FocusedItem);
		}

		private void SalesReturnScreen_Paint(object sender, PaintEventArgs e) {
			// Forwards every repaint to the two-argument OnPaint with the same sender and
			// arguments.
			this.OnPaint(sender, e);
		}
		#endregion
	}
}
