using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Domain.CarePackages;

namespace Dranovex.Mobile.Application.Extensions
{
    /// <summary>
    /// One of the herd's scannable ids: a cow's value of one of the dairy's scannable id items, and
    /// the backend id of that cow.
    /// </summary>
    public class ScannableIdItem
    {
        public string Value { get; set; }

        public ulong BackendCowId { get; set; }
    }

    /// <summary>
    /// Reads the dairy's scannable id items (the item numbers in DairyScannableIdsItems) as the herd's
    /// values of them, from the herd and identity items the navigation service loads when the dairy opens.
    /// </summary>
    public static class ScannableIdsItemsExtensions
    {
        /// <summary>
        /// The first of the herd's scannable ids the predicate takes, or null. A cow with no value for
        /// an item has no scannable id of it.
        /// </summary>
        public static ScannableIdItem FirstOrDefault(this List<int> scannableIdsItems, Func<ScannableIdItem, bool> predicate)
        {
            var navigationService = Mvx.IoCProvider.Resolve<IMorpheusNavigationService>();
            var items = navigationService.DairyCowIdentityFilters?.Where(d => scannableIdsItems?.Contains(d.ItemNumber) == true).ToList();
            return (navigationService.Herd ?? new List<CowIndexViewModel>())
                .SelectMany(c => (items ?? new List<Dranovex.Mobile.Data.Entities.CowItemDefinition>())
                    .Select(d => new ScannableIdItem { Value = ValueOf(c.Index, (DairyCowIdentityProperty)d.StandardItemNumber), BackendCowId = c.Index.DairyCowId }))
                .Where(i => !string.IsNullOrEmpty(i.Value))
                .FirstOrDefault(predicate);
        }

        private static string ValueOf(CowIndex cow, DairyCowIdentityProperty property) => property switch
        {
            DairyCowIdentityProperty.CowNumber => cow.CowNumber.ToString(),
            DairyCowIdentityProperty.CowName => cow.CowName,
            DairyCowIdentityProperty.ControlNumber => cow.ControlNumber?.ToString(),
            DairyCowIdentityProperty.VisibleId => cow.VisibleId,
            DairyCowIdentityProperty.IsoId => cow.IsoId,
            DairyCowIdentityProperty.ElectronicId => cow.ElectronicId,
            _ => null
        };
    }
}
