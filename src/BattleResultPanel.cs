using UnityEngine;

/// <summary>
/// The result panel of a quick battle, an offline report or a sweep; its CloseButton closes it.
/// </summary>
public class BattleResultPanel : BaseUIContent
{
    public UILabel titleLabel;
    public UILabel textLabel;

    public void SetTitle(string title)
    {
        titleLabel.text = title;
    }

    public void AddText(string text)
    {
        textLabel.text += text;
    }
}
