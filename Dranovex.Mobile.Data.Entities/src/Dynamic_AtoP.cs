using System;

/// <summary>
/// Enumeration for the pen correction mode.
/// </summary>
public enum PenCorrectionMode {
  /// <summary>
  /// Explicit values keep the numeric codes stable if members are reordered.
  /// </summary>
  Worklist = 0,
  OpenTasks = 1,
  InSwingoverList = 2,
  Add = 3,
}

namespace Dranovex.Mobile.Data.Entities {
  #region Persisted Local

  #region DairyCowCreate

  /// <summary>
  /// Enum for cdat rating and created on
  /// </summary>
  public enum CDatOptions {
    /// <summary>
    /// The only member; its value 0 is also the enum default.
    /// </summary>
    ChooseNewCdd = 0
  }
  #endregion DairyCowCreate

  #endregion  Persisted Local

  #region ItemChangeData

  /// <summary>
  /// Enum for options to include overdue.
  /// </summary>
  public enum TaskOverdueOptions {
    /// <summary>
    /// No explicit values, so IncludeOverdue is 0 and is the default.
    /// </summary>
    IncludeOverdue,
    ExcludeOverdue
  }

  /// <summary>
  /// Enumeration for task status options when selecting the open tasks.
  /// </summary>
  public enum TaskStatusOptions {
    /// <summary>
    /// Zero means no filter on status; stored or bound numbers depend on these values.
    /// </summary>
    AllTaskStatus = 0,    // Do not change these ValueMember numbers (source of Erroneous DB bug fix)
    Completed = 1,
    Skipped = 2
  }

  /// <summary>
  /// Enumeration for the task type options when selecting the open tasks.
  /// </summary>
  public enum TaskTypeOptions {
    /// <summary>
    /// Zero means no filter on task type, matching the rule in TaskStatusOptions.
    /// </summary>
    AllTaskTypes = 0,    // Do not change these ValueMember numbers (source of Erroneous DB bug fix)
    TimedAI = 1,
    Treatment = 2,
    Other = 3,
  }

  /// <summary>
  /// Enumeration for the task tabs when displaying the open tasks.
  /// </summary>
  public enum TaskTabs {
    Todo,
    Done
  }

  /// <summary>
  /// Enum for list view options.
  /// </summary>
  public enum ListViewOptions {
    ListView,
    GridView,
    NotSet,
    Client
  }

  /// <summary>
  /// Enumeration for the reproduction status.
  /// </summary>
  public enum ReproductionCode {
    /// <summary>
    /// Values are explicit; inserting a member must not renumber the existing ones.
    /// </summary>
    HeiferCalf = 0,
    DoNotBreed = 1,
    Fresh = 2,
    Open = 3,
    Bred = 4,
    Pregnant = 5,
    Dry = 6,
    SoldOrDead = 7,
    BullCalf = 8,
    Cycling = 20,
    VeryEarlyPd = 21,
    EarlyPd = 22,
    SuspectPregnant = 23,
    GoodPregnant = 24,
    NeedAttentionOpen = 25,
    EarlyPregnant = 26,
    LatePregnant = 27,
    Archived = 28,
    ConfirmedPregnant = 29,
    ConfirmedPregnantLatePregnant = 30
  }

  /// <summary>
  /// Enumeration for the protocol status.
  /// </summary>
  public enum ProtocolStatus {
    /// <summary>
    /// None is 0 and so is the default for an unset status.
    /// </summary>
    None = 0,
    InTreatment = 1,
    CheckDate = 2,
    MilkDate = 3,
    MeatDate = 4,
    MilkAndMeatDate = 5,
    Loaded = 6,
    Progress = 7,
    Paused = 8,
    Completed = 9,
    OverDue = 10,
    Checked = 20
  }

  #endregion ItemChangeData


}
