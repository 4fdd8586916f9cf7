/*
 * Embryo development stages declared in order, from Unspecified at 0 to ExpandedHatchedBlastocyst
 * at 9.
 */
namespace Dranovex.Models.Herd
{
    public enum EmbryoStage
    {
        Unspecified,
        Unfertilized,
        SimpleCelled,
        EarlyMorula,
        Morula,
        EarlyBlastocyst,
        Blastocyst,
        ExpandedBlastocyst,
        HatchedBlastocyst,
        ExpandedHatchedBlastocyst
    }
}
