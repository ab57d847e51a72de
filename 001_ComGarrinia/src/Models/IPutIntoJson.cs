using System;
using Android.Runtime;

namespace Com.Garrinia.Models {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.garrinia.models']/interface[@name='IPutIntoJson']"
	[global::Android.Runtime.Register ("com/garrinia/models/IPutIntoJson", "", "Com.Garrinia.Models.IPutIntoJsonInvoker")]
	public interface IPutIntoJson : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garrinia.models']/interface[@name='IPutIntoJson']/method[@name='forJsonPut' and count(parameter)=0]"
		[Register ("forJsonPut", "()Ljava/lang/Object;", "GetForJsonPutHandler:Com.Garrinia.Models.IPutIntoJsonInvoker, GarriNia")]
		global::Java.Lang.Object ForJsonPut ();
	}

}
