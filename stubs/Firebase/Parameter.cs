// Stands in for Firebase Analytics' event parameter (Firebase Unity SDK).
namespace Firebase.Analytics
{
    public partial class Parameter
    {
        internal readonly string Name;
        internal readonly object Value;

        public Parameter(string name, long value) : this(name, (object) value) { }
        public Parameter(string name, double value) : this(name, (object) value) { }
        public Parameter(string name, string value) : this(name, (object) value) { }

        private Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
