/*
 * Wraps a Java battery tracker that returns a battery level as an `int` and is obtained from a
 * static factory taking an Android `Context`. `CaptureBatteryLevel` calls Java virtually. Its `n_`
 * callback, reached through a cached delegate, lets Java call a managed override. The factory
 * passes the context's handle and returns a managed wrapper for whatever Java returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Prisatix.MAUI.Binding.Android.Metrics;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='BatteryTracker']"
[Register("com/prisatix/android/agent/metrics/BatteryTracker", DoNotGenerateAcw = true)]
public class BatteryTracker : global::Java.Lang.Object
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

    protected BatteryTracker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    static Delegate? cb_captureBatteryLevel;
    /// <summary>
    /// Builds the delegate the first time it is requested and reuses it afterwards.
    /// </summary>
    static Delegate GetCaptureBatteryLevelHandler()
    {
        if (cb_captureBatteryLevel is null)
            cb_captureBatteryLevel = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_CaptureBatteryLevel);
        return cb_captureBatteryLevel;
    }

    /// <summary>
    /// The Java caller keeps ownership of `native__this`. The managed method, or an override,
    /// supplies the `int` that Java receives.
    /// </summary>
    static int n_CaptureBatteryLevel(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.BatteryTracker>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CaptureBatteryLevel();
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='BatteryTracker']/method[@name='captureBatteryLevel' and count(parameter)=0]"
    [Register("captureBatteryLevel", "()I", "GetCaptureBatteryLevelHandler")]
    public virtual unsafe int CaptureBatteryLevel()
    {
        const string __id = "captureBatteryLevel.()I";
        
        // The `()I` signature makes Java return an `int`, which is returned unchanged.
        var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
        return __rm;
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='BatteryTracker']/method[@name='generateBatteryTracker' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
    [Register ("generateBatteryTracker", "(Landroid/content/Context;)Lcom/prisatix/android/agent/metrics/BatteryTracker;", "")]
    public unsafe static global::Prisatix.MAUI.Binding.Android.Metrics.BatteryTracker? GenerateBatteryTracker (global::Android.Content.Context context)
    {
        // No Java string is created here, so the `finally` block only has to keep `context` alive
        // until Java has used its handle.
        try {
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
            const string __id = "generateBatteryTracker.(Landroid/content/Context;)Lcom/prisatix/android/agent/metrics/BatteryTracker;";
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            // `GetObject` returns null for a null Java result, which matches the nullable return
            // type. Otherwise the wrapper takes ownership of the local reference.
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.BatteryTracker>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        } finally {
            global::System.GC.KeepAlive (context);
        }
    }

    /// <summary>
    /// The per-type lookup table for this Java class, shared by every call above.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/BatteryTracker", typeof (BatteryTracker));
}
