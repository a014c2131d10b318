/// <summary>
/// The screens opened through UIControl.ShowUI; each value names its prefab, UI/&lt;value&gt; under Resources.
/// </summary>
public enum UIConfig
{
    /// <summary>
    /// Members are numbered 0 upward in declaration order. Inserting one in the middle renumbers
    /// every later member, so anything stored as an int would then name a different screen.
    /// </summary>
    ui_MessageBox,
    ui_MessageBoxCleck,
    ui_Loading,
    ui_UpdateNotice,
    ui_Embattle,
    ui_Endless,
    ui_EndlessEntry,
    ui_AwardPanel,
    ui_BattleSucc,
    ui_BattleFailed,
    ui_BattleMenu,
    ui_Mailbox,
    ui_MailboxContent,
    ui_Heroes,
    ui_Handbook_Hero,
    ui_Handbook_Equip,
    ui_Handbook,
    ui_ConsumableHeroList,
    ui_GoodsSell,
    ui_Blacksmith,
    ui_ChargeMain,
    ui_ShopTabbed,
    ui_Shop_MysteryTint,
    ui_Arena,
    ui_ArenaIntro,
    ui_ArenaRank,
    ui_ArenaRecord,
    ui_Chest,
    ui_Tower,
    ui_DayLogin,
    ui_RankActivity,
    ui_LoginAwards,
    ui_Thanksgiving,
    ui_CheckerBoard,
    ui_Guild,
    ui_GuildCreate,
    ui_GuildChangeText,
    ui_ChangeGuildIcon,
    ui_GuildMine,
    ui_GuildManage,
    ui_GuildSign,
    ui_GuildGuard,
    ui_CardAcquired,
    ui_Backpack,
}

/// <summary>
/// Depth of a screen in its layer, used as its z: the most negative is nearest, so on top.
/// A mask is registered per index that needs one (Popup, Top).
/// </summary>
public enum UILayerIndex
{
    None = 0,       // no depth of its own
    Main = -100,    // full-screen panels
    Popup = -200,   // popups over the panels
    Top = -300,     // message boxes and loading, over everything
}

// 界面与主界面（MainMode）的关系
public enum UIMainMode
{
}

public enum LayerDepth
{
    NormalUI = 0,
}

public enum UIMessageBoxType
{
    SingleOK,
    OkCancel,
}

/// <summary>
/// OK and Confirm share Ok's value (0), so a switch cannot give them separate cases. Also, ToString
/// of 0 may return any of the three names.
/// </summary>
public enum UIMessageBoxConfirmType
{
    Ok,
    Cancel,
    OK = Ok,        // the same answer under three names
    Confirm = Ok,
}

public enum UIEffectType
{
    dungeon_chest,
    equip_starup,
    equip_strengthen,
    hero_equipon,
    hero_upgrade,
    maze_award_chest,
    maze_chest,
}

public enum TipsType
{
    tip_DogSkill,
    tip_Goods,
}

// 名字即图标名
public enum AwardItemType
{
    awardsmall_coin,
    awardsmall_gold,
    awardsmall_arenacoin,
    awardsmall_towercoin,
    awardsmall_energy,
    awardsmall_exp,
    awardsmall_goods,
}
