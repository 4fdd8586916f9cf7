/*
 * Reads stored ProductType values back into DairyProductType when LiteDB deserializes documents,
 * accepting older stored names as well as the current enum names. LocalDbContext calls
 * DairyProductTypeMapper from BsonMapper.Global.ResolveMember for each mapped member, so the
 * mapper first filters for the right member, then swaps in a custom Deserialize delegate.
 */
using LiteDB;

using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Context {
  public static class BsonMapperResolver {


    private const string MemberNameProductType = "ProductType";

    // Serialized product type names from earlier versions.
    private const string KeyPlatform = "Platform";
    /// <summary>
    /// Example: a stored "DairyCompPRO" reads as DCPRO, and both "DCLite" and "DairyCompGO" read as
    /// DCLite.
    /// </summary>
    private const string KeyDairyCompPRO = "DairyCompPRO";
    private const string KeyDCLite = "DCLite";
    private const string KeyDairyCompGO = "DairyCompGO";

    /// <summary>
    /// Custom member resolver for ProductType.
    /// </summary>
    /// <param name="memberMapper">The mapper.</param>
    public static void DairyProductTypeMapper(MemberMapper memberMapper) {

      // Only enum members named ProductType are changed, and only how they are read; Serialize is
      // left unchanged.
      if (memberMapper.DataType.IsEnum && memberMapper.MemberName == MemberNameProductType) {
        memberMapper.Deserialize = (value, mapper) =>
        {
          if (value == KeyPlatform || value == DairyProductType.DRANOVEX.ToString())
            return DairyProductType.DRANOVEX;
          else if (value == KeyDairyCompPRO || value == DairyProductType.DCPRO.ToString())
            return DairyProductType.DCPRO;
          else if (value == KeyDCLite || value == DairyProductType.DCLite.ToString())
            return DairyProductType.DCLite;
          else if (value == KeyDairyCompGO || value == DairyProductType.DCLite.ToString())
            return DairyProductType.DCLite;
          else if (value == DairyProductType.None.ToString())
            return DairyProductType.None;
          else if (value == DairyProductType.Cooperative.ToString())
            return DairyProductType.Cooperative;
          else if (value == DairyProductType.DRANOVEXOnly.ToString())
            return DairyProductType.DRANOVEXOnly;

          // Any value that matches none of the names above becomes None rather than raising an
          // error.
          return DairyProductType.None;
        };
      }
    }
  }
}
