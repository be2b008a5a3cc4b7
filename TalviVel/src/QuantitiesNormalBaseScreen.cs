/*
 * Shows the bin-location stock rows for one item next to the quantity-entry fields. Every user
 * action goes to the QuantitiesNormalBaseEvents object held in AppLogicEventHandler, and that
 * object calls back the public setter and focus methods to update the form. FillDataRepeater
 * writes formatted display strings onto each BinLocationStockNormal before binding, so the
 * repeater rows show ready-made text. Focus moves in the repeater report the focused row back
 * through OnFocused_Changed. Pressing Enter in the quantity box validates the entry and, if the
 * inner box accepts it, acts as a press of Add.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using BXMobileLMSData;
using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;

#endregion

namespace TalviVel.Screens
{
	public partial class QuantitiesNormalBaseScreen : LMSScreenBase, IQuantitiesNormalBaseScreen
	{
		#region Private Const Values

		/// <summary>
		/// Id of the only menu option, which OnOptionClicked maps to OnCancel_Clicked.
		/// </summary>
		const int OPTION_CANCEL = 1;

		#endregion

		#region Public Properties

		public virtual QuantitiesNormalBaseEvents ScreenEvents
		{
			get
			{
				// The cast throws InvalidCastException if AppLogicEventHandler holds any other
				// type, so every handler below depends on it.
				return (QuantitiesNormalBaseEvents)AppLogicEventHandler;
			}
		}

		public override string OKCaption
		{
			get
			{
				return myOKCaption;
			}
			set
			{
				// The value is kept locally so the getter returns what was last set, and it is
				// also passed on to the base.
				base.OKCaption = myOKCaption = value;
			}
		}

		public override IEnumerable<OptionItem> Options
		{
			get
			{
				return new OptionItem[] { new OptionItem { Caption = L.Cancel, ID = OPTION_CANCEL } };
			}
		}

		public bool HasTotalQuantity { get; set; }

		#endregion

		#region Protected Members

		/// <summary>
		/// Starts as L.Done until the OKCaption setter or SetOKButtonText replaces it.
		/// </summary>
		protected string myOKCaption = VelmeDor.L.Done;

		#endregion

		#region Public Methods

		public QuantitiesNormalBaseScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The hidden panel acts as the row template, and the scrollbar scrolls the rows.
			DataRepeater.Visualizer = PanelDataRepeater;
			DataRepeater.ScrollBar = ScrollBarDataRepeater;
		}

		public void FillDataRepeater(List<BinLocationStockNormal> selectedBinLocationStocks)
		{
			if (selectedBinLocationStocks != null)
			{
				foreach (BinLocationStockNormal binLocationStock in selectedBinLocationStocks)
				{
					// A row without a bin code shows its warehouse instead, as L.WarehouseShort
					// followed by ": " and the warehouse code.
					binLocationStock.UIBinLocationCode = string.IsNullOrEmpty(binLocationStock.BinLocationCode) ?
						L.WarehouseShort + ": " + binLocationStock.WarehouseCode : binLocationStock.BinLocationCode;
					// On-hand quantity is shown in the chosen unit, e.g. on-hand 2 with multiplier
					// 12 and UoM "PC" gives 24 formatted by QuantityFormat, then " PC".
					binLocationStock.UIOnHandQuantity = (binLocationStock.OnHandQuantity * binLocationStock.QuantityMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + binLocationStock.UoM;
					binLocationStock.UIRejected = L.Rejected + ": " + (binLocationStock.Rejected ? L.Yes : L.No);
				}
			}

			// A null list is still assigned here, so passing null clears the repeater.
			DataRepeater.DataSource = selectedBinLocationStocks;
		}

		#endregion

		#region Public Implementation

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			switch (id)
			{
				case OPTION_CANCEL:
					ScreenEvents.OnCancel_Clicked();
					break;
			}
		}

		public override void OnOKClicked()
		{
			base.OnOKClicked();
			ScreenEvents.OnButtonDone_Click();
		}

		#endregion

		#region Protected Implementation

		protected void OnPrint_Pressed(object sender, EventArgs e)
		{
			IsFocusingEnabled = false;
			ScreenEvents.OnPrint_Pressed();
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonAdd_Click();
		}

		private void ButtonUpdate_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonUpdate_Click();
		}

		private void TextUoM_CFLClick(object sender, EventArgs e)
		{
			ScreenEvents.OnTextUoM_Pressed();
		}

		#endregion

		#region Presenter Methods

		public void SetOKButtonText(string text)
		{
			myOKCaption = text;
			// Unlike the OKCaption setter, this also pushes the text into the main form's menu and
			// redraws the screen, so the change shows at once.
			MainForm.SetMenuOKText(text);
			MainForm.RefreshScreen(this);
		}

		public void FocusOnBinLocation()
		{
			TextBinLocation.Focus();
		}

		public void FocusOnQuantity()
		{
			TextQuantity.Focus();
		}

		public void ClearBinLocation()
		{
			TextBinLocation.Text = string.Empty;
		}

		public void SetItem(string item)
		{
			TextItem.Text = item;
		}

		public void SetBinLocation(string binLocationCode)
		{
			TextBinLocation.Text = binLocationCode;
		}

		public void SetUoMText(string uom)
		{
			TextUoM.Text = uom;
		}

		public void SetQuantity(string quantity)
		{
			TextQuantity.Text = quantity;
		}

		// check should be done when user leaves text area
		protected void TextBinLocation_TextBoxValidating(object sender, CancelEventArgs e)
		{
			ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
		}

		private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
		}

		private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
		{
			// Handled is set so the Enter character never reaches the box.
			if (((KeyPressEventArgs)e).KeyChar == (char)Keys.Enter)
			{
				((KeyPressEventArgs)e).Handled = true;
				ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
				// The events validation always runs first; Add is clicked only if the inner text
				// box then validates.
				if (ValidateQuantityInnerTextBox(TextQuantity))
					ButtonAdd.CustomClick();
			}
		}

		public virtual void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
		{
			// Example: selected 3, total 10, multiplier 2, UoM "PC" gives "6", L.Of, "20 PC", with
			// each number formatted by QuantityFormat.
			TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
		}

		public void FillAndValidateBinLocation(string binLocationCode)
		{
			// A null or empty code leaves the box untouched and skips validation.
			if (!string.IsNullOrEmpty(binLocationCode))
			{
				TextBinLocation.Text = binLocationCode;
				ScreenEvents.OnTextBinLocation_Validating(binLocationCode);
			}
		}

		public void DisableBinLocation(string text)
		{
			// Relabels the box as warehouse and locks it; EnableBinLocation restores the bin
			// caption but leaves the text in place.
			TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
			TextBinLocation.Text = text;
			TextBinLocation.Enabled = false;
		}

		public void EnableBinLocation()
		{
			TextBinLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("BinLocationShort"));
			TextBinLocation.Enabled = true;
		}

		private void DataRepeater_GotFocus(object sender, EventArgs e)
		{
			// On focus the first row is selected, but only when rows exist.
			if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > 0)
			{
				DataRepeater.FocusedIndex = 0;

				// The handler is also called directly, so OnFocused_Changed runs for row 0 each
				// time the repeater gains focus.
				DataRepeater_FocusedChanged(sender, e);
			}
		}

		protected void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			ScreenEvents.OnFocused_Changed((BinLocationStockNormal)DataRepeater.FocusedItem);
		}

		#endregion
	}
}
