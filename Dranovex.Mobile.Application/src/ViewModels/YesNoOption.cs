namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// A yes or no setting.
    /// </summary>
    public enum YesNoOption
    {
        No,
        Yes
    }
}
