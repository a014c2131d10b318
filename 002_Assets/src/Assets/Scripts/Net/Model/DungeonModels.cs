/*
 * Applies dungeon replies. Entering switches to the battle scene, finishing shows the victory or
 * defeat screen, and state replies fill MyDungeonManager's passed dungeons and opened chests
 * before refreshing an open endless screen. Most replies are checked with Succeed.
 * DungeonFinishModel instead tests the result itself first, so the result screen is built before
 * Succeed queues the player change. ShowResult computes the gains by comparing the new player
 * values with PlayerInfo, which works because PlayerInfo still holds the old values at that point.
 */
using System.Collections;
using System.Collections.Generic;

namespace model
{
    /// <summary>Entering a dungeon's (or the tower's) battle: the battle scene loads with the formation of the battle's type.</summary>
    public class DungeonEnterModel : PlayerReplyModel<proto.m_dungeon_enter_toc>
    {
        /// <summary>
        /// The packet id has a default, so one class can parse any packet whose reply is
        /// m_dungeon_enter_toc.
        /// </summary>
        public DungeonEnterModel(mypacket.PacketType id = mypacket.PacketType.Dungeon_Enter) : base(id) { }

        public override bool Update()
        {
            // Passing null means an entry reply never changes player data here.
            if (Succeed(message.result, null))
            {
                mySingleton<MyBattleManager>.Instance.DungeonId = message.dungeon_id;
                mySingleton<MyBattleManager>.Instance.battleType = (BattleType)message.battle_type;
                mySingleton<MyBattleManager>.Instance.EnterBattleScene(new ArrayList(), new ArrayList(), new ArrayList());
            }
            return false;
        }
    }

    /// <summary>A dungeon battle's result: the victory screen (levels, exp, coin, drops, heroes) or the defeat screen.</summary>
    public class DungeonFinishModel : PlayerReplyModel<proto.m_dungeon_finish_toc>
    {
        public DungeonFinishModel() : base(mypacket.PacketType.Dungeon_Finish) { }

        public override bool Update()
        {
            // ShowResult runs before Succeed, so PlayerInfo still holds the pre-battle exp and
            // coin when the gains are computed. Succeed only queues the update for later.
            if (message.result == (int)proto.ResultTips.succeed)
                ShowResult(message.battle_result, message.hero_list, message.drops, message.player_change);
            // On failure this shows the notice; on success it queues the player change.
            Succeed(message.result, message.player_change);
            return false;
        }

        /// <summary>The victory screen (the heroes with their new data, else those of the battle's formation; the drops; the
        /// player's level, exp and coin gained) or the defeat screen.</summary>
        internal static void ShowResult(int battle_result, List<proto.p_hero> heroes, List<proto.p_dungeon_drops> drops, List<proto.p_player> player_change)
        {
            // Any value other than 1 counts as a defeat, and no drops or gains are shown then.
            if (battle_result != 1)
            {
                mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleFailed, (int)LayerDepth.NormalUI);
                return;
            }
            UIBattleSucc succUI = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_BattleSucc, (int)LayerDepth.NormalUI) as UIBattleSucc;
            // Heroes from the reply take priority; without them, the formation stored for the
            // current battle type is shown.
            if (heroes != null)
                succUI.SetHeroes(heroes);
            else
                succUI.SetHeroes(mySingleton<MyHeroManager>.Instance.GetFormation(mySingleton<MyBattleManager>.Instance.battleType));
            succUI.SetDrops(drops);
            // Only the first player entry is read, and the level is passed as it is. Example:
            // stored exp 1200 and coin 500 with reply exp 1450 and coin 800 shows 250 exp and 300
            // coin gained.
            if (player_change != null && player_change.Count > 0)
            {
                PlayerInfo player = mySingleton<PlayerInfo>.Instance;
                succUI.SetDropCount(player_change[0].level, player_change[0].exp - player.exp, player_change[0].coin - player.coin);
            }
        }
    }

    /// <summary>The dungeons passed.</summary>
    public class DungeonStateModel : PlayerReplyModel<proto.m_dungeon_state_toc>
    {
        public DungeonStateModel() : base(mypacket.PacketType.Dungeon_State) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                mySingleton<MyDungeonManager>.Instance.SetPassedDungeons(message.dungeon_state);
                RefreshEndless();
            }
            return false;
        }

        /// <summary>
        /// Looks for the endless screen on the current layer only; if it is not there, nothing is
        /// refreshed.
        /// </summary>
        internal static void RefreshEndless()
        {
            UIEndless ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Endless) as UIEndless;
            if (ui != null)
                ui.Refresh();
        }
    }

    /// <summary>The chests opened.</summary>
    public class DungeonTreasureStateModel : PlayerReplyModel<proto.m_dungeon_treasure_state_toc>
    {
        public DungeonTreasureStateModel() : base(mypacket.PacketType.Dungeon_Treasure_State) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                mySingleton<MyDungeonManager>.Instance.SetOpenedChests(message.treasure_list);
                DungeonStateModel.RefreshEndless();
            }
            return false;
        }
    }

    /// <summary>A chest opened: the endless entry shows it claimed, and the backpack is fetched again.</summary>
    public class DungeonTreasureOpenModel : PlayerReplyModel<proto.m_dungeon_treasure_open_toc>
    {
        public DungeonTreasureOpenModel() : base(mypacket.PacketType.Dungeon_Treasure_Open) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                // The chest is marked open locally before the entry reads its state, so the entry
                // shows the new state.
                mySingleton<MyDungeonManager>.Instance.OpenChest(message.treasure_id);
                UIEndlessEntry entry = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_EndlessEntry) as UIEndlessEntry;
                if (entry != null)
                    entry.SetDungeonState(mySingleton<MyDungeonManager>.Instance.GetChestState(message.treasure_id).dungeons[0]);
                // The backpack list is requested again after the chest is opened.
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
            }
            return false;
        }
    }
}
