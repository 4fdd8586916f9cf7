/*
 * Adapts a DairySummary for display by wrapping its address and access status in view models and
 * resolving its time zone. LastUpdate and IsDataStale are derived from the herd package metadata.
 * The constructor subscribes to the summary's PropertyChanged so that a HerdPackageMetadata change
 * re-announces LastUpdate.
 */
using System;
using System.ComponentModel;
using NodaTime;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairySummaryViewModel : BaseViewModel
    {
        private DairyAccessStatusViewModel _accessStatus;

        public DairySummaryViewModel(DairySummary dairySummary)
        {
            Summary = dairySummary;
            Address = new AddresSummaryViewModel(dairySummary.Address);
            AccessStatus = new DairyAccessStatusViewModel(dairySummary.AccessStatus);
            try
            {
                // The TZDB indexer throws when Summary.TimeZone is not a known id. In that case
                // the system default zone is used and the exception is reported.
                TimeZone = DateTimeZoneProviders.Tzdb[Summary.TimeZone];
            }
            catch (Exception e)
            {
                TimeZone = DateTimeZoneProviders.Tzdb.GetSystemDefault();
                DiagnosticsHelper.Instance?.ProcessException(e);
            }

            // This keeps bindings to LastUpdate current when the summary reports a
            // HerdPackageMetadata change.
            dairySummary.PropertyChanged += DairySummaryOnPropertyChanged;
        }

        public DairySummary Summary { get; }
        public string Type => Summary.Type.ToDescriptiveName();
        public DateTimeOffset? LastUpdate => Summary.HerdPackageMetadata?.LastModified;
        public DateTimeZone TimeZone { get; }

        public bool? IsDataStale
        {
            get
            {
                // The result is null, not false, when there is no metadata or no last-modified
                // time.
                if (!LastUpdate.HasValue) return null;
                var now = DateTimeOffset.Now;
                // A last update 25 hours ago gives 25 > 24, which is true; exactly 24 hours gives
                // false. Nothing re-announces this value as time passes.
                return now.Subtract(LastUpdate.Value).TotalHours > 24;
            }
        }

        public DairyAccessStatusViewModel AccessStatus
        {
            get => _accessStatus;
            set
            {
                _accessStatus = value;
                RaisePropertyChanged(() => AccessStatus);
            }
        }

        public AddresSummaryViewModel Address { get; }

        public string SearchBy { get; set; }

        private void DairySummaryOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DairySummary.HerdPackageMetadata))
                RaisePropertyChanged(() => LastUpdate);
        }
    }
}
