/*
 * Activity bar button that re-checks its dot and its own visibility on every track point event,
 * whatever type the event names.
 */
using System;
using UnityEngine;

/// <summary>
/// 活动栏的一个按钮：OpenPoint的点都亮着时显示（没有时一直显示），点击在新层打开Screen；Point的红点亮着时显示Dot
/// </summary>
public class UIExtraGroupEntry : MonoBehaviour {
    public UIConfig Screen;
    public TrackPointType[] OpenPoint = new TrackPointType[0];
    public TrackPointType Point;
    public GameObject Dot;

    void Awake() {
        GetComponent<tk2dUIItem>().OnClick += Open;
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect += OnTrackDetect;
        // Run once at start so the entry matches the current points before any event arrives.
        OnTrackDetect(Point);
    }

    void OnDestroy() {
        // Unhooked here so the singleton's event no longer calls into a destroyed entry.
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect -= OnTrackDetect;
    }

    void Open() {
        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(Screen);
    }

    void OnTrackDetect(TrackPointType type) {
        MyTrackPointManager points = mySingleton<MyTrackPointManager>.Instance;
        Dot.SetActive(points.IsOn(Point));
        gameObject.SetActive(Array.TrueForAll(OpenPoint, p => points.IsOn(p)));
    }
}
