/*
 * Synch program kinds: PreSynch is 0 and PostBreeding 1.
 */
namespace Dranovex.Models.Herd
{
    public enum OvSynchType
    {
        PreSynch = 0,
        PostBreeding
    }
}
