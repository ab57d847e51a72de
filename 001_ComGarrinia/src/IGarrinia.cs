using System;

using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;

namespace Com.Garrinia {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']"
	[global::Android.Runtime.Register ("com/garrinia/IGarrinia", "", "Com.Garrinia.IGarriniaInvoker")]
	public interface IGarrinia : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='getCurrentUser' and count(parameter)=0]"
		GarriniaUser CurrentUser {
			// Binds this getter to the Java method getCurrentUser. The JNI signature
			// "()Lcom/garrinia/GarriniaUser;" means no arguments and a GarriniaUser return value.
			// It must match the Java declaration exactly, or the method lookup fails at call time.
			// The attribute sits on the get accessor, not the property, because the Java side is a
			// plain method. The third string names the connector: GetGetCurrentUserHandler on
			// IGarriniaInvoker in the GarriNia assembly. That connector supplies the callback used
			// when Java calls into a managed implementation of this interface. Renaming that
			// member, the invoker type or the assembly without updating this string breaks that
			// path. The doubled "Get" comes from putting the handler prefix in front of the Java
			// getter name. Every member below follows the same scheme. The two LogPurchase
			// overloads differ only by their JNI signatures: "(Ljava/lang/String;I)Z" takes the
			// price as a Java int, while the other takes a currency code and a BigDecimal.
			[Register ("getCurrentUser", "()Lcom/garrinia/GarriniaUser;", "GetGetCurrentUserHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='changeUser' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("changeUser", "(Ljava/lang/String;)Lcom/garrinia/GarriniaUser;", "GetChangeUser_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		GarriniaUser ChangeUser (string userId);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='closeSession' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("closeSession", "(Landroid/app/Activity;)Z", "GetCloseSession_Landroid_app_Activity_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool CloseSession (global::Android.App.Activity activity);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='fetchAndRenderImage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.widget.ImageView']]"
		[Register ("fetchAndRenderImage", "(Ljava/lang/String;Landroid/widget/ImageView;)V", "GetFetchAndRenderImage_Ljava_lang_String_Landroid_widget_ImageView_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void FetchAndRenderImage (string url, global::Android.Widget.ImageView imageView);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logCustomEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logCustomEvent", "(Ljava/lang/String;)Z", "GetLogCustomEvent_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogCustomEvent (string eventName);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logFeedCardClick' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logFeedCardClick", "(Ljava/lang/String;)Z", "GetLogFeedCardClick_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogFeedCardClick (string cardId);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logFeedCardImpression' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logFeedCardImpression", "(Ljava/lang/String;)Z", "GetLogFeedCardImpression_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogFeedCardImpression (string cardId);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logFeedDisplayed' and count(parameter)=0]"
		[Register ("logFeedDisplayed", "()Z", "GetLogFeedDisplayedHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogFeedDisplayed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logFeedbackDisplayed' and count(parameter)=0]"
		[Register ("logFeedbackDisplayed", "()Z", "GetLogFeedbackDisplayedHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogFeedbackDisplayed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logPurchase' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("logPurchase", "(Ljava/lang/String;I)Z", "GetLogPurchase_Ljava_lang_String_IHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogPurchase (string productId, int priceInCents);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logPurchase' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.math.BigDecimal']]"
		[Register ("logPurchase", "(Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;)Z", "GetLogPurchase_Ljava_lang_String_Ljava_lang_String_Ljava_math_BigDecimal_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogPurchase (string productId, string currencyCode, global::Java.Math.BigDecimal price);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logPushNotificationOpened' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("logPushNotificationOpened", "(Ljava/lang/String;)Z", "GetLogPushNotificationOpened_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogPushNotificationOpened (string pushMessageExtra);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logShare' and count(parameter)=1 and parameter[1][@type='com.garrinia.enums.SocialNetwork']]"
		[Register ("logShare", "(Lcom/garrinia/enums/SocialNetwork;)Z", "GetLogShare_Lcom_garrinia_enums_SocialNetwork_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogShare (global::Com.Garrinia.Enums.SocialNetwork socialNetwork);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logSlideupClicked' and count(parameter)=0]"
		[Register ("logSlideupClicked", "()Z", "GetLogSlideupClickedHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogSlideupClicked ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='logSlideupShown' and count(parameter)=0]"
		[Register ("logSlideupShown", "()Z", "GetLogSlideupShownHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool LogSlideupShown ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='openSession' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("openSession", "(Landroid/app/Activity;)Z", "GetOpenSession_Landroid_app_Activity_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool OpenSession (global::Android.App.Activity activity);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='registerGarriniaGcmMessages' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("registerGarriniaGcmMessages", "(Ljava/lang/String;)V", "GetRegisterGarriniaGcmMessages_Ljava_lang_String_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void RegisterGarriniaGcmMessages (string senderId);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='removeSingleSubscription' and count(parameter)=2 and parameter[1][@type='com.garrinia.events.IEventSubscriber'] and parameter[2][@type='java.lang.Class']]"
		[Register ("removeSingleSubscription", "(Lcom/garrinia/events/IEventSubscriber;Ljava/lang/Class;)V", "GetRemoveSingleSubscription_Lcom_garrinia_events_IEventSubscriber_Ljava_lang_Class_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void RemoveSingleSubscription (global::Com.Garrinia.Events.IEventSubscriber eventSubscriber, global::Java.Lang.Class eventClass);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='requestFeedRefresh' and count(parameter)=0]"
		[Register ("requestFeedRefresh", "()V", "GetRequestFeedRefreshHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void RequestFeedRefresh ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='requestFeedRefreshFromCache' and count(parameter)=0]"
		[Register ("requestFeedRefreshFromCache", "()V", "GetRequestFeedRefreshFromCacheHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void RequestFeedRefreshFromCache ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='requestSlideupRefresh' and count(parameter)=0]"
		[Register ("requestSlideupRefresh", "()V", "GetRequestSlideupRefreshHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void RequestSlideupRefresh ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='submitFeedback' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("submitFeedback", "(Ljava/lang/String;Ljava/lang/String;Z)Z", "GetSubmitFeedback_Ljava_lang_String_Ljava_lang_String_ZHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		bool SubmitFeedback (string emailAddress, string feedback, bool isReportingABug);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='subscribeToFeedUpdates' and count(parameter)=1 and parameter[1][@type='com.garrinia.events.IEventSubscriber']]"
		[Register ("subscribeToFeedUpdates", "(Lcom/garrinia/events/IEventSubscriber;)V", "GetSubscribeToFeedUpdates_Lcom_garrinia_events_IEventSubscriber_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void SubscribeToFeedUpdates (global::Com.Garrinia.Events.IEventSubscriber eventSubscriber);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='subscribeToFeedbackRequestEvents' and count(parameter)=2 and parameter[1][@type='com.garrinia.events.IEventSubscriber'] and parameter[2][@type='com.garrinia.events.IEventSubscriber']]"
		[Register ("subscribeToFeedbackRequestEvents", "(Lcom/garrinia/events/IEventSubscriber;Lcom/garrinia/events/IEventSubscriber;)V", "GetSubscribeToFeedbackRequestEvents_Lcom_garrinia_events_IEventSubscriber_Lcom_garrinia_events_IEventSubscriber_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void SubscribeToFeedbackRequestEvents (global::Com.Garrinia.Events.IEventSubscriber submitSuccessfulSubscriber, global::Com.Garrinia.Events.IEventSubscriber submitFailureSubscriber);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='subscribeToNewSlideups' and count(parameter)=1 and parameter[1][@type='com.garrinia.events.IEventSubscriber']]"
		[Register ("subscribeToNewSlideups", "(Lcom/garrinia/events/IEventSubscriber;)V", "GetSubscribeToNewSlideups_Lcom_garrinia_events_IEventSubscriber_Handler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void SubscribeToNewSlideups (global::Com.Garrinia.Events.IEventSubscriber eventSubscriber);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia']/interface[@name='IGarrinia']/method[@name='unregisterGarriniaGcmMessages' and count(parameter)=0]"
		[Register ("unregisterGarriniaGcmMessages", "()V", "GetUnregisterGarriniaGcmMessagesHandler:Com.Garrinia.IGarriniaInvoker, GarriNia")]
		void UnregisterGarriniaGcmMessages ();
	}

}
