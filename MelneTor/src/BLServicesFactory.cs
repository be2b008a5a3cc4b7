/*
 * Builds server-access objects from a server configuration. GetLMSServices creates a new LMSClient
 * on each call with the configured timeout, while GetRequestContext creates one shared request
 * context on first use.
 */
using System;
using BLServicesBaseInterfaces;
using BXMobileLMSClient;

namespace MelneTor
{
	public class BLServicesFactory
	{
		private static BLRequestContext myRequestContext;

		public static BXMobileLMSServices.ILMSServices GetLMSServices(BLServerConfiguration serverConfig)
		{
			LMSClient infoLMS = new LMSClient(new Uri(serverConfig.ServerURL), serverConfig.AccessToken, serverConfig.ServiceContext,
				serverConfig.ContextUser, serverConfig.ContextPassword, serverConfig.LanguageISO, AppLogic.DeviceID,
				AppLogic.ProcessID, AppLogic.ProcessUser);
			infoLMS?.SetTimeout(serverConfig.Timeout);
			return infoLMS;
		}

		public static BLRequestContext GetRequestContext(BLServerConfiguration serverConfig)
		{
			// The configuration argument is not read; every caller gets the context created by the
			// first call.
			if (myRequestContext == null)
			{
				myRequestContext = new BLRequestContext();
			}

			return myRequestContext;
		}
	}
}
