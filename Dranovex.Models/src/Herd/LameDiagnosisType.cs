/*
 * Lameness diagnoses numbered from WhiteLineLesionAbscess at 1 to Other at 21, all implicit after
 * the first, so inserting a member before Other renumbers it and every one after; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum LameDiagnosisType
    {
        WhiteLineLesionAbscess = 1,
        SoleUlcer,
        SoleHemorrhage,
        ToeUlcer,
        CorkscrewClaw,
        HorizontalFissure,
        VerticalFissure,
        AxialFissure,
        InterdigitalHyperplasia,
        ThinSole,
        DigitalDermatitisMScoring,
        HeelErosion,
        InterdigitalDermatitis,
        FootRot,
        Puncture,
        LimbDamage,
        InterdigitalOverGrowth,
        SoleFractureHeelUlcer,
        JointInfectionSurgery,
        WallUlcerHemorrhage,
        Other
    }
}
