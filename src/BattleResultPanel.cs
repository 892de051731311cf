using UnityEngine;

/// <summary>
/// The result panel of a quick battle, an offline report or a sweep.
/// </summary>
public class BattleResultPanel : MonoBehaviour
{
    public void SetTitle(string title)
    {
    }

    public void AddText(string text)
    {
    }
}
