/*
 * Fatal error panel that hides itself once it registers in Awake. Message fills its text and
 * button label and shows it.
 */
using System;
using UnityEngine;

/// <summary>
/// 致命错误提示：一段文字和一个按钮，按下后隐藏并执行回调（如重试）
/// </summary>
public class UIFatalMessage : MonoBehaviour
{
    public TextMesh Text;
    public TextMesh ButtonText;
    public tk2dUIItem Button;

    private Action _onButton;

    void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_FatalMessage = this;
        Button.OnClick += OnButtonClick;
        gameObject.SetActive(false);
    }

    public void Message(string text, string button, Action onButton)
    {
        Text.text = text;
        ButtonText.text = button;
        _onButton = onButton;
        gameObject.SetActive(true);
    }

    void OnButtonClick()
    {
        gameObject.SetActive(false);
        // The callback is taken and cleared before it runs, so a callback that calls Message again
        // keeps its new callback.
        Action onButton = _onButton;
        _onButton = null;
        if (onButton != null)
            onButton();
    }
}
