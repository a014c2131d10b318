/*
 * Sub-view whose Show, Hide and Reset set the visibility flag at once and then call the matching
 * virtual hook, so IsShow changes before any animation a subclass plays.
 */
using UnityEngine;

public class UISubBase:AbstractUIBase 
{
	public int Index;

	private bool _isShow;

	public void Show()
	{
		_isShow = true;
		_SetShow();
	}

	public void Hide()
	{
		_isShow = false;
		_SetHide();
	}

	public void Reset()
	{
		_isShow = false;
		_SetReset();
	}

	public bool IsShow
	{
		get { return _isShow; }
	}

	protected virtual void _SetShow(){}

	protected virtual void _SetHide(){}

	protected virtual void _SetReset(){}

	public void Refresh()
	{
		_RefreshSubUI();
	}

	protected virtual void _RefreshSubUI()
	{

	}
}
