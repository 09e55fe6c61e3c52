// Stand-in for Unity's Instantiate: copies a hierarchy the way Unity serializes it, then wakes the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), typeof(Object), new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            var t = clone.transform;
            if (parent != null) t.SetParent(parent, worldPositionStays && position == null);
            if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent == null || worldPositionStays) { t.position = source.transform.position; t.rotation = source.transform.rotation; }
            foreach (var pair in map.ToArray())
                if (pair.Key is ISerializationCallbackReceiver && pair.Value is ISerializationCallbackReceiver after) after.OnAfterDeserialize();
            foreach (var node in Host.Hierarchy(t).ToArray()) node.gameObject.building = false;
            if (clone.Live) Host.ActivationChanged(clone, true);
            return original is Component ? (Object)map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var all = Host.Hierarchy(source.transform).Select(t => t.gameObject).ToList();
            foreach (var go in all)
            {
                var copy = new GameObject(go.name, false, go.transform is RectTransform) { building = true };
                copy.tag = go.tag; copy.layer = go.layer; copy.active = go.active; copy.isStatic = go.isStatic;
                map[go] = copy;
                map[go.transform] = copy.transform;
                foreach (var c in go.components.Skip(1))
                {
                    if (c is ISerializationCallbackReceiver before) before.OnBeforeSerialize();
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (var go in all)
            {
                var copy = (GameObject)map[go];
                copy.transform.CopyFrom(go.transform);
                if (go != source) copy.transform.SetParent((Transform)map[go.transform.parent], false);
                foreach (var c in go.components)
                {
                    var cc = (Component)map[c];
                    if (c is Behaviour b) ((Behaviour)cc).isEnabled = b.isEnabled;
                    bool engine = c.GetType().Assembly == typeof(Object).Assembly;
                    CopyFields(c, cc, c.GetType(), typeof(Behaviour), map, engine);
                    if (!engine) FillDefaults(cc, 0);
                }
            }
            return (GameObject)map[source];
        }

        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map, bool all)
        {
            for (var t = type; t != null && t != stop && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    bool marked = f.GetCustomAttribute<SerializeField>() != null;
                    if (!all && !marked && (!f.IsPublic || !Serializable(f.FieldType))) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map, all));
                }
        }

        // Unity's serializer never leaves a serialized list, array, string or plain class null, at any depth it serializes.
        internal static void FillDefaults(object obj, int depth)
        {
            if (depth > 7) return;
            for (var t = obj.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var value = f.GetValue(obj);
                    if (value != null)
                    {
                        foreach (var nested in value is IList items ? items.Cast<object>() : new[] { value })
                            if (nested != null && !(nested is Object) && !(nested is string) && !nested.GetType().IsValueType && Serializable(nested.GetType()))
                                FillDefaults(nested, depth + 1);
                        continue;
                    }
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(obj, string.Empty);
                    else if (ft.IsArray && Serializable(ft)) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Serializable(ft)) f.SetValue(obj, Activator.CreateInstance(ft));
                    else if (!typeof(Object).IsAssignableFrom(ft) && !ft.IsValueType && Serializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var fresh = Activator.CreateInstance(ft);
                        f.SetValue(obj, fresh);
                        FillDefaults(fresh, depth + 1);
                    }
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.Assembly == typeof(object).Assembly) return false;
            return t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        // A listener on an object inside the copied hierarchy is moved to that object's copy, as Unity does with persistent calls.
        static Delegate Retarget(Delegate d, Dictionary<object, object> map)
            => Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var t)
                ? Delegate.CreateDelegate(x.GetType(), t, x.Method) : x).ToArray());

        static object Copy(object value, Dictionary<object, object> map, bool all)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var type = value.GetType();
            // A delegate is reached only in an engine component or in a field marked
            // SerializeField. Unity never serializes a plain C# delegate field, so there the copy
            // keeps whatever its own initializer set; here the listeners are copied and
            // retargeted.
            if (value is Delegate d) return Retarget(d, map);
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, all), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Copy(item, map, all));
                return list;
            }
            // A struct comes back unchanged, so object references inside it still point into the
            // original hierarchy; Unity remaps those references as it does for the fields of a
            // class.
            if (type.IsValueType) return value;
            // An object reached twice gets one shared copy here, so shared references survive;
            // Unity's serializer gives each field that holds a plain class its own copy.
            if (map.TryGetValue(value, out var done)) return done;
            if (!all && !Serializable(type)) return null;
            // The copy has the value's runtime type, so a subclass survives; Unity's serializer
            // rebuilds the field's declared type unless the field uses SerializeReference.
            object fresh = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            map[value] = fresh;
            CopyFields(value, fresh, type, typeof(object), map, all);
            return fresh;
        }
    }
}
