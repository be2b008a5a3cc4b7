namespace MelneTor.Screens
{
    /// <summary>
    /// Batch quantity entry for a delivery line.
    /// </summary>
    public interface ICreateDeliveryQuantitiesBatchScreen : IQuantitiesBatchBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
