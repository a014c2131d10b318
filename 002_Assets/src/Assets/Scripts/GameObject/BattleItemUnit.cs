using UnityEngine;

/// <summary>
/// 战斗物品: an object of the battle (a dropped chest), taken from and given back to GameFactory's pool of its Type.
/// </summary>
public class BattleItemUnit : MonoBehaviour
{
    /// <summary>
    /// This names the pool the object goes back to, so it must match the pool it came from.
    /// </summary>
    public GameUtility.BattleItem Type;
}
