/*
 * Plays the app's audio cues: fixed sounds for scanner on and off, done or needed cows, wrong pen,
 * no RFID match, buzz, beep and task prompts, plus async methods that play per-dairy sounds for
 * tasks, hospital protocols and needed cows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Models.Herd;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface ISoundHelper
    {
        void PlayDoneCowSound();
        void PlayDingSound();
        /// <summary>
        /// soundNames defaults to null and needToPlayNeeded to false; the int result and the
        /// handling of a null list are defined by the implementation, and a parameterless
        /// synchronous overload appears further down.
        /// </summary>
        Task<int> PlayNeededCowSoundAsync(ulong dairyNumber, IList<string> soundNames = null, bool needToPlayNeeded = false);
        Task PlayHospitalProtocolsSound(IList<HospitalListSounds> soundToReproduce);
        void PlayScannerOn();
        void PlayScannerOff();
        void PlayBuzzSound();
        void PlayNoMatchFoundForRFIDSound();
        void PlayWrongPenSound();
        void PlayDeviceDateEvents();
        void PlayCheckForResidue();
        void PlayCheckTask();
        void PlayEvaluateAndHold();
        void PlayReadyForBeef();
        void PlayTreatThisAnimal();
        void PlayNeededCowSound();
        Task PlayTaskSound(ulong dairyId, ActionStatus actionStatus, string sound);
        void PlayBeepSound();
        Task PlayTaskSounds(ulong dairyId, IList<TaskItemViewModel> currentTasksOnTodoIterables);
    }
}
