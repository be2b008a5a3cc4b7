/*
 * Holds a flat set of values as private fields. Each field is exposed through a public property
 * whose getter and setter read and write it directly, with no validation, conversion or side
 * effects. With only the implicit constructor, a new instance has every string null, every int
 * zero and every bool false until assigned. Nothing ties one value to another, so callers must
 * keep related values consistent themselves.
 */
namespace BxServiceCommon.Data
{
  #region AdminInfo
  public class AdminInfo
  {
    /// <summary>
    /// An unset string here stays null rather than empty, so readers must handle null.
    /// </summary>
    private string _ApplicationName;
    private string _HostAddOnID;
    private string _DatabaseName;
    private string _ServerName;
    private string _Language;
    private string _CompanyName;
    private bool _MultipleBranches;

    /// <summary>
    /// The format and separator strings are kept exactly as given; nothing checks their length or
    /// that the decimal and thousand separators differ.
    /// </summary>
    private string _DateFormatString;
    private string _TimeFromatString;
    private string _DateSeparator;
    private string _TimeSeparator;
    private string _DecimalSeparator;
    private string _ThousandSeparator;
    /// <summary>
    /// The digit counts accept any int, so zero or a negative value is stored unchanged and passed
    /// on to whatever reads it.
    /// </summary>
    private int _ValueDigits;
    private int _MeasurementDigits;
    private int _QuantityDigits;
    private int _PercentDigits;
    private int _PriceDigits;
    private int _RateDigits;
    private string _SystemCurrency;
    private int _SystemCurrencyPosition;
    private bool _OnLine;

    /// <summary>
    /// The version is held as four separate ints and the class never combines them, so a comparison
    /// has to test major, minor, build and revision in that order itself.
    /// </summary>
    private int _ServerVersionMajor;
    private int _ServerVersionMinor;
    private int _ServerVersionBuild;
    private int _ServerVersionRevision;
    private int _HostAddOnVersionMajor;
    private int _HostAddOnVersionMinor;
    /// <summary>
    /// KillTimeout has no unit or range in this class; its meaning rests entirely on the code that
    /// reads it.
    /// </summary>
    private int _KillTimeout;

    private string _Country;

    #region Properties
    /// <summary>
    /// Each property is a direct pass-through, so a read always returns the last value written, or
    /// the field default if none was.
    /// </summary>
    public string ApplicationName
    {
      get { return _ApplicationName; }
      set { _ApplicationName = value; }
    }

    public string HostAddOnID
    {
      get { return _HostAddOnID; }
      set { _HostAddOnID = value; }
    }

    public string DatabaseName
    {
      get { return _DatabaseName; }
      set { _DatabaseName = value; }
    }

    public string ServerName
    {
      get { return _ServerName; }
      set { _ServerName = value; }
    }

    public string Language
    {
      get { return _Language; }
      set { _Language = value; }
    }

    public string CompanyName
    {
      get { return _CompanyName; }
      set { _CompanyName = value; }
    }

    public bool MultipleBranches
    {
      get { return _MultipleBranches; }
      set { _MultipleBranches = value; }
    }

    public string DateFormatString
    {
      get { return _DateFormatString; }
      set { _DateFormatString = value; }
    }

    public string TimeFromatString
    {
      get { return _TimeFromatString; }
      set { _TimeFromatString = value; }
    }

    public string DateSeparator
    {
      get { return _DateSeparator; }
      set { _DateSeparator = value; }
    }

    public string TimeSeparator
    {
      get { return _TimeSeparator; }
      set { _TimeSeparator = value; }
    }

    public string DecimalSeparator
    {
      get { return _DecimalSeparator; }
      set { _DecimalSeparator = value; }
    }

    public string ThousandSeparator
    {
      get { return _ThousandSeparator; }
      set { _ThousandSeparator = value; }
    }

    public int ValueDigits
    {
      get { return _ValueDigits; }
      set { _ValueDigits = value; }
    }

    public int MeasurementDigits
    {
      get { return _MeasurementDigits; }
      set { _MeasurementDigits = value; }
    }

    public int QuantityDigits
    {
      get { return _QuantityDigits; }
      set { _QuantityDigits = value; }
    }

    public int PercentDigits
    {
      get { return _PercentDigits; }
      set { _PercentDigits = value; }
    }

    public int PriceDigits
    {
      get { return _PriceDigits; }
      set { _PriceDigits = value; }
    }

    public int RateDigits
    {
      get { return _RateDigits; }
      set { _RateDigits = value; }
    }

    public string SystemCurrency
    {
      get { return _SystemCurrency; }
      set { _SystemCurrency = value; }
    }

    public int SystemCurrencyPosition
    {
      get { return _SystemCurrencyPosition; }
      set { _SystemCurrencyPosition = value; }
    }

    /// <summary>
    /// OnLine is a plain bool that defaults to false; setting it triggers nothing.
    /// </summary>
    public bool OnLine
    {
      get { return _OnLine; }
      set { _OnLine = value; }
    }

    public int ServerVersionMajor
    {
      get { return _ServerVersionMajor; }
      set { _ServerVersionMajor = value; }
    }

    public int ServerVersionMinor
    {
      get { return _ServerVersionMinor; }
      set { _ServerVersionMinor = value; }
    }

    public int ServerVersionBuild
    {
      get { return _ServerVersionBuild; }
      set { _ServerVersionBuild = value; }
    }

    public int ServerVersionRevision
    {
      get { return _ServerVersionRevision; }
      set { _ServerVersionRevision = value; }
    }

    public int HostAddOnVersionMajor
    {
      get { return _HostAddOnVersionMajor; }
      set { _HostAddOnVersionMajor = value; }
    }

    public int HostAddOnVersionMinor
    {
      get { return _HostAddOnVersionMinor; }
      set { _HostAddOnVersionMinor = value; }
    }

    public int KillTimeout
    {
      get { return _KillTimeout; }
      set { _KillTimeout = value; }
    }

    /// <summary>
    /// Country behaves like the other strings: it is null until assigned.
    /// </summary>
    public string Country
    {
      get { return _Country; }
      set { _Country = value; }
    }
    #endregion
  }
  #endregion AdminInfo
}
