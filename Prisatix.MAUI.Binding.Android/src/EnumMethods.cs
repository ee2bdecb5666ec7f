/*
 * Declares managed interfaces that mirror Java interfaces of an Android agent library, grouped
 * into namespaces that follow the Java subpackages agent, comm, conf, crash, events/eventsapi,
 * metrics and util. Each interface and member carries a Register attribute giving the Java type or
 * method name, its JNI signature and a connector naming the invoker type or handler, which the
 * .NET Android runtime uses to route calls between managed and Java code. The interfaces refer to
 * one another: the dispatcher takes event modifiers and session metrics, startup takes the
 * ServerConfiguration the parser returns, and user-action modifiers receive modifiable user
 * actions. All of them extend IJavaObject, IDisposable and IJavaPeerable, so an instance stands
 * for a Java object.
 */
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Java.Interop;
using Org.Json;
using System;
using System.Collections.Generic;

namespace Prisatix.MAUI.Binding.Android
{
    /// <summary>
    /// Register maps this interface to the Java type com/prisatix/android/agent/OneAgentStartup;
    /// the second argument, which holds the JNI signature on members, is empty for a type, and the
    /// third names the invoker type that wraps a Java instance as this interface.
    /// </summary>
    [Register("com/prisatix/android/agent/OneAgentStartup", "", "Prisatix.MAUI.Binding.Android.IOneAgentStartupInvoker")]
    public interface IOneAgentStartup : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// JNI signature "(L…/conf/ServerConfiguration;)V" means one ServerConfiguration argument
        /// and a void return; it is the same type that IServerConfigurationParser.FromJSON and
        /// FromMap return.
        /// </summary>
        [Register("start", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;)V", "GetStart_Lcom_prisatix_android_agent_conf_ServerConfiguration_Handler:Prisatix.MAUI.Binding.Android.IOneAgentStartupInvoker, Prisatix.MAUI.Binding.Android")]
        void Start(global::Prisatix.MAUI.Binding.Android.Conf.ServerConfiguration p0);
    }

