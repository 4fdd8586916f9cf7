// Stand-in for Cheeseknife (view injection, not served here): Inject sets every [InjectView(id)] field or property of the
// target to the view with that id, found with FindViewById in the given view, or in the activity's content.
// The app calls it as `Cheeseknife.Inject(...)` (with and without `using Cheeseknife;`) and as
// `Cheeseknife.Cheeseknife.Inject(...)`, and writes [InjectView] without the using, all from inside namespaces under
// Dranovex.Mobile.Android: the type Dranovex.Mobile.Android.Cheeseknife (found before the global namespace Cheeseknife)
// serves the first form, its inherited nested class Cheeseknife the second.
using System;
using System.Linq;
using System.Reflection;
using Android.Views;

namespace Cheeseknife
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectViewAttribute : Attribute
    {
        public InjectViewAttribute(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }

    public class Knife
    {
        public static void Inject(Android.App.Activity activity) => Inject(activity, activity.Window.Content);

        public static void Inject(object target, View view)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var member in type.GetMembers(all | BindingFlags.DeclaredOnly).Where(m => m is FieldInfo || m is PropertyInfo))
                {
                    var attribute = member.GetCustomAttribute<InjectViewAttribute>(true);
                    if (attribute == null) continue;
                    var found = view.FindViewById(attribute.ResourceId);
                    if (member is FieldInfo field) field.SetValue(target, found);
                    else ((PropertyInfo)member).SetValue(target, found);
                }
            }
        }

        public class Cheeseknife : Knife { }
    }
}

namespace Dranovex.Mobile.Android
{
    public class Cheeseknife : global::Cheeseknife.Knife { }

    public class InjectViewAttribute : global::Cheeseknife.InjectViewAttribute
    {
        public InjectViewAttribute(int resourceId) : base(resourceId) { }
    }
}
