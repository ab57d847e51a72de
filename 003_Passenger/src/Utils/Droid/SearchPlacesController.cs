namespace Passenger.Utils.Droid {
	public class SearchPlacesController
	{
		/// <summary>
		/// Every member has an empty body, and the size is always zero.
		/// </summary>
		public void addListItem(GooglePlaces pPlaces)
		{
		}

		public void clearList()
		{
		}

		public int getListSize()
		{
			return 0;
		}

		public void removeListItem(GooglePlaces pPlaces)
		{
		}
	}
}
