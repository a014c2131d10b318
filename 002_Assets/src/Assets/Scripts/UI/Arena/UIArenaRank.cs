/*
 * Requests the arena ranking when the panel becomes active. SetData, called with the reply, writes
 * one formatted line per player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The arena's ranking: asked when opened, one line per player.</summary>
public class UIArenaRank : UIPanelBase
{
    public TextMesh Text;

    protected override void _OnActived()
    {
        mySingleton<MyNetManager>.Instance.arenaController.GetRankList();
    }

    public void SetData(List<proto.t_arena_rank_player> players)
    {
        // Each line uses the arena_target text (rank, nick, level, force). An empty list leaves
        // the text empty.
        Text.text = string.Join("\n", players.ConvertAll(p => string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_target"), p.rank, p.nick, p.level, p.force)));
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
        Close();
    }
}
