/*
 * Collects the quantities for a goods issue on the shared quantities base screen. Its print button
 * is relabelled FindStocks and, when clicked, raises the find-stocks event on the screen's events
 * object. The OK caption is kept in a field and also copied to the base, so reads return the
 * stored value.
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
    public partial class GoodsIssueQuantitiesNormalScreen : QuantitiesNormalBaseScreen, IGoodsIssueQuantitiesNormalScreen
    {
        #region Public Properties

        /// <summary>
        /// Gets screen events.
        /// </summary>
        public GoodsIssueQuantitiesNormalEvents ScreenEvents
        {
            get
            {
                // The direct cast throws InvalidCastException if the handler the base holds is
                // some other events type.
                return (GoodsIssueQuantitiesNormalEvents)this.AppLogicEventHandler;
            }
        }

        /// <summary>
        /// Gets or sets caption of OK button
        /// </summary>
        public override string OKCaption
        {
            get { return myOKCaption;  }
            // Writes to both the field and the base, so what is shown and what the getter returns
            // stay the same.
            set { base.OKCaption = myOKCaption = value; }
        }

        #endregion // Public Properties

        #region Constructors
        public GoodsIssueQuantitiesNormalScreen()
        {
            InitializeComponent();
            myOKCaption = VelmeDor.L.OK;
            // By this point InitializeComponent has wired the button to ButtonFindStocks_Click.
            // Removing OnPrint_Pressed makes sure a print handler does not also run; removing a
            // handler that is not attached has no effect.
            this.ButtonPrint.Click -= OnPrint_Pressed;
        }
        #endregion // Constructors

        protected void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void GoodsIssueQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
