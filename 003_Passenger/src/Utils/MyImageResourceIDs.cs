using Android.Content.Res;
using Android.Graphics;


namespace Passenger.Utils {
	public static class MyImageResourceIDs
	{
		public static int[] NumbersImageResourceID;
		public static int[] LargeNumbersImageResourceID;
		public static int[] DriverPinRatingID;
		
		
		
		static MyImageResourceIDs ()
		{
			// The three arrays are filled once in the static constructor, before any member of the
			// class is first used, so callers can index them without null checks.
			LargeNumbersImageResourceID = new int[]{
			2130837652,
			2130837651,
			2130837653,
			2130837654,
			2130837655,
			2130837656,
			2130837657,
			2130837658,
			2130837659,
			2130837660,
			2130837661};
			
			// Each of the two number sets holds eleven entries and the pin set seven, so an index
			// must stay within those bounds or the lookup throws.
			NumbersImageResourceID = new int[]{
			2130837698,
			2130837697,
			2130837699,
			2130837700,
			2130837701,
			2130837702,
			2130837703,
			2130837704,
			2130837705,
			2130837706,
			2130837707};
			
			DriverPinRatingID = new int[]{
			2130837708,
			2130837709,
			2130837710,
			2130837711,
			2130837712,
			2130837713,
			2130837715};
		}
	}
}
