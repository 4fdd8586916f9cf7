/*
 * Extends the base test day record with an Id, giving an identifiable stored entity.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowTestDayDto : CowTestDayBaseDto, IEntity
    {
        public ulong Id { get; set; }
    }
}
