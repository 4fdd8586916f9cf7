/*
 * Pairs a resource URL with an image string, neither of them checked here.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UploadDto {
        public string ResourceUrl { get; set; }

        public string Image { get; set; }
    }
}
