/*
 * Exposes the Java class com/flurry/android/FlurryAgent to managed code through JNI. Each property
 * and method looks up its Java method ID on first use, caches it in a static field, converts the
 * managed arguments into JValues and calls the Java method against the cached class reference. The
 * four location callbacks instead call through the wrapped object's Handle, which is how the type
 * fulfils ILocationListener. Strings and dictionaries become JNI local references that are
 * released right after the call, while Java.Lang.Object arguments are passed by their existing
 * handles.
 */
using System;
using Android.Runtime;
namespace Com.Flurry.Android {
	/// <summary>
	/// DoNotGenerateAcw=true stops the build from generating an Android callable wrapper, so this
	/// type binds to the Java class that already exists rather than defining a new one.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/flurry/android/FlurryAgent", DoNotGenerateAcw=true)]
	public sealed class FlurryAgent : Java.Lang.Object, global::Android.Locations.ILocationListener {
		/// <summary>
		/// Cached reference to the Java class, filled on the first read of class_ref and shared by
		/// every member below for both method lookups and calls.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// The field is passed by reference so that FindClass can store the looked-up class
				// there and later reads can reuse it.
				return JNIEnv.FindClass ("com/flurry/android/FlurryAgent", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class and managed type this binding stands
		/// for, so the runtime can match handles to this wrapper.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FlurryAgent); }
		}

