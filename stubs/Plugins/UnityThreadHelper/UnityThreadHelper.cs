// Stand-in for the UnityThreadHelper plug-in: Dispatch runs an action on the engine's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnityThreadHelper
{
    public static readonly MainThreadDispatcher Dispatcher = new MainThreadDispatcher();
}

public class MainThreadDispatcher
{
    private readonly List<(int frame, Action action)> _queue = new List<(int, Action)>();

    internal MainThreadDispatcher() { Engine.FrameUpdate += Run; }

    public void Dispatch(Action action)
    {
        lock (_queue) _queue.Add((Engine.FrameCount, action));
    }

    private void Run()
    {
        List<(int frame, Action action)> due;
        lock (_queue)
        {
            due = _queue.FindAll(q => q.frame < Engine.FrameCount);
            _queue.RemoveAll(q => q.frame < Engine.FrameCount);
        }
        foreach (var q in due)
            try { q.action(); }
            catch (Exception e) { Debug.LogException(e); }
    }
}
