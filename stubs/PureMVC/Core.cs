// PureMVC replacement: the View keeps the mediators and who listens to each notification; the Controller makes a command per notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    /// <summary>
    /// A plain class built by the facade, unlike PureMVC's View, which is a singleton reached
    /// through View.Instance.
    /// </summary>
    public class View
    {
        private readonly Dictionary<string, IMediator> mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Action<INotification>>> observers = new Dictionary<string, List<Action<INotification>>>();

        public void RegisterObserver(string notificationName, Action<INotification> observer)
        {
            List<Action<INotification>> list;
            if (!observers.TryGetValue(notificationName, out list))
            {
                list = new List<Action<INotification>>();
                observers[notificationName] = list;
            }
            list.Add(observer);
        }

        public void RemoveObserver(string notificationName, object owner)
        {
            List<Action<INotification>> list;
            if (observers.TryGetValue(notificationName, out list))
            {
                list.RemoveAll(o => o.Target == owner);
            }
        }

        public void NotifyObservers(INotification notification)
        {
            List<Action<INotification>> list;
            if (observers.TryGetValue(notification.Name, out list))
            {
                foreach (Action<INotification> observer in list.ToArray())
                {
                    observer(notification);
                }
            }
        }

        /// <summary>A name that is already registered keeps its mediator.</summary>
        public void RegisterMediator(IMediator mediator)
        {
            if (mediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            mediators[mediator.MediatorName] = mediator;
            foreach (string interest in mediator.ListNotificationInterests())
            {
                // PureMVC then calls the mediator's OnRegister; this stub has no such hook, so
                // registration ends with the observers.
                RegisterObserver(interest, mediator.HandleNotification);
            }
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator != null)
            {
                foreach (string interest in mediator.ListNotificationInterests())
                {
                    RemoveObserver(interest, mediator);
                }
                // No OnRemove call follows, unlike PureMVC, which makes one when a mediator
                // leaves.
                mediators.Remove(mediatorName);
            }
            return mediator;
        }
    }

    public class Controller
    {
        private readonly View view;
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        public Controller(View view)
        {
            this.view = view;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!commands.ContainsKey(notificationName))
            {
                view.RegisterObserver(notificationName, ExecuteCommand);
            }
            commands[notificationName] = commandType;
        }

        private void ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (commands.TryGetValue(notification.Name, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
        }
    }
}
