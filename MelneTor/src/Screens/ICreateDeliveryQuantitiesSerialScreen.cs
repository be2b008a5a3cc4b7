namespace MelneTor.Screens
{
    /// <summary>
    /// Serial quantity entry for a delivery line.
    /// </summary>
    public interface ICreateDeliveryQuantitiesSerialScreen : IQuantitiesSerialBaseScreen, ILMSScreen, AppLogicBaseCustomization.IMScreenCustomizationServices
    {
    }
}
