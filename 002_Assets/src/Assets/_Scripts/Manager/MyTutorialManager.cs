/*
 * Runs step-by-step guides from the "game" tutorial table, one at a time. SendEvent makes a
 * tutorial pending when its event and parameter match and some of its steps are not done. A
 * pending tutorial starts once its screen has registered: it is made current, ActiveTutorialUI is
 * called, and NextTrigger shows the first undone trigger. Each finished step is stored in
 * PlayerPrefs. When no step is left, Finish clears the guide and sends PrevioutTutorialFinish, so
 * tutorials chained to it can become pending. Unregistering the running screen drops its triggers
 * but keeps the tutorial pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导: a tutorial of the table (game/tutorial) starts on its event and goes to its screen (activator) once that
/// screen is registered; the screen's triggers are done one after the other, each remembered in PlayerPrefs. When all
/// are done the screen's guide ends and PrevioutTutorialFinish may start the next tutorial.
/// </summary>
public class MyTutorialManager : mySingleton<MyTutorialManager>
{
    /// <summary>
    /// One screen per activator id; a later registration with the same id replaces the earlier one.
    /// </summary>
    readonly Dictionary<TutorialActivatorID, ITutorialActivator> _activators = new Dictionary<TutorialActivatorID, ITutorialActivator>();
    readonly Dictionary<int, TutorialEvent> _pending = new Dictionary<int, TutorialEvent>();     // started, not finished
    /// <summary>
    /// The running guide's steps in registration order; the first is the one shown.
    /// </summary>
    readonly List<TutorialTrigger> _triggers = new List<TutorialTrigger>();
    TutorialConfig _current;

    static TutorialJsonData Table
    {
        get { return mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game").TutorialConfig; }
    }

    /// <summary>No guide is active; the tutorials that follow a finished one wait for their screens.</summary>
    public void Initialize()
    {
        // Registered screens are forgotten as well, so screens registered before Initialize must
        // register again.
        ClearTriggers();
        _current = null;
        _pending.Clear();
        _activators.Clear();
        // A tutorial with every step done makes its followers pending. For example, if 1 is done
        // and 2 starts on PrevioutTutorialFinish with parameter 1, then 2 waits for its screen.
        foreach (TutorialConfig config in Table.rules)
            if (IsFinished(config))
                SendEvent(TutorialEventType.PrevioutTutorialFinish, config.id);
    }

    public void RegisterTutorialUI(ITutorialActivator activator)
    {
        _activators[activator.ActivatorID] = activator;
        // Uses MySystemManager to run the coroutine, since this class is not a MonoBehaviour. Each
        // registration starts its own delayed attempt.
        MySystemManager.Instance.StartCoroutine(DelayStart());
    }

    // once the screen has filled its items
    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(0.5f);
        TryStart();
    }

    public void UnregisterTutorialUI(ITutorialActivator activator)
    {
        ITutorialActivator registered;
        // Ignores an unregister from an older screen instance that a newer one with the same id
        // has already replaced.
        if (!_activators.TryGetValue(activator.ActivatorID, out registered) || registered != activator)
            return;
        _activators.Remove(activator.ActivatorID);
        if (_current != null && _current.activator == activator.ActivatorID)
        {
            // the guide waits for its screen to come back
            ClearTriggers();
            _current = null;
            // Other pending tutorials whose screens are present may now start.
            TryStart();
        }
    }

    public void SendEvent(TutorialEventType type, int param)
    {
        foreach (TutorialConfig config in Table.rules)
            if (config.evt == type && config.evt_param == param && !IsFinished(config) && !_pending.ContainsKey(config.id))
                _pending[config.id] = new TutorialEvent { Type = type, Params = param };
        TryStart();
    }

    public bool IsFinishedTrigger(int triggerId)
    {
        // A key that was never stored reads as 0, so that step counts as not done.
        return PlayerPrefs.GetInt("tutorial_" + triggerId) == 1;
    }

    public T CreateTrigger<T>(TutorialTriggerType type) where T : TutorialTrigger
    {
        GameObject go = new GameObject("Tutorial");
        // Created inactive, so the mark stays hidden until Active is called.
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public TutorialTriggerConfig GetTutorialTriggerConfig(int triggerId)
    {
        // Null for an unknown id.
        return Table.triggers.Find(c => c.id == triggerId);
    }

    public void RegisterTrigger(TutorialTrigger trigger)
    {
        // Destroyed instead of queued, because NextTrigger and FinishTrigger read the config id of
        // every queued trigger.
        if (trigger.TriggerConfig == null)
        {
            Debug.LogError("MyTutorialManager: a trigger without config");
            Object.Destroy(trigger.gameObject);
            return;
        }
        _triggers.Add(trigger);
    }

    /// <summary>The first tutorial of the chain that the tutorial ends.</summary>
    public TutorialConfig GetHeadTutorialConfig(int tutorialId)
    {
        TutorialConfig config = Table.rules.Find(c => c.id == tutorialId);
        // Walks back along PrevioutTutorialFinish links. If 3 follows 2, 2 follows 1, and 1 starts
        // on another event, then 3 gives 1. A missing link gives null.
        while (config != null && config.evt == TutorialEventType.PrevioutTutorialFinish)
            config = Table.rules.Find(c => c.id == config.evt_param);
        return config;
    }

    public void FinishTutorial()
    {
        if (_current != null)
            Finish(_current);
    }

    public void FinishTrigger(TutorialTrigger trigger)
    {
        // Stored first, so the step stays done even if its screen closes on the same click.
        PlayerPrefs.SetInt("tutorial_" + trigger.TriggerConfig.id, 1);
        if (_triggers.Contains(trigger))
            NextTrigger();
        else
        {
            // its screen closed on the same click
            TutorialConfig done = Table.rules.Find(c => _pending.ContainsKey(c.id) && IsFinished(c));
            if (done != null)
                Finish(done);
        }
    }

    void Finish(TutorialConfig done)
    {
        // Marks every step done, skipped ones included, so this tutorial cannot become pending
        // again.
        foreach (int id in done.items)
            PlayerPrefs.SetInt("tutorial_" + id, 1);
        if (done == _current)
        {
            ClearTriggers();
            _current = null;
        }
        // Current and pending are cleared before the event is sent, so the TryStart inside
        // SendEvent can start the next tutorial at once.
        _pending.Remove(done.id);
        ITutorialActivator activator;
        if (_activators.TryGetValue(done.activator, out activator))
            activator.DeactiveTutorialUI();
        SendEvent(TutorialEventType.PrevioutTutorialFinish, done.id);
    }

    bool IsFinished(TutorialConfig config)
    {
        // A tutorial with no items counts as finished.
        return System.Array.TrueForAll(config.items, IsFinishedTrigger);
    }

    void TryStart()
    {
        foreach (TutorialConfig config in Table.rules)
        {
            TutorialEvent e;
            ITutorialActivator activator;
            // Tutorials are tried in table order, and the loop stops as soon as one is running.
            if (_current != null)
                return;
            if (!_pending.TryGetValue(config.id, out e) || !_activators.TryGetValue(config.activator, out activator))
                continue;
            _current = config;
            // ActiveTutorialUI may finish or replace the guide itself, so NextTrigger runs only if
            // this config is still current.
            if (!activator.ActiveTutorialUI(config, e))
            {
                ClearTriggers();        // not ready: it stays waiting
                _current = null;
            }
            else if (_current == config)
                NextTrigger();
        }
    }

    void NextTrigger()
    {
        // Drops steps that are already done, for example from an earlier session, so the guide
        // resumes at the first undone step.
        while (_triggers.Count > 0 && IsFinishedTrigger(_triggers[0].TriggerConfig.id))
        {
            Object.Destroy(_triggers[0].gameObject);
            _triggers.RemoveAt(0);
        }
        if (_triggers.Count > 0)
            _triggers[0].Active();
        else
            FinishTutorial();
    }

    void ClearTriggers()
    {
        foreach (TutorialTrigger trigger in _triggers)
            if (trigger != null)
                Object.Destroy(trigger.gameObject);
        _triggers.Clear();
    }
}

public interface ITutorialActivator
{
    TutorialActivatorID ActivatorID { get; }
    bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e);
    void DeactiveTutorialUI();
}

public enum TutorialActivatorID
{
    BattleHeroList,
    Blacksmith,
    Heroes_Equips,
    CardAcquired,
}

public enum TutorialEventType
{
    BattleHeroSkill,
    PrevioutTutorialFinish,
    FeatureEnabled,
}

public enum TutorialTriggerType
{
    UI,
}

public class TutorialJsonData
{
    public List<TutorialConfig> rules;
    public List<TutorialTriggerConfig> triggers;
}

public class TutorialConfig
{
    public int id;
    public TutorialActivatorID activator;
    /// <summary>
    /// Step ids; each one is stored in PlayerPrefs as "tutorial_" plus the id.
    /// </summary>
    public int[] items;
    public TutorialEventType evt;
    /// <summary>
    /// Compared with SendEvent's param. For PrevioutTutorialFinish it is the id of the preceding
    /// tutorial.
    /// </summary>
    public int evt_param;
}

public class TutorialEvent
{
    public TutorialEventType Type;
    public int Params;
}

public class TutorialTriggerConfig
{
    public int id;
    public string text;
}

/// <summary>A step of a guide, marked on the screen until the player does it.</summary>
public abstract class TutorialTrigger : MonoBehaviour, IScreenItem
{
    public TutorialTriggerConfig TriggerConfig;

    public string ScreenText
    {
        get { return "[guide] " + TriggerConfig.text; }
    }

    public abstract void Active();

    protected void Finish()
    {
        mySingleton<MyTutorialManager>.Instance.FinishTrigger(this);
    }
}

/// <summary>A click on the item: the mark is a child of the item.</summary>
public class TutorialTrigger_UI : TutorialTrigger
{
    public tk2dUIItem UIItem;

    public override void Active()
    {
        // Reparented under the item so the mark follows it on screen.
        transform.parent = UIItem.transform;
        gameObject.SetActive(true);
        // OnDestroy removes this handler, so a destroyed mark is not called on later clicks.
        UIItem.OnClick += Finish;
    }

    void OnDestroy()
    {
        if (UIItem != null)
            UIItem.OnClick -= Finish;
    }
}
