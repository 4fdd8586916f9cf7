/*
 * A LinearLayout that fills itself from the CowCardEmptyStateOpenTaskView layout resource. Every
 * constructor calls Initialize, including the JNI-handle one used for an existing Java object. The
 * content is therefore inflated however the view is created.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dranovex.Mobile.Android.Utilities
{
	public class CowCardEmptyStateOpenTaskView : LinearLayout
	{
		public CowCardEmptyStateOpenTaskView(Context context) : base(context)
		{
			Initialize();
		}

		public CowCardEmptyStateOpenTaskView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public CowCardEmptyStateOpenTaskView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Initialize();
		}

		public CowCardEmptyStateOpenTaskView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			Initialize();
		}

		protected CowCardEmptyStateOpenTaskView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Initialize();
		}

		private void Initialize()
		{
			// Passing this as the root attaches the inflated children directly to this layout.
			Inflate(Context, Resource.Layout.CowCardEmptyStateOpenTaskView, this);
		}
	}
}
