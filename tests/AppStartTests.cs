using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Host;
using Xunit;

namespace Passenger.Tests
{
	public class AppStartTests
	{
		[Fact]
		public async Task FirstRunShowsTheNewPassengerScreenAndItsControlsReachTheCode ()
		{
			await using (var app = await AppHost.Start ()) {
				// The screen has no e-mail yet, but on a first run the phone field is already
				// filled in.
				app.Until ("#editTextEMail");
				Assert.Contains ("EditText #editTextPhone \"3035550100\"", app.Screen);
				app.Device.Type ("editTextEMail", "not-an-email");
				app.Device.Tap ("imageButtonLogin");
				// A malformed e-mail keeps this screen and marks the field with an error.
				Assert.Contains ("#editTextEMail \"not-an-email\" error", app.Screen);
			}
		}

		// Every layout inflates, and each view id it names is a Resource.Id that FindViewById finds in it.
		[Fact]
		public async Task EveryLayoutInflatesWithItsIds ()
		{
			await using (var app = await AppHost.Start ()) {
				var res = app.Device.Res;
				foreach (var layout in app.App.GetType ("Passenger.Resource+Layout").GetFields ()) {
					var xml = XDocument.Load (Path.Combine (res.Dir, "Resources", "layout", layout.Name + ".xml"));
					Android.Views.View root = null;
					// Views are inflated on the UI thread. Invoke returns after the lambda has
					// run, so root is set when it is read below.
					app.Device.Ui.Invoke (() => root = res.Inflate ((int)layout.GetValue (null), app.Device.Activity, null));
					// Ids are written "@+id/name" or "@id/name"; only the part after '/' is looked
					// up in Resource.Id.
					foreach (var id in xml.Descendants ().Select (e => (string)e.Attribute (AppResources.A + "id")).Where (i => i != null))
						Assert.True (root.FindViewById (res.Id (id.Substring (id.IndexOf ('/') + 1))) != null, layout.Name + ": " + id);
				}
			}
		}
	}
}
