/*
 * Data shapes for zones and their integrations: a zone with stats, address and pens, integration
 * records in full, create and summary forms, heartbeat reports, sync batch logs, version policies
 * and counts. Related records mostly point at each other by id, such as ZoneId and
 * ZoneIntegrationId, while summaries and statistics are embedded as objects. Several classes
 * implement the entity interfaces, which expose the id and the created, updated, enabled or
 * deleted state.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Full zone record with embedded statistics and the related address and pens; ZoneUpdateDto
    /// repeats these fields but gives pens as PenIds.
    /// </summary>
    public class ZoneDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong DairyId { get; set; }
        public ulong TestDaySourceId { get; set; }
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public ZoneType ZoneType { get; set; }
        public string HerdCode { get; set; }
        public string PremiseId { get; set; }
        public DateTimeOffset? TestDayReceiveDate { get; set; }
        public DairyRecordProcessingCenterType DrpcType { get; set; }
        public bool IsEnabled { get; set; }
        public ZoneStatsDto Statistics { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        
        // Related records
        public AddressDto Address { get; set; }
        public IList<PenDto> Pens { get; set; }
    }

    /// <summary>
    /// Heartbeat stored for a zone integration. Besides health, it carries the version requirements
    /// and sync progress: the queued change count, missing batch ids, and the last valid and last
    /// received batch ids.
    /// </summary>
    public class ZoneHeartbeatDto : IEntity, ICreateableEntity, IUpdateableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public HeartbeatType HeartbeatType { get; set; }
        /// <summary>
        /// Untyped payload, so its JSON shape is not fixed by this class; the upsert form puts the
        /// JsonObject validation attribute on it.
        /// </summary>
        public object HeartbeatData { get; set; }
        public ulong ZoneIntegrationId { get; set; }
        public bool IsHealthy { get; set; }
        public string ReplacementToken { get; set; }
        public string MinimumIntegrationVersion { get; set; }
        public string PreferredIntegrationVersion { get; set; }
        public string PreferredIntegrationVersionUrl { get; set; }
        public int ChangeQueueCount { get; set; }
        /// <summary>
        /// Missing batch ids are ulong values, the same type as BatchId in ZoneIntegrationLogDto
        /// and TableChangeDto.
        /// </summary>
        public IList<ulong> MissingBatches { get; set; }
        public ulong? LastValidBatchId { get; set; }
        public ulong? LastSyncReceivedBatchId { get; set; }
    }

    /// <summary>
    /// Read-side summary that joins a heartbeat with its integration's name and type and an
    /// embedded zone summary, with pending changes and sync, validity and failure dates.
    /// </summary>
    public class ZoneHeartbeatSummaryDto
    {
        public ulong Id { get; set; }
        public ulong ZoneIntegrationId { get; set; }
        public string ZoneIntegrationName { get; set; }
        public ZoneIntegrationType IntegrationType { get; set; }
        public DateTimeOffset HeartbeatDate { get; set; }
        public HeartbeatType HeartbeatType { get; set; }
        public object HeartbeatData { get; set; }
        public ZoneSummaryDto Zone { get; set; }
        public bool IsHealthy { get; set; }
        public bool JobsEnabled { get; set; }
        public int PendingChanges { get; set; }
        public DateTimeOffset? LastSyncReceivedDate { get; set; }
        public DateTimeOffset? ValidAsOf { get; set; }
        public DateTimeOffset? FailedAt { get; set; }
    }

    public class ZoneHeartbeatUpsertDto
    {
        /// <summary>
        /// The Obsolete attribute makes any use of this property raise a compiler warning, and its
        /// message says the type is mapped from the zone integration type.
        /// </summary>
        [Obsolete("HeartbeatType must be mapped from Zone Integration Type")]
        public HeartbeatType HeartbeatType { get; set; }
        /// <summary>
        /// The project's JsonObject validation attribute is applied here, as it is to
        /// IntegrationData on the integration forms.
        /// </summary>
        [Validation.JsonObject]
        public object HeartbeatData { get; set; }
    }

    /// <summary>
    /// Integration record with the creator, dairy, zone and herd names next to their ids, and the
    /// minimum and preferred versions alongside the installed IntegrationVersion and a
    /// VersionStatus.
    /// </summary>
    public class ZoneIntegrationDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity, IDeleteableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong ZoneId { get; set; }
        public ulong? ReplacedBy { get; set; }
        public ulong? CreatedBy { get; set; }
        public MinimalUserIdentityDto Creator { get; set; }
        public string Name { get; set; }
        public ZoneIntegrationType IntegrationType { get; set; }
        public DairyAccessLevel DairyAccessLevel { get; set; }
        public ulong DairyId { get; set; }
        public string DairyName { get; set; }
        public string ZoneName { get; set; }
        public string HerdCode { get; set; }
        /// <summary>
        /// IntegrationData is typed as a string but carries the JsonObject validation attribute, so
        /// it is handled as JSON text, not as a parsed object.
        /// </summary>
        [Validation.JsonObject]
        public string IntegrationData { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? ExpiresAt { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public bool JobsEnabled { get; set; }
        public string IntegrationVersion { get; set; }
        public string SerialNumber { get; set; }
        public string MinimumVersion { get; set; }
        public string PreferredVersion { get; set; }
        public ZoneIntegrationVersionStatus VersionStatus { get; set; }
    }

    /// <summary>
    /// Integration fields without resolved names or version requirements; here IntegrationData is a
    /// plain string with no JsonObject validation.
    /// </summary>
    public class ZoneIntegrationCompleteDto
    {
        public ulong Id { get; set; }
        public ulong ZoneId { get; set; }
        public ulong? ReplacedBy { get; set; }
        public ulong? CreatedBy { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? ExpiresAt { get; set; }
        public string Name { get; set; }
        public ZoneIntegrationType IntegrationType { get; set; }
        public string IntegrationData { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public bool JobsEnabled { get; set; }
        public DairyAccessLevel DairyAccessLevel { get; set; }
        public string IntegrationVersion { get; set; }
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// Create form that holds only a name, a type, JSON data, an optional expiry and an access
    /// level; ids, timestamps, versions and enable or delete flags are not part of it.
    /// </summary>
    public class ZoneIntegrationCreateDto
    {
        [global::System.ComponentModel.DataAnnotations.Required]
        public string Name { get; set; }
        [global::System.ComponentModel.DataAnnotations.Required]
        public ZoneIntegrationType IntegrationType { get; set; }
        [Validation.JsonObject]
        public string IntegrationData { get; set; }
        public DateTimeOffset? ExpiresAt { get; set; }
        public DairyAccessLevel DairyAccessLevel { get; set; }
    }

    /// <summary>
    /// Log of one synced batch from an integration: the start and stop sync ids, the failing sync
    /// id, job id and time when a failure is recorded, and the dispatch type, status and flag.
    /// </summary>
    public class ZoneIntegrationLogDto : IEntity, ICreateableEntity, IUpdateableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset ReceivedAt { get; set; }
        public DateTimeOffset? FinishedAt { get; set; }
        public ulong ZoneIntegrationId { get; set; }
        public ulong BatchId { get; set; }
        public ulong StartSyncId { get; set; }
        public ulong StopSyncId { get; set; }
        public ulong? FailedSyncId { get; set; }
        public string FailedJobId { get; set; }
        public DateTimeOffset? FailedAt { get; set; }
        public bool IsDispatched { get; set; }
        public DispatchType DispatchType { get; set; }
        public DispatchStatus DispatchStatus { get; set; }
        public ulong? ZoneId { get; set; }
    }

    /// <summary>
    /// Counts of active and inactive integrations for one integration type, held as long.
    /// </summary>
    public class ZoneIntegrationStatisticsDto
    {
        public ZoneIntegrationType IntegrationType { get; set; }
        public long TotalActiveCount { get; set; }
        public long TotalInactiveCount { get; set; }
    }

    /// <summary>
    /// Version policy for one integration type: the minimum and preferred versions, whether
    /// requests without a version are allowed, features keyed by string, and a configuration.
    /// </summary>
    public class ZoneIntegrationTypeVersionDto
    {
        public ulong Id { get; set; }
        public ZoneIntegrationType ZoneIntegrationType { get; set; }
        public string MinimumVersion { get; set; }
        public string PreferredVersion { get; set; }
        public bool AllowUnversionedRequests { get; set; }
        public Dictionary<string, FeatureData> VersionProductTypeFeatures { get; set; }
        public ZoneIntegrationConfiguration Configuration { get; set; }
    }

    /// <summary>
    /// One row of a count of integrations grouped by type and version string.
    /// </summary>
    public class ZoneIntegrationVersionCountDto
    {
        public ZoneIntegrationType Type { get; set; }
        public string Version { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Record counts for a zone, split by animal kind and status plus the pen count; every count is
    /// an int and reads 0 when not set.
    /// </summary>
    public class ZoneStatsDto
    {
        public int ActiveRecordCount { get; set; }
        public int CowRecordCount { get; set; }
        public int HeiferRecordCount { get; set; }
        public int BullRecordCount { get; set; }
        public int InactiveRecordCount { get; set; }
        public int DeadRecordCount { get; set; }
        public int SoldRecordCount { get; set; }
        public int PensCount { get; set; }
    }

    /// <summary>
    /// Compact zone reference, embedded for example in heartbeat summaries.
    /// </summary>
    public class ZoneSummaryDto
    {
        public ulong Id { get; set; }
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public string HerdCode { get; set; }        
        public ZoneType ZoneType { get; set; }
        public AddressDto Address { get; set; }
    }

    /// <summary>
    /// Update shape for a zone that matches ZoneDto field for field, except that pens are given as
    /// PenIds and no Address is included.
    /// </summary>
    public class ZoneUpdateDto : IEntity, ICreateableEntity, IUpdateableEntity, IEnableableEntity
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong DairyId { get; set; }
        public ulong TestDaySourceId { get; set; }
        public string ZoneName { get; set; }
        public int ZoneNumber { get; set; }
        public ZoneType ZoneType { get; set; }
        public string HerdCode { get; set; }
        public string PremiseId { get; set; }
        public DateTimeOffset? TestDayReceiveDate { get; set; }
        public DairyRecordProcessingCenterType DrpcType { get; set; }
        public bool IsEnabled { get; set; }
        public ZoneStatsDto Statistics { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }

        public IList<ulong> PenIds { get; set; }
    }
}
