// Stands in for Firebase's app object (Firebase Unity SDK): no network; the dependency check answers "available" at once.
using System.Threading.Tasks;

namespace Firebase
{
    public partial class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}
