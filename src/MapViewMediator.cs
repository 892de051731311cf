/*
 * Mediator between game notifications and MapView. It forwards player info, player state and
 * challenge counts to the view, rebuilds the map list on "UpdateMapList" or before showing, and
 * shows or hides the view. The current map id and the newest map id, the passed map id plus one,
 * are read from PlayerBasicInfoModel on each call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MapViewMediator : BaseMediator
{
	public new const string NAME = "MapViewMediator";
	
	List<mapData> mapList;
	
	/// <summary>
	/// The base constructor runs first and stores the view, so AddMaps can already reach it here.
	/// </summary>
	public MapViewMediator(object view) : base(NAME, view)
	{
		if (playerBasicInfoModel.MapList != null)
		{
			AddMaps(playerBasicInfoModel.MapList);
		}
	}
	
	private MapView mapView
	{
		get { return m_viewComponent as MapView; }
	}
	
	private PlayerBasicInfoModel playerBasicInfoModel
	{
		get { return ModelManager.Instance.GetModel<PlayerBasicInfoModel>(); }
	}
	
	public void AddMaps(List<mapData> list)
	{
		if (list != null)
		{
			mapList = list;
			// Example: with map 4 passed, map 5 is handed to the view as the new map.
			mapView.AddMapItems(list, playerBasicInfoModel.getCurMapId(), playerBasicInfoModel.getPassMapId() + 1);
		}
	}
	
	public void ShowView()
	{
		// Rebuilds the items from the model on every show before ShowSelected recomputes their
		// states.
		if (playerBasicInfoModel.MapList != null)
		{
			AddMaps(playerBasicInfoModel.MapList);
		}
		mapView.ShowSelected(playerBasicInfoModel.getCurMapId(), playerBasicInfoModel.getPassMapId() + 1);
		mapView.Show();
	}
	
	public void HideView()
	{
		mapView.Hide();
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string>
		{
			"UpdateUserInfo",
			"UpdateUserStateInfo",
			"UpdateChallengeBossTimes",
			"UpdateMapList",
			"ShowMap",
			"HideMap"
		};
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "UpdateUserInfo" :
				UpdateUserInfo((notification.Body as Player.PlayerInfo));
				break;
			case "UpdateUserStateInfo":
				UpdateUserStateInfo((notification.Body as Player.HPPlayerStateSync));
				break;
			case "UpdateChallengeBossTimes":
				// The body must be a boxed int; a null body or any other type throws at this cast.
				UpdateChallengeBossTimes((int)notification.Body);
				break;
			case "UpdateMapList":
				AddMaps(notification.Body as List<mapData>);
				break;
			case "ShowMap":
				ShowView();
				break;
			case "HideMap":
				HideView();
				break;
		}
	}

	private void UpdateUserInfo(Player.PlayerInfo info)
	{
		mapView.SetPlayerInfo(info);
	}

	private void UpdateUserStateInfo(Player.HPPlayerStateSync stateInfo)
	{
		mapView.SetPlayerStateInfo (stateInfo);
	}

	private void UpdateChallengeBossTimes(int times)
	{
		mapView.ShowTimes(times);
	}
}
