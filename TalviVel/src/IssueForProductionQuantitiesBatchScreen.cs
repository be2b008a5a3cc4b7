/*
 * Batch-quantity screen for issue for production, built on the shared batch screen, with its print
 * button turned into a find-stocks button. The designer relabels the button and wires
 * ButtonFindStocks_Click. The constructor detaches the base print handler, so a click raises only
 * the find-stocks event on the presenter.
 */
namespace TalviVel.Screens
{
    public partial class IssueForProductionQuantitiesBatchScreen : QuantitiesBatchBaseScreen, MelneTor.Screens.IIssueForProductionQuantitiesBatchScreen
    {
        public MelneTor.Events.IssueForProductionQuantitiesBatchEvents ScreenEvents
        {
            get { return (MelneTor.Events.IssueForProductionQuantitiesBatchEvents)this.AppLogicEventHandler; }
        }
        /// <summary>
        /// Keeps its own copy in myOKCaption, so the getter returns the last value set here.
        /// Setting it also passes the value to the base. The constructor seeds it with
        /// VelmeDor.L.OK.
        /// </summary>
        public override string OKCaption
        {
            get
            {
                return this.myOKCaption;
            }

            set
            {
                base.OKCaption = this.myOKCaption = value;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IssueForProductionQuantitiesBatchScreen()
        {
            this.InitializeComponent();

            //Localize
            this.myOKCaption = VelmeDor.L.OK;

            //remove the @click event handler defined in the Quantities batch base screen
            this.ButtonPrint.Click -= new System.EventHandler(this.OnPrint_Pressed);
        }

        /// <summary>
        /// Protected, so ReturnComponentsQuantitiesBatchScreen can detach it and give the same
        /// button its print handler instead.
        /// </summary>
        protected void ButtonFindStocks_Click(object sender, System.EventArgs e)
        {
            this.ScreenEvents.OnFindStocks_Pressed();
        }

        private void IssueForProductionQuantitiesBatchScreen_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
    }
}
