// Stands in for the TypeReferences package's ClassTypeConstraintAttribute: base of the class filters on ClassTypeReference fields.
using System;
using UnityEngine;

namespace TypeReferences
{
    public abstract partial class ClassTypeConstraintAttribute : PropertyAttribute
    {
        /// <summary>Whether abstract classes may be picked.</summary>
        public bool AllowAbstract { get; set; }

        public virtual bool IsConstraintSatisfied(Type type) => AllowAbstract || !type.IsAbstract;
    }
}
