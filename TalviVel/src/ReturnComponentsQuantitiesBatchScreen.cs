namespace TalviVel.Screens
{
    /// <summary>
    /// Screen through which presenters can interact with the return component qty batch screen
    /// </summary>
    public partial class ReturnComponentsQuantitiesBatchScreen : IssueForProductionQuantitiesBatchScreen, MelneTor.Screens.IReturnComponentsQuantitiesBatchScreen
    {
        /// <summary>
        /// Gets the instance of QuantitiesBatchEvents associated with the current environment
        /// </summary>
        public MelneTor.Events.ReturnComponentsQuantitiesBatchEvents ScreenEvents
        {
            // Same handler object as the inherited property, cast to the return-components event
            // type; the cast throws if another event type is attached.
            get { return (MelneTor.Events.ReturnComponentsQuantitiesBatchEvents)this.AppLogicEventHandler; }
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ReturnComponentsQuantitiesBatchScreen()
        {
            //Initialize the UI components
            this.InitializeComponent();
            //remove the @click event handler defined in the Issue for prod qty base screen
            this.ButtonPrint.Click -= new System.EventHandler(this.ButtonFindStocks_Click);
        }
        /// <summary>
        /// Handles clicking of the Done button
        /// </summary>
        public override void OnOKClicked()
        {
            ((MelneTor.Events.QuantitiesBatchBaseEvents)this.ScreenEvents).OnButtonDone_Click();
        }

        private void ButtonNewBatch_Click(object sender, System.EventArgs e)
        {
            this.ScreenEvents.OnButtonNewBatch_Click();
        }

        /// <summary>
        /// The designer hides the inherited Add and Update buttons at zero size; the Comp buttons
        /// take their place and raise the same base events.
        /// </summary>
        private void ButtonAddComp_Click(object sender, System.EventArgs e)
        {
            ((MelneTor.Events.QuantitiesBatchBaseEvents)this.ScreenEvents).OnButtonAdd_Click();
        }

        private void ButtonUpdateComp_Click(object sender, System.EventArgs e)
        {
            ((MelneTor.Events.QuantitiesBatchBaseEvents)this.ScreenEvents).OnButtonUpdate_Click();
        }

        /// <summary>
        /// The parent constructor detached the base print handler and this constructor detaches
        /// FindStocks, so of the handlers set up here only this one stays on ButtonPrint.
        /// </summary>
        private void ButtonPrint_Click(object sender, System.EventArgs e)
        {
            ((MelneTor.Events.QuantitiesBatchBaseEvents)this.ScreenEvents).OnPrint_Pressed();
        }

        private void ReturnComponentsQuantitiesBatchScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
    }
}
