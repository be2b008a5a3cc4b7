namespace MelneTor.Screens
{
    /// <summary>
    /// Shows the details of the selected sales document before its lines.
    /// </summary>
    public interface ISalesIssueDetailsScreen : ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
