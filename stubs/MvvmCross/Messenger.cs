// Stand-in for MvvmCross Messenger plugin (not served here): in-process publish/subscribe, delivered inline.
// Subscriptions hold their action strongly until the token is disposed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action _dispose;

        internal MvxSubscriptionToken(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            _dispose?.Invoke();
            _dispose = null;
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<(Type Type, Action<MvxMessage> Deliver)> _subscriptions = new List<(Type, Action<MvxMessage>)>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var entry = (typeof(TMessage), (Action<MvxMessage>)(m => deliveryAction((TMessage)m)));
            lock (_subscriptions) _subscriptions.Add(entry);
            return new MvxSubscriptionToken(() => { lock (_subscriptions) _subscriptions.Remove(entry); });
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            List<(Type Type, Action<MvxMessage> Deliver)> targets;
            // Subscribers to any base type of the message get it too, since matching uses
            // IsInstanceOfType; MvvmCross keys its subscriptions by the exact message type.
            lock (_subscriptions) targets = _subscriptions.Where(s => s.Type.IsInstanceOfType(message)).ToList();
            foreach (var target in targets) target.Deliver(message);
        }
    }
}
