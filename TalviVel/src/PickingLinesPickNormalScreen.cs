/*
 * Shows one pick list line for picking and hands every user action to the
 * PickingLinesPickNormalEvents object behind ScreenEvents, which decides what happens and calls
 * back through the IPickingLinesPickNormalScreen methods to set, clear, focus, show or hide
 * fields. SetDisplayData fills the header once, while ScreenEvents supplies the shared state the
 * setters read: QuantityFormat, the selected UoM code and the selected pick list line. Quantity
 * text is checked when the field is left, on Enter, and again on Post, where a failed check stops
 * the post. The invisible ButtonDummy keeps focus moving between the bin and quantity fields.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

#endregion

namespace TalviVel.Screens
{
    public partial class PickingLinesPickNormalScreen : LMSScreenBase, IPickingLinesPickNormalScreen
    {
        #region Variables

        private const int OPTION_BACK = 2;

        #endregion

        public PickingLinesPickNormalEvents ScreenEvents
        {
            // The cast throws InvalidCastException if AppLogicEventHandler holds any other handler
            // type, so this screen only works with that events class.
            get { return (PickingLinesPickNormalEvents)AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            get { return L.Post; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                // A new array is built on each read, and it holds just the Back option.
                return new OptionItem[]
                {
                    new OptionItem { Caption = L.Back, ID = OPTION_BACK }
                };
            }
        }

        #region Constructor

        public PickingLinesPickNormalScreen()
        {
            InitializeComponent();
        }

        #endregion

        #region Funcs

        /// <summary>
        /// Fills the read-only header fields and the recommended bin for one pick list line; the
        /// open quantity and the entry UoM label take separate units (openUoM and uom).
        /// </summary>
        public void SetDisplayData(int pickListAbsEntry, DateTime pickListPickDate, PickListLine selectedPickListLine,
           decimal openQuantity, string openUoM, PickListLineSerBatBin selectedPickListLineSBB, string uom)
        {
            // For entry 17 the field reads "17 * " followed by the date as Utility.ToUIString
            // formats it.
            TextPickList.Text = pickListAbsEntry + " * " + Utility.ToUIString(pickListPickDate);
            // A null or empty customer code leaves the field blank; otherwise it reads "code *
            // name".
            TextCustomer.Text = string.IsNullOrEmpty(selectedPickListLine.CustomerCode) ? string.Empty : selectedPickListLine.CustomerCode + " * " + (selectedPickListLine.CustomerName);
            // The item code comes from the serial/batch/bin record, while the item name comes from
            // the pick list line.
            TextItem.Text = selectedPickListLineSBB.ItemCode + " * " + selectedPickListLine.ItemName;

            // Open quantity is shown in openUoM, while the label next to the entry field shows
            // uom, so the two units can differ.
            SetOpenQuantity(openQuantity, openUoM);

            LabelUoMQuantity.Text = uom;
        }

        #endregion

        #region Event methods

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            switch (id)
            {
                case OPTION_BACK: ScreenEvents.OnBack_Pressed(false);
                    break;
            }
        }

        public override void OnOKClicked()
        {
            // When the quantity check returns false, the method returns and OnPost_Pressed is not
            // called.
            base.OnOKClicked();

            // The quantity is validated only when Post is pressed.
            if (!ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text))
                return;

            ScreenEvents.OnPost_Pressed();
        }

        #region Controls events

        private void TextUoM_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextUoM_Pressed();
        }

        private void TextBinLocation_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // These validating handlers ignore the result and never set e.Cancel, so focus always
            // leaves the field even when the text is rejected.
            ScreenEvents.OnTextBinLocation_Validating(TextBinLocation.Text);
        }

        private void TextQuantity_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
        }

        private void TextItem_TextBoxValidating(object sender, CancelEventArgs e)
        {
            ScreenEvents.OnTextItem_Validating(TextItem.Text);
        }

        #endregion

        #region IPickingLinesPickNormalScreen

        public void ClearItem()
        {
            TextItem.Text = string.Empty;
        }

        public void ClearBinLocation()
        {
            TextBinLocation.Text = string.Empty;
        }

        public void FocusOnItem()
        {
            TextItem.Focus();
        }

        public void FocusOnBinLocation()
        {
            TextBinLocation.Focus();
        }

        public void FocusOnQuantity()
        {
            TextQuantity.Focus();
        }

        public void SetBinLocation(string binLocation)
        {
            TextBinLocation.Text = binLocation;
        }

        public void SetUoMText()
        {
            // The chained assignment sets both UoM displays; with no selected UoM code, null or
            // empty, both show the item's inventory UoM name instead.
            TextUoM.Text = LabelUoMQuantity.Text = (!string.IsNullOrEmpty(ScreenEvents.SelectedUoMGroupDetailsUoMCode)) ? ScreenEvents.SelectedUoMGroupDetailsUoMCode : ScreenEvents.SelectedPickListLine.Item.InventoryUoMName;
        }

        //Only sets the quantity but does not send events and/or run validations.
        public void SetQuantity(decimal quantity)
        {
            // A zero quantity gives an empty field rather than "0".
            TextQuantity.Text = quantity == 0.0M ? string.Empty : quantity.ToString(ScreenEvents.QuantityFormat);
        }

        public void SetOpenQuantity(decimal openQuantity, string uom)
        {
            TextOpenQty.Text = openQuantity.ToString(ScreenEvents.QuantityFormat) + " " + uom;
        }

        public void SetItem(Item item)
        {
            // The text depends on the current Enabled state: just the code when disabled, "code *
            // name" when enabled, so EnableItem or DisableItem must run first to get the matching
            // format.
            TextItem.Text = item == null ? string.Empty : item.ItemCode + ((TextItem.Enabled) ? " * " + item.ItemName : string.Empty);
        }

        public void SetStaticItem(Item item)
        {
            StaticTextItem.Text = item == null ? string.Empty : item.ItemCode + " * " + item.ItemName;
        }

        public void DisableBinLocation(string text)
        {
            // The recommended-bin field is reused to show the warehouse, with its caption
            // translated here directly; EnableBinLocation puts the usual caption back.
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

        public void DisableItem()
        {
            TextItem.Enabled = false;
        }

        public void EnableItem()
        {
            TextItem.Enabled = true;
        }

        public void HideCustomer()
        {
            TextCustomer.Hide();
            // StaticTextItem sits at the same position as TextCustomer, so the item shows in the
            // customer's place.
            StaticTextItem.Show();
        }

        #endregion

        #region IMScreenCustomizationServices Members

        public bool GetFieldExists(string fieldName)
        {
            // Only direct child controls are searched, and names must match exactly; the first
            // match wins.
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Name == fieldName)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetFieldText(string fieldName)
        {
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Name == fieldName)
                {
                    return ctrl.Text;
                }
            }
            // An unknown field name gives null, while SetFieldText just does nothing.
            return null;
        }

        public void SetFieldText(string fieldName, string text)
        {
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Name == fieldName)
                {
                    ctrl.Text = text;
                    break;
                }
            }
        }

        #endregion

        #endregion

        #region Event Handlers

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }

        /// <summary>
        /// Invisible 0x0 button last in tab order; it sends focus back to an empty visible bin,
        /// else to the quantity.
        /// </summary>
        private void ButtonDummy_GotFocus(object sender, EventArgs e)
        {
            // An empty, visible bin field takes focus first; otherwise focus goes to the quantity.
            if (TextBinLocation.Visible && string.IsNullOrEmpty(TextBinLocation.Text))
            {
                TextBinLocation.Focus();
            }
            else
            {
                TextQuantity.Focus();
            }
        }

        private void TextQuantity_TextBoxKeyPressed(object sender, EventArgs e)
        {
            // On Enter the key is marked handled, the quantity is validated with its result
            // ignored, MainForm.OnOKClickedBeforeAfter runs, and then focus is moved as
            // ButtonDummy would move it.
            if (((KeyPressEventArgs)e).KeyChar == '\r')
            {
                ((KeyPressEventArgs)e).Handled = true;
                ScreenEvents.OnTextQuantity_Validating(TextQuantity.Text);
                MainForm.OnOKClickedBeforeAfter();
                ButtonDummy_GotFocus(null, null);
            }
        }

        private void PickingLinesPickNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            // Paint events are passed on to the base OnPaint(sender, e) overload.
            OnPaint(sender, e);
        }

        #endregion
    }
}
