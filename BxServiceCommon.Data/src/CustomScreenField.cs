/*
 * Describes one field through settable properties, and parses two of them, ValidValues and
 * DefaultValue, into key/value pairs on demand. Both parsers split on ':' into exactly two parts
 * and throw System.Exception on a wrong part count or an empty key. Setters never validate, so a
 * malformed string only surfaces when a parser is called, and nothing is cached between calls.
 */
namespace BxServiceCommon.Data
{
  #region CustomScreenField
  public class CustomScreenField
  {
    private string _Module;
    private string _Screen;
    private string _Label;
    private string _FieldName;
    private string _FieldType;
    private int _EditSize;
    private int _DecimalPlaces;
    private string _ValidValues;
    /// <summary>
    /// key:value, key:value
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> ValidValuePairs()
    {
      // Builds a fresh list on each call from the current ValidValues, so callers may change the
      // result without affecting the stored string.
      System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> lst = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
      if (string.IsNullOrEmpty(ValidValues))
        return new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
      else
      {
        // Splitting on ',' keeps empty entries, so a trailing comma as in "A:1," yields an empty
        // last piece that then fails the two-part check.
        string[] vals = ValidValues.Split(',');
        foreach (string keyValPair in vals)
        {
          string[] valparts = keyValPair.Split(':');
          // Exactly two parts are required: "A" gives one and "A:B:C" gives three, and both throw,
          // so neither keys nor values may contain ':' or ','.
          if (valparts.Length != 2)
          {
            throw new System.Exception("Key or value is missing for valid value " + valparts[0]);
          }
          // The key is checked after trimming, so " :x" is rejected while "A: " is accepted with
          // an empty value.
          if (valparts[0].Trim().Length == 0)
          {
            throw new System.Exception("Key for valid value can not be empty");
          }
          // Both sides are trimmed, so "A: Alpha, B:Beta" yields ("A","Alpha") then ("B","Beta")
          // in input order, with duplicate keys kept.
          lst.Add(new System.Collections.Generic.KeyValuePair<string, string>(valparts[0].Trim(), valparts[1].Trim()));
        }
        return lst;
      }
    }
    private string _DefaultValue;
    /// <summary>
    /// Parses one pair with the same rules as a single ValidValues entry, but returns null instead
    /// of throwing when DefaultValue is null or empty.
    /// </summary>
    public System.Nullable<System.Collections.Generic.KeyValuePair<string, string>> DefaultValuePair()
    {
      if (string.IsNullOrEmpty(DefaultValue))
        return null;
      else
      {
        string[] valparts = DefaultValue.Split(':');
        if (valparts.Length != 2)
        {
          throw new System.Exception("Key or value is missing for valid value " + valparts[0]);
        }
        if (valparts[0].Trim().Length == 0)
        {
          throw new System.Exception("Key for valid value can not be empty");
        }
        // Unlike ValidValuePairs, the parts are returned untrimmed, so " A : x" gives key " A "
        // and value " x".
        return new System.Collections.Generic.KeyValuePair<string, string>(valparts[0], valparts[1]);
      }
    }
    private bool _Visible;
    private string _DataRepeater;
    private bool _ReadOnly;
    private string _FieldDisplayType;
    private string _FolderName;
    private string _PositionData;
    private bool _IsOnExternalForm;
    private bool _IsProtected;
    public string Module
    { get { return _Module; } set { _Module = value; } }
    public string Screen
    { get { return _Screen; } set { _Screen = value; } }
    public string Label
    { get { return _Label; } set { _Label = value; } }
    public string FieldName
    { get { return _FieldName; } set { _FieldName = value; } }
    public string FieldType
    { get { return _FieldType; } set { _FieldType = value; } }
    public int EditSize
    { get { return _EditSize; } set { _EditSize = value; } }
    public int DecimalPlaces
    { get { return _DecimalPlaces; } set { _DecimalPlaces = value; } }
    public string ValidValues
    { get { return _ValidValues; } set { _ValidValues = value; } }
    public string DefaultValue { get { return _DefaultValue; } set { _DefaultValue = value; } }
    public bool Visible { get { return _Visible; } set { _Visible = value; } }
    public string DataRepeater { get { return _DataRepeater; } set { _DataRepeater = value; } }
    public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; } }
    public string FieldDisplayType { get { return _FieldDisplayType; } set { _FieldDisplayType = value; } }
    public string FolderName { get { return _FolderName; } set { _FolderName = value; } }
    public string PositionData { get { return _PositionData; } set { _PositionData = value; } }
    public bool IsOnExternalForm { get { return _IsOnExternalForm; } set { _IsOnExternalForm = value; } }
    public bool IsProtected { get { return _IsProtected; } set { _IsProtected = value; } }
  }
  #endregion
}
