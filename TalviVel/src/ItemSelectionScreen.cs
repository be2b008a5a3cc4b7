/*
 * Shows items in a paged repeater bound to their code and name, and passes the user's actions on
 * to ItemSelectionEvents. The first constructor makes a search screen, whose Reload button and
 * repeater reload requests send the search text to the handler. The second shows a fixed list with
 * search disabled and Reload hidden, and fills it on the first activation. Focus changes, OK and
 * the Cancel option are also handed to the handler.
 */
using System.Collections.Generic;
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6;
using System;

namespace TalviVel.Screens
{
	public partial class ItemSelectionScreen : LMSScreenBase, IItemSelectionScreen
	{
		public ItemSelectionEvents ScreenEvents
		{
			// Casts the base handler each time, so the handler set on this screen must be an
			// ItemSelectionEvents.
			get { return (ItemSelectionEvents)AppLogicEventHandler; }
		}

		public override string OKCaption
		{
			get
			{
				return L.Choose;
			}
		}


		private const int OPTION_CANCEL = 1;
		public override IEnumerable<OptionItem> Options
		{

			get
			{

				return new OptionItem[] { new OptionItem {
					Caption = L.Cancel,
					ID = OPTION_CANCEL
				} };
			}
		}

        public bool IsDocFilter { get; set; }

		public ItemSelectionScreen(bool isDocFilter)
		{
			InitializeComponent();

			this.DataRepeater.Visualizer = this.PanelDataRepeater;
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
			
			// Reloads requested by the repeater itself send false, while the Reload button resets
			// paging first and sends true.
			DataRepeater.ReloadEvent += (sender, e) => {
                this.ScreenEvents.OnReload_Clicked(this.TextItemNameSearch.Text, false);
            };

			IsDocFilter = isDocFilter;
		}

		public int CurrentPageNum
		{
			get { return DataRepeater.CurrentPage; }
		}

		private List<Item> screenItems;

		public ItemSelectionScreen(List<Item> items)
		{
			InitializeComponent();

			this.DataRepeater.Visualizer = this.PanelDataRepeater;
			this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
            this.TextItemNameSearch.Enabled = false;
			this.ButtonReload.Visible = false;
			screenItems = items;
		}

		public override void OnScreenActivate() {

			base.OnScreenActivate();

            // The list is consumed once and then cleared, so later activations keep whatever the
            // repeater already shows.
            if(screenItems != null)
            {
				FillItems(screenItems);
				screenItems = null;
            }
		}

		public void FillItems(List<Item> items)
		{

			if (items != null)
				foreach (Item item in items) {
					// Copies into the UI properties because the repeater's value elements bind to
					// the fields named UIItemCode and UIItemName.
					item.UIItemCode = item.ItemCode;
					item.UIItemName = item.ItemName;
				}

			// A null list is still assigned, which clears the repeater.
			DataRepeater.DataSource = items;
		}

		private void ButtonChoose_Click(object sender, EventArgs e)
		{
			this.ScreenEvents.OnChoose_Clicked();
		}

		public override void OnOKClicked()
		{
			base.OnOKClicked();

			this.ScreenEvents.OnChoose_Clicked();
		}

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_CANCEL:
					this.ScreenEvents.OnCancel_Clicked();
					break;
			}
		}

		private void ButtonReload_Click(object sender, EventArgs e)
		{
			DataRepeater.ResetPaging();
			this.ScreenEvents.OnReload_Clicked(this.TextItemNameSearch.Text, true);
		}

		public void TryFocusOnItem(Item item)
		{
			if (item == null)
			{
				return;
			}
			if (DataRepeater.DataSource == null)
			{
				return;
			}
			var items = DataRepeater.DataSource as List<Item>;
			// Matches on ItemCode only. If no row matches, the index becomes 0 and the first row
			// gets focus.
			int index = items.FindIndex(i => i.ItemCode == item.ItemCode);
			if (index < 0) { index = 0; }
			DataRepeater.FocusedIndex = index;
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			this.ScreenEvents.OnFocused_Changed((Item)DataRepeater.FocusedItem);
		}

		private void ItemSelectionScreen_Paint(object sender, PaintEventArgs e)
		{
			this.OnPaint(sender, e);
		}

		public void SetDataRepeaterTotalPages(int totalPages, int totalResultCount)
		{
			DataRepeater.TotalResultCount = totalResultCount;
			// The totals go to the repeater, which uses them for its paging.
			DataRepeater.TotalPages = totalPages;
		}
	}
}
