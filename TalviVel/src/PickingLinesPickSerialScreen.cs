/*
 * Serial-number picking screen for one pick list line: it shows the pick list, customer, item,
 * open quantity and recommended bin, and takes bin, item and serial entries. Validation, OK,
 * option and Find Stocks presses are passed to ScreenEvents, the base handler cast to
 * PickingLinesPickSerialEvents. That handler drives the form back through the public set, clear,
 * enable/disable and focus methods. Name-based field lookups let other code read or write the text
 * of any control added directly to the form.
 */
namespace TalviVel.Screens
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using BXMobileClientFrameworkWM6.UI;
    using BXMobileClientFrameworkWM6.Utilities;
    using MelneTor;
    using MelneTor.Events;
    using MelneTor.Screens;
    using BXMobileLMSData;
    using VelmeDor;

    public partial class PickingLinesPickSerialScreen : LMSScreenBase, IPickingLinesPickSerialScreen
    {
        /// <summary>
        /// Must equal the ID given in Options, or OnOptionClicked's switch will not recognize the
        /// Cancel menu item.
        /// </summary>
        private const int OPTION_CANCEL = 2;

        #region Properties

        /// <summary>
        /// The cast throws InvalidCastException if another handler type is assigned, and every
        /// forwarding method here goes through it.
        /// </summary>
        public PickingLinesPickSerialEvents ScreenEvents
        {
            get { return (PickingLinesPickSerialEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Post; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[]
                {
                    new OptionItem(){ Caption = L.Cancel, ID = OPTION_CANCEL },
                };
            }
        }
        #endregion

        #region Methods

        public PickingLinesPickSerialScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The customer row stays blank when the customer code is null or empty. The item code
        /// comes from the serial/batch/bin row, but the name comes from the pick list line. With a
        /// QuantityFormat of "0.##", an openQuantity of 5.5 and openUoM "EA" show as "5.5 EA".
        /// </summary>
        public void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, PickListLine selectedPickListLine, decimal openQuantity,
            string openUoM, PickListLineSerBatBin selectedPickListLineSerBatBin, string uom)
        {
            //PickList
            TextPickList.Text = pickListAbsEntry + " * " + Utility.ToUIString(pickListPickDate);

            //Customer
            TextCustomer.Text = String.IsNullOrEmpty(selectedPickListLine.CustomerCode) ? string.Empty :
                                selectedPickListLine.CustomerCode + " * " + selectedPickListLine.CustomerName;

            //Item
            TextItem.Text = selectedPickListLineSerBatBin.ItemCode + " * " + selectedPickListLine.ItemName;

            //OpenQuantity
            TextOpenQty.Text = openQuantity.ToString(ScreenEvents.QuantityFormat) + " " + openUoM;

            //UoM Label
            LabelUoMQuantity.Text = uom;
        }

        /// <summary>
        /// Only refreshes the quantity rows; the pick list, customer and item text stay as
        /// SetDisplayData left them.
        /// </summary>
        public void SetDisplayQuantity(decimal openQuantity, string openUoM, decimal pickedQuantity, string pickedUoM)
        {
            //OpenQuantity
            TextOpenQty.Text = (openQuantity.ToString(ScreenEvents.QuantityFormat) + " " + openUoM);

            //Quantity
            TextQuantity.Text = pickedQuantity.ToString(ScreenEvents.QuantityFormat);

            //UoM Label
            LabelUoMQuantity.Text = pickedUoM;
        }
        
        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // IDs other than OPTION_CANCEL are left to the base call above.
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed(false);
                    break;
            }
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();

            // Re-checks the serial with the changed-by-code flag false; Post runs only when that
            // check returns true.
            if (ScreenEvents.OnTextSerialNumber_Validating(TextSerialNumber.Text, false) == false)
                return;

            ScreenEvents.OnPost_Pressed();
        }

        private void TextBinLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
        }

        private void TextSerialNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // True when at least one character is not a plain space. All returns true on an empty
            // string, so empty text gives false. Only ' ' is tested, so tabs count as non-space.
            Boolean isNoneWhiteSpaceChar = TextSerialNumber.Text.ToCharArray().All(c => c == ' ') == false;
            // For example, "   " gives false and " A1" gives true.
            Boolean isCausedByCodeChanged = (!String.IsNullOrEmpty(TextSerialNumber.Text) && isNoneWhiteSpaceChar);
            ScreenEvents.OnTextSerialNumber_Validating(TextSerialNumber.Text, isCausedByCodeChanged);
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        public void ClearBinLocation()
        {
            TextBinLocation.Text = string.Empty;
        }

        public void ClearSerialNumber()
        {
            TextSerialNumber.Text = string.Empty;
        }

        public void FocusOnBinLocation()
        {
            TextBinLocation.Focus();
        }
        public void FocusOnSerialNumber()
        {
            TextSerialNumber.Focus();
        }
        public void SetBinLocation(string binLocation)
        {
            TextBinLocation.Text = binLocation;
        }

        public void SetSerial(string serialNumber)
        {
            TextSerialNumber.Text = serialNumber;
        }

        public void DisableItem()
        {
            TextItem.Enabled = false;
        }

        public void EnableItem()
        {
            TextItem.Enabled = true;
        }

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        /// <summary>
        /// Reuses the recommended-bin row to show the warehouse under a translated "Warehouse"
        /// caption, and hides bin entry; EnableBinLocation restores the caption and the field.
        /// </summary>
        public void DisableBinLocation(string text)
        {
            TextRecBin.SetCaptionWithoutTranslate(AppLogic.TranslateText("Warehouse"));
            TextRecBin.Text = text;
            TextRecBin.Enabled = false;
            TextBinLocation.Hide();
        }

        public void EnableBinLocation(string recBinLoc)
        {
            TextRecBin.SetCaptionWithoutTranslate(AppLogic.TranslateText("RecommendedBinShort"));
            TextRecBin.Enabled = true;
            TextRecBin.Text = recBinLoc;
            TextBinLocation.Show();
        }

        /// <summary>
        /// Searches only the form's direct child controls by Name, and stops at the first match.
        /// </summary>
        public bool GetFieldExists(string fieldName)
        {
            foreach (var item in Controls)
            {
                if (((Control)item).Name == fieldName)
                    return true;
            }
            return false;
        }

        public string GetFieldText(string fieldName)
        {
            foreach (var item in Controls)
            {
                if (((Control)item).Name == fieldName)
                {
                    return ((Control)item).Text;
                }
            }
            // Null distinguishes a missing field from a control whose text is empty.
            return null;
        }

        public void SetFieldText(string fieldName, string text)
        {
            foreach (var item in Controls)
            {
                if (((Control)item).Name == fieldName)
                {
                    ((Control)item).Text = text;
                    // When no control has that name, the method returns without any change or
                    // error.
                    return;
                }
            }
        }

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        /// <summary>
        /// ButtonDummy is zero-sized, so focusing it only redirects the cursor. Focus goes to the
        /// bin field when it is visible and empty, and otherwise to the serial number.
        /// </summary>
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            if (TextBinLocation.Visible == true && string.IsNullOrEmpty(TextBinLocation.Text))
                TextBinLocation.Focus();
            else
                TextSerialNumber.Focus();

        }

        private void PickingLinesSerialScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnPaint(sender, e);
        }

        public void SetItem(Item item)
        {
            // A null item clears the field; the name follows the code only while TextItem is
            // enabled, so a disabled field shows the bare code.
            TextItem.Text = (item == null) ? string.Empty : item.ItemCode + (TextItem.Enabled ? " * " + item.ItemName : String.Empty);
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }
        #endregion
    }
}
