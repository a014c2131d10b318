using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum BattleType
{
    Endless,
    Maze,
    ArenaChallenge,
    ArenaDefend,
    Tower,
}

/// <summary>
/// 战斗: the battle being entered (its type, dungeon and tower floor); loads the battle scene, whose heroes are those
/// of the formation of the battle's type.
/// </summary>
public class MyBattleManager : mySingleton<MyBattleManager>
{
    /// <summary>
    /// The scene number handed to UILoading.LoadScene.
    /// </summary>
    public const int BattleScene = 3;

    public BattleType battleType;
    public int DungeonId;
    public int TowerStage;

    public DungeonInfo GetCurrentDungeon()
    {
        return mySingleton<MyDungeonManager>.Instance.GetDungeonInfo(DungeonId);
    }

    // icons, effectIds and scenes name the unit, effect and scene bundles the fight loads
    public void EnterBattleScene(ArrayList icons, ArrayList effectIds, ArrayList scenes)
    {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading, (int)LayerDepth.NormalUI) as UILoading).LoadScene(BattleScene);
    }

    /// <summary>The battle's heroes (the battle scene calls it once built): one Hero, and one slot of the hero bar (a click on
    /// it calls skill), per hero of the formation.</summary>
    public List<Hero> CreateHeroes(UIBattleHeroList heroBar, System.Action<UIBattleHero> skill)
    {
        List<Hero> heroes = new List<Hero>();
        int count = 0;
        // Formation order sets hero and slot order. Ids without HeroInfo are skipped without using
        // a slot, so [3,0,7] with 0 unknown fills slots 0 and 1.
        foreach (int id in mySingleton<MyHeroManager>.Instance.GetFormation(battleType))
        {
            HeroInfo info = mySingleton<MyHeroManager>.Instance.getHeroInfo(id);
            if (info == null)
                continue;
            Hero hero = new GameObject("Hero" + count).AddComponent<Hero>();
            hero.id = id;
            hero.group = 1;
            hero.heroFightInfo = new HeroFightInfo { id = id, icon = info.heroConfig.icon, heroData = info.heroData, hpMax = info.heroData.hp };
            // Heroes start at full hp.
            hero.Hp = hero.heroFightInfo.hpMax;
            GameObject slot = Object.Instantiate(Resources.Load("UI/UIBattleHero")) as GameObject;
            slot.name = "UIBattleHero" + count;
            heroBar.AddHeroUI(slot, count++);
            slot.GetComponent<UIBattleHero>().SetData(hero, skill);
            heroes.Add(hero);
        }
        // Called once, after every slot has been added.
        heroBar.ActiveUI();
        return heroes;
    }
}
