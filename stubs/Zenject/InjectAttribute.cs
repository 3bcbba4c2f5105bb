// Stands in for Zenject's [Inject] attribute (constructor, field, property and method injection).
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter)]
    public partial class InjectAttribute : Attribute
    {
    }

    public partial class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }
    }
}
