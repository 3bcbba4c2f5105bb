// Stands in for the TypeReferences package's ClassTypeReference: a serialized reference to a class by assembly-qualified name.
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace TypeReferences
{
    [Serializable, JsonObject(MemberSerialization.Fields)]
    public sealed partial class ClassTypeReference
    {
        [SerializeField] private string _classRef;

        public ClassTypeReference() { }
        public ClassTypeReference(string assemblyQualifiedClassName) { _classRef = assemblyQualifiedClassName; }
        public ClassTypeReference(Type type) { Type = type; }

        /// <summary>The referenced class; null when none is set or the name no longer resolves.</summary>
        public Type Type
        {
            get => string.IsNullOrEmpty(_classRef) ? null : Type.GetType(_classRef);
            set => _classRef = value == null ? "" : value.AssemblyQualifiedName;
        }

        public static implicit operator Type(ClassTypeReference typeReference) => typeReference.Type;
        public static implicit operator ClassTypeReference(Type type) => new ClassTypeReference(type);

        public override string ToString() => Type != null ? Type.FullName : "(None)";
    }
}
