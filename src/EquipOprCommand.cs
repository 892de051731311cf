/*
 * Routes equipment operation replies by packet opcode. Some cases deserialize a protobuf reply
 * body first, and every case dispatches one or more events so that views can refresh. Several
 * opcodes only dispatch "RefreshEquipBagShow". Dispatch goes either through
 * ModelManager.Instance.Dispach or its kDispatcher, and the choice differs from case to case. The
 * public static strings are event names that listeners match on, and opcodes with no case pass
 * through the switch without effect.
 */
using Equip;
using EquipOpr;
using ProtoBuf;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using ClientProtocol;
using System.Collections.Generic;
using Player;

public class EquipOprCommand : MacroCommand
{
		public static string SMELT_COMPLETE = "SmeltComplete";
		public static string SMELT_SELECTED_EQUIPS= "SmeltShowSelectedEquips";
		public static string SELL_COMPLETE = "SellComplete";
		public static string REMOVE_EQUIPS = "RemoveEquips";
		public static string EQUIP_ENHANCE_COMPLETE = "EquipEnhanceComplete";
		public static string EXTEND_EQUIP_BAG_SIZE = "EquipBagSize";

		/// <summary>
		/// These three names carry the class name as a prefix, unlike the ones above, so listeners
		/// must match the full string.
		/// </summary>
		public static string EQUIP_COMPOUND = "EquipOprCommand.EQUIP_COMPOUND";
		public static string EQUIP_CREATED = "EquipOprCommand.EQUIP_CREATED";
		public static string EQUIP_REFRASHED = "EquipOprCommand.EQUIP_REFRASHED";
        public override void Execute( INotification notification )
        {
                base.Execute( notification );
                // The notification body must be a Packet; for any other body the as-cast gives
                // null and the opcode read throws.
                Packet packet  = notification.Body as Packet;
                switch (packet.getOpcode())
                {
                        //dress equip
                        case 5002:
                        {
                                HPEquipDressRet msg = ProtoBuf.Serializer.Deserialize<HPEquipDressRet>(packet.generateStream());
                                int roleId = msg.roleId;
                                RoleModel rMo = ModelManager.Instance.GetModel<RoleModel>();
                                EquipModel eMo = ModelManager.Instance.GetModel<EquipModel>();
                                RoleInfo rMsg = rMo.getRole(roleId);

                                // A positive offEquipId names an equipment that the model marks as
                                // undressed; zero or a negative value skips this step.
                                if (msg.offEquipId > 0)
                                {
                                        long offEid = msg.offEquipId;
                                        eMo.unDressEquip(offEid);
                                }
                                // Both events go out after the model update, with the bag refresh
                                // dispatched before the dress event.
                                ModelManager.Instance.Dispach("RefreshEquipBagShow", null);
                                ModelManager.Instance.Dispach("EquipModel.EQUIP_DRESS_M", null);
								break;
                        }
                        case 5004:
                        {
                                ModelManager.Instance.Dispach("RefreshEquipBagShow", null);
                                break;
                        }
                        case 5006:
                        {
                                ModelManager.Instance.Dispach("RefreshEquipBagShow", null);
                                break;
                        }
                        case 5008:
                        {
                                ModelManager.Instance.Dispach("RefreshEquipBagShow", null);
                                break;
                        }
                        case 5014:
                        {
								ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow");
                                break;
                        }
                        case 5010:
                        {
								ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow", null);
                                break;
                        }
						case 5012:
						{
								// Deserializing consumes the packet stream; a malformed body
								// throws here, before the bag refresh is dispatched.
								HPEquipPunchRet msg = ProtoBuf.Serializer.Deserialize<HPEquipPunchRet>(packet.generateStream());
								ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow", null);
								break;
						}
						
						//刷新炼化的信息
						case 5016:
						{
								HPEquipSmeltInfoRet msg = ProtoBuf.Serializer.Deserialize<HPEquipSmeltInfoRet>(packet.generateStream());
								// The decoded reply travels under the key "PROTO_VO", so
								// EQUIP_REFRASHED listeners read it from the event args.
								KEventArgs args = new KEventArgs();
								args.Set("PROTO_VO", msg);
								ModelManager.Instance.Dispach(EQUIP_REFRASHED,args);
								break;	
						}
						case 5022:
						{
							// The creation event is dispatched before the bag refresh.
							ModelManager.Instance.Dispach(EQUIP_CREATED);
							ModelManager.Instance.Dispach("RefreshEquipBagShow");
							break;
						}
						case 5020:
						{
							ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow");
							break;
						}
						case 5024:
						{
							ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow", null);							
							break;
						}
		               
		                case 5026:
		                {
				                HPEquipSellRet sellRet = ProtoBuf.Serializer.Deserialize<HPEquipSellRet>(packet.generateStream());
								// SELL_COMPLETE is dispatched before the rewards are logged and
								// before the bag refresh.
								ModelManager.Instance.kDispatcher.Dispach(EquipOprCommand.SELL_COMPLETE);
				                Debug.Log(sellRet.rewards.exp +","+sellRet.rewards.gold+""+sellRet.rewards.smeltValue);
		                		ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow");
						break;
		            	}

		             case 5028:
						{
								// This case only announces the bag size change and dispatches no
								// bag refresh of its own.
								ModelManager.Instance.kDispatcher.Dispach(EXTEND_EQUIP_BAG_SIZE);
		                		break;					
		            	}      

		                case 5030:
		                {
		                	    ModelManager.Instance.kDispatcher.Dispach("RefreshEquipBagShow");		                	
		                		break;
		                }

		                case 5032:
		                {
		                	    ModelManager.Instance.Dispach("RefreshEquipBagShow", null);
		                		break;
		                }
		                
		                //监听服务端返回的炼化信息
		                case 5018:
		                {	//本次炼化的信息
		                		// Handled the same way as 5016, with the reply passed under
		                		// "PROTO_VO" through EQUIP_REFRASHED, so listeners cannot tell the
		                		// two opcodes apart.
		                		HPEquipSmeltInfoRet msg = ProtoBuf.Serializer.Deserialize<HPEquipSmeltInfoRet>(packet.generateStream());
								KEventArgs args = new KEventArgs();
								args.Set("PROTO_VO", msg);
								ModelManager.Instance.Dispach(EQUIP_REFRASHED,args);
		                		break;
		                }
                }
        }
}
