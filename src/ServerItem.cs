/*
 * One row in the server list. update stores a ServerItemInfo and labels the row with the server
 * name plus "服". A click saves that server's name, id, IP and port to PlayerPrefs, makes it the
 * current server and the SDK area id, then notifies the login screen and the server-list menu
 * through MessegeCenter.
 */
using UnityEngine;

public class ServerItem : MonoBehaviour {

    public UILabel label;
    public UIButton button;

    private ServerItemInfo itemInfo;


    void Start () {
   
	}
    
	// Update is called once per frame
	void Update () {
	
	}

    void Awake()
    {
        label = transform.Find("Label").GetComponent<UILabel>();
        button = transform.GetComponent<UIButton>();
        // The click handler is bound in Awake. chooseServer reads itemInfo, so update must run
        // before the first click.
        UIEventListener.Get(button.gameObject).onClick = delegate(GameObject go) {
            this.chooseServer();
        };
    }

    private void chooseServer()
    {
        Debug.Log("--------chooseServer---------"+itemInfo.serverIp);
        ServerList.curServerInfo = itemInfo;
        PlayerPrefs.SetString("ServerNameKey", itemInfo.serverName);
        // The server id is kept as text but saved as an int, so a non-numeric id makes int.Parse
        // throw.
        PlayerPrefs.SetInt("ServerId", int.Parse(itemInfo.serverId));
        PlayerPrefs.SetString("ServerIPKey", itemInfo.serverIp);
        PlayerPrefs.SetInt("ServerPortKey", itemInfo.port);
        KEventArgs args = new KEventArgs();
        args.Set("serverName", itemInfo.serverName);
        TGameSDK.AreaId = itemInfo.serverId;
        MessegeCenter.Instance.Dispach(LoginUIContent.SelectItem,args);
        MessegeCenter.Instance.Dispach(ServerList.CloseMenu, args);
    }

    internal void update(ServerItemInfo itemInfo)
    {
        this.itemInfo = itemInfo;
        this.label.text = itemInfo.serverName + "服";
    }

}
