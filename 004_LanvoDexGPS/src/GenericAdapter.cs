using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace LanvoDex
{
    /// <summary>
    /// Adapter that reads its items through the given delegate on every call and lets each item
    /// fill a row inflated from the given layout.
    /// </summary>
    public class GenericAdapter<T> : BaseAdapter where T : IViewFillable
    {
        private Context mContext;
        private int mLayoutID;
        private Func<IList<T>> mGetItems;
        private bool mNewViewEachTime;

        public GenericAdapter(Context pContext, int pLayoutID, Func<IList<T>> pGetItems)
            : this(pContext, pLayoutID, pGetItems, false)
        {
        }

        /// <summary>
        /// With pNewViewEachTime every row is inflated afresh instead of reusing a recycled view.
        /// </summary>
        public GenericAdapter(Context pContext, int pLayoutID, Func<IList<T>> pGetItems, bool pNewViewEachTime)
        {
            mContext = pContext;
            mLayoutID = pLayoutID;
            mGetItems = pGetItems;
            mNewViewEachTime = pNewViewEachTime;
        }

        private IList<T> Items
        {
            get { return mGetItems() ?? new List<T>(); }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;

            if (v == null || mNewViewEachTime)
            {
                v = LayoutInflater.From(mContext).Inflate(mLayoutID, null);
            }

            Items[position].FillView(v);

            return v;
        }

        /// <summary>
        /// Tells the list that the items have changed, so it reads them again.
        /// </summary>
        public void Bind()
        {
            NotifyDataSetChanged();
        }
    }
}
