using System.Collections.Generic;
using System.IO;

namespace model
{
    /// <summary>
    /// 商店信息: a shop's info from the server is kept by MyShopManager (also queued with only ShopID when a
    /// shop disappears); the open screens showing that shop are told.
    /// </summary>
    public class ShopInfoModel : Model
    {
        /// <summary>
        /// Set directly by ShopBuyModel, which queues no message. Otherwise it comes from the
        /// stored shop in Update.
        /// </summary>
        public ShopID ShopID;
        public proto.m_goods_shop_info_toc message;

        public override bool Update()
        {
            // A null message means only ShopID was queued, so the stored shop is left as it is and
            // only the screens are refreshed.
            if (message != null)
                ShopID = MyShopManager.Instance.SetShopInfo(message.shop_info).Id;
            // Only screens in the current layer that implement IShopModule for this same shop are
            // told.
            foreach (UIBase ui in mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIList())
            {
                IShopModule module = ui as IShopModule;
                if (module != null && module.Shop_ID == ShopID)
                    module.UpdateShopModule();
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_goods_shop_info_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_goods_shop_info_toc(), typeof(proto.m_goods_shop_info_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Goods_Shop_Info, message, 2);
        }
    }

    /// <summary>商店购买: the player change is applied, the screens of that shop are told.</summary>
    public class ShopBuyModel : GoodsResultModel<proto.m_goods_shop_buy_toc>
    {
        public ShopBuyModel() : base(mypacket.PacketType.Goods_Shop_Buy) { }
        protected override int Result { get { return message.result; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }

        protected override void OnSucceed()
        {
            // Queued with only ShopID, so the screens of this shop refresh without new shop info.
            mySingleton<MyModelManager>.Instance.AddModel(new ShopInfoModel { ShopID = (ShopID)message.shop_id }, false);
        }
    }

    /// <summary>商店刷新: the player change is applied, the shop's new goods go as a shop info.</summary>
    public class ShopRefreshModel : GoodsResultModel<proto.m_goods_shop_refresh_toc>
    {
        public ShopRefreshModel() : base(mypacket.PacketType.Goods_Shop_Refresh) { }
        protected override int Result { get { return message.result; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }

        protected override void OnSucceed()
        {
            // Wrapped as shop info, so the refreshed goods take the same path that stores the shop
            // and updates its screens.
            mySingleton<MyModelManager>.Instance.AddModel(new ShopInfoModel { message = new proto.m_goods_shop_info_toc { shop_info = message.shop_info } }, false);
        }
    }

    /// <summary>神秘商店出现: the server tells that a shop was discovered.</summary>
    public class ShopOpenModel : Model
    {
        proto.m_goods_shop_open_toc message;

        public override bool Update()
        {
            // The int shop_id is cast to ShopID without a check.
            MyShopManager.Instance.ShopDiscover((ShopID)message.shop_id);
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_goods_shop_open_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_goods_shop_open_toc(), typeof(proto.m_goods_shop_open_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Goods_Shop_Open, message, 2);
        }
    }
}
