using System;

namespace TypeReferences
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
    {
        /// <summary>
        ///  Initializes a new instance of the ClassExtendsAttribute class.
        /// </summary>
        public ClassExtendsAttribute()
        {
        }


        /// <summary>
        ///     Initializes a new instance of the ClassExtendsAttribute class.
        /// </summary>
        /// <param name="baseType">Required base type.</param>
        public ClassExtendsAttribute(Type baseType)
        {
            BaseType = baseType;
        }


        /// <summary>
        ///     Adds the condition that specified type must extend the <see cref="BaseType" />.
        /// </summary>
        public override bool IsConstraintSatisfied(Type type)
        {
            // Type must be assignable to BaseType and not BaseType itself, so only real subclasses
            // are offered; a null BaseType throws.
            return base.IsConstraintSatisfied(type)
                   && BaseType.IsAssignableFrom(type)
                   && type != BaseType; // exclude the base type.
        }


        /// <summary>
        ///     Gets the required base type.
        /// </summary>
        public Type BaseType { get; private set; }
    }
}
