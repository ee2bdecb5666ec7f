/*
 * Provides the managed proxy for a Java interface that reports battery level, orientation, screen
 * height and width, and an optional location. When Java hands over an object implementing the
 * interface, the constructor checks the type, then stores a global reference to the object's own
 * runtime class. Each property looks up its Java method ID on that class the first time it is
 * read, caches the ID in a per-instance field, and calls it. The `n_` callbacks handle the reverse
 * direction, letting Java read these values from a managed implementation.
 */
using Android.Locations;
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;

namespace Prisatix.MAUI.Binding.Android.Metrics;

// Metadata.xml XPath interface reference: path="/api/package[@name='com.prisatix.android.agent.metrics']/interface[@name='DynamicBasicMetrics']"
[global::Android.Runtime.Register ("com/prisatix/android/agent/metrics/DynamicBasicMetrics", DoNotGenerateAcw=true)]
internal class IDynamicBasicMetricsInvoker : global::Java.Lang.Object, IDynamicBasicMetrics
{
    /// <summary>
    /// A global reference to the runtime class of the wrapped object, not to the interface. It is
    /// owned by this instance and released in `Dispose`.
    /// </summary>
    IntPtr class_ref;
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/prisatix/android/agent/metrics/DynamicBasicMetrics", typeof (IDynamicBasicMetricsInvoker));

