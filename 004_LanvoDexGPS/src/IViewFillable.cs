using Android.Views;

namespace LanvoDex
{
    /// <summary>
    /// A list item that fills the row view a GenericAdapter inflates for it.
    /// </summary>
    public interface IViewFillable
    {
        void FillView(View v);
    }
}
