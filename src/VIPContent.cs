/*
 * Shows the VIP panel: the player's level, progress toward the next level, and the privileges of
 * one level at a time. init collects the privilege table into vipDataList and fills the header and
 * progress bar from the player's VIP level and recharge total. It starts the page at the player's
 * level, and the next and previous buttons move the page and redraw it through initVIPContent.
 */
using System.Collections.Generic;
using UnityEngine;


public class VIPContent : KUIContent
{

	public UILabel content;
	public UILabel VIPLevel;
	public UILabel VIPLabel1;
    public UILabel VIPLabel2;
    public UILabel VIPLabel3;
    public UILabel VIPLabel4;
	public List<vipPrivilegeData> vipDataList = new List<vipPrivilegeData> ();
	public Transform progress;
    private int pageNum;


    public override void Awake()
    {
        base.Awake();
        content = this.transform.Find("down/Content").GetComponent<UILabel>();
        VIPLevel = this.transform.Find("up/VIPLevel").GetComponent<UILabel>();
        VIPLabel1 = this.transform.Find("midel/VIPLabel1").GetComponent<UILabel>();
        VIPLabel2 = this.transform.Find("midel/VIPLabel2").GetComponent<UILabel>();
        VIPLabel3 = this.transform.Find("midel/VIPLabel3").GetComponent<UILabel>();
        VIPLabel4 = this.transform.Find("down/VIPLabel4").GetComponent<UILabel>();
        progress = transform.Find("midel/progress/progressBar");
    }

	public override void show ()
	{
		init ();
	}

	private void init ()
	{
		Dictionary<int,BaseData> vipData = DataManager.Instance.GetAllData<vipPrivilegeData> ();
		foreach (KeyValuePair<int, BaseData> item in vipData) {
			vipPrivilegeData data = (item.Value as vipPrivilegeData);
			vipDataList.Add (data);
		}

		//根据当前玩家数据，设置本人的vip显示数据.实时数据.
		PlayerBasicInfoModel basicInfoModel = ModelManager.Instance.GetModel<PlayerBasicInfoModel> ();
        int playerVipLevel = basicInfoModel.getVipLevel();
        // Level 15 is treated as the top: the bar is full and no next level is read.
        if (playerVipLevel == 15)
        {
            VIPLevel.text = "VIP" + playerVipLevel;
            VIPLabel1.text = "VIP等级已达到最大等级";
            VIPLabel2.text = "VIP" + playerVipLevel;
            VIPLabel3.text = "VIP" + playerVipLevel;
            progress.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            double playerRecharge = basicInfoModel.getRecharge();
            // The next level's row is taken by list position playerVipLevel + 1, so the list order
            // must match the levels. With 300 recharged and 500 required, diff is 200.
            double diff = vipDataList[playerVipLevel + 1].gold - playerRecharge;
            VIPLevel.text = "VIP" + playerVipLevel;
            VIPLabel1.text = "再充值[ffab00]" + diff + "钻石[ffffff]即可成为[ffab00]VIP" + (playerVipLevel + 1);
            VIPLabel2.text = "VIP" + playerVipLevel;
            VIPLabel3.text = "VIP" + (playerVipLevel + 1);
            // recharge / (recharge + diff) equals recharge over the next level's gold, giving 300
            // / 500 = 0.6 in the example above.
            progress.localScale = new Vector3((float)playerRecharge / (float)(playerRecharge + diff), 1, 1);
        }
        pageNum = playerVipLevel;
		initVIPContent (pageNum);

	}

	private void initVIPContent (int _index)
	{
        vipPrivilegeData vipContentData = vipDataList[_index];
		VIPLabel4.text = "VIP" + vipContentData.level + "等级特权";
		string mercenaryLevelTxt = string.Empty;
		int mercenaryLevel = vipContentData.mercenaryLevel;
		// Mercenary levels 0 to 3 get a name; any other value leaves the text empty.
		switch (mercenaryLevel) {
		case 0:
			mercenaryLevelTxt = "普通培养";
			break;
		case 1:
			mercenaryLevelTxt = "高级培养";
			break;
		case 2:
			mercenaryLevelTxt = "白金培养";
			break;
		case 3:
			mercenaryLevelTxt = "至尊培养";
			break;
		}

		string extendBossAward = string.Empty;
		// Only the listed reward strings get a name; any other value leaves the text empty.
		switch (vipContentData.extBossReward) {
		case "0":
			extendBossAward = "无";
			break;
		case "30000_40001_1":
			extendBossAward = "铜宝箱";
			break;
		case "30000_40002_1":
			extendBossAward = "银宝箱";
			break;
		case "30000_40003_1":
			extendBossAward = "金宝箱";
			break;
		}

        // shopItemCount - 6 is shown as the extra shop slots, so a count of 8 shows 2.
        content.text = "累计充值[ffab00]" + vipContentData.gold + "钻石[ffffff]即可享受该特权\n每天可以购买快速战斗[ffab00]" + vipContentData.buyFastFightTimes
            + "\n[ffffff]每天可以购买挑战BOSS次数 [ffab00]" + vipContentData.canBuyBossCount + "\n[ffffff]每天可以购买金币次数 [ffab00]" + vipContentData.buyCoinTimes
			+ "\n[ffffff]商城额外高级物品栏 [ffab00]" + (vipContentData.shopItemCount - 6) + "\n[ffffff]击败BOSS可额外发现[ffab00]" + extendBossAward
			+ "\n[ffffff]最高佣兵培养 [ffab00]" + mercenaryLevelTxt + "\n[ffffff]快速战斗经验及金币收益加成[ffab00]" + vipContentData.fastFightAdd + "%";
	}

	public void onClose ()
	{
		UIManager.Instance.HidePop (gameObject, true);
	}

	public void OnnextClick ()
	{
		pageNum += 1;
		// Pages stop at 15: moving past it resets pageNum to 15 and leaves the current page drawn.
		if (pageNum >= 16) {
			pageNum = 15;
		} else {
			initVIPContent (pageNum);
		}
	}

	public void OnPreviousClick ()
	{
		pageNum -= 1;
		// Likewise, page 0 is the lower bound; stepping below it restores 0 without redrawing.
		if (pageNum == -1) {
			pageNum = 0;
		} else {
			initVIPContent (pageNum);
		}
	}

	public void OnRechargeClick ()
	{
		GameObject go = AssetManager.GetInstances ().GetGameObject (UIManager.POP_Path [UIManager.PopName.RechargeView], false);
		UIManager.Instance.PopUI (go, null);
		onClose ();
	}
}
