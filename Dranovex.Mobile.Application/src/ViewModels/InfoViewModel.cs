/*
 * Abstract base for info screens. Prepare copies the title, description and back text from a
 * Parameters object into bindable properties, and each property raises change notification when
 * set. PhoneNumber is fixed and is not part of Parameters. Subclasses add the commands.
 */
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.ViewModels
{
    public abstract class InfoViewModel : MvxViewModel<InfoViewModel.Parameters>
    {
        private string _title;
        private string _description;
        private string _backText;
        public InfoViewModel(IMorpheusNavigationService navigationService)
        {
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged();
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A constant that is not passed through Parameters; InfoErrorViewModel dials it.
        /// </summary>
        public string PhoneNumber => "800-555-0100";

        public string BackText
        {
            get => _backText;
            set
            {
                _backText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameter before Initialize, so the values are
        /// in place when the view binds. parameters must not be null, because each property is read
        /// directly.
        /// </summary>
        public override void Prepare(InfoViewModel.Parameters parameters)
        {
            Title = parameters.Title;
            Description = parameters.Description;
            BackText = parameters.BackText;
        }

        /// <summary>
        /// Navigation payload. Any property left unset arrives as null in the matching bound
        /// property.
        /// </summary>
        public class Parameters
        {
            public string Title { get; set; }

            public string Description { get; set; }

            public string BackText { get; set; }
        }
    }
}
