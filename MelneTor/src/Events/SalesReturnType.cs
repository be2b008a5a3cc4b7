/*
 * Enumerates two sales return kinds: based on a delivery, or by request.
 */
namespace MelneTor.Events
{
    public enum SalesReturnType
    {
        BasedOnDelivery,
        ByRequest
    }
}
