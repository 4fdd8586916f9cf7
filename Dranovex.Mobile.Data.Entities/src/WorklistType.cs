/*
 * Lists the kinds of worklist the app tells apart by number. The first nine members take implicit
 * numbers and the rest explicit ones, so a member added without a number takes the one after the
 * member before it.
 */
namespace Dranovex.Mobile.Data.Entities {
  #region Worklist
  /// <summary>
  /// Enumeration for the worklist type
  /// </summary>
  public enum WorklistType {
    /// <summary>
    /// Implicit values 0 to 4 follow declaration order, so reordering changes the numbers.
    /// </summary>
    General,
    Todo,
    Hospital,
    Veterinary,
    Event,
    Delete,
    BodyConditionScore,
    Dry,
    /// <summary>
    /// Heat is 8, counting from General at 0, which leaves 9 to 19 free apart from Custom.
    /// </summary>
    Heat,
    Healthlist = 20,
    Collectionlist = 21,
    RFID = 22,
    Tasks = 23,
    Queued = 24,
    Breeding = 25,
    Dairy = 26,
    Vaccination = 27,
    HealthIssue = 28,
    NotEditable = 29,
    BreedingWorklist = 30,
    TreatmentWorklist = 31,
    HealthWorklist = 32,
    PregnancyWorklist = 33,
    OpenWorklist = 34,
    HerdEvents = 40,
    StoredEvents = 41,
    LocalEvents = 42,
    SingleBarcode = 43,
    LocalHerd = 44,
    Treatment = 45,
    BatchEntry = 46,
    QuickAdd = 47,
    BatchDataEntry = 48,
    Breeder = 49,
    ProvenResults = 50,
    DescriptiveMating = 51,
    TimedMating = 52,
    StaticStatus = 53,
    Worklist = 54,
    SortList = 55,
    BatchList = 56,
    CalvingList = 57,
    BatchRegister = 58,
    /// <summary>
    /// Custom is placed out of numeric order with 13, inside the gap before Healthlist; a member
    /// added after it without a number would become 14.
    /// </summary>
    Custom = 13,
    DairyNeedGave = 59,
    MultiProtocol = 60,
    MultiTreatment = 61,
    Protocol = 62,
    FemaleWorkList = 63,
    PregnancyWorkList = 64,
    SearchWorkList = 65,
    Cowcard = 66,
    todays = 67,
    Buildcard = 68
  }
  #endregion Worklist
}
