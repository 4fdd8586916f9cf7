/*
 * Kinds of author; Undefined is zero, so it is the default.
 */
namespace Dranovex.Models.Ops
{
    public enum AuthorType
    {
        Undefined = 0,

        User = 1,

        OutgoingIntegration = 2,

        PmsClient = 3
    }
}
