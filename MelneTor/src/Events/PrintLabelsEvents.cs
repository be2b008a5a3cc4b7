/*
 * Drives a label-printing screen for one item. On activation it resolves the UoM, taking the
 * chosen group detail first and the inventory UoM code second, then fills the item type and name,
 * the quantity scaled by that UoM's multiplier, the UoM and the printer. Printing checks the copy
 * count and sends a single PrintLabels request built from the screen's item, batch, serial and
 * quantity.
 */
using System;

using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileLMSData.Enums;
using VelmeDor;

namespace MelneTor.Events
{
	public class PrintLabelsEvents : EventsBase
	{
		protected new IPrintLabelsScreen Screen
		{
			get
			{
				return (IPrintLabelsScreen) base.Screen;
			}
			set
			{
				base.Screen = value;
			}
		}

		#region IScreenEvents Members

		public override void OnActivate()
		{
			base.OnActivate();

			if(AppLogic.SelectedUoMGroupDetails == null)
			{
				FillSelectedUoMGroupDetailsWithInventoryUoM(Screen.ItemCode);
			}

			String uomDesc = SelectedUoMGroupDetailsUoMCode;

			Item item = GetItem(Screen.ItemCode);

			if(String.IsNullOrEmpty(uomDesc))
			{
				UoM uom = GetUoM(item.InventoryUoMEntry);
				// A UoM entry that cannot be resolved gives an empty code; the display then falls
				// back to the item's inventory UoM name.
				uomDesc = uom == null ? String.Empty : uom.UoMCode;
			}

			// Batch management is checked before serial management, so an item flagged for both is
			// treated as a batch item.
			ItemType type = item.ManageBatchNumbers ? ItemType.Batch : item.ManageSerialNumbers ? ItemType.Serial : ItemType.Normal;
			
			Screen.Reload(type, item.ItemName);
			Screen.FillQuantity(Screen.Quantity * GetFromInventoryQtyMultiplier(item.ItemCode, uomDesc), String.IsNullOrEmpty(uomDesc) ? item.InventoryUoMName : uomDesc);
			Screen.FillUoM(String.IsNullOrEmpty(uomDesc) ? item.InventoryUoMName : uomDesc);
			Screen.FillPrinter(AppLogic.Me.SelectedPrinter);
		}

		#endregion

		public void OnTextPrinter_CFLClick()
		{
			if(!IsServerConnectionAlive()) { return; }

			AppLogic.NewPrinterSelectionScreen();
		}

		public void OnTextUoM_CFLClick()
		{
			OpenUoMSelectionForItem(Screen.ItemCode);
		}

		public override void OnLoad(ILMSScreen screen)
		{
			base.OnLoad(screen);
		}

		public void OnBack_Pressed()
		{
			Screen.CloseScreen();
		}

		public void OnPrint_Pressed(String copiesText)
		{
			if(!IsServerConnectionAlive()) { return; }

			if(AppLogic.Me.SelectedPrinter == null)
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectAPrinterFirst"));
				return;
			}

			// Non-numeric, null, overflowing or below-1 input all reach the catch block, which
			// shows the same message and returns focus to the copies field.
			Int32 copies = 0;

			try
			{
				copies = Int32.Parse(copiesText);

				if(copies < 1)
				{
					throw new Exception("Quantity is less than 1");
				}
			}
			catch
			{
				AppLogic.ShowErrorMessage(AppLogic.TranslateText("PleaseSelectTheCorrectQuantity"));
				Screen.FocusOnCopies();
				return;
			}

			

			try
			{
				Screen.SetCursorToWait();
				using(LMSServices services = new LMSServices())
				{
					// The label request goes to the selected printer with the employee's branch
					// and no layout set.
					services.Services.PrintLabels(AppLogic.BLRequestCtx, new PrintingParameters() 
					{ 
						PrinterCode = AppLogic.Me.SelectedPrinter.Code, 
						Copies = copies, 
						LabelType = BXMobileLMSData.Enums.VVLabelType.VVLabelTypeEnum.VVLabelTypeBarCode, 
						LayoutSet = null, 
						ItemCode = Screen.ItemCode, 
						BatchNumber = Screen.BatchNumber, 
						SerialNumber = Screen.SerialNumber,
						Quantity = Screen.Quantity,
						BranchID = AppLogic.Me.Employee.BranchId
					});
				}
			}
			catch (Exception ex)
			{
				AppLogic.HandleException(ex);
			}
			finally
			{
				this.TrySetCursorToDefault();
			}
		}
	}
}
