namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    /// <summary>
    /// The comments screen of a worklist animal, opened from WorklistAnimalsViewModel.
    /// </summary>
    public class AnimalCommentsViewModel : BaseViewModel<WorklistAnimalViewModel>
    {
        public WorklistAnimalViewModel Animal { get; private set; }

        public override void Prepare(WorklistAnimalViewModel parameter) => Animal = parameter;
    }
}
