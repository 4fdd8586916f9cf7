/*
 * Defines a named card showing a set of item numbers. It has flags for overview, details and
 * mobile, plus colors, a lactation group and a parentage flag.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowItemCardDto
    {
        public ulong Id { get; set; }

        /// <summary>
        /// Required rejects a null, empty or whitespace-only Name, because AllowEmptyStrings
        /// defaults to false.
        /// </summary>
        [Required]
        public string Name { get; set; }
        
        public int[] Items { get; set; }

        public bool Overview { get; set; }

        public bool Details { get; set; }

        public bool Mobile { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        public int LactationGroup { get; set; }

        public bool Parentage { get; set; }
    }
}
