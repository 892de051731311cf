/*
 * SetPlayerInfo stores the record and sets IsInit. The getters and setters read and write that
 * PlayerInfo directly, so they throw until it has been set. TitleList hands out the record's own
 * list. StateInfo holds the daily counters. Three Update methods change those counters and send a
 * notification, while the plain setters send none.
 */
using System.Collections.Generic;
using Player;

/// <summary>
/// The player's own record and daily counters, as the login reply and the state syncs give them.
/// </summary>
public class PlayerBasicInfoModel : BaseModel
{
    /// <summary>
    /// Set only by SetPlayerInfo. It tells callers whether the record-backed members are usable
    /// yet.
    /// </summary>
    public bool IsInit;

    public PlayerInfo PlayerInfoData;

    /// <summary>
    /// Starts as an empty instance so counter reads work before login. PlayerInfoCommand replaces
    /// it on login and on each state sync.
    /// </summary>
    public HPPlayerStateSync StateInfo = new HPPlayerStateSync();

    /// <summary>
    /// The maps the player can enter, in table order.
    /// </summary>
    public List<mapData> MapList;

    public List<int> TitleList
    {
        get { return PlayerInfoData.titles; }
    }

    public int SelectedTitle
    {
        get { return PlayerInfoData.titleId; }
        // The value is written straight into the record, and no notification is sent.
        set { PlayerInfoData.titleId = value; }
    }

    public void SetPlayerInfo(PlayerInfo info)
    {
        PlayerInfoData = info;
        IsInit = true;
    }

    public int getPlayerId()
    {
        return PlayerInfoData.playerId;
    }

    public string getSignature()
    {
        return PlayerInfoData.signature;
    }

    public int getGold()
    {
        return PlayerInfoData.gold;
    }

    public void setGold(int gold)
    {
        // Like the other setters here, this changes the record silently, so views refresh only
        // when something else notifies them.
        PlayerInfoData.gold = gold;
    }

    public int getCoin()
    {
        return PlayerInfoData.coin;
    }

    public void setCoin(int coin)
    {
        PlayerInfoData.coin = coin;
    }

    public int getVipLevel()
    {
        return PlayerInfoData.vipLevel;
    }

    public void setVipLevel(int vipLevel)
    {
        PlayerInfoData.vipLevel = vipLevel;
    }

    public int getRecharge()
    {
        return PlayerInfoData.recharge;
    }

    public int getSmeltValue()
    {
        return PlayerInfoData.smeltValue;
    }

    public void setSmeltValue(int smeltValue)
    {
        PlayerInfoData.smeltValue = smeltValue;
    }

    public void setContribution(int contribution)
    {
        PlayerInfoData.contribution = contribution;
    }

    public void setHonorValue(int honorValue)
    {
        PlayerInfoData.honorValue = honorValue;
    }

    public int getReputationValue()
    {
        return PlayerInfoData.reputationValue;
    }

    public void setReputationValue(int reputationValue)
    {
        PlayerInfoData.reputationValue = reputationValue;
    }

    public int getCurMapId()
    {
        return PlayerInfoData.curMapId;
    }

    public int getPassMapId()
    {
        return PlayerInfoData.passMapId;
    }

    public int getCurrentEquipBagSize()
    {
        return PlayerInfoData.equipBagSize;
    }

    public int getIsSellEquip()
    {
        return PlayerInfoData.sellEquip;
    }

    public int getIsChatClose()
    {
        return PlayerInfoData.chatClose;
    }

    public int getIsShowArea()
    {
        return PlayerInfoData.showArea;
    }

    public int getIsMusicOpen()
    {
        return PlayerInfoData.musicOn;
    }

    public int getIsSoundOpen()
    {
        return PlayerInfoData.soundOn;
    }

    public int GetQuickBattleRemainingTimes()
    {
        return StateInfo.fastBattleTimes;
    }

    public int GetQuickBattleBoughtTimes()
    {
        return StateInfo.fastBattleBuyTimes;
    }

    public void UpdateBossFightTimes(int times)
    {
        StateInfo.bossFightTimes = times;
        // The notification body is the new count, not the whole state.
        ApplicationFacade.GetInstance().SendNotification(BattleNotifications.UPDATE_CHALLENGE_BOSS_TIMES, times);
    }

    public void UpdateBossFightBuyTimes(int times)
    {
        StateInfo.bossFightBuyTimes = times;
        // Unlike the other two updates, this one sends the whole StateInfo, under the same
        // UpdateUserStateInfo name that PlayerInfoCommand uses.
        ApplicationFacade.GetInstance().SendNotification("UpdateUserStateInfo", StateInfo);
    }

    public void UpdateEliteTimes(int times, int buyTimes)
    {
        StateInfo.eliteFightTimes = times;
        StateInfo.eliteFightBuyTimes = buyTimes;
        // Only times goes into the notification. Listeners must read buyTimes from StateInfo.
        ApplicationFacade.GetInstance().SendNotification(BattleNotifications.UPDATE_ELITE_FIGHT_TIMES, times);
    }
}
