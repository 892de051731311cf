/*
 * Builds the server selection popup from a parsed server-list Hashtable that show receives under
 * "serverlist". UpdateView turns content.arealist into ServerItemInfo entries and reads
 * content.lastlogin for the most recently played server. It then fills the full and recent grids
 * through refreshList, which clears a grid and adds one serverItemPref per entry. While the popup
 * is shown, it listens for the CloseMenu message and closes itself when that message arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using netProto;

/// <summary>
/// 区服列表
/// </summary>
public class ServerList : KUIContent
{
	UIGrid recentGrid;
	UIGrid allServerGrid;
	UIWidget serverList;
	UIWidget lastLoginServerList;

	Hashtable serverListTable;

	public GameObject serverItemPref;

    /// <summary>
    /// 当前的服务器
    /// </summary>
    public static ServerItemInfo curServerInfo;


    public static string CloseMenu = "ServerList.CloseMenu";
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	public override void Awake ()
	{
		base.Awake();
		serverList = transform.Find("Container/serverList").GetComponent<UIWidget>();
		lastLoginServerList = transform.Find("Container/lastLoginList").GetComponent<UIWidget>();
		allServerGrid = transform.Find("Container/serverList/serverScroller/Grid").GetComponent<UIGrid>();
		recentGrid = transform.Find("Container/lastLoginList/serverScroller/Grid").GetComponent<UIGrid>();
	}

	void OnCloseMenu(KBaseEvent<string,KEventArgs> args)
	{
		ClosePop();
	}

	public override void show (Params param)
	{
		base.show (param);
		// The as cast gives null when the value is missing or is not a Hashtable; UpdateView then
		// returns without touching the grids.
		serverListTable = param.Get("serverlist") as Hashtable;
		MessegeCenter.Instance.AddModelListenner(CloseMenu,OnCloseMenu);
		UpdateView();
	}

	public override void hide ()
	{
		base.hide ();
		MessegeCenter.Instance.RemoveModelListener(CloseMenu,OnCloseMenu);
	}
	public override void show ()
	{
		base.show ();
	}
	
	/// <summary>
	/// 刷新界面
	/// </summary>
	public void UpdateView()
	{
		List<int> recentServerIds = new List<int>();
		List<ServerItemInfo> allServerList = new List<ServerItemInfo>();
        if (serverListTable == null || !serverListTable.ContainsKey("content"))
        {
			return;
		}
        Hashtable content = serverListTable["content"] as Hashtable;
		ArrayList arealist = content["arealist"] as ArrayList;
		//服务器列表
		for(int i=0; i<arealist.Count;i++)
		{
			Hashtable server = arealist[i] as Hashtable;
			ServerItemInfo serverInfo = new ServerItemInfo();
			// Each area entry must have id, name, sockethost and socketport; the port goes through
			// int.Parse, so a non-numeric value throws.
			serverInfo.serverId = server["id"].ToString();
			serverInfo.serverName = server["name"].ToString();
			serverInfo.serverIp = server["sockethost"].ToString();
			serverInfo.port = int.Parse( server["socketport"].ToString());
			allServerList.Add(serverInfo);
		}
		//玩家最后一次登陆
		Hashtable login = content["lastlogin"] as Hashtable;
		// When a last login exists, the recent list is shown and the full list moves to y 221;
		// otherwise the recent list is hidden and the full list sits at y 370.
		if(login!=null)
		{
			recentServerIds.Add(int.Parse(login["id"].ToString()));
			lastLoginServerList.gameObject.SetActive(true);
			serverList.transform.localPosition = new Vector3(1,221,0);
		}
		else
		{
			lastLoginServerList.gameObject.SetActive(false);
			serverList.transform.localPosition = new Vector3(1,370,0);
		}
		refreshList(allServerGrid,allServerList);
		// The recent grid gets the arealist servers whose parsed id equals the last-login id; if
		// that id is not in arealist, the recent grid ends up empty.
		refreshList(recentGrid,allServerList.FindAll(s => recentServerIds.Contains(int.Parse(s.serverId))));
	}

	/// <summary>
	/// 刷新列表
	/// </summary>
	void refreshList(UIGrid grid,List<ServerItemInfo> serverInfoList)
	{
		Transform[] children = grid.GetChildList();
		foreach(var child in children) 
		{
			grid.RemoveChild(child);
		}
		// One prefab instance per entry, filled through ServerItem.update.
		foreach(var item in serverInfoList) 
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject,serverItemPref);
			ServerItem serverItem = obj.GetComponent<ServerItem>();
			serverItem.update(item);
		}
	}
}
