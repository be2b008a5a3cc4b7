namespace MelneTor.Screens
{
    /// <summary>
    /// Normal (no batch or serial) quantity entry for a delivery line.
    /// </summary>
    public interface ICreateDeliveryQuantitiesNormalScreen : IQuantitiesNormalBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
