using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Domain.Services.Interfaces;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    /// <summary>
    /// Members the other pieces of the worklist screen name and none of them holds.
    /// </summary>
    public partial class WorklistAnimalsViewModel
    {
        /// <summary>
        /// Raised when a tag is read while the worklist is being downloaded.
        /// </summary>
        public event EventHandler WaitForWorklistUpdates;

        /// <summary>
        /// Raised to show and hide the scanning message while a tag is looked up.
        /// </summary>
        public event EventHandler<MvxMessage> ScanningMessage;

        /// <summary>
        /// Raised with the message shown while the screen waits (null hides it).
        /// </summary>
        public event EventHandler<MvxMessage> WaitProcessingMessage;

        /// <summary>
        /// Raised when a scanned animal is selected, so the view marks it as read by tag.
        /// </summary>
        public event EventHandler SwapRfidAnimalFlagAction;

        private readonly Stopwatch _stopWatch = new Stopwatch();
        private string _saveChangeMessage;
        private bool _isluidData => _herdService.IsLuidData;

        public bool IsProcessingWaitActive { get; set; }

        /// <summary>
        /// The list type the next selection works on.
        /// </summary>
        public WorklistType? NextOnListType { get; set; }

        /// <summary>
        /// Marks the selected animal and plays its sound: the needed-cow sound while it has no
        /// status, the done sound once it has one. Hospital animals play neither.
        /// </summary>
        private void OnSelectedAnimalAction()
        {
            if (SelectedAnimal == null) return;
            SelectedAnimal.IsSelected = true;
            RaisePropertyChanged(nameof(SelectedAnimal));
            if (SelectedAnimal.IsHospitalListAnimal) return;
            if (SelectedAnimal.Status == null) PlayNeededCowSound();
            else _soundHelper.PlayDoneCowSound();
        }

        /// <summary>
        /// Offers pen correction for the worklist cow.
        /// </summary>
        public Task ShowPenCorrectionDialog(Dranovex.Mobile.Data.Entities.WorklistCow cow) => ShowPenCorrectionDialog(_herdService.GetCow(cow.DairyCowId));

        /// <summary>
        /// Runs the action in the background.
        /// </summary>
        private void RunMedium(Action action) => Task.Run(action);

        /// <summary>
        /// Reads the selected animal's cow again, for the cow card.
        /// </summary>
        private void RefreshSelectedCowFromModel() => UpdateCurrentCow().Wait();

        /// <summary>
        /// Shows a message with an OK button.
        /// </summary>
        private void DranovexConfirm(string message, string title)
        {
            var parameters = new MorpheusDialogParameters { Title = title, Description = message, PrimaryActionText = LocalizedResources.Misc_Ok };
            Task.Run(() => NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(parameters));
        }

        /// <summary>
        /// Connects the last reader used when Bluetooth is on and no reader is connected.
        /// </summary>
        private async Task ConnectBluetoothScannerIfTurnedOn()
        {
            if (_bluetoothHelper.ToggleEnabled && !_bluetoothHelper.IsConnected && !string.IsNullOrEmpty(_bluetoothHelper.LastConnectedDevice))
                await _bluetoothHelper.Connect(_bluetoothHelper.LastConnectedDevice);
            SwitchChecked = _bluetoothHelper.IsConnected;
        }

        /// <summary>
        /// Queues the selected animal's change.
        /// </summary>
        private Task SaveChangesForQueuedAnimalAsync() => MarkedAnimalQueue();

        /// <summary>
        /// Queues the selected animal's change and sends the queue, then moves the animal from to-do
        /// to done.
        /// </summary>
        private async Task SaveChangesAndMarkAnimalAsDone()
        {
            var animal = SelectedAnimal;
            if (animal == null) return;

            await QueueAndProcessChange(GetWorklistChangeQueue(animal));

            _toDoAnimals.Remove(animal);
            ToDoAnimals.ReplaceWith(_toDoAnimals.ToList());
            if (!_doneAnimals.Contains(animal)) _doneAnimals.AddFirst(animal);
            DoneAnimals.ReplaceWith(_doneAnimals.ToList());

            await RaisePropertyChanged(nameof(QueueCount));
            await RaisePropertyChanged(nameof(DeliveredCount));
            await RaisePropertyChanged(nameof(HasQueueChanges));
            MarkedDone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts back in to-do the animals of the pen that have no status.
        /// </summary>
        private async Task CheckUnhandledWorklistAnimals()
        {
            foreach (var animal in WorklistPen.Animals.Where(a => a.Status == null && !_toDoAnimals.Contains(a)))
                _toDoAnimals.Add(animal);
            ToDoAnimals.ReplaceWith(GetToDoAnimals());
            await RaisePropertyChanged(nameof(ToDoAnimals));
        }

        /// <summary>
        /// The to-do animals in cow-number order.
        /// </summary>
        private List<WorklistAnimalViewModel> GetToDoAnimals() => _toDoAnimals.OrderBy(a => a.CowNumber).ToList();

        /// <summary>
        /// Sends this list's queued changes.
        /// </summary>
        private Task ProcessChangeQueue() =>
            _worklistService.ProcessChangeQueue(NavigationService.CurrentDairy.Model.Id, WorklistPen.WorklistId, NavigationService.CurrentUser.User.Id, false);

        /// <summary>
        /// Brings the stored changes in step with the list on the backend.
        /// </summary>
        private async Task ReconcileChangesWithWorklist()
        {
            var worklist = await _worklistService.GetWorklist(_dairyId, WorklistPen.WorklistId);
            if (worklist != null)
                await _worklistService.ReconcileWorklistChangesAsync(_dairyId, WorklistPen.WorklistId, NavigationService.CurrentUser.User.Id, worklist);
        }
    
        public ErrorMessageBoxState ErrorMessageBox { get; set; }

        private bool _asyncProcessingAnimalList;
        private List<WorklistAnimalViewModel> _queuedBuffer;
        private WorklistAnimalViewModel _addedToQueuedBuffer;

        /// <summary>
        /// Attaches the reader's tags and the tag assignment's return to this screen.
        /// </summary>
        private void AttachScanner()
        {
            NavigationService.CurrentPage = typeof(WorklistAnimalsViewModel);
            if (!HasWriteAccess) return;
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.Scanned += OnScanReceivedAsync;
            SwitchChecked = _bluetoothHelper.IsConnected;
        }

        /// <summary>
        /// Splits the pen's animals again into to-do, done and queued.
        /// </summary>
        private void RefreshVisibleAnimals() => RefreshPenLists();

        /// <summary>
        /// The done animals ordered by status, newest mark first within a status.
        /// </summary>
        private List<WorklistAnimalViewModel> SortDoneListByStatus() =>
            _doneAnimals.OrderBy(a => a.Status).ThenByDescending(a => a.MarkedDate).ToList();

        private IEnumerable<WorklistAnimalViewModel> GetAnimalList() => GetToDoAnimals();

        /// <summary>
        /// Takes the buffered queued animals out of to-do.
        /// </summary>
        private void ReBuildListWithBuffer(List<WorklistAnimalViewModel> queued)
        {
            _toDoAnimals.RemoveAll(a => queued.Contains(a));
            ToDoAnimals.ReplaceWith(GetToDoAnimals());
        }

        /// <summary>
        /// Tells the view the to-do list is the one shown.
        /// </summary>
        private void SelectTodoItem() => RaisePropertyChanged(nameof(ToDoAnimals));

        /// <summary>
        /// The shown identifier of the cow with this id.
        /// </summary>
        private string GetIdentifyValue(ulong dairyCowId) => GetIdentifyValue(_herdService.GetCowFromIndex(dairyCowId));

        private Task<List<WorklistAnimalViewModel>> GetQueuedAnimalList() => Task.FromResult(_queueAnimals.ToList());
    }

    /// <summary>
    /// What the queue's message box asks of the screen when it shows again.
    /// </summary>
    public class ErrorMessageBoxState
    {
        public bool ContinueAction { get; set; }

        public bool RefreshList { get; set; }
    }
}
