/*
 * Declares the read/write status members that BLResponseInfo implements, letting callers hold a
 * response through this interface.
 */
namespace BLServicesBaseInterfaces
{
    public interface IBLResponseInfo
    {
        string ErrorCode { get; set; }
        string ErrorText { get; set; }
        int ExecutionMillis { get; set; }
        bool IsError { get; set; }
        bool IsMaxRowsExceeded { get; set; }
        int TotalRowsCount { get; set; }
        string Operation { get; set; }
        string ServiceContext { get; set; }
    }
}
