/*
 * Handles the replies that change one piece of equipment. Strengthen and star upgrade share
 * BlacksmithReplyModel, whose Update keeps returning true until the goods manager holds a new node
 * for the item, and only then passes the reply to the open blacksmith screen. Resolve shows its
 * result at once.
 */
using System.Collections.Generic;

namespace model
{
    // 强化、升星的回复：成功时重新拉取物品，新的列表到了（这件装备换成了新节点）再交给铁匠铺显示结果
    public abstract class BlacksmithReplyModel<T> : PlayerReplyModel<T> where T : new()
    {
        /// <summary>
        /// Holds the item's node as it was when the reply arrived. A non-null value means the
        /// refetch has already been sent, so later calls skip Succeed and the request.
        /// </summary>
        GoodsNode _before;

        protected BlacksmithReplyModel(mypacket.PacketType id) : base(id) { }

        protected abstract int Result { get; }
        protected abstract int GoodsId { get; }
        protected abstract List<proto.p_player> PlayerChange { get; }
        protected abstract void SetResult(UIBlacksmith ui);

        public override bool Update()
        {
            if (_before == null)
            {
                // Failure, or an item the manager does not know, ends the model here with false
                // and no refetch.
                if (!Succeed(Result, PlayerChange) || (_before = MyGoodsManager.Instance.Get(GoodsId)) == null)
                    return false;
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
            }
            // Example: a reply for goods 7 finds node A and asks for the backpack. While Get(7) is
            // still A, this returns true. Once the new list makes Get(7) a different node B, or
            // null if the item is gone, the result is shown.
            if (MyGoodsManager.Instance.Get(GoodsId) == _before)
                return true;
            UIBlacksmith ui = Blacksmith;
            if (ui != null)
                SetResult(ui);
            return false;
        }

        public static UIBlacksmith Blacksmith
        {
            get
            {
                UIControl control = mySingleton<MyUIManager>.Instance.UI_Control;
                return control == null || control.CurrentLayer == null ? null : control.CurrentLayer.GetUIByName(UIConfig.ui_Blacksmith) as UIBlacksmith;
            }
        }
    }

    public class GoodsStrengthenModel : BlacksmithReplyModel<proto.m_goods_strengthen_toc>
    {
        public GoodsStrengthenModel() : base(mypacket.PacketType.Goods_Strengthen) { }
        protected override int Result { get { return message.result; } }
        protected override int GoodsId { get { return message.goods_id; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }
        protected override void SetResult(UIBlacksmith ui) { ui.SetEquipStrenthenResult(message); }
    }

    public class GoodsUpgradeStarModel : BlacksmithReplyModel<proto.m_goods_upgrade_star_toc>
    {
        public GoodsUpgradeStarModel() : base(mypacket.PacketType.Goods_Upgrade_Star) { }
        protected override int Result { get { return message.result; } }
        protected override int GoodsId { get { return message.goods_id; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }
        protected override void SetResult(UIBlacksmith ui) { ui.SetEquipUpgradeResult(message); }
    }

    // 分解：界面清掉选择并重新拉取物品，列表到了由GoodsListModel刷新分解页
    public class GoodsResolveModel : PlayerReplyModel<proto.m_goods_resolve_toc>
    {
        public GoodsResolveModel() : base(mypacket.PacketType.Goods_Resolve) { }

        public override bool Update()
        {
            UIBlacksmith ui = GoodsStrengthenModel.Blacksmith;
            // Succeed runs before the screen check, so it is called even when the blacksmith
            // screen is closed.
            if (Succeed(message.result, message.player_change) && ui != null)
                ui.SetEquipResolveResult(message);
            return false;
        }
    }
}
