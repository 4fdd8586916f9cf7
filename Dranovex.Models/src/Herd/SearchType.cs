/*
 * Text match modes numbered from 1; 0 has no name.
 */
namespace Dranovex.Models.Herd
{
    public enum SearchType
    {
        Contains = 1,
        StartsWith,
        EndsWith
    }
}
