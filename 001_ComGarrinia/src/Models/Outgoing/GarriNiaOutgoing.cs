/*
 * Wrappers for three Java classes in com.garrinia.models.outgoing, each implementing IPutIntoJson
 * so that ForJsonPut returns the Java object's JSONObject form. Environment and FacebookUser build
 * their Java objects in their constructors. They turn strings into JNI local references, call the
 * Java constructor and release those references once it returns. Feedback declares no public
 * constructor and only wraps an existing Java object, exposing three read-only properties that
 * call the Java getters. Each class caches its class handle and method IDs in static fields on
 * first use; only FacebookUser can be subclassed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;

namespace Com.Garrinia.Models.Outgoing {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Environment']"
	[global::Android.Runtime.Register ("com/garrinia/models/outgoing/Environment", DoNotGenerateAcw=true)]
	public sealed class Environment : global::Java.Lang.Object, global::Com.Garrinia.Models.IPutIntoJson {

		/// <summary>
		/// Filled by FindClass through its ref argument on the first read of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/models/outgoing/Environment", ref java_class_handle);
			}
		}

		/// <summary>
		/// Environment is sealed, so these always describe the exact Environment type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Environment); }
		}

		/// <summary>
		/// Internal, so only code in this assembly can wrap an existing handle this way.
		/// </summary>
		internal Environment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Environment']/constructor[@name='Environment' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "")]
		public Environment (string p0, int p1, string p2, string p3)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a handle already exists, the Java object was created elsewhere and nothing more
			// is built.
			if (Handle != IntPtr.Zero)
				return;

			// p1 is an int carried by value in a JValue and needs no reference, so only p0, p2 and
			// p3 get local references and cleanup.
			var p0_ = JNIEnv.NewString (p0);
			var p2_ = JNIEnv.NewString (p2);
			var p3_ = JNIEnv.NewString (p3);
			if (GetType () != typeof (Environment)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", 
						new JValue (p0_),
						new JValue (p1),
						new JValue (p2_),
						new JValue (p3_)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (p0_);
				JNIEnv.DeleteLocalRef (p2_);
				JNIEnv.DeleteLocalRef (p3_);
				return;
			}

			// The constructor ID is looked up once and then reused.
			if (id_ctor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V");
			// TransferLocalRef gives the new object's local reference to this wrapper.
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_ILjava_lang_String_Ljava_lang_String_, 
					new JValue (p0_),
					new JValue (p1),
					new JValue (p2_),
					new JValue (p3_)),
					JniHandleOwnership.TransferLocalRef);
			// The string references are released only after the Java constructor has returned;
			// freeing them earlier would hand Java invalid references.
			JNIEnv.DeleteLocalRef (p0_);
			JNIEnv.DeleteLocalRef (p2_);
			JNIEnv.DeleteLocalRef (p3_);
		}

		static IntPtr id_forJsonPut;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Environment']/method[@name='forJsonPut' and count(parameter)=0]"
		[Register ("forJsonPut", "()Lorg/json/JSONObject;", "")]
		public Org.Json.JSONObject ForJsonPut ()
		{
			if (id_forJsonPut == IntPtr.Zero)
				id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Lorg/json/JSONObject;");
			return global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The JSONObject is cast to the Java.Lang.Object type that IPutIntoJson declares.
		/// </summary>
		global::Java.Lang.Object global::Com.Garrinia.Models.IPutIntoJson.ForJsonPut ()
		{
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (ForJsonPut ());
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='FacebookUser']"
	[global::Android.Runtime.Register ("com/garrinia/models/outgoing/FacebookUser", DoNotGenerateAcw=true)]
	public class FacebookUser : global::Java.Lang.Object, global::Com.Garrinia.Models.IPutIntoJson {

		/// <summary>
		/// Class handle cache, filled through FindClass's ref argument on first use.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/models/outgoing/FacebookUser", ref java_class_handle);
			}
		}

		/// <summary>
		/// ForJsonPut uses ThresholdClass for its nonvirtual call and compares ThresholdType with
		/// GetType to detect a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FacebookUser); }
		}

		/// <summary>
		/// Protected, so subclasses can wrap an existing Java reference; transfer decides
		/// ownership.
		/// </summary>
		protected FacebookUser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached method ID of the ten-parameter Java constructor, zero until first construction.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_garrinia_enums_Gender_Ljava_lang_Integer_Ljava_util_Collection_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='FacebookUser']/constructor[@name='FacebookUser' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='com.garrinia.enums.Gender'] and parameter[8][@type='java.lang.Integer'] and parameter[9][@type='java.util.Collection'] and parameter[10][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/garrinia/enums/Gender;Ljava/lang/Integer;Ljava/util/Collection;Ljava/lang/String;)V", "")]
		public FacebookUser (string p0, string p1, string p2, string p3, string p4, string p5, global::Com.Garrinia.Enums.Gender p6, global::Java.Lang.Integer p7, global::System.Collections.Generic.ICollection<string> p8, string p9)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An existing handle means the Java object is already built, so construction stops
			// here.
			if (Handle != IntPtr.Zero)
				return;

			// Each string parameter gets a local reference; p6 and p7 are already Java objects and
			// go into their JValues directly.
			var p0_ = JNIEnv.NewString (p0);
			var p1_ = JNIEnv.NewString (p1);
			var p2_ = JNIEnv.NewString (p2);
			var p3_ = JNIEnv.NewString (p3);
			var p4_ = JNIEnv.NewString (p4);
			var p5_ = JNIEnv.NewString (p5);
			// p8 also gets a local Java collection handle, which is released together with the
			// strings.
			IntPtr p8_ = Android.Runtime.JavaCollection<string>.ToLocalJniHandle (p8);
			var p9_ = JNIEnv.NewString (p9);
			// For a managed subclass, CreateInstance builds an instance of that subclass's Java
			// type with the same constructor signature.
			if (GetType () != typeof (FacebookUser)) {
				SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/garrinia/enums/Gender;Ljava/lang/Integer;Ljava/util/Collection;Ljava/lang/String;)V", 
						new JValue (p0_),
						new JValue (p1_),
						new JValue (p2_),
						new JValue (p3_),
						new JValue (p4_),
						new JValue (p5_),
						new JValue (p6),
						new JValue (p7),
						new JValue ((global::Android.Runtime.IJavaObject) global::Java.Interop.JavaObjectExtensions.ToInteroperableCollection<string> (p8)),
						new JValue (p9_)),
						JniHandleOwnership.TransferLocalRef);
				// Every local reference made above is released once the Java constructor has
				// returned.
				JNIEnv.DeleteLocalRef (p0_);
				JNIEnv.DeleteLocalRef (p1_);
				JNIEnv.DeleteLocalRef (p2_);
				JNIEnv.DeleteLocalRef (p3_);
				JNIEnv.DeleteLocalRef (p4_);
				JNIEnv.DeleteLocalRef (p5_);
				JNIEnv.DeleteLocalRef (p8_);
				JNIEnv.DeleteLocalRef (p9_);
				return;
			}

			// The ID is looked up against FacebookUser's class once and reused by later
			// constructions.
			if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_garrinia_enums_Gender_Ljava_lang_Integer_Ljava_util_Collection_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_garrinia_enums_Gender_Ljava_lang_Integer_Ljava_util_Collection_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/garrinia/enums/Gender;Ljava/lang/Integer;Ljava/util/Collection;Ljava/lang/String;)V");
			// TransferLocalRef lets this wrapper take over the new object's local reference.
			SetHandle (
					JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lcom_garrinia_enums_Gender_Ljava_lang_Integer_Ljava_util_Collection_Ljava_lang_String_, 
					new JValue (p0_),
					new JValue (p1_),
					new JValue (p2_),
					new JValue (p3_),
					new JValue (p4_),
					new JValue (p5_),
					new JValue (p6),
					new JValue (p7),
					new JValue ((global::Android.Runtime.IJavaObject) global::Java.Interop.JavaObjectExtensions.ToInteroperableCollection<string> (p8)),
					new JValue (p9_)),
					JniHandleOwnership.TransferLocalRef);
			// The same cleanup runs on this path, so local references are released on both paths.
			JNIEnv.DeleteLocalRef (p0_);
			JNIEnv.DeleteLocalRef (p1_);
			JNIEnv.DeleteLocalRef (p2_);
			JNIEnv.DeleteLocalRef (p3_);
			JNIEnv.DeleteLocalRef (p4_);
			JNIEnv.DeleteLocalRef (p5_);
			JNIEnv.DeleteLocalRef (p8_);
			JNIEnv.DeleteLocalRef (p9_);
		}

		/// <summary>
		/// The delegate is cached, so repeated requests for the handler return the same instance.
		/// </summary>
		static Delegate cb_forJsonPut;
#pragma warning disable 0169
		/// <summary>
		/// This handler is named in the Register attribute on ForJsonPut, which lets Java's
		/// forJsonPut call a managed override.
		/// </summary>
		static Delegate GetForJsonPutHandler ()
		{
			if (cb_forJsonPut == null)
				cb_forJsonPut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ForJsonPut);
			return cb_forJsonPut;
		}

		/// <summary>
		/// Called from Java: finds the managed object without owning native__this, runs ForJsonPut
		/// (which may be overridden) and returns the result as a new local reference.
		/// </summary>
		static IntPtr n_ForJsonPut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garrinia.Models.Outgoing.FacebookUser __this = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.Outgoing.FacebookUser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForJsonPut ());
		}
#pragma warning restore 0169

		static IntPtr id_forJsonPut;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='FacebookUser']/method[@name='forJsonPut' and count(parameter)=0]"
		[Register ("forJsonPut", "()Lorg/json/JSONObject;", "GetForJsonPutHandler")]
		public virtual global::Org.Json.JSONObject ForJsonPut ()
		{
			// The method ID is looked up once and shared by all instances.
			if (id_forJsonPut == IntPtr.Zero)
				id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Lorg/json/JSONObject;");

			// If subclass S overrides ForJsonPut and calls base.ForJsonPut, GetType is S, not
			// FacebookUser. The nonvirtual call then runs FacebookUser's Java forJsonPut directly
			// instead of S's Java method, which would call back into S.ForJsonPut again.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The JSONObject is cast to the Java.Lang.Object type that IPutIntoJson requires.
		/// </summary>
		global::Java.Lang.Object global::Com.Garrinia.Models.IPutIntoJson.ForJsonPut ()
		{
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (ForJsonPut ());
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Feedback']"
	[global::Android.Runtime.Register ("com/garrinia/models/outgoing/Feedback", DoNotGenerateAcw=true)]
	public sealed class Feedback : global::Java.Lang.Object, global::Com.Garrinia.Models.IPutIntoJson {

		/// <summary>
		/// Class handle cache for Feedback, filled on the first read of class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/models/outgoing/Feedback", ref java_class_handle);
			}
		}

		/// <summary>
		/// Feedback is sealed, so these always describe the exact Feedback type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Feedback); }
		}

		/// <summary>
		/// This is the only constructor, so a managed Feedback always wraps a Java object that
		/// already exists.
		/// </summary>
		internal Feedback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each property keeps its own static method ID, which stays zero until first read.
		/// </summary>
		static IntPtr id_isReportingABug;
		public bool IsReportingABug {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Feedback']/method[@name='isReportingABug' and count(parameter)=0]"
			[Register ("isReportingABug", "()Z", "GetIsReportingABugHandler")]
			get {
				if (id_isReportingABug == IntPtr.Zero)
					id_isReportingABug = JNIEnv.GetMethodID (class_ref, "isReportingABug", "()Z");
				// Each read calls the Java isReportingABug method again; no value is kept on the
				// managed side.
				return JNIEnv.CallBooleanMethod (Handle, id_isReportingABug);
			}
		}

		static IntPtr id_getMessage;
		public string Message {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Feedback']/method[@name='getMessage' and count(parameter)=0]"
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				if (id_getMessage == IntPtr.Zero)
					id_getMessage = JNIEnv.GetMethodID (class_ref, "getMessage", "()Ljava/lang/String;");
				// GetString converts the returned Java string and, with TransferLocalRef, releases
				// its local reference after the conversion.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMessage), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getReplyToEmail;
		public string ReplyToEmail {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Feedback']/method[@name='getReplyToEmail' and count(parameter)=0]"
			[Register ("getReplyToEmail", "()Ljava/lang/String;", "GetGetReplyToEmailHandler")]
			get {
				if (id_getReplyToEmail == IntPtr.Zero)
					id_getReplyToEmail = JNIEnv.GetMethodID (class_ref, "getReplyToEmail", "()Ljava/lang/String;");
				// Like Message, each read calls the Java getter anew and frees the returned local
				// reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getReplyToEmail), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_forJsonPut;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models.outgoing']/class[@name='Feedback']/method[@name='forJsonPut' and count(parameter)=0]"
		[Register ("forJsonPut", "()Lorg/json/JSONObject;", "")]
		public Org.Json.JSONObject ForJsonPut ()
		{
			if (id_forJsonPut == IntPtr.Zero)
				id_forJsonPut = JNIEnv.GetMethodID (class_ref, "forJsonPut", "()Lorg/json/JSONObject;");
			// The class is sealed and the connector is empty, so a plain virtual call is made; the
			// wrapper owns the returned local reference.
			return global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_forJsonPut), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The JSONObject is cast to the Java.Lang.Object type that IPutIntoJson declares.
		/// </summary>
		global::Java.Lang.Object global::Com.Garrinia.Models.IPutIntoJson.ForJsonPut ()
		{
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (ForJsonPut ());
		}

	}

}
