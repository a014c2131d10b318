/*
 * Popup for selling part of a stack. SetGoodsInfo must run first, since every handler reads the
 * stored node; it fills the icon, name and unit price. Pressing left or right steps the quantity
 * between 1 and the stack size, and FixedUpdate repeats the step while the button is held. The
 * sell button sends the chosen quantity to the goods controller.
 */
using UnityEngine;

public class UIGoodsSell : UIPopBase {

	// UI
	public UIGoodsItem Icon;
	public TextMesh GoodsName;
	public TextMesh Text_Price;
	public TextMesh Text_PriceTotal;
	public TextMesh Text_GoodsName;
	public TextMesh Text_SellNumber;
	public tk2dUIItem ButtonLeft;
	public tk2dUIItem ButtonRight;
	public tk2dUIItem ButtonMax;
	public tk2dUIItem ButtonSell;
	public tk2dUIItem ButtonClose;

	private GoodsNode _info;
	private tk2dUIItem _currentDownButton;
	private int _number;
	private int _step;


	#region Open/Close
	protected override void _Awake ()
	{
		base._Awake ();
		ButtonLeft.OnDownUIItem += OnButtonDown;
		ButtonRight.OnDownUIItem += OnButtonDown;
		ButtonLeft.OnUpUIItem += OnButtonUp;
		ButtonRight.OnUpUIItem += OnButtonUp;
		ButtonClose.OnClick += OnCloseClick;
		ButtonMax.OnClick += OnMaxClick;
		ButtonSell.OnClick += OnSellClick;
	}

	private void OnCloseClick()
	{
		Close();
	}

	private void OnMaxClick()
	{
		// Jumps straight to the whole stack.
		_number = _info.Number;
		UpdatePrice();
	}

	private void OnSellClick()
	{
		// A quantity of zero or one larger than the stack sends nothing.
		if (_number > 0 && _number <= _info.Number)
		{
            mySingleton<MyNetManager>.Instance.goodsController.Shop_Sell(_info.Id, _number);
		}
	}

	private void OnButtonDown(tk2dUIItem item)
	{
		// A fresh press arms a 20-tick delay before auto-repeat. Repeats called from FixedUpdate
		// keep a button set, so they skip this reset.
		if (_currentDownButton == null)
		{
			_step = 20;
		}
		_currentDownButton = item;
		if (_currentDownButton == ButtonLeft)
		{
			// Left never goes below 1, and right never goes above the stack size.
			_number = Mathf.Max(1, _number -1);
		}
		else
		{
			_number = Mathf.Min(_info.Number, _number+1);
		}
		UpdatePrice();
	}

	private void OnButtonUp(tk2dUIItem item)
	{
		// Releasing either button stops auto-repeat.
		_currentDownButton = null;
	}

	private void UpdatePrice()
	{
		Text_SellNumber.text = _number+"/"+_info.Number;
		// The total is unit price times quantity; for example, 50 × 3 shows 150.
		Text_PriceTotal.text = (_info.Config.price*_number).ToString();
	}

	private void FixedUpdate()
	{
		if (_currentDownButton != null)
		{
			// From a press, 20 ticks count down to 0. The 21st tick repeats the step and reloads
			// 4, so later steps come every 5 fixed ticks.
			if (_step <= 0)
			{
				OnButtonDown(_currentDownButton);
				_step = 4;
			}
			else
			{
				_step--;
			}
		}
	}

	#endregion

	#region public
	public void SetGoodsInfo(GoodsNode info)
	{
		_info = info;
        // Consumables of subtype 14 start at the full stack; all other goods start at 1.
        _number = info.Config.type == GoodsType.Consumable && info.Config.subtype == 14 ? _info.Number : 1;
        Icon.SetData(info);
		Text_GoodsName.text = _info.Config.name;
		Text_Price.text = _info.Config.price.ToString();
		UpdatePrice();
	}

	#endregion
}
