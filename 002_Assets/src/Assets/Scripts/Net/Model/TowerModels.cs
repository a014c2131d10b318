using System.Collections.Generic;

namespace model
{
    /// <summary>The tower's floor to climb (MyBattleManager.TowerStage), its dungeon and chest: shown on the tower screen.</summary>
    public class TowerInfoModel : PlayerReplyModel<proto.m_tower_info_toc>
    {
        public TowerInfoModel() : base(mypacket.PacketType.Tower_Info) { }

        public override bool Update()
        {
            // The stage and the screen change only on success. A failure only shows its notice.
            if (Succeed(message.result, null))
            {
                mySingleton<MyBattleManager>.Instance.TowerStage = message.stage;
                // This is null when the tower screen is not on the current layer. The stage is
                // stored anyway.
                UITower ui = Tower;
                if (ui != null)
                    ui.SetInfo(message);
            }
            return false;
        }

        internal static UITower Tower
        {
            // Only the current layer is searched, so a tower screen under another layer is not
            // found.
            get { return mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Tower) as UITower; }
        }
    }

    /// <summary>The team guarding a floor.</summary>
    public class TowerTeamInfoModel : PlayerReplyModel<proto.m_tower_team_toc>
    {
        public TowerTeamInfoModel() : base(mypacket.PacketType.Tower_TeamInfo) { }

        public override bool Update()
        {
            UITower ui = TowerInfoModel.Tower;
            if (Succeed(message.result, null) && ui != null)
                ui.SetTeam(message);
            return false;
        }
    }

    /// <summary>Entering a floor's battle: its reply has the fields of a dungeon's.</summary>
    public class TowerEnterModel : DungeonEnterModel
    {
        public TowerEnterModel() : base(mypacket.PacketType.Tower_Enter) { }
    }

    /// <summary>A floor's battle result: the next floor, then the victory screen (the tower formation's heroes, drops, exp
    /// and coin) or the defeat screen.</summary>
    public class TowerBattleInfoModel : PlayerReplyModel<proto.m_tower_battle_info_toc>
    {
        public TowerBattleInfoModel() : base(mypacket.PacketType.Tower_Battle_Info) { }

        public override bool Update()
        {
            // The result is checked directly so that the stage and the result screen come before
            // Succeed. Succeed then runs for every result, to show a failure's notice and apply
            // player_change.
            if (message.result == (int)proto.ResultTips.succeed)
            {
                mySingleton<MyBattleManager>.Instance.TowerStage = message.stage;
                DungeonFinishModel.ShowResult(message.battle_result, null, message.drops, message.player_change);
            }
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    /// <summary>The tower's chest opened: its awards (the tower asks for its state again when back on top).</summary>
    public class TowerChestModel : PlayerReplyModel<proto.m_tower_open_treasure_toc>
    {
        public TowerChestModel() : base(mypacket.PacketType.Tower_Open_Chest) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
                ShowAwards(message.goods_type_list);
            return false;
        }

        /// <summary>
        /// TreasureboxOpenModel uses this too. Both arrays are built from goods in one order, so
        /// index i of each belongs to the same entry. Two entries give two arrays of length 2.
        /// </summary>
        internal static void ShowAwards(List<proto.p_goods_type_list> goods)
        {
            UIAwardPanel panel = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
            panel.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_award_panel_title"));
            panel.SetAwards(new AwardData { goods_tid = goods.ConvertAll(g => g.goods_tid).ToArray(), goods_num = goods.ConvertAll(g => g.num).ToArray() });
            // The awards go to the backpack, so its list is asked for again.
            mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
        }
    }

    /// <summary>The tower reset: its state again.</summary>
    public class TowerResetModel : PlayerReplyModel<proto.m_tower_reset_toc>
    {
        public TowerResetModel() : base(mypacket.PacketType.Tower_Reset) { }

        public override bool Update()
        {
            if (Succeed(message.result, message.player_change))
                mySingleton<MyNetManager>.Instance.towerController.GetTowerInfo();
            return false;
        }
    }

    /// <summary>The treasure box's free opens and price: shown on the chest screen.</summary>
    public class TreasureboxInfoModel : PlayerReplyModel<proto.m_goods_treasurebox_info_toc>
    {
        public TreasureboxInfoModel() : base(mypacket.PacketType.Goods_Treasurebox_Info) { }

        public override bool Update()
        {
            // This is null when the chest screen is not on the current layer. The reply then
            // changes nothing on screen.
            UIChest ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_Chest) as UIChest;
            if (Succeed(message.result, null) && ui != null)
                ui.SetInfo(message.treasurebox_info);
            return false;
        }
    }

    /// <summary>The treasure box opened: its awards (the chest screen asks for the box again when back on top).</summary>
    public class TreasureboxOpenModel : PlayerReplyModel<proto.m_goods_treasurebox_open_toc>
    {
        public TreasureboxOpenModel() : base(mypacket.PacketType.Goods_Treasurebox_Open) { }

        public override bool Update()
        {
            // This uses the same award panel as the tower chest.
            if (Succeed(message.result, message.player_change))
                TowerChestModel.ShowAwards(message.goods_type_list);
            return false;
        }
    }
}
