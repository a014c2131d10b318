/*
 * Turns an AwardData into a stacked list of award rows. Currency-valued goods are first folded
 * into the currency fields. Then each positive currency and each remaining goods entry becomes one
 * row created by UIFactory.
 */
using UnityEngine;

// 奖励：货币和物品（goods_tid、goods_num一一对应）
public class AwardData
{
    public int coin;
    public int gold;
    public int arena_coin;
    public int tower_coin;
    public int power;
    public int exp;
    public int[] goods_tid = new int[0];
    public int[] goods_num = new int[0];

    // 货币物品（ID为MoneyType的值）计入货币，其ID置0
    public void ConvertGoodsToMoney()
    {
        for (int i = 0; i < goods_tid.Length; ++i)
        {
            // Any int casts to the enum; IDs outside 1 to 6 hit default and stay as goods.
            switch ((MoneyType)goods_tid[i])
            {
                case MoneyType.coin: coin += goods_num[i]; break;
                case MoneyType.gold: gold += goods_num[i]; break;
                case MoneyType.arena_coin: arena_coin += goods_num[i]; break;
                case MoneyType.tower_coin: tower_coin += goods_num[i]; break;
                case MoneyType.power: power += goods_num[i]; break;
                case MoneyType.exp: exp += goods_num[i]; break;
                default: continue;
            }
            // Zeroing marks the entry as consumed, so SetAwards skips it; the caller's data is
            // changed, and a second call adds nothing twice.
            goods_tid[i] = 0;
        }
    }
}

/// <summary>
/// 获得奖励的弹窗：标题和一列奖励项
/// </summary>
public class UIAwardPanel : UIPopBase
{
    public TextMesh Title;
    public Transform Content;
    public tk2dUIItem ButtonOk;
    private int _count;

    protected override void _Awake()
    {
        ButtonOk.OnClick += Close;
    }

    public void SetTitle(string title)
    {
        Title.text = title;
    }

    public void SetAwards(AwardData data)
    {
        data.ConvertGoodsToMoney();
        Add(AwardItemType.awardsmall_coin, data.coin, 0);
        Add(AwardItemType.awardsmall_gold, data.gold, 0);
        Add(AwardItemType.awardsmall_arenacoin, data.arena_coin, 0);
        Add(AwardItemType.awardsmall_towercoin, data.tower_coin, 0);
        Add(AwardItemType.awardsmall_energy, data.power, 0);
        Add(AwardItemType.awardsmall_exp, data.exp, 0);
        for (int i = 0; i < data.goods_tid.Length; ++i)
        {
            // Skips converted entries and any nonpositive ID.
            if (data.goods_tid[i] > 0)
            {
                Add(AwardItemType.awardsmall_goods, data.goods_num[i], data.goods_tid[i]);
            }
        }
    }

    private void Add(AwardItemType type, int count, int goodsTid)
    {
        // A zero or negative count adds no row and does not advance the row position.
        if (count <= 0)
        {
            return;
        }
        UIAwardItems item = UIFactory.Instance.CreateAwardItem(type);
        item.transform.parent = Content;
        // Each added row sits one Size.y lower than the previous one; e.g. the third row with
        // height 80 lands at y = -160.
        item.transform.localPosition = new Vector3(0f, -_count++ * item.Size.y);
        item.Icon.SetSprite(type.ToString());
        if (goodsTid > 0)
        {
            // A display-only node with ID 0 and star 1, so it stands for no backpack item.
            item.GoodsIcon.SetData(new GoodsNode().Init(0, goodsTid, count, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(goodsTid)));
        }
        item.Count.text = "x" + count;
        item.Layout();
    }
}
