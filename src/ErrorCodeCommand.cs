/*
 * Shows a server error code as a notice. The packet is decoded, code 0 is dropped without a
 * notice, and any other code is looked up in DataManager and pushed as a single-line notice.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErrorCodeCommand : PureMVC.Patterns.MacroCommand{

	public ErrorCodeCommand(){

	}
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{		
		Debug.Log("ErrorCodeCommand");
		base.Execute (notification);
		// 取出最新的数据
		Packet packet = notification.Body as Packet;
		SysProtocol.HPErrorCode dataPacket = ProtoBuf.Serializer.Deserialize<SysProtocol.HPErrorCode>(packet.generateStream());
		if(dataPacket.errCode == 0)
			return;
		string msg = DataManager.Instance.getErrorCode(dataPacket.errCode);
		Debug.Log(dataPacket);
		NoticeManager.Instance.PushNoticeList(new List<string>(){msg});
	}
}
