// Stand-in for Unity's asset types (textures, sprites, materials, fonts, clips, curves): they store what they are given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Shader : Object
    {
        static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
        static Shader() => Host.HostReset += globals.Clear;
        public static void SetGlobalFloat(string name, float value) => globals[name] = value;
        public static float GetGlobalFloat(string name) => globals.TryGetValue(name, out var v) ? (float)v : 0f;
        public static void SetGlobalTexture(string name, Texture value) => globals[name] = value;
        public static Texture GetGlobalTexture(string name) => globals.TryGetValue(name, out var v) ? (Texture)v : null;
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        T Get<T>(string name, T unset) => values.TryGetValue(name, out var v) ? (T)v : unset;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        /// <summary>
        /// Stored alone as a Vector2; Unity's _MainTex_ST holds tiling and offset together as one
        /// Vector4.
        /// </summary>
        public Vector2 mainTextureOffset { get => Get("_MainTex_ST", Vector2.zero); set => values["_MainTex_ST"] = value; }
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetTexture(string name, Texture value) => values[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
    }
    public class Font : Object { }
    public class Mesh : Object
    {
        public List<string> blendShapes = new List<string>();
        public int blendShapeCount => blendShapes.Count;
        public string GetBlendShapeName(int shapeIndex) => blendShapes[shapeIndex];
    }
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>
    /// Keyframe is a class here, so editing a key read from keys edits the curve; Unity's Keyframe
    /// is a struct, copied by value.
    /// </summary>
    [Serializable]
    public class Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    [Serializable]
    public class AnimationCurve
    {
        public List<Keyframe> keys = new List<Keyframe>();
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public AnimationCurve(params Keyframe[] keys) { this.keys.AddRange(keys); }
        /// <summary>
        /// A second key at an existing time is inserted beside it here; Unity's AddKey adds nothing
        /// then and returns -1.
        /// </summary>
        public int AddKey(float time, float value)
        {
            int i = keys.FindIndex(k => k.time > time);
            if (i < 0) i = keys.Count;
            keys.Insert(i, new Keyframe(time, value));
            return i;
        }
        // Straight lines between keys; outside them the wrap mode repeats, mirrors or holds the curve.
        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            float start = keys[0].time, end = keys[keys.Count - 1].time, length = end - start;
            var wrap = time < start ? preWrapMode : postWrapMode;
            if (length > 0 && (time < start || time > end))
            {
                if (wrap == WrapMode.Loop) time = start + Mathf.Repeat(time - start, length);
                else if (wrap == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, length);
            }
            if (time <= start) return keys[0].value;
            for (int i = 1; i < keys.Count; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
            return keys[keys.Count - 1].value;
        }
    }

    [Serializable]
    public class Gradient
    {
        public Color start = Color.white, end = Color.white;
        /// <summary>
        /// Only start and end are blended here; Unity's Gradient uses its color and alpha keys.
        /// </summary>
        public Color Evaluate(float time) => Color.Lerp(start, end, time);
    }
}
