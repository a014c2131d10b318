/*
 * Maps player-related reply packets to the model objects that handle them, and sends the matching
 * requests through MyNetManager. PaketMessageHandler covers profile, Midas, energy, sign-in and
 * client-value packets. It hands any other type to GetChargeModels, which covers charge, VIP gift
 * and gift-card packets and logs a Charge track point for each match. Every model found gets
 * m_bCloseBox set, and that value is false only for SetClientValue. Request methods either send a
 * bare packet type or fill a proto tos message first, and every type they send is one that
 * PaketMessageHandler maps to a model.
 */
using System;

namespace control
{
    public class PlayerController : control.Controller
    {
        public PlayerController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            model.Model model = null;
            // Defaults to true and is turned off only for SetClientValue. That matches the
            // SetClientValue request, the one send here with false as its last argument.
            bool showbox = true;
            switch (eType)
            {
                case mypacket.PacketType.GetPlayerInfo:
                {
                    model = new model.GetPlayerInfoModel();
                    break;
                }
                case mypacket.PacketType.MidasClick:
                {
                    model = new model.MidasClickModel();
                    break;
                }
                case mypacket.PacketType.MidasInfo:
                {
                    model = new model.MidasInfoModel();
                    break;
                }
                case mypacket.PacketType.PlayerChangeAvatar:
                {
                    model = new model.PlayerChangeAvatarModel();
                    break;
                }
                case mypacket.PacketType.PlayerChangeName:
                {
                    model = new model.PlayerChangeNameModel();
                    break;
                }
                case mypacket.PacketType.PlayerEnergyBuy:
                {
                    model = new model.PlayerBuyEnergyModel();
                    break;
                }
                case mypacket.PacketType.PlayerEnergyInfo:
                {
                    model = new model.PlayerEnergyInfoModel();
                    break;
                }
                case mypacket.PacketType.NEW_Sign_State:
                {
                    model = new SignInfoModel();
                    break;
                }
                case mypacket.PacketType.NEW_Sign:
                {
                    model = new SignClickModel();
                    break;
                }
                case mypacket.PacketType.NEW_Sign_Patch:
                {
                    model = new SignPatchClickModel();
                    break;
                }
                case mypacket.PacketType.NEW_Sign_Get_Treasure:
                {
                    model = new GetSignTreasureModel();
                    break;
                }
                case mypacket.PacketType.SetClientValue:
                {
                    showbox = false;
                    model = new model.SetClientValuesModel();
                    break;
                }
                case mypacket.PacketType.GetClientValue:
                {
                    model = new model.GetClientValuesModel();
                    break;
                }
                default:
                {
                    // Unmatched types go on to the charge table. A type that neither table matches
                    // yields null, and no flag is set.
                    model = GetChargeModels(eType);
                    break;
                }
            }

            if (model != null)
            {
                model.m_bCloseBox = showbox;
            }

            return model;
        }

        /// <summary>
        /// A second lookup for charge, VIP-gift and gift-card replies, returning null for anything
        /// else.
        /// </summary>
        private model.Model GetChargeModels(mypacket.PacketType type)
        {
            model.Model model = null;
            switch (type)
            {
                case mypacket.PacketType.ChargeShopInfo:
                {
                    model = new model.ChargeShopInfoModel();
                    break;
                }
                case mypacket.PacketType.ChargeShopBuy:
                {
                    model = new model.ChargeShopBuyModel();
                    break;
                }
                case mypacket.PacketType.ChargeState:
                {
                    model = new model.ChargeStateModel();
                    break;
                }
                case mypacket.PacketType.ChargeAccAward:
                {
                    model = new model.ChargeAccAwardModel();
                    break;
                }
                case mypacket.PacketType.ChargeContAward:
                {
                    model = new model.ChargeContAwardModel();
                    break;
                }
                case mypacket.PacketType.ChargeFirstState:
                {
                    model = new model.PlayerChargeFirstStateModel();
                    break;
                }
                case mypacket.PacketType.ChargeGetFirstAward:
                {
                    model = new model.PlayerGetChargeFirstModel();
                    break;
                }
                case mypacket.PacketType.PlayerGetVipGift:
                {
                    model = new model.VipGiftModel();
                    break;
                }
                case mypacket.PacketType.ChargeSectionAcc:
                {
                    model = new model.ChargeSectionAccModel();
                    break;
                }
                case mypacket.PacketType.ChargeSectionAcc_Award:
                {
                    model = new model.ChargeSectionAccAwardModel();
                    break;
                }
                case mypacket.PacketType.PlayerGiftCard:
                {
                    model = new model.GiftCardModel();
                    break;
                }

            }

            if (model != null)
            {
                // One point is enqueued for each matched packet; for example, a ChargeShopBuy
                // reply adds one Charge point. Types that match nothing add none.
                mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Charge);
            }

