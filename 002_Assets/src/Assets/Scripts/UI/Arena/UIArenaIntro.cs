/*
 * Shows the arena rules text, filled with the daily challenge limit and the cooldown divided by
 * 60. Clicking the mask closes it.
 */
using UnityEngine;

/// <summary>The arena's rules: its times a day and cooldown.</summary>
public class UIArenaIntro : UIPanelBase
{
    public TextMesh Text;

    protected override void _SetShow()
    {
        base._SetShow();
        MyArenaManager arena = mySingleton<MyArenaManager>.Instance;
        // The interval is divided by 60 before display; for example, 600 shows as 10.
        Text.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_intro"), arena.MAX_CHALLENGE_TIMES, arena.CHALLENGE_INTERVAL / 60);
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
        Close();
    }
}
