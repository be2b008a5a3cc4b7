/*
 * Holds connection settings as plain read/write properties with no validation, defaulting to null
 * or 0. Several names match BLRequestContext, but the two classes are unrelated types.
 */
namespace BLServicesBaseInterfaces
{
    public class BLServerConfiguration
    {
        string iContextPassword, iContextUser, iServerURL, iServiceContext, iLanguageISO;
        /// <summary>
        /// Timeout is a bare int with no unit or range enforced, so 0 is accepted.
        /// </summary>
        int iTimeout;
        string iAccessToken;

        public string ContextPassword { get => iContextPassword; set => iContextPassword = value; }
        public string ContextUser { get => iContextUser; set => iContextUser = value; }
        public string ServerURL { get => iServerURL; set => iServerURL = value; }
        public string ServiceContext { get => iServiceContext; set => iServiceContext = value; }
        public string LanguageISO { get => iLanguageISO; set => iLanguageISO = value; }
        public int Timeout { get => iTimeout; set => iTimeout = value; }
        public string AccessToken { get => iAccessToken; set => iAccessToken = value; }
    }
}
