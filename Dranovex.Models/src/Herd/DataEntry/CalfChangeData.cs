namespace Dranovex.Models.Herd.DataEntry
{
    /// <summary>
    /// One calf of a fresh event; a null CowNumber means the calf has no number.
    /// </summary>
    public class CalfChangeData
    {
        public int? CowNumber { get; set; }

        public bool IsMale { get; set; }

        public bool IsSold { get; set; }

        public bool IsDead { get; set; }

        public bool IsActive => !IsDead && !IsSold;

        public bool IsAddToHerd => IsActive && CowNumber.GetValueOrDefault() > 0;
    }
}
