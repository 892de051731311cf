using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the full-screen panels and the popups under the "Manager" object and calls their show and hide.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum UIType
    {
        Login,
        CreateRoleContent,
        Loading,
        MainContain,
    }

    public enum PopName
    {
        ServerList,
        PublicNotice,
        AccountView,
        ChangeSigin,
        ChangeTitle,
        VIPContent,
        RechargeView,
        MailView,
        DailyGiftUI,
        SmeltView,
        ActivityMain,
        GemLevelUp,
        BookSynthesisView,
        ChatContent,
        CDKeyUI,
        TipPanel,
        HookSetting,
        ToolUse,
        ChangeSkill,
        AllianceCreate,
    }

    public static UIManager Instance;

    /// <summary>
    /// Every UIType needs an entry here. ShowPanel indexes without a check, so a missing one throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<UIType, string> PANEL_Path = new Dictionary<UIType, string>
    {
        { UIType.Login, "UI/Login" },
        { UIType.CreateRoleContent, "UI/CreateRoleContent" },
        { UIType.Loading, "UI/Loading" },
        { UIType.MainContain, "UI/MainContain" },
    };

    public static Dictionary<PopName, string> POP_Path = new Dictionary<PopName, string>
    {
        { PopName.ServerList, "UI/ServerList" },
        { PopName.PublicNotice, "UI/PublicNotice" },
        { PopName.AccountView, "UI/Account/AccountView" },
        { PopName.ChangeSigin, "UI/Account/ChangeSigin" },
        { PopName.ChangeTitle, "UI/Account/ChangeTitle" },
        { PopName.VIPContent, "UI/Account/VIPContent" },
        { PopName.RechargeView, "UI/Recharge/RechargeView" },
        { PopName.MailView, "UI/Mail/MailView" },
        { PopName.DailyGiftUI, "UI/Activity/DailyGiftUI" },
        { PopName.SmeltView, "UI/Smelt/SmeltView" },
        { PopName.ActivityMain, "UI/Activity/ActivityMain" },
        { PopName.GemLevelUp, "UI/Bag/GemLevelUp" },
        { PopName.BookSynthesisView, "UI/Bag/BookSynthesisView" },
        { PopName.ChatContent, "UI/Chat/ChatContent" },
        { PopName.CDKeyUI, "UI/Activity/CDKeyUI" },
        { PopName.TipPanel, "UI/TipPanel" },
        { PopName.HookSetting, "UI/Account/HookSetting" },
        { PopName.ToolUse, "UI/Bag/ToolUse" },
        { PopName.ChangeSkill, "UI/Skill/ChangeSkill" },
        { PopName.AllianceCreate, "UI/Alliance/AllianceCreate" },
    };

    /// <summary>
    /// Holds at most one instance per panel type.
    /// </summary>
    private Dictionary<UIType, GameObject> panels = new Dictionary<UIType, GameObject>();

    public void ShowPanel(UIType type)
    {
        GameObject panel;
        // A destroyed Unity object compares equal to null, so a panel destroyed elsewhere is
        // loaded again.
        if (!panels.TryGetValue(type, out panel) || panel == null)
        {
            panel = AssetManager.GetInstances().GetGameObject(PANEL_Path[type]);
            // Setting parent keeps the world position.
            panel.transform.parent = transform;
            panels[type] = panel;
        }
        // The panel is activated before show so the content runs on an active object.
        panel.SetActive(true);
        BaseUIContent content = panel.GetComponent<BaseUIContent>();
        if (content != null)
        {
            content.show();
        }
    }

    public void HidePanel(UIType type, bool destroy = false)
    {
        GameObject panel;
        // An unknown or already destroyed panel is ignored.
        if (!panels.TryGetValue(type, out panel) || panel == null)
        {
            return;
        }
        // hide runs before deactivating or destroying.
        BaseUIContent content = panel.GetComponent<BaseUIContent>();
        if (content != null)
        {
            content.hide();
        }
        if (destroy)
        {
            // Removing the panel from the cache makes the next ShowPanel load a fresh copy.
            // Destroy itself happens at the end of the frame.
            panels.Remove(type);
            Destroy(panel);
        }
        else
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a popup made by AssetManager.GetGameObject, handing param to its content's show.
    /// </summary>
    public void PopUI(GameObject popup, Params param = null)
    {
        // Popups are not cached. The caller keeps the object and must pass the same one to
        // HidePop.
        popup.transform.parent = transform;
        popup.SetActive(true);
        BaseUIContent content = popup.GetComponent<BaseUIContent>();
        if (content != null)
        {
            content.show(param);
        }
    }

    public void HidePop(GameObject popup, bool destroy = false)
    {
        // Unlike HidePanel, this has no null check, so popup must still exist.
        BaseUIContent content = popup.GetComponent<BaseUIContent>();
        if (content != null)
        {
            content.hide();
        }
        if (destroy)
        {
            Destroy(popup);
        }
        else
        {
            popup.SetActive(false);
        }
    }
}
