/*
 * Runs the in-battle pause menu. Resume and a click on the mask both call ResumeHandler and close
 * the menu. Quit reports the dungeon as failed, then either ends a maze battle or opens the
 * loading UI with scene 2. The sound toggle controls both the sound-effect mute and the sound
 * mute.
 */
using UnityEngine;

public class UIBattleMenu : UIPopBase
{
    public tk2dUIItem ButtonQuit;

    public tk2dUIItem ButtonResume;

    public Animator[] Animators;

    public tk2dUIToggleButton ButtonSound;

    public System.Action ResumeHandler;

    protected override void _Awake()
    {
        base._Awake();
        ButtonQuit.OnClick += OnButtonQuitClick;
        ButtonResume.OnClick += OnButtonResumeClick;
        // The toggle shows as off only when sound effects and sound are both muted.
        ButtonSound.IsOn = !(MySoundManager.Instance.IsMuteSE && MySoundManager.Instance.IsMuteSound);
        ButtonSound.OnToggle += OnButtonSoundClick;
    }

    protected override void _SetShow()
    {
        base._SetShow();
    }

    protected override void _SetClose()
    {
        base._SetClose();
    }

    private void OnButtonQuitClick()
    {
        // The dungeon is reported as "name(id)" with the reason "exit".
        DCLevels.fail(mySingleton<MyBattleManager>.Instance.GetCurrentDungeon().name + "(" + mySingleton<MyBattleManager>.Instance.GetCurrentDungeon().id + ")", "exit");
        if (mySingleton<MyBattleManager>.Instance.battleType == BattleType.Maze)
        {
            Close();
            mySingleton<MyNetManager>.Instance.activitycontroller.MazeBattleResult();
            return;
        }
        (mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading, (int)LayerDepth.NormalUI) as UILoading)
            .LoadScene(2);
    }

    private void OnButtonResumeClick()
    {
        if (ResumeHandler != null)
        {
            ResumeHandler();
        }
        Close();
    }
    private void OnButtonSoundClick(tk2dUIToggleButton button)
    {
        MySoundManager.Instance.MuteSE(!button.IsOn);
        MySoundManager.Instance.MuteSound(!button.IsOn);
        // The setting is saved as "mute_sound", with 1 meaning muted, so that it persists.
        PlayerPrefs.SetInt("mute_sound", button.IsOn ? 0 : 1);
        PlayerPrefs.Save();
    }

    protected override void _OnMaskClick()
    {
        if (ResumeHandler != null)
        {
            ResumeHandler();
        }
        Close();
    }
}
