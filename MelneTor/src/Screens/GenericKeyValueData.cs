namespace MelneTor.Screens
{
    /// <summary>
    /// One entry of the generic selection list: the key/value pair and the texts the list shows
    /// and searches.
    /// </summary>
    public class GenericKeyValueData
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string UIKey { get; set; }
        public string UIValue { get; set; }
    }
}
