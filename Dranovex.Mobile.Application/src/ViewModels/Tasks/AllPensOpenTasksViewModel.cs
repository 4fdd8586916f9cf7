/*
 * Specializes the pen task view model for an all-pens view, overriding only its title and its
 * progress text; navigation and herd data are passed to the base.
 */
namespace Dranovex.Mobile.Application.ViewModels.Tasks
{
    public class AllPensOpenTasksViewModel : TaskPenViewModel
    {
        public AllPensOpenTasksViewModel(Navigation.IMorpheusNavigationService navigationService, Dranovex.Mobile.Domain.Services.Interfaces.IHerdService herdService) : base(navigationService, herdService)
        {
        }

        public override string PenNumberTitle => LocalizedResources.All_Pen_Label_cell;

        /// <summary>
        /// With DoneItems 3 and TotalItems 10 this yields "3/10 " followed by the localized
        /// all-animals text.
        /// </summary>
        public override string ProgressLabel => $"{DoneItems}/{TotalItems} {LocalizedResources.All_Animals_Tasks}";
    }
}
