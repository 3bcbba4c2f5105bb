// Stands in for UnityEngine's editor/serialization attributes (only SerializeField is read: by Instantiate and JsonUtility;
// RuntimeInitializeOnLoadMethod methods are run by EngineLoop.RunInitializeOnLoadMethods).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public partial class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract partial class PropertyAttribute : Attribute { }
    public partial class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public partial class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public partial class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
    public partial class MultilineAttribute : PropertyAttribute { }
    [AttributeUsage(AttributeTargets.Class)] public partial class CreateAssetMenuAttribute : Attribute { public string menuName; public string fileName; }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
    [AttributeUsage(AttributeTargets.Class)] public partial class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public partial class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    /// <summary>
    /// Unity's enum also has AfterAssembliesLoaded, BeforeSplashScreen and SubsystemRegistration;
    /// only the two scene-load values exist here, so RunInitializeOnLoadMethods can run only those
    /// two phases.
    /// </summary>
    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1 }
    [AttributeUsage(AttributeTargets.Method)]
    public partial class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public partial class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
