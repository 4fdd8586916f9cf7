/*
 * Input for creating or updating a scheduled activity, with ActivityData typed by T.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ScheduledActvityUpsertDto<T> {
        /// <summary>
        /// Time is nullable so that Required can reject a missing value instead of accepting a
        /// default date.
        /// </summary>
        [Required]
        public DateTimeOffset? Time { get; set; }
        public int DurationInMinutes { get; set; }
        public bool SetReminder { get; set; }
        [Required]
        public T ActivityData { get; set; }
        public ulong? AssignedToId { get; set; }
        public string Comments { get; set; }
    }
}
