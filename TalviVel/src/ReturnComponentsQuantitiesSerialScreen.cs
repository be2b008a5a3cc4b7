/*
 * Adapts the issue-for-production serial quantities screen to returning components. It adds a New
 * serial button and sends its Print button and OK key to ReturnComponentsQuantitiesSerialEvents.
 */
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using TalviVel.Screens;
using System;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public partial class ReturnComponentsQuantitiesSerialScreen : IssueForProductionQuantitiesSerialScreen, MelneTor.Screens.IReturnComponentsQuantitiesSerialScreen
    {
        public ReturnComponentsQuantitiesSerialEvents ScreenEvents
        {
            get
            {
                return (ReturnComponentsQuantitiesSerialEvents)this.AppLogicEventHandler;
            }
        }

        public ReturnComponentsQuantitiesSerialScreen()
        {
            InitializeComponent();

            // InitializeComponent has already hooked ButtonPrint_Click. Removing the inherited
            // find-stocks handler means a Print press raises only OnPrint_Pressed.
            this.ButtonPrint.Click -= new System.EventHandler(this.ButtonFindStocks_Click);
        }

        /// <summary>
        /// The base is not called, so OK raises only OnButtonDone_Click.
        /// </summary>
        public override void OnOKClicked()
        {
            ScreenEvents.OnButtonDone_Click();
        }

        private void ButtonNewSerial_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnNewSerial_Pressed();
        }

        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            ScreenEvents.OnPrint_Pressed();
        }

        private void ReturnComponentsQuantitiesSerialScreen_Paint(object sender, PaintEventArgs e)
        {
            OnPaint(sender, e);
        }
    }
}
