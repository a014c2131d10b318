using System.Collections.Generic;
using Misc.Core.Signals;
using UnityEngine;

/// <summary>
/// 界面栈：一组UILayer，界面都加在当前层上，层内只有最上面的界面是激活的
/// CreateLayer() starts a new layer over the current one (hidden until the new one empties again).
/// </summary>
public class UIControl : MonoBehaviour
{
    public readonly Signal<UILayer> LayerChangeSignal = new Signal<UILayer>();

    readonly List<UILayer> _layers = new List<UILayer>();

    public UILayer CurrentLayer
    {
        get { return _layers.Count > 0 ? _layers[_layers.Count - 1] : null; }
    }

    void Awake()
    {
        mySingleton<MyUIManager>.Instance.UI_Control = this;
        CreateLayer();
    }

    public void CreateLayer()
    {
        if (CurrentLayer != null)
        {
            UIBase top = CurrentLayer.GetTop();
            if (top != null && top.IsActived)
                top.DeactiveUI();
            CurrentLayer.gameObject.SetActive(false);
        }
        GameObject go = new GameObject("Layer" + _layers.Count);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        _layers.Add(go.AddComponent<UILayer>());
        LayerChangeSignal.Dispatch(CurrentLayer);
    }

    // depth: LayerDepth.NormalUI (0) at every caller but UIArena's exchange shop (2); a tabbed screen takes it as its tab
    public UIBase ShowUI(UIConfig config, int depth = (int)LayerDepth.NormalUI)
    {
        UIBase ui = UIFactory.Instance.CreateUI(config);
        if (ui == null)
            return null;
        if (ui is ITabbed)
            (ui as ITabbed).SetTab(depth);
        CurrentLayer.Add(ui);
        ActiveTop();
        ui.Show();
        return ui;
    }

    public void Remove(UIBase ui)
    {
        foreach (UILayer layer in _layers)
            layer.RemoveFromList(ui);
        if (ui.IsActived)
            ui.DeactiveUI();

        while (_layers.Count > 1 && CurrentLayer.NumUI == 0)
        {
            Destroy(CurrentLayer.gameObject);
            _layers.RemoveAt(_layers.Count - 1);
            CurrentLayer.gameObject.SetActive(true);
            LayerChangeSignal.Dispatch(CurrentLayer);
        }

        UIBase top = ActiveTop();
        if (top != null)
        {
            if (top.IsShow)
                top.CheckMask();
        }
        else if (_layers.Count == 1 && mySingleton<MyUIManager>.Instance.UI_MainMenu != null)
        {
            // UIPanelBase hid the main menu; nothing is left over it now
            mySingleton<MyUIManager>.Instance.UI_MainMenu.Show = true;
        }
    }

    // UILayer deactivates all but its top; this activates the top again
    UIBase ActiveTop()
    {
        UIBase top = CurrentLayer.GetTop();
        if (top != null && !top.IsActived)
            top.ActiveUI();
        return top;
    }
}
