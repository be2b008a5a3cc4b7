/*
 * Wraps access to the LMS service client. The constructor suspends the UI and gets a client from
 * the factory, and `Dispose` resumes the UI, so callers use a `using` block.
 */
using System; 

using BXMobileLMSData;
using BXMobileLMSData.Enums;

using BXMobileLMSServices;

namespace MelneTor
{
    public class LMSServices : IDisposable
    {
        #region Service clients

        public ILMSServices Services
        {
            get;
            private set;
        }
        #endregion

        public LMSServices()
        {
            AppLogic.SuspendUI();
            Services = BLServicesFactory.GetLMSServices(AppLogic.BLServerCfg);
        }

        public void Dispose()
        {
            AppLogic.ResumeUI();
        }
    }
}
