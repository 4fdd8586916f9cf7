/*
 * Turns a ReproductionCode into a short uppercase label for display.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public static class ReproductionCodeExtensions
    {
        public static string ToDescriptiveName(this ReproductionCode value)
        {
            // Nine codes have labels; for example ReproductionCode.Open returns "OK/OPEN" and
            // ReproductionCode.Pregnant returns "PREG".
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
                // Any value not listed, including an undefined number cast to the enum, returns an
                // empty string rather than throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
