/*
 * Extends the upload description with a file type and reporting metadata.
 */
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models
{
    public class FileToUploadExtendedDto : FileToUploadDto
    {
        public FileType FileType { get; set; }
        public Shared.Models.Reporting.FileToUploadMetadataDto Metadata { get; set; }
    }
}
