/*
 * Carries one herd event for a cow, with lactation, pen, technician and protocol context and
 * optional withdrawal dates. The event details are polymorphic and are resolved by
 * EventDetailsConverter from the JSON keys present.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
	using global::System;
	using global::System.ComponentModel.DataAnnotations.Schema;
	using Newtonsoft.Json;
	using Dranovex.Models.Interfaces;

	public class HerdEventDto : IEntity, ICreateableEntity, IUpdateableEntity
	{
		public ulong Id { get; set; }
		public MinimalDairyCowIdentityDto DairyCow { get; set; }
		public ulong DairyCowId { get; set; }
		public DateTimeOffset EventDate { get; set; }
		public string EventName { get; set; }
		public string Remark { get; set; }
		public int DaysInMilk { get; set; }
		public int AgeInDays { get; set; }
		public byte LactationAtEvent { get; set; }
		public ulong? PenId { get; set; }
		public ushort PenNumber { get; set; }
        /// <summary>
        /// On read, the converter picks the subtype from the camelCase keys present, tested in this
        /// order: interval with breedingCode, then interval alone, calvesAdded, fromPenNumber,
        /// protocolNumber, disposalCode, comments, embryo, and height or weight. If none of these
        /// keys is present, the details are read as null. On write, the converter emits camelCase
        /// JSON through its own settings.
        /// </summary>
        [JsonConverter(typeof(EventDetailsConverter))]
        public BaseEventDetailsDto EventDetails { get; set; }
        public byte TimesBredAtEvent { get; set; }
        public DisposalCodeDefinitionDto DisposalCodeDefinition { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public int DaysDry { get; set; }
        public string CalvingEase { get; set; }
        public ulong? TechnicianId { get; set; }
        public ushort? TechnicianNumber { get; set; }
        public string TechnicianName { get; set; }
        public string ProtocolName { get; set; }

        public ushort? ProtocolNumber { get; set; }

        /// <summary>
        /// Gets or sets the milk withdrawal date.
        /// </summary>
        /// <value>The milk withdrawal date.</value>
        public DateTimeOffset? MilkWithdrawalDate { get; set; }

        /// <summary>
        /// Gets or sets the beef withdrawal date.
        /// </summary>
        /// <value>The beef withdrawal date.</value>
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
	}
}
