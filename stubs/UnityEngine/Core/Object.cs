// Stands in for UnityEngine.Object: identity, Unity null semantics, Instantiate (hierarchy clone with reference remap), Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;
        readonly int m_InstanceID = ++s_NextId;
        string m_Name;
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;

        public string name
        {
            get => this is Component c ? c.gameObject.m_Name : m_Name;
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public int GetInstanceID() => m_InstanceID;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => m_InstanceID;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);

        /// Destroyed at the end of the frame (OnDisable, OnDestroy); until then it still compares non-null, as in Unity.
        public static void Destroy(Object obj)
        {
            // A Transform is queued here like any other object, unlike Unity, which refuses to
            // destroy a Transform component and logs an error instead.
            if (IsNull(obj) || obj.m_DestroyQueued) return;
            obj.m_DestroyQueued = true;
            EngineLoop.s_DestroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)Find(typeof(T), false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => Find(typeof(T), includeInactive).Cast<T>().ToArray();
        internal static T[] ActiveComponents<T>() where T : Object => Find(typeof(T), false).Cast<T>().ToArray();

        static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (var go in EngineLoop.s_Objects.ToArray())
            {
                if (go.m_Destroyed || !includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Clone(original, parent, false, t => { t.position = position; t.rotation = rotation; });
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);

        static Object Clone(Object original, Transform parent, bool worldStays, Action<Transform> place = null)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                SerializedCopy.CopyFields(so, copy, null);
                copy.name = so.name + "(Clone)";
                ScriptableObject.Init(copy);
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) SerializedCopy.CopyFields(c, pair.Value, map);
            // Placed at the original's world pose, unless parented with local values kept.
            Transform rt = root.transform, st = srcGo.transform;
            if (!parent || worldStays) { rt.localPosition = st.position; rt.localRotation = st.rotation; }
            if (parent) rt.SetParentSilently(parent, worldStays);
            place?.Invoke(rt);
            root.m_ActiveSelf = srcGo.m_ActiveSelf;
            root.ActivateIfNeeded();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            map[src] = go;
            go.m_ActiveSelf = false;
            if (src.transform is RectTransform) go.ReplaceTransform(typeof(RectTransform));
            go.transform.CopyFrom(src.transform);
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = go.AddComponentNoMessages(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children)
            {
                var cgo = CloneTree(child.gameObject, map);
                cgo.m_ActiveSelf = child.gameObject.m_ActiveSelf;
                cgo.transform.SetParentSilently(go.transform, false);
            }
            return go;
        }
    }
}
