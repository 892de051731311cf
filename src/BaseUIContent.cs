using PureMVC.Interfaces;
using UnityEngine;

/// <summary>
/// A panel or popup script: UIManager calls show when it opens and hide when it closes.
/// </summary>
public class BaseUIContent : MonoBehaviour
{
    protected PacketManager packetManager
    {
        get { return PacketManager.getInstance(); }
    }

    protected DataManager dataManager
    {
        get { return DataManager.Instance; }
    }

    public virtual void show()
    {
    }

    public virtual void show(Params param)
    {
        show();
    }

    public virtual void hide()
    {
    }

    /// <summary>
    /// Hides this content and destroys its object.
    /// </summary>
    public void Destroy()
    {
        hide();
        Destroy(gameObject);
    }

    public T GetModel<T>() where T : BaseModel, new()
    {
        return ModelManager.Instance.GetModel<T>();
    }

    public string GetLangValue(string key)
    {
        return DataManager.Instance.parseLanSymbol(key);
    }

    public string GetLangValueByParams(string key, string[] values)
    {
        return HTMLTextParser.FillParams(GetLangValue(key), values);
    }

    /// <summary>
    /// Puts the language text in place of each "@Key" label text below root.
    /// </summary>
    public void IteraterUILabel(Transform root)
    {
        UILabel label = root.GetComponent<UILabel>();
        if (label != null)
        {
            label.text = GetLangValue(label.text);
        }
        foreach (Transform child in root)
        {
            IteraterUILabel(child);
        }
    }

    public void ClosePop()
    {
        UIManager.Instance.HidePop(gameObject, true);
    }

    public void SendNotification(string notificationName, object body = null)
    {
        ApplicationFacade.GetInstance().SendNotification(notificationName, body);
    }

    /// <summary>
    /// With replace, a mediator already registered under the same name gives way to this one.
    /// </summary>
    public void RegisterMediator(IMediator mediator, bool replace)
    {
        if (replace)
        {
            ApplicationFacade.GetInstance().RemoveMediator(mediator.MediatorName);
        }
        ApplicationFacade.GetInstance().RegisterMediator(mediator);
    }

    public void RemoveMediator(IMediator mediator)
    {
        ApplicationFacade.GetInstance().RemoveMediator(mediator.MediatorName);
    }

    /// <summary>
    /// The T of the object named name below parent.
    /// </summary>
    public T GetComponentInChildrenByName<T>(GameObject parent, string name) where T : Component
    {
        foreach (T component in parent.GetComponentsInChildren<T>())
        {
            if (component.name == name)
            {
                return component;
            }
        }
        return null;
    }
}
