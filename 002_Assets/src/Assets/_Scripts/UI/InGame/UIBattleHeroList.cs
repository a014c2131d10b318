/*
 * Holds the battle hero portraits in a single row and centres them in a 790-unit width. It also
 * acts as a tutorial activator, placing a guide trigger on the portrait whose hero type matches
 * the tutorial event parameter.
 */
using System.Collections.Generic;

using UnityEngine;


public class UIBattleHeroList : UIPanelBase, ITutorialActivator
{

    public GameObject Container;

    public GameObject gameObj;

    public tk2dUIItem item;

    /// <summary>
    /// Portraits keyed by the slot number given to AddHeroUI.
    /// </summary>
    private Dictionary<int, GameObject> games = new Dictionary<int, GameObject>();

    protected override void _OnActived()
    {
        mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
    }

    protected override void _OnDeactived()
    {
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void AddHeroUI(GameObject gameObj, int i)
    {
        gameObj.transform.parent = Container.transform;
        // Dictionary.Add throws if the slot key is already present.
        games.Add(i, gameObj);
        this.layout();
    }

    private void layout()
    {
        int Count = games.Count;
        float width = 790;

        float rowWidth = Count * 150;
        float halfWidth = width / 2;
        float margin = (width - rowWidth) / 2;
        // The slot keys must run from 0 to Count-1, because each one is looked up directly. Each
        // slot is 150 wide and the row is centred. For example, with three slots the margin is 170
        // and slots 2, 1, 0 sit at x -150, 0 and 150.
        for (int i = Count - 1; i >= 0; i--)
        {
            GameObject gameObj = games[i];
            gameObj.transform.localPosition = new Vector3((Count - 1 - i) * 150 - halfWidth + 150 / 2 + margin, 0, 0);
        }

    }

    #region ITutorialActivator Members

    public TutorialActivatorID ActivatorID
    {
        get { return TutorialActivatorID.BattleHeroList; }
    }

    public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        UIBattleHero target = null;
        // Picks the first portrait whose hero type id equals the event parameter.
        foreach (var v in games)
        {
            target = v.Value.GetComponent<UIBattleHero>();
            if (target.typeId == e.Params)
            {
                break;
            }
            target = null;
        }
        // When no portrait matches, an error is logged and the event is still reported as handled.
        if (target == null)
        {
            Debug.LogError("UIBattleHeroList:hero item not found " + e.Params);
            return true;
        }
        // A trigger is registered only if the first trigger in the config has not been finished
        // yet.
        if (!mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger(config.items[0]))
        {
            TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
            trigger.UIItem = target.UIItem;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
        }

        return true;
    }

    public void DeactiveTutorialUI()
    {
    }

    #endregion
}
