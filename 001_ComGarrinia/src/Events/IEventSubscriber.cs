/*
 * Binds the Java callback interface so managed code can receive its single trigger call, whose
 * generic T parameter arrives as a Java.Lang.Object.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Events {

	/// <summary>
	/// The third string names IEventSubscriberInvoker, the type that wraps Java objects
	/// implementing this interface; renaming it without updating this string breaks the binding.
	/// </summary>
	[global::Android.Runtime.Register ("com/garrinia/events/IEventSubscriber", "", "Com.Garrinia.Events.IEventSubscriberInvoker")]
	public interface IEventSubscriber : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/interface[@name='IEventSubscriber']/method[@name='trigger' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("trigger", "(Ljava/lang/Object;)V", "GetTrigger_Ljava_lang_Object_Handler:Com.Garrinia.Events.IEventSubscriberInvoker, GarriNia")]
		void Trigger (global::Java.Lang.Object eventMessage);
	}

}
