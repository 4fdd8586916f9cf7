/*
 * Holds a comma-separated list of standard item numbers, which the validation attributes require
 * to have one to five elements, plus optional pen numbers. StandardItemsParsed turns the list into
 * enum values on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class HerdStoredItemQueryConditionsDto
    {
        [Required]
        [MinimumElements(1, ',')]
        [MaximumElements(5, ',')]
        [StandardItemNumber]
        public string StandardItemNumbers { get; set; }
        [SwaggerExclude]
        public List<StandardItemNumber> StandardItemsParsed => GetStandardItemNumbers();

        public int[] Pens { get; set; }

        /// <summary>
        /// Upper-cases and trims the whole string, splits on commas, and keeps only the pieces that
        /// name a defined StandardItemNumber. A null StandardItemNumbers gives null.
        /// </summary>
        protected List<StandardItemNumber> GetStandardItemNumbers()
        {
            return StandardItemNumbers?.ToUpper().Trim().Split(',')
                .Where(x => Enum.IsDefined(typeof(StandardItemNumber), x.Trim()))
                .Select(x => (StandardItemNumber)Enum.Parse(typeof(StandardItemNumber), x)).ToList();
        }
    }

}
