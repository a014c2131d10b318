/*
 * Shows a row or column of goods as a looping carousel whose centre slot is enlarged and selected.
 * SetDate fills the visible list from a pool of cloned template items, then selects the last
 * entry. ClickItem and horizontal swipes both lead to OnSwipeClick, which shifts every item by
 * whole slots with 0.3 second tweens and wraps items that fall off one end around to the other.
 * The _onSwipe flag is shared by both paths: a swipe selects whichever item lands in the centre,
 * and a click scrolls the clicked item to the centre without selecting it a second time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class UIActivityGoodsList : MonoBehaviour
{
	public UIGridItem Template;
	public Vector2 ItemSize;
	public Vector2 Gap;
	public tk2dUIScrollableArea.Axes Axes = tk2dUIScrollableArea.Axes.YAxis;
	
	[HideInInspector]
	public UIDayLoginGoodsItem oldItem;
	public TextMesh ShowGoodsName;
	public TextMesh ShowGoodsDesc;
	
	public UIDayLoginGoodsItem GoodsOne;

	public UISwipeDetector MySwipe;//滑动
	
	/// <summary>
	/// Items currently showing data, in slot order; rebuilt on every SetDate.
	/// </summary>
	private List<UIGridItem> GridList = new List<UIGridItem>();
	/// <summary>
	/// Pool of every item ever cloned; entries past the current data count are hidden rather than
	/// destroyed.
	/// </summary>
	private List<UIGridItem> _GridList = new List<UIGridItem>();
	
	private UIGridItem _Template;
	
	private Vector3 SaveFirstPosition;
	
	private Vector3 SaveEndPosition;
	
	private bool _firstSwipe = false;
	
	/// <summary>
	/// While false, OnSwipeClick selects the item it moves into the centre, and ClickItem skips
	/// scrolling, so the two methods never call each other in a loop.
	/// </summary>
	private bool _onSwipe = true;//防止滑动与单击冲突
	
	void Awake()
	{
		MySwipe.OnSwipe+=MySwipe_OnSwipe;
	}

	void MySwipe_OnSwipe (Vector3 vector)
	{
		_onSwipe = false;
		// A horizontal drag of more than 80 units, with y below 100, scrolls one slot in the drag
		// direction.
		if(vector.x>80f&&vector.y<100F)
		{
			OnSwipeClick(1F);
		}else if(vector.x<-80f&&vector.y<100F)
		{
			OnSwipeClick(-1F);	
		}
		_onSwipe = true;
	}
	
	/// <summary>
	/// number is a count of slots to shift (positive or negative), with one slot equal to Gap plus
	/// ItemSize on the active axis.
	/// </summary>
	private void OnSwipeClick(float number)
	{
		foreach(var item in GridList)
		{
			if(Axes==tk2dUIScrollableArea.Axes.XAxis)
			{
				//不能刷新太快
				if((item.transform.localPosition.x%(Gap.x + ItemSize.x)!=0)){return;}
				
				if(number<0F)
				{
					// Wrap first, then tween: with 5 items and a slot of 100, an item at 100
					// shifted by -1 would reach 0, so it jumps to 600 and then tweens to 500.
					if(item.transform.localPosition.x + number*(Gap.x + ItemSize.x) < Gap.x + ItemSize.x)
					{
						item.transform.localPosition = new Vector3(Gap.x*GridList.Count + ItemSize.x*GridList.Count + item.transform.localPosition.x,0F,0F);
					}
				}else
				{
					if(item.transform.localPosition.x + number*(Gap.x + ItemSize.x) > Gap.x*GridList.Count + ItemSize.x*GridList.Count)
					{
						item.transform.localPosition = new Vector3(item.transform.localPosition.x - Gap.x*GridList.Count - ItemSize.x*GridList.Count,0F,0F);
					}
				}
				
				// The item that will land in slot ceil(Count/2) is the centre one and grows to
				// 1.5; with 5 items and number 1, that is the item now at slot 2.
				if(item.transform.localPosition.x ==(Math.Ceiling(GridList.Count/2F)-number)*(Gap.x + ItemSize.x))
				{
					HOTween.To(item.transform, .3f, new TweenParms().Prop("localPosition", new Vector3(item.transform.localPosition.x + ItemSize.x*number + Gap.x*number,0,0)).Prop("localScale", new Vector3(1.5f,1.5f,1f)));
					
					if(!_onSwipe)
					{
						ClickItem(item.transform.GetComponent<UIDayLoginGoodsItem>());	
					}
				}else
				{
					HOTween.To(item.transform, .3f, new TweenParms().Prop("localPosition", new Vector3(item.transform.localPosition.x + ItemSize.x*number + Gap.x*number,0,0)).Prop("localScale", Vector3.one));
				}
			}else
			{
				//不能刷新太快
				if((item.transform.localPosition.y%(Gap.y + ItemSize.y)!=0)){return;}
				
				if(number<0F)
				{
					if(item.transform.localPosition.y + number*(Gap.y + ItemSize.y) < Gap.y + ItemSize.y)
					{
						item.transform.localPosition = new Vector3(0F,Gap.y*GridList.Count + ItemSize.y*GridList.Count + item.transform.localPosition.y,0F);
					}
				}else
				{
					if(item.transform.localPosition.y + number*(Gap.y + ItemSize.y) > Gap.y*GridList.Count + ItemSize.y*GridList.Count)
					{
						item.transform.localPosition = new Vector3(0F,item.transform.localPosition.y - Gap.y*GridList.Count - ItemSize.y*GridList.Count,0F);
					}
				}
				
				if(item.transform.localPosition.y ==(Math.Ceiling(GridList.Count/2F)-number)*(Gap.y + ItemSize.y))
				{
					HOTween.To(item.transform, .3f, new TweenParms().Prop("localPosition", new Vector3(0,item.transform.localPosition.y + ItemSize.y*number + Gap.y*number,0)).Prop("localScale", new Vector3(1.5f,1.5f,1f)));
					
					if(!_onSwipe)
					{
						ClickItem(item.transform.GetComponent<UIDayLoginGoodsItem>());	
					}
				}else
				{
					HOTween.To(item.transform, .3f, new TweenParms().Prop("localPosition", new Vector3(0,item.transform.localPosition.y + ItemSize.y*number + Gap.y*number,0)).Prop("localScale", Vector3.one));
				}
			}
		}
	}
	
	/// <summary>
	/// Reused pool items keep their current position, and only newly cloned ones are placed at slot
	/// i+1. Needs at least one entry, because the last entry is read at the end.
	/// </summary>
	public void SetDate(List<IGridDataHolder> _list)
	{
		GridList.Clear();
		for(int i=0;i<_list.Count;i++)
		{	
			if(_GridList.Count>i)
			{
				_GridList[i].gameObject.SetActive(true);
				_GridList[i].Reset();
				_GridList[i].SetData(_list[i]);
				GridList.Insert(i,_GridList[i]);
			}else
			{
				_Template = Instantiate(Template) as UIGridItem;
				_Template.transform.parent = transform;
				
				if(Axes==tk2dUIScrollableArea.Axes.XAxis)
				{
					_Template.transform.localPosition = new Vector3(Gap.x*(i+1) + ItemSize.x*(i+1), 0, 0);
				}else
				{
					_Template.transform.localPosition = new Vector3(0, Gap.y*(i+1) + ItemSize.y*(i+1), 0);
				}
				
				_Template.transform.localScale = Vector3.one;
				_Template.gameObject.SetActive(true);
				_Template.SetData(_list[i]);
				GridList.Add(_Template);
				
				_GridList.Add(_Template);
			}
		}
		
		if(_GridList.Count>_list.Count)
		{
			for(int k=_list.Count;k<_GridList.Count;k++)
			{
				_GridList[k].Reset();
				_GridList[k].gameObject.SetActive(false);
			}
		}
		
		// Selecting the last item scrolls it to the centre and fills the name, description and
		// GoodsOne.
		ClickItem(GridList[GridList.Count-1].GetComponent<UIDayLoginGoodsItem>());
		
		GoodsOne.SetData(_list[_list.Count-1]);
	}
	
	public void Clear()
	{
		foreach(UIGridItem item2 in _GridList)
		{
			item2.Reset ();
			item2.gameObject.SetActive(false);
			GridList.Clear();	
		}
	}
	
	/// <summary>
	/// Moves the selection mark from the previous item to this one. When not called from a swipe,
	/// it also scrolls the carousel so that the item sits in the centre slot.
	/// </summary>
	public void ClickItem(UIDayLoginGoodsItem item)
	{
		if(oldItem!=null){oldItem.SelecdIcon.gameObject.SetActive(false);}
		oldItem = item;
		
		if(_onSwipe)
		{
			if(Axes==tk2dUIScrollableArea.Axes.XAxis)
			{
				// Shift is the distance to the centre in slots: with 5 items, a slot of 100 and
				// the item at 100, ceil(2.5)=3, so (300-100)/100 = 2.
				OnSwipeClick((float)(Math.Ceiling(GridList.Count/2F)*(Gap.x+ItemSize.x)-item.transform.localPosition.x)/(Gap.x+ItemSize.x));
			}else
			{
				OnSwipeClick((float)(Math.Ceiling(GridList.Count/2F)*(Gap.y+ItemSize.y)-item.transform.localPosition.y)/(Gap.y+ItemSize.y));
			}
		}
		
		oldItem.SelecdIcon.gameObject.SetActive(true);
		
		// Set back to 1 straight away, although a centre tween started above may still scale it
		// up.
		oldItem.transform.localScale = Vector3.one;
	
		ShowGoodsName.text = MyGoodsManager.Instance.GetGoodsConfig(oldItem.GoodsData.TypeId).name;
		ShowGoodsDesc.text = MyGuildManage.BreakLine(mySingleton<MyActivityManage>.Instance.DayGoodsDescConfig[oldItem.GoodsData.TypeId].desc,ShowGoodsDesc,150F);
		GoodsOne.SetData(item.GoodsData);
	}
}
