/*
 * Handles serial quantities for a sales issue on top of the shared serial quantities screen. The
 * print button is relabelled and rewired to ask the event handler to find stocks, and painting is
 * passed on to the base.
 */
using System;
using MelneTor.Screens;
using MelneTor.Events;
using AppLogicBaseCustomization;
namespace TalviVel.Screens
{
    public partial class SalesIssueQuantitiesSerialScreen : QuantitiesSerialBaseScreen, ISalesIssueQuantitiesSerialScreen
    {
        new public SalesIssueQuantitiesSerialEvents ScreenEvents
        {
            get
            {
                // The cast throws if the base event handler is of another type.
                return (SalesIssueQuantitiesSerialEvents)(base.AppLogicEventHandler);
            }
        }

        public SalesIssueQuantitiesSerialScreen()
            :
            base()
        {
            //Do not remove the following line. 
            InitializeComponent();
            // Removing the print handler leaves the find-stocks handler from InitializeComponent
            // as the button's only action.
            ButtonPrint.Click -= OnPrint_Pressed;
        }
        #region ISalesIssueQuantitiesSerialScreen Members
        public void SetCaption(String caption)
        {
            this.Caption = caption;
        }
        #endregion

        private void ButtonFindStocks_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnFindStocks_Pressed();
        }


        private void SalesIssueQuantitiesSerialScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
