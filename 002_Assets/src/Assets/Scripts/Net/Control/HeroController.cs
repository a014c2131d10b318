/*
 * Sends hero list, formation, equip and hero card requests to MyNetManager, and maps their four
 * packet types to reply models. The two fetches pass false as the last argument and the two
 * actions pass true.
 */
namespace control
{
    public class HeroController : control.Controller
    {
        public HeroController()
            : base(true)
        {
        }

        public override model.Model PaketMessageHandler(mypacket.PacketType eType)
        {
            switch (eType)
            {
                case mypacket.PacketType.Hero_Get_Hero_List:
                    return new model.HeroListModel();
                case mypacket.PacketType.Hero_Get_Formation:
                    return new model.HeroFormationModel();
                case mypacket.PacketType.Hero_Equip:
                    return new model.HeroEquipModel();
                case mypacket.PacketType.Hero_Use_Card:
                    return new model.HeroCardUseModel();
            }
            return null;
        }

        public void GetHeroList()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Hero_Get_Hero_List, false);
        }

        public void GetFormation()
        {
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Hero_Get_Formation, false);
        }

        public void HeroEquip(int heroId, int goodsId)
        {
            // Equipping names both the hero and the goods instance to put on it.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Hero_Equip, new proto.m_hero_equip_tos { hero_id = heroId, goods_id = goodsId }, true);
        }

        // 使用英雄卡
        public void HeroCardUse(int goodsId, int typeId)
        {
            // The card is sent by both its goods id and its type id, with typeId going out as
            // goods_tid.
            mySingleton<MyNetManager>.Instance.Send((ushort)mypacket.PacketType.Hero_Use_Card, new proto.m_hero_use_card_tos { goods_id = goodsId, goods_tid = typeId }, true);
        }
    }
}
