/*
 * Declares read access to one dairy's stored herd: a cow index keyed by dairy cow id, per-cow
 * records fetched by id or cow number, and the dairy's reference lists such as pens, zones, sires
 * and definitions. It extends IDisposable, so whoever holds it must dispose of it when finished.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Search;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Domain.LocalStorage
{
    public interface IHerdStorage : IDisposable
    {
        /// <summary>
        /// Keyed by the same unsigned dairy cow id that the per-cow getters below take.
        /// </summary>
        Dictionary<ulong, DairyCowIndexElement> CowIndex { get; }
        /// <summary>
        /// Paged search; the pattern is optional and is null when the caller gives none.
        /// </summary>
        IList<CowIndex> SearchCows(int page, int pageSize, string findBy, CowSearchPattern? pattern = null);

        CowDto GetCow(ulong dairyCowId);

        CowDto GetCow(int cowNumber);
        IList<CowPrevLactDto> GetPrevLacts(ulong dairyCowId);
        IList<SourceFarmDto> GetSourceFarms();
        IList<CowEventDto> GetEvents(ulong dairyCowId);
        IList<CowTestDayDto> GetTestDays(ulong dairyCowId);
        IList<CowItemDto> GetCowItems(ulong dairyCowId);
        DailyMilkProductionDto GetDailyMilkProduction(ulong dairyCowId);
        ulong GetCowIdByEletronicId(string electronicId);
        IList<CowItemDefinition> ItemsDefinition { get; }
        IList<CowItemDefinition> DairyCowIdentityFilters { get; }
        IList<EventEntryDefinition> EventEntryDefinitions { get; }
        IList<ItemEntryDefinition> ItemEntryDefinitions { get; }
        IList<Sire> Sires { get; }
        OverheadItems OverheadItems { get; }
        IList<SourceFarm> SourceFarms { get; }
        MobileFeatureFlags MobileFeatureFlags { get; }
        IList<string> FeatureFlags { get; }
        Dairy Dairy { get; }
        DairyProfile Profile { get; }
        IList<CowItemCard> CowCardConfig { get; }
        IList<CowEventDefinition> EventsDefinition { get; }
        IList<Zone> Zones { get; }
        IList<Pen> Pens { get; }
        IList<VetCodeDefinition> VetCodes { get; }

        IList<ProtocolDefinition> Protocols { get; }
        /// <summary>
        /// The only settable member here; every other member is read-only.
        /// </summary>
        bool Updated { get; set; }
    }
}
