/*
 * Exposes a final Java class to .NET as a sealed managed peer; apart from one constructor, every
 * member is a static forward through JNI. One shared JniPeerMembers object, _members, resolves the
 * Java class and looks up method and field IDs by the "name.signature" key each member passes.
 * Object results are wrapped by GetObject, which takes over the returned local reference. Object
 * arguments go in as raw handles, and GC.KeepAlive keeps their managed wrappers alive until the
 * call returns. Strings and field values are turned into temporary local references, which finally
 * blocks delete whether or not the Java call throws.
 */
using Android.Runtime;
using Java.Interop;

namespace Prisatix.MAUI.Binding.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']"
/// <summary>
///     public final class Core extends Object
/// </summary>
[Register ("com/prisatix/android/agent/Core", DoNotGenerateAcw = true)]
public sealed class Core : global::Java.Lang.Object
{
        /// <summary>
        /// Raw JNI handle of the Java class, read from the shared peer members rather than looked
        /// up again by name.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the runtime the same member cache that the static members use, so instance-level
        /// and static access share one class resolution. The attributes hide it from the debugger
        /// and from code completion.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// The Java.Lang.Object base compares this class handle with the object's actual class when
        /// it decides how to dispatch calls.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// The managed counterpart of ThresholdClass; InvokeVirtual-style calls compare the runtime
        /// type against this type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps a Java instance that already exists. The transfer value says whether ownership of
        /// the handle passes to this wrapper or whether the handle is only borrowed.
        /// </summary>
        internal Core (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Created once when the type is initialized, binding the JNI class name to this managed
        /// type. Every member below passes a key of the form "name.signature", for example
        /// "getCalloutTable.()L...;", which this object looks up as a JNI method or field ID.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/Core", typeof (Core));


        public static global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor? ApplicationStartMonitor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='getApplicationStartMonitor' and count(parameter)=0]"
            [Register ("getApplicationStartMonitor", "()Lcom/prisatix/android/lifecycle/appstart/ApplicationStartMonitor;", "")]
            get {
                // Each read calls the Java static getter again. The local reference returned goes
                // to GetObject with TransferLocalRef, so the wrapper takes ownership of it, and a
                // Java null comes back as a C# null.
                return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Lifecycle.Appstart.ApplicationStartMonitor> (_members.StaticMethods.InvokeObjectMethod ("getApplicationStartMonitor.()Lcom/prisatix/android/lifecycle/appstart/ApplicationStartMonitor;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }


        public static global::Prisatix.MAUI.Binding.Android.CalloutTable? CalloutTable
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='getCalloutTable' and count(parameter)=0]"
            [Register ("getCalloutTable", "()Lcom/prisatix/android/agent/CalloutTable;", "")]
            get
            {
                // The same pattern as above: nothing is cached on the .NET side, so every read
                // makes a new JNI call and returns whatever the Java getter holds at that moment.
                return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.CalloutTable>(_members.StaticMethods.InvokeObjectMethod("getCalloutTable.()Lcom/prisatix/android/agent/CalloutTable;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }



        public static global::Com.Prisatix.Android.Agent.Lifecycle.IOneAgentLifecycleManagerBridge? OneAgentLifecycleManagerBridge {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='getOneAgentLifecycleManagerBridge' and count(parameter)=0]"
            [Register ("getOneAgentLifecycleManagerBridge", "()Lcom/prisatix/android/agent/lifecycle/OneAgentLifecycleManagerBridge;", "")]
            get {
                // The Java return type is an interface, so GetObject is asked for the managed
                // interface type rather than for a concrete class.
                return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.Lifecycle.IOneAgentLifecycleManagerBridge> (_members.StaticMethods.InvokeObjectMethod ("getOneAgentLifecycleManagerBridge.()Lcom/prisatix/android/agent/lifecycle/OneAgentLifecycleManagerBridge;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }




        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/field[@name='dao']"
        [Register ("dao")]
        public static global::Prisatix.MAUI.Binding.Android.DB.DataAccessObject? Dao {
            // Reads the Java static field directly rather than through a getter method. The key is
            // the field name followed by its JNI type descriptor.
            get {
                return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.DB.DataAccessObject> (_members.StaticFields.GetObjectValue ("dao.Lcom/prisatix/android/agent/db/DataAccessObject;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // ToLocalJniHandle makes a new local reference to the value's Java object, or zero
                // for null. SetValue stores that object in the field, and the finally deletes the
                // temporary reference so repeated sets do not build up local references.
                var __v = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue ("dao.Lcom/prisatix/android/agent/db/DataAccessObject;", new JniObjectReference (__v));
                } finally {
                    JNIEnv.DeleteLocalRef (__v);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/field[@name='DEFAULT_PURGE_DATA_TIMEOUT_MS']"
        [Register ("DEFAULT_PURGE_DATA_TIMEOUT_MS")]
        public const int DefaultPurgeDataTimeoutMs = 540000;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/field[@name='rumEventDispatcher']"
        [Register ("rumEventDispatcher")]
        public static global::Prisatix.MAUI.Binding.Android.IRumEventDispatcher? RumEventDispatcher {
            get {
                // Same direct static-field read as Dao, but the field holds an object typed as a
                // managed interface.
                return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.IRumEventDispatcher> (_members.StaticFields.GetObjectValue ("rumEventDispatcher.Lcom/prisatix/android/agent/RumEventDispatcher;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // Same temporary local-reference lifecycle as the Dao setter: create, store into
                // the field, always delete.
                var __v = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue ("rumEventDispatcher.Lcom/prisatix/android/agent/RumEventDispatcher;", new JniObjectReference (__v));
                } finally {
                    JNIEnv.DeleteLocalRef (__v);
                }
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/field[@name='viewContextStorage']"
        [Register ("viewContextStorage")]
        public static global::Com.Prisatix.Android.Agent.View.IViewContextStorage? ViewContextStorage {
            get {
                // Another direct static-field read; the descriptor inside the key must match the
                // Java field's declared type exactly, or the lookup fails.
                return global::Java.Lang.Object.GetObject<global::Com.Prisatix.Android.Agent.View.IViewContextStorage> (_members.StaticFields.GetObjectValue ("viewContextStorage.Lcom/prisatix/android/agent/view/ViewContextStorage;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // Same create, store and delete sequence as the other static-field setters.
                var __v = JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue ("viewContextStorage.Lcom/prisatix/android/agent/view/ViewContextStorage;", new JniObjectReference (__v));
                } finally {
                    JNIEnv.DeleteLocalRef (__v);
                }
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/constructor[@name='Core' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe Core () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java object exists for this instance, so the
            // constructor returns without creating a second one.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;


                    // Creates the Java object through its no-argument ()V constructor for the
                    // runtime type of this wrapper and returns a local reference to it.
                    var __id = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
                    // SetHandle has to run before FinishCreateInstance so this wrapper is
                    // registered as the peer of the new Java object. TransferLocalRef lets the
                    // wrapper replace the local reference with a reference it owns.
                    SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);

            // Completes construction with the same signature; there are no arguments, so null is
            // passed for the argument array.
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='applyConfigurationFromOneAgent' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.conf.ServerConfiguration']]"
        [Register ("applyConfigurationFromOneAgent", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V", "")]
        public static unsafe void ApplyConfigurationFromOneAgent (global::Prisatix.MAUI.Binding.Android.Conf.ServerConfiguration? newConfiguration)
        {
            const string __id = "applyConfigurationFromOneAgent.(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V";
            try {
                // Allocates one JNI argument slot on the stack. A null configuration is passed as
                // a zero handle, which Java sees as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (((object) newConfiguration) == null ? IntPtr.Zero : ((global::Java.Lang.Object) newConfiguration).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // Keeps the managed wrapper reachable, and with it the handle stored in the
                // argument slot, until the Java call has returned or thrown.
                GC.KeepAlive (newConfiguration);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='endVisit' and count(parameter)=0]"
        [Register ("endVisit", "()V", "")]
        static unsafe void EndVisit ()
        {
            // A private static forward: with no access modifier, only code inside Core can call
            // it. It takes no arguments, so null is passed for the argument array.
            const string __id = "endVisit.()V";
            try {

                _members.StaticMethods.InvokeVoidMethod (__id, null);
            } finally {
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='forceCloseActiveActions' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("forceCloseActiveActions", "(Ljava/lang/String;)V", "")]
        public static unsafe void ForceCloseActiveActions (string? reason)
        {
            const string __id = "forceCloseActiveActions.(Ljava/lang/String;)V";
            // NewString makes a Java string local reference from the managed string, and a null
            // reason becomes a zero handle. It is created before the try so the finally can always
            // delete it.
            IntPtr native_reason = JNIEnv.NewString (reason);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_reason);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_reason);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='modifyUserAction' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.UserActionModifier']]"
        [Register ("modifyUserAction", "(Lcom/prisatix/android/agent/UserActionModifier;)V", "")]
        public static unsafe void ModifyUserAction (Prisatix.MAUI.Binding.Android.IUserActionModifier? modifier)
        {
            const string __id = "modifyUserAction.(Lcom/prisatix/android/agent/UserActionModifier;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The interface argument is cast to Java.Lang.Object to reach its handle, so an
                // implementation that is not a Java-peered object makes this cast throw
                // InvalidCastException.
                __args [0] = new JniArgumentValue (((object) modifier) == null ? IntPtr.Zero : ((global::Java.Lang.Object) modifier).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (modifier);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='removeFromCalloutTable' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.CustomSegment']]"
        [Register ("removeFromCalloutTable", "(Lcom/prisatix/android/agent/CustomSegment;)V", "")]
        public static unsafe void RemoveFromCalloutTable (global::Prisatix.MAUI.Binding.Android.CustomSegment? seg)
        {
            const string __id = "removeFromCalloutTable.(Lcom/prisatix/android/agent/CustomSegment;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same single-object-argument pattern; a null segment reaches Java as null.
                __args [0] = new JniArgumentValue (((object) seg) == null ? IntPtr.Zero : ((global::Java.Lang.Object) seg).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                // The segment's wrapper is kept alive until the call has finished, for the same
                // reason as the other object arguments.
                GC.KeepAlive (seg);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='reportUserTag' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.data.Session']]"
        [Register ("reportUserTag", "(Lcom/prisatix/android/agent/data/Session;)V", "")]
        public static unsafe void ReportUserTag (global::Prisatix.MAUI.Binding.Android.Data.Session? session)
        {
            const string __id = "reportUserTag.(Lcom/prisatix/android/agent/data/Session;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same pattern for a session object: its handle goes in slot 0 and the wrapper is
                // kept alive until the call returns.
                __args [0] = new JniArgumentValue (((object) session) == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (session);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='resetLifecycleData' and count(parameter)=0]"
        [Register ("resetLifecycleData", "()V", "")]
        public static unsafe void ResetLifecycleData ()
        {
            const string __id = "resetLifecycleData.()V";
            try {

                // A public static forward with no arguments, built like EndVisit.
                _members.StaticMethods.InvokeVoidMethod (__id, null);
            } finally {
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='saveSegment' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.CustomSegment']]"
        [Register ("saveSegment", "(Lcom/prisatix/android/agent/CustomSegment;)V", "")]
        public static unsafe void SaveSegment (global::Prisatix.MAUI.Binding.Android.CustomSegment? oaSeg)
        {
            const string __id = "saveSegment.(Lcom/prisatix/android/agent/CustomSegment;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same shape as RemoveFromCalloutTable but bound to the saveSegment method. The
                // key chooses the Java method, so the two cannot be swapped without changing which
                // Java method runs.
                __args [0] = new JniArgumentValue (((object) oaSeg) == null ? IntPtr.Zero : ((global::Java.Lang.Object) oaSeg).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (oaSeg);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='startNewSession' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.prisatix.android.agent.conf.PrivacyRules']]"
        [Register ("startNewSession", "(ZLcom/prisatix/android/agent/conf/PrivacyRules;)V", "")]
        public static unsafe void StartNewSession (bool forceNewSession, Prisatix.MAUI.Binding.Android.Conf.PrivacyRules? privacyRules)
        {
            const string __id = "startNewSession.(ZLcom/prisatix/android/agent/conf/PrivacyRules;)V";
            try {
                // Two slots matching (ZL...;)V: the bool goes in as a JNI boolean in slot 0 and
                // the rules handle in slot 1. Only the object argument needs KeepAlive.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (forceNewSession);
                __args [1] = new JniArgumentValue (((object) privacyRules) == null ? IntPtr.Zero : ((global::Java.Lang.Object) privacyRules).Handle);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (privacyRules);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='startNewSession' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='com.prisatix.android.agent.conf.PrivacyRules'] and parameter[3][@type='long']]"
        [Register ("startNewSession", "(ZLcom/prisatix/android/agent/conf/PrivacyRules;J)V", "")]
        public static unsafe void StartNewSession (bool forceNewSession, Prisatix.MAUI.Binding.Android.Conf.PrivacyRules? privacyRules, long sessionStartTime)
        {
            const string __id = "startNewSession.(ZLcom/prisatix/android/agent/conf/PrivacyRules;J)V";
            try {
                // Several Java overloads share the name startNewSession, so the full signature in
                // the key picks which one runs. Here the long start time fills slot 2, matching
                // the trailing J.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (forceNewSession);
                __args [1] = new JniArgumentValue (((object) privacyRules) == null ? IntPtr.Zero : ((global::Java.Lang.Object) privacyRules).Handle);
                __args [2] = new JniArgumentValue (sessionStartTime);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (privacyRules);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='Core']/method[@name='startNewSession' and count(parameter)=2 and parameter[1][@type='com.prisatix.android.agent.data.Session'] and parameter[2][@type='boolean']]"
        [Register ("startNewSession", "(Lcom/prisatix/android/agent/data/Session;Z)V", "")]
        public static unsafe void StartNewSession (global::Prisatix.MAUI.Binding.Android.Data.Session? currentSession, bool forceNewSession)
        {
            const string __id = "startNewSession.(Lcom/prisatix/android/agent/data/Session;Z)V";
            try {
                // The order is reversed compared with the other overloads: the session comes first
                // and the flag second, as (L...;Z)V requires. Swapping the slots would pass values
                // whose JNI types do not match the signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (((object) currentSession) == null ? IntPtr.Zero : ((global::Java.Lang.Object) currentSession).Handle);
                __args [1] = new JniArgumentValue (forceNewSession);
                _members.StaticMethods.InvokeVoidMethod (__id, __args);
            } finally {
                GC.KeepAlive (currentSession);
            }
        }
    }
