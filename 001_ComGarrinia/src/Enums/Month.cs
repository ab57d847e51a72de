/*
 * Exposes a Java enum to .NET through JNI. Each static property reads or writes one constant's
 * static field on the Java class. Value calls the Java getValue method on the wrapped instance,
 * and ValueOf and Values call the enum's static valueOf and values methods. Every member first
 * resolves the Java class through class_ref, which caches its handle in java_class_handle. It then
 * looks up its own field or method ID on first use and keeps it in a static IntPtr that stays zero
 * until then. Local references returned by Java pass to the managed wrapper, while references
 * created here for arguments are released right after the call.
 */
using System;
using Android.Runtime;

namespace Com.Garrinia.Enums {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']"
	[global::Android.Runtime.Register ("com/garrinia/enums/Month", DoNotGenerateAcw=true)]
	public sealed class Month : global::Java.Lang.Enum {


		/// <summary>
		/// Cached JNI field ID for the Java APRIL constant; zero means not yet resolved, so the
		/// first get or set looks it up and later calls reuse it. The other month fields below
		/// follow the same pattern.
		/// </summary>
		static IntPtr APRIL_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='APRIL']"
		[Register ("APRIL")]
		public static global::Com.Garrinia.Enums.Month April {
			get {
				// The descriptor string is the JNI type signature of the field; if the name or
				// type does not match the Java class exactly, the lookup fails instead of
				// producing an ID.
				if (APRIL_jfieldId == IntPtr.Zero)
					APRIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APRIL", "Lcom/garrinia/enums/Month;");
				// Reads the static field and yields a local JNI reference to the object it holds.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, APRIL_jfieldId);
				// TransferLocalRef hands that local reference to the returned wrapper, so this
				// getter must not delete it afterwards.
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The setter repeats the same lazy lookup, so whichever accessor runs first fills
				// the shared cached ID.
				if (APRIL_jfieldId == IntPtr.Zero)
					APRIL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "APRIL", "Lcom/garrinia/enums/Month;");
				// Turns the managed wrapper into a fresh local reference that this setter owns.
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				// Stores the referenced object into the Java static field; the field keeps
				// pointing at that object after the local reference is gone.
				JNIEnv.SetStaticField (class_ref, APRIL_jfieldId, __value);
				// Released here because it was created in this setter; without this, each
				// assignment would leave a local reference alive until the native frame returns.
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Same caching scheme as APRIL; only the constant name differs in each lookup, and both
		/// accessors share this one ID.
		/// </summary>
		static IntPtr AUGUST_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='AUGUST']"
		[Register ("AUGUST")]
		public static global::Com.Garrinia.Enums.Month August {
			get {
				if (AUGUST_jfieldId == IntPtr.Zero)
					AUGUST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AUGUST", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AUGUST_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (AUGUST_jfieldId == IntPtr.Zero)
					AUGUST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AUGUST", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, AUGUST_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Properties are listed alphabetically by Java constant name, so their order here says
		/// nothing about the Java declaration order or ordinals.
		/// </summary>
		static IntPtr DECEMBER_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='DECEMBER']"
		[Register ("DECEMBER")]
		public static global::Com.Garrinia.Enums.Month December {
			get {
				if (DECEMBER_jfieldId == IntPtr.Zero)
					DECEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DECEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DECEMBER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (DECEMBER_jfieldId == IntPtr.Zero)
					DECEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DECEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, DECEMBER_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Getting any of these properties twice calls into Java twice; only the field ID is cached
		/// on the managed side, not the returned object.
		/// </summary>
		static IntPtr FEBRUARY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='FEBRUARY']"
		[Register ("FEBRUARY")]
		public static global::Com.Garrinia.Enums.Month February {
			get {
				if (FEBRUARY_jfieldId == IntPtr.Zero)
					FEBRUARY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FEBRUARY", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FEBRUARY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (FEBRUARY_jfieldId == IntPtr.Zero)
					FEBRUARY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FEBRUARY", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, FEBRUARY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Every field ID depends on the class found through class_ref, so changing the registered
		/// class name breaks all lookups in this type at once.
		/// </summary>
		static IntPtr JANUARY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='JANUARY']"
		[Register ("JANUARY")]
		public static global::Com.Garrinia.Enums.Month January {
			get {
				if (JANUARY_jfieldId == IntPtr.Zero)
					JANUARY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JANUARY", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JANUARY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (JANUARY_jfieldId == IntPtr.Zero)
					JANUARY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JANUARY", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, JANUARY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr JULY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='JULY']"
		[Register ("JULY")]
		public static global::Com.Garrinia.Enums.Month July {
			get {
				if (JULY_jfieldId == IntPtr.Zero)
					JULY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JULY", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JULY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (JULY_jfieldId == IntPtr.Zero)
					JULY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JULY", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, JULY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr JUNE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='JUNE']"
		[Register ("JUNE")]
		public static global::Com.Garrinia.Enums.Month June {
			get {
				if (JUNE_jfieldId == IntPtr.Zero)
					JUNE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JUNE", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JUNE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (JUNE_jfieldId == IntPtr.Zero)
					JUNE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JUNE", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, JUNE_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr MARCH_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='MARCH']"
		[Register ("MARCH")]
		public static global::Com.Garrinia.Enums.Month March {
			get {
				if (MARCH_jfieldId == IntPtr.Zero)
					MARCH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MARCH", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MARCH_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MARCH_jfieldId == IntPtr.Zero)
					MARCH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MARCH", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MARCH_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr MAY_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='MAY']"
		[Register ("MAY")]
		public static global::Com.Garrinia.Enums.Month May {
			get {
				if (MAY_jfieldId == IntPtr.Zero)
					MAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAY", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MAY_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (MAY_jfieldId == IntPtr.Zero)
					MAY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAY", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, MAY_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr NOVEMBER_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='NOVEMBER']"
		[Register ("NOVEMBER")]
		public static global::Com.Garrinia.Enums.Month November {
			get {
				if (NOVEMBER_jfieldId == IntPtr.Zero)
					NOVEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOVEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NOVEMBER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (NOVEMBER_jfieldId == IntPtr.Zero)
					NOVEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOVEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, NOVEMBER_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		static IntPtr OCTOBER_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='OCTOBER']"
		[Register ("OCTOBER")]
		public static global::Com.Garrinia.Enums.Month October {
			get {
				if (OCTOBER_jfieldId == IntPtr.Zero)
					OCTOBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OCTOBER", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OCTOBER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (OCTOBER_jfieldId == IntPtr.Zero)
					OCTOBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OCTOBER", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, OCTOBER_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Last of the twelve month properties; a constant added on the Java side would need its
		/// own field ID and property here, though Values() would still return it.
		/// </summary>
		static IntPtr SEPTEMBER_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/field[@name='SEPTEMBER']"
		[Register ("SEPTEMBER")]
		public static global::Com.Garrinia.Enums.Month September {
			get {
				if (SEPTEMBER_jfieldId == IntPtr.Zero)
					SEPTEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SEPTEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SEPTEMBER_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (SEPTEMBER_jfieldId == IntPtr.Zero)
					SEPTEMBER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SEPTEMBER", "Lcom/garrinia/enums/Month;");
				IntPtr __value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, SEPTEMBER_jfieldId, __value);
				JNIEnv.DeleteLocalRef (__value);
			}
		}

		/// <summary>
		/// Class handle filled by the first FindClass call and reused by every member here, since
		/// all lookups and static calls go through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its slash-separated JNI name; the ref argument lets FindClass
		/// reuse java_class_handle once it is set instead of searching again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garrinia/enums/Month", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds, so both must name Month.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Month); }
		}

		/// <summary>
		/// Wraps an existing Java Month reference; transfer tells the base class who owns the
		/// handle and whether it must release it.
		/// </summary>
		internal Month (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID for the Java instance method getValue with descriptor ()I, meaning no
		/// arguments and an int result; cached like the field IDs.
		/// </summary>
		static IntPtr id_getValue;
		public int Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()I", "GetGetValueHandler")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()I");
				// Calls through Handle, so the wrapper must still refer to a live Java object; the
				// integer comes straight from Java with no mapping or range check on this side.
				return JNIEnv.CallIntMethod (Handle, id_getValue);
			}
		}

		/// <summary>
		/// Cached ID of the static valueOf(String) method, resolved on the first ValueOf call.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/Month;", "")]
		public static unsafe global::Com.Garrinia.Enums.Month ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/garrinia/enums/Month;");
			// Creates a Java string from p0 as a local reference that this method owns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A Java enum's valueOf returns the constant whose name matches exactly, case
			// included, so ValueOf("MARCH") yields the same Java constant that the March property
			// reads; an unmatched name makes the Java side throw IllegalArgumentException. The
			// result's local reference passes to the wrapper.
			global::Com.Garrinia.Enums.Month __retval = global::Java.Lang.Object.GetObject<global::Com.Garrinia.Enums.Month> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deleted only after the call returns, because Java reads the argument string during
			// valueOf.
			JNIEnv.DeleteLocalRef (native_p0);
			return __retval;
		}

		/// <summary>
		/// Cached ID of the static values() method, which returns an array of every constant the
		/// Java enum declares.
		/// </summary>
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.enums']/class[@name='Month']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/garrinia/enums/Month;", "")]
		public static unsafe global::Com.Garrinia.Enums.Month[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/garrinia/enums/Month;");
			// Java returns a new array in declaration order; GetArray converts it to a managed
			// Month array and, given TransferLocalRef, takes over the Java array reference instead
			// of leaving it to this method.
			return (global::Com.Garrinia.Enums.Month[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garrinia.Enums.Month));
		}

	}
}
