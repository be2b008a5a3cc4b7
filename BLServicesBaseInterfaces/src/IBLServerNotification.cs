/*
 * Declares one parameterless Quit member for implementers to supply.
 */
namespace BLServicesBaseInterfaces
{
    public interface IBLServerNotification
    {
        void Quit();
    }
}
