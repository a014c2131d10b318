// Part of the stand-in for the Unity engine: the player loop, which runs frames (Start, Update,
// coroutines, LateUpdate, destroys...) at a fixed time step, and the thread-safe way to hand work
// to the main thread. The text screen and its commands are in TextScreen.cs.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static partial class PlayerLoop
    {
        // Raised once per frame after the scripts' Update, before LateUpdate (tween engines tick here).
        public static event Action OnUpdate;

        // When true, frames run at the pace of the time step in real time (the host sets it);
        // tests leave it false and frames run as fast as they can.
        public static bool RealTime;

        internal static bool InFrame;
        internal static volatile bool quitRequested;

        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double nextFrameAt;   // in clock milliseconds

        // Runs exactly one frame.
        public static void Frame()
        {
            if (InFrame) throw new InvalidOperationException("PlayerLoop.Frame was called from inside a frame");
            InFrame = true;
            try
            {
                Time.BeginFrame();
                foreach (MonoBehaviour mb in Scene.Live.ToArray())
                {
                    if (mb.live && !mb.started && !mb.destroyed)
                    {
                        mb.started = true;
                        Messages.Send(mb, "Start");
                    }
                }
                SendToStarted("FixedUpdate");
                SendToStarted("Update");
                Coroutines.RunDue(false);
                Invokes.RunDue();
                RaiseOnUpdate();
                SendToStarted("LateUpdate");
                Coroutines.RunDue(true);
                Scene.RunDestroys();
                Time.Advance();
                RunPosted();
            }
            finally
            {
                InFrame = false;
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Scene.Live.ToArray())
            {
                if (mb.live && mb.started && !mb.destroyed) Messages.Send(mb, message);
            }
        }

        private static void RaiseOnUpdate()
        {
            Action handlers = OnUpdate;
            if (handlers == null) return;
            foreach (Action handler in handlers.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void RunPosted()
        {
            int count = posted.Count;
            Action action;
            for (int i = 0; i < count && posted.TryDequeue(out action); i++)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Thread-safe: runs the action on the main thread at the end of the next frame.
        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        // Runs frames until Time.time has advanced by that many seconds.
        public static void Wait(float seconds)
        {
            double target = Time.exactTime + seconds - 1e-6;
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-6);
            for (int i = 0; Time.exactTime < target && (Time.timeScale > 0f || i < frames); i++)
            {
                Frame();
                if (RealTime) Pace();
            }
        }

        // Runs frames, each followed by a time step of real time (so that HTTP answers can come),
        // until done() or the timeout; returns done().
        public static bool WaitUntil(Func<bool> done, float timeoutSeconds)
        {
            double deadline = clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds >= deadline) return done();
                Frame();
                if (RealTime) Pace(); else Thread.Sleep((int)(Time.Step * 1000));
            }
            return true;
        }

        // Sleeps until the next frame is due in real time.
        private static void Pace()
        {
            double now = clock.Elapsed.TotalMilliseconds;
            nextFrameAt += Time.Step * 1000;
            if (nextFrameAt < now - 250) nextFrameAt = now;   // far behind: do not rush to catch up
            if (nextFrameAt > now) Thread.Sleep((int)(nextFrameAt - now));
        }

        // For tests: destroys every object at once and forgets all pending work; Time starts at 0.
        public static void Reset()
        {
            Scene.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Action dropped;
            while (posted.TryDequeue(out dropped)) { }
            Resources.Clear();
            Time.Reset();
            Input.inputString = "";
            TouchScreenKeyboard.Current = null;
            Application.Reset();
            PlayerPrefs.Reload();
            quitRequested = false;
        }
    }
}
