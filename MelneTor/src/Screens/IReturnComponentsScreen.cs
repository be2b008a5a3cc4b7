namespace MelneTor.Screens
{
    /// <summary>
    /// Search screen for production orders whose components are returned.
    /// </summary>
    public interface IReturnComponentsScreen : IIssueForProductionScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
