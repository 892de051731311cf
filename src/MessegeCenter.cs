/// <summary>
/// Events between the login, SDK and scene code, apart from the models' dispatcher; ResetCenter drops every listener.
/// </summary>
public class MessegeCenter
{
    private static MessegeCenter instance;

    private KEventDispatcher<string> dispatcher = new KEventDispatcher<string>();

    public static MessegeCenter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessegeCenter();
            }
            return instance;
        }
    }

    public void AddModelListenner(string type, KEventDispatcher<string>.CallBack callBack)
    {
        dispatcher.AddEventListener(type, callBack);
    }

    public void RemoveModelListener(string type, KEventDispatcher<string>.CallBack callBack)
    {
        dispatcher.RemoveEventListener(type, callBack);
    }

    public void Dispach(string type, KEventArgs args = null)
    {
        dispatcher.Dispach(type, args);
    }

    public void ResetCenter()
    {
        dispatcher.RemoveAllListeners();
    }
}
