/*
 * Wraps a Java event that pairs an outgoing feedback object with a response error. The constructor
 * creates the Java instance from both. The Error and Feedback properties call the Java getters on
 * Handle, cache their method IDs statically and wrap each returned reference as its managed peer.
 */
using System;
using Android.Runtime;
using Com.Garrinia.Models;
using Com.Garrinia.Models.Outgoing;

namespace Com.Garrinia.Events
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackFailed']"
    [global::Android.Runtime.Register ("com/garrinia/events/SubmitFeedbackFailed", DoNotGenerateAcw=true)]
    public sealed class SubmitFeedbackFailed : global::Java.Lang.Object {

        /// <summary>
        /// The Java class reference, cached by FindClass on the first read of class_ref.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/garrinia/events/SubmitFeedbackFailed", ref java_class_handle);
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
            get { return typeof (SubmitFeedbackFailed); }
        }

        /// <summary>
        /// Wraps an existing Java SubmitFeedbackFailed, taking or leaving ownership of the
        /// reference as transfer says.
        /// </summary>
        internal SubmitFeedbackFailed (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Getter method IDs, each zero until the first read of Error or Feedback.
        /// </summary>
        static IntPtr id_getError;
        static IntPtr id_getFeedback;

        static IntPtr id_ctor_Lcom_garrinia_models_outgoing_Feedback_Lcom_garrinia_models_ResponseError_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackFailed']/constructor[@name='SubmitFeedbackFailed' and count(parameter)=2 and parameter[1][@type='com.garrinia.models.outgoing.Feedback'] and parameter[2][@type='com.garrinia.models.ResponseError']]"
        [Register (".ctor", "(Lcom/garrinia/models/outgoing/Feedback;Lcom/garrinia/models/ResponseError;)V", "")]
        public SubmitFeedbackFailed (global::Com.Garrinia.Models.Outgoing.Feedback p0, global::Com.Garrinia.Models.ResponseError p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A wrapper that already holds a Java object returns at once, so no second object is
            // made.
            if (Handle != IntPtr.Zero)
                return;

            // Both arguments are Java objects passed by their own handles. Unlike the constructors
            // that take strings, there is no local reference to create here or to free afterwards.
            if (GetType () != typeof (SubmitFeedbackFailed))
                SetHandle (
                    JNIEnv.CreateInstance (GetType (), "(Lcom/garrinia/models/outgoing/Feedback;Lcom/garrinia/models/ResponseError;)V", 
						new JValue (p0), 
                        new JValue (p1)), JniHandleOwnership.TransferLocalRef);
            else {
                // The constructor ID is looked up by its full signature, Feedback then
                // ResponseError, and kept for later instances.
                if (id_ctor_Lcom_garrinia_models_outgoing_Feedback_Lcom_garrinia_models_ResponseError_ == IntPtr.Zero)
                    id_ctor_Lcom_garrinia_models_outgoing_Feedback_Lcom_garrinia_models_ResponseError_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/garrinia/models/outgoing/Feedback;Lcom/garrinia/models/ResponseError;)V");
                // TransferLocalRef gives this wrapper ownership of the new object's local
                // reference.
                SetHandle (
                    JNIEnv.NewObject (class_ref, id_ctor_Lcom_garrinia_models_outgoing_Feedback_Lcom_garrinia_models_ResponseError_,
 						new JValue (p0), 
                        new JValue (p1)), JniHandleOwnership.TransferLocalRef);
            }
        }

        public global::Com.Garrinia.Models.ResponseError Error {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackFailed']/method[@name='getError' and count(parameter)=0]"
            [Register ("getError", "()Lcom/garrinia/models/ResponseError;", "GetGetErrorHandler")]
            get {
                if (id_getError == IntPtr.Zero)
                    id_getError = JNIEnv.GetMethodID (class_ref, "getError", "()Lcom/garrinia/models/ResponseError;");
                // GetObject finds or creates the managed ResponseError for the returned reference
                // and takes it over.
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.ResponseError> (JNIEnv.CallObjectMethod (Handle, id_getError), JniHandleOwnership.TransferLocalRef);
            }
        }

        public global::Com.Garrinia.Models.Outgoing.Feedback Feedback {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.events']/class[@name='SubmitFeedbackFailed']/method[@name='getFeedback' and count(parameter)=0]"
            [Register ("getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;", "GetGetFeedbackHandler")]
            get {
                if (id_getFeedback == IntPtr.Zero)
                    id_getFeedback = JNIEnv.GetMethodID (class_ref, "getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;");
                // The Feedback getter follows the same pattern, wrapping the returned reference as
                // the managed Feedback peer.
                return global::Java.Lang.Object.GetObject<global::Com.Garrinia.Models.Outgoing.Feedback> (JNIEnv.CallObjectMethod (Handle, id_getFeedback), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
