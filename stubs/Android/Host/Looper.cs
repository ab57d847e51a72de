// Stand-in for the Android main thread and its message queue (Looper/MessageQueue of a device).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Host
{
	/// <summary>The one UI thread: runs posted actions in order, delayed ones when due.</summary>
	public class UiThread
	{
		readonly List<(long due, long seq, Action run)> queue = new List<(long, long, Action)> ();
		readonly Thread thread;
		long seq;
		bool busy, stopped;
		public Action<Exception> OnCrash;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew ();
		public static long Now { get { return clock.ElapsedMilliseconds; } }
		public long Handled { get; private set; }

		public UiThread ()
		{
			thread = new Thread (Loop) { IsBackground = true, Name = "main" };
			thread.Start ();
		}

		public bool IsCurrent { get { return Thread.CurrentThread == thread; } }

		public void Post (Action a, long delayMs = 0)
		{
			lock (queue) {
				if (stopped) return;
				queue.Add ((Now + delayMs, seq++, a));
				Monitor.PulseAll (queue);
			}
		}

		/// <summary>Runs the action on the UI thread and waits for it (inline when already there), at most until the time given
		/// (a UI thread that doesn't answer as on a phone's "not responding"); an exception in it crashes the app first.</summary>
		public void Invoke (Action a, long until = long.MaxValue)
		{
			if (IsCurrent) { a (); return; }
			var done = new ManualResetEventSlim ();
			Post (() => { try { a (); } catch (Exception e) when (!(e is AppEndedException)) { OnCrash?.Invoke (e); } finally { done.Set (); } });
			while (!done.Wait (100))
				lock (queue) if (stopped || Now >= until) return;
		}

		public void Stop ()
		{
			lock (queue) { stopped = true; queue.Clear (); Monitor.PulseAll (queue); }
		}

		public bool Stopped { get { lock (queue) return stopped; } }

		/// <summary>True when nothing is running and nothing is due now.</summary>
		public bool Idle {
			get {
				lock (queue) {
					if (busy) return false;
					foreach (var m in queue) if (m.due <= Now) return false;
					return true;
				}
			}
		}

		/// <summary>Awaits on the UI thread resume on it, as with Android's looper.</summary>
		class Context : SynchronizationContext
		{
			readonly UiThread ui;
			public Context (UiThread ui) { this.ui = ui; }
			public override void Post (SendOrPostCallback d, object state) { ui.Post (() => d (state)); }
			public override void Send (SendOrPostCallback d, object state) { ui.Invoke (() => d (state)); }
		}

		void Loop ()
		{
			SynchronizationContext.SetSynchronizationContext (new Context (this));
			while (true) {
				Action run;
				lock (queue) {
					while (true) {
						if (stopped) return;
						int best = -1;
						for (int i = 0; i < queue.Count; i++)
							if (best < 0 || queue [i].due < queue [best].due || (queue [i].due == queue [best].due && queue [i].seq < queue [best].seq)) best = i;
						if (best >= 0 && queue [best].due <= Now) { run = queue [best].run; queue.RemoveAt (best); busy = true; break; }
						Monitor.Wait (queue, best < 0 ? 1000 : (int)Math.Max (1, queue [best].due - Now));
					}
				}
				try { run (); } catch (AppEndedException) { } catch (Exception e) { OnCrash?.Invoke (e); }
				lock (queue) { busy = false; Handled++; }
			}
		}
	}

	/// <summary>Thrown on the UI thread when the app's process is killed, so nothing after it runs.</summary>
	public class AppEndedException : Exception
	{
		public AppEndedException () : base ("The app's process was ended.") { }
	}
}

namespace Android.Host
{
	/// <summary>A view whose items the user can pick (lists, galleries, map pins).</summary>
	public interface IPickable
	{
		int Picks { get; }
		void PickItem (int index);
	}
}
