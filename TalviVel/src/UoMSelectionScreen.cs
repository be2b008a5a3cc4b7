/*
 * Lists the units of an item's unit group for the user to pick one. FillUoMLines writes display
 * strings into each line and binds the list to a data repeater. The repeater's hidden panel holds
 * value elements that read those strings by field name. Focus changes, Choose and Cancel are
 * passed to the screen's event logic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;

namespace TalviVel.Screens
{
    public partial class UoMSelectionScreen : LMSScreenBase, IUoMSelectionScreen
    {
        private const int OPTION_CANCEL = 1;

        public UoMSelectionEvents ScreenEvents { get { return (UoMSelectionEvents)(object)AppLogicEventHandler; } }

        public override string OKCaption { get { return L.Choose; } }

        public override IEnumerable<OptionItem> Options
        {
            get
            {
                OptionItem optionCancel = new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL };
                return new[] { optionCancel };
            }
        }

        #region Constructors

        public UoMSelectionScreen()
        {
            InitializeComponent();

            // The hidden panel and its value elements act as the row layout the repeater draws for
            // each line.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #endregion Constructors

        #region IUoMSelectionScreen Members

        /// <summary>
        /// Each line gets three strings that match the value elements' DataField names: the
        /// alternative quantity, the unit name, and " = " plus base quantity and base unit. With
        /// AlternativeQuantity 1, UoMName "Box", BaseQuantity 12 and BaseUoMCode "PCS" and a plain
        /// number format, a row reads "1", "Box", " = 12 PCS". A null list is still bound as the
        /// data source.
        /// </summary>
        public void FillUoMLines(List<UoMGroupDetails> uomLines)
        {
            if (uomLines != null)
            {
                foreach (UoMGroupDetails ugd in uomLines)
                {
                    ugd.UIAlternativeQuantity = ugd.AlternativeQuantity.ToString(ScreenEvents.QuantityFormat);
                    ugd.UIUoMCode = ugd.UoMName;

                    ugd.UIInfo = " = " + ugd.BaseQuantity.ToString(ScreenEvents.QuantityFormat) + " " + ugd.BaseUoMCode;
                }
            }

            DataRepeater.DataSource = uomLines;
        }

        #endregion IUoMSelectionScreen Members

        #region screen buttons

        private void ButtonChoose_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnChoose_Clicked();
        }

        public override void OnOKClicked()
        {
            base.OnOKClicked();
            ScreenEvents.OnChoose_Clicked();
        }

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

        #endregion

        #region IUoMSelectionScreen Members


        public void TryFocusOnUoMGroupDetails(UoMGroupDetails uomGroupDetails)
        {
            if (uomGroupDetails != null)
            {
                List<UoMGroupDetails> uomLines = DataRepeater.DataSource as List<UoMGroupDetails>;
                // Lines match on UoMAbsEntry. FindIndex gives -1 when no line matches, the same
                // value the repeater starts with.
                int index = uomLines.FindIndex(ugd => ugd.UoMAbsEntry == uomGroupDetails.UoMAbsEntry);
                DataRepeater.FocusedIndex = index;
            }
        }

        public void FillItem(Item item)
        {
            TextItem.Text = item.ItemCode + " * " + item.ItemName;
        }

        public void FillUoMGroup(string uomGroupCode)
        {
            TextUoMGroup.Text = uomGroupCode;
        }

        #endregion

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The focused row is handed on as a UoMGroupDetails, the type bound in FillUoMLines.
            ScreenEvents.OnFocused_Changed((UoMGroupDetails)(object)DataRepeater.FocusedItem);
        }

        private void UoMSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
	}    
}
