using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Application.Extensions
{
    /// <summary>
    /// Lookups on a list's pens.
    /// </summary>
    public static class PenExtensions
    {
        /// <summary>
        /// The pen with this number (as shown), or null.
        /// </summary>
        public static PenViewModel FindPen(this IEnumerable<PenViewModel> pens, string penNumber) =>
            pens?.FirstOrDefault(p => p.PenNumber.ToString() == penNumber);
    }
}
