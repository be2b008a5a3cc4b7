/*
 * Implements IBLResponseInfo as a mutable holder of status values: error flag, code and text,
 * timing, row counts, operation and context. Each property wraps a bare field, so everything
 * starts at false, 0 or null.
 */
namespace BLServicesBaseInterfaces
{
    public class BLResponseInfo : IBLResponseInfo
    {
        /// <summary>
        /// ErrorText also becomes the Message of any BLRException built from this object.
        /// </summary>
        string iErrorCode, iErrorText;
        int iExecutionMillis;
        /// <summary>
        /// IsError is set independently of ErrorCode and ErrorText, so nothing keeps them
        /// consistent.
        /// </summary>
        bool iIsError, iIsMaxRowsExceeded;
        int iTotalRowsCount;
        string iOperation;
        string iServiceContext;

        public string ErrorCode { get => iErrorCode; set => iErrorCode = value; }
        public string ErrorText { get => iErrorText; set => iErrorText = value; }
        public int ExecutionMillis { get => iExecutionMillis; set => iExecutionMillis = value; }
        public bool IsError { get => iIsError; set => iIsError = value; }
        public bool IsMaxRowsExceeded { get => iIsMaxRowsExceeded; set => iIsMaxRowsExceeded = value; }
        public int TotalRowsCount { get => iTotalRowsCount; set => iTotalRowsCount = value; }
        public string Operation { get => iOperation; set => iOperation = value; }
        public string ServiceContext { get => iServiceContext; set => iServiceContext = value; }
    }
}
