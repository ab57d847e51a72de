using System.Collections.Generic;

using Android.Content;
using Android.Widget;
using Android.Views;
using Android.App;


namespace Passenger.Utils.Droid {
	/// <summary>
	/// Each cell is inflated from the layout resource given to the constructor.
	/// </summary>
	public class SearchPlacesAdapter : ArrayAdapter<GooglePlaces>
	{
		List<GooglePlaces> itemList = new List<GooglePlaces>();
		Context ctx;
		int layoutResourceId;
	
		public SearchPlacesAdapter(Context pContext, int pResourceID, List<GooglePlaces> pList)
								  : base(pContext, pResourceID, pList)
		{
			this.ctx = pContext;
			// The adapter keeps the list passed in, so changes the caller makes to that list are
			// seen here too.
			this.itemList = pList;
			this.layoutResourceId = pResourceID;
		}
		
		private class ViewHolder
		{
			TextView name;
			TextView displayText;

			public TextView Name
			{
				get { return name; }
				set { name = value; }
			}

			public TextView DisplayText
			{
				get { return displayText; }
				set { displayText = value; }
			}
		}
	
		public View getView(int position, View convertView, ViewGroup parent)
		{
			View cellView = convertView;
			// An existing cell is reused as it stands, and a new one is inflated only when no
			// recycled view is given.
			if (cellView == null) {
				cellView = ((Activity)this.ctx).LayoutInflater.Inflate(layoutResourceId, parent, false);
			}					
			return cellView;
		}

	}
}
