/*
 * Extends the shared screen interfaces with one setter that takes an AdminInfo.
 */
using AppLogicBaseCustomization;
using BxServiceCommon.Data;

namespace MelneTor.Screens
{
	public interface ISplashScreen : ILMSScreen, IMScreenCustomizationServices
    {
        void SetAdminInfo(AdminInfo adminInfo);
    }
}
