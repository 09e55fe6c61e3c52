// Scene objects for the HUD, camera, sound and looks tests, saved as the editor saves them (the stand-in's
// AddComponent leaves strings, arrays and lists empty and serializable classes made, unless the inspector sets them).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class LookScenes
{
    /// <summary>LevelScene.Add with the inspector first: a scene object whose fields are set before it wakes.</summary>
    public static T Saved<T>(Action<T> inspector = null, Vector3 position = default) where T : Component
        => LevelScene.Add(position, inspector);

    /// <summary>Sets a field the inspector shows, private ones too.</summary>
    public static void Set(object c, string field, object value)
        => c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, value);

    /// <summary>A component beside c, or on a new child of c's object when a name is given.</summary>
    public static T On<T>(Component c, string child = null) where T : Component
        => (child == null ? c.gameObject : IdleScenes.Kid(c.gameObject, child)).AddComponent<T>();

    public static Text Text(Component c, string text = "")
    {
        var t = On<Text>(c);
        t.text = text;
        return t;
    }

    public static AudioSource Source(Sonnore kind) => Sonman.me.All[(int)kind].son[0];

    /// <summary>A slider whose fill is an image child.</summary>
    public static Slider Slider(Component c, float max = 100)
    {
        var s = On<Slider>(c);
        s.maxValue = max;
        s.fillRect = On<RectTransform>(s, "fill");
        On<Image>(s.fillRect);
        return s;
    }
}
