/*
 * Shows acquired goods cards one at a time on a full-screen panel, then moves on to a hero or
 * hero-stone view. ShowCardAcquired queues incoming nodes and drops repeated non-zero ids. Each
 * activation or close takes the next node from the queue, so the panel stays open until the queue
 * is empty. In the card step a screen tap sends HeroCardUse to the network controller. ShowHero
 * and ShowHeroStones, called from outside, load the hero's name sprite through a bundle loader and
 * its animated avatar through UnitFactory. _step decides whether the screen tap or the button
 * closes the panel, and the panel is registered with the tutorial manager while it is active.
 */
using UnityEngine;
using System;

using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

using Misc.Networking.Rpc;
using Misc.Networking.Rpc.Multiplicators;

public class UICardAcquired : UIPanelBase, ITutorialActivator
{
    public tk2dSlicedSprite Background;
    public HeroCard Card;

    public tk2dUIItem UIItem;
    public tk2dUIItem Button;

    public SpriteRenderer NameSprite;

    public GameObject AvatarContainer;
    public GameObject HeroContainer;

    public GameObject StoneContainer;
    public TextMesh StoneDesc;

    public tk2dUIItem SimulateItem;

    public GameObject Title;

    GoodsNode _current;

    ProgressStep _step;
    bool _cardUsed;

    Hero _heroAvatar;
    HeroConfig _heroConfig;

    string _namePath;

    /// <summary>
    /// Loads the hero name-sprite bundles and takes the native HTTP connector when the panel is
    /// created; its bundles are unloaded on every close and on Dispose.
    /// </summary>
    BundleLoaderBase _loader = new BundleLoaderBase()
    {
        Connector = mySingleton<MyHttpConnector>.Instance.NativeConnector
    };

    /// <summary>
    /// Nodes waiting to be shown. ShowCardAcquired fills it, and each activation or close removes
    /// one node.
    /// </summary>
    Queue<GoodsNode> _queue = new Queue<GoodsNode>();

    protected override void _Awake()
    {
        Background.dimensions = GameUtility.GetUIAdaptResolution(gameObject);
        Card.OnCardCompleted += OnCardCompleted;
        // Both the full-screen item and SimulateItem lead to OnScreenClick.
        UIItem.OnClick += OnScreenClick;
        Button.OnClick += OnButtonClick;
        SimulateItem.OnClick += OnScreenClick;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        // Reset before the dequeue, so the first tap on the new card can still send its use
        // request.
        _cardUsed = false;
        if (_queue.Count > 0)
        {
            this.ShowCard(_queue.Dequeue());
        }

        mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
    }

