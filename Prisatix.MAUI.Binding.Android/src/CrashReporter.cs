/*
 * Wraps a Java crash-reporting class so .NET code can call it and also subclass it. Outgoing calls
 * go through the shared _members cache, as in other bindings. For the three virtual methods with a
 * handler name in their Register attribute, Java can also call back into .NET. Each handler lazily
 * builds a delegate around a static n_ method, which finds the managed peer for Java's this,
 * converts the arguments without taking ownership of their references, and calls the virtual
 * method, so a managed override runs. The communicationManager field and hasCrashed are reached
 * directly, as an instance field and as a static Java method.
 */
using Prisatix.MAUI.Binding.Android.Crash;
using Android.Runtime;
using Java.Interop;

namespace Prisatix.MAUI.Binding.Android;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']"
/// <summary>
///     public class CrashReporter extends Object implements CrashListener
/// </summary>
[Register("com/prisatix/android/agent/CrashReporter", DoNotGenerateAcw = true)]
public class CrashReporter : global::Java.Lang.Object, ICrashListener
{
    /// <summary>
    /// Raw JNI class handle taken from the shared peer members.
    /// </summary>
    internal static IntPtr class_ref {
        get {
            return _members.JniPeerType.PeerReference.Handle;
        }
    }

    /// <summary>
    /// Exposes the member cache to the runtime, which uses it for instance lookups on this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

    /// <summary>
    /// The base compares this class handle with the object's actual class to choose virtual or
    /// non-virtual dispatch.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

    /// <summary>
    /// The managed type that runtime types are compared against when these dispatch choices are
    /// made.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType => _members.ManagedPeerType;

    /// <summary>
    /// Wraps an existing Java instance. Being protected, it can also be chained to by managed
    /// subclasses.
    /// </summary>
    protected CrashReporter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

    /// <summary>
    /// Created once when the type is initialized; both outgoing calls and field access look up
    /// their IDs through it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/CrashReporter", typeof (CrashReporter));

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/constructor[@name='CrashReporter' and count(parameter)=1 and parameter[1][@type='com.prisatix.android.agent.CommunicationManager']]"
    [Register (".ctor", "(Lcom/prisatix/android/agent/CommunicationManager;)V", "")]
    public unsafe CrashReporter (CommunicationManager communicationManager) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        // Constructor keys carry only the signature, without a method name.
        const string __id = "(Lcom/prisatix/android/agent/CommunicationManager;)V";

        // If a handle already exists, no second Java object is created.
        if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
            return;

        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (((object) communicationManager) == null ? IntPtr.Zero : ((global::Java.Lang.Object) communicationManager).Handle);
            // Passing this.GetType() lets a managed subclass get an instance of its own Java
            // counterpart, so Java calls can reach its overrides.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs after SetHandle so the new Java object already has this wrapper registered as
            // its peer.
            _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
        } finally {
            // Keeps the argument's wrapper, and so its handle, valid until construction has
            // finished.
            global::System.GC.KeepAlive (communicationManager);
        }
    }

    protected static bool HasCrashed {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/method[@name='hasCrashed' and count(parameter)=0]"
        [Register ("hasCrashed", "()Z", "")]
        get {
            // Calls the Java static boolean method on every read; nothing is cached.
            return _members.StaticMethods.InvokeBooleanMethod ("hasCrashed.()Z", null);
        }
    }


    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/field[@name='communicationManager']"
    [Register ("communicationManager")]
    protected CommunicationManager CommunicationManager {
        get {
            // Passing this makes JNI read the field of this particular object. The local reference
            // returned is owned by the wrapper that GetObject makes.
            return global::Java.Lang.Object.GetObject<CommunicationManager>(_members.InstanceFields.GetObjectValue("communicationManager.Lcom/prisatix/android/agent/CommunicationManager;", (IJavaPeerable) this).Handle, JniHandleOwnership.TransferLocalRef);
        }
        set {
            // Makes a temporary local reference for the new value (zero for null), stores it in
            // this object's field, and deletes the temporary in the finally.
            var __v = JNIEnv.ToLocalJniHandle (value);
            try {
                _members.InstanceFields.SetValue ("communicationManager.Lcom/prisatix/android/agent/CommunicationManager;", this, new JniObjectReference (__v));
            } finally {
                JNIEnv.DeleteLocalRef (__v);
            }
        }
    }
    
    /// <summary>
    /// Holds the callback delegate once it has been created, so later requests reuse it.
    /// </summary>
    static Delegate? cb_notifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Named in NotifyCustomCrash's Register attribute, so the runtime calls it when binding the
    /// Java native method. CreateDelegate wraps the marshal method with exception handling for the
    /// JNI transition.
    /// </summary>
    static Delegate GetNotifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
    {
        if (cb_notifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
            cb_notifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_NotifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
        return cb_notifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
    }

    /// <summary>
    /// Runs when Java calls notifyCustomCrash on an object that has a managed peer. DoNotTransfer
    /// means the references are borrowed and must not be deleted here. The ! operators only silence
    /// nullability warnings and do not check anything at run time.
    /// </summary>
    static void n_NotifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_platformType, IntPtr native_crashName, IntPtr native_reason, IntPtr native_stacktrace)
    {
        var __this = global::Java.Lang.Object.GetObject<CrashReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
        var platformType = JNIEnv.GetString (native_platformType, JniHandleOwnership.DoNotTransfer)!;
        var crashName = JNIEnv.GetString (native_crashName, JniHandleOwnership.DoNotTransfer)!;
        var reason = JNIEnv.GetString (native_reason, JniHandleOwnership.DoNotTransfer)!;
        var stacktrace = JNIEnv.GetString (native_stacktrace, JniHandleOwnership.DoNotTransfer)!;
        // Virtual dispatch, so a managed subclass's override runs here, while the base
        // implementation forwards back to Java.
        __this.NotifyCustomCrash (platformType, crashName, reason, stacktrace);
    }
