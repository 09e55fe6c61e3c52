// Stand-in helper, not plugin API: the Android side answers asynchronously, so the plugin's callbacks arrive on the next Host frame.
using System;
using System.Collections.Generic;
using UnityEngine;

static class AndroidCallbacks
{
    static readonly List<Action> pending = new List<Action>();

    static AndroidCallbacks()
    {
        Host.HostReset += pending.Clear;
        Host.FixedStep += _ => Deliver();
    }

    internal static void Later(Action callback) => pending.Add(callback);

    static void Deliver()
    {
        var now = pending.ToArray();
        pending.Clear();
        foreach (var callback in now) Host.Guard(callback);
    }
}