    /// <summary>
    /// While nodes are still queued, a close request shows the next card instead of closing; only
    /// an empty queue reaches the base close. Bundles are unloaded first, so the previous hero's
    /// name bundle is released before the next one loads.
    /// </summary>
    protected override void _SetClose()
    {
        _cardUsed = false;
        _loader.UnloadAll(true);
        if (_queue.Count > 0)
        {
            this.ShowCard(_queue.Dequeue());
        }
        else
        {
            base._SetClose();
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        HideHero();
        HideStones();
        _cardUsed = false;
        _current = null;
        _loader.UnloadAll(true);
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
        mySingleton<MyChestManager>.Instance.CheckChestFree();
    }

    protected override void _OnDeactived()
    {
        base._OnDeactived();
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
    }

    /// <summary>
    /// Empty on purpose, so clicks on the mask do not run the base handling.
    /// </summary>
    protected override void _OnMaskClick()
    {
    }

    /// <summary>
    /// Once the card reports completion, it tweens to unit scale and identity rotation over 0.5s
    /// after a 0.5s delay. Both click handlers ignore input while this tween runs, because they
    /// check IsTweening on Card.transform.
    /// </summary>
    void OnCardCompleted(HeroCard card)
    {
        Card.gameObject.SetActive(true);
        HOTween.To(Card.transform, 0.5f, new TweenParms()
            .Prop("localScale", new Vector3(1, 1, 1))
            .Prop("localRotation", Quaternion.identity)
            .Ease(EaseType.EaseOutQuint)
            .OnComplete(OnCardMotionCompleted)
            .Delay(0.5f)
            );
    }

    void OnCardMotionCompleted()
    {
        SimulateItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ids that have already been queued, kept so that repeats can be dropped.
    /// </summary>
    List<int> _usedGoodsIdList = new List<int>();
    /// <summary>
    /// A non-zero id seen before is not queued again. If that repeat arrives while no node is
    /// current, or a different node is, the panel is closed. For example, 5 arriving twice while 5
    /// is current just returns. Id 0 is always queued. Queuing does not display anything; display
    /// happens on activation or close.
    /// </summary>
    public void ShowCardAcquired(GoodsNode node)
    {
        if (node.Id != 0)
        {
            if (_usedGoodsIdList.Contains(node.Id))
            {
                if (null == _current || _current.Id != node.Id)
                    Close();
                return;
            }
        }
        _queue.Enqueue(node);
        _usedGoodsIdList.Add(node.Id);
    }

    void ShowCard(GoodsNode node)
    {
        Show();
        _step = ProgressStep.Card;
        HideStones();
        HideHero();
        _current = node;
        _cardUsed = false;
        SimulateItem.gameObject.SetActive(true);
        // Runs the tap logic at once, so the card-use request can go out without a tap, provided
        // the card is not tweening and SimulateItem is active in the hierarchy.
        OnScreenClick();
    }

    void OnScreenClick()
    {
        if (HOTween.IsTweening(Card.transform))
            return;

        if (!SimulateItem.gameObject.activeInHierarchy)
            return;

        // Card step: HeroCardUse goes out at most once per card because of _cardUsed. Hero step:
        // taps are ignored and the button closes. Stones step: a tap closes.
        switch (_step)
        {
            case ProgressStep.Card:
                if (!_cardUsed)
                    mySingleton<MyNetManager>.Instance.heroController.HeroCardUse(_current.Id, _current.TypeId);
                _cardUsed = true;

                break;
            case ProgressStep.Hero:
                break;
            case ProgressStep.Stones:
                this.Close();
                break;
        }
    }

    void OnButtonClick()
    {
        if (HOTween.IsTweening(Card.transform))
            return;
        // The button closes only in the Hero step; the Stones step is closed by a screen tap
        // instead.
        switch (_step)
        {
            case ProgressStep.Card:
                break;
            case ProgressStep.Hero:
                this.Close();
                break;
            case ProgressStep.Stones:
                break;
        }
    }

    void HideCard()
    {
        _cardUsed = false;
    }

    public void SetCardUsed(bool value)
    {
        _cardUsed = value;
    }

    /// <summary>
    /// Uses a cached bundle directly, or downloads it with SetAvatar as the callback. Does nothing
    /// while no hero config is set.
    /// </summary>
    public void LoadAvatar()
    {
        if (_heroConfig != null)
        {
            if (UnitFactory.Instance.IsCache(_heroConfig.icon))
            {
                SetAvatar();
            }
            else
            {
                UnitFactory.Instance.AssetBundleDownload(_heroConfig.icon, GameUtility.AssetBundleType.Unit, SetAvatar);
            }
        }
    }

    public void ClearAvatar()
    {
        if (_heroAvatar != null)
        {
            UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject, _heroConfig.icon);
            _heroAvatar = null;
        }
    }

    /// <summary>
    /// The parameter is optional so that the method can serve as a download callback and also be
    /// called directly. The avatar is skipped if the panel became inactive before the download
    /// finished. It goes under AvatarContainer at 2x scale, on layer 8, sorting layer 1 and order
    /// 10, playing "run". Exceptions are only logged.
    /// </summary>
    void SetAvatar(UnitResource resource = null)
    {
        ClearAvatar();

        if (gameObject.activeInHierarchy)
        {
            try
            {
                var go = UnitFactory.Instance.CreateUnitAnim(_heroConfig.id);
                _heroAvatar = go.GetComponent<Hero>();
                _heroAvatar.transform.parent = AvatarContainer.transform;
                _heroAvatar.transform.localPosition = Vector3.zero;
                _heroAvatar.transform.localScale = new Vector3(2, 2, 1);
                var obj = _heroAvatar.GetComponentInChildren<SmoothMoves.BoneAnimation>().gameObject;
                _heroAvatar.gameObject.layer = 8;
                obj.gameObject.layer = 8;
                obj.renderer.sortingLayerID = 1;
                obj.renderer.sortingOrder = 10;
                _heroAvatar.PlayByName("run");
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    public void ShowHero(HeroConfig heroConfig)
    {
        _step = ProgressStep.Hero;

        HideCard();
        Title.SetActive(true);
        HeroContainer.SetActive(true);
        _heroConfig = heroConfig;

        // For example, icon 1203 gives "textures/hero_getname/1203.unity3d", prefixed with the
        // resolved resource root.
        var namePath = "textures/hero_getname/" + _heroConfig.icon + ".unity3d";
        _namePath = NativePath.GetRealResPath(namePath) + namePath;
        _loader.Load(_namePath, OnNameLoaded);

        LoadAvatar();
    }

    /// <summary>
    /// Expects an AsyncToken and loads the sprite asset named after the icon.
    /// </summary>
    void OnNameLoaded(System.Object obj)
    {
        var sprite = (Sprite)(obj as AsyncToken).Response.assetBundle.Load(_heroConfig.icon.ToString(), typeof(Sprite));
        NameSprite.sprite = sprite;
    }

    void HideHero()
    {
        HeroContainer.SetActive(false);
        ClearAvatar();
    }

    /// <summary>
    /// The hero comes from the current node's other_data. ShowHero sets the Hero step and shows the
    /// title, so both are overridden afterwards: the Stones step makes the screen tap, not the
    /// button, close the panel.
    /// </summary>
    public void ShowHeroStones(int typeid, int number)
    {
        var config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(_current.Config.other_data);
        StoneDesc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("card_acquired_desc"), number);
        StoneContainer.SetActive(true);
        _cardUsed = false;
        ShowHero(config);
        _step = ProgressStep.Stones;
        Title.SetActive(false);
    }

    void HideStones()
    {
        StoneContainer.SetActive(false);
    }

    private enum ProgressStep
    {
        Card,
        Stones,
        Hero,
    }

    public GoodsNode Current { get { return _current; } }

    public TutorialActivatorID ActivatorID
    {
        get { return TutorialActivatorID.CardAcquired; }
    }

    /// <summary>
    /// Handles only the first tutorial item: unless it is finished, a UI trigger is bound to
    /// Button. The method always reports success.
    /// </summary>
    public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        var i = 0;
        // 引导按钮
        if (!mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger(config.items[i]))
        {
            var uiTrigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
            uiTrigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[i]);
            uiTrigger.UIItem = Button;
            mySingleton<MyTutorialManager>.Instance.RegisterTrigger(uiTrigger);
        }

        return true;
    }

    public void DeactiveTutorialUI()
    {
    }
}
