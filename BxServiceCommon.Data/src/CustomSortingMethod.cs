/*
 * Holds one sorting definition as get/set pairs: an Index, a description, an IsAscending flag and
 * four field strings, with no checks or ordering logic. A new instance has null strings, Index 0
 * and IsAscending false until assigned.
 */
namespace BxServiceCommon.Data
{
  #region CustomSortingMethod
  public class CustomSortingMethod
  {
    private string _Module;
    private string _Screen;
    private string _DataRepeater;
    private int _Index;
    private string _Description;
    private bool _IsAscending;
    /// <summary>
    /// The four field slots are independent strings; the class neither requires them to be filled
    /// in order nor rejects gaps.
    /// </summary>
    private string _Field1;
    private string _Field2;
    private string _Field3;
    private string _Field4;
    public string Module
    { get { return _Module; } set { _Module = value; } }
    public string Screen
    { get { return _Screen; } set { _Screen = value; } }
    public string DataRepeater
    { get { return _DataRepeater; } set { _DataRepeater = value; } }
    public int Index
    { get { return _Index; } set { _Index = value; } }
    public string Description
    { get { return _Description; } set { _Description = value; } }
    public bool IsAscending
    { get { return _IsAscending; } set { _IsAscending = value; } }
    public string Field1
    { get { return _Field1; } set { _Field1 = value; } }
    public string Field2
    { get { return _Field2; } set { _Field2 = value; } }
    public string Field3
    { get { return _Field3; } set { _Field3 = value; } }
    public string Field4
    { get { return _Field4; } set { _Field4 = value; } }
  }
  #endregion
}
