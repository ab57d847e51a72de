using Passenger.Enums;
using Passenger.Utils;
using Xunit;

namespace Passenger.Tests
{
	public class StepTests
	{
		// Back goes through Application.ProcessStep (joined to PassengerProcess.EntryPointAsync) and
		// AppInfo.ReturnToPreviousStep; AppStartUp shows nothing.
		[Fact]
		public void BackReturnsToThePreviousStep ()
		{
			AppInfo.CurrentStep = PassengerStep.AppStartUp;
			AppInfo.CurrentStep = PassengerStep.PricingInfo;
			try {
				Application.ProcessStep (false);
				Assert.Equal (PassengerStep.AppStartUp, AppInfo.CurrentStep);
			} finally {
				AppInfo.CurrentStep = PassengerStep.AppStartUp;
				AppInfo.PreviousStep = PassengerStep.NoAction;
			}
		}
	}
}
