/*
 * Adds a file type and a domain type; the RequiredIf attribute makes the domain type required when
 * FileType is Alert.
 */
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models
{
    public class FileToUploadAdminDto : FileToUploadDto
    {
        public FileType FileType { get; set; }

        [RequiredIf(nameof(FileType), FileType.Alert)]
        public DomainType? DomainType { get; set; }
    }
}
