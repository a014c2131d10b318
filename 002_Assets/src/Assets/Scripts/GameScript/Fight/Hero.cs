using UnityEngine;

/// <summary>
/// 战斗单位: a hero or monster on the field (group 1 is the player's side) with its fight stats; plays its animations by index or name.
/// </summary>
public class Hero : MonoBehaviour
{
    // idle and run, then the eight actions that a tap plays at random (PlayByIndex(1..8))
    public static readonly string[] Animations = { "idle", "run", "attack", "skill1", "skill2", "skill3", "hurt", "win", "die" };

    public int id;
    public int group;
    public int Hp;
    public int Mp;
    public HeroFightInfo heroFightInfo;
    public string CurrentAnimation;

    public void PlayByIndex(int index)
    {
        PlayByName(Animations[index]);
    }

    public void PlayByName(string name)
    {
        CurrentAnimation = name;
    }
}
