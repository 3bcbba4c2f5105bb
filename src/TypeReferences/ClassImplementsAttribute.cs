using System;

namespace TypeReferences
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ClassImplementsAttribute : ClassTypeConstraintAttribute
    {
        /// <summary>
        ///     Initializes a new instance of the ClassImplementsAttribute class.
        /// </summary>
        public ClassImplementsAttribute()
        {
        }


        /// <summary>
        ///     Initializes a new instance of the ClassImplementsAttribute class.
        /// </summary>
        /// <param name="interfaceType">Required interface type.</param>
        public ClassImplementsAttribute(Type interfaceType)
        {
            InterfaceType = interfaceType;
        }


        /// <summary>
        ///     Adds the condition that specified type must implement the <see cref="InterfaceType" />.
        /// </summary>
        public override bool IsConstraintSatisfied(Type type)
        {
            // Matches only an exact interface in GetInterfaces, so a closed generic of an open
            // generic interface type does not satisfy it.
            if (base.IsConstraintSatisfied(type))
            {
                foreach (var implementedInterface in type.GetInterfaces())
                {
                    if (implementedInterface == InterfaceType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        ///     Gets the required interface type.
        /// </summary>
        public Type InterfaceType { get; private set; }
    }
}
