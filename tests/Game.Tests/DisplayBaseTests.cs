/*
 * Drives the UI display bases through a fake player loop. A recording subclass logs every hook it
 * receives, so one test can check the order in which engine messages and Show, Refresh and Hide
 * reach it. A second test checks that a moving sub-UI tweens between its show and hide positions
 * and deactivates only after the hide tween ends.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

// The first-commit display bases, run by the engine stand-in as Unity would run them.
[Collection("Engine")]
public class DisplayBaseTests
{
    class Recorder : UISubBase
    {
        /// <summary>
        /// Each hook appends its name, and the final assertion compares the whole list, so both the
        /// order and the number of calls matter.
        /// </summary>
        public List<string> Calls = new List<string>();
        protected override void _Awake() { Calls.Add("Awake"); }
        protected override void _OnEnable() { Calls.Add("OnEnable"); }
        protected override void _Start() { Calls.Add("Start"); }
        protected override void _OnDisable() { Calls.Add("OnDisable"); }
        protected override void _OnDestroy() { Calls.Add("OnDestroy"); }
        protected override void _SetShow() { Calls.Add("Show"); }
        protected override void _SetHide() { Calls.Add("Hide"); }
        protected override void _RefreshSubUI() { Calls.Add("Refresh"); }
    }

    public DisplayBaseTests()
    {
        // Resetting before each test keeps objects and tweens left by another test from running in
        // this test's frames.
        PlayerLoop.Reset();
    }

    [Fact]
    public void UnityMessagesReachTheHooksAndSubUIsShowHideAndRefresh()
    {
        Recorder ui = new GameObject("Sub").AddComponent<Recorder>();
        // One frame delivers Start, which comes after Awake and OnEnable, both of which ran when
        // the component was added.
        PlayerLoop.Frame();
        ui.gameObject.SetActive(false);
        ui.gameObject.SetActive(true);
        ui.Show();
        Assert.True(ui.IsShow);
        ui.Refresh();
        ui.Hide();
        Assert.False(ui.IsShow);
        // Destroy is deferred: the next frame delivers OnDisable, then OnDestroy.
        Object.Destroy(ui.gameObject);
        PlayerLoop.Frame();
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "OnDisable", "OnEnable", "Show", "Refresh", "Hide", "OnDisable", "OnDestroy" }, ui.Calls);
    }

    [Fact]
    public void AMovingSubUIEndsHiddenAndInactiveOnceItsTweenIsOver()
    {
        UIMovingSubBase ui = new GameObject("Moving").AddComponent<UIMovingSubBase>();
        ui.ShowPosition = new Vector3(0, 0, 0);
        ui.HidePosition = new Vector3(0, -500, 0);
        ui.ShowDuration = ui.HideDuration = 0.3f;
        ui.ShowEaseType = ui.HideEaseType = EaseType.EaseOutQuint;
        // Reset snaps to the hide position and deactivates at once, without a tween.
        ui.Reset();
        Assert.False(ui.gameObject.activeSelf);
        Assert.Equal(ui.HidePosition, ui.transform.localPosition);

        ui.Show();
        Assert.True(ui.gameObject.activeSelf && ui.IsActived);
        // Half a second outlasts the 0.3 s tween, so the position read is the final one.
        PlayerLoop.Wait(0.5f);
        Assert.Equal(ui.ShowPosition, ui.transform.localPosition);

        ui.Hide();
        Assert.False(ui.IsActived);
        // Hide clears IsActived at once, but the object stays active until its tween finishes.
        Assert.True(ui.gameObject.activeSelf);
        PlayerLoop.Wait(0.5f);
        Assert.Equal(ui.HidePosition, ui.transform.localPosition);
        Assert.False(ui.gameObject.activeSelf);
    }
}