#pragma warning restore 0169

    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/method[@name='notifyCustomCrash' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
    [Register ("notifyCustomCrash", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetNotifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
    public virtual unsafe void NotifyCustomCrash (string platformType, string crashName, string reason, string stacktrace)
    {
        const string __id = "notifyCustomCrash.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
        // The four strings become Java local references before the try, so the finally can delete
        // all of them whether or not the call throws.
        IntPtr native_platformType = JNIEnv.NewString (platformType);
        IntPtr native_crashName = JNIEnv.NewString (crashName);
        IntPtr native_reason = JNIEnv.NewString (reason);
        IntPtr native_stacktrace = JNIEnv.NewString (stacktrace);
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [4];
            __args [0] = new JniArgumentValue (native_platformType);
            __args [1] = new JniArgumentValue (native_crashName);
            __args [2] = new JniArgumentValue (native_reason);
            __args [3] = new JniArgumentValue (native_stacktrace);
            // Makes a virtual JNI call when the runtime type matches the declared peer type and a
            // non-virtual one otherwise. A base call from an override therefore runs the Java
            // implementation instead of looping back into the override.
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        } finally {
            JNIEnv.DeleteLocalRef (native_platformType);
            JNIEnv.DeleteLocalRef (native_crashName);
            JNIEnv.DeleteLocalRef (native_reason);
            JNIEnv.DeleteLocalRef (native_stacktrace);
        }
    }

    /// <summary>
    /// Cached delegate for the notifyJavaCrash callback, reused after it is first created.
    /// </summary>
    static Delegate? cb_notifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_;
#pragma warning disable 0169
    /// <summary>
    /// The runtime finds this through the handler name given in NotifyJavaCrash's Register
    /// attribute.
    /// </summary>
    static Delegate GetNotifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Handler ()
    {
        if (cb_notifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_ == null)
            cb_notifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_NotifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_);
        return cb_notifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_;
    }

    /// <summary>
    /// Turns the borrowed thread and throwable handles into wrappers without taking ownership, then
    /// dispatches virtually.
    /// </summary>
    static void n_NotifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_thread, IntPtr native_t)
    {
        var __this = global::Java.Lang.Object.GetObject<CrashReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
        var thread = global::Java.Lang.Object.GetObject<global::Java.Lang.Thread> (native_thread, JniHandleOwnership.DoNotTransfer)!;
        var t = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_t, JniHandleOwnership.DoNotTransfer)!;
        __this.NotifyJavaCrash (thread, t);
    }
