// Stand-in for 2D Toolkit's tk2dUIItem: a touchable UI item. There is no touch screen here:
// the text screen's `click PATH` command calls Click(), which presses and releases the item
// in one go, firing its events in tk2d's order (down, up, click, release) and sending the
// named messages to sendMessageTarget.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour, IClickable, IScreenItem
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;
    public event Action OnRelease;

    public event Action<tk2dUIItem> OnDownUIItem;
    public event Action<tk2dUIItem> OnUpUIItem;
    public event Action<tk2dUIItem> OnClickUIItem;

    // Hidden from the prefab builder's auto-wiring (it would give the field an empty child
    // object of its own): it stays null unless the prefab file or the code sets it.
    [HideInInspector]
    public GameObject sendMessageTarget;

    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    public string SendMessageOnReleaseMethodName = "";

    private bool isPressed;

    public bool IsPressed
    {
        get { return isPressed; }
    }

    public string ScreenText
    {
        get { return enabled ? "[click]" : ""; }
    }

    // A tap: press, then release over the item.
    public void Click()
    {
        if (Press()) Release();
    }

    // A touch that stays down (the host's `hold`) until Release.
    public bool Press()
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return false;
        }
        tk2dUIManager.Instance.Press(this);

        isPressed = true;
        if (OnDown != null) OnDown();
        if (OnDownUIItem != null) OnDownUIItem(this);
        DoSendMessage(SendMessageOnDownMethodName);
        return true;
    }

    public void Release()
    {
        isPressed = false;
        if (OnUp != null) OnUp();
        if (OnUpUIItem != null) OnUpUIItem(this);
        DoSendMessage(SendMessageOnUpMethodName);

        // Release always counts as over the item, so Click always follows Up; in tk2d, a touch
        // lifted off the item skips Click.
        if (OnClick != null) OnClick();
        if (OnClickUIItem != null) OnClickUIItem(this);
        DoSendMessage(SendMessageOnClickMethodName);

        if (OnRelease != null) OnRelease();
        DoSendMessage(SendMessageOnReleaseMethodName);

        tk2dUIManager.Instance.Release(this);
    }

    private void DoSendMessage(string methodName)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
        {
            sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
        }
    }
}
