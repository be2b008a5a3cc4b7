/*
 * Lists goods receipts in a data repeater and forwards every user action to the
 * CreateGoodsReceiptPOEvents handler, which holds the screen logic. The logic side drives the
 * screen back through the public methods: it supplies the list, moves focus, reads and writes the
 * supplier text, and shows or hides the Resume and Post buttons. Both buttons start hidden, so
 * they appear only when the logic calls the matching Show method. The repeater's DataSource is the
 * one piece of state that FillDataRepeater, FocusDataRepeater and the focus-change handler share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using BXMobileClientFrameworkWM6.Utilities;
using VelmeDor;

namespace TalviVel.Screens
{
    public partial class CreateGoodsReceiptPOScreen : LMSScreenBase, ICreateGoodsReceiptPOScreen
    {
        /// <summary>
        /// Must equal the ID given in Options, because OnOptionClicked matches on this value.
        /// </summary>
        private const int OPTION_CANCEL = 1;

        public CreateGoodsReceiptPOEvents ScreenEvents
        {
            // Every handler goes through this cast, so an AppLogicEventHandler of another type
            // throws InvalidCastException on the first user action.
            get { return (CreateGoodsReceiptPOEvents) AppLogicEventHandler; }
        }

        public override string OKCaption
        {
            // The OK key is labelled New, and pressing it reaches OnNew_Pressed through
            // OnOKClicked.
            get { return L.New; }
        }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                return new[] {
                        new OptionItem {
                            Caption = L.Cancel,
                            ID = OPTION_CANCEL,
                        },
                    };
            }
        }

        public CreateGoodsReceiptPOScreen()
        {
            InitializeComponent();

            // The hidden panel draws each row, and its value elements bind by DataField to
            // UISupplier, UIHeadCode, UILineCount and UIPOIPresent.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            // The POI element shows an image rather than text, chosen by the boolean UIPOIPresent.
            ValueElementPOIExists.ValueType = Types.Image;
            ValueElementPOIExists.ImageType = ImageType.POISet;
        }

        /// <summary>
        /// Fills the display fields that the value elements bind to, then binds the list. For
        /// example, CardCode "V1", CardName "Parts" and LineCount 3 give UISupplier "V1 * Parts"
        /// and UILineCount L.Lines + ": 3".
        /// </summary>
        public void FillDataRepeater(List<GoodsReceiptPO> goodsReceiptPOs)
        {
            if (goodsReceiptPOs != null)
            {
                foreach (var goodsReceiptPO in goodsReceiptPOs)
                {
                    goodsReceiptPO.UISupplier = (goodsReceiptPO.CardCode + " * " + goodsReceiptPO.CardName);
                    goodsReceiptPO.UIHeadCode = L.LineNumShort + goodsReceiptPO.HeadCode;
                    goodsReceiptPO.UILineCount = L.Lines + @": " + goodsReceiptPO.LineCount;
                    // Drives the POI mark set in the constructor; whitespace-only POI
                    // still counts as present.
                    goodsReceiptPO.UIPOIPresent = !string.IsNullOrEmpty(goodsReceiptPO.POI);
                }
            }

            // A null list is still assigned, which empties the repeater. A non-empty list does not
            // show Resume or Post, so the logic must call the Show methods itself.
            DataRepeater.DataSource = goodsReceiptPOs;
            if (goodsReceiptPOs == null || goodsReceiptPOs.Count == 0)
            {
                HideResumeButton();
                HidePostButton();
            }
        }

        private void ButtonResume_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnResume_Pressed();
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Pressed();
        }

        private void ButtonPost_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnButtonPost_Clicked();
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnCancel_Pressed();
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnNew_Pressed();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // Ids other than OPTION_CANCEL are left to the base handling alone.
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Pressed();
                    break;
            }
        }

        public void FocusDataRepeater(int index)
        {
            // An index at or beyond the item count, or any index when there is no source, leaves
            // the focus unchanged.
            if (DataRepeater.DataSource != null && DataRepeater.DataSource.Count > index)
            {
                DataRepeater.FocusedIndex = index;
            }
        }

        public void SetSupplierText(string supplierText)
        {
            TextSupplier.Text = supplierText;
        }

        public void FocusOnSupplier()
        {
            TextSupplier.Focus();
        }

        public void ClearSupplier()
        {
            TextSupplier.Text = string.Empty;
        }

        public string GetSupplierText()
        {
            return TextSupplier.Text;
        }

        public void ShowResumeButton()
        {
            ButtonResume.Show();
        }

        public void HideResumeButton()
        {
            ButtonResume.Hide();
        }

        public void ShowPostButton()
        {
            ButtonPost.Show();
        }

        public void HidePostButton()
        {
            ButtonPost.Hide();
        }

        private void TextSupplier_CFLClick(object sender, EventArgs e)
        {
            ScreenEvents.OnTextSupplier_CFLClick();
        }

        private void TextSupplier_TextBoxValidating(object sender,
                                                             CancelEventArgs e)
        {
            // e.Cancel is never set, so focus always leaves the box, and the logic receives the
            // text to act on.
            ScreenEvents.OnTextSupplier_Validating(TextSupplier.Text);
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The cast passes null when no item is focused.
            ScreenEvents.OnFocused_Changed((GoodsReceiptPO) DataRepeater.FocusedItem);
        }

        private void CreateGoodsReceiptPOScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
