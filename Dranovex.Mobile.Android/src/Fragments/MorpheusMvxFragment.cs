/*
 * Fragment base class that keeps its own copy of UserVisibleHint and calls the overridable
 * OnVisibilityChanged each time the value actually changes.
 */
using MvvmCross.ViewModels;
using MvvmCross.Droid.Support.V4;

namespace Dranovex.Mobile.Android.Fragments
{
    public class MorpheusMvxFragment<T> : MvxFragment<T> where T : class, IMvxViewModel
    {
        private bool _userVisibleHint = false;

        public override bool UserVisibleHint
        {
            get
            {
                return _userVisibleHint;
            }
            set
            {
                // Setting the same value again is ignored, so subclasses see only real
                // transitions, starting from false.
                if (_userVisibleHint != value)
                {
                    _userVisibleHint = value;
                    OnVisibilityChanged(value);
                }
            }
        }

        protected virtual void OnVisibilityChanged(bool visible) { }
    }
}
