/*
 * Ways to match a search string against cows; Default has the value 0.
 */
namespace Dranovex.Mobile.Domain.Search
{
    public enum CowSearchPattern
    {
        Default,
        Bname,
        DotId,
        ReverseDotId,
        ControlNumber,
        VisibleId,
        IsoId,
        ElectronicId
    }
}
