/*
 * Input for creating or updating a system message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class SystemMessageUpsertDto {
        [Required(AllowEmptyStrings = false)]
        public string Message { get; set; }
        /// <summary>
        /// Both dates are nullable so Required can reject them when absent. EndAt passes StartAt's
        /// name to DateGreaterThan through nameof, so a rename stays in step.
        /// </summary>
        [Required]
        public DateTimeOffset? StartAt { get; set; }
        [Required, DateGreaterThan(nameof(StartAt))]
        public DateTimeOffset? EndAt { get; set; }
        public SystemMessageType MessageType { get; set; }
        public SystemMessageFormat MessageFormat { get; set; }
    }
}
