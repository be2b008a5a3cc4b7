using System.Windows.Forms;
using BXMobileClientFramework;
using BXMobileClientFramework.Utilities;
using VelmeDor;

namespace TalviVel.Screens
{
    /// <summary>
    /// Screen through which presenters can interact with the Credit note qty batch screen
    /// </summary>
    public partial class CreditNoteQuantitiesBatchScreen : QuantitiesBatchBaseScreen, MelneTor.Screens.ICreditNoteQuantitiesBatchScreen
    {
        /// <summary>
        /// Gets the instance of QuantitiesBatchEvents associated with the current environment
        /// </summary>
        public MelneTor.Events.CreditNoteQuantitiesBatchEvents ScreenEvents
        {
            // Cast of the shared handler; it throws if a different event type is attached.
            get { return (MelneTor.Events.CreditNoteQuantitiesBatchEvents)this.AppLogicEventHandler; }
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CreditNoteQuantitiesBatchScreen()
        {
            //Initialize the UI components
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the original location.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="isWarehouseCode">if set to <c>true</c> [is warehouse code].</param>
        public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
        {
            // The caption text is translated here, so it is set without a second translation even
            // though the designer turns TranslateCaption on.
            this.TextBinLocationOriginal.SetCaptionWithoutTranslate(MelneTor.AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
            // The code is shown as given, whether it names a warehouse or a bin.
            this.TextBinLocationOriginal.Text = locationCode;
        }

        private void CreditNoteQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(sender, e);
        }
    }
}
