// Stand-in for the fight, which the game's fragments do not hold (its units, waves, skills and their effects). The battle
// scene starts it; it does to the battle screens only what the fight would: the clock runs the HUD's timer and stops while
// the pause menu (ui_BattleMenu) is open, until its ResumeHandler; the stage count shows the first of the battle's waves;
// each hero's HP bar is full and his MP fills until setUse(true) makes his skill ready; a click on a ready hero uses the
// skill. The host's `win` and `lose` end the battle with the result request of its type.
using System.Collections.Generic;
using UnityEngine;

public class Fight : MonoBehaviour
{
    const int MpPerSecond = 200;       // a hero's skill is ready after five seconds

    static Fight current;
    List<Hero> heroes;
    UIBattleHero[] slots;
    float timer;
    bool paused;

    public static void Begin(UIBattleHeroList heroBar)
    {
        current = new GameObject("Fight").AddComponent<Fight>();
        current.heroes = MyBattleManager.Instance.CreateHeroes(heroBar, current.UseSkill);
        current.slots = heroBar.GetComponentsInChildren<UIBattleHero>();
    }

    // the scene up: the first of the battle's waves (none for a tower or arena battle), no chest, the clock at 0, HP full
    void Start()
    {
        UIGroupBattle hud = MyUIManager.Instance.UI_Battles;
        hud.max = MyBattleManager.Instance.GetCurrentDungeon().stages.Length;
        if (hud.max > 0)
            hud.SetStageCount(hud.max - 1);
        else
            hud.HideStageCount();
        hud.SetDropCount(0);
        hud.SetTimer(0f);
        for (int i = 0; i < slots.Length; i++)
            slots[i].SetHp(heroes[i].Hp);
    }

    // each second of the clock the timer shows it and the heroes' MP fills
    void Update()
    {
        UIBattleMenu menu = MyUIManager.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_BattleMenu) as UIBattleMenu;
        if (menu != null && menu.ResumeHandler == null)
        {
            paused = true;
            menu.ResumeHandler = () => paused = false;
        }
        if (paused)
            return;
        int second = (int)timer;
        timer += Time.deltaTime;
        if ((int)timer == second)
            return;
        MyUIManager.Instance.UI_Battles.SetTimer(timer);
        for (int i = 0; i < slots.Length; i++)
        {
            if (heroes[i].Mp == 1000)
                continue;
            heroes[i].Mp += MpPerSecond;
            slots[i].setMp(heroes[i].Mp);
            if (heroes[i].Mp == 1000)
                slots[i].setUse(true);
        }
    }

    // a ready hero clicked: he plays his skill and his MP is spent
    void UseSkill(UIBattleHero slot)
    {
        Hero hero = heroes[System.Array.IndexOf(slots, slot)];
        hero.PlayByIndex(3);
        hero.Mp = 0;
        slot.setMp(0);
    }

    // win (1) or lose (0): the clock stops and the result goes to the server (a maze's result is the server's own)
    public static string End(int result)
    {
        if (current == null || !current.enabled)
            return "no battle to end";
        current.enabled = false;
        MyNetManager net = MyNetManager.Instance;
        if (MyBattleManager.Instance.battleType == BattleType.Tower)
            net.towerController.SendBattleResult(current.heroes, result);
        else if (MyBattleManager.Instance.battleType == BattleType.Maze)
            net.activitycontroller.MazeBattleResult();
        else if (MyBattleManager.Instance.battleType == BattleType.ArenaChallenge)
            net.arenaController.ChallengeResult(result);
        else
            net.dungeonController.FinishDungeonRequest(result);
        return "";
    }
}
