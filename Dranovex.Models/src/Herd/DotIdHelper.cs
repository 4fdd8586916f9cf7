/*
 * Converts cow numbers between one stored integer and a dotted form made of a source farm number
 * and a cow number. The stored integer keeps the farm number in its leading digits and the cow
 * number in its last dotIdFactor digits, so with factor 3 the number 12345 means farm 12, cow 345.
 * GetDotId splits either a stored number or typed text into a DotId, and Display renders a stored
 * number back to text. GetStoredCowNumber goes the other way: it parses text and accepts it only
 * if Display reproduces that text exactly. The reverseDotId flag puts the cow number before the
 * dot.
 */
using System;
using System.Linq;

namespace Dranovex.Models.Herd
{
    public static class DotIdHelper
    {
        public static DotId GetDotId(int storedCowNumber, int dotIdFactor)
        {
            // With factor 0, or a number with no more digits than the factor, there is no farm
            // part: 345 with factor 3 gives farm 0, cow 345. This guard also means the private
            // helpers only see strings longer than the factor.
            if (dotIdFactor == 0 || storedCowNumber.ToString().Length <= dotIdFactor)
            {
                return new DotId(0, storedCowNumber);
            }

            var sourceFarmNumber = GetSourceFarmNumber(storedCowNumber, dotIdFactor);
            var cowNumber = GetCowNumber(storedCowNumber, dotIdFactor);

            return new DotId(sourceFarmNumber, cowNumber);
        }

        public static DotId GetDotId(string strDotId, bool reverseDotId, bool suppressValidation = false)
        {
            var cowNumber = 0;
            ushort sourceFarmNumber = 0;
            var isCownumberParsed = false;
            var isSourceFarmNumberParsed = false;
            if (string.IsNullOrWhiteSpace(strDotId))
                return null;
            if (strDotId.Contains("."))
            {
                var dotparts = strDotId.Split('.').ToList();
                if (dotparts.Count > 2)
                {
                    return null;
                }
                // With suppressValidation, an empty side such as in "12." is let through; its
                // TryParse fails and leaves that number at 0, so "12." yields farm 12, cow 0.
                if (dotparts.Count(d => string.IsNullOrEmpty(d)) > 0 && !suppressValidation)
                {
                    return null;
                }

                // Without the flag, "12.345" reads as farm 12, cow 345; with it, as cow 12, farm
                // 345. A farm part outside the ushort range fails to parse and stays 0.
                if (reverseDotId)
                {
                    isCownumberParsed = int.TryParse(dotparts[0], out cowNumber);
                    if (dotparts.Count > 1)
                        isSourceFarmNumberParsed = ushort.TryParse(dotparts[1], out sourceFarmNumber);
                }
                else
                {
                    isSourceFarmNumberParsed = ushort.TryParse(dotparts[0], out sourceFarmNumber);
                    if (dotparts.Count > 1)
                        isCownumberParsed = int.TryParse(dotparts[1], out cowNumber);
                }
            }
            else
            {
                // Text without a dot is read wholly as a cow number, leaving the farm at 0.
                isCownumberParsed = int.TryParse(strDotId, out cowNumber);
            }

            // Rejects input where nothing parsed or where neither number is above 0, so "0",
            // "0.0", "-5" and "abc" all give null.
            if (!((isCownumberParsed || isSourceFarmNumberParsed) && (cowNumber > 0 || sourceFarmNumber > 0)))
            {
                return null;
            }

            return new DotId(sourceFarmNumber, cowNumber);
        }

        public static string Display(int storedCowNumber, int dotIdFactor, bool reverseDotId)
        {
            var dotId = GetDotId(storedCowNumber, dotIdFactor);
            // A farm of 0 shows the cow number alone. Leading zeros in the cow digits are lost, so
            // 12005 with factor 3 shows as "12.5".
            if (dotId.SourceFarmNumber == 0)
            {
                return dotId.CowNumber.ToString();
            }
            return reverseDotId ? $"{dotId.CowNumber}.{dotId.SourceFarmNumber}" : $"{dotId.SourceFarmNumber}.{dotId.CowNumber}";
        }

        public static int GetStoredCowNumber(string dotIdString, int dotIdFactor, bool reverseDotId)
        {
            var dotId = GetDotId(dotIdString, reverseDotId);
            if (dotId == null)
            {
                return 0;
            }

            var tensFactor = (int)Math.Pow(10, dotIdFactor);
            var storedCowNumber = (dotId.SourceFarmNumber ?? 0) * tensFactor + (dotId.CowNumber ?? 0);

            // The round trip accepts only the exact text Display would produce. With factor 3,
            // "12.005" maps to 12005 but displays as "12.5", so it is rejected. "12.3456" maps to
            // 15456, shown as "15.456", so a cow number too long for the factor is rejected too.
            // Rejection returns 0, the same as unparsable input.
            if (Display(storedCowNumber, dotIdFactor, reverseDotId) != dotIdString)
            {
                return 0;
            }

            return storedCowNumber;
        }

        public static int GetStoredCowNumber(int sourceFarmNumber, int cowNumber, int dotIdFactor)
        {
            // With factor 0 the farm number is dropped and the cow number is returned alone.
            // Otherwise farm 12, cow 345 and factor 3 give 12345. Unlike the string overload, this
            // one does no range or round-trip check.
            if (dotIdFactor == 0)
            {
                return cowNumber;
            }
            var tensFactor = (int)Math.Pow(10, dotIdFactor);

            return sourceFarmNumber * tensFactor + cowNumber;
        }

        public static ushort GetMaxSourceFarmNumber(int dotIdFactor, bool reverseDotId)
        {
            // Returns 0 both when there are no farm digits and when the dotted form is reversed.
            if (dotIdFactor == 0 || reverseDotId) return 0;

            // Pads "2" with zeros to 10 - dotIdFactor digits. Factor 5 gives "20000", factor 6
            // gives "2000". The farm digits plus the factor digits then total ten.
            // Smaller factors give more than ushort can hold, so the result is capped at
            // ushort.MaxValue.
            return (ushort)Math.Min(int.Parse("2".PadRight(10 - dotIdFactor, '0')), ushort.MaxValue);
        }

        private static int GetCowNumber(int storedCowNumber, int dotIdFactor)
        {
            var cowNumberString = storedCowNumber.ToString();

            // Takes the last dotIdFactor digits of the number; a failed parse leaves the cow
            // number at 0.
            var beginCowNumberSubStr = (cowNumberString.Length - dotIdFactor) <= 0 ? 0 : (cowNumberString.Length - dotIdFactor);

            int.TryParse(cowNumberString.Substring(beginCowNumberSubStr, dotIdFactor), out int cowNumber);

            return cowNumber;
        }

        private static ushort GetSourceFarmNumber(int storedCowNumber, int dotIdFactor)
        {
            var cowNumberString = storedCowNumber.ToString().Trim();

            var cowNumberSubLength = (cowNumberString.Length - dotIdFactor) <= 0 ? 0 : (cowNumberString.Length - dotIdFactor);

            // Takes the leading digits before the cow part. If they do not fit a ushort, as 70000
            // would not, TryParse fails and the farm number is 0.
            ushort.TryParse(cowNumberString.Substring(0, cowNumberSubLength), out ushort sourceFarmNumber);

            return sourceFarmNumber;
        }
    }
}
