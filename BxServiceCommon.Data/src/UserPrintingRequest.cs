/*
 * Carries layout and printer names, a copy count and a list of UserQueryNamedParameter, with no
 * checks on any of them.
 */
namespace BxServiceCommon.Data
{
  public class UserPrintingRequest
  {
    private string _LayoutName;
    private string _PrinterName;
    private int _Copies;
    private System.Collections.Generic.List<UserQueryNamedParameter> _PrintParameters;

    public string LayoutName
    {
      get { return _LayoutName; }
      set { _LayoutName = value; }
    }

    public string PrinterName
    {
      get { return _PrinterName; }
      set { _PrinterName = value; }
    }

    /// <summary>
    /// Copies takes any int, so 0 or a negative count is stored as set.
    /// </summary>
    public int Copies
    {
      get { return _Copies; }
      set { _Copies = value; }
    }

    public System.Collections.Generic.List<UserQueryNamedParameter> PrintParameters
    {
      get { return _PrintParameters; }
      set { _PrintParameters = value; }
    }

    /// <summary>
    /// Creates an empty PrintParameters list so callers can add entries at once; the setter can
    /// still replace it, including with null.
    /// </summary>
    public UserPrintingRequest()
    {
      PrintParameters = new System.Collections.Generic.List<UserQueryNamedParameter>();
    }
  }
}
