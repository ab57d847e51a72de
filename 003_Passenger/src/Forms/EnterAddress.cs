/*
 * Shows an address search screen that queries Google Places Autocomplete as the user types and
 * lists the predictions for selection. Show inflates the layout, wires the back button, text
 * watcher and list, then seeds a lookup with the current address during the pick-up step. Each
 * text edit calls AutoComplete, which clears the shared static SearchList, fetches predictions and
 * refills it, with a lookup counter discarding replies that arrive late. Tapping a row stores the
 * prediction's reference in the static Value before Application.ProcessStep(true) runs.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Passenger.Enums;
using Passenger.Utils;
using LanvoDex;

namespace Passenger.Forms
{
    public class EnterAddress
    {
        private Activity myActivity = Application.MyApplication;        
        /// <summary>
        /// Static, so results survive between screens; Show keeps an existing list and only
        /// replaces a null one.
        /// </summary>
        public static List<GooglePlacesItem> SearchList = new List<GooglePlacesItem>();
        /// <summary>
        /// Reads SearchList through a lambda, so it always sees the current list, but rows only
        /// refresh when Bind is called.
        /// </summary>
        public static GenericAdapter<GooglePlacesItem> myGenericAdapter;
        public static String Value;
        /// <summary>
        /// Static counter shared by every instance; each AutoComplete call takes the next number,
        /// and only the holder of the newest one may fill SearchList.
        /// </summary>
        private static int myLookupNo;

        protected ImageView imgHeaderBar;
        protected Button btnBack;
        protected ImageView imgLogo;
        protected TextView lblTitle;

        protected LinearLayout llSearch;
        protected EditText txtSearch;
        protected TextView lblRecentSearch;
        protected ListView lvSearch;
        protected TextView searchNoResultsText;

        protected TextView txtVersion;

        public void Show()
        {
            // Must run first: every control field is null until BindControls looks it up in the
            // freshly set layout.
            BindControls();          
            
            txtVersion.Text = Application.VersionLabel;            
            searchNoResultsText.Visibility = ViewStates.Gone;
            if (SearchList == null)
                SearchList = new List<GooglePlacesItem>();

            if (AppInfo.CurrentStep == PassengerStep.PickUpAddress)
            {
                // The prefix differs by step, so the same layout serves both pick-up and
                // destination entry.
                txtSearch.Hint = "EM " + txtSearch.Hint;
                Application.LogEvent("EM - EnterMap Loaded");
            }
            else
            {
                Application.LogEvent("ED - EnterDestination Loaded");
                txtSearch.Hint = "ED " + txtSearch.Hint;
            }

            if (AppInfo.IsSmallScreen())
            {
                imgHeaderBar.LayoutParameters.Height = 55;
            }

            btnBack.Click += (c, e) =>
            {
                btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                Application.HideKeyboard(txtSearch);

                // With no next step recorded, the back button falls back to SelectDriverMap.
                if (AppInfo.NextStep == PassengerStep.NoAction)
                    AppInfo.NextStep = PassengerStep.SelectDriverMap;

                //Check if previous
                if (AppInfo.PreviousStep != PassengerStep.NoAction)
                {
                    AppInfo.ReturnToPreviousStep();
                    AppInfo.PreviousStep = PassengerStep.NoAction;
                }
                else
                    AppInfo.CurrentStep = AppInfo.NextStep;

                Application.DisplayStep();
            };

            txtSearch.AddTextChangedListener(new MyTextWatcher(this));

            myGenericAdapter = new GenericAdapter<GooglePlacesItem>(myActivity, Resource.Layout.listview_item_entertion, () => SearchList);

            lvSearch.Adapter = myGenericAdapter;
            lvSearch.ItemClick += (c, e) =>
            {
                lvSearch.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
                // The position indexes SearchList directly, which is valid because the adapter
                // draws its rows from that same list.
                GooglePlacesItem place = SearchList[e.Position];
                Application.HideKeyboard(txtSearch);
                Value = place.Prediction.reference;
                Application.ProcessStep(true);
            };

            lvSearch.Focusable = true;

            if (AppInfo.CurrentStep == PassengerStep.PickUpAddress)
            {
                // Seeds the list with suggestions for the current address without putting text in
                // the search box.
                AutoComplete(Application.CurrentAddress.Address);
            }

            txtSearch.RequestFocus();
            Application.ShowKeyboard(txtSearch);            
        }

        /// <summary>
        /// Derives from Java.Lang.Object because Android needs a Java peer to call ITextWatcher
        /// methods.
        /// </summary>
        protected class MyTextWatcher : Java.Lang.Object, ITextWatcher
        {
            EnterAddress myAddress;

            public MyTextWatcher(EnterAddress pAddress)
            {
                myAddress = pAddress;
            }

            public void AfterTextChanged(IEditable pEdt)
            {
                String searchValue = "";
                // A trimmed edit that ends up empty (for example "   ") starts no lookup, so the
                // previous results stay on screen.
                if (pEdt != null)
                {
                    searchValue = pEdt.ToString().Trim();
                }
                if (!StringUtils.IsNullOrEmpty(searchValue)) myAddress.AutoComplete(searchValue);
            }

            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            {
                //Nothing
            }

            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                //Nothing
            }
        }

        /// <summary>
        /// Runs on every text change, so several lookups can overlap; only the latest one adds to
        /// the shared SearchList when its response arrives. Since the method is async void, any
        /// error outside the try block goes unobserved by the caller.
        /// </summary>
        public async void AutoComplete(String pSearch)
        {
            // The list stays disabled until a reply adds rows, so stale rows can't be tapped
            // mid-lookup.
            lvSearch.Enabled = false;
            if (StringUtils.IsNullOrEmpty(pSearch))
            {
                lvSearch.Enabled = SearchList.Count > 0;
                return;
            }

            // URL-encodes the text for the query string; URLEncoder turns "Main St" into
            // "Main+St".
            pSearch = Java.Net.URLEncoder.Encode(pSearch, "utf-8");
            // Typing "a" then "ab" starts lookups 1 and 2; if reply 1 arrives after lookup 2
            // began, 1 != 2 and it is dropped.
            int lookupNo = ++myLookupNo;
            // Clearing before the request means a failed or dropped lookup leaves an empty,
            // disabled list.
            SearchList.Clear();
            lvSearch.ClearChoices();
            lvSearch.Invalidate();
            myGenericAdapter.Bind();

            // Google treats the radius as metres, so results are biased to about 5 km around the
            // current position.
            String url = String.Format(LanvoDex.GPS.MapHelper.WebHost("https://maps.googleapis.com/maps/api/place/autocomplete/json?input={0}&location={1},{2}&radius={3}&key={4}"),
                pSearch,
                Application.CurrentAddress.Latitude,
                Application.CurrentAddress.Longitude,
                5000,
                "YOUR_GOOGLE_API_KEY" ); 

            using (var httpClient = new HttpClient())
            {
                // Any failure in the request or parsing is swallowed, leaving the list as cleared
                // above.
                try
                {
                    var googleJson = await httpClient.GetStringAsync(url);
                    // Checked before parsing, because a newer lookup may already own SearchList.
                    if (lookupNo != myLookupNo)
                        return;
                    var googlePlaces = JsonConvert.DeserializeObject<GooglePlaces>(googleJson);

                    foreach(GooglePlaces.Predictions p in googlePlaces.predictions)
                    {
                        // Keeps only the last three terms: a prediction with five terms loses its
                        // first two.
                        while(p.terms.Count > 3)
                            p.terms.RemoveAt(0);

                        GooglePlacesItem data = new GooglePlacesItem(p);
                        SearchList.Add(data);
                    }

                    if (SearchList.Count > 0)
                    {
                        lvSearch.Invalidate();
                        // Rebinding is skipped when nothing was found, since the list was already
                        // bound empty before the request.
                        myGenericAdapter.Bind();
                    }

                    lvSearch.Enabled = SearchList.Count > 0;
                }
                catch (Exception)
                {
                    //Do Nothing
                }
            }
        }

        #region BindControls
        private void BindControls()
        {
            // Replaces the whole activity content, so the lookups below must follow it.
            myActivity.SetContentView(Resource.Layout.EnterAddress);

            imgHeaderBar = myActivity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            imgLogo = myActivity.FindViewById<ImageView>(Resource.Id.imgLogo);
            btnBack = myActivity.FindViewById<Button>(Resource.Id.btnBack);
            lblTitle = myActivity.FindViewById<TextView>(Resource.Id.lblTitle);

            llSearch = myActivity.FindViewById<LinearLayout>(Resource.Id.llSearch);
            txtSearch = myActivity.FindViewById<EditText>(Resource.Id.txtSearch);
            lblRecentSearch = myActivity.FindViewById<TextView>(Resource.Id.lblRecentSearch);
            lvSearch = myActivity.FindViewById<ListView>(Resource.Id.lvSearch);
            searchNoResultsText = myActivity.FindViewById<TextView>(Resource.Id.searchNoResultsText);

            txtVersion = myActivity.FindViewById<TextView>(Resource.Id.txtVersion);

            // Fills the logo and title views found above.
            Application.SetAppTitle(imgLogo, lblTitle); 
        }
        #endregion
    }
}
