/*
 * Carries the mobile feature flags; at present it has one, which switches to-do lists.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class MobileFeatureFlags
    {
       public bool AllowTodoLists { get; set; }
    }
}
