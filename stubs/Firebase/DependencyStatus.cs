// Stands in for Firebase's result of the dependency check (Firebase Unity SDK).
namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }
}
