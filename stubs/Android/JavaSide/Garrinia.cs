// Stand-in for the Java side of the Garrinia SDK (com/garrinia/*, bo/app/*): keeps sessions, users, events, push ids, subscriptions and feedback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JavaSide
{
	/// <summary>
	/// Imitates the Java side of an analytics SDK by registering its interfaces, enums, JSON model
	/// records, event classes, user class and main class with JavaVm, backing each with C# state.
	/// Calling getInstance creates the single GarriniaJ the first time and gives it an anonymous
	/// current user; changeUser with an id switches to that id's user, reusing the one kept in
	/// Users. Log calls append "kind value..." lines to the current user's Events. Subscribe calls
	/// store class and subscriber pairs, and Publish calls trigger on those pairs when a feed
	/// refresh, a slideup refresh or feedback submission builds an event. Record, FeedEvent and the
	/// slideup refresh read CurrentUser, which only getInstance sets.
	/// </summary>
	public sealed class GarriniaUserJ : JRecord
	{
		public string UserId { get { return (string) this ["userId"]; } }
		public string Email { get { return (string) this ["email"]; } }
		public readonly Dictionary<string, string> Attributes = new Dictionary<string, string> ();
		// What the app logged for this user, as "kind value..." lines.
		public readonly List<string> Events = new List<string> ();
		public readonly List<JRecord> Cards = new List<JRecord> ();
		public readonly List<JRecord> Slideups = new List<JRecord> ();

		// A news-feed card for this user, as the service would send one.
		public JRecord AddCard (string id)
		{
			var c = (JRecord) JavaVm.Find ("com/garrinia/models/cards/Card").New ();
			c ["id"] = id;
			c ["viewed"] = false;
			lock (Cards)
				Cards.Add (c);
			return c;
		}

		public JRecord AddSlideup (string message)
		{
			var s = (JRecord) JavaVm.Find ("com/garrinia/models/Slideup").New ();
			s ["message"] = message;
			lock (Slideups)
				Slideups.Add (s);
			return s;
		}
	}

	public sealed class GarriniaJ : JObject
	{
		// One instance per application.
		public static GarriniaJ Instance;
		public readonly List<JObject> Sessions = new List<JObject> ();
		public readonly Dictionary<string, GarriniaUserJ> Users = new Dictionary<string, GarriniaUserJ> ();
		public GarriniaUserJ CurrentUser;
		public string PushRegistrationId;
		public readonly List<string> Images = new List<string> ();
		public readonly List<JRecord> Feedback = new List<JRecord> ();
		public readonly List<KeyValuePair<JClass, JObject>> Subscriptions = new List<KeyValuePair<JClass, JObject>> ();

		internal GarriniaUserJ User (string id)
		{
			lock (Users) {
				if (id == null || !Users.TryGetValue (id, out var u)) {
					u = (GarriniaUserJ) JavaVm.Find ("com/garrinia/GarriniaUser").New ();
					u ["userId"] = id;
					if (id != null)
						Users [id] = u;
				}
				return u;
			}
		}

		internal bool Record (object value, params object[] kind)
		{
			if (value == null)
				return false;
			lock (CurrentUser.Events)
				CurrentUser.Events.Add (string.Join (" ", kind.Select (k => k?.ToString ())));
			return true;
		}

		internal void Subscribe (string eventClass, JObject subscriber)
		{
			lock (Subscriptions)
				Subscriptions.Add (new KeyValuePair<JClass, JObject> (JavaVm.Find (eventClass), subscriber));
		}

		// Hands an event to each subscriber of its class through IEventSubscriber.trigger.
		internal void Publish (JRecord e)
		{
			List<JObject> subs;
			lock (Subscriptions)
				subs = Subscriptions.Where (p => p.Key == e.Class).Select (p => p.Value).ToList ();
			foreach (var s in subs)
				JavaVm.CallVirtual (s, "trigger", "(Ljava/lang/Object;)V", e);
		}

		internal JRecord FeedEvent (bool offline)
		{
			var e = (JRecord) JavaVm.Find ("com/garrinia/events/FeedUpdatedEvent").New ();
			List<JRecord> cards;
			lock (CurrentUser.Cards)
				cards = CurrentUser.Cards.ToList ();
			e ["feedCards"] = JavaVm.ToJava (cards);
			e ["userId"] = CurrentUser.UserId;
			e ["fromOfflineStorage"] = offline;
			e ["unreadCardCount"] = cards.Count (c => !(bool) c ["viewed"]);
			e ["lastUpdated"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
			return e;
		}
	}

	public static partial class JavaVm
	{
		const string Subscriber = "Lcom/garrinia/events/IEventSubscriber;";

		static JRecord NewRecord (string cls, params object[] namesAndValues)
		{
			var r = (JRecord) Find (cls).New ();
			for (int i = 0; i < namesAndValues.Length; i += 2)
				r [(string) namesAndValues [i]] = namesAndValues [i + 1];
			return r;
		}

		// A constructor that keeps its arguments under the given names.
		static Body Keep (params string[] names) => (s, a) => {
			for (int i = 0; i < names.Length; i++)
				((JRecord) s) [names [i]] = a [i];
			return null;
		};

		static JClass Model (string name, string ctorSig, params string[] names)
		{
			var c = Define (name, "java/lang/Object", () => new JRecord (), "com/garrinia/models/IPutIntoJson");
			if (ctorSig != null)
				c.Method ("<init>", ctorSig, Keep (names));
			c.Method ("forJsonPut", "()Lorg/json/JSONObject;", (s, a) => ((JRecord) s).ToJson ())
				.Method ("forJsonPut", "()Ljava/lang/Object;", (s, a) => ((JRecord) s).ToJson ());
			return c;
		}

		static void DefineGarrinia ()
		{
			Interface ("com/garrinia/events/IEventSubscriber").Method ("trigger", "(Ljava/lang/Object;)V", null);
			Interface ("com/garrinia/models/IPutIntoJson").Method ("forJsonPut", "()Ljava/lang/Object;", null);
			Interface ("bo/app/t")
				.Method ("a", "()Ljava/util/Collection;", null)
				.Method ("a", "(Ljava/lang/Object;)Ljava/lang/Object;", null)
				.Method ("a", "(Ljava/lang/Object;Ljava/lang/Object;)Z", null)
				.Method ("b", "(Ljava/lang/Object;)V", null);

			Enum ("com/garrinia/enums/SocialNetwork", new [] { "FACEBOOK", "GOOGLE", "TWITTER" }, "com/garrinia/models/IPutIntoJson")
				.Method ("forJsonPut", "()Ljava/lang/String;", (s, a) => Plain (s))
				.Method ("forJsonPut", "()Ljava/lang/Object;", (s, a) => Plain (s));
			Enum ("com/garrinia/enums/SlideupPriority", new [] { "IMMEDIATE", "QUEUE" });
			Enum ("com/garrinia/enums/SlideupType", new [] { "FEED" });
			// getValue gives the java.util.Calendar month number.
			Enum ("com/garrinia/enums/Month", new [] { "JANUARY", "FEBRUARY", "MARCH", "APRIL", "MAY", "JUNE", "JULY", "AUGUST", "SEPTEMBER", "OCTOBER", "NOVEMBER", "DECEMBER" })
				.Method ("getValue", "()I", (s, a) => ((JEnum) s).Ordinal);
			Enum ("com/garrinia/enums/Gender", new [] { "MALE", "FEMALE" });
			Enum ("bo/app/e", new [] { "a", "b" });
			Enum ("bo/app/h", new [] { "a", "b", "c", "d" });
			Enum ("bo/app/n", new [] { "a", "b", "c" });

			// bo.app.c opens a stream on a local file.
			Define ("bo/app/c").Method ("a", "(Ljava/lang/String;Ljava/lang/Object;)Ljava/io/InputStream;", (s, a) => {
				var st = (JStream) Find ("java/io/InputStream").New ();
				st.Input = File.OpenRead ((string) a [0]);
				return st;
			});

			Model ("com/garrinia/models/GcmMessage", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Integer;)V", "title", "content", "extras", "notification_id");
			Model ("com/garrinia/models/outgoing/Environment", "(Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;)V", "app_version", "android_version", "model", "carrier");
			Model ("com/garrinia/models/outgoing/FacebookUser", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lcom/garrinia/enums/Gender;Ljava/lang/Integer;Ljava/util/Collection;Ljava/lang/String;)V",
				"facebook_id", "first_name", "last_name", "email", "bio", "city", "gender", "friends_count", "likes", "birthday");
			Model ("com/garrinia/models/outgoing/Feedback", null)
				.Method ("isReportingABug", "()Z", (s, a) => (bool) ((JRecord) s) ["is_bug"])
				.Method ("getMessage", "()Ljava/lang/String;", Get ("message"))
				.Method ("getReplyToEmail", "()Ljava/lang/String;", Get ("reply_to"));
			Define ("com/garrinia/models/cards/Card", "java/lang/Object", () => new JRecord ());
			Define ("com/garrinia/models/Slideup", "java/lang/Object", () => new JRecord ());
			Define ("com/garrinia/models/ResponseError", "java/lang/Object", () => new JRecord ());

			Define ("com/garrinia/events/FeedUpdatedEvent", "java/lang/Object", () => new JRecord ())
				.Method ("<init>", "(Ljava/util/List;Ljava/lang/String;ZIJ)V", Keep ("feedCards", "userId", "fromOfflineStorage", "unreadCardCount", "lastUpdated"))
				.Method ("getCardCount", "()I", (s, a) => ((JList) ((JRecord) s) ["feedCards"])?.Items.Count ?? 0)
				.Method ("getFeedCards", "()Ljava/util/List;", Get ("feedCards"))
				.Method ("isFromOfflineStorage", "()Z", Get ("fromOfflineStorage"))
				.Method ("getUnreadCardCount", "()I", Get ("unreadCardCount"))
				.Method ("getUserId", "()Ljava/lang/String;", Get ("userId"))
				.Method ("lastUpdatedInSecondsFromEpoch", "()J", Get ("lastUpdated"));
			Define ("com/garrinia/events/SlideupEvent", "java/lang/Object", () => new JRecord ())
				.Method ("<init>", "(Lcom/garrinia/models/Slideup;Ljava/lang/String;)V", Keep ("slideup", "userId"))
				.Method ("getSlideup", "()Lcom/garrinia/models/Slideup;", Get ("slideup"))
				.Method ("getUserId", "()Ljava/lang/String;", Get ("userId"));
			Define ("com/garrinia/events/SubmitFeedbackSucceeded", "java/lang/Object", () => new JRecord ())
				.Method ("<init>", "(Lcom/garrinia/models/outgoing/Feedback;)V", Keep ("feedback"))
				.Method ("getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;", Get ("feedback"));
			Define ("com/garrinia/events/SubmitFeedbackFailed", "java/lang/Object", () => new JRecord ())
				.Method ("<init>", "(Lcom/garrinia/models/outgoing/Feedback;Lcom/garrinia/models/ResponseError;)V", Keep ("feedback", "error"))
				.Method ("getError", "()Lcom/garrinia/models/ResponseError;", Get ("error"))
				.Method ("getFeedback", "()Lcom/garrinia/models/outgoing/Feedback;", Get ("feedback"));

			Define ("com/garrinia/GarriniaUser", "java/lang/Object", () => new GarriniaUserJ ())
				.Method ("setEmail", "(Ljava/lang/String;)Z", (s, a) => {
					Log ("GarriniaUser", "setEmail", a);
					((JRecord) s) ["email"] = a [0];
					return true;
				})
				.Method ("setCustomUserAttribute", "(Ljava/lang/String;Ljava/lang/String;)Z", (s, a) => {
					Log ("GarriniaUser", "setCustomUserAttribute", a);
					var u = (GarriniaUserJ) s;
					if (a [0] == null)
						return false;
					lock (u.Attributes)
						u.Attributes [(string) a [0]] = (string) a [1];
					return true;
				});

			var g = Define ("com/garrinia/Garrinia", "java/lang/Object", () => new GarriniaJ ());
			void M (string name, string sig, Func<GarriniaJ, object[], object> f) =>
				g.Method (name, sig, (s, a) => {
					Log ("Garrinia", name, a);
					return f ((GarriniaJ) s, a);
				});
			g.Static ("getInstance", "(Landroid/content/Context;)Lcom/garrinia/Garrinia;", (s, a) => {
				if (a [0] == null)
					throw new Java.Lang.NullPointerException ("context is null");
				lock (g) {
					if (GarriniaJ.Instance == null) {
						GarriniaJ.Instance = (GarriniaJ) g.New ();
						GarriniaJ.Instance.CurrentUser = GarriniaJ.Instance.User (null);
					}
					return GarriniaJ.Instance;
				}
			});
			M ("getCurrentUser", "()Lcom/garrinia/GarriniaUser;", (x, a) => x.CurrentUser);
			M ("changeUser", "(Ljava/lang/String;)Lcom/garrinia/GarriniaUser;", (x, a) => a [0] == null ? x.CurrentUser : x.CurrentUser = x.User ((string) a [0]));
			M ("openSession", "(Landroid/app/Activity;)Z", (x, a) => {
				lock (x.Sessions) {
					if (a [0] == null || x.Sessions.Contains ((JObject) a [0]))
						return false;
					x.Sessions.Add ((JObject) a [0]);
					return true;
				}
			});
			M ("closeSession", "(Landroid/app/Activity;)Z", (x, a) => { lock (x.Sessions) return x.Sessions.Remove ((JObject) a [0]); });
			M ("fetchAndRenderImage", "(Ljava/lang/String;Landroid/widget/ImageView;)V", (x, a) => { lock (x.Images) x.Images.Add ((string) a [0]); return null; });
			M ("logCustomEvent", "(Ljava/lang/String;)Z", (x, a) => x.Record (a [0], "customEvent", a [0]));
			M ("logFeedCardClick", "(Ljava/lang/String;)Z", (x, a) => x.Record (a [0], "feedCardClick", a [0]));
			M ("logFeedCardImpression", "(Ljava/lang/String;)Z", (x, a) => {
				lock (x.CurrentUser.Cards)
					foreach (var c in x.CurrentUser.Cards.Where (c => (string) c ["id"] == (string) a [0]))
						c ["viewed"] = true;
				return x.Record (a [0], "feedCardImpression", a [0]);
			});
			M ("logFeedDisplayed", "()Z", (x, a) => x.Record ("", "feedDisplayed"));
			M ("logFeedbackDisplayed", "()Z", (x, a) => x.Record ("", "feedbackDisplayed"));
			M ("logSlideupClicked", "()Z", (x, a) => x.Record ("", "slideupClicked"));
			M ("logSlideupShown", "()Z", (x, a) => x.Record ("", "slideupShown"));
			M ("logPurchase", "(Ljava/lang/String;I)Z", (x, a) => x.Record (a [0], "purchase", a [0], a [1]));
			M ("logPurchase", "(Ljava/lang/String;Ljava/lang/String;Ljava/math/BigDecimal;)Z", (x, a) => x.Record (a [0] != null && a [1] != null && a [2] != null ? "" : null, "purchase", a [0], a [1], a [2]));
			M ("logPushNotificationOpened", "(Ljava/lang/String;)Z", (x, a) => x.Record (a [0], "pushNotificationOpened", a [0]));
			M ("logShare", "(Lcom/garrinia/enums/SocialNetwork;)Z", (x, a) => x.Record (a [0], "share", a [0]));
			M ("registerGarriniaGcmMessages", "(Ljava/lang/String;)V", (x, a) => x.PushRegistrationId = (string) a [0]);
			M ("unregisterGarriniaGcmMessages", "()V", (x, a) => x.PushRegistrationId = null);
			M ("subscribeToFeedUpdates", "(" + Subscriber + ")V", (x, a) => { x.Subscribe ("com/garrinia/events/FeedUpdatedEvent", (JObject) a [0]); return null; });
			M ("subscribeToNewSlideups", "(" + Subscriber + ")V", (x, a) => { x.Subscribe ("com/garrinia/events/SlideupEvent", (JObject) a [0]); return null; });
			M ("subscribeToFeedbackRequestEvents", "(" + Subscriber + Subscriber + ")V", (x, a) => {
				x.Subscribe ("com/garrinia/events/SubmitFeedbackSucceeded", (JObject) a [0]);
				x.Subscribe ("com/garrinia/events/SubmitFeedbackFailed", (JObject) a [1]);
				return null;
			});
			M ("removeSingleSubscription", "(" + Subscriber + "Ljava/lang/Class;)V", (x, a) => { lock (x.Subscriptions) x.Subscriptions.RemoveAll (p => p.Value == a [0] && p.Key == a [1]); return null; });
			M ("requestFeedRefresh", "()V", (x, a) => { x.Publish (x.FeedEvent (false)); return null; });
			M ("requestFeedRefreshFromCache", "()V", (x, a) => { x.Publish (x.FeedEvent (true)); return null; });
			M ("requestSlideupRefresh", "()V", (x, a) => {
				List<JRecord> pending;
				lock (x.CurrentUser.Slideups) {
					pending = x.CurrentUser.Slideups.ToList ();
					x.CurrentUser.Slideups.Clear ();
				}
				foreach (var sl in pending)
					x.Publish (NewRecord ("com/garrinia/events/SlideupEvent", "slideup", sl, "userId", x.CurrentUser.UserId));
				return null;
			});
			// Feedback with no message is refused, and the failure subscriber hears of it.
			M ("submitFeedback", "(Ljava/lang/String;Ljava/lang/String;Z)Z", (x, a) => {
				var fb = NewRecord ("com/garrinia/models/outgoing/Feedback", "reply_to", a [0], "message", a [1], "is_bug", a [2]);
				bool ok = !string.IsNullOrEmpty ((string) a [1]);
				if (ok)
					lock (x.Feedback)
						x.Feedback.Add (fb);
				x.Publish (ok ? NewRecord ("com/garrinia/events/SubmitFeedbackSucceeded", "feedback", fb)
					: NewRecord ("com/garrinia/events/SubmitFeedbackFailed", "feedback", fb, "error", NewRecord ("com/garrinia/models/ResponseError", "message", "feedback message is empty")));
				return ok;
			});
		}
	}
}
