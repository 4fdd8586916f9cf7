/*
 * Marks a product inventory operation as a delivery (0) or a pickup (1).
 */
namespace Dranovex.Models.Feed
{
    public enum ProductInventoryOperationType
    {
        Delivery,
        Pickup
    }
}
