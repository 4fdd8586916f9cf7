/*
 * Picks the animal list row layout. Every item gets the same view type, ItemTemplateId.
 * GetItemLayoutId reads that type as a ListViewOptions value and returns the client layout for
 * Client, or the animal layout for NotSet and any other value.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Adapters
{
    public class AnimalCellTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object item)
        {
            return ItemTemplateId;
        }

        public int GetItemLayoutId(int viewType)
        {
            switch ((ListViewOptions)viewType)
            {
                case ListViewOptions.NotSet:
                    return Resource.Layout.item_anim_listview_anim;
                case ListViewOptions.Client:
                    return Resource.Layout.item_anim_listview_client;
                default:
                    return Resource.Layout.item_anim_listview_anim;
            }
        }
    }
}
