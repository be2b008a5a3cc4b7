namespace BXMobileClientFramework.UI
{
    /// <summary>
    /// Sends keystrokes ("{TAB}", "+{TAB}", "{ENTER}", text) to the focused control.
    /// </summary>
    public static class SendKeys
    {
        public static void Send(string keys)
        {
            System.Windows.Forms.SendKeys.Send(keys);
        }
    }
}
