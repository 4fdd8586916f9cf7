/*
 * Feedback submission with a required client context and message content, checked through data
 * annotations.
 */
using Dranovex.Api.Shared.Validation;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Messages
{
    public class FeedbackContextDto
    {
        /// <summary>
        /// AllowEmptyStrings = false makes Required reject empty and whitespace-only strings as
        /// well as null.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Client { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Version { get; set; }
        public string Section { get; set; }
        public ulong? DairyId { get; set; }
    }

    public class FeedbackMessageDto
    {
        [Required]
        public FeedbackContextDto Context { get; set; }
        [Required]
        public string Content { get; set; }
        /// <summary>
        /// A null Rating passes validation, and a rating that is set must be from 1 to 5.
        /// </summary>
        [Range(1, 5)]
        public int? Rating { get; set; }
    }
}