    /// <summary>
    /// The interface's own class handle. It is only used by `Validate` for the instance check.
    /// </summary>
    static IntPtr java_class_ref {
        get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
        get { return _members; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override IntPtr ThresholdClass {
        // Returns the object's concrete class rather than the interface class.
        get { return class_ref; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
    protected override global::System.Type ThresholdType {
        get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Wraps a Java handle as the managed interface. The runtime picks or creates the wrapper, and
    /// `transfer` decides who owns the reference.
    /// </summary>
    public static Metrics.IDynamicBasicMetrics GetObject(IntPtr handle, JniHandleOwnership transfer)
    {
        return global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics> (handle, transfer)!;
    }

    static IntPtr Validate (IntPtr handle)
    {
        // The check runs before the base constructor, so an object that does not implement the
        // interface throws `InvalidCastException` with its Java class name, and no wrapper is
        // created.
        if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
            throw new InvalidCastException (string.Format (
                        "Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle),
                        "com.prisatix.android.agent.metrics.DynamicBasicMetrics"));
        return handle;
    }

    /// <summary>
    /// Frees the global class reference exactly once. Zeroing it makes a second `Dispose` skip the
    /// delete.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
        if (this.class_ref != IntPtr.Zero)
            JNIEnv.DeleteGlobalRef (this.class_ref);
        this.class_ref = IntPtr.Zero;
        base.Dispose (disposing);
    }

    public IDynamicBasicMetricsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
    {
        // The local class reference only lasts for the current JNI call, so it is promoted to a
        // global reference for the life of this instance and the local one is deleted.
        IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
        this.class_ref = JNIEnv.NewGlobalRef (local_ref);
        JNIEnv.DeleteLocalRef (local_ref);
    }

    static Delegate? cb_getDeviceBatteryLevel;
    static Delegate GetGetDeviceBatteryLevelHandler()
    {
        if (cb_getDeviceBatteryLevel is null)
            cb_getDeviceBatteryLevel = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDeviceBatteryLevel);
        return cb_getDeviceBatteryLevel;
    }

    /// <summary>
    /// The Java caller keeps ownership of `native__this`. The value comes from whatever managed
    /// object implements the interface.
    /// </summary>
    static int n_GetDeviceBatteryLevel(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DeviceBatteryLevel;
    }

    /// <summary>
    /// Stays zero until the first read. After that the looked-up method ID is reused for this
    /// instance only.
    /// </summary>
    IntPtr id_getDeviceBatteryLevel;

    public unsafe int DeviceBatteryLevel {
        get {
            // The ID is resolved against `class_ref`, the object's own class, using the name and
            // the `()I` signature. Later reads skip this lookup.
            if (id_getDeviceBatteryLevel == IntPtr.Zero)
                id_getDeviceBatteryLevel = JNIEnv.GetMethodID (class_ref, "getDeviceBatteryLevel", "()I");
            // Calls the Java getter on this object and returns its `int` result unchanged. The
            // orientation and screen-size properties below follow the same pattern.
            return JNIEnv.CallIntMethod (Handle, id_getDeviceBatteryLevel);
        }
    }

    static Delegate? cb_getDeviceOrientation;
    static Delegate GetGetDeviceOrientationHandler()
    {
        if (cb_getDeviceOrientation is null)
            cb_getDeviceOrientation = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDeviceOrientation);
        return cb_getDeviceOrientation;
    }

    static int n_GetDeviceOrientation(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DeviceOrientation;
    }

    IntPtr id_getDeviceOrientation;

    public unsafe int DeviceOrientation {
        get {
            if (id_getDeviceOrientation == IntPtr.Zero)
                id_getDeviceOrientation = JNIEnv.GetMethodID (class_ref, "getDeviceOrientation", "()I");
            return JNIEnv.CallIntMethod (Handle, id_getDeviceOrientation);
        }
    }

    static Delegate? cb_getDeviceScreenHeight;
    static Delegate GetGetDeviceScreenHeightHandler()
    {
        if (cb_getDeviceScreenHeight is null)
            cb_getDeviceScreenHeight = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDeviceScreenHeight);
        return cb_getDeviceScreenHeight;
    }

    static int n_GetDeviceScreenHeight(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DeviceScreenHeight;
    }

    IntPtr id_getDeviceScreenHeight;

    public unsafe int DeviceScreenHeight {
        get {
            if (id_getDeviceScreenHeight == IntPtr.Zero)
                id_getDeviceScreenHeight = JNIEnv.GetMethodID (class_ref, "getDeviceScreenHeight", "()I");
            return JNIEnv.CallIntMethod (Handle, id_getDeviceScreenHeight);
        }
    }

    static Delegate? cb_getDeviceScreenWidth;
    static Delegate GetGetDeviceScreenWidthHandler()
    {
        if (cb_getDeviceScreenWidth is null)
            cb_getDeviceScreenWidth = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_I)n_GetDeviceScreenWidth);
        return cb_getDeviceScreenWidth;
    }

    static int n_GetDeviceScreenWidth(IntPtr jnienv, IntPtr native__this)
    {
        return global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.DeviceScreenWidth;
    }

    IntPtr id_getDeviceScreenWidth;

    public unsafe int DeviceScreenWidth {
        get {
            if (id_getDeviceScreenWidth == IntPtr.Zero)
                id_getDeviceScreenWidth = JNIEnv.GetMethodID (class_ref, "getDeviceScreenWidth", "()I");
            return JNIEnv.CallIntMethod (Handle, id_getDeviceScreenWidth);
        }
    }

    static Delegate? cb_getGeoLocation;
    static Delegate GetGetGeoLocationHandler()
    {
        if (cb_getGeoLocation is null)
            cb_getGeoLocation = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetGeoLocation);
        return cb_getGeoLocation;
    }

    /// <summary>
    /// Turns the managed location into a local JNI handle that Java receives as the return value.
    /// </summary>
    static IntPtr n_GetGeoLocation(IntPtr jnienv, IntPtr native__this)
    {
        return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<Metrics.IDynamicBasicMetrics>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GeoLocation);
    }

    IntPtr id_getGeoLocation;

    public unsafe global::Android.Locations.Location? GeoLocation {
        get {
            if (id_getGeoLocation == IntPtr.Zero)
                id_getGeoLocation = JNIEnv.GetMethodID (class_ref, "getGeoLocation", "()Landroid/location/Location;");
            // The `Location` wrapper takes ownership of the returned local reference. A null Java
            // location gives null, hence the nullable type.
            return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (JNIEnv.CallObjectMethod (Handle, id_getGeoLocation), JniHandleOwnership.TransferLocalRef);
        }
    }

}
