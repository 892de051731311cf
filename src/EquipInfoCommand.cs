/*
 * Handles an equipment sync packet by deserializing an HPEquipInfoSync from the notification's
 * Packet and adding each listed equipment to the EquipModel. It then dispatches the
 * "EquipModel.EQUIP_INFO_SYNC_M" event and schedules a new-equipment check one second later. Any
 * exception during decoding or model updates is logged rather than rethrown, so a bad packet
 * leaves the equipment already added in place.
 */
using System;
using System.IO;
using Equip;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;
using UnityEngine;

public class EquipInfoCommand : MacroCommand
{
        public override void Execute(INotification notification)
        {
                Debug.Log("EquipInfoCommand");
                base.Execute(notification);
                Packet packet = notification.Body as Packet;
                Stream stream = packet.generateStream();
                try
                {
                        HPEquipInfoSync msg = ProtoBuf.Serializer.Deserialize<HPEquipInfoSync>(stream);
						
						EquipModel model = ModelManager.Instance.GetModel<EquipModel> ();
				        foreach (EquipInfo equip in msg.equipInfos) 
						{
								model.addEquip (equip);
						}

						CoolTimeManager.Instance.addsCoolTime(1.0f, CheckNewEquip);//延迟一秒检查新装备
						ModelManager.Instance.kDispatcher.Dispach("EquipModel.EQUIP_INFO_SYNC_M");
                }
                catch (Exception e)
                {
                        Debug.LogError (e.ToString());
                }
                finally
                {
                        Debug.Log (string.Empty);
                }
        }

		/// <summary>
		/// Cool-time callback that asks the model to check for new equipment, but only when isOver
		/// reports that the timer has finished.
		/// </summary>
		private void CheckNewEquip(bool isOver, float leftTime)
		{
			if (isOver)
			{
				EquipModel model = ModelManager.Instance.GetModel<EquipModel> ();
				model.CheckNewEquip();
			}
		}
}
