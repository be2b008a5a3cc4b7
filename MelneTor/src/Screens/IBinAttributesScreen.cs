namespace MelneTor.Screens
{
    /// <summary>
    /// Reads the user fields of a bin location and saves them.
    /// </summary>
    public interface IBinAttributesScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
