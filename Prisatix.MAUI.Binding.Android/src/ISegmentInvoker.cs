/*
 * Wraps a Java object implementing the Segment interface, exposing its single method to managed
 * code over JNI and offering a static entry point that routes the same call from Java into a
 * managed implementation. The constructor validates the handle and holds a global reference to the
 * object's runtime class, from which the method ID is resolved on first use.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Prisatix.MAUI.Binding.Android
{
    [Register("com/prisatix/android/agent/Segment", DoNotGenerateAcw = true)]
    internal class ISegmentInvoker : global::Java.Lang.Object, ISegment
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/agent/Segment", typeof(ISegmentInvoker));

        static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        IntPtr class_ref;

        /// <summary>
        /// The static delegate cache is shared by all instances; the method ID is per instance and
        /// stays zero until CreateEventData first runs.
        /// </summary>
        static Delegate? cb_createEventData;
        IntPtr id_createEventData;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => class_ref;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members.ManagedPeerType;

        public static ISegment? GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<ISegment>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.prisatix.android.agent.Segment'.");
            return handle;
        }

        /// <summary>
        /// Frees the global class reference once and zeroes it so that a second Dispose skips the
        /// delete.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rejects a handle whose object is not a Segment before wrapping it, then keeps its
        /// runtime class as a global reference for the lookup in CreateEventData.
        /// </summary>
        public ISegmentInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr localClass = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(localClass);
            JNIEnv.DeleteLocalRef(localClass);
        }

        static Delegate GetCreateEventDataHandler()
        {
            if (cb_createEventData == null)
                cb_createEventData = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_CreateEventData));
            return cb_createEventData;
        }

        /// <summary>
        /// ToLocalJniHandle turns the managed builder into a new local reference, the form a JNI
        /// native method returns to its Java caller.
        /// </summary>
        static IntPtr n_CreateEventData(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<ISegment>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle(__this.CreateEventData());
        }

        /// <summary>
        /// CallObjectMethod returns a local reference, and TransferLocalRef hands it to the wrapper
        /// that GetObject returns, so that wrapper owns it and no separate delete is needed.
        /// </summary>
        public global::Java.Lang.StringBuilder? CreateEventData()
        {
            if (id_createEventData == IntPtr.Zero)
                id_createEventData = JNIEnv.GetMethodID(class_ref, "createEventData", "()Ljava/lang/StringBuilder;");
            return global::Java.Lang.Object.GetObject<global::Java.Lang.StringBuilder>(JNIEnv.CallObjectMethod(Handle, id_createEventData), JniHandleOwnership.TransferLocalRef);
        }
    }
}
