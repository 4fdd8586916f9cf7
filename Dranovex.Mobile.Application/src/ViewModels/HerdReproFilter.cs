/*
 * A herd filter that matches cows whose reproduction code equals the one given at construction,
 * and takes its display name from that code.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class HerdReproFilter : HerdFilterBase
    {
        public HerdReproFilter(ReproductionCode reproductionCode)
        {
            ReproductionCode = reproductionCode;
            Name = reproductionCode.ToDescriptiveName();
        }
                
        public string Name { get; }

        public ReproductionCode ReproductionCode { get; }

        /// <summary>
        /// Exact equality, so each filter matches one code only.
        /// </summary>
        public override bool Evaluate(CowIndexViewModel cow) => cow.ReproductionCode == ReproductionCode;
    }
}
