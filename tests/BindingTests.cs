using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using App.Interop;
using Com.Flurry.Android;
using Com.Garrinia;
using Com.Garrinia.Enums;
using Com.Garrinia.Events;
using Com.Garrinia.Models;
using Com.Garrinia.Models.Cards;
using Com.Garrinia.Models.Outgoing;
using Java.Interop;
using JavaSide;
using Xunit;

namespace Passenger.Tests
{
	// The Garrinia and Flurry bindings (J19, J20) through the JNI stand-in, and the JNI rules they rest on.
	[Collection ("Android stand-in")]
	public class BindingTests
	{
		/// <summary>
		/// Keeps every event in the order it was delivered. Deriving from Java.Lang.Object gives it
		/// a JNI handle the SDK can hold.
		/// </summary>
		class Subscriber : Java.Lang.Object, IEventSubscriber
		{
			public readonly List<Java.Lang.Object> Got = new List<Java.Lang.Object> ();
			public void Trigger (Java.Lang.Object eventMessage) { Got.Add (eventMessage); }
		}

		[Fact]
		public void J19_GarriniaSessionUserEventsAndPushReachTheSdk ()
		{
			var activity = new Android.App.Activity ();
			var g = Garrinia.GetInstance (activity);
			Assert.True (g.OpenSession (activity));
			// A second open for the same activity returns false.
			Assert.False (g.OpenSession (activity));
			var user = g.ChangeUser ("rider-19");
			Assert.True (user.SetEmail ("ana@example.org"));
			g.CurrentUser.SetCustomUserAttribute ("Tier", "VIP");
			Assert.True (g.LogCustomEvent ("Ride booked"));
			g.LogPurchase ("tip", 250);
			g.LogPurchase ("ride", "EUR", new Java.Math.BigDecimal ("12.50"));
			g.LogShare (SocialNetwork.Twitter);
			g.RegisterGarriniaGcmMessages ("push-19");
			g.LogPushNotificationOpened ("ride://offer/19");
			Assert.True (g.CloseSession (activity));

			var sdk = GarriniaJ.Instance;
			var u = sdk.Users ["rider-19"];
			// The wrapper returned by ChangeUser refers to the same Java object that the SDK keeps
			// for that user.
			Assert.Same (u, JavaVm.Deref (user.Handle));
			Assert.Equal ("ana@example.org", u.Email);
			Assert.Equal ("VIP", u.Attributes ["Tier"]);
			// Events are kept in call order. The BigDecimal keeps its two decimals, and the share
			// shows the Java constant name.
			Assert.Equal (new [] { "customEvent Ride booked", "purchase tip 250", "purchase ride EUR 12.50", "share TWITTER", "pushNotificationOpened ride://offer/19" }, u.Events);
			Assert.Equal ("push-19", sdk.PushRegistrationId);
			// CloseSession removes the activity's session.
			Assert.DoesNotContain (JavaVm.Deref (activity.Handle), sdk.Sessions);
		}

		[Fact]
		public void J20_FlurrySessionEventsErrorsAndUserDataReachTheAgent ()
		{
			var activity = new Android.App.Activity ();
			FlurryAgent.OnStartSession (activity, "KEY-20");
			FlurryAgent.SetUserId ("rider-20");
			FlurryAgent.SetAge (33);
			FlurryAgent.SetGender ((sbyte) 1);
			FlurryAgent.SetContinueSessionMillis (30000);
			FlurryAgent.LogEvent ("Search 20", new Dictionary<string, string> { { "from", "Airport" } }, true);
			FlurryAgent.EndTimedEvent ("Search 20");
			FlurryAgent.OnError ("E20", "boom", "Crash");
			Assert.StartsWith ("AND", FlurryAgent.PhoneId);
			Assert.Equal (FlurryAgentJ.AgentVersion, FlurryAgent.AgentVersion);
			Assert.False (FlurryAgent.ForbidPlaintextFallback);
			// Sessions outlive a single test, so the last one with this key is this test's.
			var session = FlurryAgentJ.Sessions.Last (s => s.Value == "KEY-20");
			Assert.Same (JavaVm.Deref (activity.Handle), session.Key);
			FlurryAgent.OnEndSession (activity);

			Assert.DoesNotContain (session, FlurryAgentJ.Sessions);
			var e = FlurryAgentJ.Events.Single (x => x.Name == "Search 20");
			Assert.Equal ("Airport", e.Parameters ["from"]);
			Assert.True (e.Timed && e.Ended);
			Assert.Contains (FlurryAgentJ.Errors, x => x.SequenceEqual (new [] { "E20", "boom", "Crash" }));
			// Each setting keeps its Java type: an int age, a byte gender and long milliseconds.
			Assert.Equal (new object [] { "rider-20", 33, (sbyte) 1, 30000L }, new [] { "UserId", "Age", "Gender", "ContinueSessionMillis" }.Select (k => FlurryAgentJ.Settings [k]));
		}

