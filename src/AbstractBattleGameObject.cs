using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// A part of the battle view, made over an object of the battle view's tree.
/// </summary>
public abstract class AbstractBattleGameObject
{
    protected Transform transform;

    public AbstractBattleGameObject(Transform trans)
    {
        transform = trans;
    }

    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }

    protected PacketManager packetManager
    {
        get { return PacketManager.getInstance(); }
    }

    /// <summary>
    /// A mediator left from an earlier view of the same name gives way to this one.
    /// </summary>
    protected void RegisterMediator(IMediator mediator)
    {
        ApplicationFacade.GetInstance().RemoveMediator(mediator.MediatorName);
        ApplicationFacade.GetInstance().RegisterMediator(mediator);
    }

    protected string GetLangValue(string key)
    {
        return DataManager.Instance.parseLanSymbol(key);
    }

    protected void SendNotification(string notificationName, object body = null)
    {
        ApplicationFacade.GetInstance().SendNotification(notificationName, body);
    }

    public virtual void Show()
    {
        transform.gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        transform.gameObject.SetActive(false);
    }
}
