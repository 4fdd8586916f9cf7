using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Bulk insert row; Index ties each result back to its input row.
    /// </summary>
    public class DairyCowCreateForBulkInsertionDto : BaseAnimalCreateDto
    {
        /// <summary>
        /// Echoed as DairyCowInsertResultDto.Index so callers can match failures to input rows.
        /// </summary>
        public int Index { get; set; }

        // Allow null for Bulk insertion process when birthdate not provided
        public new DateTimeOffset? BirthDate { get; set; }
    }
}
