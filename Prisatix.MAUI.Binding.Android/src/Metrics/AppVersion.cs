/*
 * Wraps a Java app-version object so managed code can read its numeric version code and its
 * version name, and can create one through a static Java factory. Managed calls go through the
 * shared `_members` table, which resolves each Java method by name and JNI signature. Each `n_`
 * callback runs the other way: Java calls it through a lazily built delegate, and it reads the
 * managed property, so a managed subclass override is used. Strings cross the boundary as JNI
 * local references, which are freed once they have been converted.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Prisatix.MAUI.Binding.Android.Metrics;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersion']"
[Register("com/prisatix/android/agent/metrics/AppVersion", DoNotGenerateAcw = true)]
public class AppVersion : global::Java.Lang.Object
{    
    /// <summary>
    /// The JNI class handle resolved by `_members`; `ThresholdClass` returns the same handle.
    /// </summary>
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

    /// <summary>
    /// Used when a Java object already exists and needs a managed wrapper; `transfer` says whether
    /// this wrapper takes over the reference it is given.
    /// </summary>
    protected AppVersion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    static Delegate? cb_getVersionCode;
    /// <summary>
    /// Builds the delegate the first time it is asked for and reuses it after that. The `Register`
    /// attribute on `VersionCode` names this method as the connector the runtime uses when a
    /// managed subclass overrides the property.
    /// </summary>
    static Delegate GetGetVersionCodeHandler()
    {
        if (cb_getVersionCode is null)
            cb_getVersionCode = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_J)n_GetVersionCode);
        return cb_getVersionCode;
    }

    /// <summary>
    /// `native__this` belongs to the Java caller, so `DoNotTransfer` leaves that reference alone.
    /// Reading the virtual property runs any managed override.
    /// </summary>
    static long n_GetVersionCode(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.AppVersion>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.VersionCode;
    }

    public unsafe virtual long VersionCode
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersion']/method[@name='getVersionCode' and count(parameter)=0]"
        [Register("getVersionCode", "()J", "GetGetVersionCodeHandler")]
        get
        {
            const string __id = "getVersionCode.()J";
            
            // The `()J` signature makes Java return a `long`, and it arrives here as a C# `long`
            // with no conversion.
            var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
            return __rm;
        }
    }

    static Delegate? cb_getVersionName;
    static Delegate GetGetVersionNameHandler()
    {
        if (cb_getVersionName is null)
            cb_getVersionName = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetVersionName);
        return cb_getVersionName;
    }

    static IntPtr n_GetVersionName(IntPtr jnienv, IntPtr native__this)
    {
        // `NewString` creates a Java string reference, which becomes Java's return value.
        return JNIEnv.NewString(global::Java.Lang.Object.GetObject<Metrics.AppVersion>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.VersionName);
    }

    public unsafe virtual string VersionName
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersion']/method[@name='getVersionName' and count(parameter)=0]"
        [Register("getVersionName", "()Ljava/lang/String;", "GetGetVersionNameHandler")]
        get
        {
            const string __id = "getVersionName.()Ljava/lang/String;";
            
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // `TransferLocalRef` copies the Java string into a managed string and then deletes the
            // local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='AppVersion']/method[@name='createAppVersion' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String']]"
    [Register ("createAppVersion", "(JLjava/lang/String;)Lcom/prisatix/android/agent/metrics/AppVersion;", "")]
    public unsafe static global::Prisatix.MAUI.Binding.Android.Metrics.AppVersion CreateAppVersion(long versionCode, string versionName)
    {
        // The Java string is a local reference. The `finally` block deletes it whether the call
        // returns or throws.
        IntPtr native_versionName = JNIEnv.NewString (versionName);
        try {
            var __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (versionCode);
            __args [1] = new JniArgumentValue (native_versionName);
            const string __id = "createAppVersion.(JLjava/lang/String;)Lcom/prisatix/android/agent/metrics/AppVersion;";
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            // The wrapper takes ownership of the returned local reference.
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.AppVersion>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        } finally {
            JNIEnv.DeleteLocalRef (native_versionName);
        }
    }

    /// <summary>
    /// Holds one static lookup table per type, keyed by the Java class path. Every member above
    /// resolves its Java class and method IDs through it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/AppVersion", typeof (AppVersion));
}
