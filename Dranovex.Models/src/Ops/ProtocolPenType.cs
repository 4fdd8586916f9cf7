/*
 * Protocol pen kinds; Hospital is the only kind besides Undefined.
 */
namespace Dranovex.Models.Ops
{
    public enum ProtocolPenType
    {
        Undefined = 0,
        Hospital = 1
    }
}
