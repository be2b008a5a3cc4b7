/*
 * Sales-return serial-quantities screen that takes its name and caption from the return type,
 * reads its event handler as the sales-return events type, and shows the original location under a
 * warehouse or bin label.
 */
using AppLogicBaseCustomization;
using BXMobileClientFrameworkWM6.Controls;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using System.Windows.Forms;

namespace TalviVel.Screens
{
    public partial class SalesReturnQuantitiesSerialScreen : QuantitiesSerialBaseScreen, ISalesReturnQuantitiesSerialScreen
    {
        /// <summary>
        /// The shared AppLogicEventHandler is cast on each read, so an InvalidCastException is
        /// thrown if a handler of another type is attached.
        /// </summary>
        public SalesReturnQuantitiesSerialEvents ScreenEvents 
        { 
            get 
            { 
                return (SalesReturnQuantitiesSerialEvents)AppLogicEventHandler; 
            } 
        }

        public SalesReturnQuantitiesSerialScreen(SalesReturnType salesReturnType)
        {
            InitializeComponent();
            // The screen name comes from the events class's ScreenId for the given return type.
            Name = SalesReturnQuantitiesSerialEvents.ScreenId(salesReturnType);
            // Only ByRequest changes the caption; other return types keep the designer caption
            // "SalesReturnShort".
            switch (salesReturnType)
            {
                case SalesReturnType.ByRequest:
                    Caption = "SalesReturnByRequestShort";
                    break;
            }
        }

        public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
        {
            // The label key is picked by the flag and translated here, then passed to the setter
            // that skips translation.
            TextBinLocationOriginal.SetCaptionWithoutTranslate(AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
            TextBinLocationOriginal.Text = locationCode;
        }
    }
}
