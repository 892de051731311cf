/*
 * Shows the home page header and its shortcut buttons. Awake caches the labels, the experience
 * slider and the hint badges, and wires the clicks. show() re-adds the gift and mail listeners if
 * they are missing and fills the header now, or once player info is initialized; hide() removes
 * those listeners. Handlers open a popup through UIManager, ask for a tab change by sending
 * "MainContainMediator.CHANGE_SCENE" with a Params carrying "ID" and optionally "ShowChatView", or
 * send a proto packet.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using Role;
using Alliance;
using Player;
using MapScene;
using PvP;
using Mission;

public class MainPage : BaseUIContent
{
    private UILabel goldLabel;
    private UILabel dimondLabel;
    private UILabel levelLabel;
    private UILabel vipLabel;
    private UILabel nameLabel;
    private UISlider expBar;
    private UISprite JobIcon;
    private List<UIToggle> toggleList;

    private UIButton noticeButton;
    private GameObject noticeHint;

    private UIButton mailButton;
    private GameObject mailHint;

    private UIButton giftButton;
    private GameObject giftHint;

    private GameObject smeltHint;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        Transform trans = this.transform;
        toggleList = new List<UIToggle>();
        // Holds only the teamwork toggle.
        toggleList.Add(transform.Find("middle_buttons/teamwork").GetComponent<UIToggle>());
        goldLabel = transform.Find("Head_buttons/info2/gold/Sprite/Label").GetComponent<UILabel>();
        dimondLabel = transform.Find("Head_buttons/info2/diamond/Sprite/Label").GetComponent<UILabel>();
        levelLabel = transform.Find("Head_buttons/info2/levelLabel").GetComponent<UILabel>();
        vipLabel = transform.Find("Head_buttons/info2/vipLabel").GetComponent<UILabel>();
        nameLabel = transform.Find("Head_buttons/Name/Label").GetComponent<UILabel>();
        expBar = transform.Find("Head_buttons/info2/exp/bg").GetComponent<UISlider>();
        
        // Unlike the gift and mail listeners, this attribute-refresh listener is added only here
        // and is left alone by hide().
        ModelManager.Instance.AddModelListenner("ConsumCommand.ATTRIBUTE_REFRASH", UpdateView);
        // show() checks HasEventListener before adding these two again, so a show right after
        // Awake does not register them twice.
        ModelManager.Instance.kDispatcher.AddEventListener(DailyGiftPanel.MissionUpdata, ShowGiftHint);
        ModelManager.Instance.kDispatcher.AddEventListener(MailModel.MAIL_REFRESH, ShowMailHint);
        
        noticeButton = trans.FindChild("Head_buttons/buttons_s/PublicNoticeBtn").GetComponent<UIButton>();
        noticeHint = noticeButton.transform.FindChild("new_mc").gameObject;

        mailButton = trans.FindChild("Head_buttons/buttons_s/youjian").GetComponent<UIButton>();
        mailHint = mailButton.transform.FindChild("new_mc").gameObject;
        // Mail and gift badges start hidden until their events report something; notice and smelt
        // badges take their state from HintUtility.InitializeHint below.
        mailHint.gameObject.SetActive(false);

        giftButton = trans.FindChild("Head_buttons/buttons_s/Gift").GetComponent<UIButton>();
        giftHint = giftButton.transform.FindChild("new_mc").gameObject;
        giftHint.gameObject.SetActive(false);

        smeltHint = trans.FindChild("middle_buttons/Ronglian/new_mc").gameObject;

        HintUtility.InitializeHint(noticeHint, "FirstClickNotice");
        HintUtility.InitializeHint(smeltHint, "FirstClickSmelt");

        UIEventListener.Get(noticeButton.gameObject).onClick = OnNoticeButtonClick;
        UIEventListener.Get(mailButton.gameObject).onClick = OnMailButtonClick;
        UIEventListener.Get(giftButton.gameObject).onClick = OnGiftButtonClick;

    }

    private void ShowGiftHint(KBaseEvent<string, KEventArgs> args)
    {
        // The badge shows as soon as any mission in "itemlist" has tag set; with three items and
        // only the second tagged, the loop stops at the second. A missing or non-list value, or no
        // tagged item, hides it.
        List<HPMissionInfo> itemList = args.data.Get("itemlist") as List<HPMissionInfo>;
        if (itemList != null)
        {
            foreach (var item in itemList)
            {
                if (item.tag)
                {
                    giftHint.gameObject.SetActive(true);
                    return;
                }
            }
        }
        giftHint.gameObject.SetActive(false);
    }

    private void ShowMailHint(KBaseEvent<string, KEventArgs> args)
    {
        // The event payload is ignored; every MAIL_REFRESH reads the model again, showing the
        // badge while the reward mail count is above zero.
        MailModel mailModel = ModelManager.Instance.GetModel<MailModel>();
        if (mailModel.getRewardMailSize() > 0)
        {
            mailHint.gameObject.SetActive(true);
        }
        else
        {
            mailHint.gameObject.SetActive(false);
        }
    }

    private void OnNoticeButtonClick(GameObject go)
    {
        // The notice hint is dismissed with false and empty strings, while smelt and skill hints
        // pass a localized title and text.
        HintUtility.HideHint(noticeHint, "FirstClickNotice", false, string.Empty, string.Empty);

        //open popui
        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.PublicNotice], false);
        // No "TYPE" key is set; PublicNotice.show checks that key to choose between text passed in
        // and a web fetch.
        Params param = new Params();
        UIManager.Instance.PopUI(popGameObject, param);
    }

    /// <summary>
    /// 邮箱UI
    /// </summary>
    /// <param name="go"></param>
    private void OnMailButtonClick(GameObject go)
    {
        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.MailView], false);
        UIManager.Instance.PopUI(popGameObject, null);
    }

    private void OnGiftButtonClick(GameObject go)
    {
        Debug.Log("OnClickByDailyGift");
        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.DailyGiftUI], false);
        UIManager.Instance.PopUI(popGameObject, null);
    }

    private void Update()
    {
    }

    public override void show()
    {
        if (!ModelManager.Instance.kDispatcher.HasEventListener(DailyGiftPanel.MissionUpdata, ShowGiftHint))
        {
            ModelManager.Instance.kDispatcher.AddEventListener(DailyGiftPanel.MissionUpdata, ShowGiftHint);
        }
        if (!ModelManager.Instance.kDispatcher.HasEventListener(MailModel.MAIL_REFRESH, ShowMailHint))
        {
            ModelManager.Instance.kDispatcher.AddEventListener(MailModel.MAIL_REFRESH, ShowMailHint);
        }
        PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        // Before player info is initialized UpdateView is deferred until "UserInfoAssmebli_M"
        // fires; after that it runs at once.
        if (!model.IsInit)
        {
            ModelManager.Instance.AddModelListenner("UserInfoAssmebli_M", UpdateView);
        }
        else
        {
            UpdateView(null);
        }

    }

    public void UpdateView(KBaseEvent<string, KEventArgs> args)
    {
        // Coin goes to goldLabel and getGold to dimondLabel.
        PlayerBasicInfoModel model = ModelManager.Instance.GetModel<PlayerBasicInfoModel>();
        RoleModel roleModel = ModelManager.Instance.GetModel<RoleModel>();
        levelLabel.text = "等级：" + roleModel.mainRole.level.ToString() + "级";
        goldLabel.text = model.getCoin().ToString();
        dimondLabel.text = model.getGold().ToString();
        vipLabel.text = "VIP" + model.getVipLevel().ToString();
        nameLabel.text = roleModel.getMainRoleName();
        // Fill ratio is current experience over the table value for the current level; the 1.0f
        // factor makes the division floating point, so 300 over 1200 gives 0.25 instead of
        // truncating.
        expBar.value = roleModel.mainRole.exp * 1.0f / DataManager.Instance.GetData<roleLevelExpData>(roleModel.mainRole.level).exp;
    }

    /// <summary>
    /// 根据职业类型修改图片 ( 1 - 战士 2 - 法师  3 - 道士)
    /// </summary>
    /// <param name="job"></param>
    private void UpdateJobIcon(int job)
    {
        // Values other than 1 to 3 only log an error and leave the sprite unchanged.
        switch (job)
        {
            case 1:
                JobIcon.spriteName = "img_8";
                break;
            case 2:
                JobIcon.spriteName = "img_7";
                break;
            case 3:
                JobIcon.spriteName = "img_9";
                break;
            default:
                Debug.LogError("职业类型传递出错");
                break;
        }
    }

    public override void hide()
    {
        // Each listener is removed only if it is present, so calling hide without a prior show, or
        // twice, removes nothing extra.
        if (ModelManager.Instance.kDispatcher.HasEventListener("UserInfoAssmebli_M", UpdateView))
        {
            ModelManager.Instance.kDispatcher.RemoveEventListener("UserInfoAssmebli_M", UpdateView);
        }

        if (ModelManager.Instance.kDispatcher.HasEventListener(DailyGiftPanel.MissionUpdata, ShowGiftHint))
        {
            ModelManager.Instance.kDispatcher.RemoveEventListener(DailyGiftPanel.MissionUpdata, ShowGiftHint);
        }

        if (ModelManager.Instance.kDispatcher.HasEventListener(MailModel.MAIL_REFRESH, ShowMailHint))
        {
            ModelManager.Instance.kDispatcher.RemoveEventListener(MailModel.MAIL_REFRESH, ShowMailHint);
        }
    }

    /// <summary>
    /// 融炼系统UI
    /// </summary>
    public void OnClickBySmelt()
    {
        Debug.Log("OnClickBySmelt");

        // Opens the popup first, then dismisses the first-click hint with the localized smelt
        // intro title and content.
        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.SmeltView], false);
        UIManager.Instance.PopUI(popGameObject, null);

        HintUtility.HideHint(smeltHint, "FirstClickSmelt", true, GetLangValue("@SmeltIntroTitle"), GetLangValue("@SmeltIntroContent"));
    }

    /// <summary>
    /// 账户UI
    /// </summary>
    public void OnClickByAccount()
    {
        Debug.Log("OnClickByAccount");

        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.AccountView], false);
        UIManager.Instance.PopUI(popGameObject, null);
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void OnRechargeClick()
    {
        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.RechargeView], false);
        UIManager.Instance.PopUI(popGameObject, null);
    }

    /// <summary>
    /// 商店
    /// </summary>
    public void OnClickByShop()
    {
        Params body = new Params();
        // This body has the shape MainContain.ChangeScene(Params) reads: "ID" holding a SceneType
        // value.
        body.Set("ID", MainContain.SceneType.ShopId);
        SendNotification("MainContainMediator.CHANGE_SCENE", body);
    }

    /// <summary>
    /// 竞技场
    /// </summary>
    public void OnClickByArena()
    {
        // A fight value of at least 1000 is needed; 999 gets the localized notice and 1000
        // switches to the arena tab.
        if (this.GetModel<RoleModel>().mainRole.fight < 1000)
        {
            List<string> noticeList = new List<string>();
            noticeList.Add(GetLangValue("@AreaFightValue"));
            NoticeManager.Instance.PushNoticeList(noticeList);
        }
        else
        {
            Params body = new Params();
            body.Set("ID", MainContain.SceneType.ArenaId);
            SendNotification("MainContainMediator.CHANGE_SCENE", body);
        }
    }

    /// <summary>
    /// 切换组队副本场景
    /// </summary>
    public void OnClickByTeamBattle()
    {
        Params body = new Params();
        body.Set("ID",MainContain.SceneType.TeamBattleMainId);
        SendNotification("MainContainMediator.CHANGE_SCENE", body);
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void OnClickByActivity()
    {
        Debug.Log("OnClickByActivity");

        GameObject popGameObject = AssetManager.GetInstances().GetGameObject(UIManager.POP_Path[UIManager.PopName.ActivityMain], false);
        UIManager.Instance.PopUI(popGameObject, null);
    }

    /// <summary>
    /// 点击军团按钮
    /// </summary>
    public void OnClickByAlliance()
    {
        // Sends an empty enter request with packet id 9020; no tab is switched here.
        HPAllianceEnterC c = new HPAllianceEnterC();
        PacketManager.getInstance().sendProto(9020, c);
    }
    /// <summary>
    /// 点击排行按钮
    /// </summary>
    public void OnClickByRanking()
    {
        Params body = new Params();
        body.Set("ID", MainContain.SceneType.Ranking);
        SendNotification("MainContainMediator.CHANGE_SCENE", body);
    }

    /// <summary>
    /// 打开聊天窗口
    /// </summary>
    public void OnClickChatConten()
    {
        Params body = new Params();
        // Chat opens by selecting the battle tab with "ShowChatView" true, so the chat
        // notification follows the tab change.
        body.Set("ID", MainContain.SceneType.BattleId);
        body.Set("ShowChatView", true);
        SendNotification("MainContainMediator.CHANGE_SCENE", body);
    }
}
