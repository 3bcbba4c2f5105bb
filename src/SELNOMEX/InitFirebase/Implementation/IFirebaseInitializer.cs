/*
 * Contract for starting Firebase: Init begins it, the events report the outcome, and IsInitialized
 * holds success.
 */
using UnityEngine.Events;

namespace SELNOMEX.InitFirebase.Implementation
{
    public interface IFirebaseInitializer
    {
        bool IsInitialized { get; }
        event UnityAction OnInitializationSuccess;
        event UnityAction OnInitializationFailure;
        void Init();
    }
}
