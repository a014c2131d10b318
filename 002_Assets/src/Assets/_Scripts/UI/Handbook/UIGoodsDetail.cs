/*
 * Side panel that shows one goods item's name, description, price, count, properties and icon,
 * with one or two action buttons. SetDetail stores the node, slides the panel in through UIMoving
 * if needed, and calls UpdateInfo. UpdateInfo fills the text and gives each visible button a
 * ButtonFunc. The ButtonFuncs dictionary links that choice to clicks, because all three buttons
 * share OnButtonClick. OnButtonClick looks up the clicked button's function and opens a popup or
 * sends a request through the goods controller.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text.RegularExpressions;
using System.Text;

public class UIGoodsDetail : MonoBehaviour
{
	public TextMesh Name;
	public UIGoodsItem GoodsIcon;
	public TextMesh Count;
	public TextMesh Property;
	public tk2dSlicedSprite PropertyBg;
	public TextMesh Desc;
	public TextMesh Price;
	public tk2dUIItem ButtonSingle;
	public tk2dUIItem ButtonLeft;
	public tk2dUIItem ButotnRight;
	public UIMoving Moving;
    /// <summary>
    /// Maps each button to the action it currently performs. UpdateInfo overwrites entries for the
    /// item's type; it never clears the map.
    /// </summary>
    private readonly Dictionary<tk2dUIItem, ButtonFunc> ButtonFuncs = new Dictionary<tk2dUIItem, ButtonFunc>();

    private GoodsNode _Info;

    /// <summary>
    /// Each member's name is also the system-text key for the button label, so renaming one changes
    /// which localized string SetButtonFunc loads.
    /// </summary>
    public enum ButtonFunc
    {
        backpack_sell,          // 出售
        backpack_use_consumable,// 使用消耗品
        backpack_equip,         // 装备
        backpack_compose,       // 合成
        backpack_box,           // 打开宝箱
        backpack_handbook,      // 图鉴
    }

    public GoodsNode Info
    {
        get { return _Info; }
    }

    private bool _IsShow;
    

	void Awake()
	{
        ButtonSingle.OnClickUIItem += OnButtonClick;
        ButtonLeft.OnClickUIItem += OnButtonClick;
        ButotnRight.OnClickUIItem += OnButtonClick;
	}

	public void SetDetail(GoodsNode info)
	{
		_Info = info;
		// Show itself checks Moving.IsShow, so calling it while the panel is already visible
		// starts no new slide.
		if (!_IsShow)
		{
			Show();
		}
		UpdateInfo();
	}

	
	public void SetSingleButton()
	{
        ButtonSingle.gameObject.SetActive(true);
        ButtonLeft.gameObject.SetActive(false);
        ButotnRight.gameObject.SetActive(false);
	}

	public void SetDoubleButton()
	{
        ButtonSingle.gameObject.SetActive(false);
        ButtonLeft.gameObject.SetActive(true);
        ButotnRight.gameObject.SetActive(true);
	}

	private void OnButtonClick(tk2dUIItem item)
	{
        ButtonFunc func;
        // Clicking a button with no assigned function does nothing.
        if (ButtonFuncs.TryGetValue(item, out func))
        {
            switch (func)
            {
                case ButtonFunc.backpack_equip:
                    // Each popup is opened first and then given the current node.
                    UIConsumableHerolist uiDlg = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ConsumableHeroList) as UIConsumableHerolist;
                    uiDlg.SetGoodsInfo(_Info);
                    break;
                case ButtonFunc.backpack_sell:
                    UIGoodsSell dlg = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GoodsSell) as UIGoodsSell;
                    dlg.SetGoodsInfo(_Info);
                    break;
                case ButtonFunc.backpack_use_consumable:
                    // Other consumables are used one at a time by their instance Id.
                    if (_Info.Config.subtype == 11)
                    {
                        // 使用卡片直接打开招募界面
                        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Heroes);
                    }
                    else mySingleton<MyNetManager>.Instance.goodsController.UseGoodsConsumables(_Info.Id, 1);
                    break;
                case ButtonFunc.backpack_compose:
                    // The compose config is found by the fragment's TypeId. With no config nothing
                    // happens. With a max_count of zero, the not-enough-material tint is shown
                    // instead of a single compose request.
                    ComposeConfig config = MyGoodsManager.Instance.GetComposeConfigByMaterialId(_Info.TypeId);
                    if (config != null)
                    {
                        if (config.max_count > 0)
                        {
                            mySingleton<MyNetManager>.Instance.goodsController.GoodsCompose(config, 1);
                        }
                        else
                        {
                            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("compose_material_notenough"));
                        }
                    }
                    break;
                case ButtonFunc.backpack_box:
                    // Only subtype 11 redirects to a separate item; other boxes open by their own
                    // Id.
                    if (_Info.Config.subtype == 11/*君主宝箱*/)
                    {
                        // 按TypeID检查装备碎片数量
                        if (MyGoodsManager.Instance.GetCountByTypeID(_Info.Config.id - 1000/*对应碎片StageBox-1000*/) > 0)
                        {
                            // The first node in the matching collection's list supplies the
                            // instance Id that is sent, not the box's own Id.
                            GoodsTypeCollection typeCollection = MyGoodsManager.Instance.GetCollection(_Info.Config.id - 1000/*对应碎片StageBox-1000*/);
                            mySingleton<MyNetManager>.Instance.goodsController.UseBox(typeCollection.List.First.Value.Id);
                        }
                        else
                            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("goods_box_error"));
                    }
                    else
                        mySingleton<MyNetManager>.Instance.goodsController.UseBox(_Info.Id);
                    break;
                case ButtonFunc.backpack_handbook:
                    // The handbook opens only for equipment. CreateLayer is called before ShowUI,
                    // and the handbook receives the collection keyed by the config id.
                    if (_Info.Config.type == GoodsType.Equip)
                    {
                        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
                        UIHandbook_Equip handbookDlg = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Equip) as UIHandbook_Equip;
                        handbookDlg.SetData(MyGoodsManager.Instance.GetCollection(_Info.Config.id));
                    }
                    break;
            }
        }
	}

    private void SetButtonFunc(tk2dUIItem button, ButtonFunc func)
    {
        // Takes the first TextMesh under the button as its label and loads the localized text
        // whose key is the enum name, for example backpack_sell.
        TextMesh text = button.GetComponentInChildren<TextMesh>();
        text.text = mySingleton<MyLanguageManager>.Instance.GetSysText(func.ToString());
        ButtonFuncs[button] = func;
    }

	private void UpdateInfo()
	{
        // Nothing is drawn for a null node or one with a positive HeroID; the panel slides out
        // instead.
        if (_Info == null || _Info.HeroID>0)
        {
            Hide();
            return;
        }
		Name.text = _Info.Config.name;
        // Regex.Unescape turns escape sequences stored in the config text, such as \n, into real
        // characters. StringUtil.WarpWord then wraps the result with the argument 26, like all
        // property text here.
        Desc.text = StringUtil.WarpWord(Regex.Unescape(_Info.Config.desc), 26);

		Price.text = _Info.Config.price.ToString();
        // The count line appears only for stackable goods, where max_overlap is above 1, using the
        // backpack_count format with Number as its argument.
        Count.text = _Info.Config.max_overlap > 1 ? string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_count"), _Info.Number) : string.Empty;
		// 属性文字

		StringBuilder propertyBuilder = new StringBuilder();
		// Each type picks its property text and buttons. Equipment gets base stats and suit text,
		// with sell and handbook. Fragments get sell and compose. Consumables of subtype 10 or 11
		// get sell and use, and boxes get sell and open. Everything else gets only sell, on the
		// single button.
		switch(_Info.Config.type)
		{
		case GoodsType.Equip:
            propertyBuilder.AppendLine(GameUtility.GetBaseEquipPropDesc(_Info, "{0}+{1}"));
            // Suit text is added only when suit_id is above zero, with two color-tag formats
            // passed to GetSuitPropDesc.
            if (_Info.Config.suit_id > 0)
            {
                propertyBuilder.AppendLine(string.Concat(mySingleton<MyLanguageManager>.Instance.GetSysText("specified_suitdesc"), GameUtility.GetSuitPropDesc(_Info, null, "<color=#00ff00>{0}</color>", "<color=#888888>{0}</color>")));
            }
            SetDoubleButton();
            SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
            SetButtonFunc(ButotnRight, ButtonFunc.backpack_handbook);
			break;
		case GoodsType.Fragments:
            propertyBuilder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 26));
            SetDoubleButton();
            SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
            SetButtonFunc(ButotnRight, ButtonFunc.backpack_compose);
			break;
        case GoodsType.Consumable:
            if (_Info.Config.subtype == 10 || _Info.Config.subtype == 11)
            {
                // 主要属性
                propertyBuilder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc),26));
                SetDoubleButton();
                SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
                SetButtonFunc(ButotnRight, ButtonFunc.backpack_use_consumable);
            }
            else
            {				
                // 主要属性
                propertyBuilder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc),26));
				SetSingleButton();
                SetButtonFunc(ButtonSingle, ButtonFunc.backpack_sell);
			}
			break;
        case GoodsType.Box:
            // 主要属性
            propertyBuilder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 26));
			SetDoubleButton();
            SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
            SetButtonFunc(ButotnRight, ButtonFunc.backpack_box);
            break;
        default:
            // 主要属性
            propertyBuilder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 26));
			SetSingleButton();
            SetButtonFunc(ButtonSingle, ButtonFunc.backpack_sell);
			break;
		}
		Property.text = propertyBuilder.ToString();
		// The icon cell is refreshed last, from the same node.
		GoodsIcon.SetData(_Info);
    }

    public void Show()
    {
        // Showing reactivates the mover and slides it back to its origin only when it is hidden.
        if (!Moving.IsShow)
        {
            Moving.Show();
            Moving.MoveTo(Moving.OriginPosition);
        }
    }

    public void Hide()
    {
        if (Moving.IsShow)
        {
            // Hide targets an absolute x of -1000 and passes Moving.Hide to the move. Reset
            // instead shifts the origin by -1000 and calls Moving.Hide at once, without waiting
            // for the move.
            Vector3 pos = Moving.OriginPosition;
            pos.x = -1000;
            Moving.MoveTo(pos, Moving.Hide);
        }
    }

    public void Reset()
    {
        Vector3 pos = Moving.OriginPosition;
        pos.x -= 1000;
        Moving.MoveTo(pos);
        Moving.Hide();
    }

    public bool IsShow
    {
        get
        {
            return Moving.IsShow;
        }
    }
}
