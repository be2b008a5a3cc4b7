namespace BXMobileClientFrameworkWM6.UI
{
    /// <summary>
    /// An entry of a screen's options menu: the caption shown and the ID passed to OnOptionClicked.
    /// </summary>
    public class OptionItem
    {
        public string Caption { get; set; }
        public int ID { get; set; }

        public enum PredefinedOptions
        {
            Back = 1
        }
    }
}
