// PureMVC replacement: Facade, Notifier, Notification, SimpleCommand, MacroCommand and Mediator.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
    }

    public class Facade
    {
        protected static Facade m_instance;
        protected View m_view;
        protected Controller m_controller;

        /// <summary>The one facade; an application's own facade takes this place when it is made first.</summary>
        public static Facade Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Facade();
                }
                return m_instance;
            }
        }

        protected Facade()
        {
            // A second facade replaces the first here, where PureMVC throws because its facade is
            // a singleton.
            m_instance = this;
            m_view = new View();
            m_controller = new Controller(m_view);
            // Only InitializeController runs; PureMVC's facade also calls InitializeModel and
            // InitializeView.
            InitializeController();
        }

        protected virtual void InitializeController()
        {
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            m_controller.RegisterCommand(notificationName, commandType);
        }

        public void RegisterMediator(IMediator mediator)
        {
            m_view.RegisterMediator(mediator);
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            return m_view.RetrieveMediator(mediatorName);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            return m_view.RemoveMediator(mediatorName);
        }

        public void SendNotification(string notificationName, object body = null)
        {
            m_view.NotifyObservers(new Notification(notificationName, body));
        }
    }

    public class Notifier
    {
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null)
        {
            Facade.SendNotification(notificationName, body);
        }
    }

    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class MacroCommand : Notifier, ICommand
    {
        /// <summary>
        /// Does nothing, unlike PureMVC's MacroCommand, which runs each subcommand added in
        /// InitializeMacroCommand.
        /// </summary>
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class Mediator : Notifier, IMediator
    {
        public const string NAME = "Mediator";
        protected string m_mediatorName;
        protected object m_viewComponent;

        public Mediator(string mediatorName = NAME, object viewComponent = null)
        {
            m_mediatorName = mediatorName;
            m_viewComponent = viewComponent;
        }

        public string MediatorName
        {
            get { return m_mediatorName; }
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }
    }
}
