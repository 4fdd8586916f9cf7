/*
 * Every cue ends in Play with a sound name, and dairy-specific sounds are named "dairyId/name".
 * The Task-returning methods finish their work before returning, except PlayTaskSounds, which
 * awaits one task sound after another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// Audio cues: each sound played is written to the host log ("sound: name"), the device has no speaker here.
    /// </summary>
    public class SoundHelper : ISoundHelper
    {
        private readonly ContextWrapper _context;

        public SoundHelper(ContextWrapper context)
        {
            _context = context;
        }

        private static void Play(string sound) => global::Android.HostLog.Write("sound", sound);

        /// <summary>
        /// Each of these cues plays one fixed name, whatever the dairy.
        /// </summary>
        public void PlayDoneCowSound() => Play("done_cow");
        public void PlayNeededCowSound() => Play("needed_cow");
        public void PlayScannerOn() => Play("scanner_on");
        public void PlayScannerOff() => Play("scanner_off");
        public void PlayBuzzSound() => Play("buzz");
        public void PlayDingSound() => Play("ding");
        public void PlayNoMatchFoundForRFIDSound() => Play("no_match_found");
        public void PlayWrongPenSound() => Play("wrong_pen");
        public void PlayDeviceDateEvents() => Play("device_date_events");
        public void PlayCheckForResidue() => Play("check_for_residue");
        public void PlayCheckTask() => Play("check_task");
        public void PlayEvaluateAndHold() => Play("evaluate_and_hold");
        public void PlayReadyForBeef() => Play("ready_for_beef");
        public void PlayTreatThisAnimal() => Play("treat_this_animal");
        public void PlayBeepSound() => Play("beep");

        /// <summary>
        /// Plays the "needed" cue when asked, then each named sound of the dairy; returns how many sounds played.
        /// </summary>
        public Task<int> PlayNeededCowSoundAsync(ulong dairyNumber, IList<string> soundNames = null, bool needToPlayNeeded = false)
        {
            var count = 0;
            // For example, needToPlayNeeded true with the names "a", " " and "b" for dairy 7 plays
            // "needed_cow", "7/a" and "7/b" and returns 3; blank names are skipped and not
            // counted.
            if (needToPlayNeeded) { PlayNeededCowSound(); count++; }
            foreach (var name in (soundNames ?? new List<string>()).Where(n => !string.IsNullOrWhiteSpace(n)))
            {
                Play($"{dairyNumber}/{name}");
                count++;
            }
            return Task.FromResult(count);
        }

        public Task PlayHospitalProtocolsSound(IList<HospitalListSounds> soundToReproduce)
        {
            foreach (var sound in soundToReproduce ?? new List<HospitalListSounds>())
            {
                // Several list values share a cue: ToInject plays the device date events cue,
                // ToCheck the evaluate-and-hold cue, SynchMilk the residue cue and SynchBeef the
                // beef cue. Any value not listed plays the treat-this-animal cue, and a null list
                // plays nothing.
                switch (sound)
                {
                    case HospitalListSounds.DeviceDateEvents: PlayDeviceDateEvents(); break;
                    case HospitalListSounds.CheckForResidue: PlayCheckForResidue(); break;
                    case HospitalListSounds.EvaluateAndHold: PlayEvaluateAndHold(); break;
                    case HospitalListSounds.ReadyForBeef: PlayReadyForBeef(); break;
                    case HospitalListSounds.ToInject: PlayDeviceDateEvents(); break;
                    case HospitalListSounds.ToCheck: PlayEvaluateAndHold(); break;
                    case HospitalListSounds.SynchMilk: PlayCheckForResidue(); break;
                    case HospitalListSounds.SynchBeef: PlayReadyForBeef(); break;
                    default: PlayTreatThisAnimal(); break;
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// A task still to do announces its name; a finished one the done cue.
        /// </summary>
        public Task PlayTaskSound(ulong dairyId, ActionStatus actionStatus, string sound)
        {
            if (actionStatus == ActionStatus.ToDo || actionStatus == ActionStatus.Undefined)
                Play(string.IsNullOrWhiteSpace(sound) ? "check_task" : $"{dairyId}/{sound.ToLowerInvariant()}");
            else
                PlayDoneCowSound();
            return Task.CompletedTask;
        }

        public async Task PlayTaskSounds(ulong dairyId, IList<TaskItemViewModel> currentTasksOnTodoIterables)
        {
            // Sounds play in list order, each awaited before the next; a null list plays nothing.
            foreach (var task in currentTasksOnTodoIterables ?? new List<TaskItemViewModel>())
                await PlayTaskSound(dairyId, task.TaskStatus, task.TaskNameOriginal);
        }
    }
}
