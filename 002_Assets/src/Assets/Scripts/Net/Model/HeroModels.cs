/*
 * Applies hero replies to MyHeroManager: the full hero list, the formation for each battle type,
 * equipping an item, and using a hero card. HeroEquipModel does the equip bookkeeping on the
 * client. It copies the hero's data, grows the equips list up to the item's slot, unlinks the item
 * that held that slot, and links the new item and hero to each other. HeroCardUseModel either adds
 * the new hero or, when the reply carries no hero, shows stones on an open card screen; in both
 * cases it requests the backpack again.
 */
using System.Collections.Generic;
using System.IO;

namespace model
{
    // 英雄列表
    public class HeroListModel : Model
    {
        private proto.m_hero_get_hero_list_toc message;

        public override bool Update()
        {
            mySingleton<MyHeroManager>.Instance.SetHeroList(message.heros);
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_hero_get_hero_list_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_hero_get_hero_list_toc(), typeof(proto.m_hero_get_hero_list_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Hero_Get_Hero_List, message, 2);
        }
    }

    // 各战斗类型的阵型
    public class HeroFormationModel : Model
    {
        private proto.m_hero_get_formation_toc message;

        public override bool Update()
        {
            // Each entry is stored under the battle type its type number is cast to; types missing
            // from the reply are not touched here.
            foreach (proto.p_hero_formation formation in message.formations)
            {
                mySingleton<MyHeroManager>.Instance.SetHeroFormation((BattleType)formation.type, formation.heroid.ToArray());
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_hero_get_formation_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_hero_get_formation_toc(), typeof(proto.m_hero_get_formation_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Hero_Get_Formation, message, 2);
        }
    }

    // 穿装备：换下该部位原来的装备，关闭选择英雄的窗口，物品界面刷新
    public class HeroEquipModel : Model
    {
        private proto.m_hero_equip_toc message;

        public override bool Update()
        {
            if (message.result == (int)proto.ResultTips.succeed)
            {
                HeroInfo hero = mySingleton<MyHeroManager>.Instance.getHeroInfo(message.hero_id);
                hero.heroData = GameUtility.CloneOf(hero.heroData);    // 换成新的数据，界面比较新旧
                GoodsNode goods = mySingleton<MyGoodsManager>.Instance.Get(message.goods_id);
                int slot = goods.Config.subtype - 10;   // equips[i]是部位i+10
                // Pads the list with empty equips until index slot exists. Example: subtype 13
                // gives slot 3, so a list of 2 entries gets new entries at indexes 2 and 3.
                while (hero.heroData.equips.Count <= slot)
                {
                    hero.heroData.equips.Add(new proto.p_hero_equip());
                }
                // When the slot held no item, Get may return null, and that case is checked below.
                GoodsNode old = mySingleton<MyGoodsManager>.Instance.Get(hero.heroData.equips[slot].id);
                if (old != null)
                {
                    // The replaced item's hero link is cleared, so it is no longer tied to this
                    // hero.
                    old.HeroID = 0;
                }
                hero.heroData.equips[slot].id = goods.Id;
                goods.HeroID = hero.id;
                hero.SetEquipDirty();
                // The hero picker is closed only if it is on the current layer.
                UIBase ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_ConsumableHeroList);
                if (ui != null)
                {
                    ui.Close();
                }
                mySingleton<MyGoodsManager>.Instance.UpdateGoodsModules();
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = (proto.m_hero_equip_toc)mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, new proto.m_hero_equip_toc(), typeof(proto.m_hero_equip_toc));
            myDebug.ProtoLog((int)mypacket.PacketType.Hero_Equip, message, 2);
        }
    }

    // 使用英雄卡：新英雄加入并在UICardAcquired里出场；已拥有的英雄转化为灵魂石
    public class HeroCardUseModel : PlayerReplyModel<proto.m_hero_use_card_toc>
    {
        public HeroCardUseModel() : base(mypacket.PacketType.Hero_Use_Card) { }

        public override bool Update()
        {
            if (Succeed(message.result, null))
            {
                UICardAcquired ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_CardAcquired) as UICardAcquired;
                if (message.hero != null)
                {
                    // A one-element list passes the new hero through SetHeroList, the same path
                    // the full list takes.
                    mySingleton<MyHeroManager>.Instance.SetHeroList(new List<proto.p_hero> { message.hero });
                    if (ui != null)
                        ui.ShowHero(mySingleton<MyHeroManager>.Instance.GetHeroConfig(message.hero.hero_tid));
                }
                else if (ui != null)
                {
                    // Without a hero in the reply, the stone tid and count are shown instead; with
                    // no open card screen, nothing is shown.
                    ui.ShowHeroStones(message.stone_tid, message.stone_num);
                }
                mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
            }
            return false;
        }
    }
}
