/*
 * Wraps one file key string; the key is given at construction and can also be set later.
 */
namespace Dranovex.Api.Shared.Models
{
    public class FileKeyDto
    {
        public string FileKey { get; set; }

        public FileKeyDto(string fileKey)
        {
            FileKey = fileKey;
        }
    }
}
