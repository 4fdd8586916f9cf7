/*
 * Packs per-calf status into a single calf byte for data entry and reads it back, and produces the
 * next ear tag in sequence for several national tag formats. CreatePartialCalfByte turns a calf's
 * dead, sold and male flags into a 3-bit index, maps it through CalfInfoToStoredCodeMapping and
 * shifts it into the slot named by CalfBits. ToCalfInfo reverses one slot through
 * StoredCodeToCalfInfoMapping. ProcessCalves reorders and renumbers the calf items, then
 * BuildCalfByte combines the first two calves' slots with a count of calves added to the herd.
 * IncrementTag trims a tag and dispatches on TestDaySource to a routine that increments the animal
 * number, keeps its width, and for some formats recomputes a check digit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dranovex.Models.Herd.DataEntry;

namespace Dranovex.Models.Herd
{
    public static class CalfInfoHelper
    {
        /// <summary>
        /// Indexed by a 3-bit stored code read back from the calf byte, giving the calf info value.
        /// Stored codes 0, 1 and 2 all map to LiveKeptFemale, so an empty slot reads back as a live
        /// kept female.
        /// </summary>
        private static readonly FreshEventCalfInfo[] StoredCodeToCalfInfoMapping =
        {
            FreshEventCalfInfo.LiveKeptFemale,
            FreshEventCalfInfo.LiveKeptFemale,
            FreshEventCalfInfo.LiveKeptFemale,
            FreshEventCalfInfo.LiveSoldFemale,
            FreshEventCalfInfo.DeadKeptFemale,
            FreshEventCalfInfo.LiveSoldMale,
            FreshEventCalfInfo.LiveKeptMale,
            FreshEventCalfInfo.DeadSoldMale
        };
        
        /// <summary>
        /// Indexed by the 3-bit info value built in CreatePartialCalfByte (dead 4, sold 2, male 1).
        /// A dead female is stored with the same code whether or not it was sold, and a dead male
        /// likewise, so indexes 6 and 7 share codes with 4 and 5.
        /// </summary>
        private static readonly byte[] CalfInfoToStoredCodeMapping =
        {
            0b001,        // 0 => LiveKeptFemale
            0b110,        // 1 => LiveKeptMale
            0b011,        // 2 => LiveSoldFemale
            0b101,        // 3 => LiveSoldMale
            0b100,        // 4 => DeadKeptFemale
            0b111,        // 5 => DeadSoldMale
            0b100,        // 6 => DeadKeptFemale
            0b111,        // 7 => DeadSoldMale
        };

        /// <summary>
        /// These are the item numbers ProcessCalves treats as calf items and reassigns in this
        /// order. A new array is built on each call, so a caller may change it without affecting
        /// others.
        /// </summary>
        public static int[] GetCalfItemNumbers()
        {
            return new[] { 67, 68, 69 };
        }

        /// <summary>
        /// Create the calf info for a single calf
        /// </summary>
        public static int CreatePartialCalfByte(CalfChangeData calfInfo, CalfBits calfBits)
        {
            // 3-bit numeric: dead 4, sold 2, male 1 
            int info = (calfInfo.IsDead ? 0b100 : 0) + (calfInfo.IsSold ? 0b010 : 0) + (calfInfo.IsMale ? 0b001 : 0);

            // An active calf without a positive cow number counts as sold. The sold bit is set
            // rather than added, so a calf already marked sold keeps its other bits.
            if (calfInfo.CowNumber.GetValueOrDefault() <= 0 && calfInfo.IsActive)
            {
                info |= 0b010;
            }

            // Example: a live, unsold male has info 1 and stored code 0b110, which is then shifted
            // by the CalfBits offset. The shifted code must stay below 256 or Convert.ToByte
            // throws OverflowException.
            return Convert.ToByte(ToStoredCode(info) << (int)calfBits);
        }

        public static string IncrementTag(string tag, TestDaySource source)
        {
            // Null, empty or blank tags yield null rather than throwing. Every country routine
            // also returns null for a tag it cannot parse.
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            tag = tag.Trim();

            string newTag;
            // Any source without a dedicated routine, including unlisted enum values, falls to the
            // generic rule that increments the trailing digits.
            switch (source)
            {
                case TestDaySource.CzechRepublic:
                    newTag = GetTagForCzechRepublic(tag);
                    break;
                case TestDaySource.Hungary:
                    newTag = GetTagForHungary(tag);
                    break;
                case TestDaySource.Japan:
                    newTag = GetTagForJapan(tag);
                    break;
                case TestDaySource.Poland:
                    newTag = GetTagForPoland(tag);
                    break;
                case TestDaySource.HolsteinUK:
                    newTag = GetTagForUK(tag);
                    break;
                default:
                    newTag = GetTagForGeneric(tag);
                    break;
            }
            return newTag;
        }
        
        private static string GetTagForCzechRepublic(string tag)
        {
            tag = ValidateTag(tag, "CZ");
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            // ValidateTag enforces 14 characters, so this takes characters 2 to 10, the 9-digit
            // number. The final three characters are copied back unchanged and no check digit is
            // recomputed.
            var cow = tag.Substring(tag.Length - 12, 9);

            int cowNum;
            if (!int.TryParse(cow, out cowNum))
            {
                return null;
            }

            cowNum++;

            return "CZ" + GetCowNumStr(cow, cowNum) + tag.Substring(tag.Length - 3);
        }
        
        private static string GetTagForHungary(string tag)
        {
            tag = ValidateTag(tag, "HU");
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            // Characters 2 and 3 after the country code are kept as they are. Characters 4 to 12
            // are the number, and the last character is the check digit that gets replaced.
            var cow = tag.Substring(4, 9);
            
            int cowNum;
            if (!int.TryParse(cow, out cowNum))
            {
                return null;
            }
            
            cowNum++;
            var weights = new[] {7, 9, 3, 1, 7, 9, 3, 1, 7};
            var checkSum = GetChecksum(cow, cowNum, weights);
            // Here the check digit is the plain weighted sum modulo 10, unlike the ten's
            // complement used for Japan and Poland.
            checkSum %= 10;

            return string.Format("HU{0}{1}{2}", tag.Substring(2, 2), GetCowNumStr(cow, cowNum), checkSum);
        }

        private static string GetTagForJapan(string tag)
        {
            tag = ValidateTag(tag, "JP");
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            var cow = tag.Substring(4, 9);

            int cowNum;
            if (!int.TryParse(cow, out cowNum))
            {
                return null;
            }

            cowNum++;
            var weights = new[] { 3, 1, 3, 1, 3, 1, 3, 1, 3 };
            var checkSum = GetChecksum(cow, cowNum, weights);
            // The check digit is the amount that brings the weighted sum up to a multiple of ten:
            // a sum of 40 gives 0, and a sum of 47 gives 3.
            checkSum = (10 - (checkSum % 10)) % 10;

            // The two characters after the country code are not kept; the result always carries a
            // literal 00 there.
            return string.Format("JP00{0}{1}", GetCowNumStr(cow, cowNum), checkSum);
        }

        private static string GetTagForPoland(string tag)
        {
            tag = ValidateTag(tag, "PL");
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            var cow = tag.Substring(4, 9);

            int cowNum;
            if (!int.TryParse(cow, out cowNum))
            {
                return null;
            }

            cowNum++;
            var weights = new[] { 3, 1, 3, 1, 3, 1, 3, 1, 3 };
            var checkSum = GetChecksum(cow, cowNum, weights);
            checkSum = (10 - (checkSum % 10)) % 10;

            // This uses the same layout and alternating 3 and 1 weights as Japan, but keeps the
            // two characters that follow PL.
            return string.Format("PL{0}{1}{2}", tag.Substring(2, 2), GetCowNumStr(cow, cowNum), checkSum);
        }

        private static string GetTagForUK(string tag)
        {
            // The trailing digits are incremented first, across the old check digit as well, and
            // that digit is then overwritten below.
            var baseTag = GetBaseUSOrUKTag(tag);
            if (baseTag == null)
            {
                return null;
            }

            var len = baseTag.Length;
            if (len != 14 || baseTag.ToUpper().Substring(0, 2) != "UK")
            {
                return null;
            }

            var idNumberStr = baseTag.Substring(baseTag.Length - 5);
            var idPrefix = baseTag.Substring(2, 6);
            // Example: UK123456712345 increments to UK123456712346. The prefix 123456 and number
            // 12346 give 12345612346 % 7 = 4, so the result is UK123456412346.
            var remainder = Convert.ToInt64($"{idPrefix}{idNumberStr}") % 7;

            return $"UK{idPrefix}{remainder}{idNumberStr}";
        }

        private static string GetTagForGeneric(string tag)
        {
            return GetBaseUSOrUKTag(tag);
        }

        private static string GetBaseUSOrUKTag(string tag)
        {
            tag = tag.Trim();
            if (string.IsNullOrWhiteSpace(tag))
            {
                return null;
            }

            // The regex takes the whole run of digits at the end of the tag. A tag ending in a
            // non-digit has no tail and yields null.
            string numericTail = Regex.Match(tag, @"\d+$").Value;
            if (string.IsNullOrWhiteSpace(numericTail))
            {
                return null;
            }

            var intTail = Convert.ToInt64(numericTail) + 1;

            // A fully numeric tag comes back without zero padding, so 0099 becomes 100. By
            // contrast, ABC0099 becomes ABC0100 because the prefix path keeps the tail's width.
            if (numericTail == tag)
            {
                return intTail.ToString();
            }

            return tag.Substring(0, tag.Length - numericTail.Length) + GetCowNumStr(numericTail, intTail);
        }

        private static int GetChecksum(string cow, int cowNum, int[] values)
        {
            // Weights apply to the digits of the incremented, zero-padded number, not the
            // original. The weights array must be at least as long as that number, which is nine
            // digits for every caller.
            return GetCowNumStr(cow, cowNum).Select((t, i) => values[i] * int.Parse(t.ToString())).Sum();
        }

        private static string GetCowNumStr(string cow, long cowNum)
        {
            // The number is padded to the original width and only the rightmost digits are kept,
            // so an overflow wraps: 999999999 plus one becomes 000000000.
            var cowNumStr = cowNum.ToString(string.Format("D{0}", cow.Length));
            return cowNumStr.Substring(cowNumStr.Length - cow.Length, cow.Length);
        }

        private static string ValidateTag(string tag, string country, int tagLength = 14)
        {
            tag = tag.Trim();

            var len = tag.Length;
            // The length test runs first, so reading the two-character prefix cannot fail. The
            // prefix comparison ignores case, but the returned tag keeps its original case.
            if (len != tagLength || tag.ToUpper().Substring(0, 2) != country.ToUpper())
            {
                return null;
            }

            return tag;
        }

        /// <summary>
        /// Used for Data Entry to ensure calf items are processed properly.
        /// </summary>
        /// <returns>new ItemList with Calf Items in order (67, 68, 69)</returns>
        public static List<ItemChangeData> ProcessCalves(IList<ItemChangeData> items)
        {
            // Only calf items with a non-null value take part, and that value is cast to
            // CalfChangeData. Sorting on IsAddToHerd descending puts calves added to the herd
            // first, and the sort is stable, so ties keep their input order.
            var calfItems = items.Where(i => GetCalfItemNumbers().Contains(i.ItemNumber) && i.Value != null)
                                 .OrderByDescending(c => ((CalfChangeData)c.Value).IsAddToHerd)
                                 .ToList();

            if (calfItems.Count > 0)
            {
                // Up to three calf items are renumbered 67, 68 and 69 by sorted position. Any
                // further calf items keep their existing numbers.
                calfItems[0].ItemNumber = 67;
            }

            if (calfItems.Count > 1)
            {
                calfItems[1].ItemNumber = 68;
            }

            if (calfItems.Count > 2)
            {
                calfItems[2].ItemNumber = 69;
            }

            // Calf items are taken out and appended again so that they follow all other items, in
            // sorted order.
            var revisedItems = items.Except(calfItems).ToList();
            revisedItems.AddRange(calfItems);
            
            var calfByte = BuildCalfByte(calfItems.Select(c => c.Value as CalfChangeData).ToList());
            // The combined calf byte is appended last, as a new integer item numbered 20.
            var calfByteItem = new ItemChangeData
            {
                EntryType = ItemEntryType.Item,
                ItemNumber = 20,
                Value = calfByte,
                ValueType = ItemValueType.Integer
            };

            revisedItems.Add(calfByteItem);
            
            return revisedItems;
        }

        public static int BuildCalfByte(IList<CalfChangeData> calves)
        {
            // The low bits hold the count of calves added to the herd, and only the first two
            // calves get status slots. Example: if both calves were added to the herd, 2 is added
            // to their two shifted codes.
            return calves.Count(data => data.IsAddToHerd) +
                   (calves.Count > 0 ? 
                       CreatePartialCalfByte(calves[0], CalfBits.Calf1) : 
                       0) +
                   (calves.Count > 1 ?
                       CreatePartialCalfByte(calves[1], CalfBits.Calf2) : 
                       0);
        }

        public static byte ToCalfInfo(byte calfByte, CalfBits calfBits)
        {
            int code = (calfByte >> (int)calfBits) & 0b111;  // normalize to store the shifted value in an Array to resolve code computing
            return Convert.ToByte(StoredCodeToCalfInfoMapping[code]);
        }

        public static byte ToStoredCode(int calfInfo)
        {
            // calfInfo must be 0 to 7, which is the full range CreatePartialCalfByte can produce;
            // anything else throws IndexOutOfRangeException.
            return CalfInfoToStoredCodeMapping[calfInfo];
        }

    }
}