		/// <summary>
		/// The only constructor wraps an existing Java reference, and transfer says whether the
		/// wrapper takes over that reference. There is no public constructor, so managed callers
		/// cannot create new Java instances through this type.
		/// </summary>
		internal FlurryAgent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each id_ field caches one JNI method ID. IntPtr.Zero means "not looked up yet", so the
		/// first call pays for the lookup and later calls reuse the ID.
		/// </summary>
		static IntPtr id_getAgentVersion;
		public static int AgentVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='FlurryAgent']/method[@name='getAgentVersion' and count(parameter)=0]"
			[Register ("getAgentVersion", "()I", "GetGetAgentVersionHandler")]
			get {
				// "()I" is the JNI signature for no parameters returning a Java int. It must match
				// the Java declaration exactly, or the lookup fails on the first read.
				if (id_getAgentVersion == IntPtr.Zero)
					id_getAgentVersion = JNIEnv.GetStaticMethodID (class_ref, "getAgentVersion", "()I");
				// Static call made on the class itself, not on an instance. The Java int maps
				// directly to the C# int result.
				return JNIEnv.CallStaticIntMethod (class_ref, id_getAgentVersion);
			}
		}

		static IntPtr id_getForbidPlaintextFallback;
		public static bool ForbidPlaintextFallback {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='FlurryAgent']/method[@name='getForbidPlaintextFallback' and count(parameter)=0]"
			[Register ("getForbidPlaintextFallback", "()Z", "GetGetForbidPlaintextFallbackHandler")]
			get {
				if (id_getForbidPlaintextFallback == IntPtr.Zero)
					id_getForbidPlaintextFallback = JNIEnv.GetStaticMethodID (class_ref, "getForbidPlaintextFallback", "()Z");
				// "()Z" returns a Java boolean, which the call returns as a C# bool.
				return JNIEnv.CallStaticBooleanMethod (class_ref, id_getForbidPlaintextFallback);
			}
		}

		static IntPtr id_isCaptureUncaughtExceptions;
		/// <summary>
		/// The class is sealed, so this protected static getter can only be reached from code
		/// inside this class.
		/// </summary>
		protected static bool IsCaptureUncaughtExceptions {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='FlurryAgent']/method[@name='isCaptureUncaughtExceptions' and count(parameter)=0]"
			[Register ("isCaptureUncaughtExceptions", "()Z", "GetIsCaptureUncaughtExceptionsHandler")]
			get {
				if (id_isCaptureUncaughtExceptions == IntPtr.Zero)
					id_isCaptureUncaughtExceptions = JNIEnv.GetStaticMethodID (class_ref, "isCaptureUncaughtExceptions", "()Z");
				return JNIEnv.CallStaticBooleanMethod (class_ref, id_isCaptureUncaughtExceptions);
			}
		}

		static IntPtr id_getPhoneId;
		public static string PhoneId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.flurry.android']/class[@name='FlurryAgent']/method[@name='getPhoneId' and count(parameter)=0]"
			[Register ("getPhoneId", "()Ljava/lang/String;", "GetGetPhoneIdHandler")]
			get {
				if (id_getPhoneId == IntPtr.Zero)
					id_getPhoneId = JNIEnv.GetStaticMethodID (class_ref, "getPhoneId", "()Ljava/lang/String;");
				// CallStaticObjectMethod returns a local reference to a java.lang.String.
				// TransferLocalRef hands that reference to GetString, which reads it into a
				// managed string and releases it, so no separate DeleteLocalRef is needed here.
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getPhoneId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Field names encode the full signature, so overloads of the same Java method get separate
		/// cached IDs. The four LogEvent overloads, for example, must never share one ID, or calls
		/// would reach the wrong overload.
		/// </summary>
		static IntPtr id_addUserCookie_Ljava_lang_String_Ljava_lang_String_;
		[Register ("addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void AddUserCookie (string p0, string p1)
		{
			if (id_addUserCookie_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_addUserCookie_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "addUserCookie", "(Ljava/lang/String;Ljava/lang/String;)V");

			// Each NewString creates a JNI local reference to a new Java string. The Java side
			// needs these references to stay alive for the whole call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_addUserCookie_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			// Local references are released only after the call has returned. Releasing them
			// matters because a thread has a limited local reference table, and repeated calls
			// without deletion would keep filling it.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_clearUserCookies;
		[Register ("clearUserCookies", "()V", "")]
		public static void ClearUserCookies ()
		{
			if (id_clearUserCookies == IntPtr.Zero)
				id_clearUserCookies = JNIEnv.GetStaticMethodID (class_ref, "clearUserCookies", "()V");
			// A no-argument static void call, so no references are created and nothing needs
			// releasing.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_clearUserCookies);
		}

		static IntPtr id_enableAppCircle;
		[Register ("enableAppCircle", "()V", "")]
		public static void EnableAppCircle ()
		{
			if (id_enableAppCircle == IntPtr.Zero)
				id_enableAppCircle = JNIEnv.GetStaticMethodID (class_ref, "enableAppCircle", "()V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_enableAppCircle);
		}

		static IntPtr id_endTimedEvent_Ljava_lang_String_;
		[Register ("endTimedEvent", "(Ljava/lang/String;)V", "")]
		public static void EndTimedEvent (string p0)
		{
			if (id_endTimedEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_endTimedEvent_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "endTimedEvent", "(Ljava/lang/String;)V");

			// One string argument, so one local reference is created and deleted around the call.
			// The same pattern repeats in every single-string setter below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_endTimedEvent_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_logEvent_Ljava_lang_String_;
		[Register ("logEvent", "(Ljava/lang/String;)V", "")]
		public static void LogEvent (string p0)
		{
			if (id_logEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_logEvent_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// The Z suffix marks the overload that takes an extra Java boolean after the string.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Z;
		[Register ("logEvent", "(Ljava/lang/String;Z)V", "")]
		public static void LogEvent (string p0, bool p1)
		{
			if (id_logEvent_Ljava_lang_String_Z == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Z = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;Z)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The bool is passed by value inside the JValue, so only the string needs a local
			// reference.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_logEvent_Ljava_lang_String_Z, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_logEvent_Ljava_lang_String_Ljava_util_Map_;
		[Register ("logEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static void LogEvent (string p0, System.Collections.IDictionary p1)
		{
			if (id_logEvent_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;Ljava/util/Map;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// ToLocalJniHandle turns the managed dictionary into a local reference to a
			// java.util.Map, which the method signature requires. That reference is deleted after
			// the call together with the string.
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_logEvent_Ljava_lang_String_Ljava_util_Map_, new JValue (native_p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Same as the previous overload, but with a trailing boolean (Map;Z) that travels by value
		/// as the third JValue.
		/// </summary>
		static IntPtr id_logEvent_Ljava_lang_String_Ljava_util_Map_Z;
		[Register ("logEvent", "(Ljava/lang/String;Ljava/util/Map;Z)V", "")]
		public static void LogEvent (string p0, System.Collections.IDictionary p1, bool p2)
		{
			if (id_logEvent_Ljava_lang_String_Ljava_util_Map_Z == IntPtr.Zero)
				id_logEvent_Ljava_lang_String_Ljava_util_Map_Z = JNIEnv.GetStaticMethodID (class_ref, "logEvent", "(Ljava/lang/String;Ljava/util/Map;Z)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_logEvent_Ljava_lang_String_Ljava_util_Map_Z, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_onEndSession_Landroid_content_Context_;
		[Register ("onEndSession", "(Landroid/content/Context;)V", "")]
		public static void OnEndSession (global::Android.Content.Context p0)
		{
			if (id_onEndSession_Landroid_content_Context_ == IntPtr.Zero)
				id_onEndSession_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "onEndSession", "(Landroid/content/Context;)V");
			// The Context is already a Java object, so the JValue carries its existing handle. No
			// local reference is created, so none is deleted, and this method does not own the
			// Context.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onEndSession_Landroid_content_Context_, new JValue (p0));
		}

		static IntPtr id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		[Register ("onError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void OnError (string p0, string p1, string p2)
		{
			if (id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "onError", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");

			// The three strings are converted and passed in parameter order, because JNI matches
			// arguments by position against the signature.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onError_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		static IntPtr id_onEvent_Ljava_lang_String_;
		[Register ("onEvent", "(Ljava/lang/String;)V", "")]
		public static void OnEvent (string p0)
		{
			if (id_onEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_onEvent_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "onEvent", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onEvent_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// A second OnEvent overload that adds a java.util.Map, converted and released the same way
		/// as in LogEvent.
		/// </summary>
		static IntPtr id_onEvent_Ljava_lang_String_Ljava_util_Map_;
		[Register ("onEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public static void OnEvent (string p0, System.Collections.IDictionary p1)
		{
			if (id_onEvent_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_onEvent_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "onEvent", "(Ljava/lang/String;Ljava/util/Map;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onEvent_Ljava_lang_String_Ljava_util_Map_, new JValue (native_p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_onLocationChanged_Landroid_location_Location_;
		[Register ("onLocationChanged", "(Landroid/location/Location;)V", "")]
		public void OnLocationChanged (global::Android.Locations.Location p0)
		{
			// GetMethodID rather than GetStaticMethodID, because onLocationChanged is an instance
			// method. The lookup still uses class_ref, while the call below targets this object.
			if (id_onLocationChanged_Landroid_location_Location_ == IntPtr.Zero)
				id_onLocationChanged_Landroid_location_Location_ = JNIEnv.GetMethodID (class_ref, "onLocationChanged", "(Landroid/location/Location;)V");
			// Handle is the Java object this wrapper was built around, so the call runs that
			// object's own onLocationChanged with the Location's existing handle.
			JNIEnv.CallVoidMethod (Handle, id_onLocationChanged_Landroid_location_Location_, new JValue (p0));
		}

		static IntPtr id_onPageView;
		[Register ("onPageView", "()V", "")]
		public static void OnPageView ()
		{
			if (id_onPageView == IntPtr.Zero)
				id_onPageView = JNIEnv.GetStaticMethodID (class_ref, "onPageView", "()V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onPageView);
		}

		static IntPtr id_onProviderDisabled_Ljava_lang_String_;
		[Register ("onProviderDisabled", "(Ljava/lang/String;)V", "")]
		public void OnProviderDisabled (string p0)
		{
			if (id_onProviderDisabled_Ljava_lang_String_ == IntPtr.Zero)
				id_onProviderDisabled_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onProviderDisabled", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Instance call on Handle, with the provider string passed as a short-lived local
			// reference.
			JNIEnv.CallVoidMethod (Handle, id_onProviderDisabled_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_onProviderEnabled_Ljava_lang_String_;
		[Register ("onProviderEnabled", "(Ljava/lang/String;)V", "")]
		public void OnProviderEnabled (string p0)
		{
			if (id_onProviderEnabled_Ljava_lang_String_ == IntPtr.Zero)
				id_onProviderEnabled_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onProviderEnabled", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Mirrors OnProviderDisabled, using its own cached ID for onProviderEnabled.
			JNIEnv.CallVoidMethod (Handle, id_onProviderEnabled_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_onStartSession_Landroid_content_Context_Ljava_lang_String_;
		[Register ("onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public static void OnStartSession (global::Android.Content.Context p0, string p1)
		{
			if (id_onStartSession_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_onStartSession_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "onStartSession", "(Landroid/content/Context;Ljava/lang/String;)V");

			// Only the string needs converting. The Context in p0 is passed by its existing handle
			// in the call below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_onStartSession_Landroid_content_Context_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_;
		[Register ("onStatusChanged", "(Ljava/lang/String;ILandroid/os/Bundle;)V", "")]
		public void OnStatusChanged (string p0, global::Android.Locations.Availability p1, global::Android.OS.Bundle p2)
		{
			if (id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_ == IntPtr.Zero)
				id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_ = JNIEnv.GetMethodID (class_ref, "onStatusChanged", "(Ljava/lang/String;ILandroid/os/Bundle;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (Handle, id_onStatusChanged_Ljava_lang_String_ILandroid_os_Bundle_, new JValue (native_p0), new JValue ((int) p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setAge_I;
		[Register ("setAge", "(I)V", "")]
		public static void SetAge (int p0)
		{
			if (id_setAge_I == IntPtr.Zero)
				id_setAge_I = JNIEnv.GetStaticMethodID (class_ref, "setAge", "(I)V");
			// The int travels by value, matching the (I)V signature.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setAge_I, new JValue (p0));
		}

		static IntPtr id_setCanvasUrl_Ljava_lang_String_;
		[Register ("setCanvasUrl", "(Ljava/lang/String;)V", "")]
		public static void SetCanvasUrl (string p0)
		{
			if (id_setCanvasUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setCanvasUrl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setCanvasUrl", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setCanvasUrl_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setCaptureUncaughtExceptions_Z;
		[Register ("setCaptureUncaughtExceptions", "(Z)V", "")]
		public static void SetCaptureUncaughtExceptions (bool p0)
		{
			if (id_setCaptureUncaughtExceptions_Z == IntPtr.Zero)
				id_setCaptureUncaughtExceptions_Z = JNIEnv.GetStaticMethodID (class_ref, "setCaptureUncaughtExceptions", "(Z)V");
			// The bool travels by value as a Java boolean, matching (Z)V.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setCaptureUncaughtExceptions_Z, new JValue (p0));
		}

		static IntPtr id_setCatalogIntentName_Ljava_lang_String_;
		[Register ("setCatalogIntentName", "(Ljava/lang/String;)V", "")]
		public static void SetCatalogIntentName (string p0)
		{
			if (id_setCatalogIntentName_Ljava_lang_String_ == IntPtr.Zero)
				id_setCatalogIntentName_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setCatalogIntentName", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setCatalogIntentName_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setContinueSessionMillis_J;
		[Register ("setContinueSessionMillis", "(J)V", "")]
		public static void SetContinueSessionMillis (long p0)
		{
			if (id_setContinueSessionMillis_J == IntPtr.Zero)
				id_setContinueSessionMillis_J = JNIEnv.GetStaticMethodID (class_ref, "setContinueSessionMillis", "(J)V");
			// J in the signature is a 64-bit Java long, matching the C# long parameter.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setContinueSessionMillis_J, new JValue (p0));
		}

		static IntPtr id_setDefaultNoAdsMessage_Ljava_lang_String_;
		[Register ("setDefaultNoAdsMessage", "(Ljava/lang/String;)V", "")]
		public static void SetDefaultNoAdsMessage (string p0)
		{
			if (id_setDefaultNoAdsMessage_Ljava_lang_String_ == IntPtr.Zero)
				id_setDefaultNoAdsMessage_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setDefaultNoAdsMessage", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setDefaultNoAdsMessage_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setGender_B;
		[Register ("setGender", "(B)V", "")]
		public static void SetGender (sbyte p0)
		{
			if (id_setGender_B == IntPtr.Zero)
				id_setGender_B = JNIEnv.GetStaticMethodID (class_ref, "setGender", "(B)V");
			// B in the signature is a signed 8-bit Java byte, which is why the parameter is sbyte
			// rather than byte.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setGender_B, new JValue (p0));
		}

		static IntPtr id_setGetAppUrl_Ljava_lang_String_;
		[Register ("setGetAppUrl", "(Ljava/lang/String;)V", "")]
		public static void SetGetAppUrl (string p0)
		{
			if (id_setGetAppUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setGetAppUrl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setGetAppUrl", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setGetAppUrl_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setLocationCriteria_Landroid_location_Criteria_;
		[Register ("setLocationCriteria", "(Landroid/location/Criteria;)V", "")]
		public static void SetLocationCriteria (global::Android.Locations.Criteria p0)
		{
			if (id_setLocationCriteria_Landroid_location_Criteria_ == IntPtr.Zero)
				id_setLocationCriteria_Landroid_location_Criteria_ = JNIEnv.GetStaticMethodID (class_ref, "setLocationCriteria", "(Landroid/location/Criteria;)V");
			// The Criteria is a bound Java object, so its handle goes straight into the JValue
			// with no conversion or cleanup.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setLocationCriteria_Landroid_location_Criteria_, new JValue (p0));
		}

		static IntPtr id_setLogEnabled_Z;
		[Register ("setLogEnabled", "(Z)V", "")]
		public static void SetLogEnabled (bool p0)
		{
			if (id_setLogEnabled_Z == IntPtr.Zero)
				id_setLogEnabled_Z = JNIEnv.GetStaticMethodID (class_ref, "setLogEnabled", "(Z)V");
			// The bool travels by value, matching (Z)V.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setLogEnabled_Z, new JValue (p0));
		}

		static IntPtr id_setLogEvents_Z;
		[Register ("setLogEvents", "(Z)V", "")]
		public static void SetLogEvents (bool p0)
		{
			if (id_setLogEvents_Z == IntPtr.Zero)
				id_setLogEvents_Z = JNIEnv.GetStaticMethodID (class_ref, "setLogEvents", "(Z)V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setLogEvents_Z, new JValue (p0));
		}

		static IntPtr id_setLogLevel_I;
		[Register ("setLogLevel", "(I)V", "")]
		public static void SetLogLevel (int p0)
		{
			if (id_setLogLevel_I == IntPtr.Zero)
				id_setLogLevel_I = JNIEnv.GetStaticMethodID (class_ref, "setLogLevel", "(I)V");
			// The int is forwarded unchanged. No range is checked on the managed side.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setLogLevel_I, new JValue (p0));
		}

		static IntPtr id_setReportLocation_Z;
		[Register ("setReportLocation", "(Z)V", "")]
		public static void SetReportLocation (bool p0)
		{
			if (id_setReportLocation_Z == IntPtr.Zero)
				id_setReportLocation_Z = JNIEnv.GetStaticMethodID (class_ref, "setReportLocation", "(Z)V");
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setReportLocation_Z, new JValue (p0));
		}

		static IntPtr id_setReportUrl_Ljava_lang_String_;
		[Register ("setReportUrl", "(Ljava/lang/String;)V", "")]
		public static void SetReportUrl (string p0)
		{
			if (id_setReportUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setReportUrl_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setReportUrl", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Same string pattern: create a local reference, call, then delete the reference.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setReportUrl_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setUseHttps_Z;
		[Register ("setUseHttps", "(Z)V", "")]
		public static void SetUseHttps (bool p0)
		{
			if (id_setUseHttps_Z == IntPtr.Zero)
				id_setUseHttps_Z = JNIEnv.GetStaticMethodID (class_ref, "setUseHttps", "(Z)V");
			// The bool travels by value, matching (Z)V.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setUseHttps_Z, new JValue (p0));
		}

		static IntPtr id_setUserId_Ljava_lang_String_;
		[Register ("setUserId", "(Ljava/lang/String;)V", "")]
		public static void SetUserId (string p0)
		{
			if (id_setUserId_Ljava_lang_String_ == IntPtr.Zero)
				id_setUserId_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setUserId", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The string is converted to a local reference, passed in the call, then deleted.
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setUserId_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static IntPtr id_setVersionName_Ljava_lang_String_;
		[Register ("setVersionName", "(Ljava/lang/String;)V", "")]
		public static void SetVersionName (string p0)
		{
			if (id_setVersionName_Ljava_lang_String_ == IntPtr.Zero)
				id_setVersionName_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setVersionName", "(Ljava/lang/String;)V");

			// As with the other string setters, the reference is released only after the call has
			// returned.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod  (class_ref, id_setVersionName_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
