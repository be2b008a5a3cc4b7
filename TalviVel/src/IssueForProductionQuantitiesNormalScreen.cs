/*
 * Collects issue-for-production quantities on QuantitiesNormalBaseScreen. The designer relabels
 * the print button as FindStocks and routes its clicks to ButtonFindStocks_Click.
 */
#region Using
using System;
using System.Windows.Forms;
using AppLogicBaseCustomization;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;

#endregion

namespace TalviVel.Screens
{
    /// <summary>
    /// Represents a screen to get the quantities from user.
    /// </summary>
    public partial class IssueForProductionQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IIssueForProductionQuantitiesNormalScreen
    {
        #region Public Properties

        /// <summary>
        /// Gets screen events.
        /// </summary>
        public IssueForProductionQuantitiesNormalEvents ScreenEvents
        {
            get
            {
                // Throws InvalidCastException if the handler is of another type.
                return (IssueForProductionQuantitiesNormalEvents)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// Gets or sets caption of OK button
        /// </summary>
        public override string OKCaption
        {
            get { return myOKCaption;  }
            // Keeps the local field and the base caption equal.
            set { base.OKCaption = myOKCaption = value; }
        }

        #endregion // Public Properties

        #region Constructors
        public IssueForProductionQuantitiesNormalScreen()
        {
            InitializeComponent();
            myOKCaption = VelmeDor.L.OK;
            // Detaches OnPrint_Pressed so that a press runs only the find-stocks request; removing
            // a handler that is not attached does nothing.
            this.ButtonPrint.Click -= OnPrint_Pressed;
        }
        #endregion // Constructors

        protected void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            // Uses ScreenEvents, so it needs the handler to be an
            // IssueForProductionQuantitiesNormalEvents.
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void IssueForProductionQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            // Wired to Paint in the designer.
            OnPaint(sender, e);
        }
    }
}
