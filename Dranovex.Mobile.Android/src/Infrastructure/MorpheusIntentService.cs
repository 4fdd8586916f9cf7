/*
 * Relays a start request back out as a broadcast: an intent whose action parses to SelectDairy is
 * rebroadcast under that same action name.
 */
using System;
using Android.App;
using Android.Content;

namespace Dranovex.Mobile.Android.Infrastructure
{
    [Service]
    public class MorpheusIntentService : IntentService
    {
        public enum FilterAction
        {
            NotSet,
            SelectDairy
        }

        public MorpheusIntentService() 
            : base("MorpheusIntentService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            // A failed parse leaves the default NotSet, so unknown actions fall through the switch
            // and do nothing.
            Enum.TryParse(intent.Action, out FilterAction action);
            switch (action)
            {
                case FilterAction.SelectDairy:
                    this.SendBroadcast(new Intent(action.ToString()));
                    break;
            }
        }
    }
}
