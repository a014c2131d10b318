/*
 * Holds the player's guild state on the client and applies the guild server replies to it.
 * Initialize reads the guild settings and the guard tables (levels keyed by level, gold feeds
 * keyed by feed count) from the "game" collection; it must run before GuardId, defultIcon or
 * CreateGuildData.icon are used. A failed result in UpdateGuild or setLeaveGuild only shows the
 * server notice. A success replaces MyGuildInfo and refreshes or closes the guild screen found on
 * the current UI layer. Leaving resets MyGuildInfo to an empty record, whose empty name is what
 * IsGuild tests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using proto;

/// <summary>
/// 公会: my guild (an empty t_guild_info when I have none), the red-dot flags, the data of the guild being created,
/// the guild table and what the text popup edits.
/// </summary>
public class MyGuildManage : mySingleton<MyGuildManage>
{
    /// <summary>
    /// Never null: an empty record stands for having no guild, so its fields can be read without a
    /// null check.
    /// </summary>
    public t_guild_info MyGuildInfo = new t_guild_info();

    // the first apply list / sign state after entering only light the red dots
    public bool IsInit;
    public bool IsSign;
    public bool IsPoint;
    public bool IsSignPoint;
    public bool IsCreate;

    public GuildCreateData CreateGuildData = new GuildCreateData();
    public GuildConfig GuildConfig;

    public GuildInputType InputType;
    public InputTextData InputData;
    public string SearchText;

    // 守护兽: the levels 1..N (exp needed, monster), the gold feeds by times; the gold feed asks until "don't ask again"
    public readonly Dictionary<int, GuildGuardConfig> GuardList = new Dictionary<int, GuildGuardConfig>();
    public readonly Dictionary<int, GuildGuardGoldConfig> GuardGoldFeedList = new Dictionary<int, GuildGuardGoldConfig>();
    public bool FeedMessageBox = true;

    public int GuardId
    {
        // Reads GuildConfig, which stays null until Initialize has run.
        get { return GuildConfig.guard_id; }
    }

    public bool IsGuild
    {
        // Membership is judged only by a non-empty guild name.
        get { return !string.IsNullOrEmpty(MyGuildInfo.guild_name); }
    }

    public void Initialize()
    {
        GameConfigCollection game = MyConfigManager.Instance.GetCollection<GameConfigCollection>("game");
        GuildConfig = game.GuildConfig;
        foreach (GuildGuardConfig config in game.GuildGuardConfigList)
            GuardList[config.level] = config;
        foreach (GuildGuardGoldConfig config in game.GuildGuardGoldConfigList)
            GuardGoldFeedList[config.times] = config;
        // The create screen starts on the first configured icon, so icons needs at least one
        // entry.
        CreateGuildData.icon = GuildConfig.icons[0];
    }

    public int defultIcon(int icon)
    {
        // Any icon not in the list falls back to the first one. Example with icons {3,5}: 5 stays
        // 5, and 9 becomes 3.
        return Array.IndexOf(GuildConfig.icons, icon) < 0 ? GuildConfig.icons[0] : icon;
    }

    public void setInputText(GuildInputType type, InputTextData data)
    {
        InputType = type;
        InputData = data;
        // Both fields are set before the popup opens, because the popup reads InputType and
        // InputData.
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GuildChangeText);
    }

    // the first guild info after entering the game
    public void InitGuild(List<t_guild_info> list)
    {
        // The fixed result 1 is compared with ResultTips.succeed inside UpdateGuild, just as a
        // server result would be.
        UpdateGuild(list, 1);
        if (IsGuild)
        {
            // Set only when a guild is present, before the apply list and sign state are
            // requested, so their first answers can be told apart.
            IsInit = true;
            IsSign = true;
            mySingleton<MyNetManager>.Instance.guildController.getApplyList(false);
            mySingleton<MyNetManager>.Instance.guildController.getSignState(false);
        }
    }

    public void getGuildInfo(List<t_guild_info> list)
    {
        UpdateGuild(list, 1);
    }

    public void UpdateGuild(List<t_guild_info> list, int result)
    {
        if (result != (int)proto.ResultTips.succeed)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
            return;
        }
        // A successful reply with a null or empty list leaves the current guild unchanged.
        if (list == null || list.Count == 0)
            return;
        // Only the first entry of the list is used.
        MyGuildInfo = list[0];
        UIMyGuild ui = GetUI(UIConfig.ui_GuildMine) as UIMyGuild;
        if (ui != null)
            ui.UpdateInfo();
    }

    // list is null when the server disbanded the guild: its model tells the screen
    public void setLeaveGuild(List<t_guild_info> list, int result)
    {
        if (result != (int)proto.ResultTips.succeed)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
            return;
        }
        // Guild and red-dot flags are cleared before the screen is touched.
        MyGuildInfo = new t_guild_info();
        IsPoint = false;
        IsSignPoint = false;
        UIBase ui = GetUI(UIConfig.ui_GuildMine);
        // With a null list, as setBeKick passes, the state is reset but the guild screen is not
        // closed here.
        if (list != null && ui != null)
            ui.Close();
    }

    public void setApplySucc(int guild_id, string name)
    {
        mySingleton<MyUIManager>.Instance.UI_TextTint.Show(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_apply_succ"), name));
        mySingleton<MyNetManager>.Instance.guildController.getGuildInfo();
        UIBase ui = GetUI(UIConfig.ui_Guild);
        if (ui != null)
            ui.Close();
    }

    public void setBeKick()
    {
        // Reuses the leave path with a null list, so the guild screen stays open while the kick
        // notice is shown.
        setLeaveGuild(null, 1);
        mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_be_kick"));
    }

    public void setBeDisband()
    {
        mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_be_disband"));
    }

    public static UIBase GetUI(UIConfig name)
    {
        UIControl control = mySingleton<MyUIManager>.Instance.UI_Control;
        // Returns null when no UI control exists. Otherwise it searches only the current layer, so
        // a guild screen on another layer is not found.
        return control == null ? null : control.CurrentLayer.GetUIByName(name);
    }

    // wraps the text into lines of width (no font metrics here: a wide character counts 6, another 3)
    public static string BreakLine(string text, TextMesh mesh, float width)
    {
        StringBuilder sb = new StringBuilder();
        int line = 0;
        foreach (char c in text ?? string.Empty)
        {
            // Example with width 10: a, b and c bring the line to 9. The fourth ASCII character
            // would make 12, which exceeds 10, so a break goes before it. With width below 3,
            // every character, even the first, gets a break before it.
            int w = c > 0xff ? 6 : 3;
            if (line + w > width && c != '\n')
            {
                sb.Append(Environment.NewLine);
                line = 0;
            }
            sb.Append(c);
            // Only a newline in the input resets the count. The inserted Environment.NewLine
            // breaks reset it through the branch above.
            line = c == '\n' ? 0 : line + w;
        }
        return sb.ToString();
    }
}

public class GuildCreateData
{
    public string guildname;
    public string guildnotice;
    public int icon;
}

public class GuildConfig
{
    public int create_gold;
    public int[] icons;
    public int guard_id;
}

public class GuildGuardJsonData
{
    public List<GuildGuardConfig> rules;
}

public class GuildGuardConfig
{
    /// <summary>
    /// Key of GuardList.
    /// </summary>
    public int level;
    public int exp;
    public int mon_id;
}

public class GuildGuardGoldJsonData
{
    public List<GuildGuardGoldConfig> rules;
}

public class GuildGuardGoldConfig
{
    /// <summary>
    /// Key of GuardGoldFeedList: the feed count this row prices.
    /// </summary>
    public int times;
    public int gold;
    public int exp;
}
