/*
 * Presents one dairy to the views: it wraps the summary and profile in their own view models and
 * holds the zones, item definitions and source farms it is given. It also turns the dairy's time
 * zone id into a NodaTime zone. Its feature flags are read from a shared DairyProductsHelper,
 * which RefreshDairyProducts tells to reload for this dairy and user.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NodaTime;
using NodaTime.TimeZones;
using Dranovex.Api.Client;
using Dranovex.Api.Shared;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;

#endregion

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairyViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Shared helper passed in, not created here; each Enable* property below reads it afresh
        /// on every access.
        /// </summary>
        private DairyProductsHelper _dairyProducts;
        /// <summary>
        /// Sent together with the dairy id when the helper refreshes its features.
        /// </summary>
        private ulong _userId;

        /// <summary>
        /// The cow with this number in the dairy's local herd.
        /// </summary>
        public Cow GetCow(int cowNumber) => MvvmCross.Mvx.IoCProvider.Resolve<IHerdService>().FetchCowByNumberAsync(cowNumber);

        /// <summary>
        /// Only zones gets a null fallback; items and sourceFarms are stored as given and may be
        /// null.
        /// </summary>
        public DairyViewModel(ulong                  userId, Dairy                 model, DairyProfile profile, DairySummary summary,
                              byte[]                 image,
                              IList<Zone>            zones,
                              IList<CowItemDefinition> items,
                              bool                   bnameEnabled, IList<SourceFarm> sourceFarms,
                              DairyProductsHelper    dairyProductsHelper)
        {
            // The dairy service comes from the MvvmCross IoC container rather than a constructor
            // parameter.
            APIClientService = MvvmCross.Mvx.IoCProvider.Resolve<IDairyService>();
            Model = model;
            Summary = new DairySummaryViewModel(summary);
            Profile = new DairyProfileViewModel(profile, image);
            // Holds the zones argument; an empty list when none is given.
            Zones = zones ?? new List<Zone>();
            Items = items;
            BnameEnabled = bnameEnabled;
            SourceFarms = sourceFarms;
            _dairyProducts = dairyProductsHelper;
            _userId = userId;
            try
            {
                // The Tzdb indexer throws for a null or unknown id, so a bad id such as
                // "Not/AZone" ends in the catch block below.
                TimeZone = DateTimeZoneProviders.Tzdb[model.TimeZone];
            }
            catch (Exception ex)
            {
                // Falls back to the device's default zone, so TimeZone is never left unset, and
                // reports the exception only when a diagnostics instance exists.
                TimeZone = DateTimeZoneProviders.Tzdb.GetSystemDefault();
                DiagnosticsHelper.Instance?.ProcessException(ex);
            }
        }

        public Dairy Model { get; }

        /// <summary>
        /// The earliest date the dairy holds records for: the day it was created.
        /// </summary>
        public DateTimeOffset MinimumDate => Model.CreatedAt;
        public DairySummaryViewModel Summary { get; }
        public DairyProfileViewModel Profile { get; }

        /// <summary>
        /// The enum member's name as text.
        /// </summary>
        public string SupportedVendor => Model.SupportVendorType.ToString();

        public IList<Zone> Zones { get; }

        public string Type => Model.Type.ToDescriptiveName();

        public DateTimeZone TimeZone { get; }

        public IList<CowItemDefinition> Items { get; }

        public bool BnameEnabled { get; }
        public IList<SourceFarm> SourceFarms { get; }

        /// <summary>
        /// Reloads the helper's features for Model.Id and _userId inside the base class's RunSafe
        /// wrapper; the flags below change only through the helper.
        /// </summary>
        public Task RefreshDairyProducts()
        {
            return RunSafe(() => _dairyProducts.RefreshDairyFeatures(Model.Id, _userId));
        }

        /// <summary>
        /// No change notice is raised here after a refresh, so bound views see new values only when
        /// they read the property again.
        /// </summary>
        public bool EnableWorklistsTab => _dairyProducts.EnableWorklistsTab;

        public bool EnableAddEvents => _dairyProducts.EnableEventsTab;

        public bool EnableAddAnimal => _dairyProducts.EnableAddAnimal;

        public bool EnableEditItems => _dairyProducts.EnableEditItems;

        public bool EnableUpdateTasks => _dairyProducts.EnableUpdateTasks;

        #endregion
    }
}
