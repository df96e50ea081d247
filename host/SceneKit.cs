using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a Unity scene file would hold, made in code: objects, blank placeholders for the serialized references
/// left empty, array lengths, prefabs and the shapes the code looks up.
/// </summary>
sealed class SceneKit
{
    /// <summary>Array lengths by "Type.field"; other empty arrays get one element.</summary>
    readonly Dictionary<string, int> lengths;
    /// <summary>An inactive holder: prefabs live under it, outside the running scene.</summary>
    public readonly GameObject Prefabs = new GameObject("Prefabs");
    public readonly List<GameObject> Roots = new List<GameObject>();

    public SceneKit(Dictionary<string, int> lengths)
    {
        this.lengths = lengths;
        Prefabs.SetActive(false);
    }

    /// <summary>A scene object carrying one script.</summary>
    public T Add<T>() where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        Roots.Add(go);
        return go.AddComponent<T>();
    }

    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>An object with texts, then images, then a button, each on a child of its own.</summary>
    public static GameObject Shape(GameObject go, int texts, int images, bool button = false)
    {
        for (int i = 0; i < texts; i++) Child(go, "Text" + i).AddComponent<Text>();
        for (int i = 0; i < images; i++) Child(go, "Image" + i).AddComponent<Image>();
        if (button) Child(go, "Button").AddComponent<Button>();
        return go;
    }

    public GameObject Prefab(string name, int texts, int images, bool button = false) => Shape(Child(Prefabs, name), texts, images, button);

    public static Animator Clips(GameObject go, params (string name, float length)[] clips)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = clips.Select(c => new AnimationClip { name = c.name, length = c.length }).ToArray()
        };
        return animator;
    }

    public static Animation Legacy(GameObject go, params (string name, float length)[] clips)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var c in clips) animation.AddClip(new AnimationClip { length = c.length }, c.name);
        return animation;
    }

    /// <summary>Fills every serialized field still empty: a placeholder child carrying the component, a blank
    /// sprite or clip, an array of the length the code needs, an instance of a serializable class.</summary>
    public void Fill(MonoBehaviour script)
    {
        foreach (var f in Cloner.SerializedFields(script.GetType()).Where(f => !f.DeclaringType.Namespace?.StartsWith("UnityEngine") ?? true))
            f.SetValue(script, Value(f.FieldType, f.GetValue(script), script.GetType().Name + "." + f.Name, script.gameObject, f.Name));
    }

    public void FillAll()
    {
        foreach (var script in Roots.Concat(new[] { Prefabs }).SelectMany(Tree).SelectMany(go => Scripts(go)).ToList()) Fill(script);
    }

    static IEnumerable<GameObject> Tree(GameObject go) =>
        new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Tree(go.transform.GetChild(i).gameObject)));

    static IEnumerable<MonoBehaviour> Scripts(GameObject go) =>
        go.GetComponent<MonoBehaviour>() is MonoBehaviour mb && mb.GetType().Assembly == typeof(PlayerSaves).Assembly ? new[] { mb } : new MonoBehaviour[0];

    object Value(Type type, object current, string key, GameObject owner, string label)
    {
        if (type == typeof(GameObject)) return current ?? Child(owner, label);
        if (typeof(Component).IsAssignableFrom(type))
            return current ?? (type == typeof(Transform) || type == typeof(RectTransform) ? Child(owner, label).transform : Child(owner, label).AddComponent(type));
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            return current ?? Activator.CreateInstance(type);
        if (type == typeof(string)) return current ?? "";
        if (type.IsArray)
        {
            var element = type.GetElementType();
            var old = (Array)current;
            int n = lengths.TryGetValue(key, out var l) ? l : old?.Length ?? 1;
            if (old != null && old.Length == n && !Fillable(element)) return old;
            var array = Array.CreateInstance(element, n);
            for (int i = 0; i < n; i++)
                array.SetValue(Value(element, old != null && i < old.Length ? old.GetValue(i) : null, key, owner, $"{label}[{i}]"), i);
            return array;
        }
        if (!type.IsPrimitive && !type.IsEnum && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)
            && type.Assembly == typeof(PlayerSaves).Assembly)
        {
            var instance = current ?? (type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
            foreach (var f in Cloner.SerializedFields(type))
                f.SetValue(instance, Value(f.FieldType, f.GetValue(instance), type.Name + "." + f.Name, owner, label + "." + f.Name));
            return instance;
        }
        return current ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
    }

    static bool Fillable(Type type) =>
        typeof(UnityEngine.Object).IsAssignableFrom(type) || type == typeof(string) || (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false));

    /// <summary>Moves each placeholder of an array field under the matching element of another (a row's texts
    /// under the row), or a single one under a named object.</summary>
    public static void Under(MonoBehaviour script, string field, GameObject parent)
    {
        foreach (var o in Objects(script, field)) o.transform.SetParent(parent.transform);
    }

    public static void UnderEach(MonoBehaviour script, string field, string rows)
    {
        var children = Objects(script, field);
        var parents = Objects(script, rows);
        for (int i = 0; i < children.Count; i++) children[i].transform.SetParent(parents[i].transform);
    }

    static List<GameObject> Objects(MonoBehaviour script, string field)
    {
        var value = script.GetType().GetField(field).GetValue(script);
        var items = value is Array a ? a.Cast<object>() : new[] { value };
        return items.Select(o => o as GameObject ?? ((Component)o).gameObject).ToList();
    }
}
