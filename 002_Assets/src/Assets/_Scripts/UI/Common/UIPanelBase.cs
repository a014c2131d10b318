/*
 * Full-screen screen type. Showing hides the main menu when one exists, and closing removes the
 * screen at once with no animation.
 */
using UnityEngine;

public class UIPanelBase : UIBase 
{
	public bool Irreplaceable;	// 不可替换的界面， 用于在平铺的界面中跳转到其他界面

	public UIPanelBase()
	{
		_Type = UIType.Panel;
	}

    protected override void _SetShow()
    {
        base._SetShow();
        if (mySingleton<MyUIManager>.Instance.UI_MainMenu != null)
            mySingleton<MyUIManager>.Instance.UI_MainMenu.Show = false;
    }

	protected override void _SetClose ()
	{
		base._SetClose ();
		RemoveFromView();
	}
}
