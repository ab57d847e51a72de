/*
 * Wraps a Java event that holds a single outgoing feedback object. The constructor builds the Java
 * event from that object, and the Feedback property reads it back through the Java getter, caching
 * each JNI method ID statically on first use.
 */
using System;
using Android.Runtime;
using Com.Garrinia.Models;
using Com.Garrinia.Models.Outgoing;

namespace Com.Garrinia.Events
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackSucceeded']"
    [global::Android.Runtime.Register ("com/garrinia/events/SubmitFeedbackSucceeded", DoNotGenerateAcw=true)]
    public sealed class SubmitFeedbackSucceeded : global::Java.Lang.Object {

        /// <summary>
        /// The Java class reference, filled by FindClass on the first read of class_ref.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/garrinia/events/SubmitFeedbackSucceeded", ref java_class_handle);
            }
        }

        /// <summary>
        /// Tells the Java.Lang.Object base which Java class and managed type this wrapper
        /// represents.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (SubmitFeedbackSucceeded); }
        }

        /// <summary>
        /// Wraps an existing Java SubmitFeedbackSucceeded instead of constructing one.
        /// </summary>
        internal SubmitFeedbackSucceeded (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static IntPtr id_getFeedback;

        static IntPtr id_ctor_Lcom_garrinia_models_outgoing_Feedback_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackSucceeded']/constructor[@name='SubmitFeedbackSucceeded' and count(parameter)=1 and parameter[1][@type='com.garrinia.models.outgoing.Feedback']]"
        [Register (".ctor", "(Lcom/garrinia/models/outgoing/Feedback;)V", "")]
        public SubmitFeedbackSucceeded (global::Com.Garrinia.Models.Outgoing.Feedback p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already bound, so no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            // Uses CreateInstance when the runtime type differs from this class, and otherwise
            // NewObject with the cached <init> ID. The Feedback goes in by its existing handle, so
            // nothing needs freeing afterwards.
            if (GetType () != typeof (SubmitFeedbackSucceeded))
                SetHandle (
                    JNIEnv.CreateInstance (GetType (), "(Lcom/garrinia/models/outgoing/Feedback;)V", 
						new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            else {
                if (id_ctor_Lcom_garrinia_models_outgoing_Feedback_ == IntPtr.Zero)
                    id_ctor_Lcom_garrinia_models_outgoing_Feedback_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/garrinia/models/outgoing/Feedback;)V");
                SetHandle (
                    JNIEnv.NewObject (class_ref, id_ctor_Lcom_garrinia_models_outgoing_Feedback_,
 						new JValue (p0)), JniHandleOwnership.TransferLocalRef);
            }
        }

        public global::Com.Garrinia.Models.Outgoing.Feedback Feedback {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackSucceeded']/method[@name='getFeedback' and count(parameter)=0]"
            [Register ("getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;", "GetGetFeedbackHandler")]
            get {
                if (id_getFeedback == IntPtr.Zero)
                    id_getFeedback = JNIEnv.GetMethodID (class_ref, "getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;");
                // The returned reference is wrapped as the managed Feedback peer, which takes
                // ownership of it.
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.Outgoing.Feedback> (JNIEnv.CallObjectMethod (Handle, id_getFeedback), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
