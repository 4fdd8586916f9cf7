/*
 * Rewrites an identifier that starts with a country code so that the code appears in a chosen
 * form: two letters, three letters, or the Number value from a fixed in-memory country table. The
 * public methods screen the input, then pass it to a translator that tries a three-letter pattern,
 * a two-letter pattern and a three-digit pattern in that order, and the first pattern that matches
 * decides the outcome. Each match splits the input into a country part and a digit run, looks the
 * country up, and rebuilds the id with the wanted code in front. Every member is static and shares
 * only the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dranovex.Models.Ops {
    /// <summary>
    /// Holds no instance state, so every method can be called in any order without setting anything
    /// up first.
    /// </summary>
    public class IsoIdHelper {
        /// <summary>
        /// Each entry links a three-character Number, a three-letter code and a two-letter code,
        /// and lookups compare input with all three fields, ignoring case. Three entries hold
        /// letters in Number, the same letters as their IsoCode3, so the Numeric format gives
        /// letters for them.
        /// </summary>
        private static readonly List<IsoCountry> IsoCountries = new List<IsoCountry> {
        //http://www.current-iso-codes.info/
        new IsoCountry { Number = "004", IsoCode3 = "AFG", IsoCode2 = "AF" },
        new IsoCountry { Number = "008", IsoCode3 = "ALB", IsoCode2 = "AL" },
        new IsoCountry { Number = "012", IsoCode3 = "DZA", IsoCode2 = "DZ" },
        new IsoCountry { Number = "016", IsoCode3 = "ASM", IsoCode2 = "AS" },
        new IsoCountry { Number = "020", IsoCode3 = "AND", IsoCode2 = "AD" },
        new IsoCountry { Number = "024", IsoCode3 = "AGO", IsoCode2 = "AO" },
        new IsoCountry { Number = "660", IsoCode3 = "AIA", IsoCode2 = "AI" },
        new IsoCountry { Number = "010", IsoCode3 = "ATA", IsoCode2 = "AQ" },
        new IsoCountry { Number = "028", IsoCode3 = "ATG", IsoCode2 = "AG" },
        new IsoCountry { Number = "032", IsoCode3 = "ARG", IsoCode2 = "AR" },
        new IsoCountry { Number = "051", IsoCode3 = "ARM", IsoCode2 = "AM" },
        new IsoCountry { Number = "533", IsoCode3 = "ABW", IsoCode2 = "AW" },
        new IsoCountry { Number = "036", IsoCode3 = "AUS", IsoCode2 = "AU" },
        new IsoCountry { Number = "040", IsoCode3 = "AUT", IsoCode2 = "AT" },
        new IsoCountry { Number = "031", IsoCode3 = "AZE", IsoCode2 = "AZ" },
        new IsoCountry { Number = "044", IsoCode3 = "BHS", IsoCode2 = "BS" },
        new IsoCountry { Number = "048", IsoCode3 = "BHR", IsoCode2 = "BH" },
        new IsoCountry { Number = "050", IsoCode3 = "BGD", IsoCode2 = "BD" },
        new IsoCountry { Number = "052", IsoCode3 = "BRB", IsoCode2 = "BB" },
        new IsoCountry { Number = "112", IsoCode3 = "BLR", IsoCode2 = "BY" },
        new IsoCountry { Number = "056", IsoCode3 = "BEL", IsoCode2 = "BE" },
        new IsoCountry { Number = "084", IsoCode3 = "BLZ", IsoCode2 = "BZ" },
        new IsoCountry { Number = "204", IsoCode3 = "BEN", IsoCode2 = "BJ" },
        new IsoCountry { Number = "060", IsoCode3 = "BMU", IsoCode2 = "BM" },
        new IsoCountry { Number = "064", IsoCode3 = "BTN", IsoCode2 = "BT" },
        new IsoCountry { Number = "068", IsoCode3 = "BOL", IsoCode2 = "BO" },
        new IsoCountry { Number = "070", IsoCode3 = "BIH", IsoCode2 = "BA" },
        new IsoCountry { Number = "072", IsoCode3 = "BWA", IsoCode2 = "BW" },
        new IsoCountry { Number = "074", IsoCode3 = "BVT", IsoCode2 = "BV" },
        new IsoCountry { Number = "076", IsoCode3 = "BRA", IsoCode2 = "BR" },
        new IsoCountry { Number = "086", IsoCode3 = "IOT", IsoCode2 = "IO" },
        new IsoCountry { Number = "096", IsoCode3 = "BRN", IsoCode2 = "BN" },
        new IsoCountry { Number = "100", IsoCode3 = "BGR", IsoCode2 = "BG" },
        new IsoCountry { Number = "854", IsoCode3 = "BFA", IsoCode2 = "BF" },
        new IsoCountry { Number = "108", IsoCode3 = "BDI", IsoCode2 = "BI" },
        new IsoCountry { Number = "116", IsoCode3 = "KHM", IsoCode2 = "KH" },
        new IsoCountry { Number = "120", IsoCode3 = "CMR", IsoCode2 = "CM" },
        new IsoCountry { Number = "124", IsoCode3 = "CAN", IsoCode2 = "CA" },
        new IsoCountry { Number = "132", IsoCode3 = "CPV", IsoCode2 = "CV" },
        new IsoCountry { Number = "136", IsoCode3 = "CYM", IsoCode2 = "KY" },
        new IsoCountry { Number = "140", IsoCode3 = "CAF", IsoCode2 = "CF" },
        new IsoCountry { Number = "148", IsoCode3 = "TCD", IsoCode2 = "TD" },
        new IsoCountry { Number = "152", IsoCode3 = "CHL", IsoCode2 = "CL" },
        new IsoCountry { Number = "156", IsoCode3 = "CHN", IsoCode2 = "CN" },
        new IsoCountry { Number = "162", IsoCode3 = "CXR", IsoCode2 = "CX" },
        new IsoCountry { Number = "166", IsoCode3 = "CCK", IsoCode2 = "CC" },
        new IsoCountry { Number = "170", IsoCode3 = "COL", IsoCode2 = "CO" },
        new IsoCountry { Number = "174", IsoCode3 = "COM", IsoCode2 = "KM" },
        new IsoCountry { Number = "178", IsoCode3 = "COG", IsoCode2 = "CG" },
        new IsoCountry { Number = "184", IsoCode3 = "COK", IsoCode2 = "CK" },
        new IsoCountry { Number = "188", IsoCode3 = "CRI", IsoCode2 = "CR" },
        new IsoCountry { Number = "384", IsoCode3 = "CIV", IsoCode2 = "CI" },
        new IsoCountry { Number = "191", IsoCode3 = "HRV", IsoCode2 = "HR" },
        new IsoCountry { Number = "192", IsoCode3 = "CUB", IsoCode2 = "CU" },
        new IsoCountry { Number = "196", IsoCode3 = "CYP", IsoCode2 = "CY" },
        new IsoCountry { Number = "203", IsoCode3 = "CZE", IsoCode2 = "CZ" },
        new IsoCountry { Number = "208", IsoCode3 = "DNK", IsoCode2 = "DK" },
        new IsoCountry { Number = "262", IsoCode3 = "DJI", IsoCode2 = "DJ" },
        new IsoCountry { Number = "212", IsoCode3 = "DMA", IsoCode2 = "DM" },
        new IsoCountry { Number = "214", IsoCode3 = "DOM", IsoCode2 = "DO" },
        new IsoCountry { Number = "TMP", IsoCode3 = "TMP", IsoCode2 = "TP" },
        new IsoCountry { Number = "218", IsoCode3 = "ECU", IsoCode2 = "EC" },
        new IsoCountry { Number = "818", IsoCode3 = "EGY", IsoCode2 = "EG" },
        new IsoCountry { Number = "222", IsoCode3 = "SLV", IsoCode2 = "SV" },
        new IsoCountry { Number = "226", IsoCode3 = "GNQ", IsoCode2 = "GQ" },
        new IsoCountry { Number = "232", IsoCode3 = "ERI", IsoCode2 = "ER" },
        new IsoCountry { Number = "233", IsoCode3 = "EST", IsoCode2 = "EE" },
        new IsoCountry { Number = "231", IsoCode3 = "ETH", IsoCode2 = "ET" },
        new IsoCountry { Number = "238", IsoCode3 = "FLK", IsoCode2 = "FK" },
        new IsoCountry { Number = "234", IsoCode3 = "FRO", IsoCode2 = "FO" },
        new IsoCountry { Number = "242", IsoCode3 = "FJI", IsoCode2 = "FJ" },
        new IsoCountry { Number = "246", IsoCode3 = "FIN", IsoCode2 = "FI" },
        new IsoCountry { Number = "250", IsoCode3 = "FRA", IsoCode2 = "FR" },
        new IsoCountry { Number = "249", IsoCode3 = "FXX", IsoCode2 = "FX" },
        new IsoCountry { Number = "254", IsoCode3 = "GUF", IsoCode2 = "GF" },
        new IsoCountry { Number = "258", IsoCode3 = "PYF", IsoCode2 = "PF" },
        new IsoCountry { Number = "260", IsoCode3 = "ATF", IsoCode2 = "TF" },
        new IsoCountry { Number = "266", IsoCode3 = "GAB", IsoCode2 = "GA" },
        new IsoCountry { Number = "270", IsoCode3 = "GMB", IsoCode2 = "GM" },
        new IsoCountry { Number = "268", IsoCode3 = "GEO", IsoCode2 = "GE" },
        new IsoCountry { Number = "276", IsoCode3 = "DEU", IsoCode2 = "DE" },
        new IsoCountry { Number = "288", IsoCode3 = "GHA", IsoCode2 = "GH" },
        new IsoCountry { Number = "292", IsoCode3 = "GIB", IsoCode2 = "GI" },
        new IsoCountry { Number = "300", IsoCode3 = "GRC", IsoCode2 = "GR" },
        new IsoCountry { Number = "304", IsoCode3 = "GRL", IsoCode2 = "GL" },
        new IsoCountry { Number = "308", IsoCode3 = "GRD", IsoCode2 = "GD" },
        new IsoCountry { Number = "312", IsoCode3 = "GLP", IsoCode2 = "GP" },
        new IsoCountry { Number = "316", IsoCode3 = "GUM", IsoCode2 = "GU" },
        new IsoCountry { Number = "320", IsoCode3 = "GTM", IsoCode2 = "GT" },
        new IsoCountry { Number = "324", IsoCode3 = "GIN", IsoCode2 = "GN" },
        new IsoCountry { Number = "624", IsoCode3 = "GNB", IsoCode2 = "GW" },
        new IsoCountry { Number = "328", IsoCode3 = "GUY", IsoCode2 = "GY" },
        new IsoCountry { Number = "332", IsoCode3 = "HTI", IsoCode2 = "HT" },
        new IsoCountry { Number = "334", IsoCode3 = "HMD", IsoCode2 = "HM" },
        new IsoCountry { Number = "336", IsoCode3 = "VAT", IsoCode2 = "VA" },
        new IsoCountry { Number = "340", IsoCode3 = "HND", IsoCode2 = "HN" },
        new IsoCountry { Number = "344", IsoCode3 = "HKG", IsoCode2 = "HK" },
        new IsoCountry { Number = "348", IsoCode3 = "HUN", IsoCode2 = "HU" },
        new IsoCountry { Number = "352", IsoCode3 = "ISL", IsoCode2 = "IS" },
        new IsoCountry { Number = "356", IsoCode3 = "IND", IsoCode2 = "IN" },
        new IsoCountry { Number = "360", IsoCode3 = "IDN", IsoCode2 = "ID" },
        new IsoCountry { Number = "364", IsoCode3 = "IRN", IsoCode2 = "IR" },
        new IsoCountry { Number = "368", IsoCode3 = "IRQ", IsoCode2 = "IQ" },
        new IsoCountry { Number = "372", IsoCode3 = "IRL", IsoCode2 = "IE" },
        new IsoCountry { Number = "376", IsoCode3 = "ISR", IsoCode2 = "IL" },
        new IsoCountry { Number = "380", IsoCode3 = "ITA", IsoCode2 = "IT" },
        new IsoCountry { Number = "388", IsoCode3 = "JAM", IsoCode2 = "JM" },
        new IsoCountry { Number = "392", IsoCode3 = "JPN", IsoCode2 = "JP" },
        new IsoCountry { Number = "400", IsoCode3 = "JOR", IsoCode2 = "JO" },
        new IsoCountry { Number = "398", IsoCode3 = "KAZ", IsoCode2 = "KZ" },
        new IsoCountry { Number = "404", IsoCode3 = "KEN", IsoCode2 = "KE" },
        new IsoCountry { Number = "296", IsoCode3 = "KIR", IsoCode2 = "KI" },
        new IsoCountry { Number = "408", IsoCode3 = "PRK", IsoCode2 = "KP" },
        new IsoCountry { Number = "410", IsoCode3 = "KOR", IsoCode2 = "KR" },
        new IsoCountry { Number = "414", IsoCode3 = "KWT", IsoCode2 = "KW" },
        new IsoCountry { Number = "417", IsoCode3 = "KGZ", IsoCode2 = "KG" },
        new IsoCountry { Number = "418", IsoCode3 = "LAO", IsoCode2 = "LA" },
        new IsoCountry { Number = "428", IsoCode3 = "LVA", IsoCode2 = "LV" },
        new IsoCountry { Number = "422", IsoCode3 = "LBN", IsoCode2 = "LB" },
        new IsoCountry { Number = "426", IsoCode3 = "LSO", IsoCode2 = "LS" },
        new IsoCountry { Number = "430", IsoCode3 = "LBR", IsoCode2 = "LR" },
        new IsoCountry { Number = "434", IsoCode3 = "LBY", IsoCode2 = "LY" },
        new IsoCountry { Number = "438", IsoCode3 = "LIE", IsoCode2 = "LI" },
        new IsoCountry { Number = "440", IsoCode3 = "LTU", IsoCode2 = "LT" },
        new IsoCountry { Number = "442", IsoCode3 = "LUX", IsoCode2 = "LU" },
        new IsoCountry { Number = "446", IsoCode3 = "MAC", IsoCode2 = "MO" },
        new IsoCountry { Number = "807", IsoCode3 = "MKD", IsoCode2 = "MK" },
        new IsoCountry { Number = "450", IsoCode3 = "MDG", IsoCode2 = "MG" },
        new IsoCountry { Number = "454", IsoCode3 = "MWI", IsoCode2 = "MW" },
        new IsoCountry { Number = "458", IsoCode3 = "MYS", IsoCode2 = "MY" },
        new IsoCountry { Number = "462", IsoCode3 = "MDV", IsoCode2 = "MV" },
        new IsoCountry { Number = "466", IsoCode3 = "MLI", IsoCode2 = "ML" },
        new IsoCountry { Number = "470", IsoCode3 = "MLT", IsoCode2 = "MT" },
        new IsoCountry { Number = "584", IsoCode3 = "MHL", IsoCode2 = "MH" },
        new IsoCountry { Number = "474", IsoCode3 = "MTQ", IsoCode2 = "MQ" },
        new IsoCountry { Number = "478", IsoCode3 = "MRT", IsoCode2 = "MR" },
        new IsoCountry { Number = "480", IsoCode3 = "MUS", IsoCode2 = "MU" },
        new IsoCountry { Number = "175", IsoCode3 = "MYT", IsoCode2 = "YT" },
        new IsoCountry { Number = "484", IsoCode3 = "MEX", IsoCode2 = "MX" },
        new IsoCountry { Number = "583", IsoCode3 = "FSM", IsoCode2 = "FM" },
        new IsoCountry { Number = "498", IsoCode3 = "MDA", IsoCode2 = "MD" },
        new IsoCountry { Number = "492", IsoCode3 = "MCO", IsoCode2 = "MC" },
        new IsoCountry { Number = "496", IsoCode3 = "MNG", IsoCode2 = "MN" },
        new IsoCountry { Number = "500", IsoCode3 = "MSR", IsoCode2 = "MS" },
        new IsoCountry { Number = "504", IsoCode3 = "MAR", IsoCode2 = "MA" },
        new IsoCountry { Number = "508", IsoCode3 = "MOZ", IsoCode2 = "MZ" },
        new IsoCountry { Number = "104", IsoCode3 = "MMR", IsoCode2 = "MM" },
        new IsoCountry { Number = "516", IsoCode3 = "NAM", IsoCode2 = "NA" },
        new IsoCountry { Number = "520", IsoCode3 = "NRU", IsoCode2 = "NR" },
        new IsoCountry { Number = "524", IsoCode3 = "NPL", IsoCode2 = "NP" },
        new IsoCountry { Number = "528", IsoCode3 = "NLD", IsoCode2 = "NL" },
        new IsoCountry { Number = "530", IsoCode3 = "ANT", IsoCode2 = "AN" },
        new IsoCountry { Number = "540", IsoCode3 = "NCL", IsoCode2 = "NC" },
        new IsoCountry { Number = "554", IsoCode3 = "NZL", IsoCode2 = "NZ" },
        new IsoCountry { Number = "558", IsoCode3 = "NIC", IsoCode2 = "NI" },
        new IsoCountry { Number = "562", IsoCode3 = "NER", IsoCode2 = "NE" },
        new IsoCountry { Number = "566", IsoCode3 = "NGA", IsoCode2 = "NG" },
        new IsoCountry { Number = "570", IsoCode3 = "NIU", IsoCode2 = "NU" },
        new IsoCountry { Number = "574", IsoCode3 = "NFK", IsoCode2 = "NF" },
        new IsoCountry { Number = "580", IsoCode3 = "MNP", IsoCode2 = "MP" },
        new IsoCountry { Number = "578", IsoCode3 = "NOR", IsoCode2 = "NO" },
        new IsoCountry { Number = "512", IsoCode3 = "OMN", IsoCode2 = "OM" },
        new IsoCountry { Number = "586", IsoCode3 = "PAK", IsoCode2 = "PK" },
        new IsoCountry { Number = "585", IsoCode3 = "PLW", IsoCode2 = "PW" },
        new IsoCountry { Number = "591", IsoCode3 = "PAN", IsoCode2 = "PA" },
        new IsoCountry { Number = "598", IsoCode3 = "PNG", IsoCode2 = "PG" },
        new IsoCountry { Number = "600", IsoCode3 = "PRY", IsoCode2 = "PY" },
        new IsoCountry { Number = "604", IsoCode3 = "PER", IsoCode2 = "PE" },
        new IsoCountry { Number = "608", IsoCode3 = "PHL", IsoCode2 = "PH" },
        new IsoCountry { Number = "612", IsoCode3 = "PCN", IsoCode2 = "PN" },
        new IsoCountry { Number = "616", IsoCode3 = "POL", IsoCode2 = "PL" },
        new IsoCountry { Number = "620", IsoCode3 = "PRT", IsoCode2 = "PT" },
        new IsoCountry { Number = "630", IsoCode3 = "PRI", IsoCode2 = "PR" },
        new IsoCountry { Number = "634", IsoCode3 = "QAT", IsoCode2 = "QA" },
        new IsoCountry { Number = "638", IsoCode3 = "REU", IsoCode2 = "RE" },
        new IsoCountry { Number = "ROM", IsoCode3 = "ROM", IsoCode2 = "RO" },
        new IsoCountry { Number = "643", IsoCode3 = "RUS", IsoCode2 = "RU" },
        new IsoCountry { Number = "646", IsoCode3 = "RWA", IsoCode2 = "RW" },
        new IsoCountry { Number = "659", IsoCode3 = "KNA", IsoCode2 = "KN" },
        new IsoCountry { Number = "662", IsoCode3 = "LCA", IsoCode2 = "LC" },
        new IsoCountry { Number = "670", IsoCode3 = "VCT", IsoCode2 = "VC" },
        new IsoCountry { Number = "882", IsoCode3 = "WSM", IsoCode2 = "WS" },
        new IsoCountry { Number = "674", IsoCode3 = "SMR", IsoCode2 = "SM" },
        new IsoCountry { Number = "678", IsoCode3 = "STP", IsoCode2 = "ST" },
        new IsoCountry { Number = "682", IsoCode3 = "SAU", IsoCode2 = "SA" },
        new IsoCountry { Number = "686", IsoCode3 = "SEN", IsoCode2 = "SN" },
        new IsoCountry { Number = "690", IsoCode3 = "SYC", IsoCode2 = "SC" },
        new IsoCountry { Number = "694", IsoCode3 = "SLE", IsoCode2 = "SL" },
        new IsoCountry { Number = "702", IsoCode3 = "SGP", IsoCode2 = "SG" },
        new IsoCountry { Number = "703", IsoCode3 = "SVK", IsoCode2 = "SK" },
        new IsoCountry { Number = "705", IsoCode3 = "SVN", IsoCode2 = "SI" },
        new IsoCountry { Number = "090", IsoCode3 = "SLB", IsoCode2 = "SB" },
        new IsoCountry { Number = "706", IsoCode3 = "SOM", IsoCode2 = "SO" },
        new IsoCountry { Number = "710", IsoCode3 = "ZAF", IsoCode2 = "ZA" },
        new IsoCountry { Number = "239", IsoCode3 = "SGS", IsoCode2 = "GS" },
        new IsoCountry { Number = "724", IsoCode3 = "ESP", IsoCode2 = "ES" },
        new IsoCountry { Number = "144", IsoCode3 = "LKA", IsoCode2 = "LK" },
        new IsoCountry { Number = "654", IsoCode3 = "SHN", IsoCode2 = "SH" },
        new IsoCountry { Number = "666", IsoCode3 = "SPM", IsoCode2 = "PM" },
        new IsoCountry { Number = "736", IsoCode3 = "SDN", IsoCode2 = "SD" },
        new IsoCountry { Number = "740", IsoCode3 = "SUR", IsoCode2 = "SR" },
        new IsoCountry { Number = "744", IsoCode3 = "SJM", IsoCode2 = "SJ" },
        new IsoCountry { Number = "748", IsoCode3 = "SWZ", IsoCode2 = "SZ" },
        new IsoCountry { Number = "752", IsoCode3 = "SWE", IsoCode2 = "SE" },
        new IsoCountry { Number = "756", IsoCode3 = "CHE", IsoCode2 = "CH" },
        new IsoCountry { Number = "760", IsoCode3 = "SYR", IsoCode2 = "SY" },
        new IsoCountry { Number = "158", IsoCode3 = "TWN", IsoCode2 = "TW" },
        new IsoCountry { Number = "762", IsoCode3 = "TJK", IsoCode2 = "TJ" },
        new IsoCountry { Number = "834", IsoCode3 = "TZA", IsoCode2 = "TZ" },
        new IsoCountry { Number = "764", IsoCode3 = "THA", IsoCode2 = "TH" },
        new IsoCountry { Number = "768", IsoCode3 = "TGO", IsoCode2 = "TG" },
        new IsoCountry { Number = "772", IsoCode3 = "TKL", IsoCode2 = "TK" },
        new IsoCountry { Number = "776", IsoCode3 = "TON", IsoCode2 = "TO" },
        new IsoCountry { Number = "780", IsoCode3 = "TTO", IsoCode2 = "TT" },
        new IsoCountry { Number = "788", IsoCode3 = "TUN", IsoCode2 = "TN" },
        new IsoCountry { Number = "792", IsoCode3 = "TUR", IsoCode2 = "TR" },
        new IsoCountry { Number = "795", IsoCode3 = "TKM", IsoCode2 = "TM" },
        new IsoCountry { Number = "796", IsoCode3 = "TCA", IsoCode2 = "TC" },
        new IsoCountry { Number = "798", IsoCode3 = "TUV", IsoCode2 = "TV" },
        new IsoCountry { Number = "800", IsoCode3 = "UGA", IsoCode2 = "UG" },
        new IsoCountry { Number = "804", IsoCode3 = "UKR", IsoCode2 = "UA" },
        new IsoCountry { Number = "784", IsoCode3 = "ARE", IsoCode2 = "AE" },
        new IsoCountry { Number = "826", IsoCode3 = "GBR", IsoCode2 = "UK" },
        new IsoCountry { Number = "840", IsoCode3 = "USA", IsoCode2 = "US" },
        new IsoCountry { Number = "581", IsoCode3 = "UMI", IsoCode2 = "UM" },
        new IsoCountry { Number = "858", IsoCode3 = "URY", IsoCode2 = "UY" },
        new IsoCountry { Number = "860", IsoCode3 = "UZB", IsoCode2 = "UZ" },
        new IsoCountry { Number = "548", IsoCode3 = "VUT", IsoCode2 = "VU" },
        new IsoCountry { Number = "862", IsoCode3 = "VEN", IsoCode2 = "VE" },
        new IsoCountry { Number = "704", IsoCode3 = "VNM", IsoCode2 = "VN" },
        new IsoCountry { Number = "092", IsoCode3 = "VGB", IsoCode2 = "VG" },
        new IsoCountry { Number = "850", IsoCode3 = "VIR", IsoCode2 = "VI" },
        new IsoCountry { Number = "876", IsoCode3 = "WLF", IsoCode2 = "WF" },
        new IsoCountry { Number = "732", IsoCode3 = "ESH", IsoCode2 = "EH" },
        new IsoCountry { Number = "887", IsoCode3 = "YEM", IsoCode2 = "YE" },
        new IsoCountry { Number = "891", IsoCode3 = "YUG", IsoCode2 = "YU" },
        new IsoCountry { Number = "ZAR", IsoCode3 = "ZAR", IsoCode2 = "ZR" },
        new IsoCountry { Number = "894", IsoCode3 = "ZMB", IsoCode2 = "ZM" },
        new IsoCountry { Number = "716", IsoCode3 = "ZWE", IsoCode2 = "ZW" }

        };

        /// <summary>
        /// Two letters followed by one or more digits. The pattern is not anchored, so Regex.Match
        /// takes the earliest place where it fits. In "POL12345678901" it skips "PO", because a
        /// letter follows it, and matches "OL" with id "12345678901".
        /// </summary>
        private const string REGEX__IsoCode2 = @"(?<country>[A-Za-z]{2})(?<id>\d+)";
        /// <summary>
        /// Three letters, then a greedy run of digits, so "DEU12345678901" gives country "DEU" and
        /// id "12345678901".
        /// </summary>
        private const string REGEX__IsoCode3 = @"(?<country>[A-Za-z]{3})(?<id>\d+)";
        /// <summary>
        /// Three digits form the country part and at least one more digit forms the id, so a purely
        /// numeric id needs four or more digits to match. "27612345678901" splits into "276" and
        /// "12345678901".
        /// </summary>
        private const string REGEX__NUM = @"(?<country>\d{3})(?<id>\d+)";

        /// <summary>
        /// Returns null for null or whitespace input, and returns the input unchanged when it fails
        /// the length and prefix screen. Otherwise it returns whatever TranslateInputEID gives,
        /// which can be a converted id, the input unchanged, or null when no pattern matches.
        /// Example: "DE12345678901" with Numeric passes the screen on "DE" and becomes
        /// "27612345678901".
        /// </summary>
        public static string GetIsoId(string internationalId, EidCountryFormat format) {
            //Check for valid inputs first
            if (string.IsNullOrWhiteSpace(internationalId)) {
                return null;
            }

            //If the entered value (internationalId) is not parseable, just return it back to the caller
            if (!IsValidIso(internationalId)) {
                // Values of other lengths or without a known prefix pass through as given; a
                // 36-character value such as the one shown under IsValidIso comes back as is.
                return internationalId;
            }
            //we have an international id to parse now wiehter ISO_110_A306, ISO_81_35438 or POL_45345678912
            return TranslateInputEID(internationalId, format);
        }

        /// <summary>
        /// Converts to the numeric country form without the length and prefix screen that GetIsoId
        /// applies, so input of any length is tried against the patterns.
        /// </summary>
        public static string GetDefaultNumericIsoIdFormat(string internationalId) {
            if (string.IsNullOrWhiteSpace(internationalId)) {
                return null;
            }

            // The ?? replaces a null from TranslateInputEID with the input, so this method returns
            // null only for null or whitespace input. Example: "POL12345678901" becomes
            // "61612345678901", while "12-AB" matches no pattern and comes back unchanged.
            return TranslateInputEID(internationalId, EidCountryFormat.Numeric) ?? internationalId;
        }

        /// <summary>
        /// Returns one of three results. It gives null when the pattern does not occur, source
        /// unchanged when the pattern occurs but its country part is not in the table, or the
        /// rebuilt id. Only null lets TranslateInputEID go on to the next pattern.
        /// </summary>
        private static string TransformMatch(string source, string regex, EidCountryFormat format) {
            // The Regex is built from the pattern argument on each call, so one method serves all
            // three patterns.
            var iso3Regex = new Regex(regex);
            var match = iso3Regex.Match(source);

            if (match.Success) {
                // The captured text is compared with Number, IsoCode3 and IsoCode2 together. A
                // two-letter capture can therefore only hit IsoCode2, and a three-digit capture
                // can only hit Number.
                var resultCountry = GetIsoCountry(match.Groups["country"].ToString());
                if (resultCountry == null) {
                    // Returning source instead of null stops further pattern attempts. Example:
                    // "XY12345678901" matches the two-letter pattern with the unknown country "XY"
                    // and is returned as is.
                    return source;                 
                }

                // Only the matched country and digit run are kept, so any characters before or
                // after the match are dropped. The new code is taken from the table, so it is
                // upper case whatever case the input used; "deu12345678901x" in Iso3 form becomes
                // "DEU12345678901".
                switch (format) {
                    case EidCountryFormat.Iso2:
                        return $"{resultCountry.IsoCode2}{match.Groups["id"]}";
                    case EidCountryFormat.Iso3:
                        return $"{resultCountry.IsoCode3}{match.Groups["id"]}";
                    // Numeric, and any other format value, ends up here and uses the Number field.
                    default:
                        return $"{resultCountry.Number}{match.Groups["id"]}";
                }

            }

            // The pattern does not occur anywhere in source; null tells TranslateInputEID to try
            // its next pattern.
            return null;
        }
        /// <summary>
        /// Tries the patterns from most to least specific and stops at the first non-empty result.
        /// The order matters for three-letter input. If it ran first, the two-letter pattern would
        /// catch "OL" inside "POL12345678901", fail the lookup and return the input unchanged. The
        /// numeric pattern would read "123" from the id as a country code.
        /// </summary>
        private static string TranslateInputEID(string internationalId, EidCountryFormat format) {
            var orgString = TransformMatch(internationalId, REGEX__IsoCode3, format);
            // Both callers have already rejected empty input, and a successful match always has a
            // code in front, so this test only tells null (no match) apart from a real result.
            if (!string.IsNullOrWhiteSpace(orgString))
                return orgString;

            // Reached only when no run of three letters followed by digits occurs anywhere in the
            // input.
            orgString = TransformMatch(internationalId, REGEX__IsoCode2, format);
            if (!string.IsNullOrWhiteSpace(orgString))
                return orgString;

            // Last attempt, for numeric prefixes. Its result, null included, is returned to the
            // caller unchanged.
            orgString = TransformMatch(internationalId, REGEX__NUM, format);

            return orgString;
        }

        /// <summary>
        /// Quick screen before parsing. It accepts only lengths 13 to 15 inclusive whose first two
        /// or three characters are a known code, compared without regard to case. A three-character
        /// prefix (letters or Number) counts at lengths 14 and 15, and a two-letter prefix counts
        /// at 13 and 14. So a 13-character id must start with a two-letter code and a 15-character
        /// id with a three-character one.
        /// </summary>
        private static bool IsValidIso(string internationalId) {
            //97123456-7890-1234-5678-900012345679 
            //ISO_110_A306
            //POL0012345678901
            var idLength = internationalId.Length;

            // The lower bound also ensures that Substring(0, 3) below cannot run past the end of
            // the string.
            if (idLength < 13 || idLength > 15)
                return false;

            //If we have an exact match, validate against the input fields
            if (idLength > 13 && IsoCountries.Any(c => c.IsoCode3.Equals(internationalId.Substring(0, 3), StringComparison.InvariantCultureIgnoreCase)))
                return true;

            // Example: "27612345678901" (14 characters) fails the three-letter check, then its
            // prefix "276" matches a Number, so it is accepted.
            if (idLength > 13 && IsoCountries.Any(c => c.Number.Equals(internationalId.Substring(0, 3), StringComparison.InvariantCultureIgnoreCase)))
                return true;

            // Example: "DE12345678901" (13 characters) is too short for both three-character
            // checks and is accepted here on "DE".
            if (idLength < 15 && IsoCountries.Any(c => c.IsoCode2.Equals(internationalId.Substring(0, 2), StringComparison.InvariantCultureIgnoreCase)))
                return true;          

            // A known prefix at the wrong length also ends here, such as "DE" followed by 13
            // digits, which gives 15 characters.
            return false;
        }

        /// <summary>
        /// Returns the entry whose Number, IsoCode3 or IsoCode2 equals criteria ignoring case, or
        /// null when none does. SingleOrDefault throws if two entries match, so no code may appear
        /// in more than one entry of the table.
        /// </summary>
        private static IsoCountry GetIsoCountry(string criteria) {
            return IsoCountries.SingleOrDefault(c => c.Number.Equals(criteria, StringComparison.InvariantCultureIgnoreCase) || c.IsoCode2.Equals(criteria, StringComparison.InvariantCultureIgnoreCase) || c.IsoCode3.Equals(criteria, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
