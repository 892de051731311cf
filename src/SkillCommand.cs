/*
 * Adds each SkillInfo from a decoded HPSkillInfoSync packet to SkillModel, and logs any decoding
 * error. Also holds the event names and the storage-key prefixes that other skill code uses.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ProtoBuf;
using netProto;

public class SkillCommand : MacroCommand
{
    public static string SKILL_CHANGE_POP = "SKILL_CHANGE_POP";
    public static string SKILL_CHANGE_SELECT = "SKILL_CHANGE_SELECT";
    public static string SKILL_CHANGE_ORDER = "SKILL_CHANGE_ORDER";
    /// <summary>
    /// Indexed by SkillType value; joined with a role id, a prefix forms the SkillModel key for
    /// that slot's equipped list.
    /// </summary>
    public static string[] _PRE = { string.Empty, "s1", "s2", "s3" };
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        Packet packet = notification.Body as Packet;
        System.IO.Stream stream = packet.generateStream();
        try
        {


            Skill.HPSkillInfoSync hpSkillInfo = Serializer.Deserialize<Skill.HPSkillInfoSync>(stream);

            SkillModel model = ModelManager.Instance.GetModel<SkillModel>();
            foreach (Skill.SkillInfo info in hpSkillInfo.skillInfos)
            {
                model.addSkill(info);
            }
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
