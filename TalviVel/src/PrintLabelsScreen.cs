/*
 * Shows one item's label details and collects the number of label copies. The constructor stores
 * the item's codes, quantity and unit and sets the copies field to "1"; the item name and type
 * come later through Reload, which chooses the batch or serial row and fills the item and quantity
 * text. The printer, unit and copies fields are filled by the screen's event logic. Picker
 * buttons, Print and the Back option are passed to that logic as calls on ScreenEvents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.UI;

namespace TalviVel.Screens
{
    public partial class PrintLabelsScreen : LMSScreenBase, IPrintLabelsScreen
    {
        /// <summary>
        /// The item name and type are not stored here; Reload must be called with them before the
        /// item row and the batch or serial row show anything.
        /// </summary>
        public PrintLabelsScreen(string itemCode, string itemName, ItemType itemType, string batchNumber, string serialNumber,
            decimal quantity, string uom)
        {
            InitializeComponent();

            ItemCode = itemCode;
            BatchNumber = batchNumber;
            SerialNumber = serialNumber;
            Quantity = quantity;
            UoMCode = uom;

            // Sets the default copy count shown on the screen. OnOKClicked sends this text back
            // unparsed.
            TextLabels.Text = "1";
        }

        /// <summary>
        /// Casting through object compiles for any handler type, but throws at run time if the
        /// attached handler is not a PrintLabelsEvents.
        /// </summary>
        public PrintLabelsEvents ScreenEvents { get { return (PrintLabelsEvents)(object)AppLogicEventHandler; } }

        public override string OKCaption { get { return L.Print; } }

        private const int OPTION_BACK = 1;

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                OptionItem optionBack = new OptionItem() { Caption = L.Back, ID = OPTION_BACK };
                return new[] { optionBack };
            }
        }

        public string ItemCode
        {
            get;
            private set;
        }

        public string BatchNumber
        {
            get;
            private set;
        }

        public string SerialNumber
        {
            get;
            private set;
        }

        public decimal Quantity
        {
            get;
            private set;
        }

        public string UoMCode
        {
            get;
            private set;
        }

        #region IPrintLabelsScreen Members

        /// <summary>
        /// The shared batch or serial row is hidden for Normal items. For Batch or Serial items it
        /// gets the matching caption and stored number. Any other ItemType value leaves that row as
        /// it was. The item and quantity rows are always refilled.
        /// </summary>
        public void Reload(ItemType itemType, string itemName)
        {
            switch (itemType)
            {
                case ItemType.Normal:
                    {
                        TextDistNum.Hide();
                    }
                    break;

                case ItemType.Batch:
                    {
                        TextDistNum.Caption = "BatchNumberShort";
                        FillDistNum(BatchNumber);
                        TextDistNum.Show();
                    }
                    break;

                case ItemType.Serial:
                    {
                        TextDistNum.Caption = "SerialNumberShort";
                        FillDistNum(SerialNumber);
                        TextDistNum.Show();
                    }
                    break;
            }

            FillItem(ItemCode, itemName);
            FillQuantity(Quantity, UoMCode);
        }

        private void TextPrinter_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextPrinter_CFLClick();
        }

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextUoM_CFLClick();
        }

        #endregion IPrintLabelsScreen Members

        #region fill methods

            private void FillItem(string itemCode, string itemName)
            {
                TextItem.Text = itemCode + " * " + itemName;
            }

            private void FillDistNum(string distNum)
            {
                TextDistNum.Text = distNum;
            }

        #endregion

        #region IPrintLabelsScreen Members

        /// <summary>
        /// The number is formatted with the event logic's QuantityFormat and followed by the unit,
        /// so 5 with "PCS" shows as the formatted 5, a space, then "PCS".
        /// </summary>
        public void FillQuantity(decimal receivedQuantity, string uom)
        {
            TextQuantity.Text = receivedQuantity.ToString(ScreenEvents.QuantityFormat) + " " + uom;
        }

        public void FillUoM(string uom)
        {
            TextUoM.Text = uom;
        }

        public void FillPrinter(Printer printer)
        {
            // A null printer clears the field rather than failing.
            TextPrinter.Text = printer == null ? string.Empty : printer.Description;
        }

        public void FocusOnCopies()
        {
            TextLabels.Focus();
        }

        #endregion

        #region screen buttons

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            // The copies text goes out as typed, including empty or non-numeric input.
            ScreenEvents.OnPrint_Pressed(TextLabels.Text);
        }


        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);
            // Only the Back option is handled; any other id does nothing beyond the base handling.
            switch (id)
            {
                case OPTION_BACK:
                    ScreenEvents.OnBack_Pressed();
                    break;
            }
        }
        #endregion
        private void PrintLabelsScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
	}
}
