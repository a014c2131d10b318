/*
 * Sends item, shop, crafting and treasure box requests to MyNetManager, each as a proto message
 * built inline from the arguments, and maps the fourteen goods packet types to the models that
 * handle their replies. After a successful strengthen or star upgrade, BlacksmithReplyModel calls
 * back into GetGoodsList with the backpack. The list fetch and the shop info pass false as the
 * last argument; every other request here, the treasure box calls included, passes true.
 */
namespace control
{
    public class GoodsController : control.Controller
    {
        public GoodsController()
            : base(true)
        {
        }

        /// <summary>
        /// Returns a fresh model for each handled type and null for anything else. Goods_Shop_Open
        /// has a reply model here, though no method of this class sends it.
        /// </summary>
        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Goods_Get_Goods_List:
                    return new model.GoodsListModel();
                case mypacket.PacketType.Goods_Use:
                    return new model.GoodsUseModel();
                case mypacket.PacketType.Goods_Compose:
                    return new model.GoodsComposeModel();
                case mypacket.PacketType.Goods_Open_Box:
                    return new model.GoodsOpenBoxModel();
                case mypacket.PacketType.Goods_Shop_Sell:
                    return new model.GoodsSellModel();
                case mypacket.PacketType.Goods_Shop_Info:
                    return new model.ShopInfoModel();
                case mypacket.PacketType.Goods_Shop_Buy:
                    return new model.ShopBuyModel();
                case mypacket.PacketType.Goods_Shop_Refresh:
                    return new model.ShopRefreshModel();
                case mypacket.PacketType.Goods_Shop_Open:
                    return new model.ShopOpenModel();
                case mypacket.PacketType.Goods_Treasurebox_Info:
                    return new model.TreasureboxInfoModel();
                case mypacket.PacketType.Goods_Treasurebox_Open:
                    return new model.TreasureboxOpenModel();
                case mypacket.PacketType.Goods_Strengthen:
                    return new model.GoodsStrengthenModel();
                case mypacket.PacketType.Goods_Upgrade_Star:
                    return new model.GoodsUpgradeStarModel();
                case mypacket.PacketType.Goods_Resolve:
                    return new model.GoodsResolveModel();
            }
            return null;
        }

        // 拉取物品列表
        public void GetGoodsList(GoodsLocation location)
        {
            // The location enum is sent as its int value. BlacksmithReplyModel waits for the reply
            // to this call, made with GoodsLocation.Backpack, before it shows a result.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Get_Goods_List, new proto.m_goods_get_goods_list_tos { location = (int)location }, false);
        }

        public void UseGoodsConsumables(int goodsId, int num)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Use, new proto.m_goods_use_tos { goods_id = goodsId, num = num }, true);
        }

        public void UseBox(int goodsId)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Open_Box, new proto.m_goods_open_box_tos { goods_id = goodsId }, true);
        }

        public void GoodsCompose(ComposeConfig config, int num)
        {
            // Only config.id is read from the compose config and sent as goods_tid, so config must
            // not be null.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Compose, new proto.m_goods_compose_tos { goods_tid = config.id, num = num }, true);
        }

        // 强化到strengthen级（一键强化时为玩家等级）
        public void GoodsStrengthen(int goodsId, int strengthen)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Strengthen, new proto.m_goods_strengthen_tos { goods_id = goodsId, strengthen = strengthen }, true);
        }

        public void GoodsUpgrade(proto.m_goods_upgrade_star_tos tos)
        {
            // The caller builds the whole upgrade message; the reply is handled by
            // GoodsUpgradeStarModel.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Upgrade_Star, tos, true);
        }

        public void SetResolveGoods(int goodsId)
        {
            // The reply, GoodsResolveModel, hands the result to the blacksmith screen if that
            // screen is open.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Resolve, new proto.m_goods_resolve_tos { goods_id = goodsId }, true);
        }

        // 商店信息（隐式更新）
        public void GetShopInfo(int shopId)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Shop_Info, new proto.m_goods_shop_info_tos { shop_id = shopId }, false);
        }

        public void Shop_Buy(int shopId, int goodsTid)
        {
            // Buying names the goods by its type id (goods_tid) within the shop, while Shop_Sell
            // names an owned item by goods_id and gives a count.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Shop_Buy, new proto.m_goods_shop_buy_tos { shop_id = shopId, goods_tid = goodsTid }, true);
        }

        public void Shop_Refresh(int shopId)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Shop_Refresh, new proto.m_goods_shop_refresh_tos { shop_id = shopId }, true);
        }

        public void Shop_Sell(int goodsId, int num)
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Shop_Sell, new proto.m_goods_shop_sell_tos { goods_id = goodsId, num = num }, true);
        }

        // 宝箱
        public void GetTreasureboxInfo()
        {
            // Unlike the other info fetches in this class, this one passes true, and neither
            // treasure box call carries a body.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Treasurebox_Info, true);
        }

        public void OpenTreasurebox()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Goods_Treasurebox_Open, true);
        }
    }
}
