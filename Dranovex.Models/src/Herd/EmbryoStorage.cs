/*
 * Embryo storage: Fresh is 1 and Frozen 2; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum EmbryoStorage
    {
        Fresh = 1,
        Frozen,
    }
}
