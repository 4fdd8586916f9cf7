/*
 * Calf outcome byte built from the bits IsMale 1, IsSold 2 and IsDead 4, so DeadSoldMale at 7 sets
 * all three.
 */
namespace Dranovex.Models.Herd
{
    public enum FreshEventCalfInfo : byte
    {
        LiveKeptFemale = 0,
        LiveKeptMale = 1,
        IsMale = 1,

        LiveSoldFemale = 2,
        LiveSoldMale = 3,
        IsSold = 2,

        DeadKeptFemale = 4,
        DeadSoldMale = 7,
        IsDead = 4
    }
}
