/*
 * Protocol kinds; Other is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum ProtocolType
    {
        Other = 0,
        Reproduction = 1,
        Health = 2
    }
}
