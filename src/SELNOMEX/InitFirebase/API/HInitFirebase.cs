/*
 * A static facade that creates one FirebaseInitializer on the first access to any of its members
 * and forwards the state, both events and Init to it. Because subscribing creates the instance
 * too, handlers added before Init attach to the same initializer that Init later runs.
 */
using SELNOMEX.InitFirebase.Implementation;
using JetBrains.Annotations;
using UnityEngine.Events;

namespace SELNOMEX.InitFirebase.API
{
    public static class HInitFirebase
    {
        private static IFirebaseInitializer initializer;
        private static IFirebaseInitializer Initializer => initializer ??= new FirebaseInitializer();

        [PublicAPI] 
        public static bool IsInitialized => Initializer.IsInitialized;

        [PublicAPI] 
        public static event UnityAction OnInitializationSuccess
        {
            add => Initializer.OnInitializationSuccess += value;
            remove => Initializer.OnInitializationSuccess -= value;
        } 

        [PublicAPI] 
        public static event UnityAction OnInitializationFailure
        {
            add => Initializer.OnInitializationFailure += value;
            remove => Initializer.OnInitializationFailure -= value;
        }
        
        [PublicAPI]
        public static void Init()
        {
            Initializer.Init();
        }
    }
}
