/*
 * Company metric counts, implicitly numbered from zero in declared order.
 */
namespace Dranovex.Models.Ops
{
    public enum CompanyMetricType
    {
        DairiesCount,
        IntegrationsCount,
        UsersCount,
        InvitesCount
    }
}
