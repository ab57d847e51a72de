// Stand-in for Android.Widget adapters and adapter views (BaseAdapter, ArrayAdapter, ListView, GridView, Gallery) (Mono.Android).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : Android.Runtime.IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem (int position);
		long GetItemId (int position);
		View GetView (int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public interface ISpinnerAdapter : IAdapter
	{
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		internal event Action Changed;
		/// <summary>The views showing this adapter lay their items out again.</summary>
		public virtual void NotifyDataSetChanged () { Changed?.Invoke (); }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }
		public override Java.Lang.Object GetItem (int position) { return this [position] as Java.Lang.Object; }
	}

	/// <summary>Rows inflated from the given layout; a TextView row shows the item's text.</summary>
	public class ArrayAdapter<T> : BaseAdapter<T>
	{
		readonly Context context;
		readonly int resource;
		readonly IList<T> objects;
		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects) { this.context = context; resource = textViewResourceId; this.objects = objects; }
		public override int Count { get { return objects.Count; } }
		public override T this [int position] { get { return objects [position]; } }
		public override long GetItemId (int position) { return position; }
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var v = convertView ?? LayoutInflater.From (context).Inflate (resource, parent, false);
			// Any other row view is returned unfilled in this stub, while Android's ArrayAdapter
			// throws when the resource is not a TextView.
			if (v is TextView t) t.Text = objects [position]?.ToString ();
			return v;
		}
	}

	/// <summary>A view whose children come from an adapter: the items are laid out (GetView) on the UI thread after the adapter is set or says its data changed.</summary>
	public abstract class AdapterView : ViewGroup, IPickable
	{
		protected AdapterView (Context context) : base (context) { }
		protected AdapterView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		internal IAdapter RawAdapter;
		int IPickable.Picks { get { return items.Count; } }
		void IPickable.PickItem (int index) { PickItem (index); }
		internal readonly List<View> items = new List<View> ();
		bool layoutPending;
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		internal int SelectedItemPosition = -1;

		internal int Count { get { return items.Count; } }
		internal View ItemView (int position) { return items [position]; }

		internal void SetAdapter (IAdapter adapter)
		{
			if (RawAdapter is BaseAdapter old) old.Changed -= RequestLayout;
			RawAdapter = adapter; SelectedItemPosition = -1;
			RemoveAllViews (); items.Clear ();
			if (adapter is BaseAdapter b) b.Changed += RequestLayout;
			RequestLayout ();
		}

		void RequestLayout ()
		{
			if (layoutPending) return;
			layoutPending = true;
			Context.Dev.Ui.Post (() => { layoutPending = false; LayoutItems (); });
		}

		/// <summary>Lays the items out again, giving each its old view to reuse.</summary>
		internal virtual void LayoutItems ()
		{
			int n = RawAdapter?.Count ?? 0;
			var old = new List<View> (items);
			RemoveAllViews (); items.Clear ();
			// Every item gets a view here, while Android's list views make views only for the rows
			// on screen.
			for (int i = 0; i < n; i++) {
				var v = RawAdapter.GetView (i, i < old.Count ? old [i] : null, this);
				items.Add (v);
				if (v.Parent == null) AddView (v);
			}
		}

		protected void Select (int position)
		{
			if (position == SelectedItemPosition) return;
			SelectedItemPosition = position;
			ItemSelected?.Invoke (this, new ItemSelectedEventArgs (this, position < items.Count ? items [position] : null, position, RawAdapter.GetItemId (position)));
		}

		/// <summary>A tap on the item: a clickable item view takes it itself, else ItemClick is raised.</summary>
		internal virtual void PickItem (int position)
		{
			var v = items [position];
			if (v.Clickable && v.PerformClick ()) return;
			if (Enabled) ItemClick?.Invoke (this, new ItemClickEventArgs (this, v, position, RawAdapter.GetItemId (position)));
		}

		internal override void RenderChildren (StringBuilder sb, int depth)
		{
			for (int i = 0; i < items.Count; i++) {
				sb.Append (' ', depth * 2).AppendLine ("[" + i + "]" + (i == SelectedItemPosition ? " (selected)" : ""));
				items [i].Render (sb, depth + 1);
			}
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id) : base (parent, view, position, id) { }
		}
	}

	public abstract class AbsListView : AdapterView
	{
		protected AbsListView (Context context) : base (context) { }
		protected AbsListView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public IListAdapter Adapter { get { return (IListAdapter)RawAdapter; } set { SetAdapter (value); } }
		/// <summary>
		/// Both do nothing in this stub, while on Android they clear the checked items and redraw
		/// every item view.
		/// </summary>
		public void ClearChoices () { }
		public void InvalidateViews () { }

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
		}
	}

	public partial class ListView : AbsListView
	{
		public ListView (Context context) : base (context) { }
		public ListView (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public partial class GridView : AbsListView
	{
		public GridView (Context context) : base (context) { }
		public GridView (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	/// <summary>Selects item 0 once laid out, and a tapped item before it is clicked.</summary>
	public partial class Gallery : AdapterView
	{
		public Gallery (Context context) : base (context) { }
		public Gallery (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ISpinnerAdapter Adapter { get { return (ISpinnerAdapter)RawAdapter; } set { SetAdapter (value); } }
		public void SetSpacing (int spacing) { }
		internal override void LayoutItems () { base.LayoutItems (); if (SelectedItemPosition < 0 && RawAdapter.Count > 0) Select (0); }
		internal override void PickItem (int position) { Select (position); base.PickItem (position); }
		/// <summary>A finger reaches the centred (selected) card first.</summary>
		internal override View Find (Func<View, bool> match, bool shown)
		{
			int i = SelectedItemPosition;
			var v = (!shown || Visibility == ViewStates.Visible) && i >= 0 && i < items.Count ? items [i].Find (match, shown) : null;
			return v ?? base.Find (match, shown);
		}
	}
}
