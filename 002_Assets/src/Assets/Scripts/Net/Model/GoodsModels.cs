/*
 * Handles goods replies. GoodsListModel replaces MyGoodsManager's list and refreshes an open
 * feeding list and blacksmith screen. The per-operation replies share GoodsResultModel. That base
 * reads the abstract Result, queues the first player change if the subclass exposes one, runs the
 * OnSucceed hook and then requests the backpack again. So each successful use, compose, box
 * opening or sale ends with a new list request. Subclasses supply only the packet id, the
 * accessors into their message and, where needed, the hook; any failure shows the server notice.
 */
using System.Collections.Generic;
using System.IO;

namespace model
{
    // 物品列表：交给MyGoodsManager，当前的物品界面刷新
    public class GoodsListModel : Model
    {
        private proto.m_goods_get_goods_list_toc message;

        public override bool Update()
        {
            mySingleton<MyGoodsManager>.Instance.SetGoodsList(message.goods_info);
            // The modules are updated after the list is replaced, so they see the new goods.
            mySingleton<MyGoodsManager>.Instance.UpdateGoodsModules();
            if (UIGuardFeedGoodsList.Instance != null)
                UIGuardFeedGoodsList.Instance.RefashMaterials();
            // The blacksmith screen is reached through GoodsStrengthenModel's static property and
            // is skipped when it is null.
            UIBlacksmith blacksmith = GoodsStrengthenModel.Blacksmith;
            if (blacksmith != null)
                blacksmith.SetRefreshResolve();
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_goods_get_goods_list_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_goods_get_goods_list_toc(), typeof(proto.m_goods_get_goods_list_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Goods_Get_Goods_List, message, 2);
        }
    }

    // 物品操作的回复：成功时应用玩家变化并重新拉取背包，失败时提示
    public abstract class GoodsResultModel<T> : Model where T : class, new()
    {
        /// <summary>
        /// Filled by setData. The Result and PlayerChange overrides read it, so Update must not run
        /// before setData.
        /// </summary>
        protected T message;
        private readonly mypacket.PacketType _id;

        protected GoodsResultModel(mypacket.PacketType id)
        {
            _id = id;
        }

        protected abstract int Result { get; }

        /// <summary>
        /// Defaults to null, so replies without a player change skip the player update.
        /// </summary>
        protected virtual List<proto.p_player> PlayerChange
        {
            get { return null; }
        }

        protected virtual void OnSucceed()
        {
        }

        public override bool Update()
        {
            if (Result == (int)proto.ResultTips.succeed)
            {
                // Only the first entry is applied, and it is queued as a GetPlayerInfoModel rather
                // than written at once.
                if (PlayerChange != null && PlayerChange.Count > 0)
                {
                    GetPlayerInfoModel gp = new GetPlayerInfoModel();
                    gp.setData(PlayerChange[0]);
                    mySingleton<MyModelManager>.Instance.AddModel(gp, false);
                }
                // The hook runs before the backpack request is sent.
                OnSucceed();
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(Result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (T)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new T(), typeof(T));
            myDebug.ProtoLog((int)_id, message, 2);
        }
    }

    public class GoodsUseModel : GoodsResultModel<proto.m_goods_use_toc>
    {
        public GoodsUseModel() : base(mypacket.PacketType.Goods_Use) { }
        protected override int Result { get { return message.result; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }
    }

    public class GoodsComposeModel : GoodsResultModel<proto.m_goods_compose_toc>
    {
        /// <summary>
        /// Compose exposes no player change, so the base skips the player update.
        /// </summary>
        public GoodsComposeModel() : base(mypacket.PacketType.Goods_Compose) { }
        protected override int Result { get { return message.result; } }
    }

    // 开宝箱：显示所得
    public class GoodsOpenBoxModel : GoodsResultModel<proto.m_goods_open_box_toc>
    {
        public GoodsOpenBoxModel() : base(mypacket.PacketType.Goods_Open_Box) { }
        protected override int Result { get { return message.result; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }

        protected override void OnSucceed()
        {
            // Both arrays get one slot per received goods type and are filled index by index; an
            // empty list gives empty arrays and an empty award panel.
            AwardData data = new AwardData { goods_tid = new int[message.goods_type_list.Count], goods_num = new int[message.goods_type_list.Count] };
            for (int i = 0; i < message.goods_type_list.Count; ++i)
            {
                data.goods_tid[i] = message.goods_type_list[i].goods_tid;
                data.goods_num[i] = message.goods_type_list[i].num;
            }
            UIAwardPanel uiap = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
            uiap.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_box_award"));
            uiap.SetAwards(data);
        }
    }

    // 出售：关闭出售窗口
    public class GoodsSellModel : GoodsResultModel<proto.m_goods_shop_sell_toc>
    {
        public GoodsSellModel() : base(mypacket.PacketType.Goods_Shop_Sell) { }
        protected override int Result { get { return message.result; } }
        protected override List<proto.p_player> PlayerChange { get { return message.player_change; } }

        protected override void OnSucceed()
        {
            // A sell window is closed only if it is on the current layer.
            UIBase ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_GoodsSell);
            if (ui != null)
            {
                ui.Close();
            }
        }
    }
}
