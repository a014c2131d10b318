/*
 * Base for managed UI screens. Show marks the screen as shown, points the layer mask at this
 * object and calls the _SetShow hook. Close releases the mask only if it still targets this
 * object, calls _SetClose, then raises OnClose. Subclasses decide in _SetClose whether to call
 * RemoveFromView. That method destroys non-static screens through the factory and only deactivates
 * static ones.
 */
using UnityEngine;

public enum UIType
{
    MainMenu,       // 主菜单和主界面
    Popup,          // 弹出窗口
    Panel,          // 全屏窗口
    Pop             // 中下弹出窗口
}


/// <summary>
/// UI界面基类，主要用于实现UI状态维护，与配合管理类的操作接口
/// Close与OnClose的区别：Close方法负责调用_SetClose，OnClose方法是事件，UI自身不会主动调用
/// </summary>
public class UIBase : AbstractUIBase 
{
	public event System.Action<UIBase> OnClose;

	public UILayerIndex Index;
	public UIConfig Name;
    public UIMainMode UIMainMode;		// UIMainMode UI与主界面（MainMode）的关系
	public bool IsStatic = false;
	public bool DisposeWhenLevelLoading;
	public bool DestroyInFactory = false;

    private UILayerMask _UIMask;
	private bool _IsShow;
	protected UIType _Type;

	public UIType Type
	{
		get { return _Type; }
	}

	protected override void _OnEnable ()
	{
		// Every layer except Main writes the layer index into the local z, so a higher index sits
		// at a greater z.
		if (Index != UILayerIndex.Main)
		{
			Vector3 pos = transform.localPosition;
			pos.z = (int)Index;
			transform.localPosition = pos;
		}
		base._OnEnable ();
	}

	public virtual UILayerMask GetMask()
	{
		return mySingleton<MyUIManager>.Instance.GetLayerMask(Index);
	}

	public void Show()
	{
		_IsShow = true;
		CheckMask();
		_SetShow();
	}

	public void Close()
	{
		_IsShow = false;
		_UIMask = GetMask();
		// If another screen has since claimed the shared mask, the mask is left alone for that
		// screen.
		if (_UIMask != null && _UIMask.UIItem.sendMessageTarget == gameObject)
		{
			_UIMask.UIItem.sendMessageTarget = null;
			_UIMask.UIItem.SendMessageOnClickMethodName = null;
			_UIMask.gameObject.SetActive(false);
		}
		_SetClose();
		if (OnClose != null)
		{
			OnClose(this);
		}
	}

	/// <summary>
	/// Reached by name through the mask's SendMessage target, which CheckMask sets.
	/// </summary>
	private void OnMaskClick()
	{
		_OnMaskClick();
	}

	public bool IsShow
	{
		get { return _IsShow; }
	}

	public void CheckMask()
	{
		// The mask is fetched once and cached; Close refreshes the cache.
		if (_UIMask == null)
		{
			_UIMask = GetMask();
		}
		if (_UIMask != null)
		{
			_UIMask.UIItem.sendMessageTarget = gameObject;
			_UIMask.UIItem.SendMessageOnClickMethodName = "OnMaskClick";
			_UIMask.gameObject.SetActive(true);
		}
	}

	public void DestroyUI()
	{
		_IsShow = false;
        UIFactory.Instance.DestroyUI(gameObject);
	}

	protected void RemoveFromView()
	{
		_IsShow = false;
		if (!IsStatic)
		{
			// Non-static screens are removed from the controller before being destroyed; static
			// ones stay alive, only deactivated.
			if (mySingleton<MyUIManager>.Instance.UI_Control != null)
			{
				mySingleton<MyUIManager>.Instance.UI_Control.Remove(this);
			}
			DestroyUI();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	protected override void _OnDestroy ()
	{
	}

	protected virtual void _OnMaskClick()
	{

	}

    protected virtual void _SetShow()
    {

    }

    protected virtual void _SetClose()
    {

    }
}
