/*
 * Runs the blacksmith window, which has three tabbed sub-panels held in SubPanels, and only one of
 * them is shown at a time in _current. Tab changes, SetTab and activation all go through
 * SetContent. SetContent hides the old sub-panel, shows and refreshes the new one, then passes it
 * any equipment queued by SetEquip. Server replies for strengthen, upgrade and resolve go to the
 * matching sub-panel only while its tab is open. While the panel is active it registers with the
 * tutorial manager, which can place guide triggers on the strengthen button or the second tab.
 */
using System;
using System.Collections.Generic;

public class UIBlacksmith : UIPanelBase, ITutorialActivator, ITabbed
{
    public UISubBase[] SubPanels;

    public tk2dUIToggleButtonGroup TabButton;

    /// <summary>
    /// The sub-panel now on screen. It is null before the first SetContent and after Dispose, and
    /// the Set...Result methods below read it without a null check, so they must only be called
    /// after the panel has been shown.
    /// </summary>
    private UISubBase _current;

    /// <summary>
    /// The tab to open. SetTab can set it while the panel is inactive, and _OnActived then applies
    /// it to the tab group.
    /// </summary>
    private int _index = 0;

    /// <summary>
    /// Equipment queued for the next sub-panel to be shown. It is cleared as soon as it has been
    /// handed over, so it is delivered at most once.
    /// </summary>
    private GoodsNode _goodsToOperation = null;



    protected override void _Awake()
    {
        TabButton.OnChange += OnTabChange;
    }

    protected override void _OnActived()
    {
        // The handler is detached while SelectedIndex is set, so the group's change event does not
        // run SetContent a second time. SetContent is called once, explicitly, below.
        TabButton.OnChange -= OnTabChange;
        TabButton.SelectedIndex = _index;

        _index = 0;
        SetContent(TabButton.SelectedIndex);

        TabButton.OnChange += OnTabChange;

		// Tabs 1 and 2 appear only when the feature manager enables that index for this UI. Tab 0
		// is never hidden here.
		TabButton.ToggleBtns[1].gameObject.SetActive(mySingleton<MyFeatureManager>.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, 1));
        TabButton.ToggleBtns[2].gameObject.SetActive(mySingleton<MyFeatureManager>.Instance.CheckFeatureEnabled(UIConfig.ui_Blacksmith, 2));

		mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
    }

    protected override void _OnDeactived()
    {
        base._OnDeactived();
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
    }

    public override void Dispose()
    {
        base.Dispose();
        // Hiding and dropping _current makes the next SetContent take the full show path rather
        // than the refresh-only path.
        if (_current != null)
        {
            _current.Hide();
            _current = null;
        }
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
    }

    private void OnTabChange(tk2dUIToggleButtonGroup obj)
    {
        SetContent(obj.SelectedIndex);
    }

    private void SetContent(int index)
    {
        _index = index;
        // Reselecting the tab that is already open only refreshes it and delivers any queued
        // equipment. Nothing is hidden or shown again.
        if (_current != null && _current.Index == index)
        {
            _current.Refresh();
            // Only the three equipment sub-panel types can receive the queued goods. The queue is
            // cleared either way.
            if (_goodsToOperation != null)
            {
                if (_current is UIEquipStrengthen)
                {
                    (_current as UIEquipStrengthen).SetEquip(_goodsToOperation);
                }
                else if (_current is UIEquipUpgrade)
                {
                    (_current as UIEquipUpgrade).SetEquip(_goodsToOperation);
                }
                else if (_current is UIEquipResolve)
                {
                    (_current as UIEquipResolve).SetEquip(_goodsToOperation);
                }
                _goodsToOperation = null;
            }
            return;
        }
        if (_current != null)
        {
            _current.Hide();
            _current = null;
        }
        // The index must be a valid position in SubPanels. For example, index 1 shows SubPanels[1]
        // after hiding whatever was open before.
        _current = SubPanels[index];
        _current.Show();
        _current.Refresh();
        if (_goodsToOperation != null)
        {
            if (_current is UIEquipStrengthen)
            {
                (_current as UIEquipStrengthen).SetEquip(_goodsToOperation);
            }
            else if (_current is UIEquipUpgrade)
            {
                (_current as UIEquipUpgrade).SetEquip(_goodsToOperation);
            }
            else if (_current is UIEquipResolve)
            {
                (_current as UIEquipResolve).SetEquip(_goodsToOperation);
            }
            _goodsToOperation = null;
        }
    }

    public void SetEquipUpgradeResult(proto.m_goods_upgrade_star_toc message)
    {
        // A reply is forwarded only if the upgrade tab (index 1) is open. Otherwise it is dropped.
        // The cast assumes SubPanels[1] is a UIEquipUpgrade.
        if (_current.Index == 1)
        {
            (_current as UIEquipUpgrade).SetEquipUpgradeResult(message);
        }
        
    }

    public void SetEquipStrenthenResult(proto.m_goods_strengthen_toc message)
    {
        // Forwarded only while tab 0 is open, and it assumes that tab is a UIEquipStrengthen.
        if (_current.Index == 0)
        {
            (_current as UIEquipStrengthen).SetEquipStrenthenResult(message);
        }
    }

    public void SetEquipResolveResult(proto.m_goods_resolve_toc message)
    {
        // Forwarded only while tab 2 is open, and it assumes that tab is a UIEquipResolve.
        if (_current.Index == 2)
        {
            (_current as UIEquipResolve).SetEquipResolveResult(message);
        }
    }

    public void SetRefreshResolve()
    {
        if (_current.Index == 2)
        {
            (_current as UIEquipResolve).Refresh();
        }
    }

    public void SetTab(int index)
    {
        _index = index;
        // When the panel is active, setting SelectedIndex fires the group's change event, which is
        // subscribed to OnTabChange and switches the content. When it is inactive, the stored
        // _index is applied on the next activation.
        if (IsActived)
        {
            TabButton.SelectedIndex = _index;
        }
    }

    public void SetEquip(GoodsNode node)
    {
        _goodsToOperation = node;
        // When the panel is active, the goods go straight to the open sub-panel. When it is not,
        // they stay queued until SetContent runs on activation.
        if (IsActived && _goodsToOperation != null)
        {
            if (_current is UIEquipStrengthen)
            {
                (_current as UIEquipStrengthen).SetEquip(_goodsToOperation);
            }
            else if (_current is UIEquipUpgrade)
            {
                (_current as UIEquipUpgrade).SetEquip(_goodsToOperation);
            }
            else if (_current is UIEquipResolve)
            {
                (_current as UIEquipResolve).SetEquip(_goodsToOperation);
            }
            _goodsToOperation = null;
        }
    }


    #region ITutorialActivator Members

    public TutorialActivatorID ActivatorID
    {
        get { return TutorialActivatorID.Blacksmith; }
    }

    public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        TutorialTrigger_UI trigger;
        TutorialEventType type = e.Type;
        int param = e.Params;

        // When a previous tutorial has finished, the event type and parameter are taken from the
        // head config for this tutorial id. If there is no head config, the tutorial is finished
        // and reported as handled.
        if (e.Type == TutorialEventType.PrevioutTutorialFinish)
        {
            var t = mySingleton<MyTutorialManager>.Instance.GetHeadTutorialConfig(config.id);
            if (t == null)
            {
                mySingleton<MyTutorialManager>.Instance.FinishTutorial();
                return true;
            }
            type = t.evt;
            param = t.evt_param;
        }
        // This branch reads config.items[0] to [2], so the config must list at least three trigger
        // ids. All three triggers point at the strengthen button.
        if (type == TutorialEventType.FeatureEnabled && param == 4)
        {
            // 强化
            if ((SubPanels[0] as UIEquipStrengthen).EquipList.Items.Count == 0)
            {
                UnityEngine.Debug.Log((SubPanels[0] as UIEquipStrengthen).EquipList.Items.Count);
                return false;
            }

            var sortingList = new List<UIBlacksmithEquipItem>();
            (SubPanels[0] as UIEquipStrengthen).EquipList.Items.ForEach((item) =>
            {
                sortingList.Add(item as UIBlacksmithEquipItem);
            });
            sortingList.Sort((x, y) => (int)y.GoodsNode.Config.color - (int)x.GoodsNode.Config.color);

            trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
            trigger.UIItem = (SubPanels[0] as UIEquipStrengthen).Button_Strength;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);

            trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[1]);
            trigger.UIItem = (SubPanels[0] as UIEquipStrengthen).Button_Strength;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);

            trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[2]);
            trigger.UIItem = (SubPanels[0] as UIEquipStrengthen).Button_Strength;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
        }
        else if (type == TutorialEventType.FeatureEnabled && param == 7)
        {
            // 进阶
            trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
            trigger.UIItem = TabButton.ToggleBtns[1].uiItem;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
        }

        // Event types and parameters that match neither branch still count as handled.
        return true;
    }

    public void DeactiveTutorialUI()
    {
    }

    #endregion
}
