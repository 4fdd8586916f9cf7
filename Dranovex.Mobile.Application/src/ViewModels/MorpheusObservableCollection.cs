/*
 * An observable collection whose ReplaceWith swaps all items while raising only one Count change
 * and one Reset. It does this by muting both notification overrides during the Clear and the
 * re-add.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using MvvmCross.ViewModels;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class MorpheusObservableCollection<T> : MvxObservableCollection<T>
    {
        private bool _supressEvents = false;
        
        public MorpheusObservableCollection()
        { }

        public MorpheusObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public override void ReplaceWith(IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException(nameof(items));

            // The items are materialized before Clear, so a sequence built over this same
            // collection is read while its items still exist.
            var toList = items.ToList();
            _supressEvents = true;
            Clear();
            AddRange(toList);
            // The Reset tells listeners to reload everything and stands in for the per-item events
            // muted above.
            _supressEvents = false;

            // notify of changes
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public override void AddRange(IEnumerable<T> items)
        {
            // Unlike ReplaceWith, each item goes through Add with events on, so adding three items
            // raises three Add notifications; a null sequence makes ToList throw.
            var toList = items.ToList();

            foreach (var t in toList)
                Add(t);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_supressEvents)
                base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!_supressEvents)
                base.OnPropertyChanged(e);
        }
    }
}
