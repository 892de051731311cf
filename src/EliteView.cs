using UnityEngine;

/// <summary>
/// The elite fights part of the battle view.
/// </summary>
public class EliteView : AbstractBattleGameObject
{
    public EliteView(Transform trans) : base(trans)
    {
    }
}