		[Fact]
		public void SubscribersHearFeedSlideupsAndFeedbackUntilRemoved ()
		{
			var g = Garrinia.GetInstance (new Android.App.Activity ());
			g.ChangeUser ("rider-feed");
			var sdkUser = GarriniaJ.Instance.Users ["rider-feed"];
			sdkUser.AddCard ("card-1");
			sdkUser.AddSlideup ("10% off");
			Subscriber feed = new Subscriber (), slideups = new Subscriber (), ok = new Subscriber (), failed = new Subscriber ();
			g.SubscribeToFeedUpdates (feed);
			g.SubscribeToNewSlideups (slideups);
			g.SubscribeToFeedbackRequestEvents (ok, failed);

			g.LogFeedCardImpression ("card-1");
			g.RequestFeedRefreshFromCache ();
			// Got holds base Java objects; JavaCast gives back the event type.
			var f = feed.Got.Single ().JavaCast<FeedUpdatedEvent> ();
			// The impression logged first leaves no unread card, and the refresh from cache is
			// flagged as offline.
			Assert.Equal (("rider-feed", 1, 0, true), (f.UserId, f.CardCount, f.UnreadCardCount, f.IsFromOfflineStorage));
			Assert.IsType<Card> (f.FeedCards [0]);
			g.RequestSlideupRefresh ();
			var s = slideups.Got.Single ().JavaCast<SlideupEvent> ();
			Assert.Equal ("rider-feed", s.UserId);
			Assert.NotNull (s.Slideup);

			Assert.True (g.SubmitFeedback ("ana@example.org", "Great driver", false));
			// An empty message returns false and goes to the failure subscriber instead.
			Assert.False (g.SubmitFeedback ("ana@example.org", "", true));
			var sent = ok.Got.Single ().JavaCast<SubmitFeedbackSucceeded> ().Feedback;
			Assert.Equal (("Great driver", "ana@example.org", false), (sent.Message, sent.ReplyToEmail, sent.IsReportingABug));
			var refused = failed.Got.Single ().JavaCast<SubmitFeedbackFailed> ();
			Assert.NotNull (refused.Error);
			Assert.True (refused.Feedback.IsReportingABug);

			g.RemoveSingleSubscription (feed, Java.Lang.Class.FromType (typeof (FeedUpdatedEvent)));
			g.RequestFeedRefresh ();
			// Only the feed subscription was removed, so the later refresh adds nothing.
			Assert.Single (feed.Got);
		}

		[Fact]
		public void EnumsFollowJavaDeclarationOrderAndExactNames ()
		{
			Assert.Equal ("JANUARY FEBRUARY MARCH APRIL MAY JUNE JULY AUGUST SEPTEMBER OCTOBER NOVEMBER DECEMBER", string.Join (" ", Month.Values ().Select (m => m.ToString ())));
			// Each read makes a new wrapper, so enums must be compared with Equals, not by
			// reference.
			Assert.NotSame (Month.April, Month.April);
			Assert.Equal (Month.April, Month.ValueOf ("APRIL"));
			// Value is the position in declaration order, counting from 0.
			Assert.Equal (3, Month.April.Value);
			// ValueOf takes the exact constant name, and case counts.
			Assert.Throws<Java.Lang.IllegalArgumentException> (() => Month.ValueOf ("April"));
			Assert.Throws<Java.Lang.NullPointerException> (() => SlideupPriority.ValueOf (null));
			Assert.Equal (Priority.Critical, Priority.Values () [3]);
			// The Java constant for Append is named "c".
			Assert.Equal (AccessMode.Append, AccessMode.ValueOf ("c"));
			// For JSON the name is lower case, unlike ToString, which gave "TWITTER" above.
			Assert.Equal ("google", ((IPutIntoJson) SocialNetwork.Google).ForJsonPut ().ToString ());
		}

