/*
 * Binds a Java SDK class and its nested init-params, options and builder classes so C# code can
 * call them through JNI. Every member follows one path: turn managed arguments into JNI values,
 * call the Java method found by a "name.(signature)" key through the class's static
 * JniPeerMembers, then turn the result back into a managed value. Strings and dictionaries become
 * new Java local references that a finally block deletes after the call. Managed peer objects are
 * passed by their existing handle and held with GC.KeepAlive until Java returns. The nested types
 * also expose handler getters and n_ callbacks, so calls made from Java reach the override when a
 * managed subclass overrides a virtual member, and the outer static init and setup methods take
 * the objects those nested types build as arguments.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Sdk.Pendo.IO {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']"
	[Register ("sdk/pendo/io/Pendo", DoNotGenerateAcw=true)]
	public sealed class Pendo : global::Java.Lang.Object {
		/// <summary>
		/// Returns the JNI handle of the bound Java class as resolved by _members; it is the same
		/// value that ThresholdClass reports.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object machinery the shared per-class cache, so instance calls
		/// made by the base class resolve against this Java class and not a parent one.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the interop layer which Java class and managed type
		/// this wrapper declares. When an instance belongs to a managed subclass, calls through
		/// InstanceMethods can then be sent nonvirtually to this class's Java method instead of
		/// looping back into the subclass override.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass; the interop layer compares an instance's
		/// runtime type against it to choose between virtual and nonvirtual dispatch.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The runtime uses it when a Java reference of
		/// this class crosses into managed code, and transfer decides whether the wrapper takes
		/// over that reference or leaves it with the caller.
		/// </summary>
		internal Pendo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One cache per Java class, keyed by the JNI class name. Every member below resolves its
		/// Java method through it, so the name must match the Java class exactly or each lookup
		/// fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/pendo/io/Pendo", typeof (Pendo));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/constructor[@name='Pendo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Pendo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the no-argument constructor, used as the lookup key for both
			// creation steps below.
			const string __id = "()V";

			// A handle is already present when the runtime is building this wrapper for a Java
			// object that already exists; creating a second Java instance here would leave the
			// first one without a managed peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Allocates the Java object; passing the runtime type rather than the declared one
			// lets a managed subclass be backed by its own Java-side class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Takes ownership of the local reference and keeps a longer-lived one. This must
			// happen before FinishCreateInstance, so that Java code run by the constructor that
			// calls back into managed code finds this peer.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above, completing construction.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='getAccountId' and count(parameter)=0]"
		public static unsafe global::System.String AccountId {
			// Static getter: the Java method returns a java.lang.String local reference, which
			// GetString copies into a .NET string and then releases, so repeated reads do not
			// build up references in the current JNI frame.
			[Register ("getAccountId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAccountId.()Ljava/lang/String;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setAccountId", "(Ljava/lang/String;)V", "")]
			set {
				// The key includes the Java parameter type; it has to agree with the Register
				// signature above, or the lookup targets a method that does not exist.
				const string __id = "setAccountId.(Ljava/lang/String;)V";
				// Creates a Java string local reference from the value. It is created before the
				// try, so the finally block only runs once there is something to delete.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					// The argument array lives on this method's stack frame and is valid only
					// until the method returns, which is long enough for the synchronous Java
					// call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Runs even when the Java method throws, so a failing call still releases the
					// string reference.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='getDeviceId' and count(parameter)=0]"
		public static unsafe global::System.String DeviceId {
			[Register ("getDeviceId", "()Ljava/lang/String;", "")]
			get {
				// Only a getter is bound for DeviceId, so the value can only be read; it follows
				// the same copy-then-release path as AccountId.
				const string __id = "getDeviceId.()Ljava/lang/String;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='getVisitorId' and count(parameter)=0]"
		public static unsafe global::System.String VisitorId {
			[Register ("getVisitorId", "()Ljava/lang/String;", "")]
			get {
				// Same read path as DeviceId: call the static Java getter, copy the returned
				// string, release its local reference.
				const string __id = "getVisitorId.()Ljava/lang/String;";

				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='clearVisitor' and count(parameter)=0]"
		[Register ("clearVisitor", "()V", "")]
		[global::System.Obsolete ("deprecated")]
		public static unsafe void ClearVisitor ()
		{
			// Marked obsolete; a void static call with no arguments, so null is passed in place of
			// an argument array.
			const string __id = "clearVisitor.()V";

			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='dismissVisibleGuides' and count(parameter)=0]"
		[Register ("dismissVisibleGuides", "()V", "")]
		public static unsafe void DismissVisibleGuides ()
		{
			// No arguments and no result: the call is forwarded and nothing needs converting or
			// releasing afterwards.
			const string __id = "dismissVisibleGuides.()V";

			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='endSession' and count(parameter)=0]"
		[Register ("endSession", "()V", "")]
		public static unsafe void EndSession ()
		{
			// Forwards to the static Java method with no arguments; a Java exception raised by it
			// surfaces from InvokeVoidMethod as a managed exception.
			const string __id = "endSession.()V";

			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='initSDK' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoInitParams']]"
		[Register ("initSDK", "(Landroid/app/Activity;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoInitParams;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void InitSDK (global::Android.App.Activity? activity, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoInitParams? @params)
		{
			// The Activity parameter type in this key is what picks this overload over the
			// Application one below; both share the Java name initSDK, so only the signature tells
			// them apart.
			const string __id = "initSDK.(Landroid/app/Activity;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoInitParams;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null activity becomes IntPtr.Zero, which Java receives as null. Otherwise the
				// peer's existing handle is lent for the call rather than a new reference being
				// made, so it is not deleted afterwards.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				// The params object is passed the same way as the activity: a borrowed handle or
				// Java null, never a new reference.
				__args [2] = new JniArgumentValue ((@params == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only the string was created by this method, so it is the only reference deleted
				// here.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				// The handles read from activity and params stay valid only while those peers are
				// alive. Without these calls the garbage collector could reclaim them after their
				// last managed use, which comes before Java is done with the handle.
				GC.KeepAlive (activity);
				GC.KeepAlive (@params);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='initSDK' and count(parameter)=3 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoInitParams']]"
		[Register ("initSDK", "(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoInitParams;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void InitSDK (global::Android.App.Application? app, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoInitParams? @params)
		{
			// Application counterpart of the Activity overload above; marshalling is identical
			// apart from the first argument's Java type.
			const string __id = "initSDK.(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoInitParams;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null application passes Java null; a non-null one lends its handle, kept valid
				// by GC.KeepAlive in the finally block.
				__args [0] = new JniArgumentValue ((app == null) ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				__args [2] = new JniArgumentValue ((@params == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @params).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				GC.KeepAlive (app);
				GC.KeepAlive (@params);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='initSdkWithoutVisitor' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoOptions']]"
		[Register ("initSdkWithoutVisitor", "(Landroid/app/Activity;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void InitSdkWithoutVisitor (global::Android.App.Activity? activity, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoOptions? options)
		{
			// Same three-argument shape as initSDK, but the third parameter is an options object
			// rather than init params, so the key names a different Java method and parameter
			// class.
			const string __id = "initSdkWithoutVisitor.(Landroid/app/Activity;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				// Options are lent by handle or passed as Java null, like the first argument.
				__args [2] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				GC.KeepAlive (activity);
				GC.KeepAlive (options);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='initSdkWithoutVisitor' and count(parameter)=3 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoOptions']]"
		[Register ("initSdkWithoutVisitor", "(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void InitSdkWithoutVisitor (global::Android.App.Application? app, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoOptions? options)
		{
			// Application variant of the three-argument initSdkWithoutVisitor; the first parameter
			// type in the key selects it.
			const string __id = "initSdkWithoutVisitor.(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((app == null) ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				__args [2] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				GC.KeepAlive (app);
				GC.KeepAlive (options);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='initSdkWithoutVisitor' and count(parameter)=4 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoOptions'] and parameter[4][@type='PendoPhasesCallbackInterface']]"
		[Register ("initSdkWithoutVisitor", "(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;Lsdk/pendo/io/PendoPhasesCallbackInterface;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void InitSdkWithoutVisitor (global::Android.App.Application? app, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoOptions? options, global::Sdk.Pendo.IO.IPendoPhasesCallbackInterface? p3)
		{
			// Four-argument variant that adds a callback interface as p3; the extra argument
			// raises the stack array to four slots.
			const string __id = "initSdkWithoutVisitor.(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;Lsdk/pendo/io/PendoPhasesCallbackInterface;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((app == null) ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				__args [2] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				// The callback is cast to Java.Lang.Object to read its handle, so a non-null p3
				// must derive from Java.Lang.Object; a managed class that only implements the
				// interface fails this cast with an InvalidCastException.
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				GC.KeepAlive (app);
				GC.KeepAlive (options);
				// Three peers were lent by handle (app, options and p3), so all three are kept
				// alive until the Java call returns.
				GC.KeepAlive (p3);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='pauseGuides' and count(parameter)=0]"
		[Register ("pauseGuides", "()V", "")]
		public static unsafe void PauseGuides ()
		{
			// Argument-free overload; its key keeps it apart from the boolean overload below.
			const string __id = "pauseGuides.()V";

			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='pauseGuides' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("pauseGuides", "(Z)V", "")]
		public static unsafe void PauseGuides (bool p0)
		{
			// "(Z)V" marks one boolean parameter and a void result in JNI signature notation,
			// which selects this overload of pauseGuides.
			const string __id = "pauseGuides.(Z)V";

			// A boolean is a JNI primitive, so no reference is created and no try/finally is
			// needed around the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='resumeGuides' and count(parameter)=0]"
		[Register ("resumeGuides", "()V", "")]
		public static unsafe void ResumeGuides ()
		{
			// Like PauseGuides, this only forwards the call; no state about guides is kept in this
			// wrapper.
			const string __id = "resumeGuides.()V";

			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='setAccountData' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
		[Register ("setAccountData", "(Ljava/util/Map;)V", "")]
		public static unsafe void SetAccountData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? accountData)
		{
			// Java declares the parameter as java.util.Map, so the dictionary has to be converted
			// before the call.
			const string __id = "setAccountData.(Ljava/util/Map;)V";
			// Builds a new java.util.Map local reference from the dictionary; because it is new,
			// the finally block deletes it.
			IntPtr native_accountData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (accountData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_accountData);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountData);
				// Keeps the dictionary reachable until the Java call has returned.
				GC.KeepAlive (accountData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='setVisitorData' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
		[Register ("setVisitorData", "(Ljava/util/Map;)V", "")]
		public static unsafe void SetVisitorData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? visitorData)
		{
			// Same pattern as SetAccountData, aimed at the static setVisitorData method.
			const string __id = "setVisitorData.(Ljava/util/Map;)V";
			// Converted into a new Java map local reference that the finally block releases.
			IntPtr native_visitorData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (visitorData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_visitorData);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorData);
				// Keeps visitorData reachable until after the Java call returns.
				GC.KeepAlive (visitorData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='setup' and count(parameter)=4 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='Pendo.PendoOptions'] and parameter[4][@type='PendoPhasesCallbackInterface']]"
		[Register ("setup", "(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;Lsdk/pendo/io/PendoPhasesCallbackInterface;)V", "")]
		public static unsafe void Setup (global::Android.App.Application app, string? appKey, global::Sdk.Pendo.IO.Pendo.PendoOptions options, global::Sdk.Pendo.IO.IPendoPhasesCallbackInterface callback)
		{
			// Every parameter except appKey is declared non-nullable, yet each is still checked: a
			// null that slips past nullable analysis reaches Java as null instead of failing here.
			const string __id = "setup.(Landroid/app/Application;Ljava/lang/String;Lsdk/pendo/io/Pendo$PendoOptions;Lsdk/pendo/io/PendoPhasesCallbackInterface;)V";
			IntPtr native_appKey = global::Android.Runtime.JNIEnv.NewString (appKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((app == null) ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				__args [1] = new JniArgumentValue (native_appKey);
				__args [2] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				// Callback handle, or Java null. It is cast to Java.Lang.Object as in the
				// four-argument initSdkWithoutVisitor, with the same requirement on the
				// implementing type.
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Only the app key string is a new local reference; the other three arguments are
				// borrowed handles protected by the KeepAlive calls that follow.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_appKey);
				GC.KeepAlive (app);
				GC.KeepAlive (options);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='startSession' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, ?&gt;'] and parameter[4][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
		[Register ("startSession", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "")]
		public static unsafe void StartSession (string? visitorId, string? accountId, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? visitorData, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? accountData)
		{
			// The Java signature takes two strings and then two maps. The argument slots below
			// must follow that order exactly, because JNI matches arguments by position.
			const string __id = "startSession.(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
			// Each of the four conversions creates its own local reference, and all four are
			// released together in the finally block.
			IntPtr native_visitorId = global::Android.Runtime.JNIEnv.NewString (visitorId);
			IntPtr native_accountId = global::Android.Runtime.JNIEnv.NewString (accountId);
			IntPtr native_visitorData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (visitorData);
			IntPtr native_accountData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (accountData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Slot 0 is the visitor id and slot 1 the account id. Swapping them would still
				// match the signature but send each value to the wrong parameter.
				__args [0] = new JniArgumentValue (native_visitorId);
				__args [1] = new JniArgumentValue (native_accountId);
				__args [2] = new JniArgumentValue (native_visitorData);
				__args [3] = new JniArgumentValue (native_accountData);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// All four references were created here, so all four are deleted whether or not
				// the call succeeds.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorData);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountData);
				// Only the dictionaries are kept alive; the two ids were copied into Java strings,
				// so their managed values are not needed during the call.
				GC.KeepAlive (visitorData);
				GC.KeepAlive (accountData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='switchVisitor' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.util.Map&lt;java.lang.String, ?&gt;'] and parameter[4][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
		[Register ("switchVisitor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "")]
		[global::System.Obsolete ("Please follow the SDK guideline by using the new APIs as documented in Pendo API documentation https://support.pendo.io/hc/en-us/articles/4405948770715")]
		public static unsafe void SwitchVisitor (string? visitorId, string? accountId, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? visitorData, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? accountData)
		{
			// Obsolete; it marshals its arguments exactly as StartSession does, differing only in
			// the Java method named by the key.
			const string __id = "switchVisitor.(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
			IntPtr native_visitorId = global::Android.Runtime.JNIEnv.NewString (visitorId);
			IntPtr native_accountId = global::Android.Runtime.JNIEnv.NewString (accountId);
			IntPtr native_visitorData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (visitorData);
			IntPtr native_accountData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (accountData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Same order as the Java signature: visitor id, account id, visitor data, account
				// data.
				__args [0] = new JniArgumentValue (native_visitorId);
				__args [1] = new JniArgumentValue (native_accountId);
				__args [2] = new JniArgumentValue (native_visitorData);
				__args [3] = new JniArgumentValue (native_accountData);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Releases the four local references created above, even when the Java call
				// throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorData);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountData);
				GC.KeepAlive (visitorData);
				GC.KeepAlive (accountData);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo']/method[@name='track' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
		[Register ("track", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static unsafe void Track (string? eventName, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? properties)
		{
			// Takes an event name and a map of properties, both of which may be null.
			const string __id = "track.(Ljava/lang/String;Ljava/util/Map;)V";
			// Both arguments become new local references: the name as a Java string and the
			// properties as a java.util.Map.
			IntPtr native_eventName = global::Android.Runtime.JNIEnv.NewString (eventName);
			IntPtr native_properties = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (properties);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eventName);
				__args [1] = new JniArgumentValue (native_properties);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both converted references are released after the call, on success or failure.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_eventName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_properties);
				GC.KeepAlive (properties);
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']"
		[Register ("sdk/pendo/io/Pendo$PendoInitParams", DoNotGenerateAcw=true)]
		public class PendoInitParams : global::Java.Lang.Object {


			/// <summary>
			/// Cache for the nested Java init-params class. Its fluent setters each send one value
			/// to Java and wrap the object Java returns, and the resulting object is what the outer
			/// InitSDK overloads accept.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/pendo/io/Pendo$PendoInitParams", typeof (PendoInitParams));

			/// <summary>
			/// Handle of the nested Java class, resolved through this type's own cache and not the
			/// outer class's.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected rather than internal, so managed subclasses can wrap an existing Java
			/// object through it.
			/// </summary>
			protected PendoInitParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/constructor[@name='Pendo.PendoInitParams' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe PendoInitParams () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same two-step creation as the outer class: skip if a handle exists, otherwise
				// allocate, take ownership, then run the Java constructor.
				const string __id = "()V";

				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// The runtime type is passed so a managed subclass gets its own Java-side class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}


			/// <summary>
			/// Cached delegate for the setAccountData callback. It stays null until the handler
			/// getter first runs, and the static field keeps the delegate from being collected
			/// while native code can still call it.
			/// </summary>
			static Delegate? cb_setAccountData_Ljava_util_Map_;
			#pragma warning disable 0169
			/// <summary>
			/// Named as the third Register argument on SetAccountData. The runtime calls it when a
			/// managed subclass overrides that method, and the returned delegate becomes the native
			/// implementation that Java calls.
			/// </summary>
			static Delegate GetSetAccountData_Ljava_util_Map_Handler ()
			{
				// Built once and reused; CreateDelegate wraps the n_ method so a managed exception
				// is handled at the JNI boundary instead of unwinding through native frames.
				if (cb_setAccountData_Ljava_util_Map_ == null)
					cb_setAccountData_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAccountData_Ljava_util_Map_);
				return cb_setAccountData_Ljava_util_Map_;
			}

			/// <summary>
			/// Entry point when Java calls setAccountData on an object backed by a managed
			/// subclass: it finds the managed peer, converts the map, runs the virtual method and
			/// returns the result as a local reference.
			/// </summary>
			static IntPtr n_SetAccountData_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountData)
			{
				// DoNotTransfer because the incoming references belong to the Java caller's frame;
				// the ! asserts that a managed peer exists for the object Java called.
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the incoming Java map as a managed dictionary without taking over its
				// reference.
				global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? accountData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_accountData, JniHandleOwnership.DoNotTransfer);
				// A virtual call, so the subclass override runs; if that override calls the base
				// method, the base call goes back to Java.
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetAccountData (accountData);
				// Returns a new local reference that Java owns once the native method returns.
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setAccountData' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
			[Register ("setAccountData", "(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetAccountData_Ljava_util_Map_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetAccountData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? accountData)
			{
				// Managed-side call into Java. InvokeVirtualObjectMethod receives this, so the
				// interop layer can pick virtual or nonvirtual dispatch from the runtime type.
				const string __id = "setAccountData.(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoInitParams;";
				// Creates a Java map local reference from the dictionary, released in finally.
				IntPtr native_accountData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (accountData);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_accountData);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps whatever Java returns and releases its local reference; the result is
					// nullable because Java may return null.
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_accountData);
					// Keeps the dictionary reachable until the call finishes.
					GC.KeepAlive (accountData);
			}
			}

			/// <summary>
			/// Cached delegate for the setAccountId callback, filled in lazily by the getter below.
			/// </summary>
			static Delegate? cb_setAccountId_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Returned to the runtime as the native implementation of setAccountId when a managed
			/// subclass overrides it.
			/// </summary>
			static Delegate GetSetAccountId_Ljava_lang_String_Handler ()
			{
				if (cb_setAccountId_Ljava_lang_String_ == null)
					cb_setAccountId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAccountId_Ljava_lang_String_);
				return cb_setAccountId_Ljava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed path for setAccountId: copy the string, call the virtual
			/// SetAccountId, and return its result as a local reference.
			/// </summary>
			static IntPtr n_SetAccountId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the Java string into a .NET string; the incoming reference stays with
				// Java.
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetAccountId (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setAccountId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setAccountId", "(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetAccountId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetAccountId (string? p0)
			{
				// Sends one string to Java and returns the params object Java gives back, which
				// allows chained calls.
				const string __id = "setAccountId.(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoInitParams;";
				// The string becomes a new local reference, so the finally block deletes it; no
				// KeepAlive is needed because Java gets its own copy.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
			}

			/// <summary>
			/// Cached delegate for the setCallbackInterface callback.
			/// </summary>
			static Delegate? cb_setCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_;
#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the delegate that Java calls when a managed subclass overrides
			/// SetCallbackInterface.
			/// </summary>
			static Delegate GetSetCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_Handler ()
			{
				if (cb_setCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_ == null)
					cb_setCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_);
				return cb_setCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_;
			}

			/// <summary>
			/// The incoming callback object is looked up as a managed interface wrapper before the
			/// virtual method runs.
			/// </summary>
			static IntPtr n_SetCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Looks up or creates a managed wrapper for the Java callback object without
				// taking over its reference.
				global::Sdk.Pendo.IO.IPendoPhasesCallbackInterface? p0 = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.IPendoPhasesCallbackInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetCallbackInterface (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setCallbackInterface' and count(parameter)=1 and parameter[1][@type='PendoPhasesCallbackInterface']]"
			[Register ("setCallbackInterface", "(Lsdk/pendo/io/PendoPhasesCallbackInterface;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetCallbackInterface_Lsdk_pendo_io_PendoPhasesCallbackInterface_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetCallbackInterface (global::Sdk.Pendo.IO.IPendoPhasesCallbackInterface? p0)
			{
				// No conversion creates a reference here: the callback is lent by handle, so the
				// finally block only keeps it alive.
				const string __id = "setCallbackInterface.(Lsdk/pendo/io/PendoPhasesCallbackInterface;)Lsdk/pendo/io/Pendo$PendoInitParams;";
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same cast requirement as the outer methods: a non-null p0 must derive from
					// Java.Lang.Object.
					__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					// Keeps the callback peer alive until Java has finished with its handle.
					GC.KeepAlive (p0);
			}
			}

			/// <summary>
			/// Cached delegate for the options-setter callback.
			/// </summary>
			static Delegate? cb_setPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_;
#pragma warning disable 0169
			/// <summary>
			/// Lazily builds and caches the native delegate used for overrides of the options
			/// setter below.
			/// </summary>
			static Delegate GetSetPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_Handler ()
			{
				if (cb_setPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_ == null)
					cb_setPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_);
				return cb_setPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_;
			}

			/// <summary>
			/// Wraps the incoming options object, forwards it to the virtual options setter, and
			/// returns the result as a local reference.
			/// </summary>
			static IntPtr n_SetPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_ (IntPtr jnienv, IntPtr native__this, IntPtr native_options)
			{
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Sdk.Pendo.IO.Pendo.PendoOptions? options = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (native_options, JniHandleOwnership.DoNotTransfer);
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetPendoOptions (options);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setPendoOptions' and count(parameter)=1 and parameter[1][@type='Pendo.PendoOptions']]"
			[Register ("setPendoOptions", "(Lsdk/pendo/io/Pendo$PendoOptions;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetPendoOptions_Lsdk_pendo_io_Pendo_PendoOptions_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetPendoOptions (global::Sdk.Pendo.IO.Pendo.PendoOptions? options)
			{
				// The options object is lent by handle, so nothing is created or deleted and only
				// GC.KeepAlive is needed.
				const string __id = "setPendoOptions.(Lsdk/pendo/io/Pendo$PendoOptions;)Lsdk/pendo/io/Pendo$PendoInitParams;";
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					// Keeps the options peer alive until Java returns.
					GC.KeepAlive (options);
			}
			}

			/// <summary>
			/// Cached delegate for the setVisitorData callback.
			/// </summary>
			static Delegate? cb_setVisitorData_Ljava_util_Map_;
#pragma warning disable 0169
			static Delegate GetSetVisitorData_Ljava_util_Map_Handler ()
			{
				if (cb_setVisitorData_Ljava_util_Map_ == null)
					cb_setVisitorData_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetVisitorData_Ljava_util_Map_);
				return cb_setVisitorData_Ljava_util_Map_;
			}

			/// <summary>
			/// Java-to-managed path: wrap the incoming map, run the virtual SetVisitorData, and
			/// return a local reference to its result.
			/// </summary>
			static IntPtr n_SetVisitorData_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_visitorData)
			{
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? visitorData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_visitorData, JniHandleOwnership.DoNotTransfer);
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetVisitorData (visitorData);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setVisitorData' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
			[Register ("setVisitorData", "(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetVisitorData_Ljava_util_Map_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetVisitorData (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? visitorData)
			{
				// Converts the dictionary into a new Java map reference, calls Java, and wraps the
				// returned params object.
				const string __id = "setVisitorData.(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoInitParams;";
				IntPtr native_visitorData = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (visitorData);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_visitorData);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_visitorData);
					// Holds the dictionary until Java is done; the converted map reference is
					// deleted just before.
					GC.KeepAlive (visitorData);
			}
			}

			/// <summary>
			/// Cached delegate for the setVisitorId callback.
			/// </summary>
			static Delegate? cb_setVisitorId_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetVisitorId_Ljava_lang_String_Handler ()
			{
				if (cb_setVisitorId_Ljava_lang_String_ == null)
					cb_setVisitorId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetVisitorId_Ljava_lang_String_);
				return cb_setVisitorId_Ljava_lang_String_;
			}

			/// <summary>
			/// Copies the string from Java, calls the virtual SetVisitorId, and returns a new local
			/// reference to the result.
			/// </summary>
			static IntPtr n_SetVisitorId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Sdk.Pendo.IO.Pendo.PendoInitParams __ret = __this.SetVisitorId (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoInitParams']/method[@name='setVisitorId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setVisitorId", "(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoInitParams;", "GetSetVisitorId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoInitParams? SetVisitorId (string? p0)
			{
				// Same shape as SetAccountId: one string in, the params object out.
				const string __id = "setVisitorId.(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoInitParams;";
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoInitParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					// Releases the visitor id string reference created above.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
			}

		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']"
		[Register ("sdk/pendo/io/Pendo$PendoOptions", DoNotGenerateAcw=true)]
		public class PendoOptions : global::Java.Lang.Object {


			/// <summary>
			/// Cache for the nested options class. Its getters each read one setting from Java, and
			/// instances come from the public constructor or from the Builder's Build method.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/pendo/io/Pendo$PendoOptions", typeof (PendoOptions));

			/// <summary>
			/// Handle of the nested options Java class, resolved through this type's cache.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected wrapping constructor, usable by managed subclasses.
			/// </summary>
			protected PendoOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/constructor[@name='Pendo.PendoOptions' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe PendoOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Creates an options object through the no-argument Java constructor, with the
				// same existing-handle guard as the other constructors.
				const string __id = "()V";

				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}


			/// <summary>
			/// Cached delegate for the getAdditionalOptions callback.
			/// </summary>
			static Delegate? cb_getAdditionalOptions;
#pragma warning disable 0169
			/// <summary>
			/// Uses a different delegate shape from the setters, since the n_ method it wraps takes
			/// no argument besides the environment and the Java object.
			/// </summary>
			static Delegate GetGetAdditionalOptionsHandler ()
			{
				if (cb_getAdditionalOptions == null)
					cb_getAdditionalOptions = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAdditionalOptions);
				return cb_getAdditionalOptions;
			}

			/// <summary>
			/// Reached when Java calls the getter on an object backed by a managed subclass: it
			/// reads the managed AdditionalOptions and converts it to a new java.util.Map local
			/// reference for Java.
			/// </summary>
			static IntPtr n_GetAdditionalOptions (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (__this.AdditionalOptions);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getAdditionalOptions' and count(parameter)=0]"
			public virtual unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? AdditionalOptions {
				// Only a getter is bound here; this wrapper has no setter for the map.
				[Register ("getAdditionalOptions", "()Ljava/util/Map;", "GetGetAdditionalOptionsHandler")]
				get {
					const string __id = "getAdditionalOptions.()Ljava/util/Map;";

					// Passing this lets a subclass override that calls the base getter reach
					// Java's method nonvirtually instead of re-entering itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned Java map as a dictionary and takes over its local
					// reference; the result is nullable because Java may return null.
					return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached delegate for the getDisableAnalytics callback.
			/// </summary>
			static Delegate? cb_getDisableAnalytics;
#pragma warning disable 0169
			static Delegate GetGetDisableAnalyticsHandler ()
			{
				if (cb_getDisableAnalytics == null)
					cb_getDisableAnalytics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetDisableAnalytics);
				return cb_getDisableAnalytics;
			}

			/// <summary>
			/// Returns the managed override's value straight to Java; a boolean needs no reference
			/// handling.
			/// </summary>
			static bool n_GetDisableAnalytics (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DisableAnalytics;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getDisableAnalytics' and count(parameter)=0]"
			public virtual unsafe bool DisableAnalytics {
				[Register ("getDisableAnalytics", "()Z", "GetGetDisableAnalyticsHandler")]
				get {
					const string __id = "getDisableAnalytics.()Z";

					// The boolean comes back as a JNI primitive, so there is nothing to wrap or
					// release.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for the getEnableAutoSessionEndDetection callback.
			/// </summary>
			static Delegate? cb_getEnableAutoSessionEndDetection;
#pragma warning disable 0169
			static Delegate GetGetEnableAutoSessionEndDetectionHandler ()
			{
				if (cb_getEnableAutoSessionEndDetection == null)
					cb_getEnableAutoSessionEndDetection = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetEnableAutoSessionEndDetection);
				return cb_getEnableAutoSessionEndDetection;
			}

			/// <summary>
			/// Reads the managed EnableAutoSessionEndDetection and returns it to Java as a
			/// primitive.
			/// </summary>
			static bool n_GetEnableAutoSessionEndDetection (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.EnableAutoSessionEndDetection;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getEnableAutoSessionEndDetection' and count(parameter)=0]"
			public virtual unsafe bool EnableAutoSessionEndDetection {
				[Register ("getEnableAutoSessionEndDetection", "()Z", "GetGetEnableAutoSessionEndDetectionHandler")]
				get {
					const string __id = "getEnableAutoSessionEndDetection.()Z";

					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for the getEnvironment callback.
			/// </summary>
			static Delegate? cb_getEnvironment;
#pragma warning disable 0169
			static Delegate GetGetEnvironmentHandler ()
			{
				if (cb_getEnvironment == null)
					cb_getEnvironment = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnvironment);
				return cb_getEnvironment;
			}

			/// <summary>
			/// Turns the managed Environment string into a new Java string local reference, which
			/// JNI releases when the native call returns to Java.
			/// </summary>
			static IntPtr n_GetEnvironment (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.Environment);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getEnvironment' and count(parameter)=0]"
			public virtual unsafe string? Environment {
				[Register ("getEnvironment", "()Ljava/lang/String;", "GetGetEnvironmentHandler")]
				get {
					const string __id = "getEnvironment.()Ljava/lang/String;";

					// Java returns a java.lang.String local reference; GetString copies it and
					// releases the reference.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached delegate for the getIgnoreFirstOnCreate callback.
			/// </summary>
			static Delegate? cb_getIgnoreFirstOnCreate;
#pragma warning disable 0169
			static Delegate GetGetIgnoreFirstOnCreateHandler ()
			{
				if (cb_getIgnoreFirstOnCreate == null)
					cb_getIgnoreFirstOnCreate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetIgnoreFirstOnCreate);
				return cb_getIgnoreFirstOnCreate;
			}

			/// <summary>
			/// Java-to-managed boolean getter; no conversion is needed in either direction.
			/// </summary>
			static bool n_GetIgnoreFirstOnCreate (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IgnoreFirstOnCreate;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getIgnoreFirstOnCreate' and count(parameter)=0]"
			public virtual unsafe bool IgnoreFirstOnCreate {
				[Register ("getIgnoreFirstOnCreate", "()Z", "GetGetIgnoreFirstOnCreateHandler")]
				get {
					const string __id = "getIgnoreFirstOnCreate.()Z";

					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for isDebugModeEnabled. Unlike the other getters, its Java name
			/// starts with "is", and the Register name below must use that exact spelling.
			/// </summary>
			static Delegate? cb_isDebugModeEnabled;
#pragma warning disable 0169
			static Delegate GetIsDebugModeEnabledHandler ()
			{
				if (cb_isDebugModeEnabled == null)
					cb_isDebugModeEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsDebugModeEnabled);
				return cb_isDebugModeEnabled;
			}

			/// <summary>
			/// Returns the managed IsDebugModeEnabled value to Java as a primitive.
			/// </summary>
			static bool n_IsDebugModeEnabled (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsDebugModeEnabled;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='isDebugModeEnabled' and count(parameter)=0]"
			public virtual unsafe bool IsDebugModeEnabled {
				[Register ("isDebugModeEnabled", "()Z", "GetIsDebugModeEnabledHandler")]
				get {
					const string __id = "isDebugModeEnabled.()Z";

					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for the getIsInitedFromActivity callback.
			/// </summary>
			static Delegate? cb_getIsInitedFromActivity;
#pragma warning disable 0169
			static Delegate GetGetIsInitedFromActivityHandler ()
			{
				if (cb_getIsInitedFromActivity == null)
					cb_getIsInitedFromActivity = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetIsInitedFromActivity);
				return cb_getIsInitedFromActivity;
			}

			/// <summary>
			/// Returns the managed IsInitedFromActivity value to Java.
			/// </summary>
			static bool n_GetIsInitedFromActivity (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsInitedFromActivity;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getIsInitedFromActivity' and count(parameter)=0]"
			public virtual unsafe bool IsInitedFromActivity {
				[Register ("getIsInitedFromActivity", "()Z", "GetGetIsInitedFromActivityHandler")]
				get {
					const string __id = "getIsInitedFromActivity.()Z";

					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for the getIsRNApp callback.
			/// </summary>
			static Delegate? cb_getIsRNApp;
#pragma warning disable 0169
			static Delegate GetGetIsRNAppHandler ()
			{
				if (cb_getIsRNApp == null)
					cb_getIsRNApp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetIsRNApp);
				return cb_getIsRNApp;
			}

			/// <summary>
			/// Returns the managed IsRNApp value to Java.
			/// </summary>
			static bool n_GetIsRNApp (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsRNApp;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getIsRNApp' and count(parameter)=0]"
			public virtual unsafe bool IsRNApp {
				[Register ("getIsRNApp", "()Z", "GetGetIsRNAppHandler")]
				get {
					const string __id = "getIsRNApp.()Z";

					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Cached delegate for the navigation-type getter callback.
			/// </summary>
			static Delegate? cb_getReactNavigationType;
#pragma warning disable 0169
			static Delegate GetGetReactNavigationTypeHandler ()
			{
				if (cb_getReactNavigationType == null)
					cb_getReactNavigationType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetReactNavigationType);
				return cb_getReactNavigationType;
			}

			/// <summary>
			/// Returns the managed boxed Integer to Java as a new local reference.
			/// </summary>
			static IntPtr n_GetReactNavigationType (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Pendo.IO.Pendo.PendoOptions __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.ReactNavigationType);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions']/method[@name='getReactNavigationType' and count(parameter)=0]"
			public virtual unsafe global::Java.Lang.Integer? ReactNavigationType {
				// The value is a boxed java.lang.Integer rather than an int, so it can be absent;
				// callers must check for null before reading it.
				[Register ("getReactNavigationType", "()Ljava/lang/Integer;", "GetGetReactNavigationTypeHandler")]
				get {
					const string __id = "getReactNavigationType.()Ljava/lang/Integer;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned Integer and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath class reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']"
			[Register ("sdk/pendo/io/Pendo$PendoOptions$Builder", DoNotGenerateAcw=true)]
			public class Builder : global::Java.Lang.Object {


				/// <summary>
				/// Cache for the nested builder class. Each setter sends one value to the Java
				/// builder and returns the builder object Java gives back, and Build produces the
				/// options object.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("sdk/pendo/io/Pendo$PendoOptions$Builder", typeof (Builder));

				/// <summary>
				/// Handle of the builder's Java class.
				/// </summary>
				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}

				[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reference to a value type.")]
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}

				/// <summary>
				/// Protected wrapping constructor for an existing Java builder.
				/// </summary>
				protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
				// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/constructor[@name='Pendo.PendoOptions.Builder' and count(parameter)=0]"
				[Register (".ctor", "()V", "")]
				public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// Creates a fresh Java builder through its no-argument constructor, guarded
					// like the other constructors against an existing handle.
					const string __id = "()V";

					if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
						return;

					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				}


				/// <summary>
				/// Cached delegate for the build callback.
				/// </summary>
				static Delegate? cb_build;
#pragma warning disable 0169
				static Delegate GetBuildHandler ()
				{
					if (cb_build == null)
						cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
					return cb_build;
				}

				/// <summary>
				/// Java-to-managed path for build: calls the managed Build and returns its result
				/// as a new local reference.
				/// </summary>
				static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					return JNIEnv.ToLocalJniHandle (__this.Build ());
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='build' and count(parameter)=0]"
				[Register ("build", "()Lsdk/pendo/io/Pendo$PendoOptions;", "GetBuildHandler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions Build ()
				{
					// Key for build, whose JNI return type is the options class.
					const string __id = "build.()Lsdk/pendo/io/Pendo$PendoOptions;";

					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The ! only silences nullable analysis; if Java returns null, the caller
					// still receives null despite the non-nullable return type.
					return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}

				/// <summary>
				/// Cached delegate for the setAdditionalOptions callback.
				/// </summary>
				static Delegate? cb_setAdditionalOptions_Ljava_util_Map_;
#pragma warning disable 0169
				static Delegate GetSetAdditionalOptions_Ljava_util_Map_Handler ()
				{
					if (cb_setAdditionalOptions_Ljava_util_Map_ == null)
						cb_setAdditionalOptions_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAdditionalOptions_Ljava_util_Map_);
					return cb_setAdditionalOptions_Ljava_util_Map_;
				}

				/// <summary>
				/// Wraps the incoming map, runs the virtual SetAdditionalOptions, and returns the
				/// builder as a local reference.
				/// </summary>
				static IntPtr n_SetAdditionalOptions_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetAdditionalOptions (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setAdditionalOptions' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, ?&gt;']]"
				[Register ("setAdditionalOptions", "(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetAdditionalOptions_Ljava_util_Map_Handler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetAdditionalOptions (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
				{
					// Key for setAdditionalOptions, which takes a java.util.Map and returns the
					// builder.
					const string __id = "setAdditionalOptions.(Ljava/util/Map;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
					// The dictionary becomes a new Java map reference, deleted in finally after
					// the call.
					IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p0);
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						// Wraps the builder Java returns. Chained calls use this returned wrapper,
						// which is nullable because Java may return null.
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
						GC.KeepAlive (p0);
				}
				}

				/// <summary>
				/// Cached delegate for the setDebugModeEnabled callback.
				/// </summary>
				static Delegate? cb_setDebugModeEnabled_Z;
#pragma warning disable 0169
				static Delegate GetSetDebugModeEnabled_ZHandler ()
				{
					if (cb_setDebugModeEnabled_Z == null)
						cb_setDebugModeEnabled_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_SetDebugModeEnabled_Z);
					return cb_setDebugModeEnabled_Z;
				}

				/// <summary>
				/// The boolean argument arrives as a primitive, so only the builder reference needs
				/// looking up.
				/// </summary>
				static IntPtr n_SetDebugModeEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetDebugModeEnabled (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setDebugModeEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
				[Register ("setDebugModeEnabled", "(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetDebugModeEnabled_ZHandler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetDebugModeEnabled (bool p0)
				{
					// One boolean in, the builder out.
					const string __id = "setDebugModeEnabled.(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Passed as a JNI primitive, so nothing is created and no cleanup follows
						// the call.
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
				}

				/// <summary>
				/// Cached delegate for the setEnableAutoSessionEndDetection callback.
				/// </summary>
				static Delegate? cb_setEnableAutoSessionEndDetection_Z;
#pragma warning disable 0169
				static Delegate GetSetEnableAutoSessionEndDetection_ZHandler ()
				{
					if (cb_setEnableAutoSessionEndDetection_Z == null)
						cb_setEnableAutoSessionEndDetection_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_SetEnableAutoSessionEndDetection_Z);
					return cb_setEnableAutoSessionEndDetection_Z;
				}

				/// <summary>
				/// Forwards Java's boolean to the virtual SetEnableAutoSessionEndDetection and
				/// returns the builder as a local reference.
				/// </summary>
				static IntPtr n_SetEnableAutoSessionEndDetection_Z (IntPtr jnienv, IntPtr native__this, bool p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetEnableAutoSessionEndDetection (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setEnableAutoSessionEndDetection' and count(parameter)=1 and parameter[1][@type='boolean']]"
				[Register ("setEnableAutoSessionEndDetection", "(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetEnableAutoSessionEndDetection_ZHandler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetEnableAutoSessionEndDetection (bool p0)
				{
					const string __id = "setEnableAutoSessionEndDetection.(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Primitive argument: nothing to delete and no peer to keep alive.
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
				}

				/// <summary>
				/// Cached delegate for the setEnvironmentDebugOnly callback.
				/// </summary>
				static Delegate? cb_setEnvironmentDebugOnly_Ljava_lang_String_;
#pragma warning disable 0169
				static Delegate GetSetEnvironmentDebugOnly_Ljava_lang_String_Handler ()
				{
					if (cb_setEnvironmentDebugOnly_Ljava_lang_String_ == null)
						cb_setEnvironmentDebugOnly_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetEnvironmentDebugOnly_Ljava_lang_String_);
					return cb_setEnvironmentDebugOnly_Ljava_lang_String_;
				}

				/// <summary>
				/// Copies the incoming string, runs the virtual SetEnvironmentDebugOnly, and
				/// returns the builder reference.
				/// </summary>
				static IntPtr n_SetEnvironmentDebugOnly_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetEnvironmentDebugOnly (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setEnvironmentDebugOnly' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
				[Register ("setEnvironmentDebugOnly", "(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetEnvironmentDebugOnly_Ljava_lang_String_Handler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetEnvironmentDebugOnly (string? p0)
				{
					const string __id = "setEnvironmentDebugOnly.(Ljava/lang/String;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
					// Creates a Java string reference from p0, deleted in finally.
					IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				}

				/// <summary>
				/// Cached delegate for the setIgnoreFirstOnCreate callback.
				/// </summary>
				static Delegate? cb_setIgnoreFirstOnCreate_Z;
#pragma warning disable 0169
				static Delegate GetSetIgnoreFirstOnCreate_ZHandler ()
				{
					if (cb_setIgnoreFirstOnCreate_Z == null)
						cb_setIgnoreFirstOnCreate_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_SetIgnoreFirstOnCreate_Z);
					return cb_setIgnoreFirstOnCreate_Z;
				}

				/// <summary>
				/// Forwards Java's boolean to the virtual setter and returns the builder as a local
				/// reference.
				/// </summary>
				static IntPtr n_SetIgnoreFirstOnCreate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetIgnoreFirstOnCreate (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setIgnoreFirstOnCreate' and count(parameter)=1 and parameter[1][@type='boolean']]"
				[Register ("setIgnoreFirstOnCreate", "(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetIgnoreFirstOnCreate_ZHandler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetIgnoreFirstOnCreate (bool p0)
				{
					const string __id = "setIgnoreFirstOnCreate.(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Primitive argument, so no references to manage.
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
				}

				/// <summary>
				/// Cached delegate for the setIsRNApp callback.
				/// </summary>
				static Delegate? cb_setIsRNApp_Z;
#pragma warning disable 0169
				static Delegate GetSetIsRNApp_ZHandler ()
				{
					if (cb_setIsRNApp_Z == null)
						cb_setIsRNApp_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_SetIsRNApp_Z);
					return cb_setIsRNApp_Z;
				}

				/// <summary>
				/// Forwards Java's boolean to the virtual SetIsRNApp.
				/// </summary>
				static IntPtr n_SetIsRNApp_Z (IntPtr jnienv, IntPtr native__this, bool p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetIsRNApp (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setIsRNApp' and count(parameter)=1 and parameter[1][@type='boolean']]"
				[Register ("setIsRNApp", "(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetIsRNApp_ZHandler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetIsRNApp (bool p0)
				{
					const string __id = "setIsRNApp.(Z)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// Primitive argument, so no references to manage.
						__args [0] = new JniArgumentValue (p0);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
				}

				/// <summary>
				/// Cached delegate for the navigation-type setter callback.
				/// </summary>
				static Delegate? cb_setReactNavigationType_Ljava_lang_Integer_;
#pragma warning disable 0169
				static Delegate GetSetReactNavigationType_Ljava_lang_Integer_Handler ()
				{
					if (cb_setReactNavigationType_Ljava_lang_Integer_ == null)
						cb_setReactNavigationType_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetReactNavigationType_Ljava_lang_Integer_);
					return cb_setReactNavigationType_Ljava_lang_Integer_;
				}

				/// <summary>
				/// Wraps the incoming Integer without taking over its reference, then forwards it
				/// to the virtual setter.
				/// </summary>
				static IntPtr n_SetReactNavigationType_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
				{
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
					global::Java.Lang.Integer? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer);
					global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder __ret = __this.SetReactNavigationType (p0);
					return JNIEnv.ToLocalJniHandle (__ret);
				}
#pragma warning restore 0169

				// Metadata.xml XPath method reference: path="/api/package[@name='sdk.pendo.io']/class[@name='Pendo.PendoOptions.Builder']/method[@name='setReactNavigationType' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
				[Register ("setReactNavigationType", "(Ljava/lang/Integer;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;", "GetSetReactNavigationType_Ljava_lang_Integer_Handler")]
				public virtual unsafe global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder? SetReactNavigationType (global::Java.Lang.Integer? p0)
				{
					const string __id = "setReactNavigationType.(Ljava/lang/Integer;)Lsdk/pendo/io/Pendo$PendoOptions$Builder;";
				try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// The Integer is lent by its existing handle or passed as Java null. A
						// boxed Integer wrapper is required because the Java parameter is
						// java.lang.Integer, not int.
						__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
						var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
						return global::Java.Lang.Object.GetObject<global::Sdk.Pendo.IO.Pendo.PendoOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
						// Keeps p0 alive while Java reads its handle.
						GC.KeepAlive (p0);
				}
				}

			}
			
		}
		
	}
}
