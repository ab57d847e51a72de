using System;
using Android.Runtime;

namespace App.Interop {

	// Metadata.xml XPath interface reference: path="/api/package[@name='bo.app']/interface[@name='t']"
	[Register ("bo/app/t", "", "App.Interop.IDataProviderInvoker")]
	public partial interface IDataProvider : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Ljava/util/Collection;", "GetAHandler:App.Interop.IDataProviderInvoker, GarriNia")]
		global::System.Collections.ICollection GetItems ();

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("a", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetA_Ljava_lang_Object_Handler:App.Interop.IDataProviderInvoker, GarriNia")]
		global::Java.Lang.Object Transform (global::Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.Object']]"
		[Register ("a", "(Ljava/lang/Object;Ljava/lang/Object;)Z", "GetA_Ljava_lang_Object_Ljava_lang_Object_Handler:App.Interop.IDataProviderInvoker, GarriNia")]
		bool Matches (global::Java.Lang.Object p0, global::Java.Lang.Object p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='bo.app']/interface[@name='t']/method[@name='b' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("b", "(Ljava/lang/Object;)V", "GetB_Ljava_lang_Object_Handler:App.Interop.IDataProviderInvoker, GarriNia")]
		void Accept (global::Java.Lang.Object p0);
	}

}
