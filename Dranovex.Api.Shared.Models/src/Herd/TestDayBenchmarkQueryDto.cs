/*
 * Holds filters for a test-day benchmark query and turns them into a URL query string. The parts
 * come in a fixed order, are joined with '&' and have no leading '?'. For example, LactationGroup
 * 2, Country US and Breed HO give LactationGroup=2&Country=US&Breed=HO.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TestDayBenchmarkQueryDto
    {
        public ushort LactationGroup { get; set; }
        public string[] Country { get; set; }
        public string[] State { get; set; }
        public string Breed { get; set; }
        public uint? MinHerdSizeRange { get; set; }
        public uint? MaxHerdSizeRange { get; set; }
        public DateTimeOffset? FromDate { get; set; }
        public DateTimeOffset? ToDate { get; set; }

        public string AsQueryString()
        {
            var queryStrings = new List<string>();
            // A zero lactation group is left out.
            if (LactationGroup != 0)
            {
                queryStrings.Add($"{nameof(LactationGroup)}={LactationGroup}");
            }

            // Each country adds its own Country= pair and a null array counts as empty, so
            // {"US","CA"} gives Country=US&Country=CA. Values are appended as given.
            for (int i = 0; i < (Country?.Length ?? 0); i++)
            {
                queryStrings.Add($"Country={Country[i]}");
            }

            for (int i = 0; i < (State?.Length ?? 0); i++)
            {
                queryStrings.Add($"State={State[i]}");
            }

            if (!String.IsNullOrEmpty(Breed))
            {
                queryStrings.Add("Breed=" + Breed);
            }

            // A herd-size bound equal to zero is left out.
            if (MinHerdSizeRange != 0)
            {
                queryStrings.Add($"{nameof(MinHerdSizeRange)}={MinHerdSizeRange}");
            }

            if (MaxHerdSizeRange != 0)
            {
                queryStrings.Add($"{nameof(MaxHerdSizeRange)}={MaxHerdSizeRange}");
            }

            if (FromDate.HasValue)
            {
                // Dates use the round-trip "O" format and are escaped, so ':' becomes %3A and '+'
                // becomes %2B.
                queryStrings.Add($"{nameof(FromDate)}={Uri.EscapeDataString(FromDate.Value.ToString("O"))}");
            }

            if (ToDate.HasValue)
            {
                queryStrings.Add($"{nameof(ToDate)}={Uri.EscapeDataString(ToDate.Value.ToString("O"))}");
            }

            // With no filter set, the list is empty and the result is an empty string.
            return String.Join("&", queryStrings);
        }
    }
}
