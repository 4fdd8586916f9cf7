/*
 * Feature switches sent to the mobile app; its one flag controls to-do lists.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class MobileFeatureFlagsDto
    {
        public bool AllowTodoLists { get; set; }
    }
}
