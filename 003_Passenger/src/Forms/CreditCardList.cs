/*
 * Shows the profile's payment cards as a list, with an extra row at the end for adding a card.
 * Show loads the layout and finds its views, wires the back button, and makes sure one card is
 * marked default. It then turns each profile card into a ListItem and binds the list through
 * GenericAdapter. Tapping a row opens a CreditCard screen for that card's token, or for a new
 * empty card from the add row. Any exception inside Show is described by ExceptionLogging and
 * passed to MainFlow.Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LanvoDex;
using Passenger.Utils;
using TalraTix;

namespace Passenger.Forms
{
	public class CreditCardList
    {   
        /// <summary>
        /// One row's data, copied from a RideCard; FillView writes it into a creditcard_item view.
        /// </summary>
        public class ListItem : IViewFillable
        {
            public int ImageID{ get; set; }
            public string Name{ get; set; }
            public string CardNo{ get; set; }
            public bool AddCard{ get; set; }
            public bool DefaultCard{ get; set; }
            public bool CardExpired{ get; set; }
            public string CardToken{ get; set; }

            public void FillView(View v)
            {
                ImageView imgCC = v.FindViewById<ImageView>(Resource.Id.imgcardtypeitem);
                TextView txtName = v.FindViewById<TextView>(Resource.Id.txtNameitem);
                TextView txtCardDigits = v.FindViewById<TextView>(Resource.Id.txtCardDigits);
                TextView txtDefault = v.FindViewById<TextView>(Resource.Id.txtdefaultitem);

                imgCC.SetImageResource(ImageID);
                txtName.Text = Name;
                txtCardDigits.Text = CardNo;

                // The label follows the last matching check: add beats expired, and expired beats
                // default. A default card that is not expired keeps the label text from the
                // layout.
                if(!DefaultCard)
                {
                    txtDefault.Text = "";
                }
                if(CardExpired)
                {
                    txtDefault.Text = "(expired)";
                    txtDefault.SetTextColor(new Android.Graphics.Color(255, 0 ,0));
                }
                if(AddCard)
                {
                    txtDefault.Text = " + add";
                    txtDefault.SetTextColor(new Android.Graphics.Color(0, 0 ,0));
                    txtDefault.Gravity = GravityFlags.Left;
                }
            }
        }

        /// <summary>
        /// Built fresh on every Show. The adapter's lambda and the click handler both read it, so
        /// its order must match the rows on screen.
        /// </summary>
        public List<ListItem> MyCardList = null;
        public static GenericAdapter<ListItem> myGenericAdapter;

		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnBack;
		protected ImageView imgLogo;
		protected TextView lblTitle;
        protected TextView lblMessage;
        protected ListView lvDetails;
		protected TextView txtVersion;

		internal Activity myActivity = Application.MyApplication;
        public void Show()
        {
            try
            {

                myActivity.SetContentView(Resource.Layout.creditcardlist);
				imgHeaderBar = myActivity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
				llBack = myActivity.FindViewById<LinearLayout>(Resource.Id.llBack);
				btnBack = myActivity.FindViewById<Button>(Resource.Id.btnBack);
				imgLogo = myActivity.FindViewById<ImageView>(Resource.Id.imgLogo);
				lblTitle = myActivity.FindViewById<TextView>(Resource.Id.lblTitle);
                lblMessage = myActivity.FindViewById<TextView>(Resource.Id.lblMessage);
                lvDetails = myActivity.FindViewById<ListView>(Resource.Id.lvDetails);
				txtVersion = myActivity.FindViewById<TextView>(Resource.Id.txtVersion);
              
                Application.SetAppTitle(imgLogo, lblTitle);

                txtVersion.Text = Application.VersionLabel;


				btnBack.Click += (object sender, EventArgs e) => {
					btnBack.PerformHapticFeedback(FeedbackConstants.VirtualKey, FeedbackFlags.IgnoreGlobalSetting);
					Application.ProcessStep(false);
				};

                if (AppInfo.IsSmallScreen())
				{
					// Layout heights are in pixels, so this sets 55 px on small screens.
					imgHeaderBar.LayoutParameters.Height = 55;
                }

				MyCardList = new List<ListItem>();
                // Changes the shared profile itself and not just this screen: if cards exist but
                // none is default, the first card becomes the default.
                if (Application.MyProfile.CardList.Count > 0 && Application.MyProfile.CardList.FirstOrDefault(p => p.IsDefault) == null)
                {
                    Application.MyProfile.CardList[0].IsDefault=true;
                }
				// Only the first default-flagged card shows as default. If cards 2 and 3 are both
				// flagged, only row 2 gets DefaultCard true.
				bool hasDefaultCard=false;
				foreach(RideCard card in Application.MyProfile.CardList)
				{
					MyCardList.Add(new ListItem{
						ImageID = AppInfo.GetCardImage(card.CardType),
						Name = card.DisplayCardHolderName(),
						CardNo = card.CardNumberDisplay,
						CardExpired = card.CardExpired,
						DefaultCard = !hasDefaultCard && card.IsDefault,
						CardToken=card.CardToken
					});
					if(card.IsDefault)
						hasDefaultCard=true;
				}
					
				// The add row has no CardToken, so it stays null and ShowCardDetail opens a blank
				// card for it.
				MyCardList.Add(new ListItem{
					ImageID=AppInfo.GetCardImage("ADD"),
					AddCard=true
				});
				// The adapter gets a lambda rather than the list, so it reads whatever list
				// MyCardList holds at that moment.
				myGenericAdapter = new GenericAdapter<ListItem>(myActivity, Resource.Layout.creditcardlist_item, ()=>MyCardList, true);
                lvDetails.Adapter = myGenericAdapter;
                
                lvDetails.ItemClick +=(object sender, AdapterView.ItemClickEventArgs e) =>
                     {
						ListView objListView = sender as ListView;
						objListView.PerformHapticFeedback(FeedbackConstants.VirtualKey, FeedbackFlags.IgnoreGlobalSetting);
						// e.Position indexes MyCardList directly; the last position is the add
						// row.
						ListItem myItem=MyCardList[e.Position];
						ShowCardDetail(myItem.CardToken);
					};

				Application.LogEvent("Credit Card List loaded");
            }
			catch (Exception ex)
			{
				string sErrorDescription = ExceptionLogging.ErrorDescription( ex );
                MainFlow.Create("CreditCardList.Show", sErrorDescription);
			}

        }
	
		private void ShowCardDetail(string cardToken)
		{
			RideCard tapcard;
			// An empty or null token means the add row was tapped, so a new card is edited.
			if(StringUtils.IsNullOrEmpty(cardToken))
			{
				tapcard = new RideCard();
			}
			else
			{
				// Finds the card by exact token match; First throws if no card matches.
				tapcard = Application.MyProfile.CardList.First(p=>p.CardToken.Equals(cardToken));
			}
			CreditCard cc=new CreditCard(tapcard);
			cc.Show();
		}
    }
}
