using System;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Dranovex.Mobile.Application.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace Dranovex.Mobile.Android.Utilities
{
    /// <summary>
    /// Swiping a row of a done list runs the user action (undo) on the row's item, asking first when the action wants it;
    /// onSwiped, when given, hears of each item the action ran on. swipeLayoutId is the layout shown under the row.
    /// </summary>
    public class SwipeHelperCallback<T> : ItemTouchHelper.Callback where T : class
    {
        private readonly Context _context;
        private readonly RecyclerView _recyclerView;
        private readonly Action<T> _onSwiped;
        private readonly IUserAction<T> _action;

        public SwipeHelperCallback(Context context, RecyclerView recyclerView, Action<T> onSwiped, int swipeLayoutId, IUserAction<T> action)
        {
            _context = context;
            _recyclerView = recyclerView;
            _onSwiped = onSwiped;
            SwipeLayoutId = swipeLayoutId;
            _action = action;
        }

        public int SwipeLayoutId { get; }

        public override async void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (!((viewHolder as MvxRecyclerViewHolder)?.DataContext is T item) || !_action.CanExecute(item))
            {
                _recyclerView.GetAdapter()?.NotifyItemChanged(viewHolder.AdapterPosition);
                return;
            }
            if (_action.RequiresConfirmation && !await _action.AskForConfirmation(item))
            {
                _recyclerView.GetAdapter()?.NotifyItemChanged(viewHolder.AdapterPosition);
                return;
            }
            await _action.Execute(item);
            _onSwiped?.Invoke(item);
        }
    }
}
