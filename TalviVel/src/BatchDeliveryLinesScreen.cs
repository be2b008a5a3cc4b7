/*
 * Screen that lists the batch delivery lines of the selected sales document in a repeater. The
 * constructor wires the repeater to a hidden row template. FillDataRepeater takes the shared
 * AppLogic batch list and narrows it to the selected document. The setters and focus helpers are
 * public so the events object can drive the fields, while each button, validation and focus change
 * is passed straight to the events.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using BXMobileClientFrameworkWM6.UI;
using BXMobileClientFrameworkWM6.Utilities;

using MelneTor;
using MelneTor.Screens;
using MelneTor.Events;
using VelmeDor;

using BXMobileLMSData;
#endregion

namespace TalviVel.Screens
{
    /// <summary>
    /// Batches reserved for the selected sales order; scanning a batch marks it prepared. All
    /// decisions are delegated to BatchDeliveryLinesEvents.
    /// </summary>
    public partial class BatchDeliveryLinesScreen : LMSScreenBase, IBatchDeliveryLinesScreen
    {
        #region Properties

        /// <summary>
        /// Casts the handler the screen framework installed, so any other handler type throws
        /// InvalidCastException on every event.
        /// </summary>
        public BatchDeliveryLinesEvents ScreenEvents
        {
            get
            {
                return (BatchDeliveryLinesEvents)this.AppLogicEventHandler;
            }
        }
        /// <summary>
        /// The OK button shows the localized Done text, and pressing it ends in OnDone_Pressed.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return VelmeDor.L.Done;
            }
        }
        #endregion

        #region Constructors
        public BatchDeliveryLinesScreen()
        {
            InitializeComponent();

            // The prepared column draws a check-mark image instead of text.
            this.ValueElementIsPrepared.ValueType = Types.Image;
            this.ValueElementIsPrepared.ImageType = ImageType.CheckMark;

            // The hidden panel acts as the row template; its value elements bind by DataField to
            // the UI properties of the batch delivery lines.
            this.DataRepeater.Visualizer = this.PanelDataRepeater;
            this.DataRepeater.ScrollBar = this.ScrollBarDataRepeater;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Shows the batch lines the events keep for the selected sales order.
        /// </summary>
        public void FillDataRepeater()
        {
            // The data source is null when either the shared list or the selected document is
            // missing. Otherwise it keeps only lines whose BaseDocEntry equals the selected
            // DocEntry, so DocEntry 42 keeps only lines with BaseDocEntry 42.
            List<BatchDeliveryLine> lines = AppLogic.Me.BatchDeliveryListForTransfer == null || AppLogic.Me.SelectedSalesDocument == null ? null
                : AppLogic.Me.BatchDeliveryListForTransfer.Where(l => l.BaseDocEntry == AppLogic.Me.SelectedSalesDocument.DocEntry).ToList();
            this.DataRepeater.DataSource = lines;
        }

        public void SetSalesDocText(int docNumber, string cardName)
        {
            // For example, number 1005 gives "1005 * " followed by the card name, using the same
            // separator the batch box strips.
            TextSalesDoc.Text = docNumber + " * " + cardName;
        }

        public void SetBatchNumberText(string batchText)
        {
            TextBatchNumber.Text = batchText;
        }

        public void ClearBatchNumber()
        {
            TextBatchNumber.Text = string.Empty;
        }

        public void FocusOnBatchNumber()
        {
            TextBatchNumber.Focus();
        }
        #endregion

        #region Action handlers

        public override void OnOKClicked()
        {
            // Base OK handling runs before the events are told the screen is done.
            base.OnOKClicked();

            ScreenEvents.OnDone_Pressed();
        }

        private void ButtonDetails_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnDetails_Pressed();
        }

        private void TextBatchNumber_TextBoxValidating(object sender, CancelEventArgs e)
        {
            // Only the raw text is passed on, and e.Cancel is never set here, so validation never
            // holds focus in the box.
            this.ScreenEvents.OnTextBatchNumber_Validating(TextBatchNumber.Text);
        }

        private void DataRepeater_FocusedChanged(object sender, EventArgs e)
        {
            // Repeater items are the BatchDeliveryLine objects that FillDataRepeater assigned.
            this.ScreenEvents.OnFocused_Changed((BatchDeliveryLine)this.DataRepeater.FocusedItem);
        }

        private void BatchDeliveryLinesScreen_Paint(object sender, PaintEventArgs e)
        {
            // Forwards the form's Paint event to the base screen's OnPaint(sender, e) overload.
            this.OnPaint(sender, e);
        }
        #endregion
    }
}
