/*
 * Holds per-request settings as plain read/write properties with no validation, so the ints start
 * at 0 and the strings at null until set.
 */
namespace BLServicesBaseInterfaces
{
    public class BLRequestContext
    {
        /// <summary>
        /// Credentials and the token are kept as ordinary strings, exactly as assigned.
        /// </summary>
        string iContextPassword, iContextUser, iServiceContext, iAuthenticationContext, iAccessToken;
        /// <summary>
        /// No range is enforced, so zero or negative limits are accepted.
        /// </summary>
        int iMaxRows, iMaxWaitInSeconds;

        public string ContextPassword { get => iContextPassword; set => iContextPassword = value; }
        public string ContextUser { get => iContextUser; set => iContextUser = value; }
        public string ServiceContext { get => iServiceContext; set => iServiceContext = value; }
        public string AuthenticationContext { get => iAuthenticationContext; set => iAuthenticationContext = value; }
        public int MaxRows { get => iMaxRows; set => iMaxRows = value; }
        public int MaxWaitInSeconds { get => iMaxWaitInSeconds; set => iMaxWaitInSeconds = value; }
        public string AccessToken { get => iAccessToken; set => iAccessToken = value; }
    }
}
