using System;

using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Dranovex.Mobile.Data.Entities;
using LiteDB;

namespace Dranovex.Mobile.Data.Context
{
  public class LocalDbContext : LiteDatabase {

    /// <summary>
    /// A shared connection lets several LiteDatabase instances open the same file; a direct one
    /// keeps it to this one.
    /// </summary>
    public LocalDbContext(string dbpath, bool exclusive = false)
      : base(@"Filename=" + dbpath +
             @";Connection=" + ((exclusive) ? @"Direct" : @"Shared") +
             @";Journal=false" +
             @";Timeout=00:20:00") {

      // Empty strings are stored as empty strings, not turned into null.
      BsonMapper.Global.EmptyStringToNull = false;

      // ResolveMember is set on the global mapper, so the ProductType mapping applies to every
      // LiteDB database in the process, not just this one.
      BsonMapper.Global.ResolveMember = (Type type, MemberInfo memberInfo, MemberMapper memberMapper) => {
        // Additional member mappers here.
        BsonMapperResolver.DairyProductTypeMapper(memberMapper);
      };

      // Runs after the mapper is configured so index creation already uses the custom member
      // resolution.
      Initialize(dbpath);
    }

    #region Data

    #region Local

    #region Responsible

    /// <summary>
    /// Each dairy gets its own collection, named with a TR_ prefix plus the dairy id, e.g. dairy 42
    /// uses "TR_42".
    /// </summary>
    public ILiteCollection<Responsible> Responsibles(ulong dairyId) {
      var key = $"TR_{dairyId}";
      return GetCollection<Responsible>(key);
    }

    #endregion

    /// <summary>
    /// Per-dairy collection named PP_ plus the dairy id, e.g. "PP_42".
    /// </summary>
    public ILiteCollection<ProtocolPlan> ProtocolPlans(ulong dairyId) {
      var key = $"PP_{dairyId}";
      return GetCollection<ProtocolPlan>(key);
    }

    public ILiteCollection<DairyCowCreate> DairyCowsCreatedQueue {
      get {
        return GetCollection<DairyCowCreate>();
      }
    }

    public ILiteCollection<ItemChangeData> ItemChangeDataQueue {
      get {
        return GetCollection<ItemChangeData>();
      }
    }

    public ILiteCollection<DairyFeatures> DairyFeatures {
      get {
        return GetCollection<DairyFeatures>();
      }
    }



    public ILiteCollection<PenCorrectionCow> PenCorrectionQueue {
      get {
        return GetCollection<PenCorrectionCow>();
      }
    }

    #region Cow Change

    public ILiteCollection<EventChangeData> EventChangeQueue {
      get {
        return GetCollection<EventChangeData>();
      }
    }

    #endregion Cow Change

    #region Vet Event

    public ILiteCollection<EventChangeDataVetlist> VetlistEventChangeQueue {
      get {
        return GetCollection<EventChangeDataVetlist>();
      }
    }

    #endregion Vet Event

    #region Worklist

    public ILiteCollection<WorklistCow> WorklistCows {
      get {
        return GetCollection<WorklistCow>();
      }
    }

    public ILiteCollection<HerdChangeUpsert> WorklistChangeQueue {
      get {
        return GetCollection<HerdChangeUpsert>();
      }
    }


    /// <summary>
    /// The collection name is the dairy id behind an underscore, e.g. "_42" (LiteDB 5 names start
    /// with a letter or underscore); GetMyDairies names its collection the same way from the user
    /// id, so a dairy id equal to a user id gives the same name.
    /// </summary>
    public ILiteCollection<HerdOpenWorklist> GetOpenWorklists(ulong dairyId) {
      var key = $"_{dairyId}";
      return GetCollection<HerdOpenWorklist>(key);
    }

    /// <summary>
    /// Per-dairy collection named PA_ plus the dairy id, e.g. "PA_42".
    /// </summary>
    public ILiteCollection<ProtocolAction> TodayTasks(ulong dairyId) {
      var key = $"PA_{dairyId}";
      return GetCollection<ProtocolAction>(key);
    }

    public ILiteCollection<HerdWorklist> Worklists {
      get {
        return GetCollection<HerdWorklist>();
      }
    }
    public ILiteCollection<HerdChange> WorklistChanges {
      get {
        return GetCollection<HerdChange>();
      }
    }

    public ILiteCollection<HerdWorklistStatus> WorklistStatuses {
      get {
        return GetCollection<HerdWorklistStatus>();
      }
    }

    /// <summary>
    /// Unkeyed collection of HerdOpenWorklist, separate from the per-dairy collections returned by
    /// GetOpenWorklists.
    /// </summary>
    public ILiteCollection<HerdOpenWorklist> WorklistsWithDetails {
      get {
        return GetCollection<HerdOpenWorklist>();
      }
    }
    #endregion Worklist

    #endregion Local

    #region Server

    #region Dairy

    public ILiteCollection<DairyProfile> MyDairiesProfiles {
      get {
        return GetCollection<DairyProfile>();
      }
    }

    /// <summary>
    /// Per-user collection named with the user id behind an underscore.
    /// </summary>
    public ILiteCollection<DairySummary> GetMyDairies(ulong userId) {
      var key = $"_{userId}";
      return GetCollection<DairySummary>(key);
    }
    #endregion Dairy

    #region User
    public ILiteCollection<User> Users {
      get {
        return GetCollection<User>();
      }
    }
    #endregion User

    #endregion Server

    #endregion Data

    #region Init

    /// <summary>
    /// Creates the database folder if absent, then adds unique indexes so a duplicate DairyId or
    /// user Id fails on insert.
    /// </summary>
    private void Initialize(string databasePath) {
      var directory = System.IO.Path.GetDirectoryName(databasePath);
      if (!Directory.Exists(directory))
        Directory.CreateDirectory(directory);

      // Ensure unique dairy id.
      MyDairiesProfiles.EnsureIndex(d => d.DairyId, unique: true);

      // Ensure unique user id.
      Users.EnsureIndex(u => u.Id, unique: true);
    }

    #endregion Init
  }
}
