/*
 * Turns a ReproductionCode into the short upper-case label shown for it, such as OK/OPEN for Open
 * or SLD/DIE for SoldOrDead.
 */
namespace Dranovex.Models.Herd
{
    public static class ReproductionCodeExtensions
    {
        public static string ToDescriptiveName(this ReproductionCode value)
        {
            switch (value)
            {
                case ReproductionCode.HeiferCalf:
                    return "HEIFER";
                case ReproductionCode.DoNotBreed:
                    return "NO BRED";
                case ReproductionCode.Fresh:
                    return "FRESH";
                case ReproductionCode.Open:
                    return "OK/OPEN";
                case ReproductionCode.Bred:
                    return "BRED";
                case ReproductionCode.Pregnant:
                    return "PREG";
                case ReproductionCode.Dry:
                    return "DRY";
                case ReproductionCode.SoldOrDead:
                    return "SLD/DIE";
                case ReproductionCode.BullCalf:
                    return "BULLCAF";
                // Any other value, including a number cast to ReproductionCode that names no
                // member, gives an empty string and not an exception, so callers cannot tell an
                // unknown code from one with no label.
                default:
                    return string.Empty;
            }
        }
    }
}
