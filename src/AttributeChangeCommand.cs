/*
 * Turns an attribute-change packet into colored notice lines, one per attribute with its display
 * name from DataManager, and pushes them to NoticeManager together.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttributeChangeCommand :  PureMVC.Patterns.MacroCommand{

	public AttributeChangeCommand(){

	}


	public override void Execute(PureMVC.Interfaces.INotification notification){
		base.Execute (notification);
		Packet packet = notification.Body as Packet;
		Attribute.AttrInfo dataPacket = ProtoBuf.Serializer.Deserialize<Attribute.AttrInfo>(packet.generateStream());

		List<string> msgLt = new List<string>();
		foreach(Attribute.Attr attr in dataPacket.attribute)
		{
			string msg;
			// A positive value gets a green prefix and an explicit plus, so 20 shows as name+20.
			// Zero or a negative value goes red and relies on the number's own sign, so -5 shows
			// as name-5.
			if(attr.attrValue > 0)
				msg = "[00ff00]" + DataManager.Instance.getVar("attr" + attr.attrId) + "+" + attr.attrValue;
			else
				msg = "[ff0000]" + DataManager.Instance.getVar("attr" + attr.attrId) + attr.attrValue;
			msgLt.Add(msg);
		}
		NoticeManager.Instance.PushNoticeList(msgLt);
	}

}
