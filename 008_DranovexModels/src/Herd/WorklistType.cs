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
        Veterinary = 3
    }
}
