/*
 * States of an order, which Entity Framework stores as integers.
 */
namespace WebStore.Domain.Entities.Enum
{
    public enum OrderStatus
    {
        ToRealized,
        Realized,
        Rejected
    }
}
