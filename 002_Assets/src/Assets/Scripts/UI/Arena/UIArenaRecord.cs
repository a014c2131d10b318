/*
 * Requests the arena battle records when the panel becomes active. SetData writes one line per
 * record, using the win or lose text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The arena's battle records: asked when opened, one line per battle.</summary>
public class UIArenaRecord : UIPanelBase
{
    public TextMesh Text;

    protected override void _OnActived()
    {
        mySingleton<MyNetManager>.Instance.arenaController.GetBattleRecordList();
    }

    public void SetData(List<proto.t_arena_battle_record> records)
    {
        // A result of exactly 1 picks the win text; any other value picks the lose text.
        Text.text = string.Join("\n", records.ConvertAll(r => string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText(r.result == 1 ? "arena_record_win" : "arena_record_lose"),
            GameUtility.GetDateTime(r.time), r.nick, r.rank)));
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
        Close();
    }
}
