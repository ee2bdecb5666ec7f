/*
 * Wraps a Java object that implements the RumEventDispatcher interface so managed code can call it
 * over JNI, and supplies static entry points that route calls arriving from Java into a managed
 * implementation. The constructor checks the handle's type, then keeps a global reference to the
 * object's runtime class. On its first call, each outgoing method looks up its JNI method ID
 * against that class and caches it in an instance field. It then packs its arguments into a stack
 * array and invokes the Java method. The incoming path runs the other way: a cached delegate wraps
 * an n_ method, which turns raw handles into managed objects and calls the matching interface
 * member, while Dispose releases the class reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Prisatix.MAUI.Binding.Android.Metrics;
using Java.Interop;
using Java.Lang;

namespace Prisatix.MAUI.Binding.Android
{
    /// <summary>
    /// Ties this type to the Java interface name; DoNotGenerateAcw means no Java-side callable
    /// wrapper class is produced for it, so it only wraps Java instances that already exist.
    /// </summary>
    [Register("com/prisatix/android/agent/RumEventDispatcher", DoNotGenerateAcw = true)]
    internal class IRumEventDispatcherInvoker : global::Java.Lang.Object, IRumEventDispatcher
    {
        /// <summary>
        /// Per-type JNI metadata keyed by the Java type name; java_class_ref, JniPeerMembers and
        /// ThresholdType all read from this one shared instance.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/prisatix/android/agent/RumEventDispatcher", typeof(IRumEventDispatcherInvoker));

        /// <summary>
        /// Handle of the Java interface type itself, used only by Validate for the instance check;
        /// it differs from class_ref, which is the concrete class of the wrapped object.
        /// </summary>
        static IntPtr java_class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Global reference to the wrapped object's runtime class, set in the constructor and freed
        /// in Dispose; every GetMethodID lookup goes through it, so it must stay valid while any
        /// outgoing method can still be called.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Each cb_ field caches the delegate for one incoming Java call and is static, shared by
        /// all instances; each paired id_ field caches a JNI method ID per instance and stays zero
        /// until the first outgoing call of that method.
        /// </summary>
        static Delegate? cb_addModifier_Lcom_prisatix_android_agent_EventModifier_;
        IntPtr id_addModifier_Lcom_prisatix_android_agent_EventModifier_;
        static Delegate? cb_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        IntPtr id_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        static Delegate? cb_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        IntPtr id_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        static Delegate? cb_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ;
        IntPtr id_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ;
        static Delegate? cb_dispatchInternalCrash_Ljava_lang_Throwable_J;
        IntPtr id_dispatchInternalCrash_Ljava_lang_Throwable_J;
        static Delegate? cb_dispatchVisibilityEvent_Lorg_json_JSONObject_J;
        IntPtr id_dispatchVisibilityEvent_Lorg_json_JSONObject_J;
        static Delegate? cb_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z;
        IntPtr id_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z;
        static Delegate? cb_removeModifier_Lcom_prisatix_android_agent_EventModifier_;
        IntPtr id_removeModifier_Lcom_prisatix_android_agent_EventModifier_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers => _members;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => class_ref;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Returns the managed peer for a raw handle; transfer says whether the caller's reference
        /// passes to the wrapper or stays with the caller.
        /// </summary>
        public static IRumEventDispatcher? GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IRumEventDispatcher>(handle, transfer);
        }

        /// <summary>
        /// Runs as the argument to the base constructor, so a handle whose Java object does not
        /// implement the interface is rejected with an InvalidCastException naming its actual class
        /// before any wrapper takes the handle.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.prisatix.android.agent.RumEventDispatcher'.");
            return handle;
        }

        /// <summary>
        /// Deletes the global class reference and zeroes it, so a repeated Dispose skips the delete
        /// instead of freeing the same reference twice; the base call then handles the object
        /// reference itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The class is taken from the object rather than the interface, so method IDs resolve
        /// against the implementation. GetObjectClass yields a local reference valid only in the
        /// current JNI frame, so it is promoted to a global one and the local copy is deleted at
        /// once.
        /// </summary>
        public IRumEventDispatcherInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr localClass = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(localClass);
            JNIEnv.DeleteLocalRef(localClass);
        }

        /// <summary>
        /// Builds the delegate over n_AddModifier on the first request and returns that same cached
        /// delegate on every later request.
        /// </summary>
        static Delegate GetAddModifier_Lcom_prisatix_android_agent_EventModifier_Handler()
        {
            if (cb_addModifier_Lcom_prisatix_android_agent_EventModifier_ == null)
                cb_addModifier_Lcom_prisatix_android_agent_EventModifier_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_AddModifier_Lcom_prisatix_android_agent_EventModifier_));
            return cb_addModifier_Lcom_prisatix_android_agent_EventModifier_;
        }

        /// <summary>
        /// Entry point for a call arriving from Java: both handles are borrowed from the caller,
        /// hence DoNotTransfer, and are resolved to managed peers before the interface method runs;
        /// its bool result goes back to Java unchanged.
        /// </summary>
        static bool n_AddModifier_Lcom_prisatix_android_agent_EventModifier_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<IEventModifier>(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.AddModifier(p0);
        }

        /// <summary>
        /// The modifier is cast to Java.Lang.Object to reach its handle, so a managed
        /// implementation not derived from that class throws InvalidCastException here; null is
        /// sent as a zero handle, which Java receives as null. The descriptor, with one
        /// EventModifier argument and a Z (boolean) return, must match the Java method exactly or
        /// the lookup fails.
        /// </summary>
        public unsafe bool AddModifier(IEventModifier? p0)
        {
            if (id_addModifier_Lcom_prisatix_android_agent_EventModifier_ == IntPtr.Zero)
                id_addModifier_Lcom_prisatix_android_agent_EventModifier_ = JNIEnv.GetMethodID(class_ref, "addModifier", "(Lcom/prisatix/android/agent/EventModifier;)Z");
            // The argument array lives on the stack only for this call, which is enough because
            // JNI reads the values while the call runs.
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            return JNIEnv.CallBooleanMethod(Handle, id_addModifier_Lcom_prisatix_android_agent_EventModifier_, __args);
        }

        static Delegate GetDispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_Handler()
        {
            if (cb_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_ == null)
                cb_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIL_V(n_DispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_));
            return cb_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        }

        /// <summary>
        /// Copies the Java string into a managed string and resolves the metrics handle to its
        /// peer; the int passes through as is.
        /// </summary>
        static void n_DispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            var p2 = global::Java.Lang.Object.GetObject<ISessionInformationMetrics>(native_p2, JniHandleOwnership.DoNotTransfer);
            __this.DispatchApiError(p0, p1, p2);
        }

        /// <summary>
        /// Selects the Java overload by descriptor: String, int (I), metrics, void (V). The
        /// Throwable overload differs only in the middle slot, so swapping the two descriptors
        /// would bind each wrapper to the other Java method.
        /// </summary>
        public unsafe void DispatchApiError(string? p0, int p1, ISessionInformationMetrics? p2)
        {
            if (id_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_ == IntPtr.Zero)
                id_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_ = JNIEnv.GetMethodID(class_ref, "dispatchApiError", "(Ljava/lang/String;ILcom/prisatix/android/agent/metrics/SessionInformationMetrics;)V");
            // NewString creates a local reference that this method owns; it is deleted after the
            // call so that repeated calls within one native frame do not accumulate local
            // references.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1);
            __args[2] = new JValue(p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
            JNIEnv.CallVoidMethod(Handle, id_dispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate GetDispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_Handler()
        {
            if (cb_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_ == null)
                cb_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLL_V(n_DispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_));
            return cb_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_;
        }

        /// <summary>
        /// Same as the int overload, except that the middle handle is resolved to a managed
        /// Throwable peer instead of arriving as an int.
        /// </summary>
        static void n_DispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable>(native_p1, JniHandleOwnership.DoNotTransfer);
            var p2 = global::Java.Lang.Object.GetObject<ISessionInformationMetrics>(native_p2, JniHandleOwnership.DoNotTransfer);
            __this.DispatchApiError(p0, p1, p2);
        }

        /// <summary>
        /// The Throwable is already a Java.Lang.Object, so its handle is read without the cast the
        /// metrics argument needs; the string is created and deleted around the call just as in the
        /// int overload.
        /// </summary>
        public unsafe void DispatchApiError(string? p0, global::Java.Lang.Throwable? p1, ISessionInformationMetrics? p2)
        {
            if (id_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_ == IntPtr.Zero)
                id_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_ = JNIEnv.GetMethodID(class_ref, "dispatchApiError", "(Ljava/lang/String;Ljava/lang/Throwable;Lcom/prisatix/android/agent/metrics/SessionInformationMetrics;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : p1.Handle);
            __args[2] = new JValue(p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
            JNIEnv.CallVoidMethod(Handle, id_dispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate GetDispatchAppStartupEvent_Lorg_json_JSONObject_JJHandler()
        {
            if (cb_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ == null)
                cb_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLJJ_V(n_DispatchAppStartupEvent_Lorg_json_JSONObject_JJ));
            return cb_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ;
        }

        /// <summary>
        /// The two long values arrive as JNI J arguments and pass straight through; only the JSON
        /// object handle needs resolving.
        /// </summary>
        static void n_DispatchAppStartupEvent_Lorg_json_JSONObject_JJ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, long p2)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DispatchAppStartupEvent(p0, p1, p2);
        }

        /// <summary>
        /// Descriptor (Lorg/json/JSONObject;JJ)V means a JSON object, two longs and no return
        /// value; no string is created, so there is no local reference to delete afterwards.
        /// </summary>
        public unsafe void DispatchAppStartupEvent(global::Org.Json.JSONObject? p0, long p1, long p2)
        {
            if (id_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ == IntPtr.Zero)
                id_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ = JNIEnv.GetMethodID(class_ref, "dispatchAppStartupEvent", "(Lorg/json/JSONObject;JJ)V");
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
            __args[1] = new JValue(p1);
            __args[2] = new JValue(p2);
            JNIEnv.CallVoidMethod(Handle, id_dispatchAppStartupEvent_Lorg_json_JSONObject_JJ, __args);
        }

        static Delegate GetDispatchInternalCrash_Ljava_lang_Throwable_JHandler()
        {
            if (cb_dispatchInternalCrash_Ljava_lang_Throwable_J == null)
                cb_dispatchInternalCrash_Ljava_lang_Throwable_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLJ_V(n_DispatchInternalCrash_Ljava_lang_Throwable_J));
            return cb_dispatchInternalCrash_Ljava_lang_Throwable_J;
        }

        /// <summary>
        /// Resolves the borrowed Throwable handle to its managed peer and forwards it with the long
        /// unchanged.
        /// </summary>
        static void n_DispatchInternalCrash_Ljava_lang_Throwable_J(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DispatchInternalCrash(p0, p1);
        }

        /// <summary>
        /// Passes the Throwable's handle directly, or a zero handle when it is null, followed by
        /// the long in the J slot.
        /// </summary>
        public unsafe void DispatchInternalCrash(global::Java.Lang.Throwable? p0, long p1)
        {
            if (id_dispatchInternalCrash_Ljava_lang_Throwable_J == IntPtr.Zero)
                id_dispatchInternalCrash_Ljava_lang_Throwable_J = JNIEnv.GetMethodID(class_ref, "dispatchInternalCrash", "(Ljava/lang/Throwable;J)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
            __args[1] = new JValue(p1);
            JNIEnv.CallVoidMethod(Handle, id_dispatchInternalCrash_Ljava_lang_Throwable_J, __args);
        }

        static Delegate GetDispatchVisibilityEvent_Lorg_json_JSONObject_JHandler()
        {
            if (cb_dispatchVisibilityEvent_Lorg_json_JSONObject_J == null)
                cb_dispatchVisibilityEvent_Lorg_json_JSONObject_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLJ_V(n_DispatchVisibilityEvent_Lorg_json_JSONObject_J));
            return cb_dispatchVisibilityEvent_Lorg_json_JSONObject_J;
        }

        /// <summary>
        /// Resolves the JSON handle to its managed peer and forwards it with the long unchanged.
        /// </summary>
        static void n_DispatchVisibilityEvent_Lorg_json_JSONObject_J(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DispatchVisibilityEvent(p0, p1);
        }

        /// <summary>
        /// Descriptor (Lorg/json/JSONObject;J)V: the JSON object goes in slot 0 and the long in
        /// slot 1, matching the order the Java method declares.
        /// </summary>
        public unsafe void DispatchVisibilityEvent(global::Org.Json.JSONObject? p0, long p1)
        {
            if (id_dispatchVisibilityEvent_Lorg_json_JSONObject_J == IntPtr.Zero)
                id_dispatchVisibilityEvent_Lorg_json_JSONObject_J = JNIEnv.GetMethodID(class_ref, "dispatchVisibilityEvent", "(Lorg/json/JSONObject;J)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
            __args[1] = new JValue(p1);
            JNIEnv.CallVoidMethod(Handle, id_dispatchVisibilityEvent_Lorg_json_JSONObject_J, __args);
        }

        static Delegate GetDispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_ZHandler()
        {
            if (cb_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z == null)
                cb_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLJJLZ_V(n_DispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z));
            return cb_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z;
        }

        /// <summary>
        /// Five arguments arrive in descriptor order; the JSON and metrics handles are resolved to
        /// peers, while the two longs and the bool pass through unchanged.
        /// </summary>
        static void n_DispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, long p2, IntPtr native_p3, bool p4)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(native_p0, JniHandleOwnership.DoNotTransfer);
            var p3 = global::Java.Lang.Object.GetObject<ISessionInformationMetrics>(native_p3, JniHandleOwnership.DoNotTransfer);
            __this.DispatchWebRequest(p0, p1, p2, p3, p4);
        }

        /// <summary>
        /// Argument slots 0 to 4 must follow the descriptor order JSONObject, long, long, metrics,
        /// boolean (Z); for example, placing the bool ahead of the metrics object would make Java
        /// read it as an object reference.
        /// </summary>
        public unsafe void DispatchWebRequest(global::Org.Json.JSONObject? p0, long p1, long p2, ISessionInformationMetrics? p3, bool p4)
        {
            if (id_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z == IntPtr.Zero)
                id_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z = JNIEnv.GetMethodID(class_ref, "dispatchWebRequest", "(Lorg/json/JSONObject;JJLcom/prisatix/android/agent/metrics/SessionInformationMetrics;Z)V");
            JValue* __args = stackalloc JValue[5];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : p0.Handle);
            __args[1] = new JValue(p1);
            __args[2] = new JValue(p2);
            __args[3] = new JValue(p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p3).Handle);
            // The bool constructor of JValue carries the flag as a JNI boolean, matching the
            // trailing Z in the descriptor.
            __args[4] = new JValue(p4);
            JNIEnv.CallVoidMethod(Handle, id_dispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_Z, __args);
        }

        static Delegate GetRemoveModifier_Lcom_prisatix_android_agent_EventModifier_Handler()
        {
            if (cb_removeModifier_Lcom_prisatix_android_agent_EventModifier_ == null)
                cb_removeModifier_Lcom_prisatix_android_agent_EventModifier_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_RemoveModifier_Lcom_prisatix_android_agent_EventModifier_));
            return cb_removeModifier_Lcom_prisatix_android_agent_EventModifier_;
        }

        /// <summary>
        /// Mirrors n_AddModifier and returns to Java the bool produced by the managed
        /// RemoveModifier.
        /// </summary>
        static bool n_RemoveModifier_Lcom_prisatix_android_agent_EventModifier_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<IRumEventDispatcher>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<IEventModifier>(native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.RemoveModifier(p0);
        }

        /// <summary>
        /// Same marshalling as AddModifier but against removeModifier; the result is whatever the
        /// Java method returns.
        /// </summary>
        public unsafe bool RemoveModifier(IEventModifier? p0)
        {
            if (id_removeModifier_Lcom_prisatix_android_agent_EventModifier_ == IntPtr.Zero)
                id_removeModifier_Lcom_prisatix_android_agent_EventModifier_ = JNIEnv.GetMethodID(class_ref, "removeModifier", "(Lcom/prisatix/android/agent/EventModifier;)Z");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            return JNIEnv.CallBooleanMethod(Handle, id_removeModifier_Lcom_prisatix_android_agent_EventModifier_, __args);
        }
    }
}
