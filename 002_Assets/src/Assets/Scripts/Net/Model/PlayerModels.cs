/*
 * Provides PlayerReplyModel, the base for most of these reply models, plus the player replies
 * built on it. setData deserializes a message of type T and logs it under the packet id given to
 * the constructor. Succeed shows the server notice for a failing result; on success it queues a
 * GetPlayerInfoModel holding the first player change instead of writing PlayerInfo directly.
 * GetPlayerInfoModel therefore serves two paths: a full player info reply parsed by setData, or an
 * injected change, which takes priority. The other models copy single fields into PlayerInfo,
 * MyMidasManager or the client values map, some only after Succeed.
 */
using System.Collections.Generic;
using System.IO;

namespace model
{
    /// <summary>
    /// A reply of PlayerController's requests: parsed in setData; a failing result shows its server notice,
    /// a succeeding one applies the player's change.
    /// </summary>
    public abstract class PlayerReplyModel<T> : Model where T : new()
    {
        /// <summary>
        /// Null until setData runs; the derived Update methods read it.
        /// </summary>
        protected T message;
        readonly mypacket.PacketType _id;

        protected PlayerReplyModel(mypacket.PacketType id)
        {
            _id = id;
        }

        public override void setData(MemoryStream stream)
        {
            message = (T)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new T(), typeof(T));
            myDebug.ProtoLog((int)_id, message, 2);
        }

        /// <summary>
        /// Static and shared by the derived models. It returns false after showing the notice, so
        /// callers skip their own changes. A null or empty change list still returns true.
        /// </summary>
        protected static bool Succeed(int result, List<proto.p_player> player_change)
        {
            if (result != (int)proto.ResultTips.succeed)
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(result));
                return false;
            }
            if (player_change != null && player_change.Count > 0)
            {
                GetPlayerInfoModel gp = new GetPlayerInfoModel();
                gp.setData(player_change[0]);
                // Queued with AddModel rather than run now, so PlayerInfo changes only when the
                // manager processes that model.
                mySingleton<MyModelManager>.Instance.AddModel(gp, false);
            }
            return true;
        }

        protected static void UpdateHead()
        {
            if (mySingleton<MyUIManager>.Instance.UI_Head != null)
                mySingleton<MyUIManager>.Instance.UI_Head.UpdatePlayerInfo();
        }
    }

    public class GetPlayerInfoModel : PlayerReplyModel<proto.m_player_info_toc>
    {
        /// <summary>
        /// Set through the p_player overload; when it is set, the parsed message is not read.
        /// </summary>
        proto.p_player _player;

        public GetPlayerInfoModel() : base(mypacket.PacketType.GetPlayerInfo) { }

        public void setData(proto.p_player player)
        {
            _player = player;
        }

        public override bool Update()
        {
            // The injected change wins over message. A model created by Succeed never gets a
            // parsed message, so it relies on _player being set.
            proto.p_player p = _player ?? message.player_info;
            PlayerInfo info = mySingleton<PlayerInfo>.Instance;
            // The old level is saved before it is overwritten, so UpdateLevel gets both values,
            // such as 9 and 10 after a level-up.
            int oldLevel = info.level;
            info.id = p.id;
            info.playerName = p.name;
            info.head = p.head;
            info.gold = p.gold;
            info.coin = p.coin;
            info.level = p.level;
            info.exp = p.exp;
            info.exp_max = p.exp_max;
            info.vip_level = p.vip_level;
            info.energy = p.energy;
            info.energy_max = p.energy_max;
            info.last_vip_gift_time = p.last_vip_gift_time;
            UpdateHead();
            mySingleton<MyFeatureManager>.Instance.UpdateLevel(oldLevel, p.level);
            return false;
        }
    }

    public class MidasInfoModel : PlayerReplyModel<proto.m_player_gold_hand_state_toc>
    {
        public MidasInfoModel() : base(mypacket.PacketType.MidasInfo) { }

        public override bool Update()
        {
            // Both counts are stored with no result check.
            mySingleton<MyMidasManager>.Instance.midas_times = message.times;
            mySingleton<MyMidasManager>.Instance.midas_max_times = message.max_times;
            return false;
        }
    }

    public class MidasClickModel : PlayerReplyModel<proto.m_player_gold_hand_toc>
    {
        public MidasClickModel() : base(mypacket.PacketType.MidasClick) { }

        public override bool Update()
        {
            // Only the used times come from this reply; the maximum keeps the value from the last
            // info reply.
            if (Succeed(message.result, message.player_change))
                mySingleton<MyMidasManager>.Instance.midas_times = message.times;
            return false;
        }
    }

    public class PlayerChangeNameModel : PlayerReplyModel<proto.m_player_change_name_toc>
    {
        public PlayerChangeNameModel() : base(mypacket.PacketType.PlayerChangeName) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                mySingleton<PlayerInfo>.Instance.playerName = message.name;
                UpdateHead();
            }
            return false;
        }
    }

    public class PlayerChangeAvatarModel : PlayerReplyModel<proto.m_player_change_avatar_toc>
    {
        public PlayerChangeAvatarModel() : base(mypacket.PacketType.PlayerChangeAvatar) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                mySingleton<PlayerInfo>.Instance.head = message.avatar;
                UpdateHead();
            }
            return false;
        }
    }

    public class PlayerEnergyInfoModel : PlayerReplyModel<proto.m_player_power_info_toc>
    {
        public PlayerEnergyInfoModel() : base(mypacket.PacketType.PlayerEnergyInfo) { }

        public override bool Update()
        {
            // Stored with no result check.
            mySingleton<PlayerInfo>.Instance.energy = message.energy;
            mySingleton<PlayerInfo>.Instance.energy_max = message.energy_max;
            return false;
        }
    }

    public class PlayerBuyEnergyModel : PlayerReplyModel<proto.m_player_buy_power_toc>
    {
        public PlayerBuyEnergyModel() : base(mypacket.PacketType.PlayerEnergyBuy) { }

        public override bool Update()
        {
            Succeed(message.result, message.player_change);
            return false;
        }
    }

    public class SetClientValuesModel : PlayerReplyModel<proto.m_player_set_client_value_toc>
    {
        public SetClientValuesModel() : base(mypacket.PacketType.SetClientValue) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
                mySingleton<PlayerInfo>.Instance.client_values[(ClientValueType)message.type] = message.value;
            return false;
        }
    }

    public class GetClientValuesModel : PlayerReplyModel<proto.m_player_get_client_value_toc>
    {
        public GetClientValuesModel() : base(mypacket.PacketType.GetClientValue) { }

        public override bool Update()
        {
            // Unlike SetClientValuesModel, the value is stored with no result check.
            mySingleton<PlayerInfo>.Instance.client_values[(ClientValueType)message.type] = message.value;
            return false;
        }
    }

    public class GiftCardModel : PlayerReplyModel<proto.m_player_gift_card_toc>
    {
        public GiftCardModel() : base(mypacket.PacketType.PlayerGiftCard) { }

        public override bool Update()
        {
            // Only the shared result handling runs, which applies the reply's player change on
            // success.
            Succeed(message.result, message.player_change);
            return false;
        }
    }
}
