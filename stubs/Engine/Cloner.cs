// Part of the UnityEngine.Object stand-in: Instantiate's deep copy of a GameObject hierarchy with
// its components and their serialized field values. Game types copy public and [SerializeField]
// fields of serializable types (Unity's rules); stand-in types (assembly Stubs) copy all instance
// fields except [NonSerialized] ones. References into the source hierarchy (objects, components,
// transforms, delegate targets), also inside arrays, lists and plain serializable objects, are
// redirected to their counterparts in the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Cloner
{
    static readonly Assembly stubs = typeof(Object).Assembly;
    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

    internal static Object Instantiate(Object original, bool posed, Vector3 position, Quaternion rotation)
    {
        if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.m_GO;
        if (src == null)
        {
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            // Every instance field, private and non-serialized ones too, is copied by reference.
            // Unity instead copies only serialized fields when it clones an object that is neither
            // a GameObject nor a Component.
            foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<KeyValuePair<Component, Component>>();
        bool placeholder = src.placeholder || Engine.Building;
        GameObject root = CopyObject(src, null, Engine.prefabDepth > 0, placeholder, map, pairs);
        root.m_Name = src.m_Name + "(Clone)";
        Transform rt = root.m_Transform;
        rt.m_LocalPosition = posed ? position : src.m_Transform.position;
        rt.m_LocalRotation = posed ? rotation : src.m_Transform.rotation;
        var added = new List<Component>();
        foreach (var p in pairs)
        {
            CopyFields(p.Key, p.Value, map, p.Key.GetType());
            if (p.Key is Behaviour b) ((Behaviour)p.Value).m_Enabled = b.m_Enabled;
            added.Add(p.Value);
        }
        Engine.CloneAdded(added);
        return (Object)map[original];
    }

    static GameObject CopyObject(GameObject src, Transform parent, bool asset, bool placeholder,
        Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
    {
        GameObject go = new GameObject(src.m_Name, asset, placeholder);
        go.tag = src.tag;
        go.layer = src.layer;
        go.m_Active = src.m_Active;
        Transform t = go.m_Transform, st = src.m_Transform;
        t.m_LocalPosition = st.m_LocalPosition;
        t.m_LocalRotation = st.m_LocalRotation;
        t.m_LocalScale = st.m_LocalScale;
        if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
        map[src] = go;
        map[st] = t;
        foreach (Component c in src.components)
        {
            if (c.destroyed || c is Transform) continue;
            Component d = (Component)Activator.CreateInstance(c.GetType(), true);
            d.m_GO = go;
            go.components.Add(d);
            map[c] = d;
            pairs.Add(new KeyValuePair<Component, Component>(c, d));
        }
        foreach (Transform child in st.children)
            if (!child.m_GO.destroyed) CopyObject(child.m_GO, t, asset, placeholder, map, pairs);
        return go;
    }

    static bool IsCore(Type t)
    {
        return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
    }

    static bool IsGame(Type t) { return t.Assembly != stubs && !IsSystem(t); }

    static bool IsSystem(Type t)
    {
        string n = t.Assembly.GetName().Name;
        return t.Assembly == typeof(object).Assembly || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard";
    }

    static IEnumerable<FieldInfo> AllFields(Type type)
    {
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                yield return f;
    }

    // The fields Instantiate copies for this type, whole class chain, engine core types excluded.
    static FieldInfo[] Fields(Type type)
    {
        if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
        var list = new List<FieldInfo>();
        for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
        {
            bool game = IsGame(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (game && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)))
                    continue;
                list.Add(f);
            }
        }
        cached = list.ToArray();
        fieldCache[type] = cached;
        return cached;
    }

    // Unity's serializable field types (for fields of game types).
    static bool Serializable(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
        if (IsSystem(t) || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
        if (t.Assembly == stubs && t.IsValueType) return true;
        return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
    }

    static void CopyFields(object src, object dst, Dictionary<object, object> map, Type type)
    {
        foreach (FieldInfo f in Fields(type)) f.SetValue(dst, Value(f.GetValue(src), map));
    }

    static object Value(object v, Dictionary<object, object> map)
    {
        // A null field stays null in the clone. Unity's serializer gives a null field of a plain
        // serializable class a new default instance.
        if (v == null) return null;
        if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
        Type t = v.GetType();
        if (t.IsValueType || v is string) return v;
        if (v is Delegate d) return Remap(d, map);
        // A plain object reached from several fields is copied once, and the copy is shared in the
        // clone. Unity, without SerializeReference, writes a separate copy for each field.
        if (map.TryGetValue(v, out object done)) return done;
        if (v is Array a)
        {
            Array na = Array.CreateInstance(t.GetElementType(), a.Length);
            map[v] = na;
            for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map), i);
            return na;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            IList nl = (IList)Activator.CreateInstance(t);
            map[v] = nl;
            foreach (object item in (IList)v) nl.Add(Value(item, map));
            return nl;
        }
        if (IsSystem(t)) return v;   // other library objects (dictionaries ...) are shared
        object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        map[v] = copy;
        CopyFields(v, copy, map, t);
        return copy;
    }

    static Delegate Remap(Delegate d, Dictionary<object, object> map)
    {
        Delegate result = null;
        foreach (Delegate part in d.GetInvocationList())
        {
            Delegate p = part;
            if (p.Target != null && map.TryGetValue(p.Target, out object target))
                p = Delegate.CreateDelegate(p.GetType(), target, p.Method);
            result = Delegate.Combine(result, p);
        }
        return result;
    }
}
