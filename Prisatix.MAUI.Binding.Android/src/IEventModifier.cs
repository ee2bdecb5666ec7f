/*
 * Binds the Java EventModifier interface: ModifyEvent takes a JSONObject and a Java object and
 * returns a JSONObject, and IRumEventDispatcher.AddModifier and RemoveModifier accept instances of
 * it.
 */
using Android.Runtime;
using Java.Interop;
using Org.Json;
using System;

namespace Prisatix.MAUI.Binding.Android
{
    [Register("com/prisatix/android/agent/EventModifier", "", "Prisatix.MAUI.Binding.Android.IEventModifierInvoker")]
	public interface IEventModifier : IJavaObject, IDisposable, IJavaPeerable
	{
		[Register("modifyEvent", "(Lorg/json/JSONObject;Ljava/lang/Object;)Lorg/json/JSONObject;", "GetModifyEvent_Lorg_json_JSONObject_Ljava_lang_Object_Handler:Prisatix.MAUI.Binding.Android.IEventModifierInvoker, Prisatix.MAUI.Binding.Android")]
		JSONObject ModifyEvent(JSONObject p0, Java.Lang.Object p1);
	}
}
