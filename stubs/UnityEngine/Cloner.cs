// Stand-in for Unity's Object.Instantiate (UnityEngine): a deep copy of an object tree and its components, with
// references inside the copied tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Cloner
    {
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Engine.Quietly(() =>
            {
                copy = CloneTree(source, parent, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                    foreach (var f in SerializedFields(pair.Key.GetType()))
                        f.SetValue(pair.Value, CloneValue(f.GetValue(pair.Key), map));
            });
            if (parent == null) Engine.AddRoot(copy);
            Engine.Activated(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.Components.Where(c => !(c is Transform)).ToList()) map[c] = go.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>The fields Unity keeps in a scene or prefab: public or [SerializeField], not multidimensional.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
                            && !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1));

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CloneValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var e in list) newList.Add(CloneValue(e, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = JsonUtility.Create(type);
            foreach (var f in SerializedFields(type)) f.SetValue(clone, CloneValue(f.GetValue(value), map));
            return clone;
        }
    }
}
