/*
 * Named company personas, each a CompanyAccessLevel flag value that can be assigned as a whole.
 */
using Dranovex.Models.Extensions;

namespace Dranovex.Models.Ops
{
    public class CompanyPersona
    {
        public static readonly CompanyAccessLevel Manager = CompanyAccessLevel.All;
        public static readonly CompanyAccessLevel Viewer = CompanyAccessLevel.Read;
        /// <summary>
        /// The bitwise OR gives a value with both the Reporting and DashboardView flags set.
        /// </summary>
        public static readonly CompanyAccessLevel DataAnalyst = CompanyAccessLevel.Reporting | CompanyAccessLevel.DashboardView;
    }
}
