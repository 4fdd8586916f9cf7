/*
 * Wraps a previous breeding event for display. The label shows the event date and how many whole
 * days have passed since then; for example, an event 10.5 days ago shows 10. The description is
 * built from the event's remark.
 */
using System;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class PrevBreedingItemViewModel : MvxViewModel
    {
        string _description;

        public PrevBreedingItemViewModel(CowEvent cowEvent)
        {
            Event = cowEvent;
        }
        public CowEvent Event { get; }

        public string LabelDate
        {
            // TimeSpan.Days drops the fractional day, and the date is formatted with the user's
            // short date format.
            get => string.Format(LocalizedResources.ConceptionDate_Date_Of_Previous_Breeding, Event.EventDate.ToString(UserViewModel.ShortDateFormat), DateTimeOffset.Now.Subtract(Event.EventDate).Days);
        }

        public string Description
        {
            get => string.Format(LocalizedResources.ConceptionDate_Description_Of_Previous_Breeding, Event.Remark);
            set
            {
                _description = value;
                RaisePropertyChanged();
            }
        }
    }
}
