// Stand-in for Android.Telephony.TelephonyManager (Mono.Android): the SIM and line from the device settings.
using Android.Host;

namespace Android.Telephony
{
	public class TelephonyManager : Java.Lang.Object
	{
		static DeviceSettings S { get { return Device.Current.Settings; } }
		public string Line1Number { get { return S.PhoneNumber; } }
		public string NetworkOperatorName { get { return S.Carrier; } }
		public string SimSerialNumber { get { return S.SimSerial; } }
	}
}
