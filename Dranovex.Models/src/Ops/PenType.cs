/*
 * Kinds of pen, numbered from zero with ArtificialInsemination first.
 */
namespace Dranovex.Models.Ops
{
    public enum PenType
    { 
        ArtificialInsemination = 0,
        Bull = 1,
        Calf = 2,
        Dry = 3,
        Hospital = 4,
        Milking = 5,
        User = 6
    }
}
