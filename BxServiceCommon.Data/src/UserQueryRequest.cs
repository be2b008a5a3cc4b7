/*
 * Carries a query ID, two string lists, Parameters and ParameterTypes, and a list of
 * UserQueryNamedParameter. The class does not keep the two string lists the same length or pair
 * them up. No constructor creates any list, so each stays null until assigned.
 */
namespace BxServiceCommon.Data
{
  public class UserQueryRequest
  {
    private string _UserQueryID;
    private System.Collections.Generic.List<string> _Parameters;
    private System.Collections.Generic.List<string> _ParameterTypes;
    private System.Collections.Generic.List<UserQueryNamedParameter> _NamedParameters;

    public string UserQueryID
    {
      get { return _UserQueryID; }
      set { _UserQueryID = value; }
    }

    public System.Collections.Generic.List<string> Parameters
    {
      get { return _Parameters; }
      set { _Parameters = value; }
    }

    public System.Collections.Generic.List<string> ParameterTypes
    {
      get { return _ParameterTypes; }
      set { _ParameterTypes = value; }
    }

    public System.Collections.Generic.List<UserQueryNamedParameter> NamedParameters
    {
      get { return _NamedParameters; }
      set { _NamedParameters = value; }
    }
  }
}
