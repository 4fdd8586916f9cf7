/*
 * API style; Rest is zero, so it is the default value.
 */
namespace Dranovex.Models.Ops
{
    public enum ApiType
    {
        Rest = 0,
        Soap = 1
    }
}
