// Stands in for Unity's serializer rules: which fields are serialized, and the deep copy Instantiate does with them.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedCopy
    {
        static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        static readonly HashSet<Type> s_EngineBases = new HashSet<Type>
            { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(RectTransform) };

        /// Serialized fields by Unity's rules: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type;
        /// base classes included. Other stand-in components (this assembly) keep all their data fields.
        internal static FieldInfo[] Fields(Type type) => s_Fields.GetOrAdd(type, t =>
        {
            var list = new List<FieldInfo>();
            for (var k = t; k != null && !s_EngineBases.Contains(k); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField)) || k.Assembly == typeof(Object).Assembly) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializableType(f.FieldType))
                        list.Add(f);
            return list.ToArray();
        });

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
            return IsElementType(t);
        }

        static bool IsElementType(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            t.Assembly != typeof(object).Assembly && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t)
                && (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineData(t));

        /// Engine value types and data classes (Vector3, Color, AnimationCurve, UnityEvent...) are serialized whether or not their stand-ins say [Serializable].
        static bool IsEngineData(Type t) => t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")
            && !typeof(YieldInstruction).IsAssignableFrom(t);

        /// As Unity's serializer does for a new component or asset: null strings, lists, arrays and serializable classes
        /// in serialized fields are created empty (to Unity's depth limit of 10).
        internal static void FillNulls(object obj, int depth = 0)
        {
            if (depth > 10) return;
            foreach (var f in Fields(obj.GetType()))
            {
                var t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                var value = f.GetValue(obj);
                if (value == null)
                {
                    value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                    f.SetValue(obj, value);
                }
                if (!(value is string) && !(value is IEnumerable) && t.Assembly != typeof(Object).Assembly) FillNulls(value, depth + 1);
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null stays null in the copy, while Unity's serializer gives an empty string,
                // list, array or object there, as FillNulls does.
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map));
                    return list;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            // The copy takes the value's runtime type, while Unity's serializer, without
            // [SerializeReference], rebuilds a plain class as the field's declared type.
            var copy = t.IsValueType ? v : (t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
