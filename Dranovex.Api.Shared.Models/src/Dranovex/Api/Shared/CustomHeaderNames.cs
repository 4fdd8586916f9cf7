/*
 * Holds HTTP header names as constants; only IntegrationVersion's text differs from its field
 * name.
 */
namespace Dranovex.Api.Shared
{
  public class CustomHeaderNames
  {
    public const string Link = "Link";
    public const string ClientType = "ClientType";
    public const string ClientVersion = "ClientVersion";
    public const string IntegrationVersion = "Integration-Version";
  }
}
