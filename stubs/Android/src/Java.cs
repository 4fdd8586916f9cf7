// Stand-in for Java.Lang, Java.Util, Java.Interop and Android.Runtime (Mono.Android is not served here):
// plain managed objects; the JNI calls do nothing and return defaults, but static void calls are written to the host log.
using System;
using System.Collections.Generic;

namespace Java.Lang
{
    public interface ICharSequence { }

    public class Object : Android.Runtime.IJavaObject, Java.Interop.IJavaPeerable, IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; private set; }
        public virtual Java.Interop.JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, Android.Runtime.JniHandleOwnership transfer) => Handle = value;
        /// <summary>
        /// GetObject always gives null here, unlike Mono.Android, which returns the managed peer
        /// for the handle.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class => null;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class => null;
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public sealed class Integer : Object
    {
        public Integer(int value) { Value = value; }
        public int Value { get; }
        public int IntValue() => Value;
        public override bool Equals(object obj) => obj is Integer i && i.Value == Value;
        public override int GetHashCode() => Value;
        public override string ToString() => Value.ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;
        public String(string value) { _value = value; }
        public override bool Equals(object obj) => obj is String s && s._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public override string ToString() => _value;
    }
}

namespace Java.Util.Regex
{
    [Flags] public enum RegexOptions { None = 0, CaseInsensitive = 2 }

    public sealed class Pattern
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private Pattern(System.Text.RegularExpressions.Regex regex) { _regex = regex; }
        /// <summary>
        /// Patterns use .NET regex syntax, and CaseInsensitive is the only flag honoured.
        /// </summary>
        public static Pattern Compile(string regex, RegexOptions flags) =>
            new Pattern(new System.Text.RegularExpressions.Regex(regex, flags.HasFlag(RegexOptions.CaseInsensitive) ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None));
        // Quotes for the regex dialect Compile uses here.
        public static string Quote(string text) => System.Text.RegularExpressions.Regex.Escape(text);
        public Matcher Matcher(string input) => new Matcher(_regex, input);
    }

    public sealed class Matcher
    {
        private readonly System.Text.RegularExpressions.Regex _regex;
        private readonly string _input;
        private System.Text.RegularExpressions.Match _match;
        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { _regex = regex; _input = input; }
        public bool Find()
        {
            _match = _match == null ? _regex.Match(_input) : _match.NextMatch();
            return _match.Success;
        }
        /// <summary>
        /// Before any Find this throws NullReferenceException, and after a failed Find it gives 0.
        /// Java throws IllegalStateException in both cases.
        /// </summary>
        public int Start() => _match.Index;
        public int End() => _match.Index + _match.Length;
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable { }

    public struct JniObjectReference
    {
        public IntPtr Handle { get; set; }
    }

    public struct JniArgumentValue
    {
        public JniArgumentValue(IntPtr value) { Handle = value; }
        internal IntPtr Handle { get; }
        /// <summary>
        /// These constructors drop their value, so only an IntPtr argument reaches the callee.
        /// </summary>
        public JniArgumentValue(bool value) { }
        public JniArgumentValue(int value) { }
        public JniArgumentValue(long value) { }
        public JniArgumentValue(float value) { }
        public JniArgumentValue(double value) { }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) { ManagedPeerType = managedPeerType; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; } = new JniType();
        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();
        public JniStaticMethods StaticMethods { get; } = new JniStaticMethods();

        public sealed class JniType
        {
            public JniObjectReference PeerReference => default;
        }

        public sealed unsafe class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string signature, Type declaringType, JniArgumentValue* parameters) => default;
            public void FinishCreateInstance(string signature, IJavaPeerable self, JniArgumentValue* parameters) { }
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        }

        public sealed unsafe class JniStaticMethods
        {
            // The host sees each static call, with its first argument when that is a string.
            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) =>
                Android.HostLog.Write("jni", $"{encodedMember} {(parameters == null ? null : Android.Runtime.JNIEnv.GetString(parameters[0].Handle, default))}".TrimEnd());
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
        }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject { IntPtr Handle { get; } }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        /// <summary>
        /// The signature and connector are discarded; Mono.Android keeps them as properties.
        /// </summary>
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }
        public string Name { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNIEnv
    {
        // A string's handle is a GC handle to it, freed when its reference is deleted.
        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : System.Runtime.InteropServices.GCHandle.FromIntPtr(handle).Target as string;
        /// <summary>
        /// GetString ignores its transfer argument, unlike Mono.Android, where TransferLocalRef
        /// also deletes the reference. So each NewString handle stays allocated until
        /// DeleteLocalRef.
        /// </summary>
        public static IntPtr NewString(string value) => value == null ? IntPtr.Zero : System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value));
        public static void DeleteLocalRef(IntPtr handle) { if (handle != IntPtr.Zero) System.Runtime.InteropServices.GCHandle.FromIntPtr(handle).Free(); }
        public static IntPtr ToLocalJniHandle(object value) => IntPtr.Zero;
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The delegate is returned unwrapped, so exceptions are not marshalled as Mono.Android's
        /// wrapper does.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class JavaDictionary<K, V>
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
    }
}
