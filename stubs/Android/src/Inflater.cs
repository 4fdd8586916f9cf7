// Stand-in for Android's LayoutInflater and resource lookup (Mono.Android is not served here): layouts, menus and
// values are read from the app's Resources folder; ids and names come from the app's generated Resource class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
    public static class LayoutResources
    {
        private static Type _resource;
        private static string _directory;
        private static readonly Dictionary<string, Type> ViewTypes = new Dictionary<string, Type>();

        public static void Register(Type resourceType, string resourcesDirectory)
        {
            _resource = resourceType;
            _directory = Directory.Exists(Path.Combine(resourcesDirectory, "layout")) ? resourcesDirectory : Path.GetDirectoryName(Path.GetFullPath(resourcesDirectory).TrimEnd('/', '\\'));
        }

        public static string NameOf(string kind, int id) =>
            _resource?.GetNestedType(kind)?.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;

        public static int IdOf(string reference)
        {
            if (string.IsNullOrEmpty(reference) || !reference.StartsWith("@")) return -1;
            var name = reference.Substring(reference.IndexOf('/') + 1);
            var field = (reference.StartsWith("@android:") ? typeof(Android.Resource.Id) : _resource?.GetNestedType("Id"))?.GetField(name);
            return field == null ? -1 : (int)field.GetValue(null);
        }

        internal static XElement Load(string kind, int id)
        {
            var name = NameOf(kind, id);
            var path = name == null || _directory == null ? null : Path.Combine(_directory, kind.ToLowerInvariant(), name + ".xml");
            return path != null && File.Exists(path) ? XDocument.Load(path).Root : null;
        }

        public static string Value(string kind, int id)
        {
            var name = NameOf(kind == "dimen" ? "Dimension" : kind == "string" ? "String" : "Color", id);
            return name == null ? null : Value(kind, name);
        }

        private static string Value(string kind, string name)
        {
            var values = _directory == null ? null : Path.Combine(_directory, "values");
            if (values == null || !Directory.Exists(values)) return null;
            return Directory.GetFiles(values, "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements(kind))
                .FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
        }

        internal static string Text(string value) =>
            value != null && value.StartsWith("@string/") ? Value("string", value.Substring(8)) ?? value : value;

        /// <summary>
        /// A &lt;merge&gt; root is built straight into root, and root is returned even when it is
        /// null or attachToRoot is false; Android throws an InflateException in those cases.
        /// </summary>
        internal static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var xml = Load("Layout", layoutId) ?? throw new InvalidOperationException($"Layout {NameOf("Layout", layoutId) ?? layoutId.ToString()} not found under {_directory ?? "(no LayoutResources.Register)"}");
            if (xml.Name.LocalName == "merge")
            {
                foreach (var child in xml.Elements()) Build(context, child, root);
                return root;
            }
            var view = Build(context, xml, attachToRoot ? root : null);
            return attachToRoot && root != null ? root : view;
        }

        private static View Build(Context context, XElement element, ViewGroup parent)
        {
            var attrs = new XmlAttributeSet(element);
            if (element.Name.LocalName == "include")
            {
                // Only the layout attribute of <include> is read. Android also lets the include
                // tag's id and layout_* attributes override the included root.
                return Inflate(context, LayoutId(attrs.Get("layout")), parent, parent != null);
            }
            var type = ViewType(element.Name.LocalName == "view" || element.Name.LocalName == "fragment" ? attrs.Get("class") ?? attrs.Get("name") ?? "View" : element.Name.LocalName, element.HasElements);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) }) is ConstructorInfo c
                ? c.Invoke(new object[] { context, attrs })
                : Activator.CreateInstance(type, context));
            Apply(view, attrs);
            LayoutInflater.OnViewInflated(view, attrs);
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) Build(context, child, group);
            parent?.AddView(view);
            return view;
        }

        private static int LayoutId(string reference)
        {
            var field = _resource?.GetNestedType("Layout")?.GetField(reference?.Substring(reference.IndexOf('/') + 1) ?? "");
            return field == null ? -1 : (int)field.GetValue(null);
        }

        private static void Apply(View view, XmlAttributeSet attrs)
        {
            var id = IdOf(attrs.Get("id"));
            if (id != -1) view.Id = id;
            view.LayoutParameters ??= new ViewGroup.LayoutParams(Size(attrs.Get("layout_width")), Size(attrs.Get("layout_height")));
            var visibility = attrs.Get("visibility");
            if (visibility != null) view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (attrs.Get("tag") is string tag) view.Tag = tag;
            if (attrs.Get("enabled") == "false") view.Enabled = false;
            if (view is Android.Widget.TextView text)
            {
                if (attrs.Get("text") is string t) text.Text = Text(t);
                if (attrs.Get("hint") is string h) text.Hint = Text(h);
            }
        }

        private static int Size(string value) =>
            value == null || value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
            : value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
            : int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out var n) ? n : ViewGroup.LayoutParams.WrapContent;

        private static Type ViewType(string name, bool hasChildren)
        {
            lock (ViewTypes)
            {
                if (ViewTypes.TryGetValue(name, out var known)) return known;
                var views = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
                var type = name.Contains('.')
                    ? views.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                      ?? views.FirstOrDefault(t => t.Name == name.Substring(name.LastIndexOf('.') + 1))
                    : views.FirstOrDefault(t => t.FullName == "Android.Widget." + name || t.FullName == "Android.Views." + name)
                      ?? views.FirstOrDefault(t => t.Name == name);
                // An unknown tag falls back to LinearLayout or View instead of failing, as Android
                // does.
                return ViewTypes[name] = type ?? (hasChildren ? typeof(Android.Widget.LinearLayout) : typeof(View));
            }
        }
    }

    public class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        private readonly XElement _element;
        public XmlAttributeSet(XElement element) { _element = element; }
        public string ElementName => _element.Name.LocalName;
        public int AttributeCount => _element.Attributes().Count();
        public string GetAttributeName(int index) => _element.Attributes().ElementAt(index).Name.LocalName;
        public string GetAttributeValue(int index) => _element.Attributes().ElementAt(index).Value;
        public string GetAttributeValue(string namespaceUri, string name) => (string)_element.Attribute(XName.Get(name, namespaceUri ?? ""));
        public string Get(string localName) => _element.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>
        /// This event has no Android counterpart. It fires after each inflated view gets its
        /// attributes and before its children are built.
        /// </summary>
        public static event Action<View, Android.Util.IAttributeSet> ViewInflated;
        internal static void OnViewInflated(View view, Android.Util.IAttributeSet attrs) => ViewInflated?.Invoke(view, attrs);

        private LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        /// <summary>
        /// Each call returns a new inflater, where Android returns the one held as the context's
        /// layout inflater service.
        /// </summary>
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => LayoutResources.Inflate(Context, resource, root, attachToRoot);
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
        }
    }
}
