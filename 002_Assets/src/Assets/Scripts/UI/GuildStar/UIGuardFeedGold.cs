/*
 * A sub-panel for feeding gold to the guild guard. Showing it requests the feed state, and
 * SetState applies the reply: it stores the used count and shows the reward of the next feed from
 * GuardGoldFeedList. OK either asks for confirmation through UIFeedGoldMessageBox or sends the
 * feed request directly. ShowCrit queues floating text effects and plays a chest effect.
 * OnEffectUpdate is connected to the update signal; it releases the queued texts one at a time
 * with a tick delay between them and disconnects itself once the queue is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using Misc.Core.Signals;
using proto;
using UnityEngine;

public class UIGuardFeedGold:UISubBase  
{
    public tk2dUIItem Mask;

    public tk2dUIItem CloseBtn;
    public tk2dUIItem OKbtn;

    public TextMesh Times;//x/y

    public TextMesh GemText;//额外获得x钻石
    public TextMesh ExpText;//额外获得X贡献

    public Transform Eff_Position;

    private Queue<EffectObject> _effectQueue;
    public UIMidasTextEffect Prefab_Effect;
    /// <summary>
    /// Number of feeds already used, as last reported by SetState.
    /// </summary>
    private int _time=0;

    /// <summary>
    /// Update ticks left before the next queued text is released.
    /// </summary>
    private int _counter;

    protected override void _Awake()
    {
        base._Awake();
        Mask.OnClick += Hide;
        CloseBtn.OnClick += Hide;        
        OKbtn.OnClick += OKbtn_OnClick;
    }

    void OKbtn_OnClick()
    {
        if (mySingleton<MyGuildManage>.Instance.FeedMessageBox)
        {//弹出确认框
            var box = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_MessageBoxCleck, (int)LayerDepth.NormalUI) as UIFeedGoldMessageBox;
            int index;
            // Points to the entry for the next feed, or to the current entry once the VIP maximum
            // is reached. For example, with a maximum of 5, a used count of 2 gives index 3, and a
            // used count of 5 gives index 5.
            if (_time == mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level).guild_guard_feed_gold_times)
            {
                index = _time;
            }
            else
            {
                index = _time + 1;
            }
            // The callback closes the box for both answers, because the box's OK button does not
            // close it.
            box.ShowBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_guard_feedgold_gold"), mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[index].gold), (choose) =>{
                if (choose)
                {
                    mySingleton<MyNetManager>.Instance.guildController.SetFeedGold();
                }
                box.Close();
            });
        }
        else
        {
            mySingleton<MyNetManager>.Instance.guildController.SetFeedGold();
        }
    }


    protected override void _SetShow()
    {
        base._SetShow();
        gameObject.SetActive(true);
        mySingleton<MyNetManager>.Instance.guildController.GetGuardFeedGoldState();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
        // Hiding requests the guard state from the server.
        mySingleton<MyNetManager>.Instance.guildController.GetGuardState();
    }

    public void SetState(t_guild_guard_feed_gold_state message)
    {
        _time = message.times;
        Times.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_guard_feedgold_times"),message.times,mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level).guild_guard_feed_gold_times);
        // Uses the same next-or-last index rule as OKbtn_OnClick, here for the reward labels.
        if (message.times == mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level).guild_guard_feed_gold_times)
        {
            GemText.text = mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[message.times].gold+"";
            ExpText.text = mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[message.times].exp+"";
        }
        else
        {
            GemText.text = mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[message.times+1].gold+"";
            ExpText.text = mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[message.times+1].exp+"";
        }
    }

    public void ShowCrit(int mutiple, int count)
    {
        if (_effectQueue == null)
        {
            _effectQueue = new Queue<EffectObject>();
        }
        //拼接buff
        var quGradeIndex = Mathf.Max(0, Mathf.FloorToInt(mutiple * 0.5f));
        // A multiplier text is queued only when mutiple is above 1. Its timing and size grow with
        // the multiplier. For example, 2 gives Duration 0.4, Duration2 0.8, scale 1.15, a delay of
        // 34 ticks and a 12 degree start rotation.
        if (mutiple > 1)
        {
            _effectQueue.Enqueue(new EffectObject()
            {
                Content = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("midas_mutiple"), mutiple),
                Color = ColorUtils.FromRGBA(quGradeIndex < _heroColors.Length ? _heroColors[quGradeIndex] : _heroColors[_heroColors.Length - 1]),
                Duration = 0.3f + (mutiple) * 0.05f,
                Duration2 = 0.6f + (mutiple) * 0.10f,
                Scale = new Vector3(0.85f + mutiple * 0.15f, 0.85f + mutiple * 0.15f, 1f),
                Delay = 20 + (mutiple ) * 7,
                StartRotation = Quaternion.AngleAxis(mutiple * 6f, Vector3.forward),
                Shift = new Vector3(0.0f, 0.0f),
                EaseInType=EaseType.EaseOutBounce
            });
        }
        // This text is always queued and shows the exp of GuardGoldFeedList[count]. It rises 80
        // units, has a shorter delay of 20 + 4 × mutiple ticks and uses a fixed color.
        _effectQueue.Enqueue(new EffectObject()
        {
            Content = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("guild_guard_feedgold_getgem"), mySingleton<MyGuildManage>.Instance.GuardGoldFeedList[count].exp),
            Color = ColorUtils.FromRGBA(4210889983u),
            Duration = 0.2f + (mutiple) * 0.05f,
            Duration2 = 0.45f + (mutiple) * 0.10f,
            Scale = new Vector3(0.85f, 0.85f, 1f),
            Delay = 20 + (mutiple) * 4,
            StartRotation = Quaternion.identity,
            Shift = new Vector3(0.0f, 80.0f),
            EaseInType=EaseType.EaseOutQuint
        });
        //疯狂喷撒Midas汇总货币
       
        if (uieffect!=null)
        {
            uieffect.Destroy();
            uieffect = null;
        }
        uieffect = UIFactory.Instance.CreateUIEffect(UIEffectType.dungeon_chest);
        uieffect.Play(Eff_Position, new Vector3(0,0,0));
        MySystemManager.Instance.UpdateSignal.Connect(OnEffectUpdate);
    }

    void OnEffectUpdate(params object[] parameters)
    {
        if (_effectQueue.Count > 0)
        {
            // The counter starts at 0, so the first text appears on the first tick. After each
            // dequeue, Delay ticks are skipped: with a Delay of 34, the next text appears on the
            // 35th tick.
            if (_counter-- > 0)
            {
                return;
            }
            var obj = _effectQueue.Dequeue();
            _counter = obj.Delay;
            var effect = Instantiate(Prefab_Effect) as UIMidasTextEffect;
            // The text is parented to this panel's parent, so deactivating the panel in _SetHide
            // does not deactivate texts that are already showing.
            effect.transform.parent = base.transform.parent;
            effect.transform.localPosition=new Vector3(0,50,0);
            effect.Show(obj.Content, obj.Color, obj.Duration, obj.Duration2, obj.Scale, obj.Shift, obj.StartRotation, obj.EaseInType);
        }
        else
        {
            MySystemManager.Instance.UpdateSignal.Disconnect(OnEffectUpdate);
        }
    }
    /// <summary>
    /// Parameters for one queued floating text, passed as they are to UIMidasTextEffect.Show.
    /// </summary>
    private struct EffectObject
    {
        public string Content;
        public Color Color;
        public Vector3 Scale;
        public float Duration;
        public float Duration2;
        public int Delay;
        public Quaternion StartRotation;
        public Vector3 Shift;
        public EaseType EaseInType;
    }

    /// <summary>
    /// Packed RGBA values for ColorUtils.FromRGBA, indexed by the color tier computed in ShowCrit.
    /// </summary>
    private uint[] _heroColors = new uint[]
    {
        4294967295,
        429132287,
        175613183,
        2567942911,
        3915648255
    };

    private UIEffect uieffect;
}