    /// <summary>
    /// Three of its five dispatch methods take an org.json JSONObject as the event payload,
    /// alongside raw long values and, for API errors and web requests, session metrics.
    /// </summary>
    [Register("com/prisatix/android/agent/RumEventDispatcher", "", "Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker")]
    public interface IRumEventDispatcher : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The "Z" return in the signature is a Java boolean surfaced as bool; the argument is the
        /// IEventModifier from IEventModifier.cs, whose ModifyEvent receives and returns a
        /// JSONObject.
        /// </summary>
        [Register("addModifier", "(Lcom/prisatix/android/agent/EventModifier;)Z", "GetAddModifier_Lcom_prisatix_android_agent_EventModifier_Handler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        bool AddModifier(IEventModifier p0);

        /// <summary>
        /// First of two dispatchApiError overloads, the String-plus-int form
        /// "(Ljava/lang/String;I…)"; C# picks it when p1 is an int and the other one when p1 is a
        /// Java.Lang.Throwable.
        /// </summary>
        [Register("dispatchApiError", "(Ljava/lang/String;ILcom/prisatix/android/agent/metrics/SessionInformationMetrics;)V", "GetDispatchApiError_Ljava_lang_String_ILcom_prisatix_android_agent_metrics_SessionInformationMetrics_Handler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchApiError(string p0, int p1, global::Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetrics p2);

        /// <summary>
        /// Both overloads share the Java name dispatchApiError, so only the distinct JNI signature
        /// and handler name keep this Throwable form apart from the int form at the Java boundary.
        /// </summary>
        [Register("dispatchApiError", "(Ljava/lang/String;Ljava/lang/Throwable;Lcom/prisatix/android/agent/metrics/SessionInformationMetrics;)V", "GetDispatchApiError_Ljava_lang_String_Ljava_lang_Throwable_Lcom_prisatix_android_agent_metrics_SessionInformationMetrics_Handler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchApiError(string p0, Java.Lang.Throwable p1, global::Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetrics p2);

        /// <summary>
        /// "JJ" after the JSONObject means two Java longs, so p1 and p2 are signed 64-bit values;
        /// Java has no unsigned long to map them to.
        /// </summary>
        [Register("dispatchAppStartupEvent", "(Lorg/json/JSONObject;JJ)V", "GetDispatchAppStartupEvent_Lorg_json_JSONObject_JJHandler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchAppStartupEvent(JSONObject p0, long p1, long p2);

        /// <summary>
        /// Signature "(Ljava/lang/Throwable;J)V" takes a Java Throwable, not a .NET Exception, plus
        /// one long, so a managed error must be a Java.Lang.Throwable before it can be passed here.
        /// </summary>
        [Register("dispatchInternalCrash", "(Ljava/lang/Throwable;J)V", "GetDispatchInternalCrash_Ljava_lang_Throwable_JHandler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchInternalCrash(Java.Lang.Throwable p0, long p1);

        /// <summary>
        /// Takes one JSONObject and one long ("J"); unlike the web request and API error methods it
        /// takes no ISessionInformationMetrics.
        /// </summary>
        [Register("dispatchVisibilityEvent", "(Lorg/json/JSONObject;J)V", "GetDispatchVisibilityEvent_Lorg_json_JSONObject_JHandler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchVisibilityEvent(JSONObject p0, long p1);

        /// <summary>
        /// Parameter order follows the signature: JSONObject, two longs, SessionInformationMetrics,
        /// then a "Z" boolean, as p0 to p4; swapping p1 and p2 still compiles because both are
        /// long.
        /// </summary>
        [Register("dispatchWebRequest", "(Lorg/json/JSONObject;JJLcom/prisatix/android/agent/metrics/SessionInformationMetrics;Z)V", "GetDispatchWebRequest_Lorg_json_JSONObject_JJLcom_prisatix_android_agent_metrics_SessionInformationMetrics_ZHandler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        void DispatchWebRequest(JSONObject p0, long p1, long p2, global::Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetrics p3, bool p4);

        /// <summary>
        /// Counterpart of AddModifier with the same "(…EventModifier;)Z" shape, so a modifier
        /// passed to AddModifier can be passed here with the same IEventModifier type.
        /// </summary>
        [Register("removeModifier", "(Lcom/prisatix/android/agent/EventModifier;)Z", "GetRemoveModifier_Lcom_prisatix_android_agent_EventModifier_Handler:Prisatix.MAUI.Binding.Android.IRumEventDispatcherInvoker, Prisatix.MAUI.Binding.Android")]
        bool RemoveModifier(IEventModifier p0);
    }

    /// <summary>
    /// Each method here returns a bound listener interface; two of them come from the Com.Prisatix
    /// namespaces rather than this binding's own namespace.
    /// </summary>
    [Register("com/prisatix/android/agent/SessionReplayComponentProvider", "", "Prisatix.MAUI.Binding.Android.ISessionReplayComponentProviderInvoker")]
    public interface ISessionReplayComponentProvider : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// "()" means no arguments; the return type resolves without qualification inside
        /// Prisatix.MAUI.Binding.Android.
        /// </summary>
        [Register("generateAgentStateListener", "()Lcom/prisatix/android/agent/AgentStateListener;", "GetGenerateAgentStateListenerHandler:Prisatix.MAUI.Binding.Android.ISessionReplayComponentProviderInvoker, Prisatix.MAUI.Binding.Android")]
        IAgentStateListener GenerateAgentStateListener();

        /// <summary>
        /// The Java package here is com/prisatix/android/ragetap/detection, which is outside the
        /// agent package, so the return type is fully qualified.
        /// </summary>
        [Register("generateRageTapListener", "()Lcom/prisatix/android/ragetap/detection/RageTapListener;", "GetGenerateRageTapListenerHandler:Prisatix.MAUI.Binding.Android.ISessionReplayComponentProviderInvoker, Prisatix.MAUI.Binding.Android")]
        global::Com.Prisatix.Android.Ragetap.Detection.IRageTapListener GenerateRageTapListener();

        /// <summary>
        /// The Java return type lives in com/prisatix/android/window; global:: anchors the managed
        /// name at the root namespace so lookup does not start from an enclosing Prisatix
        /// namespace.
        /// </summary>
        [Register("generateWindowListenerFactory", "()Lcom/prisatix/android/window/WindowListenerFactory;", "GetGenerateWindowListenerFactoryHandler:Prisatix.MAUI.Binding.Android.ISessionReplayComponentProviderInvoker, Prisatix.MAUI.Binding.Android")]
        global::Com.Prisatix.Android.Window.IWindowListenerFactory GenerateWindowListenerFactory();
    }

    /// <summary>
    /// Its single method receives an IModifiableUserAction from IModifiableUserAction.cs; that type
    /// exposes a settable ActionName and Cancel, the members through which a modifier can act on
    /// the action.
    /// </summary>
    [Register("com/prisatix/android/agent/UserActionModifier", "", "Prisatix.MAUI.Binding.Android.IUserActionModifierInvoker")]
    public interface IUserActionModifier : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Returns void ("V"), so a modifier has no return value to hand back and any change to the
        /// action has to be made on p0 itself.
        /// </summary>
        [Register("modify", "(Lcom/prisatix/android/agent/ModifiableUserAction;)V", "GetModify_Lcom_prisatix_android_agent_ModifiableUserAction_Handler:Prisatix.MAUI.Binding.Android.IUserActionModifierInvoker, Prisatix.MAUI.Binding.Android")]
        void Modify(IModifiableUserAction p0);
    }
}

namespace Prisatix.MAUI.Binding.Android.Comm
{
    /// <summary>
    /// Two callbacks for communication problems: OnError takes a Java Throwable, OnFailure an int
    /// and two strings.
    /// </summary>
    [Register("com/prisatix/android/agent/comm/CommunicationProblemListener", "", "Prisatix.MAUI.Binding.Android.Comm.ICommunicationProblemListenerInvoker")]
    public interface ICommunicationProblemListener : IJavaObject, IDisposable, IJavaPeerable
    {
        [Register("onError", "(Ljava/lang/Throwable;)V", "GetOnError_Ljava_lang_Throwable_Handler:Prisatix.MAUI.Binding.Android.Comm.ICommunicationProblemListenerInvoker, Prisatix.MAUI.Binding.Android")]
        void OnError(Java.Lang.Throwable p0);

        /// <summary>
        /// JNI "(ILjava/lang/String;Ljava/lang/String;)V" puts the int first, then two strings as
        /// p1 and p2; because those share a type, mixing them up is not caught at compile time.
        /// </summary>
        [Register("onFailure", "(ILjava/lang/String;Ljava/lang/String;)V", "GetOnFailure_ILjava_lang_String_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.Comm.ICommunicationProblemListenerInvoker, Prisatix.MAUI.Binding.Android")]
        void OnFailure(int p0, string p1, string p2);
    }
}

namespace Prisatix.MAUI.Binding.Android.Conf
{
    /// <summary>
    /// FromJSON and FromMap return a ServerConfiguration, while the three V3 methods return nothing
    /// and work on builders the caller passes in.
    /// </summary>
    [Register("com/prisatix/android/agent/conf/ServerConfigurationParser", "", "Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker")]
    public interface IServerConfigurationParser : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Takes an existing ServerConfiguration p0 and a string p1 and returns a
        /// ServerConfiguration, per
        /// "(…ServerConfiguration;Ljava/lang/String;)…ServerConfiguration;".
        /// </summary>
        [Register("fromJSON", "(Lcom/prisatix/android/agent/conf/ServerConfiguration;Ljava/lang/String;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetFromJSON_Lcom_prisatix_android_agent_conf_ServerConfiguration_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker, Prisatix.MAUI.Binding.Android")]
        ServerConfiguration FromJSON(ServerConfiguration p0, string p1);

        /// <summary>
        /// The Java side declares java/util/Map, and the managed parameter is
        /// IDictionary&lt;string, string&gt;, so keys and values cross as strings; p1 is an
        /// AgentMode.
        /// </summary>
        [Register("fromMap", "(Ljava/util/Map;Lcom/prisatix/android/agent/conf/AgentMode;)Lcom/prisatix/android/agent/conf/ServerConfiguration;", "GetFromMap_Ljava_util_Map_Lcom_prisatix_android_agent_conf_AgentMode_Handler:Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker, Prisatix.MAUI.Binding.Android")]
        ServerConfiguration FromMap(IDictionary<string, string> p0, AgentMode p1);

        /// <summary>
        /// "$Builder" in a JNI name marks a nested class, written ServerConfiguration.Builder and
        /// ReplayConfiguration.Builder in C#; with a void return the two builders are the only
        /// outputs in the signature.
        /// </summary>
        [Register("parseAppConfigV3", "(Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;Lcom/prisatix/android/agent/conf/ReplayConfiguration$Builder;Lorg/json/JSONObject;)V", "GetParseAppConfigV3_Lcom_prisatix_android_agent_conf_ServerConfiguration_Builder_Lcom_prisatix_android_agent_conf_ReplayConfiguration_Builder_Lorg_json_JSONObject_Handler:Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker, Prisatix.MAUI.Binding.Android")]
        void ParseAppConfigV3(ServerConfiguration.Builder p0, ReplayConfiguration.Builder p1, JSONObject p2);

        /// <summary>
        /// Same shape as ParseAppConfigV3 without the ReplayConfiguration.Builder, so the
        /// ServerConfiguration.Builder is the only builder it receives.
        /// </summary>
        [Register("parseDynamicConfigV3", "(Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;Lorg/json/JSONObject;)V", "GetParseDynamicConfigV3_Lcom_prisatix_android_agent_conf_ServerConfiguration_Builder_Lorg_json_JSONObject_Handler:Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker, Prisatix.MAUI.Binding.Android")]
        void ParseDynamicConfigV3(ServerConfiguration.Builder p0, JSONObject p1);

        /// <summary>
        /// Parameter types match ParseAppConfigV3 exactly, so the compiler cannot tell a call to
        /// one from the other; the method name alone selects the Java method.
        /// </summary>
        [Register("parseMobileAgentConfigV3", "(Lcom/prisatix/android/agent/conf/ServerConfiguration$Builder;Lcom/prisatix/android/agent/conf/ReplayConfiguration$Builder;Lorg/json/JSONObject;)V", "GetParseMobileAgentConfigV3_Lcom_prisatix_android_agent_conf_ServerConfiguration_Builder_Lcom_prisatix_android_agent_conf_ReplayConfiguration_Builder_Lorg_json_JSONObject_Handler:Prisatix.MAUI.Binding.Android.Conf.IServerConfigurationParserInvoker, Prisatix.MAUI.Binding.Android")]
        void ParseMobileAgentConfigV3(ServerConfiguration.Builder p0, ReplayConfiguration.Builder p1, JSONObject p2);
    }
}

namespace Prisatix.MAUI.Binding.Android.Crash
{
    /// <summary>
    /// Two crash callbacks: one built from four strings, one from a Java thread and a Throwable.
    /// </summary>
    [Register("com/prisatix/android/agent/crash/CrashListener", "", "Prisatix.MAUI.Binding.Android.Crash.ICrashListenerInvoker")]
    public interface ICrashListener : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Four strings p0 to p3 in a row; since all share a type, argument order is the only thing
        /// tying each value to its Java position.
        /// </summary>
        [Register("notifyCustomCrash", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetNotifyCustomCrash_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.Crash.ICrashListenerInvoker, Prisatix.MAUI.Binding.Android")]
        void NotifyCustomCrash(string p0, string p1, string p2, string p3);

        /// <summary>
        /// Uses Java.Lang.Thread and Java.Lang.Throwable, not System.Threading.Thread or a .NET
        /// exception, to match "(Ljava/lang/Thread;Ljava/lang/Throwable;)V".
        /// </summary>
        [Register("notifyJavaCrash", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V", "GetNotifyJavaCrash_Ljava_lang_Thread_Ljava_lang_Throwable_Handler:Prisatix.MAUI.Binding.Android.Crash.ICrashListenerInvoker, Prisatix.MAUI.Binding.Android")]
        void NotifyJavaCrash(Java.Lang.Thread p0, Java.Lang.Throwable p1);
    }

    [Register("com/prisatix/android/agent/crash/StacktraceProcessor", "", "Prisatix.MAUI.Binding.Android.Crash.IStacktraceProcessorInvoker")]
    public interface IStacktraceProcessor : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// "()" means no arguments; the result is a StacktraceData object.
        /// </summary>
        [Register("process", "()Lcom/prisatix/android/agent/crash/StacktraceData;", "GetProcessHandler:Prisatix.MAUI.Binding.Android.Crash.IStacktraceProcessorInvoker, Prisatix.MAUI.Binding.Android")]
        StacktraceData Process();
    }
}

namespace Prisatix.MAUI.Binding.Android.Events.Eventsapi
{
    [Register("com/prisatix/android/agent/events/eventsapi/AttributeFilter", "", "Prisatix.MAUI.Binding.Android.Events.Eventsapi.IAttributeFilterInvoker")]
    public interface IAttributeFilter : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// "(Ljava/lang/String;)Z" takes one attribute name and returns a Java boolean as bool.
        /// </summary>
        [Register("keepAttribute", "(Ljava/lang/String;)Z", "GetKeepAttribute_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.Events.Eventsapi.IAttributeFilterInvoker, Prisatix.MAUI.Binding.Android")]
        bool KeepAttribute(string p0);
    }
}

namespace Prisatix.MAUI.Binding.Android.Metrics
{
    /// <summary>
    /// Read-only properties, each bound to a Java getter; for example DeviceBatteryLevel maps to
    /// getDeviceBatteryLevel with "()I", no arguments and an int result.
    /// </summary>
    [Register("com/prisatix/android/agent/metrics/DynamicBasicMetrics", "", "Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker")]
    public interface IDynamicBasicMetrics : IJavaObject, IDisposable, IJavaPeerable
    {
        int DeviceBatteryLevel
        {
            [Register("getDeviceBatteryLevel", "()I", "GetGetDeviceBatteryLevelHandler:Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        int DeviceOrientation
        {
            [Register("getDeviceOrientation", "()I", "GetGetDeviceOrientationHandler:Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        int DeviceScreenHeight
        {
            [Register("getDeviceScreenHeight", "()I", "GetGetDeviceScreenHeightHandler:Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        int DeviceScreenWidth
        {
            [Register("getDeviceScreenWidth", "()I", "GetGetDeviceScreenWidthHandler:Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        /// <summary>
        /// global:: is required: inside Prisatix.MAUI.Binding.Android.Metrics a bare
        /// Android.Locations would resolve Android to the enclosing Prisatix.MAUI.Binding.Android
        /// namespace first.
        /// </summary>
        global::Android.Locations.Location GeoLocation
        {
            [Register("getGeoLocation", "()Landroid/location/Location;", "GetGetGeoLocationHandler:Prisatix.MAUI.Binding.Android.Metrics.IDynamicBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }
    }

    /// <summary>
    /// Two read-only strings from getInstanceId and getSessionId; this is the type the dispatcher's
    /// API error and web request methods take as their metrics argument.
    /// </summary>
    [Register("com/prisatix/android/agent/metrics/SessionInformationMetrics", "", "Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetricsInvoker")]
    public interface ISessionInformationMetrics : IJavaObject, IDisposable, IJavaPeerable
    {
        string InstanceId
        {
            [Register("getInstanceId", "()Ljava/lang/String;", "GetGetInstanceIdHandler:Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string SessionId
        {
            [Register("getSessionId", "()Ljava/lang/String;", "GetGetSessionIdHandler:Prisatix.MAUI.Binding.Android.Metrics.ISessionInformationMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }
    }

    /// <summary>
    /// Getters returning strings, except DeviceIsRooted, which is bound to "()Z" and returns bool.
    /// </summary>
    [Register("com/prisatix/android/agent/metrics/StaticBasicMetrics", "", "Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker")]
    public interface IStaticBasicMetrics : IJavaObject, IDisposable, IJavaPeerable
    {
        string AppVersion
        {
            [Register("getAppVersion", "()Ljava/lang/String;", "GetGetAppVersionHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string AppVersionShort
        {
            [Register("getAppVersionShort", "()Ljava/lang/String;", "GetGetAppVersionShortHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string Bundle
        {
            [Register("getBundle", "()Ljava/lang/String;", "GetGetBundleHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        bool DeviceIsRooted
        {
            [Register("getDeviceIsRooted", "()Z", "GetGetDeviceIsRootedHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string DeviceManufacturer
        {
            [Register("getDeviceManufacturer", "()Ljava/lang/String;", "GetGetDeviceManufacturerHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string DeviceModelIdentifier
        {
            [Register("getDeviceModelIdentifier", "()Ljava/lang/String;", "GetGetDeviceModelIdentifierHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string OsName
        {
            [Register("getOsName", "()Ljava/lang/String;", "GetGetOsNameHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }

        string OsVersion
        {
            [Register("getOsVersion", "()Ljava/lang/String;", "GetGetOsVersionHandler:Prisatix.MAUI.Binding.Android.Metrics.IStaticBasicMetricsInvoker, Prisatix.MAUI.Binding.Android")]
            get;
        }
    }
}

namespace Prisatix.MAUI.Binding.Android.Util
{
    [Register("com/prisatix/android/agent/util/SdkVersionProvider", "", "Prisatix.MAUI.Binding.Android.Util.ISdkVersionProviderInvoker")]
    public interface ISdkVersionProvider : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Declared as a method, not a property, with "()I", so callers write SdkVersion() and get
        /// an int.
        /// </summary>
        [Register("sdkVersion", "()I", "GetSdkVersionHandler:Prisatix.MAUI.Binding.Android.Util.ISdkVersionProviderInvoker, Prisatix.MAUI.Binding.Android")]
        int SdkVersion();
    }
}
