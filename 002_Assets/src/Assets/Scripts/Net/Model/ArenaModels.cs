/*
 * Handles the arena replies. Most models pass the reply's result to Succeed first, then update
 * MyArenaManager or the battle manager and refresh whichever arena screen is open in the current
 * UI layer. ArenaInfoModel holds the shared screen lookup and refresh, and ArenaTimeResetModel
 * holds the reset step that both reset replies use. Every Update here returns false.
 * System.Collections supplies the ArrayList arguments of EnterBattleScene.
 */
using System.Collections;

namespace model
{
    /// <summary>The arena's state (rank, times, defenders, targets): kept by MyArenaManager, shown on the arena screen.</summary>
    public class ArenaInfoModel : PlayerReplyModel<proto.m_arena_info_toc>
    {
        public ArenaInfoModel() : base(mypacket.PacketType.Arena_Info) { }

        public override bool Update()
        {
            // The manager gets the state first and the open screen is refreshed after it. This
            // reply is not passed to Succeed.
            mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state);
            UpdateArena();
            return false;
        }

        internal static UIArena Arena
        {
            // Looked up anew on each use, so it is null whenever the arena screen is not in the
            // current layer; nothing is cached.
            get { return mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Arena) as UIArena; }
        }

        internal static void UpdateArena()
        {
            if (Arena != null)
                Arena.UpdateArenaState();
        }
    }

    /// <summary>New targets: the state with them, the screen shows the first ones.</summary>
    public class ArenaChangeTargetModel : PlayerReplyModel<proto.m_arena_change_target_toc>
    {
        public ArenaChangeTargetModel() : base(mypacket.PacketType.Arena_Change_Target) { }

        public override bool Update()
        {
            // On failure, neither the state nor the screen changes.
            if (Succeed(message.result, null))
            {
                mySingleton<MyArenaManager>.Instance.SetArenaState(message.arena_state);
                if (ArenaInfoModel.Arena != null)
                    ArenaInfoModel.Arena.SetChallengeTargets(true);
            }
            return false;
        }
    }

    /// <summary>The defenders set: kept as the state's and the formation's.</summary>
    public class ArenaChangeDefenderModel : PlayerReplyModel<proto.m_arena_change_defender_toc>
    {
        public ArenaChangeDefenderModel() : base(mypacket.PacketType.Arena_Change_Defender) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                // Only the hero ids from the reply are stored; the reply's other fields are not
                // read here.
                mySingleton<MyArenaManager>.Instance.SetDefender(message.hero_ids);
                ArenaInfoModel.UpdateArena();
            }
            return false;
        }
    }

    /// <summary>The cooldown cleared: the state is asked again.</summary>
    public class ArenaTimeResetModel : PlayerReplyModel<proto.m_arena_challenge_time_reset_toc>
    {
        public ArenaTimeResetModel() : base(mypacket.PacketType.Arena_Challenge_Time_Reset) { }

        public override bool Update()
        {
            // The player change is passed to Succeed along with the result; on success, both reset
            // replies run the same Reset.
            if (Succeed(message.result, message.player_change))
                Reset();
            return false;
        }

        /// <summary>
        /// Marks the arena state dirty, then refreshes the open screen. Both ArenaTimeResetModel
        /// and ArenaTimesResetModel use it.
        /// </summary>
        internal static void Reset()
        {
            mySingleton<MyArenaManager>.Instance.SetDirty();
            ArenaInfoModel.UpdateArena();
        }
    }

    /// <summary>The day's times given back: the state is asked again.</summary>
    public class ArenaTimesResetModel : PlayerReplyModel<proto.m_arena_challenge_times_reset_toc>
    {
        public ArenaTimesResetModel() : base(mypacket.PacketType.Arena_Challenge_Times_Reset) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
                ArenaTimeResetModel.Reset();
            return false;
        }
    }

    /// <summary>A challenge accepted: the battle scene loads with the challenge's formation; the state is asked again afterwards.</summary>
    public class ArenaChallengeModel : PlayerReplyModel<proto.m_arena_challenge_toc>
    {
        public ArenaChallengeModel() : base(mypacket.PacketType.Arena_Challenge) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                // The manager is flagged and marked dirty before the scene change. DungeonId and
                // battleType are set before EnterBattleScene, so they already hold this
                // challenge's values when it runs. The three lists passed are empty.
                mySingleton<MyArenaManager>.Instance.Challenged = true;
                mySingleton<MyArenaManager>.Instance.SetDirty();
                mySingleton<MyBattleManager>.Instance.DungeonId = message.dungeon_id;
                mySingleton<MyBattleManager>.Instance.battleType = BattleType.ArenaChallenge;
                mySingleton<MyBattleManager>.Instance.EnterBattleScene(new ArrayList(), new ArrayList(), new ArrayList());
            }
            return false;
        }
    }

    /// <summary>A challenge's result: the victory screen with the challenge's heroes, or the defeat screen.</summary>
    public class ArenaChallengeResultModel : PlayerReplyModel<proto.m_arena_challenge_result_toc>
    {
        public ArenaChallengeResultModel() : base(mypacket.PacketType.Arena_Challenge_Result) { }

        public override bool Update()
        {
            // Only battle_result is passed on; the other three arguments of ShowResult are null.
            if (Succeed(message.result, null))
                DungeonFinishModel.ShowResult(message.battle_result, null, null, null);
            return false;
        }
    }

    public class ArenaRankListModel : PlayerReplyModel<proto.m_arena_rank_list_toc>
    {
        public ArenaRankListModel() : base(mypacket.PacketType.Arena_Rank_List) { }

        public override bool Update()
        {
            // Neither list reply goes through Succeed. If the screen is not open in the current
            // layer, the data is dropped.
            UIArenaRank ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_ArenaRank) as UIArenaRank;
            if (ui != null)
                ui.SetData(message.rank_list);
            return false;
        }
    }

    public class ArenaRecordListModel : PlayerReplyModel<proto.m_arena_battle_record_list_toc>
    {
        public ArenaRecordListModel() : base(mypacket.PacketType.Arena_Battle_Record_List) { }

        public override bool Update()
        {
            // Records follow the same pattern: they reach UIArenaRecord.SetData only while that
            // screen is open.
            UIArenaRecord ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_ArenaRecord) as UIArenaRecord;
            if (ui != null)
                ui.SetData(message.records);
            return false;
        }
    }
}
