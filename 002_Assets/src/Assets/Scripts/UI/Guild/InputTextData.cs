// 公会文字输入: what the text popup (UIGuildChangeText) edits, and where its text goes
public enum GuildInputType
{
    none,
    member_msg,
    guild_create_name,
    guild_notice,
    guild_level,
    guild_search,
    guild_create_notice,
    guild_war_setting_limitlevel,
    guild_war_change_max,
}

/// <summary>
/// Popup seed: starting text, heading, and the confirm message asked for a none-type edit of
/// existing text.
/// </summary>
public class InputTextData
{
    public string input;
    public string title;
    public string message;

    public InputTextData(string input, string title, string message)
    {
        this.input = input;
        this.title = title;
        this.message = message;
    }
}
