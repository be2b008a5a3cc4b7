/*
 * Holds a name, a value and a type name, all strings and all unchecked; unset members are null.
 */
namespace BxServiceCommon.Data
{
  public class UserQueryNamedParameter
  {
    private string _Name;
    private string _Value;
    private string _Type;

    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    public string Value
    {
      get { return _Value; }
      set { _Value = value; }
    }

    public string Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
  }
}
