// Stand-in for 2D Toolkit's tk2dUIManager: the one object that reads touches and hands them to
// tk2dUIItems. Here the items are pressed by the text screen (tk2dUIItem.Click), which reports
// each press to the manager; the manager raises OnAnyPress then, and OnInputUpdate every frame.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
    private static tk2dUIManager instance;

    public static tk2dUIManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("tk2dUIManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<tk2dUIManager>();
            }
            return instance;
        }
    }

    public static tk2dUIManager Instance__NoCreate
    {
        get { return instance; }
    }

    public event Action OnAnyPress;
    public event Action OnInputUpdate;

    private tk2dUIItem pressedUIItem;

    public tk2dUIItem PressedUIItem
    {
        get { return pressedUIItem; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void Update()
    {
        if (OnInputUpdate != null)
        {
            OnInputUpdate();
        }
    }

    internal void Press(tk2dUIItem item)
    {
        pressedUIItem = item;
        if (OnAnyPress != null)
        {
            OnAnyPress();
        }
    }

    internal void Release(tk2dUIItem item)
    {
        if (pressedUIItem == item)
        {
            pressedUIItem = null;
        }
    }
}
