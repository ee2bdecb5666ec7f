/*
 * Wraps a Java tracker that is built from an Android `Context` and a version-provider object, and
 * that reports the app's version as an `AppVersion` wrapper. The constructor creates the Java
 * instance in two steps and keeps the managed arguments alive until Java has taken their handles.
 * `DetermineAppVersion` calls into Java virtually. Its `n_` callback, reached through a lazily
 * cached delegate, lets Java call back into a managed override instead.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Content;
using Prisatix.MAUI.Binding.Android.Util;

namespace Prisatix.MAUI.Binding.Android.Metrics;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersionTracker']"
[Register("com/prisatix/android/agent/metrics/AppVersionTracker", DoNotGenerateAcw = true)]
public class AppVersionTracker : global::Java.Lang.Object
{    
    internal static new IntPtr class_ref
    {
        get => _members.JniPeerType.PeerReference.Handle;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers
    {
        get => _members;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass
    {
        get => _members.JniPeerType.PeerReference.Handle;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType
    {
        get => _members.ManagedPeerType;
    }

    protected AppVersionTracker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersionTracker']/constructor[@name='AppVersionTracker' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.prisatix.android.agent.util.SdkVersionProvider']]"
    [Register (".ctor", "(Landroid/content/Context;Lcom/prisatix/android/agent/util/SdkVersionProvider;)V", "")]
    public unsafe AppVersionTracker (global::Android.Content.Context context, global::Prisatix.MAUI.Binding.Android.Util.ISdkVersionProvider sdkVersionProvider) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        // The base constructor starts with a zero handle, so a nonzero `Handle` means a Java
        // instance already exists for this peer. Returning here stops a second Java object from
        // being created.
        if (Handle != IntPtr.Zero)
            return;

        try {
            var __args = stackalloc JniArgumentValue [2];
            // A null `context` is passed to Java as a null argument. Otherwise its existing JNI
            // handle is passed.
            __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
            // The interface is cast through `object` to `Java.Lang.Object` to reach its handle, so
            // an implementation that is not a `Java.Lang.Object` throws `InvalidCastException`
            // here.
            __args [1] = new JniArgumentValue ((sdkVersionProvider == null) ? IntPtr.Zero : ((global::Java.Lang.Object) (object) sdkVersionProvider).Handle);
            // `StartCreateInstance` allocates the Java object. `SetHandle` then attaches it to
            // this wrapper before `FinishCreateInstance` runs the Java constructor with the same
            // signature and arguments.
            var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/prisatix/android/agent/util/SdkVersionProvider;)V", GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/prisatix/android/agent/util/SdkVersionProvider;)V", this, __args);
        } finally {
            // The arguments above hold only raw handles. `KeepAlive` keeps both managed wrappers
            // from being collected, and their handles from being released, until the JNI calls
            // have finished.
            global::System.GC.KeepAlive (context);
            global::System.GC.KeepAlive (sdkVersionProvider);
        }
    }

    static Delegate? cb_determineAppVersion;
    static Delegate GetDetermineAppVersionHandler()
    {
        if (cb_determineAppVersion is null)
            cb_determineAppVersion = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_DetermineAppVersion);
        return cb_determineAppVersion;
    }

    /// <summary>
    /// Converts the managed result into a local JNI handle that Java receives as the return value.
    /// </summary>
    static IntPtr n_DetermineAppVersion(IntPtr jnienv, IntPtr native__this)
    {
        return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<Metrics.AppVersionTracker>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DetermineAppVersion());
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersionTracker']/method[@name='determineAppVersion' and count(parameter)=0]"
    [Register ("determineAppVersion", "()Lcom/prisatix/android/agent/metrics/AppVersion;", "GetDetermineAppVersionHandler")]
    public virtual unsafe global::Prisatix.MAUI.Binding.Android.Metrics.AppVersion DetermineAppVersion ()
    {
        const string __id = "determineAppVersion.()Lcom/prisatix/android/agent/metrics/AppVersion;";
        // The call is virtual, so the Java side's runtime class decides which
        // `determineAppVersion` runs. The returned local reference is then handed to the new
        // wrapper.
        var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
        return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.AppVersion> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
    }

    /// <summary>
    /// The per-type lookup table for this Java class. Both the constructor and
    /// `DetermineAppVersion` resolve through it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/AppVersionTracker", typeof (AppVersionTracker));
}
