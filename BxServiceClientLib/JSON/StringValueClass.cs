namespace BxServiceClientLib.JSON
{
  /// <summary>
  /// A string answer of the service, wrapped in an object so that it travels as JSON.
  /// </summary>
  public class StringValueClass
  {
    public string Value { get; set; }
  }
}
