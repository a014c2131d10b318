/*
 * Shows one row of a rank-reward list. A RankActivityItemData supplies the rank range, the reward
 * goods and whether a claim button shows. DoSetData turns that into a rank medal or rank text plus
 * a goods grid. The claim button stores the row's data on the activity manager and then asks the
 * activity controller for that award id.
 */
using System.Collections.Generic;
using Misc.Core.View;
using Misc.Core.Signals;

/// <summary>
/// Row data for one reward tier. goods_tid and goods_num are parallel arrays, and from/to bound the
/// ranks the tier covers.
/// </summary>
public class RankActivityItemData: IGridDataHolder
{
	public int award_id;
	public int[] goods_tid;
	public int[] goods_num;
	public bool showBtn;
	public int from;//名次
	public int to;//名次
}

public class UIRankActivityItem : UIGridItem {
	//主界面
	public GridLayout GoodsList;
	public tk2dSprite RankIcon;
	public tk2dTextMesh RankText;
	public tk2dUIItem AwardBtn;
	
	private RankActivityItemData _data;
	private List<IGridDataHolder> _goodsList = new List<IGridDataHolder>();
	
	void Awake(){
		AwardBtn.OnClick += AwardBtn_OnClick;
	}
	
	void AwardBtn_OnClick ()
	{
		mySingleton<MyActivityManage>.Instance._RankActivityItemData=_data;
		mySingleton<MyNetManager>.Instance.activitycontroller.GetRankAward(_data.award_id);
	}
	
	protected override void DoSetData(IGridDataHolder data){
		_goodsList.Clear();
		_data=data as RankActivityItemData;
		if (_data.showBtn){
			AwardBtn.gameObject.SetActive(true);
		}
		else{
			AwardBtn.gameObject.SetActive(false);		
		}
		// Ranks 1 to 3 use a medal sprite chosen by the first rank only. Other tiers show text: a
		// single number when from equals to (e.g. 7), or a range such as 4-10.
		if (_data.from==1){
			RankIcon.gameObject.SetActive(true);
			RankText.gameObject.SetActive(false);	
			RankIcon.SetSprite("arena_1st");
		}
		else if (_data.from==2){
			RankIcon.gameObject.SetActive(true);
			RankText.gameObject.SetActive(false);	
			RankIcon.SetSprite("arena_2nd");
		}
		else if (_data.from==3){
			RankIcon.gameObject.SetActive(true);
			RankText.gameObject.SetActive(false);
			RankIcon.SetSprite("arena_3rd");
		}
		else{
			RankIcon.gameObject.SetActive(false);
			RankText.gameObject.SetActive(true);
			if (_data.from==_data.to)
			{
				RankText.text=_data.from.ToString();	
			}
			else
			{		
				RankText.text=string.Format("{0}-{1}",_data.from,_data.to);		
			}
		}
		// Goods with a type id of 0 or less are skipped, but goods_num is still read at the same
		// index, so it must be at least as long as goods_tid. The list is cleared at the top so a
		// reused row never keeps old goods.
		for (int i=0;i<_data.goods_tid.Length;i++)
		{
			if (_data.goods_tid[i]>0){
				GoodsNode goodsNode=new GoodsNode().Init(1,_data.goods_tid[i],_data.goods_num[i],0,1,0,MyGoodsManager.Instance.GetGoodsConfig(_data.goods_tid[i]),-1);
				_goodsList.Add(goodsNode);
			}
		}
		GoodsList.SetData(_goodsList,null);
	}
}
