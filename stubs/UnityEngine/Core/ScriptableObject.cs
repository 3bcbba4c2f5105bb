// Stands in for UnityEngine.ScriptableObject: data assets created in code (the host fills them from assets/*.json).
using System;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            SerializedCopy.FillNulls(so);
            Init(so);
            return so;
        }

        internal static void Init(ScriptableObject so)
        {
            Messages.Send(so, "Awake");
            Messages.Send(so, "OnEnable");
        }
    }
}
