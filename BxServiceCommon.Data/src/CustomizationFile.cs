/*
 * Holds a file's name, content type, change time and raw bytes. Contents keeps the array reference
 * as given, so later edits to that array show through the property; an unset DateChanged is
 * DateTime.MinValue.
 */
namespace BxServiceCommon.Data
{
  public class CustomizationFile
  {
    private string _Filename;
    private string _ContentType;
    private System.DateTime _DateChanged;
    private byte[] _Contents;

    public string Filename
    {
      get { return _Filename; }
      set { _Filename = value; }
    }

    public string ContentType
    {
      get { return _ContentType; }
      set { _ContentType = value; }
    }

    public System.DateTime DateChanged
    {
      get { return _DateChanged; }
      set { _DateChanged = value; }
    }

    public byte[] Contents
    {
      get { return _Contents; }
      set { _Contents = value; }
    }
  }
}
