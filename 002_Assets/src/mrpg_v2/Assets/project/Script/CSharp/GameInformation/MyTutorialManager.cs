/// <summary>
/// 新手引导: the screens that take part register here. Only the members the battle hero bar calls, without a guide:
/// no tutorial table exists yet, so no event reaches an activator (the guide comes with the tutorial step).
/// </summary>
public class MyTutorialManager : mySingleton<MyTutorialManager>
{
    public void RegisterTutorialUI(ITutorialActivator activator)
    {
    }

    public void UnregisterTutorialUI(ITutorialActivator activator)
    {
    }

    public void SendEvent(TutorialEventType type, int param)
    {
    }

    public bool IsFinishedTrigger(int triggerId)
    {
        return true;
    }

    public T CreateTrigger<T>(TutorialTriggerType type) where T : TutorialTrigger, new()
    {
        return new T();
    }

    public TutorialTriggerConfig GetTutorialTriggerConfig(int triggerId)
    {
        return null;
    }

    public void RegisterTrigger(TutorialTrigger trigger)
    {
    }

    public TutorialConfig GetHeadTutorialConfig(int tutorialId)
    {
        return null;
    }

    public void FinishTutorial()
    {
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

public class TutorialConfig
{
    public int id;
    public int[] items;
    public TutorialEventType evt;
    public int evt_param;
}

public class TutorialEvent
{
    public TutorialEventType Type;
    public int Params;
}

public class TutorialTriggerConfig
{
}

public class TutorialTrigger
{
}

public class TutorialTrigger_UI : TutorialTrigger
{
    public TutorialTriggerConfig TriggerConfig;
    public tk2dUIItem UIItem;
}
