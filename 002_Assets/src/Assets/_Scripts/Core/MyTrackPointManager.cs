using System;
using System.Collections.Generic;

public enum TrackPointType
{
    Mailbox,
    Sign,
    LoginAward,
    Activity,
    Lucky,
    DayLogin,
    DayLoginPoint,
    Maze,
    Charge,
    VipGift,
    FirstCharge,
    FirstChargeButton,
    Guild,
    Heroes,
}

/// <summary>
/// param comes from IsOn's caller. Flush always passes 0.
/// </summary>
public delegate bool TrackPointDetector(int param);

/// <summary>
/// Red dots: each type has a detector; a type enqueued when its data changes is detected on the next frame
/// and OnTrackDetect is raised for it.
/// </summary>
public class MyTrackPointManager : mySingleton<MyTrackPointManager>
{
    Dictionary<TrackPointType, TrackPointDetector> _detectors = new Dictionary<TrackPointType, TrackPointDetector>();
    List<TrackPointType> _queue = new List<TrackPointType>();

    public event Action<TrackPointType> OnTrackDetect;

    public void RegisterDetector(TrackPointType type, TrackPointDetector detector)
    {
        // A second registration for the same type replaces the first. The type is queued so the
        // new detector runs on the next frame.
        _detectors[type] = detector;
        EnqueueType(type);
    }

    public void EnqueueType(TrackPointType type)
    {
        // A type queued several times within one frame is detected only once.
        if (!_queue.Contains(type))
            _queue.Add(type);
        // Signal.Connect skips a handler that is already connected, so Flush is connected once
        // however often this runs.
        MySystemManager.Instance.UpdateSignal.Connect(Flush);
    }

    /// <summary>Whether the red dot of the type is lit now (false for a type without a detector).</summary>
    public bool IsOn(TrackPointType type, int param = 0)
    {
        TrackPointDetector detector;
        return _detectors.TryGetValue(type, out detector) && detector(param);
    }

    void Flush(params object[] parameters)
    {
        if (_queue.Count == 0)
            return;
        // The queue is copied and cleared first, so a detector or listener that enqueues lands in
        // next frame's queue, not in this loop.
        TrackPointType[] types = _queue.ToArray();
        _queue.Clear();
        foreach (TrackPointType type in types)
        {
            TrackPointDetector detector;
            // The detector's result is dropped here. Listeners read it back through IsOn.
            // OnTrackDetect is raised even when the type has no detector.
            if (_detectors.TryGetValue(type, out detector))
                detector(0);
            if (OnTrackDetect != null)
                OnTrackDetect(type);
        }
    }
}