            return model;

        }

        public void GetPlayerInfo()
        {
            // A bare request with no payload; GetPlayerInfoModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.GetPlayerInfo, true);
        }

        public void GetMidasInfo()
        {
            // MidasInfoModel handles the reply to this bare request.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.MidasInfo, true);
        }

        public void MidasClick()
        {
            // MidasClickModel handles the reply to this bare request.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.MidasClick, true);
        }

        public void ChangeName(String name_new)
        {
            // The new name goes in m_player_change_name_tos, and PlayerChangeNameModel handles the
            // reply.
            proto.m_player_change_name_tos tos = new proto.m_player_change_name_tos();
            tos.name = name_new;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerChangeName, tos, true);
        }

        public void ChangeAvatar(int avatar_new)
        {
            // The avatar id goes in tos.avatar, and PlayerChangeAvatarModel handles the reply.
            proto.m_player_change_avatar_tos tos = new proto.m_player_change_avatar_tos();
            tos.avatar = avatar_new;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerChangeAvatar, tos, true);
        }

        public void GetEnergyInfo()
        {
            // PlayerEnergyInfoModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerEnergyInfo, true);
        }

        public void BuyEnergy()
        {
            // The purchase carries no amount, and PlayerBuyEnergyModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerEnergyBuy, true); 
        }

        #region 签到相关网络连接
        public void GetSignInfo()
        {
            // SignInfoModel handles the reply to this state query.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.NEW_Sign_State, true);
        }

        public void SignClick()
        {
            // Sends no payload, and SignClickModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.NEW_Sign, true);
        }

        public void PatchSignClick(int sign_day)
        {
            proto.m_player_sign_old_tos tos = new proto.m_player_sign_old_tos();
            // The day is sent unchanged in tos.day, and SignPatchClickModel handles the reply.
            tos.day = sign_day;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.NEW_Sign_Patch, tos, true);
        }

        public void GetSignTreasure(int index)
        {
            proto.m_player_sign_get_treasure_tos tos = new proto.m_player_sign_get_treasure_tos();
            // index is sent as treasure_id, and GetSignTreasureModel handles the reply.
            tos.treasure_id = index;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.NEW_Sign_Get_Treasure, tos, true);
        }
        #endregion

        #region 客户端值
        public void SetClientValue(ClientValueType ctype, int cvalue)
        {
            proto.m_player_set_client_value_tos tos = new proto.m_player_set_client_value_tos();
            // The enum is sent as its int value together with the value. SetClientValuesModel
            // handles the reply with m_bCloseBox off.
            tos.type = (int)ctype;
            tos.value = cvalue;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.SetClientValue, tos, false);
        }

        public void GetClientValue(ClientValueType ctype)
        {
            proto.m_player_get_client_value_tos tos = new proto.m_player_get_client_value_tos();
            // Only the type is sent, and GetClientValuesModel handles the reply.
            tos.type = (int)ctype;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.GetClientValue, tos, true);
        }
        #endregion

        #region 充值
        public void GetChargeShopInfo()
        {
            // ChargeShopInfoModel handles the reply, and its arrival also enqueues a Charge track
            // point.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeShopInfo, true);
        }

        public void BuyChargeShopGoods(int mid, String orderId, String checkData)
        {
            // The goods id, order id and check data are copied unchanged into the message, and
            // ChargeShopBuyModel handles the reply.
            proto.m_player_charge_shop_buy_tos tos = new proto.m_player_charge_shop_buy_tos();
            tos.id = mid;
            tos.check_data = checkData;
            tos.order_id = orderId;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeShopBuy, tos, true);
        }

        public void GetChargeState()
        {
            // ChargeStateModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeState, true);
        }

        public void GetChargeAccAward(int award_id)
        {
            proto.m_player_charge_acc_award_tos tos = new proto.m_player_charge_acc_award_tos();
            // award_id is sent as tos.id, and ChargeAccAwardModel handles the reply.
            tos.id = award_id;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeAccAward, tos, true);
        }

        public void GetChargeContAward(int award_id)
        {
            proto.m_player_charge_cont_award_tos tos = new proto.m_player_charge_cont_award_tos();
            // award_id is sent as tos.id, and ChargeContAwardModel handles the reply.
            tos.id = award_id;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeContAward, tos, true);
        }

        public void GetFirstChargeState()
        {
            // PlayerChargeFirstStateModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeFirstState, true);
        }

        public void GetFirstChargeAward()
        {
            // PlayerGetChargeFirstModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeGetFirstAward, true);
        }

        public void GetVipGift()
        {
            // VipGiftModel handles the reply. It is routed through GetChargeModels, so it also
            // enqueues a Charge point.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerGetVipGift, true);
        }

        public void GetSectionChargeAcc()
        {
            // ChargeSectionAccModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeSectionAcc, true);
        }

        public void GetSectionChargeAccAward()
        {
            // Sends no award id, and ChargeSectionAccAwardModel handles the reply.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.ChargeSectionAcc_Award, true);
        }

        public void GetGiftCard(String card_id)
        {
            proto.m_player_gift_card_tos tos = new proto.m_player_gift_card_tos();
            // The card id string is sent as tos.card. GiftCardModel handles the reply, which also
            // counts as a Charge point.
            tos.card = card_id;
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.PlayerGiftCard, tos, true);
        }

        #endregion

    }
}
