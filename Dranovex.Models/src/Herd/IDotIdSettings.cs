/*
 * Exposes a read-only factor and a reverse flag for dot ids.
 */
namespace Dranovex.Models.Herd
{
    public interface IDotIdSettings {
        int DotIdFactor { get; }
        bool ReverseDotId { get; }
    }
}
