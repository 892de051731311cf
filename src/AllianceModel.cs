/*
 * Holds the alliance state that AllianceCommand writes from server packets: the enter result, the
 * alliance info and the member list. Views read it back through the getters.
 */
using System.Collections.Generic;
using PureMVC.Core;
using DataAccess;
using ProtoBuf;
using Alliance;
using Network;

public class AllianceModel : BaseModel
{
	public bool HasAlliance;
	public AllianceMember MyMemberInfo;
	private HPAllianceInfoS allianceInfo;
	private List<AllianceMember> allianceMembers;
	
    public AllianceModel ()
    {
    }
	
	public void setAllianceInfo(HPAllianceInfoS allianceInfo){
		this.allianceInfo=allianceInfo;
	}
	public HPAllianceInfoS GetMyAllianceInfo(){
		return allianceInfo;
	} 
	
	public void setAllianceMembers(List<AllianceMember> allianceMembers){
		this.allianceMembers=allianceMembers;
	}
	public List<AllianceMember> GetMembers(){
		return allianceMembers;
	}
	/// <summary>
	/// A linear scan that returns the first member with a matching id, or null; it throws if
	/// setAllianceMembers has not supplied a list yet.
	/// </summary>
	public AllianceMember GetAllianceMemberById(int id){
		foreach(AllianceMember member in allianceMembers){
			if(member.id==id){
				return member;
			}
		}
		return null;
	}
	
	/// <summary>
	/// True only when info is stored and its id is non-zero, independent of the HasAlliance field.
	/// </summary>
	public bool IsHaveAlliance(){
		return allianceInfo != null && allianceInfo.id != 0;
	}
	
	public long getBossLeftTime(){
		if(allianceInfo!=null){
			return allianceInfo.bossTime;
		}
		// 0 when no alliance info has been stored.
		return 0;
	}
}
