// Stand-in for Easy Touch Controls' ETCInput and ETCButton: on-screen button and axis states that the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly HashSet<string> held = new HashSet<string>();
    static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    static ETCInput() => Host.HostReset += () => { held.Clear(); downFrame.Clear(); upFrame.Clear(); axes.Clear(); };

    // Host-only: a press or release between frames shows as Down/Up during the next frame only.
    public static void SetButton(string name, bool pressed)
    {
        if (pressed ? held.Add(name) : held.Remove(name)) (pressed ? downFrame : upFrame)[name] = Time.frameCount + 1;
    }
    public static void SetAxis(string name, float value) => axes[name] = value;

    public static bool GetButton(string name) => held.Contains(name);
    public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out var f) && f == Time.frameCount;
    public static bool GetButtonUp(string name) => upFrame.TryGetValue(name, out var f) && f == Time.frameCount;
    public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
}

public class ETCButton : MonoBehaviour
{
    public bool activated = true;
}
