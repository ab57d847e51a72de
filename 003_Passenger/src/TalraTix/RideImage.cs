namespace TalraTix
{
	public class RideImage
	{
		public string PictureURL { get; set; }
		/// <summary>
		/// Kept as a string; nothing here parses it.
		/// </summary>
		public string PictureModifiedDate { get; set; }
	}
}