		[Fact]
		public void ModelsPutTheirFieldsIntoJsonAndNullsPassBothWays ()
		{
			var gcm = new GcmMessage ("Ride", "Driver is near", null, new Java.Lang.Integer (7));
			// A null field is written as JSON null, not left out.
			Assert.Equal ("{\"title\":\"Ride\",\"content\":\"Driver is near\",\"extras\":null,\"notification_id\":7}", gcm.ForJsonPut ().ToString ());
			var fb = new FacebookUser ("fb1", "Ana", null, null, null, "Lisbon", null, null, new List<string> { "taxis" }, null);
			Assert.Equal ("[\"taxis\"]", System.Text.Json.JsonDocument.Parse (fb.ForJsonPut ().ToString ()).RootElement.GetProperty ("likes").GetRawText ());
			Assert.Equal ("Lisbon", ((IPutIntoJson) fb).ForJsonPut ().JavaCast<Org.Json.JSONObject> ().OptString ("city"));

			var e = new FeedUpdatedEvent (null, null, false, 0, 0);
			Assert.Null (e.FeedCards);
			Assert.Null (e.UserId);
			Assert.Equal (0, e.CardCount);
			var g = Garrinia.GetInstance (new Android.App.Activity ());
			// A null event name returns false rather than throwing.
			Assert.False (g.LogCustomEvent (null));
			// ChangeUser(null) keeps the current user and returns it.
			Assert.Same (JavaVm.Deref (g.CurrentUser.Handle), JavaVm.Deref (g.ChangeUser (null).Handle));
			Assert.Equal (IntPtr.Zero, JNIEnv.ToLocalJniHandle (null));
		}

		[Fact]
		public void MethodIdsAreLookedUpOnceAndAWrongSignatureFails ()
		{
			var g = Garrinia.GetInstance (new Android.App.Activity ());
			g.LogFeedDisplayed ();
			// Lookups is counted for the whole process. Tests in this collection run one at a
			// time, so only these calls add to it.
			int before = JavaVm.Lookups;
			g.LogFeedDisplayed ();
			FlurryAgent.OnPageView ();
			FlurryAgent.OnPageView ();
			// Only the first OnPageView looks its method up; the repeat calls and the second
			// LogFeedDisplayed reuse cached ids.
			Assert.Equal (before + 1, JavaVm.Lookups);

			IntPtr cls = JNIEnv.FindClass ("com/garrinia/Garrinia");
			// A method id matches the full signature, including the return type.
			Assert.Throws<Java.Lang.NoSuchMethodError> (() => JNIEnv.GetMethodID (cls, "logCustomEvent", "(Ljava/lang/String;)V"));
			// A static lookup does not find an instance method.
			Assert.Throws<Java.Lang.NoSuchMethodError> (() => JNIEnv.GetStaticMethodID (cls, "logCustomEvent", "(Ljava/lang/String;)Z"));
			Assert.Throws<Java.Lang.NoSuchFieldError> (() => JNIEnv.GetStaticFieldID (JNIEnv.FindClass ("com/garrinia/enums/Month"), "APRIL", "Lcom/garrinia/enums/SocialNetwork;"));
			Assert.Throws<Java.Lang.ClassNotFoundException> (() => JNIEnv.FindClass ("com/garrinia/Garinia"));
			IntPtr id = JNIEnv.GetMethodID (cls, "logCustomEvent", "(Ljava/lang/String;)Z");
			// An argument whose type does not fit the signature fails the call.
			Assert.Throws<Java.Lang.Error> (() => JNIEnv.CallBooleanMethod (g.Handle, id, new JValue (5)));
			Assert.Throws<InvalidCastException> (() => Month.April.JavaCast<SocialNetwork> ());
		}
	}
}
