using UnityEngine;

/// <summary>
/// 爬塔: the floor to climb and the team guarding it. Challenge picks a team and enters the floor's battle, the chest
/// (when the floors passed give one) opens, reset starts the tower again. Opening it asks the server for the tower.
/// </summary>
public class UITower : UIPanelBase
{
    public TextMesh TextStage;
    public TextMesh TextTeam;
    public tk2dUIItem ButtonChallenge;
    public tk2dUIItem ButtonChest;
    public tk2dUIItem ButtonReset;

    /// <summary>
    /// Floor from the latest tower info; Challenge enters this dungeon.
    /// </summary>
    private int _dungeonId;

    protected override void _Awake()
    {
        base._Awake();
        ButtonChallenge.OnClick += OnChallengeClick;
        ButtonChest.OnClick += () => mySingleton<MyNetManager>.Instance.towerController.OpenChest();
        ButtonReset.OnClick += () => mySingleton<MyNetManager>.Instance.towerController.TowerReset();
    }

    protected override void _OnActived()
    {
        base._OnActived();
        mySingleton<MyNetManager>.Instance.towerController.GetTowerInfo();
    }

    public void SetInfo(proto.m_tower_info_toc info)
    {
        _dungeonId = info.dungeon_id;
        TextStage.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("tower_stage"), info.stage);
        // The chest button shows only when the server sends chest == 1.
        ButtonChest.gameObject.SetActive(info.chest == 1);
        // The guarding team is asked for per floor; SetTeam shows the reply.
        mySingleton<MyNetManager>.Instance.towerController.GetTowerTeamInfo(info.stage);
    }

    public void SetTeam(proto.m_tower_team_toc team)
    {
        TextTeam.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("tower_team"), team.nick, team.level, team.force);
    }

    /// <summary>
    /// The battle starts only once a team is confirmed, with its hero ids and the stored dungeon
    /// id.
    /// </summary>
    private void OnChallengeClick()
    {
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle).SetEmbattle(BattleType.Tower,
            heroes => mySingleton<MyNetManager>.Instance.towerController.EnterTowerBattle(_dungeonId, heroes, BattleType.Tower));
    }
}
