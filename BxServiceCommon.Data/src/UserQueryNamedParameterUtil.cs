namespace BxServiceCommon.Data
{
  using System;
  using System.Globalization;
  using System.Collections;

  /// <summary>
  /// Converts parameter values to and from a culture-neutral text form so client and server agree
  /// regardless of locale.
  /// </summary>
  public class UserQueryNamedParameterUtil
  {
    /// <summary>
    /// Static but not const, so any code can change the list separator at run time and affect both
    /// directions.
    /// </summary>
    public static string UQPARAM_LISTSEPARATOR = "##";
    public const string YES = "Y";
    public const string NO = "N";

    /// <summary>
    /// vtype must not be null; ToLower on null throws. Unknown type names fall back to returning
    /// the raw text.
    /// </summary>
    public static object DeserializeObjValue(string vtype, string value)
    {
      switch (vtype.ToLower())
      {
        case "string":
          return value;
        case "smallint":
        case "int":
        case "int32":
          return int.Parse(value, NFI);
        case "decimal":
          return decimal.Parse(value, NFI);
        case "double":
          return double.Parse(value, NFI);
        case "float":
          return float.Parse(value, NFI);
        case "bool":
          // Booleans accept the "Y"/"N" that BoolToString writes, and otherwise fall back to
          // bool.Parse, which accepts "True"/"False".
          return value == YES ? true : value == NO ? false : bool.Parse(value);
        case "datetime":
          // Dates are parsed with the current culture, unlike the numeric cases that use NFI.
          return System.DateTime.Parse(value);
        default:
          return value;
      }
    }

    private static NumberFormatInfo _NFI;
    /// <summary>
    /// Created lazily on first use and then shared; decimal point is '.' and the "F" format gives
    /// six decimals, e.g. 2.5 becomes "2.500000".
    /// </summary>
    public static NumberFormatInfo NFI
    {
      get
      {
        if (_NFI == null)
        {
          _NFI = new NumberFormatInfo();
          _NFI.NumberDecimalSeparator = ".";
          _NFI.NumberDecimalDigits = 6;
        }
        return _NFI;
      }
    }

    /// <summary>
    /// Serializes value of the parameter.
    /// </summary>
    /// <param name="val">Value</param>
    /// <returns>Serialized value</returns>
    public static string SerializeObject(object val)
    {
      // Null serialises to "", which then deserialises as an empty string, not null.
      if (val == null) return "";
      else if (val is string) return (string)val;
      else if (val is int) return IntToString((int)val);
      else if (val is DateTime) return DateToString((DateTime)val);
      else if (val is bool) return BoolToString((bool)val);
      else if (val is double) return DoubleToString((double)val);
      else if (val is decimal) return DecimalToString((decimal)val);
      else return val.ToString();
    }

    public const string STR_ISODateFormat = "yyyy-MM-dd";

    #region Type2Str converters

    /// <summary>
    /// Converts integer to string representation.
    /// </summary>
    /// <param name="newValue">Value.</param>
    /// <returns>A string.</returns>
    public static string IntToString(int newValue)
    {
      // "D" gives plain digits with a leading '-' when negative, e.g. -42 becomes "-42".
      return newValue.ToString("D");
    }

    /// <summary>
    /// Converts double to string representation.
    /// </summary>
    /// <param name="newValue">Value.</param>
    /// <returns>A string.</returns>
    public static string DoubleToString(double newValue)
    {
      return DoubleToString(newValue, NFI);
    }
    /// <summary>
    /// Converts double to string representation using <see cref="NumberFormatInfo"></see>
    /// </summary>
    /// <param name="newValue">Value</param>
    /// <param name="nfi"><see cref="NumberFormatInfo"></see> to use</param>
    /// <returns>A string</returns>
    public static string DoubleToString(double newValue, NumberFormatInfo nfi)
    {
      // A null format falls back to the shared NFI, so output keeps '.' as the decimal point.
      if (nfi == null) nfi = NFI;
      return newValue.ToString("F", nfi);
    }
    /// <summary>
    /// Converts <see cref="DateTime"></see> to string representation.
    /// </summary>
    /// <param name="newValue">Value</param>
    /// <returns>A string</returns>
    public static string DateToString(DateTime newValue)
    {
      return newValue.ToString(STR_ISODateFormat);
    }
    /// <summary>
    /// Converts bool to string representation.
    /// </summary>
    /// <param name="newValue">Value</param>
    /// <returns>A string.</returns>
    public static string BoolToString(bool newValue)
    {
      return newValue ? YES : NO;
    }
    /// <summary>
    /// Converts decimal to string representation.
    /// </summary>
    /// <param name="newValue">Value.</param>
    /// <returns>A string.</returns>
    public static string DecimalToString(decimal newValue)
    {
      return newValue.ToString("F", NFI);
    }

    #endregion Type2Str converters

    /// <summary>
    /// Deserializes UserQueryNamedParameter
    /// </summary>
    /// <param name="np">UserQueryNamedParameter</param>
    /// <returns></returns>
    public static object DeserializeValue(UserQueryNamedParameter np)
    {
      if (np.Value == null)
        return null;
      return DeserializeObjValue(np.Type, np.Value);
    }

    /// <summary>
    /// Serializes value for UserQueryNamedParameter
    /// </summary>
    /// <param name="name">Name</param>
    /// <param name="value">Value</param>
    /// <returns>Serialized value.</returns>
    public static UserQueryNamedParameter Serialize(string name, object value)
    {
      UserQueryNamedParameter p = new UserQueryNamedParameter();
      p.Name = name;
      // Lists become one string joined with "##" and typed "String", e.g. [1,2] gives "1##2"; an
      // empty list gives Value "" and Type "". Element types are lost.
      if (value is IList)
      {
        p.Value = "";
        p.Type = "";
        foreach (object val in ((IEnumerable)value))
        {
          UserQueryNamedParameter item = Serialize(name, val);
          if (p.Value.Length > 0) p.Value += UQPARAM_LISTSEPARATOR;
          p.Value += item.Value;
          p.Type = "String";
        }
        return p;
      }
      else
      {
        p.Value = SerializeObject(value);
        // The CLR short type name, e.g. "Int32" or "Decimal", which DeserializeObjValue matches
        // case-insensitively.
        p.Type = value == null ? "" : value.GetType().Name;
        return p;
      }
    }
  }
}
