/*
 * Holds fixed lists of dairy and beef breeds as name and code pairs, a merged list of both, and a
 * lookup from a dairy breed's one-letter code to its two-letter code. The two arrays are built
 * once during type initialization and AllBreeds is derived from them. Static initializers run in
 * textual order, so AllBreeds must stay declared after both lists or it would read null.
 * BreedsMapping is recomputed from DairyBreeds on every read.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Models.Herd
{
    public static class CattleBreeds
    {
        /// <summary>
        /// Several names appear twice, once with a one-character code and once with a two-character
        /// code, and BreedsMapping depends on that pairing. The list is an array exposed as IList,
        /// so Add or Remove throws NotSupportedException, but an element can still be replaced by
        /// index.
        /// </summary>
        public static readonly IList<AnimalBreed> DairyBreeds = new AnimalBreed[]
        {
            new AnimalBreed("AMERICAN LINEBACK", "LD"),
            new AnimalBreed("AYRSHIRE", "A"),
            new AnimalBreed("AYRSHIRE", "AY"),
            new AnimalBreed("BROWN SWISS", "B"),
            new AnimalBreed("BROWN SWISS", "BS"),
            new AnimalBreed("GIROLANDO", "GO"),
            new AnimalBreed("GUERNSEY", "G"),
            new AnimalBreed("GUERNSEY", "GU"),
            new AnimalBreed("HOLSTEIN", "H"),
            new AnimalBreed("HOLSTEIN", "HO"),
            new AnimalBreed("JERSEY", "J"),
            new AnimalBreed("JERSEY", "JE"),
            new AnimalBreed("RED & WHITE HOLSTEIN", "WW"),
            new AnimalBreed("RED SINDHI", "ES"),
            new AnimalBreed("SHORTHORN (Milking)", "M"),
            new AnimalBreed("SHORTHORN (Milking)", "MS"),
            new AnimalBreed("INTERNATIONAL RED DAIRY", "RE"),
            new AnimalBreed("MILKING DEVON", "MD"),
            new AnimalBreed("NORWEGIAN RED AND WHITE", "NR"),
            new AnimalBreed("SWEDISH RED AND WHITE", "SR"),
            new AnimalBreed("DAIRY CROSSBREEDS", "X"),
            new AnimalBreed("DAIRY CROSSBREEDS", "XD"),
            new AnimalBreed("DAIRY x BEEF CROSSBREEDS", "XX")
        };

        /// <summary>
        /// BreedsMapping ignores this list, so the paired FLAMANDE codes F and FA produce no
        /// mapping entry. Entries are matched only through AllBreeds or direct reads.
        /// </summary>
        public static readonly IList<AnimalBreed> BeefBreeds = new AnimalBreed[]
        {
            new AnimalBreed("AMERICAN ABERDEEN", "AD"),
            new AnimalBreed("AFRICANDER", "AF"),
            new AnimalBreed("AMERICAN AKAUSHI", "AA"),
            new AnimalBreed("ANGUS", "AN"),
            new AnimalBreed("ANGUS PLUS", "NP"),
            new AnimalBreed("ANKINA", "AK"),
            new AnimalBreed("ANKOLEWATUSI", "AW"),
            new AnimalBreed("AMERICAN BREED", "AE"),
            new AnimalBreed("AMERICAN BUCKING", "MB"),
            new AnimalBreed("AMERIFAX", "AM"),
            new AnimalBreed("BARZONA", "BA"),
            new AnimalBreed("BEEFALO", "BE"),
            new AnimalBreed("BEEF FRIESIAN", "BF"),
            new AnimalBreed("BEEFMASTER", "BM"),
            new AnimalBreed("BELGIAN BLUE", "BB"),
            new AnimalBreed("BELTED GALLOWAY", "BG"),
            new AnimalBreed("BLACK MAXIMIZER", "BX"),
            new AnimalBreed("BLONDE d'AQUITAINE", "BD"),
            new AnimalBreed("BONSMARA", "NS"),
            new AnimalBreed("BRAFORD", "BO"),
            new AnimalBreed("BRAHMAN", "BR"),
            new AnimalBreed("BRAHMOUSIN", "BI"),
            new AnimalBreed("BRALER", "BL"),
            new AnimalBreed("BRANGUS", "BN"),
            new AnimalBreed("BRAUNVEIH", "BU"),
            new AnimalBreed("BRITISH WHITE", "BW"),
            new AnimalBreed("BROWN SWISS (beef)", "SB"),
            new AnimalBreed("BUELINGO", "BQ"),
            new AnimalBreed("CANADIENNE", "CN"),
            new AnimalBreed("CANCHIM", "CC"),
            new AnimalBreed("CARACU", "CR"),
            new AnimalBreed("CHARBRAY", "CB"),
            new AnimalBreed("CHAROLAIS", "CH"),
            new AnimalBreed("CHI-ANGUS", "CG"),
            new AnimalBreed("CHIANINA", "CA"),
            new AnimalBreed("CHI-MAINE", "CM"),
            new AnimalBreed("DEVON", "DE"),
            new AnimalBreed("DEXTER", "DR"),
            new AnimalBreed("DUTCH BELTED", "DL"),
            new AnimalBreed("ERINGER", "ER"),
            new AnimalBreed("FLAMANDE", "F"),
            new AnimalBreed("FLAMANDE", "FA"),
            new AnimalBreed("FLECKVIEH", "FL"),
            new AnimalBreed("FLORIDA CRACKER", "FC"),
            new AnimalBreed("FRIBOURG", "FR"),
            new AnimalBreed("GALLOWAY", "GA"),
            new AnimalBreed("GELBRAY", "GE"),
            new AnimalBreed("GELBVIEH", "GV"),
            new AnimalBreed("GRAUVIEH", "GI"),
            new AnimalBreed("GRONNINGEN", "GR"),
            new AnimalBreed("GUZERAT", "GZ"),
            new AnimalBreed("GYR (or Gir)", "GY"),
            new AnimalBreed("HAYS CONVERTER", "HC"),
            new AnimalBreed("HEREFORD (black)", "HB"),
            new AnimalBreed("HEREFORD (horned)", "HH"),
            new AnimalBreed("HEREFORD (polled)", "HP"),
            new AnimalBreed("HIGHLAND (Scotch)", "SH"),
            new AnimalBreed("HYBRID (Alberta)", "HY"),
            new AnimalBreed("INDU BRAZIL", "IB"),
            new AnimalBreed("IRISH BLACK", "IK"),
            new AnimalBreed("KOBE (Wagyu)", "KB"),
            new AnimalBreed("LOWLINE", "LO"),
            new AnimalBreed("LIMOUSIN", "LM"),
            new AnimalBreed("LINCOLN RED", "LR"),
            new AnimalBreed("LUING", "LU"),
            new AnimalBreed("MAINE-ANJOU", "MA"),
            new AnimalBreed("MANDALONG SPECIAL", "ML"),
            new AnimalBreed("MARCHIGIANA", "MR"),
            new AnimalBreed("MAREMMANA", "ME"),
            new AnimalBreed("MASHONA", "MH"),
            new AnimalBreed("MEXICAN CORRIENTE", "MC"),
            new AnimalBreed("MINIATURE ZEBU", "MZ"),
            new AnimalBreed("MONTBELIARDE", "MO"),
            new AnimalBreed("MUESE-RHINE-ISSEL", "MI"),
            new AnimalBreed("MURRAH", "MU"),
            new AnimalBreed("MURRAY GREY", "MG"),
            new AnimalBreed("NELLORE", "NE"),
            new AnimalBreed("NORMANDE", "NO"),
            new AnimalBreed("PARTHENAISE", "PA"),
            new AnimalBreed("PIEDMONTESE", "PI"),
            new AnimalBreed("PINZGAUER", "PZ"),
            new AnimalBreed("RANGER", "RA"),
            new AnimalBreed("RED ANGUS", "AR"),
            new AnimalBreed("RED BRAHMAN", "RR"),
            new AnimalBreed("RED BRANGUS", "RB"),
            new AnimalBreed("RED DANE", "RD"),
            new AnimalBreed("RED POLL", "RP"),
            new AnimalBreed("ROMAGNOLA", "RN"),
            new AnimalBreed("ROMOSINUANO", "RS"),
            new AnimalBreed("ROTBUNTE", "RO"),
            new AnimalBreed("SAHIWAL", "SW"),
            new AnimalBreed("SALERS", "SA"),
            new AnimalBreed("SANTA GERTRUDIS", "SG"),
            new AnimalBreed("SENEPOL", "SE"),
            new AnimalBreed("SHORTHORN (beef Scotch)", "SS"),
            new AnimalBreed("SHORTHORN (Polled)", "SP"),
            new AnimalBreed("SHORTHORN (Illwara)", "IS"),
            new AnimalBreed("SIMBRAH", "SI"),
            new AnimalBreed("SIMMENTAL", "SM"),
            new AnimalBreed("SOUTH DEVON", "DS"),
            new AnimalBreed("SOUTH POLL", "OP"),
            new AnimalBreed("SPECKLE PARK", "SK"),
            new AnimalBreed("SUSSEX", "SX"),
            new AnimalBreed("TABAPUA", "TB"),
            new AnimalBreed("TARENTAISE", "TA"),
            new AnimalBreed("TAURINDICUS", "TN"),
            new AnimalBreed("TEXAS LONGHORN", "TL"),
            new AnimalBreed("TULI", "TI"),
            new AnimalBreed("WELSH BLACK", "WB"),
            new AnimalBreed("WEST FLEMISH RED", "WF"),
            new AnimalBreed("WHITE ANGUS (Ona)", "WA"),
            new AnimalBreed("WHITE PARK", "WP"),
            new AnimalBreed("CROSSBREEDS (TWINNER)", "XT"),
            new AnimalBreed("BEEF CROSSBREEDS", "XB")
        };

        /// <summary>
        /// Union yields dairy entries first, then beef entries, and drops any entry equal to one
        /// already seen under AnimalBreed's equality. ToList copies the result once, so a later
        /// replacement by index in either source array is not reflected here.
        /// </summary>
        public static readonly IList<AnimalBreed> AllBreeds = DairyBreeds.Union(BeefBreeds).ToList();
        
        /// <summary>
        /// Each read builds a new dictionary. Dairy breeds are grouped by exact, case-sensitive
        /// name, and only names with more than one entry are kept. Example: HOLSTEIN has H and HO,
        /// giving H mapped to HO; the current list yields seven pairs, keyed A, B, G, H, J, M and
        /// X.
        /// </summary>
        public static Dictionary<string, string> BreedsMapping =>
            DairyBreeds
                .ToLookup(breed => breed.Name)
                .Where(breeds => breeds.Count() > 1)
                .Select(breeds =>
                {
                    // First throws InvalidOperationException if a duplicated name has no
                    // one-character code. ToDictionary throws ArgumentException if two names share
                    // the same one-character code.
                    string shortForm = breeds.First(breed => breed.BreedCode.Length == 1).BreedCode;
                    // If a name has more than one multi-character code, the first one in list
                    // order wins.
                    string longForm = breeds.First(breed => breed.BreedCode.Length > 1).BreedCode;
                    return (shortForm, longForm);
                })
                .ToDictionary(tuple => tuple.shortForm, tuple => tuple.longForm);
    }
}
