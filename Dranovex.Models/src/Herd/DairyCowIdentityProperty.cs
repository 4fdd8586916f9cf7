/*
 * Identity fields with fixed numbers; CowNumber, IsoId, ElectronicId and ControlNumber equal
 * SacredItemNumber ID, REG, EID and CNTL.
 */
namespace Dranovex.Models.Herd
{
    public enum DairyCowIdentityProperty
    {
        CowNumber = 1,
        CowName = 2012,
        ControlNumber = 24,
        VisibleId = 2041,
        IsoId = 4,
        ElectronicId = 5
    }
}
