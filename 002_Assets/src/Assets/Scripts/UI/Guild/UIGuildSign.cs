/*
 * Guild sign-in popup. Activation asks the server for today's state, and setSignState shows it:
 * the state text, the sign button only while unsigned, and the guild manager's sign flag. A
 * successful sign reply marks the state as signed; a failed one shows the server notice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公会签到: today's sign-in state and the sign button; the reward comes as the player's change.
/// </summary>
public class UIGuildSign : UIPopBase
{
    public TextMesh StateText;
    public tk2dUIItem SignBtn;
    public tk2dUIItem CloseBtn;

    protected override void _Awake()
    {
        // The button calls the controller's sign request directly.
        SignBtn.OnClick += mySingleton<MyNetManager>.Instance.guildController.guildSign;
        CloseBtn.OnClick += Close;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        mySingleton<MyNetManager>.Instance.guildController.getSignState();
    }

    // 0: not signed today
    public void setSignState(int state)
    {
        StateText.text = mySingleton<MyLanguageManager>.Instance.GetSysText(state == 0 ? "guild_sign_none" : "guild_sign_done");
        SignBtn.gameObject.SetActive(state == 0);
        // The sign flag stays true only while today's sign-in is still open.
        mySingleton<MyGuildManage>.Instance.IsSignPoint = state == 0;
    }

    public void setSign(List<proto.p_player> player_change, int result)
    {
        if (result != (int)proto.ResultTips.succeed)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
            return;
        }
        // Marks signed locally instead of asking the server again.
        setSignState(1);
    }
}
