/*
 * Shows a floating tip for an arena opponent: head, level and name, rank details and the
 * opponent's heroes. Challenge hides the tip and opens team selection for an arena challenge. When
 * a team is entered, the challenge request is sent with the stored player id and the chosen hero
 * ids.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data for the tip: the opponent's id, profile, arena stats and guild name, plus the heroes as
/// grid data.
/// </summary>
public class ArenaPlayerTipData : ITipData
{
    public int id;
    public string nick;
    public int avatar;
    public int level;
    public int rank;
    public int succ_times;
    public int score;
    public string guild_name;
    public List<IGridDataHolder> heroes;
}

/// <summary>A target's tip on the arena: the player and heroes; Challenge picks a team and challenges the player.</summary>
public class ArenaPlayerTips : FloatingTips
{
    public tk2dSprite Head;
    public TextMesh Name;
    public TextMesh Info;
    public GridLayout Heroes;
    public tk2dUIItem ButtonChallenge;
    public tk2dUIItem ButtonClose;

    private ArenaPlayerTipData _data;

    protected override void _Awake()
    {
        base._Awake();
        ButtonClose.OnClick += Hide;
        ButtonChallenge.OnClick += OnChallengeClick;
    }

    protected override void _SetData(ITipData data)
    {
        _data = data as ArenaPlayerTipData;
        Head.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.avatar);
        Name.text = string.Format("Lv.{0}  {1}", _data.level, _data.nick);
        // The arena_player_tip text takes rank, successes, score and guild name as arguments 0 to
        // 3.
        Info.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_player_tip"), _data.rank, _data.succ_times, _data.score, _data.guild_name);
        Heroes.SetData(_data.heroes);
    }

    private void OnChallengeClick()
    {
        // Hides the tip before the team selection opens.
        Hide();
        // Copies the id so the callback challenges this player even if the tip is given new data
        // before Enter is pressed.
        int target = _data.id;
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle).SetEmbattle(BattleType.ArenaChallenge,
            heroes => mySingleton<MyNetManager>.Instance.arenaController.Challenge(target, heroes));
    }
}
