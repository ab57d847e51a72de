/*
 * Shows a full-screen, non-cancelable dialog that lists the profile's saved cards followed by one
 * extra row for adding a card. Show must run setupButtons first so the inflated layout and its
 * child views exist before the dialog and InitData use them. LoadCardList rebuilds the static
 * MyCardList from the profile and the current reservation, and the adapter reads that same list
 * through a delegate. Tapping a card row copies its token into the reservation, advances the step
 * and closes the dialog. Tapping the add row opens AddUpdateCreditCard instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Util;

using LanvoDex;
using TalraTix;
using Passenger.Utils;

namespace Passenger.Views
{
	public class SelectCard
	{
		
		public class ListItem : IViewFillable
		{
			public int ImageID { get; set; }
			public string Name { get; set; }
			public string CardNo { get; set; }
			public bool AddCard { get; set; }
			public bool Selected { get; set; }
			public string CardToken { get; set; }
			
			/// <summary>
			/// Binds one row. The tick image is hidden for unselected rows, and the header text is
			/// cleared for every row.
			/// </summary>
			public void FillView (View v)
			{
				ImageView img = v.FindViewById<ImageView> (Resource.Id.img);
				img.SetImageResource (ImageID);

				TextView name = v.FindViewById<TextView> (Resource.Id.name);
				name.Text = this.Name;
				
				TextView cardNo = v.FindViewById<TextView> (Resource.Id.text);
				cardNo.Text = CardNo;
				
				ImageView img2 = v.FindViewById<ImageView> (Resource.Id.tick);
				if (!Selected) {
					img2.Visibility = ViewStates.Gone;	
				}
				
				TextView header = v.FindViewById<TextView> (Resource.Id.header);
				header.Text = "";
				if (AddCard) {
					header.Text = "";
					header.SetTextColor (new Android.Graphics.Color (0, 0, 0));
					header.Gravity = GravityFlags.Left;
				}
			}
		}
		

		/// <summary>
		/// Static, so the latest InitData call replaces the list that every adapter delegate and
		/// click handler reads.
		/// </summary>
		public static List <ListItem> MyCardList;
		Dialog dialog;
		
		public static GenericAdapter <SelectCard.ListItem> myGenericAdapter;
		
		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnBack;
		protected ImageView imgLogo;
		protected TextView lblTitle;
		protected TextView lblMessage;
		protected ListView lvDetails;
		protected TextView txtVersion;
		internal Activity instance = Application.MyApplication;
		
		protected View MyView;
		
		
		
		public void Show ()
		{	
			setupButtons();
			
			Application.LogEvent ("SelectCard");
			
			dialog = new Dialog (instance, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			dialog.SetContentView (MyView);	
			// With the dialog non-cancelable, the back key does not close it; only btnBack or
			// choosing a card does.
			dialog.SetCancelable (false);	
			dialog.Show ();
			
			txtVersion.Text = Application.VersionLabel;
			
			InitData();
			
			
			lvDetails.ItemClick += delegate(object sender, Android.Widget.AdapterView.ItemClickEventArgs e) {
				
				ListView lv = sender as ListView;
				lv.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				// Row positions match MyCardList order because the adapter returns this list. For
				// example, with two cards, positions 0 and 1 are cards and position 2 is the add
				// row.
				ListItem MyItem = MyCardList[e.Position];
				
				if(MyItem.AddCard == true){
					
					
					var addUpdateCard = new AddUpdateCreditCard(this);
					
					addUpdateCard.Show();
					
					return;
					
				}else{
					
					// Only the token of the reservation's existing CCard object is changed; the
					// object itself is not replaced.
					Application.CurrentReservation.CCard.CardToken = MyItem.CardToken;
					Application.DisplayStep ();
					
					dialog.Dismiss ();

				}
	
			};
			
			btnBack.Click += delegate {	
				btnBack.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				dialog.Dismiss ();
			};
			
			if (AppInfo.IsSmallScreen ()) {
				// Height is set in raw pixels, not density-independent units.
				imgHeaderBar.LayoutParameters.Height = 55;
			}
			
		}
		
		
		
		public void InitData()
		{
			
			LoadCardList();
			
			// The delegate returns MyCardList, so the adapter reads the list that LoadCardList has
			// just built.
			myGenericAdapter = new GenericAdapter<SelectCard.ListItem>(instance, Resource.Layout.card_listitem, delegate
				{
					return MyCardList;
				}, true);
			
			lvDetails.Adapter = myGenericAdapter;
			lvDetails.InvalidateViews();
			
		}
		
		
		
		void LoadCardList()
		{
			
			RideCard defCard;
			
			MyCardList = new List <ListItem>();
			
			// Ensures at least one default card: if cards exist but none is flagged, the first one
			// is marked default on the profile itself.
			if(Application.MyProfile.CardList.Count > 0)
			{
				
				if(Application.MyProfile.CardList.FirstOrDefault(c=>c.IsDefault == true) == null)
				{
					
					Application.MyProfile.CardList[0].IsDefault = true;
					
				}
				
			}
			
			// Fills the reservation's card from the profile default only when it has no card or an
			// empty token, so a card chosen earlier is kept.
			if(Application.CurrentReservation.CCard == null || StringUtils.IsNullOrEmpty(Application.CurrentReservation.CCard.CardToken))
			{
				
				defCard = Application.MyProfile.GetDefaultCard();
				
				if(defCard != null)
				{
					
					Application.CurrentReservation.CCard = defCard;
					
				}
				
			}
			
			foreach (var MyCard in Application.MyProfile.CardList) {
				
				MyCardList.Add (new SelectCard.ListItem()
                {
					ImageID = AppInfo.GetCardImage(MyCard.CardType),
					Name = MyCard.DisplayCardHolderName(),
                    CardNo = MyCard.CardNumberDisplay,
                    CardToken = MyCard.CardToken,
                    Selected = Application.CurrentReservation.CCard.CardToken.Equals(MyCard.CardToken)
                });
				
			}
			
			// Appended after the loop so the add row is always last; its Name and CardNo stay
			// null.
			MyCardList.Add (new SelectCard.ListItem()
            {
				ImageID = AppInfo.GetCardImage("ADD"),
                AddCard = true
            });
			
		}
		

		
		void setupButtons ()
		{
			LayoutInflater inflater = LayoutInflater.From (instance);
			// Inflated with no parent, so the dialog's SetContentView attaches it later.
			MyView = inflater.Inflate (Resource.Layout.createcard, null);
			imgHeaderBar = MyView.FindViewById<ImageView> (Resource.Id.imageHeaderBar);
			llBack = MyView.FindViewById<LinearLayout>(Resource.Id.llBack);	
			btnBack = MyView.FindViewById<Button>(Resource.Id.btnBack);	
			imgLogo = MyView.FindViewById<ImageView>(Resource.Id.imgLogo);
			lblTitle = MyView.FindViewById<TextView>(Resource.Id.lblTitle);
			Application.SetAppTitle(imgLogo, lblTitle);
			lblMessage = MyView.FindViewById<TextView> (Resource.Id.TextView01);
			lblMessage.Text = "Please Select or Add A Credit or Debit Card.";
			lvDetails = MyView.FindViewById<ListView>(Resource.Id.lv1);
			txtVersion = MyView.FindViewById<TextView> (Resource.Id.txtVersion);
		}	


	}
}
