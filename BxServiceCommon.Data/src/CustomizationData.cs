/*
 * Groups an ID string with lists of CustomScreenField, CustomSortingMethod and query strings. No
 * constructor creates the lists, so each is null until assigned and callers must check before
 * iterating or adding.
 */
namespace BxServiceCommon.Data
{
  #region CustomizationData
  public class CustomizationData
  {
    private string _MobileProgramID;
    /// <summary>
    /// Setters store the given list reference, so later changes made through the caller's reference
    /// show through this object.
    /// </summary>
    private System.Collections.Generic.List<CustomScreenField> _ScreenFields;
    private System.Collections.Generic.List<CustomSortingMethod> _CustomSortingMethods;
    private System.Collections.Generic.List<string> _UserQueries;
    public string MobileProgramID
    {
      get { return _MobileProgramID; }
      set { _MobileProgramID = value; }
    }

    public System.Collections.Generic.List<CustomScreenField> ScreenFields
    {
      get { return _ScreenFields; }
      set { _ScreenFields = value; }
    }

    public System.Collections.Generic.List<CustomSortingMethod> CustomSortingMethods
    {
      get { return _CustomSortingMethods; }
      set { _CustomSortingMethods = value; }
    }

    public System.Collections.Generic.List<string> UserQueries
    {
      get { return _UserQueries; }
      set { _UserQueries = value; }
    }
  }
  #endregion
}
