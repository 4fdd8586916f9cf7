/*
 * Forwards sound requests to ISoundHelper. The two async task-sound methods catch any exception
 * and log it through the navigation service's FirebaseTracker, so a failed sound does not reach
 * the caller. The buzz, scanner and wrong-pen methods forward directly and let exceptions
 * propagate.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.Helpers.Tasks
{
    public class WorklistSoundHelper
    {
        IMorpheusNavigationService _navigationService;
        ISoundHelper _soundHelper;
        public WorklistSoundHelper(IMorpheusNavigationService navigationService, ISoundHelper soundHelper)
        {
            _navigationService = navigationService;
            _soundHelper = soundHelper;
        }
        public async Task PlayTaskSound(ulong dairyId, ActionStatus actionStatus, string taskName)
        {
            try
            {
                await _soundHelper.PlayTaskSound(dairyId, actionStatus, taskName);
            }
            catch (System.Exception ex)
            {
                // When _navigationService is null, the whole logging call is skipped and the
                // exception is silently swallowed.
                _navigationService?.FirebaseTracker.LogException(ex, _navigationService?.GetExceptionInfo());
            }

        }
        public void PlayBuzzSound()
        {
            _soundHelper.PlayBuzzSound();
        }

        public void PlayNoMatchFoundForRFIDSound()
        {
            _soundHelper.PlayNoMatchFoundForRFIDSound();
        }

        public void PlayScannerOn()
        {
            _soundHelper.PlayScannerOn();
        }

        public void PlayScannerOff()
        {
            _soundHelper.PlayScannerOff();
        }

        public void PlayWrongPenSound()
        {
            _soundHelper.PlayWrongPenSound();
        }
        /// <summary>
        /// Plays the sounds for a batch of to-do tasks, with the same catch-and-log handling as
        /// PlayTaskSound.
        /// </summary>
        public async Task PlayTaskSounds(ulong dairyId, IList<TaskItemViewModel> currentTasksOnTodoIterables)
        {
            try
            {
               await _soundHelper.PlayTaskSounds(dairyId, currentTasksOnTodoIterables);
            }
            catch (System.Exception ex)
            {
                _navigationService?.FirebaseTracker.LogException(ex, _navigationService?.GetExceptionInfo());
            }

        }
    }
}
