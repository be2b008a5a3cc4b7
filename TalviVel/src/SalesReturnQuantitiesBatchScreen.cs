/*
 * Sales return quantities screen built on the shared quantities-batch screen, adding a read-only
 * field for the original location. The constructor names and captions the screen by return type,
 * and SetLocationOriginal relabels and fills that field.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using BXMobileClientFrameworkWM6.Controls;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using VelmeDor;
using AppLogicBaseCustomization;

namespace TalviVel.Screens
{
    public partial class SalesReturnQuantitiesBatchScreen : QuantitiesBatchBaseScreen, ISalesReturnQuantitiesBatchScreen    
    {
        #region Properties

        public SalesReturnQuantitiesBatchEvents ScreenEvents
        {
            get { return (SalesReturnQuantitiesBatchEvents)AppLogicEventHandler; }
        }

        #endregion Properties

        #region Constructor

        public SalesReturnQuantitiesBatchScreen(SalesReturnType salesReturnType)
        {
            InitializeComponent();

            // The screen name comes from the event class for the given return type.
            Name = SalesReturnQuantitiesBatchEvents.ScreenId(salesReturnType);

            // Only ByRequest overrides the caption; every other type keeps
            // "SalesReturnShort" from the designer.
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    Caption = "SalesReturnByRequestShort";
                    break;
            }
        }

        #endregion Constructor

        #region Methods

        public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
        {
            // The label is chosen by the flag and translated here, then set without the control
            // translating it again.
            TextBinLocationOriginal.SetCaptionWithoutTranslate(AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
            TextBinLocationOriginal.Text = locationCode;
        }

	    private void SalesReturnQuantitiesBatchScreen_Paint(object sender, PaintEventArgs e)
	    {
			// Painting is handed to the base screen's OnPaint.
			OnPaint(sender,e);
	    }

	    #endregion Methods
	}
}
