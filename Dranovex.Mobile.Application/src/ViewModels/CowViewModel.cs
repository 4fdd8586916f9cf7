/*
 * Pairs a Cow with a display number looked up from the herd service by cow id.
 */
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class CowViewModel
    {
        private const string DefaultValue = "-";

        public CowViewModel(Cow cow, IHerdService herdService)
        {

            Cow = cow;

            if (cow != null)
            {
                // Falls back to "-" when the lookup finds no cow or its number is null; a null cow
                // leaves DisplayCowNumber null.
                DisplayCowNumber = herdService.GetCowFromIndex(cow.Id)?.DisplayCowNumber ?? DefaultValue;
            }
        }

        public Cow Cow { get; set; }
        public string DisplayCowNumber { get; }
        public string Status { get; }
    }
}
