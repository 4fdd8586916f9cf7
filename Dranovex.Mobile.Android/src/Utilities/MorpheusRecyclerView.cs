/*
 * A RecyclerView built on the MvvmCross binding adapter that draws a vertical divider between
 * items.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace Dranovex.Mobile.Android.Utilities
{
	public class MorpheusRecyclerView : MvxRecyclerView
	{

		public MorpheusRecyclerView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Initialize();
		}

		public MorpheusRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public MorpheusRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		public MorpheusRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
			: base(context, attrs, defStyle, adapter)
		{
			Initialize();
		}

		/// <summary>
		/// Every constructor calls this, including the JNI-handle one, so each instance gets
		/// exactly one divider decoration.
		/// </summary>
		private void Initialize()
		{
			AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
		}
	}
}
