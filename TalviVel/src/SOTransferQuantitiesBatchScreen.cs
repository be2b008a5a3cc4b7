/*
 * Forwards user input on a sales order transfer screen, where batch quantities are entered, to the
 * shared SOTransferQuantitiesBatchEvents handler, and exposes the methods that handler calls back
 * to fill, clear, focus, enable and disable the From, To, batch, quantity and unit fields. Each
 * control event (button clicks, text validation, menu options, Enter in the quantity box) maps to
 * one ScreenEvents call that carries the field's current text. The handler then updates the screen
 * through the ITransferStocksQuantitiesBatchScreen methods, for example FillDataRepeater for batch
 * lines already chosen and FillTotalQuantity for progress against the total. The From and To
 * fields can switch to a locked warehouse mode, and the clear and fill-and-validate methods leave
 * a locked field untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using BXMobileLMSData;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
	/// <summary>
	/// Screen for entering the batch quantities of a sales order transfer.
	/// </summary>
	public partial class SOTransferQuantitiesBatchScreen : LMSScreenBase, ITransferStocksQuantitiesBatchScreen
	{
		#region Constructor

		public SOTransferQuantitiesBatchScreen()
			: base()
		{
			InitializeComponent();
			// Binds the repeater to its row panel and scroll bar, which must happen after
			// InitializeComponent creates those controls.
			DataRepeater.Visualizer = this.PanelDataRepeater;
			DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
		} 

		#endregion


		#region Properties

		/// <summary>
		/// Hides the base property and casts the shared handler to this screen's event type; the
		/// cast throws if a different handler is attached.
		/// </summary>
		public new SOTransferQuantitiesBatchEvents ScreenEvents
		{
			get
			{
				return (SOTransferQuantitiesBatchEvents)AppLogicEventHandler;
			}
		}

		/// <summary>
		/// Menu ID for Cancel; it must equal the ID yielded by Options so that OnOptionClicked
		/// routes it.
		/// </summary>
		private const int OPTION_CANCEL = 2;

		public override string OKCaption
		{
			get
			{
				return L.Done;
			}
		}

		public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
		{
			get
			{
				yield return new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL };
			}
		}

		/// <summary>
		/// Set through the interface by the caller; nothing in this class reads it.
		/// </summary>
		public bool HasTotalQuantity { get; set; }

		/// <summary>
		/// Mirrors the From field's Enabled state, which DisableBinLocationFrom,
		/// EnableBinLocationFrom and FillAndDisableFromLocation switch.
		/// </summary>
		public bool IsFromLocationEnabled
		{
			get
			{
				return TextFromLocation.Enabled;
			}
		}

		public bool IsToLocationEnabled
		{
			get
			{
				return TextToLocation.Enabled;
			}
		}
		
		#endregion

		#region Overrides
		
		public override void OnOptionClicked(int id)
		{
			base.OnOptionClicked(id);
			// Base handling runs first, then only OPTION_CANCEL is acted on; any other ID is
			// ignored here.
			switch (id)
			{
				case OPTION_CANCEL:
					ScreenEvents.OnCancel_Pressed();
					break;
			}
		}
		
		public override void OnOKClicked()
		{
			// Base OK handling runs before the done request is passed to the events handler.
			base.OnOKClicked();

			ScreenEvents.OnButtonDone_Click();
		}
		#endregion

		#region Methods

		protected void ButtonUpdate_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonUpdate_Click();
		}

		protected void ButtonAdd_Click(object sender, EventArgs e)
		{
			ScreenEvents.OnButtonAdd_Click();
		}
		
		void ButtonFindStocks_Click(object sender, System.EventArgs e)
		{
			ScreenEvents.OnFindStocks_Pressed();
		}

		private void TextFromLocation_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
		}

		private void TextToLocation_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
		}

		private void TextBatch_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextBatch_Validating(TextBatch.Text); 
		}

		private void TextQuantity_TextBoxValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);  
		}

		private void TextUoM_CFLClick(object sender, System.EventArgs e)
		{
			ScreenEvents.OnTextUoM_Pressed(); 
		}

		public void ClearFromLocation()
		{
			// A locked From field shows the text set by DisableBinLocationFrom, so it is left
			// unchanged rather than blanked.
			if (!TextFromLocation.Enabled) return;

			TextFromLocation.Text = string.Empty;
		}

		public void ClearToLocation()
		{
			if (!TextToLocation.Enabled) return;

			TextToLocation.Text = string.Empty;
		}

		public void ClearBatchNumber()
		{
			TextBatch.Text = string.Empty;
		}

		public void FocusOnFromLocation()
		{
			TextFromLocation.Focus();
		}

		public void FocusOnToLocation()
		{
			TextToLocation.Focus();
		}

		public void FocusOnBatchNumber()
		{
			TextBatch.Focus();
		}

		public void FocusOnQuantity()
		{
			TextQuantity.Focus();
		}

		public void SetFromBinLocation(string binLocation, bool isRecommended)
		{
			// A recommended value is wrapped in angle brackets, so bin A-01 shows as <A-01> when
			// recommended and as A-01 otherwise.
			TextFromLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetToBinLocation(string binLocation, bool isRecommended)
		{
			TextToLocation.Text = string.Format("{0}" + binLocation + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetBatchNumber(string batchNumber, bool isRecommended)
		{
			TextBatch.Text = string.Format("{0}" + batchNumber + "{1}", isRecommended ? "<" : "", isRecommended ? ">" : "");
		}

		public void SetUoMText(string uomName)
		{
			TextUoM.Text = uomName;
		}

		public void SetQuantity(decimal quantity)
		{
			// Zero shows as an empty box rather than a zero; any other value uses the handler's
			// QuantityFormat.
			TextQuantity.Text = quantity == 0.0M ? string.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
		}

		public void DisableBinLocationFrom(string text)
		{
			// Locking switches the caption to the warehouse label and puts the given text in place
			// of a bin code.
			TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseFromShort"));
			TextFromLocation.Text = text;
			TextFromLocation.Enabled = false;
		}

		public void EnableBinLocationFrom()
		{
			TextFromLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("FromBinLocationShort"));
			TextFromLocation.Enabled = true;
		}

		public void DisableBinLocationTo(string text)
		{
			TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("WarehouseToShort"));
			TextToLocation.Text = text;
			TextToLocation.Enabled = false;
		}

		public void EnableBinLocationTo()
		{
			TextToLocation.SetCaptionWithoutTranslate(AppLogic.TranslateText("ToBinLocationShort"));
			TextToLocation.Enabled = true;
		}

		public void FillAndValidateLocations(string fromLocationCode, string toLocationCode, string batchNumber)
		{
			// Only enabled fields are overwritten, but all three validators still run, so a locked
			// field is validated with the text it already shows.
			if (TextFromLocation.Enabled)
			{
				TextFromLocation.Text = fromLocationCode;
			}
			if (TextToLocation.Enabled)
			{
				TextToLocation.Text = toLocationCode;
			}
			TextBatch.Text = batchNumber;

			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
			ScreenEvents.OnTextToLocation_Validating(TextToLocation.Text);
			ScreenEvents.OnTextBatch_Validating(TextBatch.Text);
		}

		public void FillDataRepeater(List<BinStockTransferBatch> selectedBinStockTransfersBatch)
		{
			// A null list skips the formatting but is still assigned below, which empties the
			// repeater.
			if(selectedBinStockTransfersBatch != null)
				foreach (var bin in selectedBinStockTransfersBatch)
				{
					// The bin code is shown when present and the warehouse code otherwise, each
					// after the From or To label.
					bin.UIFromBinLocationCode = L.From + ": " + (!string.IsNullOrEmpty(bin.FromBinLocationCode) ? bin.FromBinLocationCode : bin.FromWarehouseCode);
					bin.UIToBinLocationCode = L.To + ": " + (!string.IsNullOrEmpty(bin.ToBinLocationCode) ? bin.ToBinLocationCode : bin.ToWarehouseCode);
					bin.UIBatchNumber = L.BatchShort + ": " + bin.BatchNumber;
					// The shown quantity is Quantity times QtyMultiplier: 3 at a multiplier of 12
					// displays as 36 followed by the unit.
					bin.UIQuantity = (bin.Quantity * bin.QtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + bin.UoM;
				}
			DataRepeater.DataSource = selectedBinStockTransfersBatch;
		}

		public void SetDisplayData(string itemCode, string itemName, string uniqueBatchNumber)
		{
			TextItem.Text = itemCode + " * " + itemName;

			// Only a non-empty unique batch number pre-fills the batch field; otherwise the field
			// keeps its current text.
			if (!string.IsNullOrEmpty(uniqueBatchNumber))
			{
				TextBatch.Text = uniqueBatchNumber;
			}
		}

		public void FillAndDisableFromLocation(string binLocationFrom)
		{
			TextFromLocation.Text = binLocationFrom;
			// Validation runs while the field is still enabled, and only then is it locked; unlike
			// DisableBinLocationFrom, the caption stays as it is.
			ScreenEvents.OnTextFromLocation_Validating(TextFromLocation.Text);
			TextFromLocation.Enabled = false; 
		}

		public void FillTotalQuantity(decimal totalQuantity, decimal selectedBinQuantity, decimal qtyMultiplier, string uom)
		{
			// Both amounts are scaled by qtyMultiplier: selected 2, total 10 and multiplier 6 show
			// as 12, the Of label, 60 and the unit.
			TextTotalQuantity.Text = (selectedBinQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + L.Of + " " + (totalQuantity * qtyMultiplier).ToString(ScreenEvents.QuantityFormat) + " " + uom;
		}
		private void DataRepeater_GotFocus(object sender, System.EventArgs e)
		{
			// On entering a list that has rows, focus moves to the first row, and the
			// focus-changed handler is called directly so the events handler learns of it.
			if ((DataRepeater.DataSource != null) && (((ICollection)DataRepeater.DataSource).Count > 0))
			{
				DataRepeater.FocusedIndex = 0;
				DataRepeater_FocusedChanged(sender, e);
			}
		}

		private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
			// The cast to BinStockTransferBatch matches the list type that FillDataRepeater
			// assigns.
			ScreenEvents.OnFocused_Changed((BinStockTransferBatch)DataRepeater.FocusedItem);
		}

		private void TextQuantity_TextBoxKeyPressed(object sender, System.EventArgs e)
		{
			KeyPressEventArgs keyArgs = (KeyPressEventArgs)e;
			// Enter is marked handled so the box does not act on it; the quantity is validated,
			// and Add is clicked only when ValidateQuantityInnerTextBox accepts the box.
			if (keyArgs.KeyChar == '\r')
			{
				keyArgs.Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
				if (ValidateQuantityInnerTextBox(TextQuantity))
				{
					ButtonAdd.CustomClick();
				}
			}
		}

		private void SOTransferQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
		{
			// Forwards the paint event to the base OnPaint overload that takes the sender and the
			// arguments.
			this.OnPaint(sender, e);
		}
		#endregion

	}
}
