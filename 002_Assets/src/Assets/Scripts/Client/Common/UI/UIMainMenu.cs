/*
 * Registers itself on Awake; setting Show activates or deactivates its GameObject, as
 * UIControl.Remove does.
 */
using UnityEngine;

/// <summary>
/// 主菜单（主场景）：全屏界面打开时隐藏
/// </summary>
public class UIMainMenu : MonoBehaviour
{
    void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_MainMenu = this;
    }

    public bool Show
    {
        set { gameObject.SetActive(value); }
    }
}
