using System.Threading.Tasks;
using Xunit;

namespace Passenger.Tests
{
	public class AppStartTests
	{
		[Fact]
		public async Task FirstRunShowsTheNewPassengerScreenAndItsControlsReachTheCode ()
		{
			await using (var app = await AppHost.Start ()) {
				app.Until ("#editTextEMail");
				Assert.Contains ("EditText #editTextPhone \"3035550100\"", app.Screen);
				app.Device.Type ("editTextEMail", "not-an-email");
				app.Device.Tap ("imageButtonLogin");
				Assert.Contains ("#editTextEMail \"not-an-email\" error", app.Screen);
			}
		}
	}
}
