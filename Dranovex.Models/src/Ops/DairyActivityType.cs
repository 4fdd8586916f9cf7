/*
 * Dairy activity kinds, implicitly numbered zero to three in declared order.
 */
namespace Dranovex.Models.Ops
{
    public enum DairyActivityType
    {
        BatchUploaded,
        CarePackageGenerated,
        UserLogin,
        FileTransfer
    }
}
