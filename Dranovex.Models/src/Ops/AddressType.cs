/*
 * Kinds of address; Undefined is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum AddressType
    {
        Undefined = 0,
        Default = 1,
        Shipping = 2,
        Billing = 3,
        Main = 4
    }
}
