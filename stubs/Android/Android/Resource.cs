// Stand-in for the platform resource ids of Android.Resource (Mono.Android).
namespace Android
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int Message = 16908299;
		}

		public partial class Style
		{
			public const int ThemeTranslucentNoTitleBar = 16973839, ThemeTranslucentNoTitleBarFullscreen = 16973840;
		}
	}
}
