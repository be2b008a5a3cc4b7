/*
 * Shows a scrollable list of printers and passes the user's actions to an event handler object.
 * FillPrinterLines sets each printer's UIDescription before binding the list, because the designer
 * binds the visible row element to that field. FocusOnPrinter moves the focus by matching Code,
 * and each focus change, OK press or Cancel option is forwarded to ScreenEvents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor.Screens;
using BXMobileLMSData;
using MelneTor.Events;
using VelmeDor;

namespace TalviVel.Screens
{
    public partial class PrinterSelectionScreen : LMSScreenBase, IPrinterSelectionScreen
    {
        public PrinterSelectionEvents ScreenEvents
        {
            // The handler held by the base class is cast through object, so a handler of any other
            // type throws InvalidCastException here.
            get { return (PrinterSelectionEvents)(object)AppLogicEventHandler; }
        }

        private const int OPTION_CANCEL = 1;
        public override string OKCaption{ get { return L.Choose; } }
        public override IEnumerable<OptionItem> Options{
            get {
                return new OptionItem[]{
					new OptionItem{Caption = L.Cancel,ID = OPTION_CANCEL}
				};
            }
        }

		public PrinterSelectionScreen()
        {
            InitializeComponent();

            // The hidden designer panel serves as the template for each row.
            this.DataRepeater.Visualizer = PanelDataRepeater;
            this.DataRepeater.ScrollBar = ScrollBarDataRepeater;
        }

        #region IPrinterSelectionScreen Members

        public void FillPrinterLines(List<Printer> printers)
        {
            if (printers != null)
            {
                foreach (Printer printer in printers)
                {
                    // For example, Description "Floor 2" becomes the localized Name label, then ":
                    // ", then "Floor 2".
                    printer.UIDescription = VelmeDor.L.Name + ": " + printer.Description;
                }
            }


            // Bound only after the loop so that rows show the finished descriptions.
            this.DataRepeater.DataSource = printers;
        }


        #endregion

        #region C_LMSScreenBase Members

        public override void OnOKClicked()
        {
            base.OnOKClicked();

            ScreenEvents.OnChoose_Clicked();
        }

        public override void OnOptionClicked(int id)
        {
            base.OnOptionClicked(id);

            // Only OPTION_CANCEL is acted on; other ids reach just the base class.
            switch (id)
            {
                case OPTION_CANCEL:
                    ScreenEvents.OnCancel_Clicked();
                    break;
            }
        }

        #endregion

        #region C_ScreenBase Members

        public void FocusOnPrinter(Printer printer)
        {
            if (printer== null)
                return;

            // The first row whose Code equals the given printer's takes the focus; if none match,
            // the focus stays where it was.
            for (int i = 0; i < this.DataRepeater.DataSource.Count; i++)
            {
                if (((Printer)this.DataRepeater.DataSource[i]).Code == printer.Code)
                {
                    this.DataRepeater.FocusedIndex = i;
                    return;
                }
            }
        }

        #endregion

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            ScreenEvents.OnFocused_Changed((Printer)this.DataRepeater.FocusedItem);
        }

        private void PrinterSelectionScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
