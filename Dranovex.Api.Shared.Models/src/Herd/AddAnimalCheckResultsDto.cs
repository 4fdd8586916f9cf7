using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Validation results for one add-animal change.
    /// </summary>
    public class AddAnimalCheckResultsDto
    {
        /// <summary>
        /// Index of parameter on which the validation problem appeared. For each add-cow change add as many validations as there
        /// are updateParameters
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Every problem found for the change at Index.
        /// </summary>
        public IList<CowChangeValidationResultDto> ValidationResults { get; set; }
    }
}
