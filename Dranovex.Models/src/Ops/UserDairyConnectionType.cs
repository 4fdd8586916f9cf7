/*
 * User-dairy connection buckets, implicitly numbered zero to three in declared order.
 */
namespace Dranovex.Models.Ops
{
    public enum UserDairyConnectionType
    {
        None,
        One,
        Two,
        ThreePlus
    }
}
