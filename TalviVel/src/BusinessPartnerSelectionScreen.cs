/*
 * Shows a list of business partners for the user to pick from and passes each user action to the
 * BusinessPartnerSelectionEvents handler. FillBusinessPartners binds the list, and
 * TryFocusOnBusinessPartner can then move the focused row. The OK key, the Cancel option, the
 * Reload button with the search text, and focus changes each raise their own event on that
 * handler.
 */
using BLServicesBaseInterfaces;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using BXMobileLMSData;
using VelmeDor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public partial class BusinessPartnerSelectionScreen : LMSScreenBase, MelneTor.Screens.IBusinessPartnerSelectionScreen
    {
        private const int OPTION_CANCEL = 1;
        public bool IsSupplier { get; private set; }

        /// <summary>
        /// The cast runs on every read and throws InvalidCastException if a handler of another type
        /// is attached to the base screen.
        /// </summary>
        public BusinessPartnerSelectionEvents ScreenEvents
        {
            get
            {
                return (BusinessPartnerSelectionEvents)this.AppLogicEventHandler;
            }
        }

        public override string OKCaption
        {
            get
            {
                return L.Choose;
            }
        }

        public override System.Collections.Generic.IEnumerable<BXMobileClientFrameworkWM6.UI.OptionItem> Options
        {
            get
            {
                return new OptionItem[] { new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL } };
            }
        }

        /// <summary>
        /// The hidden panel becomes the row template for the repeater. Its value elements are bound
        /// to UICardCode and UICardName. IsSupplier is only stored here and is not read elsewhere
        /// in this class.
        /// </summary>
        public BusinessPartnerSelectionScreen(bool isSupplier)
        {
            InitializeComponent();
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
            IsSupplier = isSupplier;
        }

        /// <summary>
        /// The UI fields are copied before DataSource is assigned so that the bound rows show them.
        /// A null list skips the copy and sets a null source, which makes TryFocusOnBusinessPartner
        /// return early.
        /// </summary>
        public void FillBusinessPartners(List<BXMobileLMSData.BusinessPartner> partners)
        {
            if (partners != null)
            {
                foreach (BusinessPartner bp in partners)
                {
                    bp.UICardCode = bp.CardCode;
                    bp.UICardName = bp.CardName;
                }
            }

            DataRepeater.DataSource = partners;
        }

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
            // Only OPTION_CANCEL is handled here, and any other ID goes only to the base class.
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Clicked();
                    break;
            }
        }

        private void ButtonReload_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnReload_Clicked(TextCardNameSearch.Text);
        }

        public void TryFocusOnBusinessPartner(BXMobileLMSData.BusinessPartner partner)
        {
            if (partner == null)
                return;

            if (DataRepeater.DataSource == null)
                return;

            // The source must be the List<BusinessPartner> set by FillBusinessPartners. Rows are
            // matched by CardCode rather than by reference, so a partner object loaded elsewhere
            // still finds its row. If there is no match, FindIndex returns -1 and focus falls back
            // to row 0.
            int index = ((List<BusinessPartner>)DataRepeater.DataSource).FindIndex(bp => bp.CardCode == partner.CardCode);

            if (index < 0)
            {
                index = 0;
            }

            DataRepeater.FocusedIndex = index;
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
		{
            // FocusedItem is cast to BusinessPartner, which matches the list type given to
            // DataSource.
            ScreenEvents.OnFocused_Changed((BXMobileLMSData.BusinessPartner)DataRepeater.FocusedItem);
        }

        private void BusinessPartnerSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
