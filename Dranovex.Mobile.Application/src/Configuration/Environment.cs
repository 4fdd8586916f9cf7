/*
 * Names the deployment environments a configuration can target, from Develop to Production.
 */
namespace Dranovex.Mobile.Application.Configuration
{
    public enum Environment
    {
        Develop,
        QA,
        Staging,
        Production
    }
}
