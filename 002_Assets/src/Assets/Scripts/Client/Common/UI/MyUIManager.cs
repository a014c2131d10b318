/*
 * Keeps the shared UI objects of a scene. It builds a UIRoot from the prefabs named in
 * RootObjects, and each of those objects fills its public field here when it wakes. Message boxes
 * go through UI_Control's screen stack, optionally after a delay. Layer masks are kept in a
 * dictionary keyed by their UILayerIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI管理：界面栈（UI_Control）、提示、消息框与各层遮罩
/// The host builds the UI root of each scene with CreateUIRoot() before the scene's own objects; every object
/// under it registers itself here in its Awake (as UIHead, UIGroupBattle and UILayerMask do), and goes with the scene.
/// </summary>
public class MyUIManager : mySingleton<MyUIManager>
{
    /// <summary>
    /// Each name is loaded from Resources/UI/, and the copy is renamed to it, which drops Unity's
    /// "(Clone)" suffix.
    /// </summary>
    static readonly string[] RootObjects = { "UIControl", "UITextTint", "UITopTint", "UIFatalMessage", "UILayerMask_Popup", "UILayerMask_Top" };

    public UIControl UI_Control;
    public UIMainMenu UI_MainMenu;
    public UITextTint UI_TextTint;
    public UITopTint UI_TopTint;
    public UIFatalMessage UI_FatalMessage;
    public UIHead UI_Head;
    public UIGroupBattle UI_Battles;

    public Color ColorCostUnavail = new Color(1f, 0.2f, 0.2f);

    readonly Dictionary<UILayerIndex, UILayerMask> _layerMasks = new Dictionary<UILayerIndex, UILayerMask>();

    public GameObject CreateUIRoot()
    {
        GameObject root = new GameObject("UIRoot");
        foreach (string name in RootObjects)
        {
            GameObject go = GameObject.Instantiate(Resources.Load("UI/" + name)) as GameObject;
            go.name = name;
            go.transform.parent = root.transform;
        }
        return root;
    }

    public void ShowMessageBox(string text, UIMessageBoxType type, Action<UIMessageBoxConfirmType> callback = null, float delay = 0f)
    {
        if (delay > 0f)
        {
            // The coroutine runs on UI_Control, so UI_Control must be set and stay active until
            // the delay ends.
            UI_Control.StartCoroutine(DelayMessageBox(text, type, callback, delay));
            return;
        }
        UIMessageBox box = UI_Control.ShowUI(UIConfig.ui_MessageBox) as UIMessageBox;
        box.SetMessage(text, type, callback);
    }

    IEnumerator DelayMessageBox(string text, UIMessageBoxType type, Action<UIMessageBoxConfirmType> callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Called again with the default delay of 0, so this time the box is shown at once.
        ShowMessageBox(text, type, callback);
    }

    public void RegisterLayerMask(UILayerMask mask)
    {
        // Indexer assignment: a later mask with the same Index replaces the earlier one.
        _layerMasks[mask.Index] = mask;
    }

    public void UnregisterLayerMask(UILayerIndex index)
    {
        _layerMasks.Remove(index);
    }

    public UILayerMask GetLayerMask(UILayerIndex index)
    {
        UILayerMask mask;
        _layerMasks.TryGetValue(index, out mask);
        return mask;
    }

    // 按名字查找子物体（递归）
    public GameObject FindChild(GameObject root, string name)
    {
        if (root == null)
            return null;
        // Depth first: each child is compared before its own children, so the first match in that
        // order wins. The root itself is never compared.
        foreach (Transform child in root.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
