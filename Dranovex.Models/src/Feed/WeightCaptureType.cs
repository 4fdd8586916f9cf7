/*
 * Whether a weight was typed in (0) or captured automatically (1).
 */
namespace Dranovex.Models.Feed
{
    public enum WeightCaptureType
    {
        ManualEntry,
        Automatic
    }
}
