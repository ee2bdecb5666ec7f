/*
 * Exposes the constants of a Java enum describing connection kinds as static properties, along
 * with each constant's protocol string and the enum's standard `valueOf` and `values` methods.
 * Every constant property reads a Java static field on each access, with no cache, and wraps the
 * returned reference. All lookups go through the static `_members` table. The class is sealed and
 * the constructor is internal, so managed code only receives instances that Java already holds and
 * cannot create new constants.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;

namespace Prisatix.MAUI.Binding.Android.Metrics;

// Metadata.xml XPath class reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']"
[global::Android.Runtime.Register ("com/prisatix/android/agent/metrics/ConnectionType", DoNotGenerateAcw=true)]
public sealed class ConnectionType : global::Java.Lang.Enum
{
    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/field[@name='LAN']"
    [Register ("LAN")]
    public static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType Lan {
        get {
            // The field ID is the field name followed by its JNI type descriptor, which here is
            // the enum class itself. The other constant properties follow the same pattern with
            // their own field names.
            const string __id = "LAN.Lcom/prisatix/android/agent/metrics/ConnectionType;";
            // Reads the Java static field again on every access and returns a fresh local
            // reference.
            var __v = _members.StaticFields.GetObjectValue (__id);
            // The wrapper takes the local reference. A managed wrapper may already exist for the
            // same Java constant; whether one is reused depends on the runtime's peer lookup.
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/field[@name='MOBILE']"
    [Register ("MOBILE")]
    public static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType Mobile {
        get {
            const string __id = "MOBILE.Lcom/prisatix/android/agent/metrics/ConnectionType;";
            var __v = _members.StaticFields.GetObjectValue (__id);
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/field[@name='OFFLINE']"
    [Register ("OFFLINE")]
    public static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType Offline {
        get {
            const string __id = "OFFLINE.Lcom/prisatix/android/agent/metrics/ConnectionType;";
            var __v = _members.StaticFields.GetObjectValue (__id);
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/field[@name='OTHER']"
    [Register ("OTHER")]
    public static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType Other {
        get {
            const string __id = "OTHER.Lcom/prisatix/android/agent/metrics/ConnectionType;";
            var __v = _members.StaticFields.GetObjectValue (__id);
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/field[@name='WIFI']"
    [Register ("WIFI")]
    public static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType Wifi {
        get {
            const string __id = "WIFI.Lcom/prisatix/android/agent/metrics/ConnectionType;";
            var __v = _members.StaticFields.GetObjectValue (__id);
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    /// <summary>
    /// Holds one lookup table keyed by the Java enum class path. Each constant, method and
    /// threshold member below resolves through it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/ConnectionType", typeof (ConnectionType));
    internal static new IntPtr class_ref {
        get {
            return _members.JniPeerType.PeerReference.Handle;
        }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
        get { return _members; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
        get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Only the binding runtime calls this, to wrap Java constants; managed code has no way to
    /// create a constant.
    /// </summary>
    internal ConnectionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

    /// <summary>
    /// The `Register` attribute names no connector, so Java never calls back into managed code for
    /// this getter.
    /// </summary>
    public unsafe string ProtocolValue {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/method[@name='getProtocolValue' and count(parameter)=0]"
        [Register ("getProtocolValue", "()Ljava/lang/String;", "")]
        get {
            const string __id = "getProtocolValue.()Ljava/lang/String;";
            // Java resolves `getProtocolValue` on the runtime class of this constant. The returned
            // string is copied into managed memory and its local reference is released.
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("valueOf", "(Ljava/lang/String;)Lcom/prisatix/android/agent/metrics/ConnectionType;", "")]
    public unsafe static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType ValueOf (string name)
    {
        // `name` must match a Java constant name exactly. Java's enum `valueOf` throws for any
        // other name, and that error surfaces from the call below.
        IntPtr native_name = JNIEnv.NewString (name);
        try {

            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (native_name);
            const string __id = "valueOf.(Ljava/lang/String;)Lcom/prisatix/android/agent/metrics/ConnectionType;";
            var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
            return global::Java.Lang.Object.GetObject<global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        } finally {
            // Deletes the temporary Java string, whether or not the lookup threw.
            JNIEnv.DeleteLocalRef (native_name);
        }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/class[@name='ConnectionType']/method[@name='values' and count(parameter)=0]"
    [Register ("values", "()[Lcom/prisatix/android/agent/metrics/ConnectionType;", "")]
    public unsafe static global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType[] Values ()
    {
        const string __id = "values.()[Lcom/prisatix/android/agent/metrics/ConnectionType;";
        // Takes no arguments, hence the null argument pointer.
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
        // `GetArray` builds a new managed array of wrappers from the Java array and releases the
        // array's local reference. Each call returns a separate array.
        return (global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Prisatix.MAUI.Binding.Android.Metrics.ConnectionType))!;
    }

}
