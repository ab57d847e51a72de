// Stand-in for Android.Views.InputMethods.InputMethodManager (Mono.Android): the soft keyboard's state.
using System;
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
	[Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
	[Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	public class InputMethodManager : Java.Lang.Object
	{
		public bool KeyboardShown { get; private set; }
		public bool ShowSoftInput (View view, ShowFlags flags) { KeyboardShown = true; return true; }
		/// <summary>
		/// Both flag sets are ignored in this stub.
		/// </summary>
		public void ToggleSoftInput (ShowFlags showFlags, HideSoftInputFlags hideFlags) { KeyboardShown = !KeyboardShown; }
		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags) { var was = KeyboardShown; KeyboardShown = false; return was; }
	}
}
