/*
 * Kinds of calling client, numbered explicitly; NotSet is zero, so an unassigned value reads as
 * NotSet.
 */
namespace Dranovex.Models.Ops
{
    public enum ClientType
    {
        NotSet = 0,

        PlatformUI = 1,

        PlatformAndroid = 2,

        PlatformIOS = 3,

        PlatformAdmin = 4,

        DCLiteAndroid = 5,

        ZoneIntegration = 6,

        OutgoingIntegration = 7,

        Cargill = 8,

        Web = 9,

        Mobile = 10
    }
}
