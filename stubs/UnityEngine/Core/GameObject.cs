// Stands in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable), tag/layer, component lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        Transform m_Transform;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, whose setter throws when the
        /// tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            EngineLoop.s_Objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) HierarchyActivationChanged(!was);
        }

        /// Sends Awake/OnEnable (or OnDisable) down the hierarchy after activeInHierarchy flipped.
        internal void HierarchyActivationChanged(bool nowActive)
        {
            foreach (var c in m_Components.ToArray())
                if (c is Behaviour b && activeInHierarchy == nowActive) { if (nowActive) b.Activate(); else b.Deactivate(); }
            foreach (var child in m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) child.gameObject.HierarchyActivationChanged(nowActive);
        }

        internal void ActivateIfNeeded()
        {
            if (activeInHierarchy) HierarchyActivationChanged(true);
        }

        void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        internal Component AddComponentNoMessages(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            var c = (Component)Activator.CreateInstance(type, true);
            SerializedCopy.FillNulls(c);
            Attach(c);
            return c;
        }

        /// A RectTransform added to a plain object takes the place of its Transform, as in Unity.
        internal Transform ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(m_Transform)) return m_Transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = this;
            t.TakeOver(m_Transform);
            m_Components[m_Components.IndexOf(m_Transform)] = t;
            m_Transform = t;
            return t;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            // Only the first type named by each RequireComponent attribute is added in this stub,
            // while Unity adds every type the attribute names.
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = AddComponentNoMessages(componentType);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => Collect<T>(this, false, true, false).ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => Collect<T>(this, true, includeInactive, false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(this, true, includeInactive, false).ToArray();
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => Collect<T>(this, false, includeInactive, true).FirstOrDefault();

        /// Components of type T on this object and, depth first, its children (or its parents), skipping inactive objects unless asked.
        static IEnumerable<T> Collect<T>(GameObject go, bool children, bool includeInactive, bool parents)
        {
            if (go.m_Destroyed) yield break;
            if (includeInactive || go.activeInHierarchy || !children && !parents)
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && c is T t) yield return t;
            if (children)
                foreach (var child in go.m_Transform.m_Children.ToArray())
                    foreach (var t in Collect<T>(child.gameObject, true, includeInactive, false)) yield return t;
            if (parents && go.m_Transform.m_Parent != null)
                foreach (var t in Collect<T>(go.m_Transform.m_Parent.gameObject, false, includeInactive, true)) yield return t;
        }

    }
}
