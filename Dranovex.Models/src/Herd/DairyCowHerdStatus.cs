/*
 * Herd status with gapped values 0, 5, 10 and 20; Active is the default.
 */
namespace Dranovex.Models.Herd
{
    public enum DairyCowHerdStatus
    {
        #region All

        Active = 0,

        Limbo = 5,

        Sold = 10,

        Dead = 20,

        #endregion
    }
}
