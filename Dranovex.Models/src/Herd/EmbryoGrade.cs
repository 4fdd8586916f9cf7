/*
 * Embryo quality grades from Unspecified at 0 to Dead at 4.
 */
namespace Dranovex.Models.Herd
{
    public enum EmbryoGrade
    {
        Unspecified,
        Good,
        Fair,
        Poor,
        Dead
    }
}
