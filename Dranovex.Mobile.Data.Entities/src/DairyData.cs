using LiteDB;
using Dranovex.Api.Shared;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities {
  #region Dairy Data

  /// <summary>
  /// Enumeration for dairy access levels DB decodes.
  /// Do not Change these Values -- they are referenced from the DB
  /// </summary>
  public enum DairyAccessLevels {
    /// <summary>
    /// Stored numbers: 0 is read-only and 1 is write access.
    /// </summary>
    HerdRead = 0,
    HerdWrite = 1,
    AccessDairy = 2,
    ManageDairy = 3,
    Edit = 4
  }

  /// <summary>
  /// Enumeration for the Hospital list sounds.
  /// </summary>
  public enum HospitalListSounds {
    /// <summary>
    /// Implicit values follow declaration order; add new sounds at the end to keep existing
    /// numbers.
    /// </summary>
    DeviceDateEvents,
    CheckForResidue,
    EvaluateAndHold,
    ReadyForBeef,
    TreatThisAnimal,
    ToInject,
    ToTreat,
    ToCheck,
    SynchMilk,
    SynchBeef
  }
  #endregion Dairy Data
}
