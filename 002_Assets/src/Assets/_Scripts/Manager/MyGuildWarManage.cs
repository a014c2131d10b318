/// <summary>公会战: the defence whose limits the text popup changes.</summary>
public class MyGuildWarManage : mySingleton<MyGuildWarManage>
{
    /// <summary>
    /// Defend_id and Defend_type together pick the defence that the popup edits.
    /// </summary>
    public int Defend_id;
    public int Defend_type;
}
