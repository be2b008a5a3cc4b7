/*
 * Acts as a thin view over pick lists, passing user input to the PickingEvents handler and taking
 * results back from it. Filter fields, choose-from-list buttons, Reload, OK, the Back option and
 * the repeater's focus changes each call one handler method. The handler answers through the
 * public set, clear and focus methods, FillDataRepeater and SetDataRepeaterTotalPages. The
 * DataRepeater's data source and paging are the state both sides share, and filter changes reset
 * that paging.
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
	/// Open pick lists, one page at a time, filtered by number, customer, due date, item and warehouse.
	/// </summary>
	public partial class PickingScreen : LMSScreenBase, IPickingScreen {
		/// <summary>
		/// This is the ID that OnOptionClicked matches to run the back action.
		/// </summary>
		private const int OPTION_BACK = 1;

		#region Properties

		public PickingEvents ScreenEvents {
			get {
				// The handler attached to this screen must be a PickingEvents, or this cast
				// throws.
				return (PickingEvents)AppLogicEventHandler;
			}
		}

        public override string OKCaption {
			get { return VelmeDor.L.Pick; }
		}

		/// <summary>
		/// A new array is built on each read, holding only the Back entry, whose ID is the one
		/// OnOptionClicked matches.
		/// </summary>
		public override IEnumerable<OptionItem> Options {
			get {
				return new[] 
			  			{
							new OptionItem{Caption = VelmeDor.L.Back, ID = OPTION_BACK},
						};
			}

		}

		/// <summary>
		/// Reads the page straight from the repeater, so it reflects any paging reset done by the
		/// filter handlers below.
		/// </summary>
		public int CurrentPageNum {
			get { return DataRepeater.CurrentPage; }
		}

		#endregion

		#region Constructor
		public PickingScreen() {
			InitializeComponent();
			// The hidden panel serves as the row template. Its value elements are drawn once for
			// each pick list.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
			// The repeater's own reload request and the Reload button both end in
			// OnReload_Pressed(true), so either path refreshes the list the same way.
			DataRepeater.ReloadEvent += new EventHandler((sender, e) => { ScreenEvents.OnReload_Pressed(true); });
		}
		#endregion

		#region Command Methods

		#region DataRepeater

		/// <summary>
		/// The handler supplies both totals from its query; the repeater keeps them and does the
		/// paging itself.
		/// </summary>
		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount) {
			DataRepeater.TotalResultCount = totalResultCount;
			DataRepeater.TotalPages = totalPages;
		}

		/// <summary>
		/// The list replaces the repeater's data source as a whole; FocusDataRepeater counts it and
		/// DataRepeater_FocusedChanged casts its items to PickList.
		/// </summary>
		public void FillDataRepeater(List<PickList> pickLists) {
			DataRepeater.DataSource = pickLists;
		}

		private void ButtonReload_Click(object sender, EventArgs e) {
			ScreenEvents.OnReload_Pressed(true);
		}

		#endregion
	
		#endregion

		#region Event Methods

		/// <summary>
		/// Only OPTION_BACK is handled here; any other id does nothing beyond the base call.
		/// </summary>
		public override void OnOptionClicked(int id) {
			base.OnOptionClicked(id);
			switch (id) {
				case OPTION_BACK: {
						ScreenEvents.OnBack_Pressed();
						break;
					}
			}
		}

		public override void OnOKClicked() {
			// The base handler runs first, then the pick request goes to the event layer.
			base.OnOKClicked();
			ScreenEvents.OnPick_Pressed();
		}

		#region TextBox

		/// <summary>
		/// Paging is reset only when the handler returns true; on false the repeater keeps its
		/// current page.
		/// </summary>
		private void TextPickListNo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (this.ScreenEvents.OnTextPickListNo_Validating(this.TextPickListNo.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		private void TextCustomer_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextCustomer_Validating(this.TextCustomer.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		/// <summary>
		/// Unlike the validating handlers, a choose-from-list click always resets paging, whatever
		/// the handler did.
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

		private void TextItem_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextItem_CFLClick();
			this.DataRepeater.ResetPaging();
		}

		private void TextWarehouse_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			if (ScreenEvents.OnTextWarehouse_Validating(this.TextWarehouse.Text)) {
				this.DataRepeater.ResetPaging();
			}
		}

		private void TextWarehouse_CFLClick(object sender, EventArgs e) {
			this.ScreenEvents.OnTextWarehouse_CFL_Click();
			this.DataRepeater.ResetPaging();
		}

		#endregion

		#endregion

		#region IPickingScreen Members


		/// <summary>
		/// An index past the end is ignored: with three pick lists loaded, index 3 fails 3 &gt; 3
		/// and focus stays where it was. With no data source nothing happens.
		/// </summary>
		public void FocusDataRepeater(int index) {
			if (this.DataRepeater.DataSource != null && ((ICollection)this.DataRepeater.DataSource).Count > index) {
				this.DataRepeater.FocusedIndex = index;
			}
		}

		#endregion

		#region IPickingScreen Members


		public void SetItemText(string itemText) {
			this.TextItem.Text = itemText;
		}

		public void SetCustomerText(string customerText) {
			this.TextCustomer.Text = customerText;
		}

		public void ClearPickListNo() {
			this.TextPickListNo.Text = string.Empty;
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

		public void FocusOnPickListNo() {
			this.TextPickListNo.Focus();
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

		#region IPickingScreen Members

		public void SetWarehouseText(string warehouseText) {
			this.TextWarehouse.Text = warehouseText;
		}

		public void ClearWarehouse() {
			this.TextWarehouse.Text = string.Empty;
		}

		/// <summary>
		/// With streamlined picking the field takes a bin location as well as a warehouse.
		/// </summary>
		public void SetStreamLinedPickingEnabled(bool streamLinedPickingEnabled) {
			// The caption is set as a plain string; the designer turns TranslateCaption on for
			// this box.
			this.TextWarehouse.Caption = streamLinedPickingEnabled ? "WarehouseOrBinLocationShort" : "Warehouse";
		}

		#endregion

		#region Designer Events
		private void DataRepeater_FocusedChanged(object sender, EventArgs e) {
			// Every item bound to the repeater must be a PickList, or this cast throws.
			ScreenEvents.OnFocused_Changed((PickList)this.DataRepeater.FocusedItem);
		}

		/// <summary>
		/// Forwards the paint event to the base screen's two-argument OnPaint.
		/// </summary>
		private void PickingScreen_Paint(object sender, PaintEventArgs e) {
			this.OnPaint(sender, e);
		}
		#endregion
	}
}
