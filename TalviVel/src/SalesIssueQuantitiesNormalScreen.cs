using MelneTor.Screens;

namespace TalviVel.Screens
{
    public partial class SalesIssueQuantitiesNormalScreen : QuantitiesNormalBaseScreen, ISalesIssueQuantitiesNormalScreen
    {
    }
}
