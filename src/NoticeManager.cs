/*
 * Keeps a list of messages, each paired with the Time.time at which it expires, and shows every
 * live one in a single label, one per line, in push order. Init must run before the first push,
 * because Refresh writes to the label that Init finds. Update drops expired entries each frame and
 * redraws only when it removed one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short messages shown over the UI in the notice label, each for a few seconds.
/// </summary>
public class NoticeManager : MonoBehaviour
{
    public const float SHOW_SECONDS = 3f;

    public static NoticeManager Instance;

    private UILabel label;
    private List<KeyValuePair<string, float>> notices = new List<KeyValuePair<string, float>>();

    public void Init()
    {
        GameObject go = AssetManager.GetInstances().GetGameObject("UI/Notice");
        go.transform.parent = transform;
        label = go.GetComponentInChildren<UILabel>();
    }

    public void pushNotice(string notice)
    {
        // A single notice goes through the list path, so both entry points set the same expiry and
        // redraw once.
        PushNoticeList(new List<string> { notice });
    }

    public void PushNoticeList(List<string> noticeList)
    {
        foreach (string notice in noticeList)
        {
            // The expiry is push time plus three seconds. A notice pushed at time 10.0 is dropped
            // on the first frame at or after 13.0.
            notices.Add(new KeyValuePair<string, float>(notice, Time.time + SHOW_SECONDS));
        }
        Refresh();
    }

    void Update()
    {
        if (notices.RemoveAll(n => n.Value <= Time.time) > 0)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, float> notice in notices)
        {
            lines.Add(notice.Key);
        }
        // With no notices left, the join gives an empty string and the label is blanked.
        label.text = string.Join("\n", lines);
    }
}
