using System.Collections.Generic;

/// <summary>
/// Listeners by event type. A listener added twice is called twice; removing takes one of them away.
/// </summary>
public class KEventDispatcher<T0>
{
    public delegate void CallBack(KBaseEvent<T0, KEventArgs> args);

    private Dictionary<T0, List<CallBack>> listeners = new Dictionary<T0, List<CallBack>>();

    public void AddEventListener(T0 type, CallBack callBack)
    {
        List<CallBack> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<CallBack>();
            listeners[type] = list;
        }
        list.Add(callBack);
    }

    public void RemoveEventListener(T0 type, CallBack callBack)
    {
        List<CallBack> list;
        if (listeners.TryGetValue(type, out list))
        {
            list.Remove(callBack);
        }
    }

    public bool HasEventListener(T0 type, CallBack callBack)
    {
        List<CallBack> list;
        return listeners.TryGetValue(type, out list) && list.Contains(callBack);
    }

    /// <summary>
    /// Calls the listeners registered when the dispatch starts, in the order they were added.
    /// </summary>
    public void Dispach(T0 type, KEventArgs args = null)
    {
        List<CallBack> list;
        if (!listeners.TryGetValue(type, out list))
        {
            return;
        }
        KBaseEvent<T0, KEventArgs> e = new KBaseEvent<T0, KEventArgs>(type, args);
        foreach (CallBack callBack in list.ToArray())
        {
            callBack(e);
        }
    }

    public void RemoveAllListeners()
    {
        listeners.Clear();
    }
}
