/*
 * Binds the Java ModifiableUserAction interface, the object IUserActionModifier.Modify receives.
 * ActionName is a property whose getter and setter each carry their own Register attribute. The
 * other members cancel the action or report errors, events and values on it.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Prisatix.MAUI.Binding.Android
{
    [Register ("com/prisatix/android/agent/ModifiableUserAction", "", "Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker")]
    public interface IModifiableUserAction : IJavaObject, IDisposable, IJavaPeerable
    {
        string ActionName
        {
            [Register ("getActionName", "()Ljava/lang/String;", "GetGetActionNameHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
            get;
            // The setter maps to a separate Java method, setActionName with
            // "(Ljava/lang/String;)V", so reading and writing the property call two different Java
            // methods.
            [Register ("setActionName", "(Ljava/lang/String;)V", "GetSetActionName_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
            set;
        }

        [Register ("cancel", "()V", "GetCancelHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void Cancel ();

        /// <summary>
        /// Two reportError overloads, told apart by the second JNI type: "I" for an int or
        /// Ljava/lang/Throwable; for a Throwable.
        /// </summary>
        [Register ("reportError", "(Ljava/lang/String;I)V", "GetReportError_Ljava_lang_String_IHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportError (string p0, int p1);

        [Register ("reportError", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "GetReportError_Ljava_lang_String_Ljava_lang_Throwable_Handler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportError (string p0, Java.Lang.Throwable p1);

        [Register ("reportEvent", "(Ljava/lang/String;)V", "GetReportEvent_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportEvent (string p0);

        /// <summary>
        /// The four reportValue overloads differ only in the second JNI type, D, I, String or J; C#
        /// picks by argument type, so ReportValue("n", 5) calls "I", 5L calls "J" and 5.0 calls
        /// "D".
        /// </summary>
        [Register ("reportValue", "(Ljava/lang/String;D)V", "GetReportValue_Ljava_lang_String_DHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportValue (string p0, double p1);

        [Register ("reportValue", "(Ljava/lang/String;I)V", "GetReportValue_Ljava_lang_String_IHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportValue (string p0, int p1);

        [Register ("reportValue", "(Ljava/lang/String;Ljava/lang/String;)V", "GetReportValue_Ljava_lang_String_Ljava_lang_String_Handler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportValue (string p0, string p1);

        [Register ("reportValue", "(Ljava/lang/String;J)V", "GetReportValue_Ljava_lang_String_JHandler:Prisatix.MAUI.Binding.Android.IModifiableUserActionInvoker, Prisatix.MAUI.Binding.Android")]
        void ReportValue (string p0, long p1);
    }
}
