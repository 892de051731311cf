/*
 * Stores a role's equipped skills per slot. It decodes HPSkillInfo and writes its three id lists
 * into SkillModel under the keys built from SkillCommand._PRE and the role id. It then dispatches
 * REFRESH_ROLE. The dispatch runs only if decoding and all three updates succeed; otherwise the
 * exception is logged.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;
using netProto;

public class SkillSyncCommand : MacroCommand 
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		Packet packet = notification.Body as Packet;
		System.IO.Stream stream = packet.generateStream();

        try
        {

            Skill.HPSkillInfo hpSkillInfo = Serializer.Deserialize<Skill.HPSkillInfo>(stream);
            
            System.Collections.Generic.List<int> s1SkillList = hpSkillInfo.skillId1;
            System.Collections.Generic.List<int> s2SkillList = hpSkillInfo.skillId2;
            System.Collections.Generic.List<int> s3SkillList = hpSkillInfo.skillId3;
            int roleId = hpSkillInfo.roleId;
            SkillModel model = ModelManager.Instance.GetModel<SkillModel>();
            // skillId1, skillId2 and skillId3 go to the zhudong, beidong1 and beidong2 keys
            // respectively, the same keys ChangeSkillUIContent reads.
            model.updataRoleSkill(SkillCommand._PRE[(int)SkillType.zhudong] + roleId, s1SkillList);
            model.updataRoleSkill(SkillCommand._PRE[(int)SkillType.beidong1] + roleId, s2SkillList);
            model.updataRoleSkill(SkillCommand._PRE[(int)SkillType.beidong2] + roleId, s3SkillList);
            ModelManager.Instance.kDispatcher.Dispach(RoleModel.REFRESH_ROLE);
        }
        catch (Exception exc)
        {
            UnityEngine.Debug.Log(exc.ToString());
        }
        finally
        {
            UnityEngine.Debug.Log(string.Empty);
        }
    }
}
