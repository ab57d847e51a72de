namespace TalraTix
{
	/// <summary>
	/// A phone of the passenger; sign-in sends an empty list of them.
	/// </summary>
	public class RidePhone
	{
	}
}
