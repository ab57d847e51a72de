/*
 * Lets C# code call a Java object of class com/garrinia/Garrinia through JNI. GetInstance calls a
 * static Java factory with a Context and wraps the returned reference. Every other member calls an
 * instance method on that object's Handle. Each member looks up its JNI method ID on first use and
 * caches it in a static field shared by all instances. String arguments are copied into new Java
 * strings that are released once the call returns, and object results are wrapped so the wrapper
 * owns the returned local reference.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia
{
	
	
	/// <summary>
	/// DoNotGenerateAcw=true means no Android callable wrapper is produced for this type. It binds
	/// the existing Java class named in the attribute instead of defining a new Java class.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/garrinia/Garrinia", DoNotGenerateAcw=true)]
	public sealed class Garrinia : global::Java.Lang.Object, global::Com.Garrinia.IGarrinia {
	
		/// <summary>
		/// Class handle cached by JNIEnv.FindClass when class_ref is first read, and zero until
		/// then.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup below, and the static call in GetInstance, resolves the class
		/// through this property. The class is therefore found on the first member access, and the
		/// cached handle is reused after that.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/Garrinia", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java.Lang.Object compares ThresholdClass and ThresholdType with the runtime type to
		/// choose how calls dispatch. Both name this exact class, and because the class is sealed
		/// no subclass can differ from them.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Garrinia); }
		}

		/// <summary>
		/// Wraps an existing Java reference, as GetObject does for the factory result; transfer
		/// tells the base class whether to take over, copy or leave the incoming handle. There is
		/// no public constructor, so C# callers get an instance only through GetInstance or by
		/// wrapping a reference they already hold.
		/// </summary>
		internal Garrinia (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	
		/// <summary>
		/// Holds the getCurrentUser method ID for all instances once the getter has run.
		/// </summary>
		static IntPtr id_getCurrentUser;
		public unsafe global::Com.Garrinia.GarriniaUser CurrentUser {
			[Register ("getCurrentUser", "()Lcom/garrinia/GarriniaUser;", "GetGetCurrentUserHandler")]
			get {
				// GetMethodID runs only while the cached field is still zero, so its cost is paid
				// on the first call. The check takes no lock, so concurrent first calls may each
				// do the lookup and store the same ID.
				if (id_getCurrentUser == IntPtr.Zero)
					id_getCurrentUser = JNIEnv.GetMethodID (class_ref, "getCurrentUser", "()Lcom/garrinia/GarriniaUser;");
				// TransferLocalRef gives the wrapper ownership of the local reference that
				// CallObjectMethod returns, so no DeleteLocalRef follows. A null Java result gives
				// null here, not a wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.GarriniaUser> (JNIEnv.CallObjectMethod (Handle, id_getCurrentUser), JniHandleOwnership.TransferLocalRef);
			}
		}
		
		static IntPtr id_changeUser_Ljava_lang_String_;
		/// <summary>
		/// The empty third argument names no connector, so this binds a plain call with no path for
		/// overriding it from C#.
		/// </summary>
		[Register ("changeUser", "(Ljava/lang/String;)Lcom/garrinia/GarriniaUser;", "")]
		public unsafe global::Com.Garrinia.GarriniaUser ChangeUser (string p0)
		{
			if (id_changeUser_Ljava_lang_String_ == IntPtr.Zero)
				id_changeUser_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "changeUser", "(Ljava/lang/String;)Lcom/garrinia/GarriniaUser;");
			// Copies the C# string into a new Java string held by a local reference. It has to
			// stay valid until the Java call returns and is deleted right after, because local
			// references are limited and are otherwise freed only when control goes back to Java.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The result is captured before the argument reference is deleted, so the Java string
			// stays valid for the whole call.
			global::Com.Garrinia.GarriniaUser __ret = global::Java.Lang.Object.GetObject<global::Com.Garrinia.GarriniaUser> (JNIEnv.CallObjectMethod (Handle, id_changeUser_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Only the argument string is released here; the result's reference now belongs to
			// __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		static IntPtr id_closeSession_Landroid_app_Activity_;
		[Register ("closeSession", "(Landroid/app/Activity;)Z", "")]
		public unsafe bool CloseSession (global::Android.App.Activity p0)
		{
			if (id_closeSession_Landroid_app_Activity_ == IntPtr.Zero)
				id_closeSession_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "closeSession", "(Landroid/app/Activity;)Z");
			// The Activity is passed through JValue as its existing Java handle. No new reference
			// is created, so there is nothing to delete, and the jboolean result maps straight to
			// bool.
			return JNIEnv.CallBooleanMethod (Handle, id_closeSession_Landroid_app_Activity_, new JValue (p0));
		}
		
		static IntPtr id_fetchAndRenderImage_Ljava_lang_String_Landroid_widget_ImageView_;
		[Register ("fetchAndRenderImage", "(Ljava/lang/String;Landroid/widget/ImageView;)V", "")]
		public unsafe void FetchAndRenderImage (string p0, global::Android.Widget.ImageView p1)
		{
			if (id_fetchAndRenderImage_Ljava_lang_String_Landroid_widget_ImageView_ == IntPtr.Zero)
				id_fetchAndRenderImage_Ljava_lang_String_Landroid_widget_ImageView_ = JNIEnv.GetMethodID (class_ref, "fetchAndRenderImage", "(Ljava/lang/String;Landroid/widget/ImageView;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// p1 goes in as the ImageView's own handle. Only native_p0 was created in this method,
			// so only native_p0 is released afterwards.
			JNIEnv.CallVoidMethod (Handle, id_fetchAndRenderImage_Ljava_lang_String_Landroid_widget_ImageView_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}
		
		static IntPtr id_getInstance_Landroid_content_Context_;
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/garrinia/Garrinia;", "")]
		public static unsafe global::Com.Garrinia.Garrinia GetInstance (global::Android.Content.Context p0)
		{
			if (id_getInstance_Landroid_content_Context_ == IntPtr.Zero)
				id_getInstance_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "(Landroid/content/Context;)Lcom/garrinia/Garrinia;");
			// No instance exists yet, so the static call uses class_ref where the instance methods
			// use Handle. The returned reference is wrapped with the same ownership transfer as in
			// CurrentUser.
			return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Garrinia> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance_Landroid_content_Context_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}
		
		static IntPtr id_logCustomEvent_Ljava_lang_String_;
		[Register ("logCustomEvent", "(Ljava/lang/String;)Z", "")]
		public unsafe bool LogCustomEvent (string p0)
		{
			if (id_logCustomEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_logCustomEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logCustomEvent", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The bool is stored before the string is released so that the reference outlives the
			// call. Each single-string logging method below follows this same create, call, delete
			// order.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logCustomEvent_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		static IntPtr id_logFeedCardClick_Ljava_lang_String_;
		[Register ("logFeedCardClick", "(Ljava/lang/String;)Z", "")]
		public unsafe bool LogFeedCardClick (string p0)
		{
			if (id_logFeedCardClick_Ljava_lang_String_ == IntPtr.Zero)
				id_logFeedCardClick_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logFeedCardClick", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logFeedCardClick_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		static IntPtr id_logFeedCardImpression_Ljava_lang_String_;
		[Register ("logFeedCardImpression", "(Ljava/lang/String;)Z", "")]
		public unsafe bool LogFeedCardImpression (string p0)
		{
			if (id_logFeedCardImpression_Ljava_lang_String_ == IntPtr.Zero)
				id_logFeedCardImpression_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logFeedCardImpression", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logFeedCardImpression_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		static IntPtr id_logFeedDisplayed;
		[Register ("logFeedDisplayed", "()Z", "")]
		public unsafe bool LogFeedDisplayed ()
		{
			if (id_logFeedDisplayed == IntPtr.Zero)
				id_logFeedDisplayed = JNIEnv.GetMethodID (class_ref, "logFeedDisplayed", "()Z");
			// With no arguments there is no conversion or cleanup; only the cached ID and Handle
			// are needed.
			return JNIEnv.CallBooleanMethod (Handle, id_logFeedDisplayed);
		}
		
		static IntPtr id_logFeedbackDisplayed;
		[Register ("logFeedbackDisplayed", "()Z", "")]
		public unsafe bool LogFeedbackDisplayed ()
		{
			if (id_logFeedbackDisplayed == IntPtr.Zero)
				id_logFeedbackDisplayed = JNIEnv.GetMethodID (class_ref, "logFeedbackDisplayed", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_logFeedbackDisplayed);
		}
		
		/// <summary>
		/// One of two LogPurchase overloads. Each keeps its own cached ID because a JNI method ID
		/// is tied to the full signature, not only the name. For example, LogPurchase("item", 3)
		/// resolves "(Ljava/lang/String;I)Z" and passes 3 as a jint.
		/// </summary>
		static IntPtr id_logPurchase_Ljava_lang_String_I;
		[Register ("logPurchase", "(Ljava/lang/String;I)Z", "")]
		public unsafe bool LogPurchase (string p0, int p1)
		{
			if (id_logPurchase_Ljava_lang_String_I == IntPtr.Zero)
				id_logPurchase_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "logPurchase", "(Ljava/lang/String;I)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logPurchase_Ljava_lang_String_I, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		/// <summary>
		/// The three-argument overload resolves the BigDecimal signature under the same Java name,
		/// so it needs a separate cache field from the (String, int) form.
		/// </summary>
		static IntPtr id_logPurchase_Ljava_lang_String_Ljava_lang_String_Ljava_math_BigDecimal_;
		[Register ("logPurchase", "(Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;)Z", "")]
		public unsafe bool LogPurchase (string p0, string p1, global::Java.Math.BigDecimal p2)
		{
			if (id_logPurchase_Ljava_lang_String_Ljava_lang_String_Ljava_math_BigDecimal_ == IntPtr.Zero)
				id_logPurchase_Ljava_lang_String_Ljava_lang_String_Ljava_math_BigDecimal_ = JNIEnv.GetMethodID (class_ref, "logPurchase", "(Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Two Java strings are created for one call. Both must be deleted after the call, or
			// each call would leave references pending until control returns to Java.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// p2 is already a Java object, so it is passed by handle with no conversion. The
			// JValue order must match the signature string: String, String, BigDecimal.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logPurchase_Ljava_lang_String_Ljava_lang_String_Ljava_math_BigDecimal_, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
		
		static IntPtr id_logPushNotificationOpened_Ljava_lang_String_;
		[Register ("logPushNotificationOpened", "(Ljava/lang/String;)Z", "")]
		public unsafe bool LogPushNotificationOpened (string p0)
		{
			if (id_logPushNotificationOpened_Ljava_lang_String_ == IntPtr.Zero)
				id_logPushNotificationOpened_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "logPushNotificationOpened", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_logPushNotificationOpened_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
		
		static IntPtr id_logShare_Lcom_garrinia_enums_SocialNetwork_;
		[Register ("logShare", "(Lcom/garrinia/enums/SocialNetwork;)Z", "")]
		public unsafe bool LogShare (global::Com.Garrinia.Enums.SocialNetwork p0)
		{
			if (id_logShare_Lcom_garrinia_enums_SocialNetwork_ == IntPtr.Zero)
				id_logShare_Lcom_garrinia_enums_SocialNetwork_ = JNIEnv.GetMethodID (class_ref, "logShare", "(Lcom/garrinia/enums/SocialNetwork;)Z");
			// The SocialNetwork argument is a bound Java enum object, so JValue carries its handle
			// and no cleanup is needed.
			return JNIEnv.CallBooleanMethod (Handle, id_logShare_Lcom_garrinia_enums_SocialNetwork_, new JValue (p0));
		}
		
		static IntPtr id_logSlideupClicked;
		[Register ("logSlideupClicked", "()Z", "")]
		public unsafe bool LogSlideupClicked ()
		{
			if (id_logSlideupClicked == IntPtr.Zero)
				id_logSlideupClicked = JNIEnv.GetMethodID (class_ref, "logSlideupClicked", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_logSlideupClicked);
		}
		
		static IntPtr id_logSlideupShown;
		[Register ("logSlideupShown", "()Z", "")]
		public unsafe bool LogSlideupShown ()
		{
			if (id_logSlideupShown == IntPtr.Zero)
				id_logSlideupShown = JNIEnv.GetMethodID (class_ref, "logSlideupShown", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_logSlideupShown);
		}
		
		static IntPtr id_openSession_Landroid_app_Activity_;
		[Register ("openSession", "(Landroid/app/Activity;)Z", "")]
		public unsafe bool OpenSession (global::Android.App.Activity p0)
		{
			if (id_openSession_Landroid_app_Activity_ == IntPtr.Zero)
				id_openSession_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "openSession", "(Landroid/app/Activity;)Z");
			// OpenSession has the same shape as CloseSession: an Activity handle goes in and a
			// jboolean comes back. Each keeps its own cached method ID.
			return JNIEnv.CallBooleanMethod (Handle, id_openSession_Landroid_app_Activity_, new JValue (p0));
		}
		
		static IntPtr id_registerGarriniaGcmMessages_Ljava_lang_String_;
		[Register ("registerGarriniaGcmMessages", "(Ljava/lang/String;)V", "")]
		public unsafe void RegisterGarriniaGcmMessages (string p0)
		{
			if (id_registerGarriniaGcmMessages_Ljava_lang_String_ == IntPtr.Zero)
				id_registerGarriniaGcmMessages_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "registerGarriniaGcmMessages", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A void call, so nothing is captured before native_p0 is released.
			JNIEnv.CallVoidMethod (Handle, id_registerGarriniaGcmMessages_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}
		
		static IntPtr id_removeSingleSubscription_Lcom_garrinia_events_IEventSubscriber_Ljava_lang_Class_;
		[Register ("removeSingleSubscription", "(Lcom/garrinia/events/IEventSubscriber;Ljava/lang/Class;)V", "")]
		public unsafe void RemoveSingleSubscription (global::Com.Garrinia.Events.IEventSubscriber p0, global::Java.Lang.Class p1)
		{
			if (id_removeSingleSubscription_Lcom_garrinia_events_IEventSubscriber_Ljava_lang_Class_ == IntPtr.Zero)
				id_removeSingleSubscription_Lcom_garrinia_events_IEventSubscriber_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "removeSingleSubscription", "(Lcom/garrinia/events/IEventSubscriber;Ljava/lang/Class;)V");
			// The subscriber and the Java Class object are both passed by their existing handles,
			// in the order the signature lists them.
			JNIEnv.CallVoidMethod (Handle, id_removeSingleSubscription_Lcom_garrinia_events_IEventSubscriber_Ljava_lang_Class_, new JValue (p0), new JValue (p1));
		}
		
		static IntPtr id_requestFeedRefresh;
		[Register ("requestFeedRefresh", "()V", "")]
		public unsafe void RequestFeedRefresh ()
		{
			if (id_requestFeedRefresh == IntPtr.Zero)
				id_requestFeedRefresh = JNIEnv.GetMethodID (class_ref, "requestFeedRefresh", "()V");
			// Each no-argument void method below uses the same pattern: a one-time ID lookup, then
			// a call on Handle.
			JNIEnv.CallVoidMethod (Handle, id_requestFeedRefresh);
		}
		
		static IntPtr id_requestFeedRefreshFromCache;
		[Register ("requestFeedRefreshFromCache", "()V", "")]
		public unsafe void RequestFeedRefreshFromCache ()
		{
			if (id_requestFeedRefreshFromCache == IntPtr.Zero)
				id_requestFeedRefreshFromCache = JNIEnv.GetMethodID (class_ref, "requestFeedRefreshFromCache", "()V");
			JNIEnv.CallVoidMethod (Handle, id_requestFeedRefreshFromCache);
		}
		
		static IntPtr id_requestSlideupRefresh;
		[Register ("requestSlideupRefresh", "()V", "")]
		public unsafe void RequestSlideupRefresh ()
		{
			if (id_requestSlideupRefresh == IntPtr.Zero)
				id_requestSlideupRefresh = JNIEnv.GetMethodID (class_ref, "requestSlideupRefresh", "()V");
			JNIEnv.CallVoidMethod (Handle, id_requestSlideupRefresh);
		}
		
		static IntPtr id_submitFeedback_Ljava_lang_String_Ljava_lang_String_Z;
		[Register ("submitFeedback", "(Ljava/lang/String;Ljava/lang/String;Z)Z", "")]
		public unsafe bool SubmitFeedback (string p0, string p1, bool p2)
		{
			if (id_submitFeedback_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_submitFeedback_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "submitFeedback", "(Ljava/lang/String;Ljava/lang/String;Z)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// p2 becomes a jboolean through JValue. The three JValues must follow the signature
			// order String, String, boolean, or JNI would read the arguments as the wrong types.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_submitFeedback_Ljava_lang_String_Ljava_lang_String_Z, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
			// Both temporary strings are released only after the call, since JNI reads them during
			// the call.
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
		
		static IntPtr id_subscribeToFeedUpdates_Lcom_garrinia_events_IEventSubscriber_;
		[Register ("subscribeToFeedUpdates", "(Lcom/garrinia/events/IEventSubscriber;)V", "")]
		public unsafe void SubscribeToFeedUpdates (global::Com.Garrinia.Events.IEventSubscriber p0)
		{
			if (id_subscribeToFeedUpdates_Lcom_garrinia_events_IEventSubscriber_ == IntPtr.Zero)
				id_subscribeToFeedUpdates_Lcom_garrinia_events_IEventSubscriber_ = JNIEnv.GetMethodID (class_ref, "subscribeToFeedUpdates", "(Lcom/garrinia/events/IEventSubscriber;)V");
			// The subscriber is passed by its handle. This method only forwards the call; it keeps
			// no C# reference to the subscriber.
			JNIEnv.CallVoidMethod (Handle, id_subscribeToFeedUpdates_Lcom_garrinia_events_IEventSubscriber_, new JValue (p0));
		}
		
		static IntPtr id_subscribeToFeedbackRequestEvents_Lcom_garrinia_events_IEventSubscriber_Lcom_garrinia_events_IEventSubscriber_;
		[Register ("subscribeToFeedbackRequestEvents", "(Lcom/garrinia/events/IEventSubscriber;Lcom/garrinia/events/IEventSubscriber;)V", "")]
		public unsafe void SubscribeToFeedbackRequestEvents (global::Com.Garrinia.Events.IEventSubscriber p0, global::Com.Garrinia.Events.IEventSubscriber p1)
		{
			if (id_subscribeToFeedbackRequestEvents_Lcom_garrinia_events_IEventSubscriber_Lcom_garrinia_events_IEventSubscriber_ == IntPtr.Zero)
				id_subscribeToFeedbackRequestEvents_Lcom_garrinia_events_IEventSubscriber_Lcom_garrinia_events_IEventSubscriber_ = JNIEnv.GetMethodID (class_ref, "subscribeToFeedbackRequestEvents", "(Lcom/garrinia/events/IEventSubscriber;Lcom/garrinia/events/IEventSubscriber;)V");
			// Two subscribers go in the order the signature lists them, p0 and then p1; swapping
			// them would pass each to the other's parameter.
			JNIEnv.CallVoidMethod (Handle, id_subscribeToFeedbackRequestEvents_Lcom_garrinia_events_IEventSubscriber_Lcom_garrinia_events_IEventSubscriber_, new JValue (p0), new JValue (p1));
		}
		
		static IntPtr id_subscribeToNewSlideups_Lcom_garrinia_events_IEventSubscriber_;
		[Register ("subscribeToNewSlideups", "(Lcom/garrinia/events/IEventSubscriber;)V", "")]
		public unsafe void SubscribeToNewSlideups (global::Com.Garrinia.Events.IEventSubscriber p0)
		{
			if (id_subscribeToNewSlideups_Lcom_garrinia_events_IEventSubscriber_ == IntPtr.Zero)
				id_subscribeToNewSlideups_Lcom_garrinia_events_IEventSubscriber_ = JNIEnv.GetMethodID (class_ref, "subscribeToNewSlideups", "(Lcom/garrinia/events/IEventSubscriber;)V");
			JNIEnv.CallVoidMethod (Handle, id_subscribeToNewSlideups_Lcom_garrinia_events_IEventSubscriber_, new JValue (p0));
		}
		
		static IntPtr id_unregisterGarriniaGcmMessages;
		[Register ("unregisterGarriniaGcmMessages", "()V", "")]
		public unsafe void UnregisterGarriniaGcmMessages ()
		{
			if (id_unregisterGarriniaGcmMessages == IntPtr.Zero)
				id_unregisterGarriniaGcmMessages = JNIEnv.GetMethodID (class_ref, "unregisterGarriniaGcmMessages", "()V");
			// Takes no argument and returns nothing, so only the cached ID and this object's
			// Handle are involved.
			JNIEnv.CallVoidMethod (Handle, id_unregisterGarriniaGcmMessages);
		}
		
	}
}
