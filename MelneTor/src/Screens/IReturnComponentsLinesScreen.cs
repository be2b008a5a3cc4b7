namespace MelneTor.Screens
{
    /// <summary>
    /// Component lines of a production order to return.
    /// </summary>
    public interface IReturnComponentsLinesScreen : IIssueForProductionLinesScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
