namespace Dranovex.Models.Herd
{
    /// <summary>
    /// General is 0 and is what an unset value reads as.
    /// </summary>
    public enum WorklistType
    {
        General = 0,
        Todo = 1,
        Hospital = 2,
        Veterinary = 3,

        /// <summary>
        /// Lists kept for a kind of work.
        /// </summary>
        Vaccinations = 10,
        Health = 11,
        Reproduction = 12,
        Custom = 13
    }
}
