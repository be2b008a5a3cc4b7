/*
 * A mobile screen for moving stock between two warehouse or bin locations, with source and
 * destination fields above a list of bin stocks. Lookup clicks, field validation, OK and the Back
 * option are all passed to the TransferStocksMassEvents handler. That handler then drives the
 * screen through the ITransferStocksMassScreen methods to set, read, clear or focus each field and
 * to fill or clear the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;

using MelneTor.Events;
using MelneTor.Screens;

using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
	public partial class TransferStocksMassScreen : LMSScreenBase, ITransferStocksMassScreen
	{
		#region Public props

		public TransferStocksMassEvents ScreenEvents 
		{
			// The cast throws InvalidCastException if AppLogicEventHandler holds any other handler
			// type.
			get { return (TransferStocksMassEvents)AppLogicEventHandler; }
		}

		public override string OKCaption
		{
			get { return L.Transfer; }
		}

		public override IEnumerable<OptionItem> Options
		{
			get
			{
				List<OptionItem> items = new List<OptionItem>();
				items.Add(new OptionItem() { Caption = L.Back, ID = OPTION_BACK });

				return items;
			}
		}

		#endregion

		#region Constants

		private const int OPTION_BACK = 1;

		#endregion

		#region Initialization

		public TransferStocksMassScreen()
		{
			InitializeComponent();
			// The hidden panel's value elements name the fields, such as UIItemCode and
			// UIOnHandQuantity, that each row shows.
			this.DataRepeater.Visualizer = this.PanelDataRepeater;
		}

		public virtual void FillDataRepeater(List<BinLocationStock> binStocks)
		{
			if (binStocks != null)
			{
				foreach (BinLocationStock stock in binStocks)
				{
					// Display strings are built here because the repeater binds by field name,
					// e.g. code A1 and name Bolt give "A1 * Bolt".
					stock.UIItemCode = stock.ItemCode + " * " + stock.ItemName;
					// E.g. quantity 5 with unit pcs gives "5 pcs".
					stock.UIOnHandQuantity = stock.OnHandQuantity + " " + stock.UoM;
				}
			}
			// A null list is still assigned, leaving the repeater with no source as
			// ClearDataRepeater does.
			DataRepeater.DataSource = binStocks;
		}
		#endregion

		#region Event handlers
		private void TextWHBinLocationFrom_CFLClick(object sender, EventArgs e)
		{
			this.ScreenEvents.OnWarehouseFrom_CFL_Click();
		}

		private void TextWHBinLocationTo_CFLClick(object sender, EventArgs e)
		{
			this.ScreenEvents.OnWarehouseTo_CFL_Click();
		}

		private void TextWHBinLocationFrom_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// e.Cancel is never set, so focus always leaves the field whatever the handler
			// decides.
			ScreenEvents.OnTextBinLocationFrom_Validating(this.TextWHBinLocationFrom.Text);
		}

		private void TextWHBinLocationTo_TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextBinLocationTo_Validating(this.TextWHBinLocationTo.Text);
		}

		public override void OnOKClicked()
		{
			// Base handling runs before the transfer request.
			base.OnOKClicked();
			this.ScreenEvents.OnTransfer_Pressed();
		}

		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);

			// Any other option ID gets only the base handling.
			switch (id)
			{
				case OPTION_BACK:
					this.ScreenEvents.OnBack_Pressed();
					break;
			}
		}
		#endregion

		#region ITransferStocksMassScreen Members

		public void ClearWHBinLocationFrom()
		{
			this.TextWHBinLocationFrom.Text = string.Empty;
		}

		public void FocusOnWHBinLocationFrom()
		{
			this.TextWHBinLocationFrom.Focus();
		}

		public void SetWHBinLocationFrom(string locationText)
		{
			this.TextWHBinLocationFrom.Text = locationText;
		}

		public string GetWHBinLocationFrom()
		{
			return this.TextWHBinLocationFrom.Text;
		}

		public void ClearWHBinLocationTo()
		{
			this.TextWHBinLocationTo.Text = string.Empty;
		}

		public void FocusOnWHBinLocationTo()
		{
			this.TextWHBinLocationTo.Focus();
		}

		public void SetWHBinLocationTo(string locationText)
		{
			this.TextWHBinLocationTo.Text = locationText;
		}

		public string GetWHBinLocationTo()
		{
			return this.TextWHBinLocationTo.Text;
		}

		public void ClearDataRepeater()
		{
			this.DataRepeater.DataSource = null;
		}

		#endregion

		/// <summary>
		/// On Screen Paint
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">Paint Event Args</param>
		private void TransferStocksMassScreen_Paint(object sender, PaintEventArgs e)
		{
			// Forwards painting to the base OnPaint overload that takes sender and event args.
			this.OnPaint(sender, e);
		}
	}
}
