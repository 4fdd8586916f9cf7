namespace Dranovex.Models.Herd
{
    /// <summary>
    /// Helper for premise id text.
    /// </summary>
    public class PremiseIdHelper
    {
        #region Public Methods

        /// <summary>
        /// Sanitizes the premiseId by trimming and removing name in the format "{PremiseId} {PremiseNameForBackwardCompatability}"
        /// </summary>
        /// <param name="premiseId">The premise identifier.</param>
        /// <returns>Sanitized premiseId value</returns>
        public static string Sanitize(string premiseId)
        {
            if (string.IsNullOrWhiteSpace(premiseId))
            {
                return premiseId;
            }

            // Keeps only the text before the first space. For example, "  ABC123 Home Farm "
            // becomes "ABC123". Null and whitespace-only input are returned unchanged.
            return premiseId.Trim().Split(' ')[0];
        }

        #endregion
    }
}
