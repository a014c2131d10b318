/*
 * Tabbed charge popup. A toggle group chooses which of SubTabs is shown. The selected index is
 * kept across activations and reset on Dispose. While the popup is shown it is exposed through the
 * static Instance. Track points 2 and 3 reflect availability flags from the charge manager, so
 * TrackPoints needs at least four entries.
 */
using System;

using UnityEngine;

public class UICharge : UIPopBase, IShopModule, ITabbed
{
    public UISubBase[] SubTabs;

    public tk2dUIToggleButtonGroup TabButton;
    public tk2dUIItem ButtonClose;

    public GameObject[] TrackPoints;

    public static UICharge Instance
    { get; private set; }

    protected override void _Awake()
    {
        TabButton.OnChange += SetContent;
        ButtonClose.OnClick += Close;
    }

    int _index;
    UISubBase _current;
    protected override void _OnActived()
    {
        Instance = this;
        // Unsubscribed while the stored index is applied, so that the change does not call
        // SetContent; SetContent then runs once explicitly.
        TabButton.OnChange -= SetContent;
        TabButton.SelectedIndex = _index;
        TabButton.OnChange += SetContent;
        SetContent();
        DetectTrackPoints();
    }

    void DetectTrackPoints()
    {
        TrackPoints[2].SetActive(mySingleton<MyChargeManager>.Instance.DetectAccAvail());
        TrackPoints[3].SetActive(mySingleton<MyChargeManager>.Instance.DetectContAvail());
    }

    protected override void _SetShow()
    {
        base._SetShow();
        Instance = this;
    }

    protected override void _OnDeactived()
    {
        Instance = null;
    }

    public override void Dispose()
    {
        base.Dispose();
        _index = 0;
        Instance = null;
    }

    /// <summary>
    /// Reselecting the tab that is already shown does nothing. An out-of-range index or an empty
    /// slot falls back to tab 2; for example, with four tabs and index 6 the selection becomes 2.
    /// </summary>
    void SetContent(tk2dUIToggleButtonGroup obj = null)
    {
        if (TabButton == null || SubTabs == null)
            return;

        if (_current != null)
        {
            if (_current.Index == TabButton.SelectedIndex)
            {
                return;
            }
            _current.Hide();
            _current = null;
        }

        _index = TabButton.SelectedIndex;
        if (_index >= SubTabs.Length || _index < 0)
        {
            TabButton.SelectedIndex = 2;
            return;
        }

        if (SubTabs[_index] == null)
        {
            TabButton.SelectedIndex = 2;
            return;
        }

        _current = SubTabs[_index];
        _current.Show();

        DetectTrackPoints();
    }

    /// <summary>
    /// Indexes 0, 1 and 5 are ignored. While active, the group selection changes directly and goes
    /// through OnChange; otherwise the index is stored for the next activation.
    /// </summary>
    public void SetTab(int index)
    {
        if (index == 1 || index == 0 || index == 5)
            return;
        if (IsActived)
        {
            TabButton.SelectedIndex = index;
        }
        else
        {
            _index = index;
        }
    }

    public void Refresh()
    {
        if (_current != null)
        {
            _current.Refresh();
        }
        DetectTrackPoints();
    }

    /// <summary>
    /// Forwarded only when the current sub-tab is itself a shop module.
    /// </summary>
    public void UpdateShopModule()
    {
        if (_current != null && _current is IShopModule)
        {
            (_current as IShopModule).UpdateShopModule();
        }
    }

    public ShopID Shop_ID
    {
        get { return ShopID.VipGift; }
    }
}
