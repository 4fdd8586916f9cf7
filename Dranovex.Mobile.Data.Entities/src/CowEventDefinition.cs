/*
 * Describes an event kind for display: its name, a single event code plus an array of codes, a gap
 * value, and background and foreground colors stored as strings.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class CowEventDefinition
    {
        #region Properties

        public string Name { get; set; }

        public int EventCode { get; set; }

        public int[] EventCodes { get; set; }

        public int Gap { get; set; }

        public string BackgroundColor { get; set; }

        public string ForegroundColor { get; set; }

        #endregion //Properties
    }
}