#pragma warning restore 0169

    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/method[@name='notifyJavaCrash' and count(parameter)=2 and parameter[1][@type='java.lang.Thread'] and parameter[2][@type='java.lang.Throwable']]"
    [Register ("notifyJavaCrash", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V", "GetNotifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Handler")]
    public virtual unsafe void NotifyJavaCrash (global::Java.Lang.Thread thread, global::Java.Lang.Throwable t)
    {
        const string __id = "notifyJavaCrash.(Ljava/lang/Thread;Ljava/lang/Throwable;)V";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            // A null thread or throwable is passed as a zero handle.
            __args [0] = new JniArgumentValue (((object) thread) == null ? IntPtr.Zero : ((global::Java.Lang.Object) thread).Handle);
            __args [1] = new JniArgumentValue (((object) t) == null ? IntPtr.Zero : ((global::Java.Lang.Object) t).Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        } finally {
            // Both wrappers stay alive until the Java call returns, so their handles stay valid
            // during the call.
            global::System.GC.KeepAlive (thread);
            global::System.GC.KeepAlive (t);
        }
    }
    
    static Delegate? cb_reportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I;
#pragma warning disable 0169
    /// <summary>
    /// Named in ReportCrash's Register attribute.
    /// </summary>
    static Delegate GetReportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_IHandler ()
    {
        if (cb_reportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I == null)
            cb_reportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLI_V) n_ReportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I);
        return cb_reportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I;
    }

    /// <summary>
    /// The int serverId comes straight from Java without conversion. The three objects are wrapped
    /// from borrowed references, as in the other callbacks.
    /// </summary>
    static void n_ReportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_I (IntPtr jnienv, IntPtr native__this, IntPtr native_thread, IntPtr native_throwable, IntPtr native_session, int serverId)
    {
        var __this = global::Java.Lang.Object.GetObject<CrashReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
        var thread = global::Java.Lang.Object.GetObject<global::Java.Lang.Thread> (native_thread, JniHandleOwnership.DoNotTransfer)!;
        var throwable = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_throwable, JniHandleOwnership.DoNotTransfer)!;
        var session = global::Java.Lang.Object.GetObject<Prisatix.MAUI.Binding.Android.Data.Session> (native_session, JniHandleOwnership.DoNotTransfer)!;
        // Calls the protected virtual method, so a subclass's override receives crash reports that
        // Java hands to this object.
        __this.ReportCrash (thread, throwable, session, serverId);
    }
#pragma warning restore 0169

    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent']/class[@name='CrashReporter']/method[@name='reportCrash' and count(parameter)=4 and parameter[1][@type='java.lang.Thread'] and parameter[2][@type='java.lang.Throwable'] and parameter[3][@type='com.prisatix.android.agent.data.Session'] and parameter[4][@type='int']]"
    [Register ("reportCrash", "(Ljava/lang/Thread;Ljava/lang/Throwable;Lcom/prisatix/android/agent/data/Session;I)V", "GetReportCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Lcom_prisatix_android_agent_data_Session_IHandler")]
    protected virtual unsafe void ReportCrash (global::Java.Lang.Thread thread, global::Java.Lang.Throwable throwable, global::Prisatix.MAUI.Binding.Android.Data.Session session, int serverId)
    {
        // Protected, so from .NET only subclasses can call it, while Java can still reach a
        // managed override through the registered handler.
        const string __id = "reportCrash.(Ljava/lang/Thread;Ljava/lang/Throwable;Lcom/prisatix/android/agent/data/Session;I)V";
        try {
            JniArgumentValue* __args = stackalloc JniArgumentValue [4];
            __args [0] = new JniArgumentValue (((object) thread) == null ? IntPtr.Zero : ((global::Java.Lang.Object) thread).Handle);
            __args [1] = new JniArgumentValue (((object) throwable) == null ? IntPtr.Zero : ((global::Java.Lang.Object) throwable).Handle);
            __args [2] = new JniArgumentValue (((object) session) == null ? IntPtr.Zero : ((global::Java.Lang.Object) session).Handle);
            __args [3] = new JniArgumentValue (serverId);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        } finally {
            global::System.GC.KeepAlive (thread);
            // All three object arguments are kept alive until the Java call has returned or
            // thrown.
            global::System.GC.KeepAlive (throwable);
            global::System.GC.KeepAlive (session);
        }
    }
}
