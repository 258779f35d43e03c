// Stand-in for MvvmCross (not served on NuGet): messenger hub (publish, subscribe, main-thread delivery, tokens).
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    /// <summary>
    /// Keeps a subscription alive (a weak subscription lives as long as its token is held);
    /// disposing it unsubscribes.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _dispose;
        readonly object _keepAlive;

        internal MvxSubscriptionToken(Guid id, Action dispose, object keepAlive)
        {
            Id = id;
            _dispose = dispose;
            _keepAlive = keepAlive;
        }

        public Guid Id { get; }

        public void Dispose() => _dispose();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>
    /// Delivers each message to the subscribers of its own type and of its base types. A weak
    /// subscription holds its action weakly and is dropped once the token is collected.
    /// </summary>
    public class MvxMessengerHub : MvvmCross.Plugins.Messenger.IMvxMessenger
    {
        class Subscription
        {
            public Guid Id;
            public Type MessageType;
            public bool OnMainThread;
            public Delegate Strong;
            public WeakReference<Delegate> Weak;
            public Action<Delegate, object> Invoker;

            public Delegate Action
            {
                get
                {
                    if (Strong != null)
                        return Strong;
                    Weak.TryGetTarget(out var action);
                    return action;
                }
            }
        }

        readonly List<Subscription> _subscriptions = new List<Subscription>();
        readonly object _lock = new object();

        /// <summary>
        /// The tag argument of both subscribe methods is ignored in this stub, while MvvmCross
        /// keeps it with the subscription so that tags can be queried and purged.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, reference, false);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, reference, true);

        MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, bool onMainThread)
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                MessageType = typeof(TMessage),
                OnMainThread = onMainThread,
                Invoker = (action, message) => ((Action<TMessage>)action)((TMessage)message),
                Strong = reference == MvxReference.Strong ? deliveryAction : null,
                Weak = reference == MvxReference.Weak ? new WeakReference<Delegate>(deliveryAction) : null
            };
            lock (_lock)
                _subscriptions.Add(subscription);
            return new MvxSubscriptionToken(subscription.Id, () => Remove(subscription.Id), deliveryAction);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            if (subscriptionToken != null)
                Remove(subscriptionToken.Id);
        }

        void Remove(Guid id)
        {
            lock (_lock)
                _subscriptions.RemoveAll(s => s.Id == id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            List<(Subscription Subscription, Delegate Action)> targets;
            lock (_lock)
            {
                _subscriptions.RemoveAll(s => s.Action == null);
                // Here a subscriber to any base type of the message also receives it, whereas
                // MvvmCross delivers only to subscribers of the exact message type.
                targets = _subscriptions.Where(s => s.MessageType.IsInstanceOfType(message))
                                        .Select(s => (s, s.Action)).ToList();
            }
            foreach (var (subscription, action) in targets)
            {
                var invoker = subscription.Invoker;
                if (subscription.OnMainThread)
                    MvxMainThread.Run(() => invoker(action, message));
                else
                    invoker(action, message);
            }
        }
    }
}

namespace MvvmCross.Plugins.Messenger
{
    /// <summary>v5 name of the messenger; the hub implements both.</summary>
    public interface IMvxMessenger : MvvmCross.Plugin.Messenger.IMvxMessenger
    {
    }

    public abstract class MvxMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        protected MvxMessage(object sender) : base(sender)
        {
        }
    }

    public class PluginLoader : MvvmCross.Platform.Plugins.IMvxPluginLoader
    {
        /// <summary>Registers the one hub under the v5 and v6 interfaces, once.</summary>
        public void EnsureLoaded()
        {
            var container = MvvmCross.Mvx.Container;
            if (container.IsRegistered(typeof(IMvxMessenger)))
                return;
            var hub = new MvvmCross.Plugin.Messenger.MvxMessengerHub();
            container.RegisterSingleton<IMvxMessenger>(hub);
            container.RegisterSingleton<MvvmCross.Plugin.Messenger.IMvxMessenger>(hub);
        }
    }
}
