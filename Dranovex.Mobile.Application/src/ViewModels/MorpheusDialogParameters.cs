using System.ComponentModel;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// What MorpheusDialogViewModel shows: texts of the dialog and its two buttons, which button is
    /// the preferred one, and whether the dialog may be dismissed without choosing.
    /// </summary>
    public class MorpheusDialogParameters : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public string PrimaryActionText { get; set; }
        public string PrimaryActionDetailsText { get; set; }
        public string SecondaryActionText { get; set; }
        public MorpheusDialogViewModel.UserAction PreferredAction { get; set; }
        public bool ShowCancel { get; set; }
        public bool AllowCancellation { get; set; } = true;

        protected void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
