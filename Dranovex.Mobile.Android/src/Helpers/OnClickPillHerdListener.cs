/*
 * A Java click listener bound to one pill and its identifier filter; deriving from
 * Java.Lang.Object lets it be handed to Android as a View.IOnClickListener.
 */
using Android.Views;
using Android.Widget;
using Dranovex.Mobile.Android.Fragments;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// A tap on a herd filter pill selects that identifier filter and repaints the pills and the star.
    /// </summary>
    public class OnClickPillHerdListener : Java.Lang.Object, View.IOnClickListener
    {
        private readonly HerdViewModel _viewModel;
        private readonly CowIdentityFilter _filter;
        private readonly LinearLayout _pill;
        private readonly HerdFragment _fragment;

        public OnClickPillHerdListener(HerdViewModel viewModel, CowIdentityFilter filter, LinearLayout pill, HerdFragment fragment)
        {
            _viewModel = viewModel;
            _filter = filter;
            _pill = pill;
            _fragment = fragment;
        }

        public void OnClick(View v)
        {
            // The filter command runs only when it may execute, but the fragment's selection and
            // star are cleared on every tap, always after the command.
            if (_viewModel.SelectAnimalFilterCommand.CanExecute(_filter))
                _viewModel.SelectAnimalFilterCommand.Execute(_filter);
            _fragment.ClearSelection();
            _fragment.ClearStarStatus();
        }
    }
}
