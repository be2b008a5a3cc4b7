/*
 * Shows a list of business places in a data repeater and passes the user's actions to the event
 * object taken from AppLogicEventHandler. FillBusinessPlaces copies each BranchName into
 * UIDescription, the field the designer binds the row's value element to, and then sets the
 * repeater's data source. FocusOnBusinessPlace finds a row by BranchId, so it needs that data
 * source in place first. Choose, the Cancel option and every change of focus each call one method
 * on ScreenEvents.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using MelneTor;
using MelneTor.Screens;
using BXMobileClientFrameworkWM6;
using BXMobileClientFrameworkWM6.UI;
using VelmeDor;
using BXMobileLMSData;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    /// <summary>
    /// BusinessPlaceSelectionScreen screen
    /// </summary>
    public partial class BusinessPlaceSelectionScreen : LMSScreenBase, IBusinessPlaceSelectionScreen
    {
        const int OPTION_CANCEL = 1;

        /// <summary>
        /// The cast runs on every access, so an AppLogicEventHandler of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public MelneTor.Events.BusinessPlaceSelectionEvents ScreenEvents
        {
            get
            {
                return (MelneTor.Events.BusinessPlaceSelectionEvents)AppLogicEventHandler;
            }
        }

        public override string OKCaption { get { return L.Choose; } }

        public override IEnumerable<OptionItem> Options 
        {
            get { return new OptionItem[] { new OptionItem() { Caption = L.Cancel, ID = OPTION_CANCEL } }; }
        }

        public BusinessPlaceSelectionScreen()
        {
            InitializeComponent();
            // PanelDataRepeater is hidden in the designer and acts only as the row template that
            // the repeater draws for each item.
            DataRepeater.Visualizer = PanelDataRepeater;
            DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        public void FillBusinessPlaces(List<BusinessPlace> businessPlaces)
        {
            if (businessPlaces != null)
            {
                foreach (BusinessPlace businessPlace in businessPlaces)
                {
                    // This must happen before the data source is set, because the row's value
                    // element reads UIDescription; a null list skips the loop and null is still
                    // assigned.
                    businessPlace.UIDescription = businessPlace.BranchName;
                }
            }
            DataRepeater.DataSource = businessPlaces;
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

        public void FocusOnBusinessPlace(BusinessPlace businessPlace)
        {
            if (businessPlace == null) return;

            // A null DataSource throws here; only the first row with a matching BranchId gets
            // focus, and no match leaves focus as it was.
            for (int i = 0; i < DataRepeater.DataSource.Count; i++)
            {
                if (((BusinessPlace)DataRepeater.DataSource[i]).BranchId == businessPlace.BranchId)
                {
                    DataRepeater.FocusedIndex = i;
                    return;
                }
            }
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // The designer starts with FocusedIndex -1 and FocusedItem null, and the cast lets
            // null through to the handler.
            ScreenEvents.OnFocused_Changed((BusinessPlace)DataRepeater.FocusedItem);
        }

        private void BusinessPlaceSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
