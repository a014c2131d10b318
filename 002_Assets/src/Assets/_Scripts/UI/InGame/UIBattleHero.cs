/*
 * Shows one hero's portrait in battle, with level, stars, an HP bar and an MP bar. The bars tween
 * toward each new value. MP is counted against 1000, and a full bar lets the player click to fire
 * the hero's large skill. setUse turns that click on, and largeSkillHandler spends it through the
 * callback given to SetData.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIBattleHero : UIPanelBase
{
    public tk2dUIItem UIItem;
    public tk2dSprite Icon;

    public tk2dSprite Color;

    public TextMesh Level;

    public tk2dUIProgressBar HpprogressBar;

    public tk2dUIProgressBar MpProgressBar;
    public BarTween HpBarTween;
    public BarTween MpBarTween;
    public UIStars Stars;
    public EffectUnit glowUnit;

    public EffectUnit xingUnit;

    public tk2dSprite redHp;

    public tk2dSprite redMp;

    public int id;

    public int typeId;

    private int hpMax;

    private int mpMax;

    private int currentMp;

    private System.Action<UIBattleHero> largeSkill;

    bool isBig = false;
    private Sequence mySequence;
    public void SetData(Hero hero, System.Action<UIBattleHero> clickHandler)
    {

        Stars.MaxValue = hero.heroFightInfo.heroData.star;
        Stars.SetValueWithoutAnimation(hero.heroFightInfo.heroData.star);
        Level.text = hero.heroFightInfo.heroData.level.ToString();
        largeSkill = clickHandler;
        UIItem.OnClick += largeSkillHandler;
        // Clicking stays disabled until setUse sees a full MP bar.
        UIItem.enabled = false;
        id = hero.id;
        typeId = hero.heroFightInfo.heroData.hero_tid;
        hpMax = hero.heroFightInfo.hpMax;
        // MP is measured on a fixed scale of 1000. For example, 250 MP fills a quarter of the bar.
        mpMax = 1000;
        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + hero.heroFightInfo.icon);
        Color.SetSprite("hero_icon_frame_" + (int)hero.heroFightInfo.heroData.color);
        HpprogressBar.Value = (float)hero.Hp / (float)hpMax;
        HpBarTween.SetW((float)hero.Hp / (float)hpMax);
        currentMp = hero.Mp;
        float value = (float)currentMp / mpMax;
        MpProgressBar.Value = value;
        MpBarTween.SetW(value);

        redHp.gameObject.SetActive(false);


        isBig = false;
    }

    public void SetHp(int hp)
    {
        float value = (float)hp / (float)hpMax;
        // A hero who is alive but at or below 5% HP flashes red. For example, 40 of 1000 HP gives
        // 0.04. Zero HP does not flash.
        if (value <= 0.05f && value > 0)
        {
            redHp.gameObject.SetActive(true);
            if (mySequence != null)
            {
                mySequence.Play();
            }
            else
            {
                // The looping sequence fades the red overlay in over 0.1 s and out over 0.5 s. It
                // is built once and then replayed.
                mySequence = new Sequence();
                mySequence.loops = -1;
                mySequence.Append(HOTween.To(redHp, 0.1f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f))));
                mySequence.Append(HOTween.To(redHp, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f))));
                mySequence.Play();
            }
            
        }
        else
        {
            if (mySequence != null)
            {
                mySequence.Kill();
                mySequence = null;
            }
            redHp.gameObject.SetActive(false);
        }

        
        // Any tween still running on the bar is killed before the next 0.3 s tween, so rapid hits
        // do not compete.
        HOTween.Kill(HpprogressBar);
        HOTween.To(HpprogressBar, 0.3f, "Value", value);
        HpBarTween.SetTween(value);
        // A hero at zero or less HP has the icon greyed to 0.6. SetEnable restores it.
        if (hp <= 0)
        {
            setDisable();
        }

    }

    public void setMp(int mp)
    {
        currentMp = mp;
        float value = (float)mp / (float)mpMax;
        HOTween.Kill(MpProgressBar);
        HOTween.To(MpProgressBar, 0.3f, "Value", value);
        MpBarTween.SetTween(value);
        // The star effect plays once when MP first fills. isBig stops it repeating until
        // largeSkillHandler clears the flag.
        if (value >= 1f && !isBig)
        {
            xingUnit.Play();
            isBig = true;
        }else
        {
            glowUnit.Stop();
        }
    }

    public void setUse(bool isUse)
    {
        // The skill is enabled only at exactly 1000 MP.
        if (isUse && currentMp == 1000)
        {
            glowUnit.Play();
            // The tutorial event is sent only on the change from disabled to enabled.
            if(!UIItem.enabled)
            {
                mySingleton<MyTutorialManager>.Instance.SendEvent(TutorialEventType.BattleHeroSkill, typeId);
            }
            // In arena challenge battles the glow shows, but the click stays disabled.
            if (mySingleton<MyBattleManager>.Instance.battleType != BattleType.ArenaChallenge)
            UIItem.enabled = true;
        }
        else
        {
            glowUnit.Stop();
            UIItem.enabled = false;
        }

    }


    public void largeSkillHandler()
    {
        // Clicking with less than full MP does nothing. A valid click calls the callback and
        // disables the button until setUse enables it again.
        if (currentMp == 1000)
        {
            largeSkill(this);
            UIItem.enabled = false;
            glowUnit.Stop();
            xingUnit.Play();
            isBig = false;
        }
    }

    void setDisable()
    {
        Icon.color = new Color(0.6f, 0.6f, 0.6f);
    }

	public void SetEnable()
	{
		Icon.color = new Color(1f, 1f, 1f);
	}
}
