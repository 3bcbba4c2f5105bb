// Stands in for UnityEngine.JsonUtility on Newtonsoft.Json with Unity's field rules (public or [SerializeField] fields,
// no properties, [NonSerialized]/static/readonly skipped). References to engine objects (UnityEngine.Object fields) are left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public partial class JsonUtility
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { ContractResolver = new UnityFieldResolver() };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// Null or empty text reads as null, as in Unity.
        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : Wrap(() => JsonConvert.DeserializeObject(json, type, s_Settings));
        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            Wrap(() => { JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings); return null; });

        /// Unity reports bad JSON as ArgumentException (callers catch that).
        static object Wrap(Func<object> read)
        {
            try { return read(); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        sealed class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                SerializedCopy.Fields(objectType).Where(f => !typeof(Object).IsAssignableFrom(ElementType(f.FieldType))).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
        }
    }
}
