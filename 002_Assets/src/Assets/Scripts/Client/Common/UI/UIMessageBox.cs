/*
 * A pop-up box whose buttons and mask all end in Answer. Answer closes the box, then passes Ok or
 * Cancel to the callback given in SetMessage.
 */
using System;
using UnityEngine;

/// <summary>
/// 消息框：SingleOK只有确定，OkCancel有确定和取消；点遮罩等于取消
/// </summary>
public class UIMessageBox : UIPopBase
{
    public TextMesh Text;
    public tk2dUIItem ButtonOk;
    public tk2dUIItem ButtonCancel;

    private Action<UIMessageBoxConfirmType> _callback;

    protected override void _Awake()
    {
        ButtonOk.OnClick += OnOkClick;
        ButtonCancel.OnClick += OnCancelClick;
    }

    public void SetMessage(string text, UIMessageBoxType type, Action<UIMessageBoxConfirmType> callback)
    {
        Text.text = text;
        // Cancel is visible only for OkCancel; every other type hides it.
        ButtonCancel.gameObject.SetActive(type == UIMessageBoxType.OkCancel);
        _callback = callback;
    }

    void OnOkClick()
    {
        Answer(UIMessageBoxConfirmType.Ok);
    }

    void OnCancelClick()
    {
        Answer(UIMessageBoxConfirmType.Cancel);
    }

    /// <summary>
    /// A mask click answers Cancel even for SingleOK, where no Cancel button shows.
    /// </summary>
    protected override void _OnMaskClick()
    {
        Answer(UIMessageBoxConfirmType.Cancel);
    }

    // one answer only: the box closes and forgets the callback before calling it
    void Answer(UIMessageBoxConfirmType type)
    {
        Action<UIMessageBoxConfirmType> callback = _callback;
        _callback = null;
        Close();
        if (callback != null)
            callback(type);
    }
}
