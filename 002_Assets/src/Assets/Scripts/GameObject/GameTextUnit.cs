using UnityEngine;

// 战斗飘字的种类（GameFactory.textPrefab的下标）
public enum GameText
{
    Damage,
}

/// <summary>
/// 战斗飘字: a text of the battle, taken from and given back to GameFactory's pool of its kind.
/// </summary>
public class GameTextUnit : MonoBehaviour
{
    public GameText Index;
}
