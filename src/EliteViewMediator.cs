/*
 * Mediator for EliteView that subscribes only to the "LoginComplete" notification; its handler
 * matches that name but runs no code for it, so the notification has no effect here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EliteViewMediator : BaseMediator
{
	public new const string NAME = "EliteViewMediator";

	public EliteViewMediator(object view) : base(NAME, view)
	{
		
	}

	protected EliteView eliteView
	{
		get { return m_viewComponent as EliteView; }
	}
	public override IList<string> ListNotificationInterests()
	{
		return new List<string>
		{
			"LoginComplete",
		};
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case "LoginComplete":
				
				break;
		}
	}

}
