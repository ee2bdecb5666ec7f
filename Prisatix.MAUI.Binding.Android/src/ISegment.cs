/*
 * Binds the Java Segment interface; CreateEventData returns a Java.Lang.StringBuilder, not
 * System.Text.StringBuilder, so callers use its Java members or ToString.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Prisatix.MAUI.Binding.Android
{
    [Register("com/prisatix/android/agent/Segment", "", "Prisatix.MAUI.Binding.Android.ISegmentInvoker")]
    public interface ISegment : IJavaObject, IDisposable, IJavaPeerable
    {
        [Register("createEventData", "()Ljava/lang/StringBuilder;", "GetCreateEventDataHandler:Prisatix.MAUI.Binding.Android.ISegmentInvoker, Prisatix.MAUI.Binding.Android")]
        global::Java.Lang.StringBuilder CreateEventData();
    }
}
