using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
namespace Dranovex.Mobile.Android.Adapters
{
    /// <summary>
    /// MvvmCross requires every GroupViewModel to be passed to the class, however the default behaviour is to 
    /// return a duplicate group within the ItemsSource when ElementAt(index) is accessed.
    /// To accomodate for this we override the GetChildrenCount, GetRawItem, GetGroupView methods and pass the 
    /// needed arguments from the resolvers provided.  
    /// </summary>
    /// <typeparam name="TGroup"></typeparam>
    /// <typeparam name="TItem"></typeparam>
    public partial class MorpheusExpandableListAdapter<TGroup, TItem> : MvxExpandableListAdapter where TGroup : Dranovex.Mobile.Application.ViewModels.TableSectionViewModel<TItem>
    {
        private readonly ExpandableListView _listView;
        public MorpheusExpandableListAdapter(ExpandableListView listView, Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
            _listView = listView;
        }
        /// <summary>
        /// Must be assigned before the list asks for children, because GetChildrenCount calls it
        /// without a null check.
        /// </summary>
        public Func<int, int> ChildrenCountResolver { get; internal set; }
        /// <summary>
        /// Maps a group view model and a child index to the child item, instead of relying on
        /// ElementAt over ItemsSource.
        /// </summary>
        public Func<TGroup, int, TItem> ItemResolver { get; internal set; }
        /// <summary>
        /// Optional; when set, every child in a group gets the height it returns for that group.
        /// </summary>
        public Func<int, int> DynamicHeightResolver { get; internal set; }
        public override int GetChildrenCount(int groupPosition)
        {
            return ChildrenCountResolver(groupPosition);
        }
        public override object GetRawItem(int groupPosition, int position)
        {
            // Positions past the end of ItemsSource return null rather than reaching the resolver.
            if (groupPosition >= ItemsSource.Count())
            {
                return null;
            }
            return ItemResolver((TGroup)ItemsSource.ElementAt(groupPosition), position);
        }
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var view = base.GetChildView(groupPosition, childPosition, isLastChild, convertView, parent);
            if (DynamicHeightResolver != null)
            {
                // Assumes the inflated child view already has layout parameters.
                view.LayoutParameters.Height = DynamicHeightResolver(groupPosition);
            }
            return view;
        }
        //manually manage collapsing and expanding groups in code instead of from native XML behaviour
        //see https://stackoverflow.com/questions/46343766/collapse-of-expandable-listview-in-custom-tableview-row-android-xamarin
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // A position past GroupCount returns the recycled view unchanged, which may be null.
            if (groupPosition >= GroupCount)
            {
                return convertView;
            }
            var view = base.GetGroupView(groupPosition, isExpanded, convertView, parent);
            if (!(GetGroupViewModel(groupPosition) is TGroup head))
            {
                return view;
            }
            // Each time a group row is drawn, the list is forced to match the view model's
            // IsCollapsed flag, so the open or closed state survives scrolling and rebinding.
            if (head.IsCollapsed)
            {
                _listView.CollapseGroup(groupPosition);
            }
            else
            {
                _listView.ExpandGroup(groupPosition);
            }
            return view;
        }
        //needed for Xamarin.Android 9 and below (Android 11 and below Devices)
        //On devices running Android 12 and above, the Native XML attribute managed_indicator_visible can be added to the layout with a value of False
        //see https://github.com/xamarin/Xamarin.Forms/issues/2788
        public override void OnGroupCollapsed(int groupPosition)
        {
            // Writes the new state back to the view model so the next GetGroupView call does not
            // undo the user's collapse.
            base.OnGroupCollapsed(groupPosition);
            if (GetGroupViewModel(groupPosition) is TGroup head)
            {
                head.IsCollapsed = true;
            }
        }
        //needed for Xamarin.Android 9 and below (Android 11 and below Devices)
        //On devices running Android 12 and above, the Native XML attribute managed_indicator_visible can be added to the layout with a value of False
        //see https://github.com/xamarin/Xamarin.Forms/issues/2788
        public override void OnGroupExpanded(int groupPosition)
        {
            base.OnGroupExpanded(groupPosition);
            if (GetGroupViewModel(groupPosition) is TGroup head)
            {
                head.IsCollapsed = false;
            }
        }
    }
}
