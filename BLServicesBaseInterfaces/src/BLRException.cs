/*
 * Wraps a BLResponseInfo in an exception whose Message is that object's ErrorText at construction.
 */
using System;

namespace BLServicesBaseInterfaces
{
    public class BLRException : System.Exception
    {
        BLResponseInfo iErrorInfo;

        /// <summary>
        /// A null errorInfo fails in the base call.
        /// </summary>
        public BLRException(BLResponseInfo errorInfo) : base(errorInfo.ErrorText)
        {
            ErrorInfo = errorInfo;
        }

        public BLResponseInfo ErrorInfo { get => iErrorInfo; set => iErrorInfo = value; }
    }
}
