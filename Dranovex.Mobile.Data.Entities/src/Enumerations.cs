 
namespace Dranovex.Mobile.Data.Entities {
  #region Support Enums
  /// <summary>
  /// Enumeration: system message type, corresponding with the dairy
  /// </summary>
  public enum MessageType {
    /// <summary>
    /// Implicit values follow declaration order; Information is 0 and the default.
    /// </summary>
    Information,
    Maintenance,
    Critical,
    Security
  }

  /// <summary>
  /// Enumeration: system message format, corresponding with the dairy
  /// </summary>
  public enum MessageFormat {
    Plain,
    Markdown
  }

  /// <summary>
  /// Enumeration for the system message status as determined by start date and expiration date.
  /// </summary>
  public enum SystemMessageStatus {
    // Do not change these Values -- they are referenced from the DB
    Pending,
    /// <summary>
    /// Implicit numbering: Pending 0, Active 1, Expired 2; inserting a member shifts the stored
    /// values.
    /// </summary>
    Active,
    Expired,
    Completed,
  }

  public enum RequestStatus {
    // Do not change these Values -- they are referenced from the DB
    // Dairy Request Status
    NotSet = 0,
    Invited = 1,           // Do not Remove
    Requested = 2,         // Do not Remove
    InviteDeclined = 3,    // Do not Remove
    AccessRequestDeclined = 4,   // Do not Remove
    InviteAccepted = 5,    // Do not Remove
    AccessRequestApproved = 6,  // Do not Remove
    AccessRequestCanceled = 7,   // Do not Remove
    InviteCanceled = 8,      // Do not Remove
    /// <summary>
    /// Connected is set apart at 100 so request states 1 to 8 can grow without colliding with it.
    /// </summary>
    Connected = 100,
    Submitted = 9,
    Rejected = 101,
  }

  /// <summary>
  /// Enumeration for the task type options when using the protocol filter.
  /// </summary>
  public enum ProtocolTypeOptions {
    /// <summary>
    /// Zero means no filter on protocol type.
    /// </summary>
    AllProtocolTypes = 0,
    Reproduction = 1,
    Other = 2,
  }

  /// <summary>
  /// Enumeration for detail status types.
  /// </summary>
  public enum DetailStatus {
    // Do not change these Values -- they are referenced from the DB
    Downloading,
    /// <summary>
    /// Implicit numbering: Downloading 0, Pending 1, Complete 2; order matters for stored values.
    /// </summary>
    Pending,
    Complete,
    Warning,
    Alert,
    Collecting = 6,
    Incomplete = 7,
    NeedsDownload = 8
  }
  #endregion Support Enums

  #region Cow Enums
  /// <summary>
  /// Enumeration for the status options when searching for cows.
  /// </summary>
  public enum StatusOptions {
    Alive = 0,
    /// <summary>
    /// Zero shows only live animals; 1 widens the search to include sold ones.
    /// </summary>
    AliveAndSold = 1,
    Dead = 2
  }

  /// <summary>
  /// Enumeration for gender options.
  /// </summary>
  public enum GenderOptions {
    Male = 0,
    Female = 1,
  }

  /// <summary>
  /// Enumeration for a cow's IdentificationType.
  /// </summary>
  public enum IdentificationType {
    Unknown = 0,
    Tap = 1,
    Scan = 2,
    Voice = 3,
    Permanent = 4,
    NoID = 5,
    NFC = 6,
    Electronic = 7,
    CowNumber = 8,
    HerdScreen = 9,
    TagNumber = 10,
    RFID = 11,
    ScanBarcode = 12,
    SpokenNumber = 13
  }

  /// <summary>
  /// Status of the cow.
  /// </summary>
  public enum CowStatus {
    /// <summary>
    /// Values step by 10, leaving room for new states between them without renumbering.
    /// </summary>
    Active = 0,
    Sold = 10,
    Dead = 20,
    SoldSoon = 30,
    Healthy = 40
  }

  /// <summary>
  /// Enumeration for the type of the cow.
  /// </summary>
  public enum CowType {
    /// <summary>
    /// Undefined is 0 and is the default for an unset type.
    /// </summary>
    Undefined = 0,
    Calf = 1,
    Heifer = 2,
    Cow = 3,
    Bull = 4,
    Steer = 5,
    HeifBarren = 6
  }
  #endregion Cow Enums

  #region Log/Drop Enums
  /// <summary>
  /// Enumeration for event codes.
  /// </summary>
  public enum EventCodes {
    /// <summary>
    /// Explicit codes are kept, not sequential.
    /// </summary>
    BRED = 5,
    MOVE = 9,
    ET_BRED = 3000
  }
  #endregion Log/Drop Enums

  #region Miscellaneous Enums
  /// <summary>
  /// Enumeration for pin settings.
  /// </summary>
  public enum PinSettings {
    /// <summary>
    /// Implicit values follow declaration order; Always is 0.
    /// </summary>
    Always,
    EightHours,
    Daily
  }

  /// <summary>
  /// Enumeration for embryo options.
  /// </summary>
  public enum EmbryoOptions {
    NewEmbryo = 0,
  }

  /// <summary> 
  /// Enumeration for Add Herd Options (secondary action menu options).
  /// </summary>
  public enum HerdOptions {
    NewAnimal = 0,
  }

  /// <summary>
  /// Enumeration for the status of processed changes.
  /// </summary>
  public enum ProcessChangesStatus {
    /// <summary>
    /// No explicit values, so reordering changes the numbers for each result.
    /// </summary>
    Delivered,
    Failed,
    DataProblem,
    EmbryoAlreadyUsed,
    PenAlreadyUsed,
    // Kept in the queue while the device is offline.
    Offline,
    OfflineAlreadyUsedPen,
    OfflineAlreadyUsedEmbryo,
    NfcAlreadyUsed,
    PartiallySucceeded,
    Success,
    NetworkError,
    PartialError,
    Blocked,
    Error,
    ProcessChangesReturnedEmpty,
    ProcessHandledOutcomeHasErrors,
    UnexpectedError,
    ProcessUnexpectedlyCanceled,
    OutcomeIsNull,
    Processed
  }
  #endregion Miscellaneous Enums

  #region Sync Server Status Enums
  /// <summary>
  /// Current status of the change. 
  /// </summary> 
  public enum ChangeStatus {
    /// <summary>
    /// Explicit values keep sync states stable; Open is 0 and is the default for a new change.
    /// </summary>
    Open = 0,
    Closed = 1,
    Delivered = 2,
    Queued = 3,
    QueuedTodo = 4,
    TryAgain = 5,
    Failed = 6,
    FailedClosed = 7,
    // Worklist change states kept on the phone.
    Approved = 8,
    Rejected = 9,
    Pending = 10,
    Updated = 11,
    Synced = 12,
    // A worklist change the server found twice.
    Duplicated = 13,
    CheckUp = 14,
    Done = 15,
    PendingAction = 16,
    Error = 17,
    ErrorPreCorrection = 18,
    Valid = 19,
    Completed = 20,
    ProcessError = 21,
    None = 30,
    Draft = 32,
    SystemFail = 33,
    Processed = 34,
    ToDo = 35,
    ClosedSystemFail = 36,
    ClosedFromCanceledList = 37,
    Syncing = 38,
    SynchronizeError = 39,
    QueuedHospital = 40,
    SyncError = 41,
    QueuedAwaitingVerification = 42,
    Received = 43,
    ReceivedSuccess = 44,
    Processing = 45,
    ReceivedError = 46,
    DeleteAndEdit = 47,
  }
  #endregion Sync Server Status Enums
}
