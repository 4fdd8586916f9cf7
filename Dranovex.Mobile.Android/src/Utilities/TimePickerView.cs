/*
 * Dialog-styled activity that lets the user pick a time in 24-hour form and passes it to the view
 * model as text. NoHistory keeps it off the back stack once the user leaves it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Util;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.ViewModels;
using Cheeseknife;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Base;
using MvvmCross.Logging;

namespace Dranovex.Mobile.Android.Utilities
{
    [Activity(Label = "TimePickerView", Theme = "@style/Theme.Dialog", NoHistory = true)]
    public class TimePickerView : FixedAppCompatActivity<TimePickerViewModel>
	{
		/// <summary>
		/// Pads hour and minute to two digits.
		/// </summary>
		private const string TimeFormat = "00";

		[InjectView(Resource.Id.timePickerEntry)]
        public TimePicker TimePickerEntry { get; set; }

		[InjectView(Resource.Id.buttonPositive)]
		public Button ButtonOk { get; set; }

		[InjectView(Resource.Id.buttonNegative)]
		public Button ButtonCancel { get; set; }

		protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TimePickerCustomLayout);
            // Injection has to follow SetContentView, because the injected views are looked up in
            // the layout that call inflates.
            Cheeseknife.Inject(this);

			ButtonOk.Click += (sender, e) =>
			{
				// The time goes to the command as "HH:mm" text, so 9 hours and 5 minutes becomes
				// "09:05".
				ViewModel.SelectTimeCommand.Execute(TimePickerEntry.Hour.ToString(TimeFormat) + ":" + TimePickerEntry.Minute.ToString(TimeFormat));
            };
   
            // With the 24-hour view, Hour ranges from 0 to 23, so the text never needs an AM or PM
            // part.
            TimePickerEntry.SetIs24HourView(true);
        }
    }
}
