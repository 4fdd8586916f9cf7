/*
 * Client kinds with explicitly assigned numbers, which stay fixed if members are reordered.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public enum ClientType
    {
        PlatformAndroid = 2,
        PlatformIOS = 3,
        Morpheus = 11
    }
}
