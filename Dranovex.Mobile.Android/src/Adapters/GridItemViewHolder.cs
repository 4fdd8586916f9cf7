/*
 * Holds a RecyclerView row whose whole item view is a single TextView, kept for setting its text.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dranovex.Mobile.Android.Adapters
{
    public class GridItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView TextView { get; set; }
        public GridItemViewHolder(TextView v) : base(v)
        {
            TextView = v;
        }

    }
}
