// PureMVC replacement: the interfaces of notifications, commands and mediators.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    /// <summary>
    /// Unlike PureMVC's INotification, this carries no Type beside Name and Body.
    /// </summary>
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
    }

    public interface ICommand
    {
        void Execute(INotification notification);
    }

    public interface IMediator
    {
        string MediatorName { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
    }
}
