/*
 * Quick counting variant of the inventory counting screen, whose caption is chosen at construction
 * from the guided quick counting setting and whose events go to a QuickInventoryCountingEvents
 * handler.
 */
using System.ComponentModel;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;

namespace TalviVel.Screens
{
	public class QuickInventoryCountingScreen : InventoryCountingScreen, IQuickInventoryCountingScreen
	{
		public QuickInventoryCountingScreen()
		{
			Caption = AppLogic.Configuration.GuidedQuickCounting ? "GuidedQuickCounting" : "QuickCountingShort";
		}

		public QuickInventoryCountingEvents ScreenEvents
		{
			get
			{
				// The cast throws if the attached handler is of another type.
				return(QuickInventoryCountingEvents)this.AppLogicEventHandler;
			}
		}

        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Caption = "QuickCounting";
            
            this.IsFocusingEnabled = false;
            this.Name = "QuickInventoryCountingScreen";
            
            this.ResumeLayout(false);
        }
	}
}
