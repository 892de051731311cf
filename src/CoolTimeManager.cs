/*
 * Countdowns share one list of callback and seconds-left pairs: addsCoolTime appends,
 * deleteCoolTime removes, and Update lowers each by the frame time once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Countdowns: each frame a countdown's callback gets false and the seconds left, then once true when it
/// runs out, after which it is dropped.
/// </summary>
public class CoolTimeManager : MonoBehaviour
{
    public delegate void CoolTimeCallBack(bool isOver, float leftTime);

    public static CoolTimeManager Instance;

    private List<KeyValuePair<CoolTimeCallBack, float>> coolTimes = new List<KeyValuePair<CoolTimeCallBack, float>>();

    public void addsCoolTime(float seconds, CoolTimeCallBack callBack)
    {
        coolTimes.Add(new KeyValuePair<CoolTimeCallBack, float>(callBack, seconds));
    }

    public void deleteCoolTime(CoolTimeCallBack callBack)
    {
        // Drops every countdown with this callback, so a callback added twice loses both.
        coolTimes.RemoveAll(c => c.Key == callBack);
    }

    void Update()
    {
        // Loops over a copy so callbacks may add or delete countdowns, and ones added here start
        // next frame.
        foreach (KeyValuePair<CoolTimeCallBack, float> coolTime in coolTimes.ToArray())
        {
            int index = coolTimes.IndexOf(coolTime);
            // A countdown deleted by an earlier callback this frame is no longer found and is
            // skipped.
            if (index < 0)
            {
                continue;
            }
            float left = coolTime.Value - Time.deltaTime;
            if (left > 0f)
            {
                coolTimes[index] = new KeyValuePair<CoolTimeCallBack, float>(coolTime.Key, left);
                coolTime.Key(false, left);
            }
            else
            {
                coolTimes.RemoveAt(index);
                coolTime.Key(true, 0f);
            }
        }
    }
}
