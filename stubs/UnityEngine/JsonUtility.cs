// Stand-in for Unity's JsonUtility (UnityEngine), handing on to Newtonsoft.Json with Unity's rules: public and
// [SerializeField] fields of [Serializable] types, no properties, no multidimensional arrays; a null field or array
// element of a [Serializable] class is written as a default instance, a null string as "", a null array as [];
// a type without a parameterless constructor is created without running one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Writes through hand-built JTokens and reads back through Newtonsoft.Json with a contract
    /// resolver that uses the same field list from Fields, so both directions see the same set of
    /// fields. A top-level array or List is written here as a JSON array, where Unity's ToJson
    /// gives "{}".
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => Write(obj, obj.GetType()).ToString(Formatting.None);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        static JToken Write(object value, Type type)
        {
            if (type == typeof(string)) return new JValue((string)value ?? "");
            if (type.IsPrimitive) return new JValue(value);
            if (type.IsEnum) return new JValue(Convert.ToInt64(value));
            var element = ElementType(type);
            if (element != null)
                return new JArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(e => Write(e, element)));
            var obj = value ?? Create(type);
            var json = new JObject();
            foreach (var f in Fields(type)) json[f.Name] = Write(f.GetValue(obj), f.FieldType);
            return json;
        }

        internal static object Create(Type type) =>
            type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);

        static Type ElementType(Type type) =>
            type.IsArray ? type.GetElementType() :
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        /// <summary>The fields Unity serializes.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type) =>
            type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType));

        static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            var element = ElementType(type);
            if (element != null) return Serializable(element);
            return !type.IsGenericType && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                   && type.Namespace?.StartsWith("System") != true && !typeof(Object).IsAssignableFrom(type);
        }

        class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Fields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(Type.EmptyTypes) == null)
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                return contract;
            }
        }
    }
}
