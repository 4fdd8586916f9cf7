/*
 * Converts between service DTOs and the app's local entities in both directions, and builds the
 * request DTOs the app sends back. The To... methods call one another to convert nested data: a
 * worklist converts its cows, each cow its items and events, and each event its items and
 * protocol, while an event definition converts its protocols, items, choices and constraints. The
 * upload paths for events drop items flagged NoInformation. Nested objects such as pens,
 * responsibles and freeze methods are stored as JSON strings, and herd change data round-trips
 * through JSON. The static class has no fields, so the methods share no state and need no call
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.Mapper.CustomDto;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Models.Herd;
using Dranovex.Models.Herd.DataEntry;
using AddressDto = Dranovex.Api.Shared.Models.Ops.AddressDto;
using CalfValueEntryDefinition = Dranovex.Mobile.Data.Entities.CalfValueEntryDefinition;
using CowEventDto = Dranovex.Api.Shared.Models.Herd.CowEventDto;
using CowIndex = Dranovex.Mobile.Domain.CarePackages.CowIndex;
using DairyDto = Dranovex.Api.Shared.Models.Ops.DairyDto;
using DairyEmbryoDto = Dranovex.Api.Shared.Models.Herd.DairyEmbryoDto;
using DairyEmbryo = Dranovex.Mobile.Data.Entities.DairyEmbryo;
using EventChangeData = Dranovex.Mobile.Data.Entities.EventChangeData;
using EventEntryDefinitionCustomDto =
    Dranovex.Mobile.Domain.Mapper.CustomDto.EventEntryDefinitionCustomDto;
using DairySummary = Dranovex.Mobile.Data.Entities.DairySummary;
using ItemChangeData = Dranovex.Mobile.Data.Entities.ItemChangeData;
using ItemsChangeData = Dranovex.Mobile.Data.Entities.ItemsChangeData;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;
using MyDairySummaryDto = Dranovex.Api.Shared.Models.Ops.MyDairySummaryDto;
using ProtocolChangeData = Dranovex.Mobile.Data.Entities.ProtocolChangeData;
using ReproductionCode = Dranovex.Mobile.Data.Entities.ReproductionCode;
using RequestStatus = Dranovex.Mobile.Data.Entities.RequestStatus;
using UserProfileDto = Dranovex.Api.Shared.Models.Ops.UserProfileDto;
using CowDailyMilkDto = Dranovex.Api.Shared.Models.Herd.CowDailyMilkDto;
using CowMilkWeightDto = Dranovex.Api.Shared.Models.Herd.CowMilkWeightDto;
using SireDto = Dranovex.Api.Shared.Models.Herd.SireDto;

namespace Dranovex.Mobile.Domain.Mapper
{
    /// <summary>
    /// Extension methods that turn service DTOs into local entities and local entities back into
    /// request DTOs. Each method builds a new object and sets the target's properties from the
    /// source. The methods do no I/O. Most of them dereference their source without a null check,
    /// so callers must pass a non-null instance unless the call site uses ?.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// The package metadata is attached here because the summary DTO does not carry it. The
        /// caller supplies it with the herd package file it belongs to.
        /// </summary>
        public static DairySummary ToDairySummary(this MyDairySummaryDto dto, FileMetadata metadata)
        {
            // Address goes to ToAddressSummary with no null check, so a summary DTO without an
            // address throws before the entity is built. AccessStatus is shifted by one in numeric
            // value, so service status 0 maps to local status 1 and service status 2 to local
            // status 3. Every service value therefore has a local value one above it, and local 0
            // is never produced here.
            var dairySummary = new DairySummary
            {
                Id = dto.Id,
                Name = dto.Name,
                Type = dto.Type,
                IsDiscoverable = dto.IsDiscoverable,
                HerdCodes = dto.HerdCodes,
                Address = ToAddressSummary(dto.Address),
                AccessStatus = (RequestStatus)((int)dto.AccessStatus + 1),
                Description = dto.Description,
                HerdPackageMetadata = metadata,
                TimeZone = dto.TimeZone,
                ProductType = dto.ProductType
            };

            // The returned entity keeps the DTO's HerdCodes collection by reference, so later
            // changes to that collection show in both objects.
            return dairySummary;
        }

        /// <summary>
        /// This overload leaves AccessStatus, HerdPackageMetadata and ProductType at their
        /// defaults, because this DTO does not carry them.
        /// </summary>
        public static DairySummary ToDairySummary(this DairySummaryDto dto)
        {
            // Address must be non-null here too, because ToAddressSummary dereferences it
            // directly. Unlike the overload above, there is no status offset to apply, since
            // AccessStatus is not set at all.
            var dairySummary = new DairySummary
            {
                Id = dto.Id,
                Name = dto.Name,
                Type = dto.Type,
                IsDiscoverable = dto.IsDiscoverable,
                HerdCodes = dto.HerdCodes,
                Address = ToAddressSummary(dto.Address),
                Description = dto.Description,
                TimeZone = dto.TimeZone
            };

            return dairySummary;
        }

        /// <summary>
        /// Builds a card entity by copying each display field. Items and Details are assigned as
        /// they are, so the card shares those objects with the DTO and does not copy them.
        /// </summary>
        public static CowItemCard ToCowItemCard(this CowItemCardDto dto)
        {
            return new CowItemCard
            {
                Id = dto.Id,
                Name = dto.Name,
                Items = dto.Items,
                Details = dto.Details,
                Mobile = dto.Mobile,
                Overview = dto.Overview,
                BackgroundColor = dto.BackgroundColor,
                ForegroundColor = dto.ForegroundColor,
                LactationGroup = dto.LactationGroup
            };
        }

        /// <summary>
        /// The two ids come from the caller, not from the DTO, so the same feature DTO can be
        /// stored once for each dairy and user pair. The remaining flags and product type are
        /// copied one for one.
        /// </summary>
        public static DairyFeatures ToDairyFeatures(this DairyFeaturesDto dto, ulong dairyId, ulong userId)
        {
            return new DairyFeatures
            {
                DairyId = dairyId,
                UserId = userId,
                DairyComp = dto.DairyComp,
                FeatureFlags = dto.FeatureFlags,
                FeedComp = dto.FeedComp,
                Insights = dto.Insights,
                ParlorComp = dto.ParlorComp,
                ProductType = dto.ProductType,
                System = dto.System,
                WeighComp = dto.WeighComp
            };
        }

        /// <summary>
        /// Only the event code collection is carried over, and the entity shares it with the DTO.
        /// </summary>
        public static HospitalListEventCodesDefinition ToHospitalListEventCodesDefinition(
            this HospitalListEventCodesDefinitionDto dto)
        {
            return new HospitalListEventCodesDefinition
            {
                EventCodes = dto.EventCodes
            };
        }

        /// <summary>
        /// A missing standard item number becomes -1, so the local definition always holds a
        /// number. For example, a DTO whose StandardItemNumber is null gives -1, while 25 stays 25.
        /// Code that reads this field can test for -1 instead of null.
        /// </summary>
        public static CowItemDefinition ToCowItemDefinition(this CowItemDefinitionDto dto)
        {
            return new CowItemDefinition
            {
                Name = dto.Name,
                ItemNumber = dto.ItemNumber,
                ItemValueType = dto.ItemValueType,
                Description = dto.Description,
                ItemType = dto.ItemType,
                Op1 = dto.Op1,
                Op2 = dto.Op2,
                StandardItemNumber = dto.StandardItemNumber ?? -1,
                PlaySound = dto.PlaySound
            };
        }

        /// <summary>
        /// Constraints are read with the item's own ValueType, so an Integer item gets integer
        /// bounds and a String item gets lengths. A null Constraints or Choices leaves that
        /// property null rather than empty. Each choice becomes a local ChoiceDefinition, and Value
        /// is copied as it is.
        /// </summary>
        public static ItemEntryDefinition ToItemEntryDefinition(this ItemEntryDefinitionDto dto)
        {
            return new ItemEntryDefinition
            {
                ItemName = dto.ItemName,
                ItemNumber = dto.ItemNumber,
                ValueType = dto.ValueType,
                Label = dto.Label,
                EntryType = dto.EntryType,
                Value = dto.Value,
                Constraints = dto.Constraints?.ToItemEntryConstraints(dto.ValueType),
                Choices = dto.Choices?.Select(x => x.ToChoiceDefinition())
                    .ToList(),
                IsProtected = dto.IsProtected,
                IsStored = dto.IsStored
            };
        }
        
        /// <summary>
        /// Takes the definition's current Value, so whatever the user has entered into the
        /// definition is what gets sent. Label, choices and constraints stay behind, because the
        /// change DTO carries only the four fields the service needs to record the entry.
        /// </summary>
        public static ItemChangeDataDto ToItemChangeDataDto(this ItemEntryDefinition item)
        {
            return new ItemChangeDataDto
            {
                EntryType = item.EntryType,
                ItemNumber = item.ItemNumber,
                Value = item.Value,
                ValueType = item.ValueType
            };
        }

        /// <summary>
        /// Reads bounds by casting the DTO to the subtype that matches valueType. Date and Duration
        /// read only a minimum. Int and Decimal read a minimum and a maximum. String reads both
        /// lengths. Any other value type leaves the bounds unset.
        /// </summary>
        public static ItemConstraints ToItemEntryConstraints(this ItemConstraintsDto dto, ItemValueType valueType)
        {
            // IsRequired and DefaultValue are set before the switch runs, so they survive any
            // failure inside it.
            var entry = new ItemConstraints
            {
                IsRequired = dto.IsRequired,
                DefaultValue = dto.DefaultValue
            };

            // If the DTO's runtime type does not match valueType, the cast throws. The exception
            // is swallowed, so the result keeps only IsRequired and DefaultValue and has no
            // bounds.
            try
            {
                switch (valueType)
                {
                    // Duration shares the Date branch, so a duration bound is read from
                    // MinimumDateValue on the date constraints subtype, and no maximum is set for
                    // either type.
                    case ItemValueType.Duration:
                    case ItemValueType.Date:
                        entry.MinimumValue = ((DateItemConstraintsDto)dto).MinimumDateValue;
                        break;
                    // Both the minimum and the maximum cast to the same subtype, so either both
                    // bounds are read or the first cast throws and neither is set.
                    case ItemValueType.Integer:
                        entry.MinimumValue = ((IntegerItemConstraintsDto)dto)?.MinimumIntValue;
                        entry.MaximumValue = ((IntegerItemConstraintsDto)dto)?.MaximumIntValue;
                        break;
                    case ItemValueType.Decimal:
                        // For a Decimal item whose DTO is the decimal subtype, MinimumValue and
                        // MaximumValue take MinimumDecimalValue and MaximumDecimalValue. A DTO of
                        // another subtype fails the first cast and leaves both bounds unset.
                        entry.MinimumValue = ((DecimalItemConstraintsDto)dto)?.MinimumDecimalValue;
                        entry.MaximumValue = ((DecimalItemConstraintsDto)dto).MaximumDecimalValue;
                        break;
                    case ItemValueType.String:
                        // A null cast result gives 0 for both lengths, never null.
                        entry.MaximumLength = ((StringItemConstraintsDto)dto)?.MaximumStringLength ?? 0;
                        entry.MinimumLength = ((StringItemConstraintsDto)dto)?.MinimumStringLength ?? 0;
                        break;
                }
            }
            catch
            { }

            return entry;
        }

        /// <summary>
        /// Same value-type dispatch as the overload above, but the custom DTO carries every bound
        /// as a flat property, so no cast is needed.
        /// </summary>
        public static ItemConstraints ToItemEntryConstraints(this ItemConstraintsCustomDto dto, ItemValueType valueType)
        {
            // Because IsRequired and DefaultValue are set first, the returned object always
            // carries them whatever branch runs below.
            var entry = new ItemConstraints
            {
                IsRequired = dto.IsRequired,
                DefaultValue = dto.DefaultValue
            };

            try
            {
                // Only one set of the flat bounds is read, chosen by valueType. For an Integer
                // item, MinimumValue and MaximumValue come from MinimumIntValue and
                // MaximumIntValue, and the date, decimal and string fields are ignored. A value
                // type outside the five listed cases sets no bounds.
                switch (valueType)
                {
                    case ItemValueType.Duration:
                    case ItemValueType.Date:
                        entry.MinimumValue = dto.MinimumDateValue;
                        break;
                    case ItemValueType.Integer:
                        entry.MinimumValue = dto.MinimumIntValue;
                        entry.MaximumValue = dto.MaximumIntValue;
                        break;
                    case ItemValueType.Decimal:
                        entry.MinimumValue = dto.MinimumDecimalValue;
                        entry.MaximumValue = dto.MaximumDecimalValue;
                        break;
                    // String bounds go to MaximumLength and MinimumLength rather than the value
                    // fields, so a String item never carries MinimumValue or MaximumValue from
                    // this method.
                    case ItemValueType.String:
                        entry.MaximumLength = dto.MaximumStringLength;
                        entry.MinimumLength = dto.MinimumStringLength;
                        break;
                }
            }
            catch
            { }

            return entry;
        }

        /// <summary>
        /// Event items wrap their value as a calf value definition and take type-specific
        /// constraints. This differs from ToItemEntryDefinition for the same DTO type, which copies
        /// Value as-is and uses ToItemConstraints.
        /// </summary>
        public static ItemEntryDefinition ToItemEventEntryDefinition(this ItemEntryDefinitionCustomDto dto)
        {
            // A null Value, Choices or Constraints stays null. A non-null Value is converted to a
            // calf value definition, whose Items list must be non-null. Constraints pick their
            // ToItemEntryConstraints overload from the Constraints property's type, with this
            // item's ValueType.
            return new ItemEntryDefinition
            {
                ItemName = dto.ItemName,
                ItemNumber = dto.ItemNumber,
                ValueType = dto.ValueType,
                Label = dto.Label,
                EntryType = dto.EntryType,
                Value = dto.Value?.ToCalfValueEntryDefinition(),
                Choices = dto.Choices?.Select(x => x.ToChoiceDefinition())
                    .ToList(),
                Constraints = dto.Constraints?.ToItemEntryConstraints(dto.ValueType),
                IsProtected = dto.IsProtected,
                IsStored = dto.IsStored
            };
        }

        /// <summary>
        /// Copies the event definition's name, colours, codes and Gap one for one. EventCodes is
        /// assigned by reference, so the entity and the DTO share that collection.
        /// </summary>
        public static CowEventDefinition ToCowEventDefinition(this EventCodeDefinitionDto dto)
        {
            return new CowEventDefinition
            {
                Name = dto.Name,
                BackgroundColor = dto.BackgroundColor,
                ForegroundColor = dto.ForegroundColor,
                EventCode = dto.EventCode,
                EventCodes = dto.EventCodes,
                Gap = dto.Gap
            };
        }

        /// <summary>
        /// Copies the dairy's identity, vendor, time zone and wait period fields with no
        /// conversion. Nested objects are not touched here, and nothing is checked, so null strings
        /// in the DTO stay null in the entity.
        /// </summary>
        public static Dairy ToDairy(this DairyDto dto)
        {
            return new Dairy
            {
                Id = dto.Id,
                Name = dto.Name,
                Description = dto.Description,
                Type = dto.Type,
                CompanyId = dto.CompanyId,
                ImageUrl = dto.ImageUrl,
                SupportVendorType = dto.SupportVendorType,
                TimeZone = dto.TimeZone,
                VoluntaryWaitPeriod = dto.VoluntaryWaitPeriod
            };
        }

        /// <summary>
        /// Copies all nine address and contact fields with no validation, so an empty or null field
        /// in the DTO stays that way.
        /// </summary>
        public static Address ToAddress(this AddressDto dto)
        {
            return new Address
            {
                Email = dto.Email,
                Address1 = dto.Address1,
                Address2 = dto.Address2,
                City = dto.City,
                Country = dto.Country,
                PhoneNumber = dto.PhoneNumber,
                PostalCode = dto.PostalCode,
                StateProvince = dto.StateProvince,
                Url = dto.Url
            };
        }

        /// <summary>
        /// The summary form keeps only city, state or province and country; street lines, postal
        /// code and contact details are not part of it.
        /// </summary>
        public static AddressSummary ToAddressSummary(this AddressSummaryDto dto)
        {
            return new AddressSummary
            {
                City = dto.City,
                Country = dto.Country,
                StateProvince = dto.StateProvince
            };
        }

        public static Zone ToZone(this Dranovex.Api.Shared.Models.Ops.ZoneDto dto)
        {
            // Statistics always ends up non-null. A null DTO statistics object gives a new
            // ZoneStats with the entity's initial counts, so callers can read the counts without a
            // null check.
            return new Zone
            {
                Id = dto.Id,
                DairyId = dto.DairyId,
                TestDaySourceId = dto.TestDaySourceId,
                IsEnabled = dto.IsEnabled,
                DrpcType = dto.DrpcType,
                HerdCode = dto.HerdCode,
                PremiseId = dto.PremiseId,
                TestDayReceiveDate = dto.TestDayReceiveDate,
                ZoneName = dto.ZoneName,
                ZoneNumber = dto.ZoneNumber,
                ZoneType = dto.ZoneType,
                Statistics = dto.Statistics?.ToZoneStats() ?? new ZoneStats()
            };
        }

        public static ZoneStats ToZoneStats(this ZoneStatsDto dto)
        {
            // Copies the seven record counts unchanged. No total is computed and the counts are
            // not checked against one another.
            return new ZoneStats
            {
                BullRecordCount = dto.BullRecordCount,
                ActiveRecordCount = dto.ActiveRecordCount,
                CowRecordCount = dto.CowRecordCount,
                DeadRecordCount = dto.DeadRecordCount,
                HeiferRecordCount = dto.HeiferRecordCount,
                InactiveRecordCount = dto.InactiveRecordCount,
                SoldRecordCount = dto.SoldRecordCount
            };
        }

        public static EventEntryDefinition ToEventEntryDefinition(this EventEntryDefinitionCustomDto dto)
        {
            // Protocols go through ToProtocols, which needs each protocol's Details to be
            // non-null. Items go through ToItemEventEntryDefinition, not ToItemEntryDefinition, so
            // item values become calf value definitions. A null Protocols or Items list stays
            // null.
            return new EventEntryDefinition
            {
                EventCode = dto.EventCode,
                EventName = dto.EventName,
                Statement = dto.Statement,
                StandardEventCode = dto.StandardEventCode,
                ExpandedStatement = dto.ExpandedStatement,
                BackgroundColor = dto.BackgroundColor,
                ForegroundColor = dto.ForegroundColor,
                Protocols = dto.Protocols?.Select(x => x.ToProtocols())
                    .ToList(),
                Items = dto.Items?.Select(x => x.ToItemEventEntryDefinition())
                    .ToList()
            };
        }

        /// <summary>
        /// Builds the upload DTO. The local UserId is sent as ResponsibleId.
        /// </summary>
        public static EventChangeDataDto ToEventChangeDataDto(this EventChangeData eventChange)
        {
            // Items must be non-null. Items flagged NoInformation are left out, so an event with
            // three items, one of them flagged, uploads two. Because of the ?., a null Protocol
            // stays null here, and ToProtocolDto's fallbacks for a null protocol never apply on
            // this path.
            var data = new EventChangeDataDto
            {
                DairyCowId = eventChange.DairyCowId,
                EventCode = eventChange.EventCode,
                ResponsibleId = eventChange.UserId,
                StandardEventCode = eventChange.StandardEventCode,
                Items = eventChange.Items.Where(i => !i.NoInformation)
                    .Select(x => x.ToItemChangeDataDto())
                    .ToList(),
                Protocol = eventChange.Protocol?.ToProtocolDto()
            };

            return data;
        }

        /// <summary>
        /// The local UserId fills both UserId and ResponsibleId in the data-entry model.
        /// </summary>
        public static Dranovex.Models.Herd.DataEntry.EventChangeData ToEventChangeDataVetlist(this EventChangeData eventChange)
        {
            // Uses the same NoInformation filter as ToEventChangeDataDto, but each item and the
            // protocol are converted to the data-entry model types through ToItemChangeDataVetlist
            // and ToProtocolVetlist.
            var data = new Dranovex.Models.Herd.DataEntry.EventChangeData
            {
                DairyCowId = eventChange.DairyCowId,
                EventCode = eventChange.EventCode,
                UserId = eventChange.UserId,
                ResponsibleId = eventChange.UserId,
                StandardEventCode = eventChange.StandardEventCode,
                Items = eventChange.Items.Where(i => !i.NoInformation)
                    .Select(x => x.ToItemChangeDataVetlist())
                    .ToList(),
                Protocol = eventChange.Protocol?.ToProtocolVetlist()
            };

            return data;
        }

        /// <summary>
        /// Builds a local vetlist record for one worklist cow. When the event has a protocol,
        /// eventEntryDefinitions must contain an entry with the same event code. Otherwise
        /// ToProtocol receives a null definition and throws.
        /// </summary>
        public static EventChangeDataVetlist ToEventChangeData(this Dranovex.Models.Herd.DataEntry.EventChangeData eventChange,
            ulong dairyId, WorklistCow cow, ulong worklistId, IList<EventEntryDefinition> eventEntryDefinitions)
        {
            // Takes the first definition with a matching code. Duplicate codes after the first are
            // ignored.
            var eventEntryDefinition =
                eventEntryDefinitions.FirstOrDefault(e => e.EventCode == eventChange.EventCode);
            // Items must be non-null, and each item is converted with this event passed in, so
            // parturition and fresh rules can apply to it. ProtocolNumber mirrors the protocol and
            // is 0 when there is none. DisplayId is the worklist cow's number in string form.
            // ReadyToProcess is always true and EventIndex is always 1 for records built here.
            var data = new EventChangeDataVetlist
            {
                DairyCowId = eventChange.DairyCowId,
                EventCode = eventChange.EventCode,
                UserId = eventChange.UserId,
                ResponsibleId = eventChange.ResponsibleId,
                StandardEventCode = eventChange.StandardEventCode,
                Items = eventChange.Items
                    .Select(x => x.ToItemChangeData(eventChange))
                    .ToList(),
                Protocol = eventChange.Protocol?.ToProtocol(eventEntryDefinition),
                DairyId = dairyId,
                DisplayId = cow.CowNumber.ToString() ?? string.Empty,
                ProtocolNumber = eventChange.Protocol != null ? eventChange.Protocol.ProtocolNumber : 0,
                ReadyToProcess = true,
                WorklistId = worklistId,
                EventIndex = 1
            };

            // DairyId and WorklistId come from the arguments rather than from the event, which
            // ties the record to the list it was built for.
            return data;
        }

        /// <summary>
        /// Converts a downloaded event back to a local record. Items must be non-null. UserId is
        /// not set here.
        /// </summary>
        public static EventChangeData ToEventChangeData(this EventChangeDataDto eventChange)
        {
            // Each item is converted with the ItemChangeDataDto overload, so values are copied as
            // they are, with no calf deserialization and no IsEnabled rule. ResponsibleId from the
            // DTO is not carried over.
            var data = new EventChangeData
            {
                DairyCowId = eventChange.DairyCowId,
                EventCode = eventChange.EventCode,
                StandardEventCode = eventChange.StandardEventCode,
                Items = eventChange.Items.Select(x => x.ToItemChangeData())
                    .ToList(),
                Protocol = eventChange.Protocol?.ToProtocol()
            };

            return data;
        }

        public static ItemChangeData ToItemChangeData(this ItemChangeDataDto itemEventChange)
        {
            // Copies the four wire fields. IsEnabled and NoInformation keep the entity's own
            // initial values.
            var data = new ItemChangeData
            {
                EntryType = itemEventChange.EntryType,
                ItemNumber = itemEventChange.ItemNumber,
                Value = itemEventChange.Value,
                ValueType = itemEventChange.ValueType
            };
            return data;
        }

        /// <summary>
        /// Converts a data-entry item to a local one, using the enclosing event to decide how to
        /// read the value and whether the item is editable.
        /// </summary>
        public static ItemChangeData ToItemChangeData(this Dranovex.Models.Herd.DataEntry.ItemChangeData itemEventChange, Dranovex.Models.Herd.DataEntry.EventChangeData eventChange)
        {
            // Value is deserialized only when all of these hold: the value is non-null, the event
            // is Parturition, and the item is one of the three birthday calf items. In that case
            // the value's string form is parsed by Json.NET as CalfChangeData, and text that is
            // not valid JSON makes it throw. Every other value is copied as it is.
            var data = new ItemChangeData
            {
                EntryType = itemEventChange.EntryType,
                ItemNumber = itemEventChange.ItemNumber,
                Value = itemEventChange.Value != null &&
                        eventChange.EventCode == (int)StandardEventCode.Parturition &&
                        (itemEventChange.ItemNumber == (int)ItemType.BirthdayCalf ||
                         itemEventChange.ItemNumber == (int)ItemType.BirthdayHeifer ||
                         itemEventChange.ItemNumber == (int)ItemType.BirthdayMaleCalf)
                            ? JsonConvert
                                .DeserializeObject<Data.Entities.CalfChangeData>(itemEventChange.Value?.ToString())
                            : itemEventChange.Value,
                ValueType = itemEventChange.ValueType,
                IsEnabled = eventChange.EventCode != (int)StandardEventCode.FRESH || eventChange.Protocol == null || itemEventChange.ItemNumber != (int)StandardItemNumber.LACT,
            };

            return data;
        }

        public static ItemChangeDataDto ToItemChangeDataDto(this ItemChangeData itemEventChange)
        {
            // Copies the four wire fields, so the local NoInformation and IsEnabled flags are not
            // sent. Callers that should skip empty items filter them first, as the event methods
            // do.
            var data = new ItemChangeDataDto
            {
                EntryType = itemEventChange.EntryType,
                ItemNumber = itemEventChange.ItemNumber,
                Value = itemEventChange.Value,
                ValueType = itemEventChange.ValueType
            };
            return data;
        }

        /// <summary>
        /// Builds the create-animal request.
        /// </summary>
        public static DairyCowCreateDto ToDairyCowCreateDto(this DairyCowCreate dairyCowCreate)
        {
            // Sire is chosen in order. A Sire object wins. Otherwise a non-empty SireName becomes
            // a SireDto that sets only SireDefault. Otherwise Sire is null. For example, no Sire
            // object with SireName "A" sends SireDefault "A", while no Sire object with an empty
            // name sends no sire.
            var dto = new DairyCowCreateDto
            {
                CowNumber = dairyCowCreate.CowNumber,
                PenNumber = dairyCowCreate.PenNumber,
                BirthDate = dairyCowCreate.BirthDate,
                Breed = dairyCowCreate.Breed,
                ReproductionCode = dairyCowCreate.ReproductionCode,
                Lactation = dairyCowCreate.Lactation,
                FreshDate = dairyCowCreate.FreshDate,
                IsoId = dairyCowCreate.IsoId,
                ElectronicId = dairyCowCreate.ElectronicId,
                CowName = dairyCowCreate.CowName,
                SourceFarmNumber = dairyCowCreate.SourceFarmNumber,
                DamNumber = dairyCowCreate.DamNumber,
                DamIsoId = dairyCowCreate.DamIsoId,
                DamBreed = dairyCowCreate.DamBreed,
                DamName = dairyCowCreate.DamName,
                IsMale = dairyCowCreate.IsMale,
                Sire = dairyCowCreate.Sire != null
                    ? dairyCowCreate.Sire.ToSireDto()
                    : string.IsNullOrEmpty(dairyCowCreate.SireName)
                        ? null
                        : new SireDto { SireDefault = dairyCowCreate.SireName }
            };
            return dto;
        }

        public static SireDto ToSireDto(this Sire sire)
        {
            // CreatedAt, UpdatedAt and DairyId from the local sire are not part of the request
            // DTO, so only identity and breed data go out.
            var sireDto = new SireDto
            {
                SireName = sire.SireName,
                SireDefault = sire.SireDefault,
                StudCode = sire.StudCode,
                Breed = sire.Breed,
                IsoId = sire.IsoId,
                Id = sire.Id
            };

            return sireDto;
        }

        public static Dranovex.Models.Herd.DataEntry.ItemChangeData ToItemChangeDataVetlist(this ItemChangeData itemEventChange)
        {
            // Copies the four wire fields into the data-entry model. The local NoInformation and
            // IsEnabled flags are dropped, so any filtering must happen before this call.
            var data = new Dranovex.Models.Herd.DataEntry.ItemChangeData
            {
                EntryType = itemEventChange.EntryType,
                ItemNumber = itemEventChange.ItemNumber,
                Value = itemEventChange.Value,
                ValueType = itemEventChange.ValueType
            };
            return data;
        }

        /// <summary>
        /// Details must be non-null.
        /// </summary>
        public static ProtocolDefinition ToProtocols(this ProtocolDefinitionDto protocol)
        {
            // A null DestinationPen becomes the default value of its type through
            // GetValueOrDefault, so the definition always has a pen value. Details must be
            // non-null, and each detail goes through ToDetails, which needs its Quarters to be
            // non-null too.
            return new ProtocolDefinition
            {
                BeefWithdrawalDays = protocol.BeefWithdrawalDays,
                DestinationPen = protocol.DestinationPen.GetValueOrDefault(),
                Details = protocol.Details.Select(x => x.ToDetails())
                    .ToList(),
                DisplayOrder = protocol.DisplayOrder,
                DurationInDays = protocol.DurationInDays,
                EventCode = protocol.EventCode,
                IsAdultProtocol = protocol.IsAdultProtocol,
                IsEnabled = protocol.IsEnabled,
                IsHeiferProtocol = protocol.IsHeiferProtocol,
                MilkWithdrawalDays = protocol.MilkWithdrawalDays,
                Name = protocol.Name,
                Prompt = protocol.Prompt,
                ProtocolNumber = protocol.ProtocolNumber,
                RecheckDays = protocol.RecheckDays,
                RemarkTemplate = protocol.RemarkTemplate,
                IsOptional = protocol.IsOptional
            };
        }

        public static ProtocolChangeData ToProtocol(this ProtocolChangeDataDto protocol)
        {
            // ProtocolName is not set here, because the change DTO does not carry it. ToProtocol
            // with a definition is the overload that fills in the name.
            return new ProtocolChangeData
            {
                ProtocolNumber = protocol.ProtocolNumber,
                ActionType = protocol.ActionType,
                Quarters = protocol.Quarters,
                PenNumber = protocol.PenNumber
            };
        }

        /// <summary>
        /// Each field falls back when protocol is null: number 0, action Unknown, an empty quarter
        /// list and pen 0. A null protocol therefore still yields a complete DTO.
        /// </summary>
        public static ProtocolChangeDataDto ToProtocolDto(this ProtocolChangeData protocol)
        {
            // When protocol is non-null, its Quarters list is assigned as it is, so the DTO and
            // the entity share one list. A protocol with a null PenNumber sends pen 0.
            var protocolDto = new ProtocolChangeDataDto
            {
                ProtocolNumber = protocol?.ProtocolNumber ?? 0,
                ActionType = protocol?.ActionType ?? AnimalTaskType.Undefined,
                Quarters = protocol?.Quarters ?? new List<StandardQuarter>(),
                PenNumber = protocol != null && protocol.PenNumber.HasValue ? protocol.PenNumber.Value : 0
            };
            return protocolDto;
        }

        /// <summary>
        /// Copies the protocol and looks up its display name in the event definition. The
        /// definition must be non-null.
        /// </summary>
        public static ProtocolChangeData ToProtocol(this Dranovex.Models.Herd.DataEntry.ProtocolChangeData protocol,
            EventEntryDefinition definition)
        {
            // The name comes from the definition's first protocol with a matching number. If no
            // protocol matches, or the definition has no Protocols list, the name is empty rather
            // than null. For example, protocol number 4 against definitions numbered 2 and 4 takes
            // the name of 4.
            var data = new ProtocolChangeData
            {
                ProtocolNumber = protocol.ProtocolNumber,
                ActionType = protocol.ActionType,
                Quarters = protocol.Quarters,
                PenNumber = protocol.PenNumber,
                ProtocolName = definition.Protocols?.FirstOrDefault(x => x.ProtocolNumber == protocol.ProtocolNumber)?.Name ??
                               string.Empty
            };

            return data;
        }

        public static Dranovex.Models.Herd.DataEntry.ProtocolChangeData ToProtocolVetlist(this ProtocolChangeData protocol)
        {
            // Copies the four fields, so ProtocolName is dropped. Quarters is passed by reference,
            // so the entity and the data-entry object share one list.
            return new Dranovex.Models.Herd.DataEntry.ProtocolChangeData
            {
                ProtocolNumber = protocol.ProtocolNumber,
                ActionType = protocol.ActionType,
                Quarters = protocol.Quarters,
                PenNumber = protocol.PenNumber
            };
        }

        public static ProtocolDetailsDefinition ToDetails(this ProtocolDetailsDefinitionDto protocol)
        {
            // Quarters must be non-null. Each quarter becomes a label and value choice through
            // ToChoiceDefinition.
            return new ProtocolDetailsDefinition
            {
                DayNumber = protocol.DayNumber,
                Note = protocol.Note,
                ActionType = protocol.ActionType,
                Quarters = protocol.Quarters.Select(x => x.ToChoiceDefinition())
                    .ToList()
            };
        }

        public static Sire ToSire(this DairySireDto dto)
        {
            // Copies the sire's identity, breed, timestamps and owning DairyId. ToSireDto later
            // drops the timestamps and DairyId when a sire is sent back.
            return new Sire
            {
                SireName = dto.SireName,
                SireDefault = dto.SireDefault,
                StudCode = dto.StudCode,
                Breed = dto.Breed,
                IsoId = dto.IsoId,
                CreatedAt = dto.CreatedAt,
                UpdatedAt = dto.UpdatedAt,
                Id = dto.Id,
                DairyId = dto.DairyId
            };
        }

        public static VetCodeDefinition ToVetCodeDefinition(this VetCodeDefinitionDto dto)
        {
            // A null Constraints list stays null. Otherwise each constraint is copied into a
            // ConstraintDefinition. EventCodes and Value are assigned as they are.
            return new VetCodeDefinition
            {
                VetCode = dto.VetCode,
                Description = dto.Description,
                Name = dto.Name,
                IsEnabled = dto.IsEnabled,
                EventCodes = dto.EventCodes,
                Value = dto.Value,
                Constraints = dto.Constraints?.Select(x => x.ToConstraintDefinition())
                    .ToList()
            };
        }

        public static ConstraintDefinition ToConstraintDefinition(this ConstraintDefinitionDto dto)
        {
            // Copies the four rule fields as they are. The operator and value are not evaluated
            // here.
            return new ConstraintDefinition
            {
                DisplayValue = dto.DisplayValue,
                ItemNumber = dto.ItemNumber,
                Operator = dto.Operator,
                Value = dto.Value
            };
        }

        /// <summary>
        /// Unlike ToItemEventEntryDefinition, this overload copies Value as-is. It copies all
        /// constraint fields without regard to the value type.
        /// </summary>
        public static ItemEntryDefinition ToItemEntryDefinition(this ItemEntryDefinitionCustomDto dto)
        {
            // Constraints go through ToItemConstraints, so MinimumValue, MaximumValue and both
            // lengths are copied whatever the value type. For an Integer item this reads the
            // generic MinimumValue field, not MinimumIntValue.
            return new ItemEntryDefinition
            {
                ItemName = dto.ItemName,
                ItemNumber = dto.ItemNumber,
                ValueType = dto.ValueType,
                Label = dto.Label,
                EntryType = dto.EntryType,
                Value = dto.Value,
                Choices = dto.Choices?.Select(x => x.ToChoiceDefinition())
                    .ToList(),
                Constraints = dto.Constraints?.ToItemConstraints(),
                IsProtected = dto.IsProtected,
                IsStored = dto.IsStored
            };
        }

        public static CalfValueEntryDefinition ToCalfValueEntryDefinition(this CalfValueEntryDefinitionCustomDto dto)
        {
            // Items must be non-null. Each one is converted by the ToItemEntryDefinition overload
            // for its element type.
            return new CalfValueEntryDefinition
            {
                Items = dto.Items.Select(x => x.ToItemEntryDefinition())
                    .ToList()
            };
        }

        public static CalfItemEntryDefinition ToCalfItemEntryDefinition(this CalfItemEntryDefinitionCustomDto dto)
        {
            // Unlike the other item conversions, Constraints has no null check here and must be
            // present.
            return new CalfItemEntryDefinition
            {
                ItemName = dto.ItemName,
                ItemNumber = dto.ItemNumber,
                ValueType = dto.ValueType,
                EntryType = dto.EntryType,
                Constraints = dto.Constraints.ToItemConstraints()
            };
        }

        public static ChoiceDefinition ToChoiceDefinition(this ChoiceDefinitionDto dto)
        {
            // Copies the label and value pair unchanged. Choice lists, protocol quarters and item
            // choices are all built with this one method.
            return new ChoiceDefinition
            {
                Label = dto.Label,
                Value = dto.Value
            };
        }

        public static ItemConstraints ToItemConstraints(this ItemConstraintsCustomDto dto)
        {
            // Copies all six fields directly, with no value-type switch.
            return new ItemConstraints
            {
                IsRequired = dto.IsRequired,
                DefaultValue = dto.DefaultValue,
                MaximumValue = dto.MaximumValue,
                MinimumValue = dto.MinimumValue,
                MaximumLength = dto.MaximumLength,
                MinimumLength = dto.MinimumLength
            };
        }

        /// <summary>
        /// Only IsRequired and DefaultValue are copied, because this base DTO carries no bounds.
        /// Use ToItemEntryConstraints to get the bounds.
        /// </summary>
        public static ItemConstraints ToItemConstraints(this ItemConstraintsDto dto)
        {
            // Nothing is cast here, so any DTO subtype converts without throwing.
            return new ItemConstraints
            {
                IsRequired = dto.IsRequired,
                DefaultValue = dto.DefaultValue
            };
        }

        public static DairyProfile ToDairyProfile(this DairyProfileDto dto)
        {
            // DairyId is taken from the DTO's Id. The remaining profile fields copy one for one,
            // and HerdCodes is shared by reference.
            return new DairyProfile
            {
                DairyId = dto.Id,
                Type = dto.Type,
                WebsiteUrl = dto.WebsiteUrl,
                PhoneNumber = dto.PhoneNumber,
                Name = dto.Name,
                Description = dto.Description,
                ImageUrl = dto.ImageUrl,
                City = dto.City,
                StateProvince = dto.StateProvince,
                Country = dto.Country,
                HerdCodes = dto.HerdCodes,
                IsDiscoverable = dto.IsDiscoverable,
                SupportVendorType = dto.SupportVendorType
            };
        }

        public static FileMetadata ToFileMetadata(this FileMetadataDto dto)
        {
            // Copies the ETag, last-modified time and size one for one, with no change to any of
            // them.
            return new FileMetadata
            {
                ETag = dto.ETag,
                LastModified = dto.LastModified,
                SizeInBytes = dto.SizeInBytes
            };
        }

        public static OverheadItems ToOverheadItems(this OverheadItemsDto dto)
        {
            // A null Items list stays null. ScannableIds, HospitalListEventCodes and AssignableIds
            // must be non-null. ToList puts each of them in a new list, so later changes to the
            // DTO's sequences do not reach the entity.
            var overheadItems = new OverheadItems
            {
                Items = dto.Items?.Select(x => x.ToOverheadItem())
                    .ToList(),
                LastReceiveDate = dto.LastReceiveDate,
                DotIdFactor = dto.DotIdFactor,
                ReverseDotId = dto.ReverseDotId,
                InternationalIdFormat = dto.InternationalIdFormat,
                TimeZone = dto.TimeZone,
                TimesMilked = dto.TimesMilked,
                HerdAverageMilk = dto.HerdAverageMilk,
                ScannableIds = dto.ScannableIds.ToList(),
                MinimumAgeInMonthsBeforeBred = dto.MinimumAgeInMonthsBeforeBred,
                VoluntaryWaitingPeriod = dto.VoluntaryWaitingPeriod,
                Language = dto.Language,
                MinimumDaysInMilkForBredEntry = dto.MinimumDaysInMilkForBredEntry,
                HospitalListEventCodes = dto.HospitalListEventCodes.ToList(),
                AssignableIds = dto.AssignableIds.ToList(),
                DairyCowIdentityProperty = dto.DairyCowIdentityProperty
            };

            return overheadItems;
        }

        public static OverheadItem ToOverheadItem(this OverheadItemDto dto)
        {
            // Copies the item number, value and value type. The value is not converted by its
            // value type here.
            return new OverheadItem
            {
                ItemNumber = dto.ItemNumber,
                Value = dto.Value,
                ValueType = dto.ValueType
            };
        }

        public static SourceFarm ToSourceFarm(this SourceFarmDto dto)
        {
            // SourceFarmNumber is narrowed to int by an explicit cast. The other fields copy one
            // for one.
            var sourceFarm = new SourceFarm
            {
                Id = dto.Id,
                SourceFarmNumber = (int)dto.SourceFarmNumber,
                SourceFarmName = dto.SourceFarmName,
                HerdCode = dto.HerdCode,
                DairyId = dto.DairyId
            };

            return sourceFarm;
        }

        public static Pen ToPen(this PenDto dto)
        {
            // Copies every pen flag, capacity and timestamp. ToPen for PenSummaryDto builds the
            // same entity from the smaller summary shape.
            return new Pen {
                Id = dto.Id,
                PenNumber = dto.PenNumber,
                IsMilkingPen = dto.IsMilkingPen,
                IsDryPen = dto.IsDryPen,
                IsEnabled = dto.IsEnabled,
                Capacity = dto.Capacity,
                PenType = dto.PenType,
                ZoneId = dto.ZoneId,
                CreatedAt = dto.CreatedAt,
                Description = dto.Description,
                IsArtificialInseminationPen = dto.IsArtificialInseminationPen,
                IsBullPen = dto.IsBullPen,
                IsCalfPen = dto.IsCalfPen,
                IsHospitalPen = dto.IsHospitalPen,
                IsUserPen = dto.IsUserPen,
                UpdatedAt = dto.UpdatedAt
            };
        }


        /// Extended

        public static CowItem ToCowItem(this CowItemDto dto)
        {
            // Value is stored as its string form. A null value stays null, and a number such as
            // 3.5 is stored as its ToString text.
            return new CowItem
            {
                ItemNumber = dto.ItemNumber,
                Name = dto.Name,
                Type = dto.Type,
                Value = dto.Value?.ToString(),
                DisplayValue = dto.DisplayValue,
                UnitOfMeasure = dto.UnitOfMeasure
            };
        }

        /// <summary>
        /// Pen must be non-null. Lactation and DisposalCode are narrowed to int. ReproductionCode
        /// is cast by numeric value, so both enums must share their numbering.
        /// </summary>
        public static Cow ToCow(this CowDto dto)
        {
            // The pen is rebuilt through ToPen for PenDto, so the cow gets its own new Pen object
            // rather than sharing the DTO's.
            var cow = new Cow
            {
                Name = dto.CowName,
                Id = dto.Id,
                DairyId = dto.DairyId,
                Alive = dto.IsAlive,
                Breed = dto.Breed,
                CowNumber = dto.CowNumber,
                CurrentLactation = (int)dto.Lactation,
                Male = dto.IsMale,
                Pen = dto.Pen.ToPen(),
                ReproductionCode = (Data.Entities.ReproductionCode)dto.ReproductionCode,
                AbortionDate = dto.AbortionDate,
                SoldDate = dto.SoldDate,
                AgeInDays = dto.AgeInDays,
                ArchiveDate = dto.ArchiveDate,
                BeefWithdrawalDate = dto.BeefWithdrawalDate,
                BirthDate = dto.BirthDate,
                ConceptionDate = dto.ConceptionDate,
                DaysCarriedCalf = dto.DaysCarriedCalf,
                DaysInMilk = dto.DaysInMilk,
                DaysSinceLastHeat = dto.DaysSinceLastHeat,
                DisposalCode = (int)dto.DisposalCode,
                DryDate = dto.DryDate,
                ElectronicId = dto.ElectronicId,
                EnrollmentDate = dto.EnrollmentDate,
                FreshDate = dto.FreshDate,
                HeatDate = dto.HeatDate,
                MilkWithdrawalDate = dto.MilkWithdrawalDate,
                ProjectedCalving = dto.ProjectedCalving,
                DaysDry = dto.DaysDry,
                IsoId = dto.IsoId
            };

            return cow;
        }

        public static CowIndex ToCowIndex(this DairyCowIdentityDto dto)
        {
            // A null CowName becomes an empty string, and a null SourceFarmId becomes 0.
            // ReproductionCode, HerdStatus and AnimalType are cast by numeric value into the local
            // enums. This overload also copies DrpcId and RegisteredName.
            return new CowIndex
            {
                CowNumber = dto.CowNumber,
                DairyCowId = dto.DairyCowId,
                CurrentLactation = dto.CurrentLactation,
                ReproductionCode = (ReproductionCode)dto.ReproductionCode,
                Status = (Dranovex.Mobile.Data.Entities.CowStatus)dto.HerdStatus,
                CowType = (Dranovex.Mobile.Data.Entities.CowType)dto.AnimalType,
                CowName = dto.CowName ?? string.Empty,
                SourceFarmId = dto.SourceFarmId ?? 0,
                DisplayCowNumber = dto.DisplayCowNumber,
                VisibleId = dto.VisibleId,
                DrpcId = dto.DrpcId,
                ElectronicId = dto.ElectronicId,
                IsoId = dto.IsoId,
                RegisteredName = dto.RegisteredName,
                ControlNumber = dto.ControlNumber,
            };
        }

        public static Data.Entities.CowEvent ToCowEvent(this CowEventDto dto)
        {
            // Id is cast to long.
            return new Data.Entities.CowEvent
            {
                Id = (long)dto.Id,
                DaysInMilk = dto.DaysInMilk,
                EventCode = dto.EventCode,
                EventDate = dto.EventDate,
                EventDetails = dto.EventDetails,
                StandardEventCode = dto.StandardEventCode,
                Lactation = dto.Lactation,
                Name = dto.Name,
                PenJson = JsonConvert.SerializeObject(dto.Pen),
                Remark = dto.Remark,
                ResponsibleJson = JsonConvert.SerializeObject(dto.Responsible),
                Details = dto.EventDetails?.Description
            };
        }

        public static ItemsChangeDataDto ToItemsChangeDataDto(this ItemsChangeData dto)
        {
            // Items must be non-null. Unlike the event upload paths, items flagged NoInformation
            // are not dropped here.
            return new ItemsChangeDataDto
            {
                Items = dto.Items.Select(it => it.ToItemChangeDataDto())
                    .ToList()
            };
        }

        public static Data.Entities.DairyEmbryo ToDairyEmbryo(this DairyEmbryoDto dto)
        {
            // Responsible, Recipient and FreezeMethod are each serialized to JSON strings for
            // storage. A null object is stored as the text "null" rather than a null string.
            return new Data.Entities.DairyEmbryo
            {
                Id = dto.Id,
                DairyId = dto.DairyId,
                ResponsibleId = dto.ResponsibleId,
                ResponsibleJson = JsonConvert.SerializeObject(dto.Responsible),
                RecipientId = dto.RecipientId,
                RecipientJson = JsonConvert.SerializeObject(dto.Recipient),
                Donor = dto.Donor,
                DonorId = dto.DonorId,
                Sire = dto.Sire,
                SireId = dto.SireId,
                Breed = dto.Breed,
                Grade = dto.Grade,
                Stage = dto.Stage,
                Storage = dto.Storage,
                RecoveryType = dto.RecoveryType,
                TransferDate = dto.TransferDate,
                BreedingDate = dto.BreedingDate,
                BreedingCode = dto.BreedingCode,
                DairyCowId = dto.DairyCowId,
                IsDeleted = dto.IsDeleted,
                EmbryoAge = dto.EmbryoAge,
                Cane = dto.Cane,
                FrozenDate = dto.FrozenDate,
                FreezeMethodJson = JsonConvert.SerializeObject(dto.FreezeMethod),
                Straw = dto.Straw
            };
        }

        public static CowTestDay ToCowTestDay(this CowTestDayDto dto)
        {
            // Id and DairyCowId are cast to long. DaysInMilk and SomaticCellCount are narrowed to
            // short, whose range is -32768 to 32767. Pen is stored as JSON text.
            return new CowTestDay
            {
                Id = (long)dto.Id,
                DairyCowId = (long)dto.DairyCowId,
                Lactation = dto.Lactation,
                PenJson = JsonConvert.SerializeObject(dto.Pen),
                ConditionAffectingRecord = dto.ConditionAffectingRecord,
                DaysInMilk = (short)dto.DaysInMilk,
                FatCorrectedMilkWeight = dto.FatCorrectedMilkWeight,
                LogSomaticCellCount = dto.LogSomaticCellCount,
                MatureEquivalentFat = dto.MatureEquivalentFat,
                MatureEquivalentMilk = dto.MatureEquivalentMilk,
                MatureEquivalentProtein = dto.MatureEquivalentProtein,
                MatureEquivalentSolidsNotFat = dto.MatureEquivalentSolidsNotFat,
                MilkUreaNitrogen = dto.MilkUreaNitrogen,
                MilkWeight = dto.MilkWeight,
                PercentFat = dto.PercentFat,
                PercentLactose = dto.PercentLactose,
                PercentProtein = dto.PercentProtein,
                PercentSolidsNotFat = dto.PercentSolidsNotFat,
                RelativeValue = dto.RelativeValue,
                SomaticCellCount = (short)dto.SomaticCellCount,
                TestDate = dto.TestDate
            };
        }

        public static CowPrevLact ToCowPrevLact(this CowPrevLactDto dto)
        {
            // MatureEquivalent takes the DTO's MatureEquivalentMilk. The other lactation totals
            // and dates copy one for one.
            return new CowPrevLact
            {
                Lactation = dto.Lactation,
                DaysInMilk = dto.DaysInMilk,
                DryDate = dto.DryDate,
                FreshDate = dto.FreshDate,
                ConceptionDate = dto.ConceptionDate,
                RelativeValue = dto.RelativeValue,
                Age = dto.Age,
                DaysDry = dto.DaysDry,
                DaysOpen = dto.DaysOpen,
                MatureEquivalent = dto.MatureEquivalentMilk,
                TotalFat = dto.TotalFat,
                TotalMilk = dto.TotalMilk,
                TotalProtein = dto.TotalProtein
            };
        }

        public static CowMilkWeight ToCowMilkWeight(this CowMilkWeightDto dto)
        {
            // Copies the milking's date, lactation, day count, weight and its Estimated and
            // Missing flags unchanged.
            return new CowMilkWeight
            {
                Lactation = dto.Lactation,
                DaysInMilk = dto.DaysInMilk,
                Date = dto.Date,
                Estimated = dto.Estimated,
                Milking = dto.Milking,
                Missing = dto.Missing,
                Weight = dto.Weight
            };
        }

        public static CowDailyMilk ToCowDailyMilk(this CowDailyMilkDto dto)
        {
            // MilkWeights must be non-null, and each weight becomes a CowMilkWeight.
            return new CowDailyMilk
            {
                Date = dto.Date,
                MilkWeights = dto.MilkWeights.Select(mw => mw.ToCowMilkWeight())
                    .ToList(),
                Total = dto.Total
            };
        }

        public static DailyMilkProduction ToDailyMilkProduction(this DailyMilkProductionDto dto)
        {
            // Average, Deviation, Expected and DailyMilk must all be non-null. The first three
            // each become a single CowDailyMilk, and DailyMilk becomes a list of them.
            return new DailyMilkProduction
            {
                MilkShifts = dto.MilkShifts,
                Average = dto.Average.ToCowDailyMilk(),
                Deviation = dto.Deviation.ToCowDailyMilk(),
                Expected = dto.Expected.ToCowDailyMilk(),
                DailyMilk = dto.DailyMilk.Select(dm => dm.ToCowDailyMilk())
                    .ToList()
            };
        }

        /// <summary>
        /// The element already holds the local reproduction code type, so no cast is needed here.
        /// </summary>
        public static CowIndex ToCowIndex(this DairyCowIndexElement cowIndex)
        {
            // Null CowName and SourceFarmId fall back to an empty string and 0. DrpcId and
            // RegisteredName are not set by this overload.
            return new CowIndex
            {
                CowNumber = cowIndex.CowNumber,
                DairyCowId = cowIndex.DairyCowId,
                CurrentLactation = cowIndex.CurrentLactation,
                ReproductionCode = (Dranovex.Mobile.Data.Entities.ReproductionCode)cowIndex.ReproductionCode,
                Status = (Dranovex.Mobile.Data.Entities.CowStatus)cowIndex.HerdStatus,
                CowType = (Dranovex.Mobile.Data.Entities.CowType)cowIndex.AnimalType,
                CowName = cowIndex.CowName ?? string.Empty,
                SourceFarmId = cowIndex.SourceFarmId ?? 0,
                DisplayCowNumber = cowIndex.DisplayCowNumber,
                VisibleId = cowIndex.VisibleId,
                ControlNumber = cowIndex.ControlNumber,
                IsoId = cowIndex.IsoId,
                ElectronicId = cowIndex.ElectronicId
            };
        }
        
        public static Domain.CarePackages.CowIndex ToCowIndex(this CowDto cowIndex)
        {
            // DairyCowId comes from the cow's Id and CurrentLactation from its Lactation. The name
            // and source farm get the same fallbacks as the other index overloads, and DrpcId and
            // RegisteredName are not set.
            return new Domain.CarePackages.CowIndex
            {
                CowNumber = cowIndex.CowNumber,
                DairyCowId = cowIndex.Id,
                CurrentLactation = cowIndex.Lactation,
                ReproductionCode = (ReproductionCode)cowIndex.ReproductionCode,
                Status = (CowStatus)cowIndex.HerdStatus,
                CowType = (Dranovex.Mobile.Data.Entities.CowType)cowIndex.AnimalType,
                CowName = cowIndex.CowName ?? string.Empty,
                SourceFarmId = cowIndex.SourceFarmId ?? 0,
                DisplayCowNumber = cowIndex.DisplayCowNumber,
                VisibleId = cowIndex.VisibleId,
                ControlNumber = cowIndex.ControlNumber,
                IsoId = cowIndex.IsoId,
                ElectronicId = cowIndex.ElectronicId
            };
        }

        /// <summary>
        /// The summary carries only identity, type, capacity and zone. Every flag and timestamp
        /// stays at its default.
        /// </summary>
        public static Pen ToPen(this PenSummaryDto pen)
        {
            // Only the five summary fields are copied into the pen entity.
            return new Pen
            {
                Id = pen.Id,
                PenNumber = pen.PenNumber,
                PenType = pen.PenType,
                Capacity = pen.Capacity,
                ZoneId = pen.ZoneId
            };
        }

        public static HerdOpenWorklist ToHerdOpenWorklist(this HerdOpenWorklistDto dto)
        {
            // The DTO's UpdatedAt goes into UpdateAt. ListType and ListStatus are cast by numeric
            // value into the local enums.
            return new HerdOpenWorklist
            {
                Id = dto.Id,
                DairyId = dto.DairyId,
                ListName = dto.ListName,
                ListDescription = dto.ListDescription,
                ListCommand = dto.ListCommand,
                ListType = (Dranovex.Mobile.Data.Entities.WorklistType)dto.ListType,
                ListDate = dto.ListDate,
                CreatedAt = dto.CreatedAt,
                OnDoneCommand = dto.OnDoneCommand,
                PostProcessCommand = dto.PostProcessCommand,
                TodoCount = dto.TodoCount,
                OpenChangeCount = dto.OpenChangeCount,
                ClosedChangeCount = dto.ClosedChangeCount,
                DeliveredChangeCount = dto.DeliveredChangeCount,
                LastChange = dto.LastChange,
                ListStatus = (Dranovex.Mobile.Data.Entities.ChangeStatus)dto.ListStatus,
                UpdateAt = dto.UpdatedAt
            };
        }

        public static HerdWorklist ToHerdWorklist(this HerdWorklistDto dto)
        {
            // ReferencedItems and DairyCows must be non-null. DisplayedItems is shared by
            // reference. Each cow is built by ToWorklistCow, which has no access to the list, so
            // the list's values are stamped onto the cows after the object exists.
            var response = new HerdWorklist
            {
                Id = dto.Id,
                DairyId = dto.DairyId,
                CreatedAt = dto.CreatedAt,
                UpdatedAt = dto.UpdatedAt,
                IsDeleted = dto.IsDeleted,
                ListName = dto.ListName,
                ListDescription = dto.ListDescription,
                ListCommand = dto.ListCommand,
                ListDate = dto.ListDate,
                ListType = (Dranovex.Mobile.Data.Entities.WorklistType)dto.ListType,
                OnDoneCommand = dto.OnDoneCommand,
                PostProcessCommand = dto.PostProcessCommand,
                ReferencedItems = dto.ReferencedItems
                    .Select(i => i.ToWorklistItem())
                    .ToList(),
                DisplayedItems = dto.DisplayedItems,
                DairyCows = dto.DairyCows
                    .Select(c => c.ToWorklistCow())
                    .ToList(),
                TodoCount = dto.TodoCount
            };
            // Each cow knows the list it is on: the undo and the event clean-up read these.
            response.DairyCows.ForEach(c => (c.DairyId, c.WorklistId, c.ListType) = (response.DairyId, response.Id, response.ListType));

            return response;
        }

        public static WorklistItem ToWorklistItem(this Dranovex.Models.Reporting.WorklistItem item)
        {
            // Copies the four descriptive fields of the list column unchanged.
            return new WorklistItem
            {
                ItemNumber = item.ItemNumber,
                ItemName = item.ItemName,
                ItemType = item.ItemType,
                ItemDescription = item.ItemDescription
            };
        }

        public static WorklistCow ToWorklistCow(this WorklistCowDto dto)
        {
            // Items must be non-null. A null Events list becomes an empty list, so cows always
            // carry one. Each event goes through the EventChangeDataDto overload, which leaves
            // UserId unset.
            var result = new WorklistCow
            {
                DairyCowId = dto.DairyCowId,
                CowNumber = dto.CowNumber,
                PenNumber = dto.PenNumber,
                Items = dto.Items.Select(i => i.ToCowItem())
                    .ToList(),
                Events = dto.Events?.Select(i => i.ToEventChangeData())
                    .ToList() ?? new List<EventChangeData>()
            };

            return result;
        }


        public static HerdWorklistStatus ToHerdWorklistStatus(this HerdWorklistStatusDto dto)
        {
            // The list status is cast by numeric value. The four counts and LastChange copy
            // unchanged.
            return new HerdWorklistStatus
            {
                TodoCount = dto.TodoCount,
                OpenChangeCount = dto.OpenChangeCount,
                ClosedChangeCount = dto.ClosedChangeCount,
                DeliveredChangeCount = dto.DeliveredChangeCount,
                LastChange = dto.LastChange,
                ListStatus = (Dranovex.Mobile.Data.Entities.ChangeStatus)dto.ListStatus
            };
        }

        public static HerdChange ToHerdChange(this HerdChangeDto dto)
        {
            // ChangeData is JSON text parsed as EventsChangeData, and a null string stays null.
            // ChangeStatus, IdentificationType and ChangeType are cast by numeric value.
            var herdChange = new HerdChange
            {
                Id = dto.Id,
                CreatedAt = dto.CreatedAt,
                UpdatedAt = dto.UpdatedAt,
                HerdWorklistId = dto.HerdWorklistId,
                UserId = dto.UserId,
                ResponsibleId = dto.ResponsibleId,
                DairyId = dto.DairyId,
                DairyCowId = dto.DairyCowId,
                PenId = dto.PenId,
                IsDeleted = dto.IsDeleted,
                IdentificationType = (Dranovex.Mobile.Data.Entities.IdentificationType)dto.IdentificationType,
                ChangeStatus = (Dranovex.Mobile.Data.Entities.ChangeStatus)dto.ChangeStatus,
                ChangeType = (HerdChangeType)dto.ChangeType,
                ChangeData = dto.ChangeData != null
                    ? JsonConvert.DeserializeObject<EventsChangeData>(dto.ChangeData)
                    : null
            };
            return herdChange;
        }

        public static HerdChangeDto ToHerdChangeDto(this HerdChange herdChange)
        {
            // ChangeData is serialized to JSON, so a null object is sent as the text "null".
            // ToHerdChange parses that text back to null, so the round trip keeps it null.
            var herdChangeDto = new HerdChangeDto
            {
                Id = herdChange.Id,
                CreatedAt = herdChange.CreatedAt,
                UpdatedAt = herdChange.UpdatedAt,
                HerdWorklistId = herdChange.HerdWorklistId,
                UserId = herdChange.UserId,
                ResponsibleId = herdChange.ResponsibleId,
                DairyId = herdChange.DairyId,
                DairyCowId = herdChange.DairyCowId,
                PenId = herdChange.PenId,
                IsDeleted = herdChange.IsDeleted,
                IdentificationType = (Dranovex.Models.Herd.IdentificationType)herdChange.IdentificationType,
                ChangeStatus = (Dranovex.Models.Herd.ChangeStatus)herdChange.ChangeStatus,
                ChangeType = (int)herdChange.ChangeType,
                ChangeData = JsonConvert.SerializeObject(herdChange.ChangeData)
            };
            return herdChangeDto;
        }

        public static HerdChangeUpsert ToHerdChangeUpsert(this HerdChange herdChange)
        {
            // CreatedAt is converted with DateTime.ToUniversalTime, which treats a value whose
            // Kind is Unspecified as local time. Id, UpdatedAt, HerdWorklistId, UserId, DairyId
            // and ChangeStatus are not copied into the upsert.
            var herdChangeUpsert = new HerdChangeUpsert
            {
                CreatedAt = herdChange.CreatedAt.ToUniversalTime(),
                ResponsibleId = herdChange.ResponsibleId,
                PenId = herdChange.PenId,
                DairyCowId = herdChange.DairyCowId,
                IdentificationType = herdChange.IdentificationType,
                ChangeType = herdChange.ChangeType,
                ChangeData = herdChange.ChangeData
            };
            return herdChangeUpsert;
        }

        /// <summary>
        /// No CreatedAt is sent on update.
        /// </summary>
        public static HerdChangeUpdateDto ToHerdChangeUpdateDto(this HerdChangeUpsert herdChange)
        {
            // IdentificationType is cast by numeric value into the herd model enum.
            // AddAnimalToList is passed through to the request.
            var herdChangeUpdateDto = new HerdChangeUpdateDto
            {
                ResponsibleId = herdChange.ResponsibleId,
                PenId = herdChange.PenId,
                DairyCowId = herdChange.DairyCowId,
                IdentificationType = (Dranovex.Models.Herd.IdentificationType)herdChange.IdentificationType,
                ChangeType = herdChange.ChangeType,
                ChangeData = herdChange.ChangeData,
                AddAnimalToList = herdChange.AddAnimalToList
            };
            return herdChangeUpdateDto;
        }

        public static HerdChangeUpsertDto ToHerdChangeUpsertDto(this HerdChangeUpsert herdChange)
        {
            // CreatedAt is converted to UTC here as well, so an upsert built by ToHerdChangeUpsert
            // passes through a second conversion, which leaves an already-UTC value unchanged.
            // ChangeType is sent as an int.
            var getHerdChangeUpsertDto = new HerdChangeUpsertDto
            {
                CreatedAt = herdChange.CreatedAt.ToUniversalTime(),
                ResponsibleId = herdChange.ResponsibleId,
                PenId = herdChange.PenId,
                DairyCowId = herdChange.DairyCowId,
                IdentificationType = (Dranovex.Models.Herd.IdentificationType)herdChange.IdentificationType,
                ChangeType = (int)herdChange.ChangeType,
                ChangeData = herdChange.ChangeData,
                AddAnimalToList = herdChange.AddAnimalToList
            };
            return getHerdChangeUpsertDto;
        }

        /// <summary>
        /// Builds a local change record for a queued upsert before the service has assigned it an
        /// Id. Id and ChangeData are left unset.
        /// </summary>
        public static HerdChange QueuedToHerdChange(this HerdChangeUpsert change)
        {
            // UpdatedAt is set equal to CreatedAt, and UserId is taken from ResponsibleId.
            // CreatedAt is not converted to UTC here, so the local record keeps the upsert's own
            // time.
            var herdChange = new HerdChange
            {
                CreatedAt = change.CreatedAt,
                UpdatedAt = change.CreatedAt,
                HerdWorklistId = change.WorklistId,
                UserId = change.ResponsibleId,
                ResponsibleId = change.ResponsibleId,
                DairyId = change.DairyId,
                DairyCowId = change.DairyCowId,
                PenId = change.PenId,
                IdentificationType = change.IdentificationType,
                ChangeStatus = change.ChangeStatus,
                ChangeType = change.ChangeType
            };
            return herdChange;
        }

        public static MobileFeatureFlags ToMobileFeatureFlags(this MobileFeatureFlagsDto dto)
        {
            // AllowTodoLists is the only flag carried over into the local feature flags.
            var flags = new MobileFeatureFlags
            {
                AllowTodoLists = dto.AllowTodoLists
            };
            return flags;
        }

        public static ZoneHeartbeatSummary ToZoneHeartbeatSummary(this ZoneHeartbeatSummaryDto dto)
        {
            // Zone must be non-null, and it goes through the ToZone overload for that property's
            // type. The heartbeat fields copy unchanged.
            return new ZoneHeartbeatSummary
            {
                Id = dto.Id,
                HeartbeatData = dto.HeartbeatData,
                FailedAt = dto.FailedAt,
                HeartbeatDate = dto.HeartbeatDate,
                ZoneIntegrationName = dto.ZoneIntegrationName,
                HeartbeatType = dto.HeartbeatType,
                IntegrationType = dto.IntegrationType,
                IsHealthy = dto.IsHealthy,
                JobsEnabled = dto.JobsEnabled,
                LastSyncReceivedDate = dto.LastSyncReceivedDate,
                PendingChanges = dto.PendingChanges,
                ValidAsOf = dto.ValidAsOf,
                Zone = dto.Zone.ToZone(),
                ZoneIntegrationId = dto.ZoneIntegrationId
            };
        }

        public static ZoneSummary ToZone(this Dranovex.Api.Shared.Models.Ops.ZoneSummaryDto dto)
        {
            // Address must be non-null, and ToAddress copies it in full.
            return new ZoneSummary
            {
                Address = dto.Address.ToAddress(),
                HerdCode = dto.HerdCode,
                Id = dto.Id,
                ZoneName = dto.ZoneName,
                ZoneNumber = dto.ZoneNumber,
                ZoneType = dto.ZoneType
            };
        }

        public static AnimalTaskDto ToAnimalTaskDto(this ProtocolActionPatch dto)
        {
            // ActionData must be non-null. The cancel, delete and required flags are copied as
            // they are.
            return new AnimalTaskDto {
                ActionType = dto.ActionType,
                ActionData = dto.ActionData.ToActionDataDto(),
                IsDeleted = dto.IsDeleted,
                IsRequired = dto.IsRequired,
                IsCancelled = dto.IsCancelled
            };
        }

        public static AnimalTaskUpdateDto ToAnimalTaskUpdateDto(this ProtocolAction dto)
        {
            // PenNumber is narrowed to ushort. The nullable IdentificationType is cast by numeric
            // value, and null stays null.
            return new AnimalTaskUpdateDto
            {
                ActionType = dto.ActionType,
                IsDeleted = dto.IsDeleted,
                IsRequired = dto.IsRequired,
                IsCancelled = dto.IsCancelled,
                PenNumber = (ushort)dto.PenNumber,
                IsWrongPen = dto.IsWrongPen,
                ActionStatus = dto.ActionStatus,
                IdentificationType = (Dranovex.Models.Herd.IdentificationType?)dto.IdentificationType
            };
        }

        public static AnimalTaskActionStatusPatchDto ToProtocolActionStatusPatchDto(this ProtocolAction dto)
        {
            // Only ActionStatus goes into this patch, so the other task fields are left as they
            // are on the service.
            return new AnimalTaskActionStatusPatchDto
            {
                ActionStatus = dto.ActionStatus
            };
        }

        public static TaskActionDataDto ToActionDataDto(this ProtocolActionData dto)
        {
            return new TreatmentActionDataDto();
        }

        /// <summary>
        /// The cow is optional. It is used only as a fallback for pen data the task lacks.
        /// </summary>
        public static ProtocolAction ToProtocolAction(this AnimalTaskDto dto, CowDto cowDto)
        {
            // PenNumber falls back in order: the task's value, then the cow's, then 0. For
            // example, a null task pen with cow pen 12 gives 12, and both null give 0. PenId falls
            // back in the same way through the cow's Pen. Null ProtocolPlanId and ProtocolNumber
            // become 0, and null names and remark become empty strings.
            var protocol = new ProtocolAction
            {
                TaskId = dto.Id,
                DairyId = dto.DairyId,
                DairyCowId = dto.DairyCowId,
                ProtocolPlanId = dto.ProtocolPlanId ?? 0,
                ProtocolNumber = dto.ProtocolNumber ?? 0,
                DairyTechnicianId = dto.DairyTechnicianId,
                UserId = dto.UserId,
                UsageId = dto.UsageId,
                PremiseId = dto.PremiseId,
                ActionDate = dto.ActionDate,
                ActionStatus = dto.ActionStatus,
                ActionType = dto.ActionType,
                CreatedAt = dto.CreatedAt,
                UpdatedAt = dto.UpdatedAt,
                CompletedAt = dto.CompletedAt,
                IsDeleted = dto.IsDeleted,
                IsRequired = dto.IsRequired,
                IsCancelled = dto.IsCancelled,
                DayNumber = dto.DayNumber,
                CowNumber = dto.CowNumber,
                ActionName = dto.ActionName ?? string.Empty,
                ProtocolName = dto.PlanName ?? string.Empty,
                ProtocolType = dto.ProtocolType,
                Remark = dto.Remark ?? string.Empty,
                PenNumber = dto.PenNumber ?? cowDto?.PenNumber ?? 0,
                PenId = dto.PenId ?? cowDto?.Pen?.Id ?? 0,
                IsWrongPen = dto.IsWrongPen,
                Synchronized = true,
                DaysInMilk = dto.DaysInMilk,
                Lactation = (int)dto.Lactation,
                Age = dto.Age,
                DaysCarriedCalf = dto.DaysCarriedCalf,
                TimesBred = dto.TimesBred
            };
            return protocol;
        }

        public static MinimalUserIdentity ToUser(this MinimalUserIdentityDto dto)
        {
            // Copies the user's id, names, language, email and avatar one for one into the local
            // identity.
            return new MinimalUserIdentity
            {
                Id = dto.Id,
                DisplayName = dto.DisplayName,
                AvatarUrl = dto.AvatarUrl,
                Email = dto.Email,
                FirstName = dto.FirstName,
                Language = dto.Language,
                LastName = dto.LastName,
                Nickname = dto.Nickname
            };
        }

        public static DairyTechnician ToDairyTechnician(this DairyTechnicianDto dto)
        {
            // A null Actor stays null. Otherwise ToActor copies its display name and image.
            return new DairyTechnician
            {
                Id = dto.Id,
                DairyId = dto.DairyId,
                CreatedAt = dto.CreatedAt,
                IsEnabled = dto.IsEnabled,
                UserId = dto.UserId,
                Name = dto.Name,
                TechnicianNumber = dto.TechnicianNumber,
                UpdatedAt = dto.UpdatedAt,
                Actor = dto.Actor?.ToActor()
            };
        }

        public static Data.Entities.TreatmentActionData ToActionData(this TreatmentActionDataDto dto)
        {
            // Copies the drug, dose, lot, route, units and both drug ids unchanged.
            return new Data.Entities.TreatmentActionData
            {
                DrugName = dto.DrugName,
                Dose = dto.Dose,
                Lot = dto.Lot,
                AdministrationRoute = dto.AdministrationRoute,
                AnimalytixDrugId = dto.AnimalytixDrugId,
                RegisteredDrugId = dto.RegisteredDrugId,
                Units = dto.Units
            };
        }

        public static Actor ToActor(this ActorDto dto)
        {
            // Keeps only the display name and image of the actor.
            return new Actor
            {
                DisplayName = dto.DisplayName,
                ImageUrl = dto.ImageUrl
            };
        }

        public static ProtocolPlan ToProtocolPlan(this AnimalTaskProtocolDto dto)
        {
            // ProtocolNumber is cast to ulong, and the plan id comes from the DTO's Id.
            return new ProtocolPlan
            {
                ProtocolName = dto.ProtocolName,
                ProtocolNumber = (ulong)dto.ProtocolNumber,
                ProtocolPlanId = dto.Id
            };
        }

        public static Responsible ToResponsible(this AnimalTaskResponsibleDto dto)
        {
            // Name joins the first and last names with a single space, so first name A and last
            // name B give "A B". A null part interpolates as empty, which leaves the space in
            // place.
            return new Responsible
            {
                Id = dto.Id,
                Name = $"{dto.FirstName} {dto.LastName}",
                AvatarUrl = dto.AvatarUrl
            };
        }

        public static UserDairyRole ToUserDairyRole(this UserDairyRoleDto dto)
        {
            // UserId and DairyRoleId are cast to long. CreatedAt is copied as it is.
            var userDairyRole = new UserDairyRole
            {
                UserId = (long)dto.UserId,
                DairyRoleId = (long)dto.DairyRoleId,
                CreatedAt = dto.CreatedAt
            };

            return userDairyRole;
        }

        public static SystemMessage ToSystemMessage(this SystemMessageDto dto)
        {
            // MessageType and MessageFormat are cast by numeric value into the local enums. The
            // message text and the start and end times copy unchanged.
            var result = new SystemMessage
            {
                Id = dto.Id,
                Message = dto.Message,
                StartAt = dto.StartAt,
                EndAt = dto.EndAt,
                MessageType = (Dranovex.Mobile.Data.Entities.MessageType)dto.MessageType,
                MessageFormat = (Dranovex.Mobile.Data.Entities.MessageFormat)dto.MessageFormat
            };

            return result;
        }

        public static DetailedUser ToDetailedUser(this UserProfileDto dto)
        {
            // Id is copied twice, once as it is and once cast to long as UserProfileId. The
            // remaining profile and format settings copy one for one.
            var detailedUser = new DetailedUser
            {
                Id = dto.Id,
                UserProfileId = (long)dto.Id,
                Email = dto.Email,
                LastName = dto.LastName,
                FirstName = dto.FirstName,
                AboutMe = dto.AboutMe,
                AvatarUrl = dto.AvatarUrl,
                DateFormat = dto.DateFormat,
                DecimalFormat = dto.DecimalFormat,
                IsDiscoverable = dto.IsDiscoverable,
                Language = dto.Language,
                Nickname = dto.Nickname,
                TimeFormat = dto.TimeFormat,
                Units = dto.Units,
                UserType = dto.UserType
            };

            return detailedUser;
        }
    }
}
