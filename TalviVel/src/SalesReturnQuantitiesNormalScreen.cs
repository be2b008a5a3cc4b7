/*
 * Sales return quantity screen built on the shared quantities layout, with an added field for the
 * original bin or warehouse. The constructor takes its screen name from
 * SalesReturnQuantitiesNormalEvents for the given return type. It replaces the caption only for
 * ByRequest returns.
 */
using System.Windows.Forms;
using BXMobileClientFrameworkWM6.UI;
using MelneTor;
using MelneTor.Events;
using MelneTor.Screens;
using BXMobileLMSData;
using VelmeDor;

namespace TalviVel.Screens
{
  public partial class SalesReturnQuantitiesNormalScreen : QuantitiesNormalBaseScreen, ISalesReturnQuantitiesNormalScreen
  {
    public SalesReturnQuantitiesNormalScreen(SalesReturnType salesReturnType) : base()
    {
      InitializeComponent();
      this.Name = SalesReturnQuantitiesNormalEvents.ScreenId(salesReturnType);
      switch (salesReturnType)
      {
        case SalesReturnType.ByRequest:
          Caption = "SalesReturnByRequestShort";
          break;
        default:
          break;
      }
    }

    public SalesReturnQuantitiesNormalEvents ScreenEvents
    {
      get { return (SalesReturnQuantitiesNormalEvents)AppLogicEventHandler; }
    }

    public void SetLocationOriginal(string locationCode, bool isWarehouseCode)
    {
      // The caption key is translated here, then set through the setter that skips a second
      // translation. The location code is shown as given.
      TextBinLocationOriginal.SetCaptionWithoutTranslate(AppLogic.TranslateText(isWarehouseCode ? "OriginalWarehouseShort" : "OriginalBin"));
      TextBinLocationOriginal.Text = locationCode;
    }
    private void SalesReturnQuantitiesNormalScreen_Paint(object sender, PaintEventArgs e)
    {
      OnPaint(sender, e);
    }
  }
}
