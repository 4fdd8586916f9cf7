/*
 * Splits a milk weight for one milking across two types. The base holds date, weight and milking
 * number. The derived entity type adds lactation, days in milk, estimated and missing flags, id,
 * creation time and an optional milk time.
 */
using NodaTime;
using Dranovex.Api.Shared.Extensions;
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowMilkWeightBaseDto
    {
        public DateTimeOffset Date { get; set; }
        public decimal Weight { get; set; }
        public int Milking { get; set; }
    }

    public class CowMilkWeightDto : CowMilkWeightBaseDto, IEntity, ICreateableEntity
    {
        public int Lactation { get; set; }
        public int? DaysInMilk { get; set; }
        public bool Estimated { get; set; }
        public bool Missing { get; set; }
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? MilkDateTime { get; set; }
    }
}
