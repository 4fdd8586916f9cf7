/*
 * Builds one header cell of a cow card from a title and value pair, with both texts centred and
 * sized as a fraction of the screen width.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Android.Utilities
{
	public class CowCardHeaderItemLayout : CowCardItemLayout
	{
	    private Context _context;
	    private TitleValueViewModel _item;
	    private View _view;
	    private TextView _title;
	    private TextView _content;
	    /// <summary>
	    /// Stored, but not read by any code shown here.
	    /// </summary>
	    private int _total;

	    public CowCardHeaderItemLayout(Context context, TitleValueViewModel item, int total) : base(context)
	    {
	        _context = context;
	        _item = item;
            _total = total;

	        InitView();
	    }

	    private void InitView()
	    {
	        _view = GetView();
	        AddView(_view);
	    }

	    private global::Android.Views.View GetView()
	    {
	        try
	        {
                var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.HeaderLayout, null);
                _title = view.FindViewById<TextView>(Resource.Id.headerItemTitle);
                _title.Text = _item.Title;

                _content = view.FindViewById<TextView>(Resource.Id.headerItemContent);
                _content.Text = _item.DisplayValue;

                var metrics = Resources.DisplayMetrics;
                // Width is treated as a share of the screen: on a screen 1080 pixels wide, a Width
                // of 0.25 gives 270 pixels.
                var width = (int)(metrics.WidthPixels * _item.Width);
                _title.SetWidth(width);
                _title.TextAlignment = global::Android.Views.TextAlignment.Center;
                _title.Gravity = GravityFlags.Center;
                
                // The content line gets the same width as the title, so the two stay aligned in
                // one column.
                width = (int)(metrics.WidthPixels * _item.Width);
                _content.SetWidth(width);
                _content.TextAlignment = global::Android.Views.TextAlignment.Center;
                _content.Gravity = GravityFlags.Center;

                return view;
            }
	        catch
	        {
                var collapsedView = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.HeaderLayout, null);
                return collapsedView;
            }
	    }
	}
}
