/*
 * Tells whether a DairyAccessLevel value is one permission rather than a combination of several
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Models.Ops
{
    public static class DairyAccessLevelExtensions
    {
        public static bool IsDiscretePermission(this DairyAccessLevel accessLevel)
        {
            List<DairyAccessLevel> nonReadAccessLevels =Enum.GetValues(typeof(DairyAccessLevel)).Cast<DairyAccessLevel>().ToList();
            // Read is left out of the comparison list, so holding all of Read's bits does not by
            // itself mark a value as combined.
            nonReadAccessLevels.Remove(DairyAccessLevel.Read);

            // For example, HerdRead | HerdWrite has the HerdRead flag but is not equal to it, so
            // it counts as combined and the method returns false.
            var checkCombined = nonReadAccessLevels.Any(p => accessLevel.HasFlag(p) && accessLevel != p);

            return !checkCombined;
        }
    }
}
