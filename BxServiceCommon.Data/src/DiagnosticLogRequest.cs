/*
 * Bundles a day, a client string, an int employee number and a log text. Unset, Day is
 * DateTime.MinValue and EmployeeID is 0, and nothing strips a time part from Day.
 */
namespace BxServiceCommon.Data
{
  public class DiagnosticLogRequest
  {
    private System.DateTime _Day;
    private string _ClientID;
    private int _EmployeeID;
    private string _LogContents;

    public System.DateTime Day
    {
      get { return _Day; }
      set { _Day = value; }
    }

    public string ClientID
    {
      get { return _ClientID; }
      set { _ClientID = value; }
    }

    public int EmployeeID
    {
      get { return _EmployeeID; }
      set { _EmployeeID = value; }
    }

    public string LogContents
    {
      get { return _LogContents; }
      set { _LogContents = value; }
    }
  }
}
