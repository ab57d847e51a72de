namespace TalraTix
{
	/// <summary>
	/// One band of the service fee: Fee applies to amounts from StartAmount to EndAmount.
	/// </summary>
	public class MelvaVoFee
	{
		public decimal StartAmount { get; set; }
		public decimal EndAmount { get; set; }
		public decimal Fee { get; set; }
	}
}
